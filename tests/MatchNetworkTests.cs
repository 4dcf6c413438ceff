// A match between two games, LAN and online: this test is the client (Bob), a second game started with play/ is the
// host (Alice), as in LobbyTests. The client's command goes to the host, which carries it out by its rules; the
// result comes back through the hero's sync object.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MatchNetworkTests
{
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void ClientMovesItsHeroThroughTheHost (bool online)
	{
		string room = "M" + Guid.NewGuid ().ToString ("N").Substring (0, 8);	// the LAN advert port is shared
		System.Diagnostics.Process server = LobbyTests.PhotonServer (online);
		try {
			using LobbyTests.Peer host = LobbyTests.Host (online, room);
			LobbyTests.ToLobby ("Bob", online);
			LobbyTests.Type (2, room);
			Assert.True (LobbyTests.Until (() => LobbyTests.Shows (room + " [1/2]")));
			Game.Click (330, 125);
			Assert.True (LobbyTests.Until (() => LobbyTests.Shows ("Bob")));
			// Bob to team 2 with his TEAM button (his row is the last), away from Alice, so that a tap on him is not
			// taken by her.
			Assert.True (LobbyTests.Until (() => GUI.ScreenLines ().FindAll (l => l.StartsWith ("[button] TEAM 1 @")).Count == 2));
			int[] team = Array.ConvertAll (GUI.ScreenLines ().FindLast (l => l.StartsWith ("[button] TEAM 1 @")).Split ('@') [1].Split (','), int.Parse);
			Game.Click (team [0] + team [2] / 2, team [1] + team [3] / 2);
			Assert.True (LobbyTests.HostShows (host, "[button] TEAM 2"));
			host.Send ("press START");
			// Until the host has the client's ready report, the client's cover waits for the other players.
			Assert.True (LobbyTests.Until (() => GUI.ScreenLines ().Exists (l => l.StartsWith (AllTextLanguage.gameMessageLoadingPlayer [0])), Program.FrameTime));
			// The ready handshake: the host starts when the client's match is loaded, then sends the heroes.
			Assert.True (LobbyTests.Until (() => Modules.characterContain != null && Modules.characterContain.Find ("Bob") != null, Program.FrameTime));
			Transform bob = Modules.characterContain.Find ("Bob");
			Vector3 start = bob.position;
			Assert.True (Camera.main.GetComponent<PageMapDota> ().gameStart);
			Game.Run (1f);	// the camera moves to the own hero
			Vector3 shown = Camera.main.WorldToScreenPoint (bob.position);
			Game.Click (shown.x, Screen.height - shown.y);	// select it where the screen shows it
			Game.Click (250, 350);	// and send it there
			Assert.True (LobbyTests.Until (() => Vector3.Distance (bob.position, start) > 3f, Program.FrameTime));
			Game.Run (2f);
			host.Send ("units");
			Assert.True (LobbyTests.Until (() => host.Printed ("Bob team"), Program.FrameTime));
			string[] at = host.Line ("Bob team").Split (" at ") [1].Split (' ') [0].Split (',');
			Assert.True (Vector2.Distance (new Vector2 (bob.position.x, bob.position.z), new Vector2 (float.Parse (at [0], CultureInfo.InvariantCulture), float.Parse (at [1], CultureInfo.InvariantCulture))) < 1f);
		} finally {
			LobbyTests.Stop (server);
		}
	}
}
