// Stand-in for UnityEngine's TextMesh (the Unity engine is not available here): 3D text that draws nothing; its
// text is listed by GUI.ScreenLines at its position seen through Camera.main.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
