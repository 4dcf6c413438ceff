// Stand-in for UnityEngine.Resources (the Unity engine is not available here): the start registers the assets
// that the scripts load by path.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>> ();

		/// <summary>Puts an asset at a path (a folder path collects several).</summary>
		public static void Register (string path, Object asset)
		{
			if (!assets.TryGetValue (path, out List<Object> list)) assets [path] = list = new List<Object> ();
			list.Add (asset);
		}

		public static T Load<T> (string path) where T : Object
		{
			return assets.TryGetValue (path, out List<Object> list) ? (T)list.Find (o => o is T) : null;
		}
		public static Object Load (string path) { return Load<Object> (path); }
		public static T[] LoadAll<T> (string path) where T : Object
		{
			List<T> found = new List<T> ();
			if (assets.TryGetValue (path, out List<Object> list))
				foreach (Object o in list) if (o is T t) found.Add (t);
			return found.ToArray ();
		}
	}
}
