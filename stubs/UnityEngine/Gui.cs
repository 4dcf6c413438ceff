// Stand-in for UnityEngine's immediate-mode GUI (the Unity engine is not available here).
namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public static class GUI
	{
		internal static void BeginFrame () { }
		internal static void BeginScript () { }
	}
}
