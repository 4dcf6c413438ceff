// The lobby (SettingMap), LAN and online, between this test, a client, and a second game started with play/ as
// the host (the legacy networking and Photon stand-ins are one peer a process); online, the test starts the
// stand-in Photon server. Lobby waits step frames of little game time, so
// that the room list (emptied every 10 s of game time) stays put while the other game answers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	// A second game on this machine: play/ reading the lines the test sends and printing what it shows.
	internal sealed class Peer : IDisposable
	{
		readonly Process game;
		readonly List<string> output = new List<string> ();

		public Peer (params string[] script)
		{
			string prefs = Path.Combine (Path.GetTempPath (), "lanebattle-tests", Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (prefs);
			ProcessStartInfo start = new ProcessStartInfo ("dotnet", "\"" + Path.Combine (AppContext.BaseDirectory, "Play.dll") + "\"") {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = prefs, UseShellExecute = false
			};
			start.Environment ["UNITY_PREFS_DIR"] = prefs;
			start.Environment ["UNITY_DEVICE_ID"] = "peer-device";
			start.Environment ["UNITY_DEVICE_NAME"] = "Peer";
			start.Environment ["GAME_SERVER_URL"] = "http://127.0.0.1:9/";
			start.Environment ["GAME_BROADCAST_ADDRESS"] = "127.255.255.255";
			start.Environment ["PLAY_SPEED"] = "4";
			game = Process.Start (start);
			game.OutputDataReceived += (s, e) => { lock (output) if (e.Data != null) output.Add (e.Data); };
			game.ErrorDataReceived += (s, e) => { lock (output) if (e.Data != null) output.Add (e.Data); };
			game.BeginOutputReadLine ();
			game.BeginErrorReadLine ();
			foreach (string line in script) Send (line);
		}

		public void Send (string line) { game.StandardInput.WriteLine (line); game.StandardInput.Flush (); }
		public bool Printed (string text) { lock (output) return output.Exists (l => l.Contains (text)); }
		public string Line (string text) { lock (output) return output.FindLast (l => l.Contains (text)); }
		public void Dispose () { game.Kill (true); game.WaitForExit (); }
	}

	// The peer, a first start, declines the help prompt, then creates the room (by default "Alpha") as Alice
	// (online: the first region; PLAY, her name, the room, CREATE).
	internal static Peer Host (bool online, string room = "Alpha")
	{
		Peer peer = new Peer ("wait 5", "press Cancel", "wait 1");
		if (online) foreach (string line in new[] { "click 400 430", "wait 1", "press OK" }) peer.Send (line);
		foreach (string line in new[] { "click 234 126", "wait 2", "type 1 Alice", "type 3 " + room, "press CREATE" }) peer.Send (line);
		return peer;
	}

	// The stand-in Photon server on a free port of this machine, for this process and the peers it starts.
	internal static Process PhotonServer (bool online)
	{
		if (!online) return null;
		TcpListener free = new TcpListener (IPAddress.Loopback, 0);
		free.Start ();
		string address = free.LocalEndpoint.ToString ();
		free.Stop ();
		Environment.SetEnvironmentVariable ("PHOTON_SERVER", address);
		Process server = Process.Start (new ProcessStartInfo ("dotnet", "\"" + Path.Combine (AppContext.BaseDirectory, "PhotonServer.dll") + "\"") { RedirectStandardOutput = true });
		server.StandardOutput.ReadLine ();
		return server;
	}

	// Ends the lobby (kept across scenes, so across tests too, and it would answer the disconnection), then the
	// connections and the server.
	internal static void Stop (Process server)
	{
		UnityEngine.Object.Destroy (Modules.networkManager);
		Game.Run (0.1f);
		Network.Disconnect ();
		PhotonNetwork.Disconnect ();
		server?.Kill ();
		server?.WaitForExit ();
	}

	internal static bool Shows (string text) { return GUI.ScreenLines ().Exists (l => l.StartsWith (text + " @")); }

	internal static bool Until (Func<bool> done, float dt = 0.002f)
	{
		Stopwatch clock = Stopwatch.StartNew ();
		while (!done ()) {
			if (clock.Elapsed.TotalSeconds > 30) return false;
			UnityEngine.Host.Step (dt);
			Thread.Sleep (5);
		}
		return true;
	}

	internal static void ToLobby (string name, bool online)
	{
		Game.Start ();
		Game.RunTo ("Menu");
		if (online) {
			Game.Click (400, 430);
			GUI.QueuePress ("OK");
		}
		Game.Click (234, 126);
		Game.RunTo ("SettingMap");
		Type (1, name);
	}

	internal static void Type (int field, string text)
	{
		GUI.QueueType (field, text);
		Game.Run (0.1f);
	}

	// Shows the message, then closes it.
	static bool Refused (string message)
	{
		bool shown = Until (() => Shows (message));
		GUI.QueuePress ("OK");
		Game.Run (0.5f);
		return shown;
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void RoomIsListedJoinedAndStarted (bool online)
	{
		Process server = PhotonServer (online);
		try {
			using Peer host = Host (online);
			ToLobby ("Bob", online);
			JoinAlpha ();
			Assert.True (Until (() => Shows ("ALPHA [2/2]") && Shows ("Alice") && Shows ("Bob")));
			Assert.True (HostShows (host, "Bob @"));
			host.Send ("press START");
			Assert.True (Until (() => Application.loadedLevelName == "MapDota", Program.FrameTime));
		} finally {
			Stop (server);
		}
	}

	// Asks the other game for its screen, again each second, until it shows that text.
	internal static bool HostShows (Peer host, string text)
	{
		Stopwatch asked = Stopwatch.StartNew ();
		host.Send ("screen");
		return Until (() => {
			if (asked.Elapsed.TotalSeconds > 1) { host.Send ("screen"); asked.Restart (); }
			return host.Printed (text);
		});
	}

	// Joins the room Alpha from the list once the list shows it.
	static void JoinAlpha ()
	{
		Assert.True (Until (() => Shows ("Alpha [1/2]")));
		Game.Click (715, 95);
	}

	// A client of a LAN room of three leaves: the host asks the others whether they are still there, counts its own
	// answer with theirs, and takes off only the one gone.
	[Fact]
	public void OnlyTheClientThatLeftIsTakenOffTheRoom ()
	{
		string room = "L" + Guid.NewGuid ().ToString ("N").Substring (0, 8);
		try {
			using Peer host = new Peer ("wait 5", "press Cancel", "wait 1", "click 234 126", "wait 2", "type 1 Alice", "type 3 " + room, "type 4 3", "press CREATE");
			ToLobby ("Bob", false);
			Type (2, room);
			Assert.True (Until (() => Shows (room + " [1/3]")));
			Game.Click (330, 125);
			using (Peer carol = new Peer ("wait 5", "press Cancel", "wait 1", "click 234 126", "wait 2", "type 1 Carol", "type 2 " + room, "wait 5", "click 330 125"))
				Assert.True (Until (() => Shows ("Carol") && Shows ("Bob")));
			Assert.True (Until (() => !Shows ("Carol")));
			Game.Run (1f);
			Assert.True (Shows ("Bob") && Shows ("Alice"));
		} finally {
			Stop (null);
		}
	}

	// Online, the checks the modes share (lengths, player count) are not run again.
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void LobbyRefusals (bool online)
	{
		const string length = "Your name and the name of the room is limited to 3 to 20 characters, please update!";
		Process server = PhotonServer (online);
		try {
			ToLobby ("Bob", online);
			Type (3, "Beta");
			Game.Click (330, 125);
			Assert.True (Refused ("This room does not exist, please create a new room."));
			if (!online) {
				Type (1, "Bo");
				Game.Click (330, 185);
				Assert.True (Refused (length));
				Type (1, "Bob");
				Type (3, "Al");
				Game.Click (330, 185);
				Assert.True (Refused (length));
				Type (3, "Beta");
				foreach (string count in new[] { "1", "11" }) {
					Type (4, count);
					Game.Click (330, 185);
					Assert.True (Refused ("The number of players exceeds the limit allowed, please check back."));
				}
			}

			using Peer host = Host (online);
			Assert.True (Until (() => Shows ("Alpha [1/2]")));
			Type (3, "Alpha");
			Game.Click (330, 185);
			Assert.True (Refused ("Game room has been made available, please refresh the list of rooms."));
			Modules.codeGame = "Other";
			JoinAlpha ();
			Assert.True (Refused ("Asynchronous version of the game, please check the version of the game or create another room."));
			Modules.codeGame = "MCGLaneBattle";
			Modules.versionGame = "0.9";
			JoinAlpha ();
			Assert.True (Refused ("This room is using version game 1.0, while your game version is 0.9. If your version game is old, please update to the latest version."));
			Modules.versionGame = "1.0";
			Assert.True (Until (() => Shows ("Alpha [1/2]")));
			foreach (string line in new[] { "press START", "wait 2", "screen" }) host.Send (line);
			Assert.True (Until (() => host.Printed ("scene MapDota")));
			Game.Click (715, 95);
			Assert.True (Refused ("This room is in the battle, please check the other rooms or create new rooms."));
		} finally {
			Modules.codeGame = "MCGLaneBattle";
			Modules.versionGame = "1.0";
			Stop (server);
		}
	}
}
