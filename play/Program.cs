// The start: does the Unity player's part. It builds the scene that Application.LoadLevel names (Scenes.cs),
// runs the frame loop paced to real time, and reads scripted input as lines on stdin:
//   wait SECONDS | click X Y | drag X1 Y1 X2 Y2 | pinch X Y DELTA | press TEXT | type N TEXT | key NAME | screen
//   | tree NAME | where NAME | units | quit
// GUI coordinates: origin top left, y down, 800 x 480. End of input quits.
// PLAY_SPEED (default 1) runs that many frames for each frame of wall-clock time; game time is unchanged.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1f / 50f;

	public static int Main (string[] args)
	{
		float speed = float.TryParse (Environment.GetEnvironmentVariable ("PLAY_SPEED"), NumberStyles.Float, CultureInfo.InvariantCulture, out float s) && s > 0f ? s : 1f;
		BlockingCollection<string> lines = new BlockingCollection<string> ();
		new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null) lines.Add (line);
			lines.CompleteAdding ();
		}) { IsBackground = true }.Start ();

		Scenes.Start ();
		Stopwatch clock = Stopwatch.StartNew ();
		double gameSeconds = 0;
		float waitUntil = 0f;
		while (!Host.QuitRequested) {
			if (Time.realtimeSinceStartup >= waitUntil && Input.Idle && GUI.Idle) {
				if (lines.TryTake (out string line, 0)) {
					if (!Run (line.Trim (), ref waitUntil)) break;
				} else if (lines.IsCompleted) break;
			}
			Host.Step (FrameTime);
			gameSeconds += FrameTime;
			double ahead = gameSeconds / speed - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep (TimeSpan.FromSeconds (ahead));
		}
		PlayerPrefs.Save ();
		return 0;
	}

	// Carries out one line of input; false ends the run.
	public static bool Run (string line, ref float waitUntil)
	{
		string[] p = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return true;
		string rest = line.Substring (line.IndexOf (p [0]) + p [0].Length).Trim ();
		switch (p [0]) {
		case "wait":
			waitUntil = Time.realtimeSinceStartup + F (p [1]);	// unscaled, so a wait ends while the game is paused
			break;
		case "click":
			Input.QueueMouse (true, F (p [1]), F (p [2]));
			Input.QueueMouse (false, F (p [1]), F (p [2]));
			break;
		case "drag":
			Input.QueueMouse (true, F (p [1]), F (p [2]));
			for (int i = 1; i <= 10; i++)
				Input.QueueMove (F (p [1]) + (F (p [3]) - F (p [1])) * i / 10f, F (p [2]) + (F (p [4]) - F (p [2])) * i / 10f);
			Input.QueueMouse (false, F (p [3]), F (p [4]));
			break;
		case "pinch":
			Input.QueuePinch (F (p [1]), F (p [2]), F (p [3]));
			break;
		case "press":
			GUI.QueuePress (rest);
			break;
		case "type":
			GUI.QueueType (int.Parse (p [1]), rest.Substring (p [1].Length).Trim ());
			break;
		case "key":
			KeyCode key = Enum.Parse<KeyCode> (p [1], true);
			Input.QueueKey (key, key == KeyCode.Return ? '\n' : '\0');
			break;
		case "screen":
			Console.WriteLine ("-- screen at " + Time.time.ToString ("0.00", CultureInfo.InvariantCulture) + "s, scene " + Application.loadedLevelName);
			foreach (string text in GUI.ScreenLines ()) Console.WriteLine (text);
			// What the screen cannot show: the game speed, the looping music, the lights and the fog's filter.
			Console.WriteLine ("(time scale) " + N (Time.timeScale));
			foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource> ())
				if (a.loop && a.isPlaying) Console.WriteLine ("(music) " + a.clip.name + " volume " + N (a.volume));
			foreach (Light l in UnityEngine.Object.FindObjectsOfType<Light> ()) Console.WriteLine ("(light) " + l.name + " intensity " + N (l.intensity));
			foreach (FogOfWarController f in UnityEngine.Object.FindObjectsOfType<FogOfWarController> ()) Console.WriteLine ("(fog) " + f.filterMode);
			Console.Out.Flush ();
			break;
		case "tree":
			GameObject root = GameObject.Find (rest);
			Console.WriteLine (root == null ? "-- no object " + rest : "-- tree of " + rest);
			if (root != null) Tree (root.transform, "");
			break;
		case "units":
			// In a match: each unit (name, team, health, place, where the screen shows it, items bought) and each
			// player's gold.
			Console.WriteLine ("-- units at " + Time.time.ToString ("0.00", CultureInfo.InvariantCulture) + "s");
			if (Modules.characterContain != null)
				foreach (Transform t in Modules.characterContain) {
					ChaController c = t.GetComponent<ChaController> ();
					if (c == null) continue;
					string items = c.itemsGame.Count == 0 ? "" : " items " + string.Join (",", c.itemsGame.ConvertAll (i => i.GetComponent<EquipInGame> ().id));
					Vector3 sp = Camera.main.WorldToScreenPoint (t.position);
					string seen = sp.z > 0f && sp.x >= 0f && sp.x <= Screen.width && sp.y >= 0f && sp.y <= Screen.height ? " @ " + (int)sp.x + "," + (int)(Screen.height - sp.y) : "";
					Console.WriteLine (t.name + " team " + c.inforCharacterNow.team + " health " + N (c.inforCharacterNow.health) + " at " + N (t.position.x) + "," + N (t.position.z) + seen + items);
				}
			for (int i = 0; i < Modules.namePlay.Count && i < Modules.moneyPlay.Count; i++) Console.WriteLine ("(gold) " + Modules.namePlay [i] + " " + N (Modules.moneyPlay [i]));
			Console.Out.Flush ();
			break;
		case "where":
			// Where the 3D objects whose names start so are on the screen (GUI coordinates) and in the world (x, z).
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject> ()) {
				if (!go.activeInHierarchy || !go.name.StartsWith (rest) || Camera.main == null) continue;
				Vector3 w = go.transform.position, sp = Camera.main.WorldToScreenPoint (w);
				ChaController cha = go.GetComponent<ChaController> ();
				Console.WriteLine (go.name + " @ " + Mathf.RoundToInt (sp.x) + "," + Mathf.RoundToInt (Screen.height - sp.y) + " world " + N (w.x) + "," + N (w.z)
					+ (cha == null ? "" : " team " + cha.inforCharacterNow.team + " health " + N (cha.inforCharacterNow.health) + (cha.inforCharacterNow.show ? "" : " hidden")));
			}
			break;
		case "quit":
			return false;
		default:
			Console.Error.WriteLine ("unknown input: " + line);
			break;
		}
		return true;
	}

	// A 3D object and what it carries (art is blank, so the names tell what is shown).
	static void Tree (Transform t, string indent)
	{
		Console.WriteLine (indent + t.name + (t.gameObject.activeSelf ? "" : " (off)"));
		for (int i = 0; i < t.childCount; i++) Tree (t.GetChild (i), indent + "  ");
	}

	static string N (float f) { return f.ToString ("0.00", CultureInfo.InvariantCulture); }
	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }
}
