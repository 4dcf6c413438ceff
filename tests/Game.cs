// Runs the game in the test process: the start's scenes and frame loop, stepped without waiting, with the
// saved data in a fresh folder for each test.
using System;
using System.IO;
using UnityEngine;

public static class Game
{
	/// <summary>Starts the game from the splash with no saved data; unless firstStart, as a game started before
	/// (no help prompt of a first start, no new players' ads).</summary>
	public static void Start (bool firstStart = false)
	{
		Network.Disconnect ();	// a new start has no connection left from an earlier test
		PhotonNetwork.Disconnect ();
		string prefs = Path.Combine (Path.GetTempPath (), "lanebattle-tests", Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (prefs);
		Environment.SetEnvironmentVariable ("UNITY_PREFS_DIR", prefs);
		if (Environment.GetEnvironmentVariable ("GAME_SERVER_URL") == null) Environment.SetEnvironmentVariable ("GAME_SERVER_URL", "http://127.0.0.1:9/");
		if (Environment.GetEnvironmentVariable ("NETWORK_CHECK_URL") == null) Environment.SetEnvironmentVariable ("NETWORK_CHECK_URL", "http://127.0.0.1:9/");
		PlayerPrefs.Reload ();
		if (!firstStart) PlayerPrefs.SetInt ("MenuTotalUseGame", 10);
		CountTimeUseGame.firstTimeGame = Modules.checkAds = false;
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject> ()) if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate (go);	// kept across loads by an earlier start
		Scenes.Start ();
		Host.Step (Program.FrameTime);	// loads the splash, so RunTo does not stop at the last test's scene
	}

	/// <summary>Runs the frames of that many seconds of game time.</summary>
	public static void Run (float seconds)
	{
		for (float t = 0f; t < seconds; t += Program.FrameTime) Host.Step (Program.FrameTime);
	}

	/// <summary>Runs until the scene of that name is loaded, for at most a minute of game time.</summary>
	public static void RunTo (string scene)
	{
		for (int i = 0; i < 3000 && Application.loadedLevelName != scene; i++) Host.Step (Program.FrameTime);
		Run (1f);
	}

	public static void Click (float x, float y)
	{
		Input.QueueMouse (true, x, y);
		Input.QueueMouse (false, x, y);
		Run (0.2f);
	}
}
