// Stand-in for UnityEngine.PlayerPrefs (the Unity engine is not available here): kept in a file, one key a
// line, in the folder that UNITY_PREFS_DIR names (the working folder by default), so what is saved survives
// a restart.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath {
			get { return Path.Combine (Environment.GetEnvironmentVariable ("UNITY_PREFS_DIR") ?? ".", "playerprefs.txt"); }
		}

		static Dictionary<string, string> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, string> ();
				if (File.Exists (FilePath))
					foreach (string line in File.ReadAllLines (FilePath)) {
						int tab = line.IndexOf ('\t');
						if (tab > 0) values [Unescape (line.Substring (0, tab))] = Unescape (line.Substring (tab + 1));
					}
				return values;
			}
		}

		static string Escape (string s) { return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n"); }
		static string Unescape (string s) { return s.Replace ("\\n", "\n").Replace ("\\t", "\t").Replace ("\\\\", "\\"); }

		public static string GetString (string key) { return GetString (key, string.Empty); }
		public static string GetString (string key, string defaultValue) { return Values.TryGetValue (key, out string v) ? v : defaultValue; }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { return Values.TryGetValue (key, out string v) && int.TryParse (v, out int i) ? i : defaultValue; }
		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static void SetString (string key, string value) { Values [key] = value ?? string.Empty; Save (); }
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static void DeleteKey (string key) { if (Values.Remove (key)) Save (); }

		public static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> p in Values) lines.Add (Escape (p.Key) + "\t" + Escape (p.Value));
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (FilePath)));
			File.WriteAllLines (FilePath, lines);
		}

		/// <summary>Forgets what was read, so the next read takes the file again (a new start).</summary>
		public static void Reload () { values = null; }
	}
}
