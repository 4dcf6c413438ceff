/*
 * Checks the game's web features against a real HTTP server process and against local HttpListener
 * fakes with fixed replies: ranking, other games, card status and top-up, loading texts and the
 * store link. WebServerProcess is an xUnit class fixture, so one server runs for all tests of the
 * class and is killed once they finish. Open sets the device identity by environment variable,
 * starts the game and points Modules.urlServer at the chosen server. Live then runs frames with
 * real sleeps until the requests in flight have gone quiet. Dispose after each test clears the
 * device variables and restores urlServer from GAME_SERVER_URL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in web server (stubs/WebServer, built with the solution) run as a child process on a free port.
public sealed class WebServerProcess : IDisposable
{
	/// <summary>
	/// Base address ending in '/', to which request paths are appended.
	/// </summary>
	public readonly string Url;
	readonly Process process;

	public WebServerProcess ()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists (Path.Combine (dir, "Game.slnx"))) dir = Path.GetDirectoryName (dir);
		// First() throws if no built WebServer.dll exists under the bin folder.
		string dll = Directory.GetFiles (Path.Combine (dir, "stubs", "WebServer", "bin"), "WebServer.dll", SearchOption.AllDirectories).First ();
		Url = "http://127.0.0.1:" + ServicesTests.FreePort () + "/";
		// A new GUID file name per fixture, so no run reuses another run's database file.
		string db = Path.Combine (Path.GetTempPath (), "lanebattle-tests", Guid.NewGuid ().ToString ("N") + ".db");
		Directory.CreateDirectory (Path.GetDirectoryName (db));
		process = Process.Start (new ProcessStartInfo ("dotnet") { ArgumentList = { dll, "--url", Url, "--db", db }, RedirectStandardOutput = true });
		// Reading standard output asynchronously keeps the child from blocking on a full output
		// pipe.
		process.BeginOutputReadLine ();
		using HttpClient client = new HttpClient ();
		for (int i = 0; i < 100; i++) {
			// Any HTTP reply means the server is up. A refused connection surfaces from .Result as
			// an AggregateException and is retried after 200 ms, about 20 s in all.
			try { client.PostAsync (Url + "portal.example/GetLink.php", null).Result.Dispose (); return; } catch (AggregateException) { System.Threading.Thread.Sleep (200); }
		}
		throw new InvalidOperationException ("the stand-in web server did not start");
	}

	/// <summary>
	/// Kill(true) also ends any processes the server started.
	/// </summary>
	public void Dispose () { process.Kill (true); process.WaitForExit (); process.Dispose (); }
}

public class ServicesTests : IClassFixture<WebServerProcess>, IDisposable
{
	readonly WebServerProcess server;
	/// <summary>
	/// xUnit supplies the shared fixture instance; every test in the class talks to the same server
	/// and database.
	/// </summary>
	public ServicesTests (WebServerProcess server) { this.server = server; }

	public void Dispose ()
	{
		Environment.SetEnvironmentVariable ("UNITY_DEVICE_ID", null);
		Environment.SetEnvironmentVariable ("UNITY_DEVICE_NAME", null);
		Modules.urlServer = Environment.GetEnvironmentVariable ("GAME_SERVER_URL");
	}

	public static int FreePort ()
	{
		// Port 0 lets the system assign a free port, which is released before its number is
		// returned.
		TcpListener l = new TcpListener (IPAddress.Loopback, 0);
		l.Start ();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop ();
		return port;
	}

	// The game started afresh as this device, talking to that server, run to the page the menu opens at (x, y).
	static void Open (string url, string device, float x, float y, string scene)
	{
		// The device identity comes from these variables, so both are set before Game.Start.
		Environment.SetEnvironmentVariable ("UNITY_DEVICE_ID", device);
		Environment.SetEnvironmentVariable ("UNITY_DEVICE_NAME", device);
		Game.Start ();
		// Set after Game.Start and before any frame runs, so every request of this run goes to
		// url.
		Modules.urlServer = url;
		Live (1f);   // the splash asks for the store link
		Game.RunTo ("Menu");
		Live (1f);
		if (scene == null) return;
		Game.Click (x, y);
		Game.RunTo (scene);
		Live (1.5f);
	}

	// Runs frames at about the wall clock's pace, so that the web replies arrive meanwhile, and on until no request
	// has waited for its reply for half a second (for at most 20 s more).
	static void Live (float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew ();
		float idle = 0f;
		// At least `seconds` of game time, then on until 0.5 s of game time passes with no request
		// waiting, capped at seconds + 20 s of wall time. With seconds 1, for example, the loop
		// runs 1 s of frames, then continues until a 0.5 s quiet stretch.
		for (float t = 0f; (t < seconds || idle < 0.5f) && clock.Elapsed.TotalSeconds < seconds + 20f; t += Program.FrameTime) {
			Host.Step (Program.FrameTime);
			System.Threading.Thread.Sleep (20);
			// The quiet count restarts at zero whenever a request is outstanding.
			idle = WWW.Idle ? idle + Program.FrameTime : 0f;
		}
	}

	static void Press (string text) { GUI.QueuePress (text); Live (1.5f); }
	static List<string> Texts () { return GUI.ScreenLines (); }

	[Fact]
	public void RankingListsTheUploadedPlayersInExpOrderAndTakesANewName ()
	{
		Open (server.Url, "dev-low", 0f, 0f, null);   // entering the menu uploads this device's score
		Open (server.Url, "dev-high", 0f, 0f, null);
		// Saved after dev-high's first upload; going into the ranking page uploads the new 1500
		// before the list loads.
		SaveLoadData.SaveData ("HeroExperienceTotal", "1500", true);
		Game.Click (120f, 430f);
		Game.RunTo ("RankingPage");
		Live (2f);
		List<ItemTop> top = RankControl.getTop.listItemTop;
		Assert.Equal ("dev-high", top [0].namePlay);
		Assert.Contains (top, t => t.namePlay == "dev-low" && t.expPlay == 0f);
		// The list always holds ten rows, with empty places named Unknown, as the reply cases
		// below show.
		Assert.Equal (10, top.Count);
		// Experience is shown with a thousands separator: 1500 appears as "1,500".
		Assert.Contains ("1,500 @ 265,50,90,30", Texts ());
		Assert.Equal ("1", Object.FindObjectOfType<DBConnection> ().userRank.GetComponent<TopItems> ().indexValue.text);
		Press ("Edit name");
		GUI.QueueType (1, "Lan Anh");
		Live (0.1f);
		Press ("OK");
		Assert.Equal ("Lan Anh", RankControl.getTop.listItemTop [0].namePlay);
		Assert.Contains ("Lan Anh @ 65,50,150,30", Texts ());
		// The top list's query is the server's own, from the table and the limit: a statement in the form is not run.
		using HttpClient client = new HttpClient ();
		FormUrlEncodedContent form = new FormUrlEncodedContent (new Dictionary<string, string> { ["sql"] = "SELECT * FROM userfunnymercenary ORDER BY Exp DESC LIMIT 10" });
		// A form carrying its own sql field gets back "null", not the rows that query would
		// select.
		Assert.Equal ("null", client.PostAsync (server.Url + "ranking/FMSelectTop.php", form).Result.Content.ReadAsStringAsync ().Result);
	}

	[Fact]
	public void RankingShowsNoNetworkWithTheServerDown ()
	{
		// A freshly released port with nothing listening, so every request is refused.
		Open ("http://127.0.0.1:" + FreePort () + "/", "dev-x", 120f, 430f, "RankingPage");
		RankControl rank = RankControl.getTop;
		Assert.True (rank.NoNetwork.activeSelf);
		Assert.False (rank.WatingPanel.activeSelf);
		Assert.Contains (Texts (), l => l.StartsWith ("No network connection"));
	}

	[Fact]
	public void OtherGamesListsNamesStarsAndIconsAndOpensTheLink ()
	{
		Open (server.Url, "dev-o", 330f, 430f, "OtherGamePage");
		Assert.Equal (new[] { "Sky Harbor", "Pebble Rally", "Moth Lantern" }, ListAppControls.Instance.listAPP.Select (i => i.Name));
		Assert.Contains ("Race pebbles down a rainy hill. @ 90,140,680,25", Texts ());
		ItemsControls row = Object.FindObjectsOfType<ItemsControls> () [0];
		// A rating of 4.5 fills four stars and half of the fifth; disabled stars are counted as 0.
		Assert.Equal (new[] { 1f, 1f, 1f, 1f, 0.5f }, row.starControl.GetComponent<StarControl> ()._lstStar.Select (s => s.enabled ? s.fillAmount : 0f));
		Assert.Equal (ListAppControls.Instance.listAPP [0].imageIcon, row.iconAPP.sprite);   // the downloaded icon
		// A failed download stops the spinner and is tried again the next time the entry shows.
		Item app = ListAppControls.Instance.listAPP [0];
		string icon = app.urlIcon;
		app.urlIcon = server.Url + "othergames/IconAPP/Missing.png";
		// Clearing stateIcon makes UpdateItem start the download again.
		app.stateIcon = "";
		row.UpdateItem (0);
		Live (1f);
		// A failed download leaves stateIcon empty and turns the spinner off, so the next
		// UpdateItem tries again.
		Assert.Equal ("", app.stateIcon);
		Assert.False (row.loadingRotate.enabled);
		app.urlIcon = icon;
		row.UpdateItem (0);
		Live (1f);
		Assert.Equal ("loaded", app.stateIcon);
		Assert.Equal (app.imageIcon, row.iconAPP.sprite);
		StringWriter output = new StringWriter ();
		TextWriter was = Console.Out;
		// Opening a link is seen only as a line written to Console.Out, so output is captured and
		// restored in finally even if the press throws.
		Console.SetOut (output);
		try { Press ("Pebble Rally"); } finally { Console.SetOut (was); }
		Assert.Contains ("OpenURL https://store.example/apps/pebble-rally", output.ToString ());
	}

	[Fact]
	public void GetDiamondsShowsTheCardStatusAndARefusedCardCreditsNothing ()
	{
		Open (server.Url, "dev-d", 50f, 430f, "GetDiamondsPage");
		Assert.Contains ("Card top-up is open: 10% more diamonds. @ 20,95,400,30", Texts ());
		// 50 diamonds for 10000, plus 10% of it, is 55.
		Assert.Contains ("55 @ 90,130,60,25", Texts ());   // 50 diamonds for 10000, raised by the 10% bonus
		CardControler card = Object.FindObjectOfType<CardControler> ();
		// An empty pin gives the input error; pin "1111" gives the other error. Neither credits
		// any diamonds.
		foreach (var (pin, added, message) in new[] { ("", 0f, AllTextLanguage.otherErrorCardInput [0]), ("1111", 0f, AllTextLanguage.otherErrorCardOther [0]) }) {
			Press ("Top up with a phone card");
			Press ("VINA");
			card.pinNumber.text = pin;
			card.serialNumber.text = "5550001";
			Press ("Submit");
			Assert.Contains (message, card.resultText.text);
			Assert.Equal (added, Modules.GetDiamondTotal ());
			Press ("OK");
		}
	}

	[Fact]
	public void WhileTheRepliesAreOnTheWayThePagesShowTheRunningLoadingTextInTheLanguageSet ()
	{
		// Started but never accepted from or answered, so every request stays pending and the
		// pages keep showing their loading text.
		TcpListener silent = new TcpListener (IPAddress.Loopback, 0);	// takes each request and never answers
		silent.Start ();
		try {
			Game.Start ();
			Modules.urlServer = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
			Game.RunTo ("Menu");
			// Set after reaching the menu, so the pages take their texts from the language 1
			// table.
			Modules.language = 1;
			foreach (var (x, scene) in new[] { (330f, "OtherGamePage"), (120f, "RankingPage") }) {
				Game.Click (x, 430f);
				Game.RunTo (scene);
				HashSet<string> shown = new HashSet<string> ();
				// Thirty steps of 0.05 s give 1.5 s of game time, in which all four loading texts
				// must appear at the same rectangle.
				for (int i = 0; i < 30; i++) {
					Game.Run (0.05f);
					shown.UnionWith (AllTextLanguage.otherListLoading [1].Where (t => Texts ().Contains (t + " @ 300,200,200,40")));
				}
				Assert.Equal (4, shown.Count);
				GUI.QueuePress ("Back");
				Game.RunTo ("Menu");
			}
		} finally {
			silent.Stop ();
		}
	}

	[Fact]
	public void TheStoreLinkIsFetchedAtStartAndKept ()
	{
		Open (server.Url, "dev-s", 0f, 0f, null);
		Assert.Equal ("https://store.example/apps/lane-battle", Modules.urlGame);
		Assert.Equal (Modules.urlGame, PlayerPrefs.GetString ("MenuLinkGame"));
	}

	// The replies below come from a listener answering each path with a set text (empty when not set).
	static HttpListener OpenWithReplies (float x, float y, string scene, params string[] pathsAndReplies)
	{
		HttpListener fake = new HttpListener ();
		string url = "http://127.0.0.1:" + FreePort () + "/";
		fake.Prefixes.Add (url);
		fake.Start ();
		// The score upload that entering the menu sends always gets "Done"; other paths get the
		// given reply, or an empty body.
		Dictionary<string, string> replies = new Dictionary<string, string> { ["/ranking/FMUpdateData.php"] = "Done" };
		for (int i = 0; i < pathsAndReplies.Length; i += 2) replies [pathsAndReplies [i]] = pathsAndReplies [i + 1];
		System.Threading.Tasks.Task.Run (() => {
			while (fake.IsListening) {
				try {
					HttpListenerContext c = fake.GetContext ();
					string path = c.Request.Url.AbsolutePath;
					// The score upload answers first, so the page's state ends with the replies under test.
					System.Threading.Tasks.Task.Delay (path == "/ranking/FMUpdateData.php" ? 0 : 300).ContinueWith (_ => {
						byte[] body = System.Text.Encoding.UTF8.GetBytes (replies.GetValueOrDefault (path, ""));
						c.Response.OutputStream.Write (body);
						c.Response.Close ();
					});
				} catch (HttpListenerException) { } catch (ObjectDisposedException) { }
			}
		});
		Open (url, "dev-r", x, y, scene);
		return fake;
	}

	[Theory]
	[InlineData ("A==1500=0=0=0=0=0=\nB=W000;;;;B000;;S000;;;=900=1=2=3=4=5=Calm\n", "2\n", "A B Unknown", "2")]
	[InlineData ("\n", "null", "Unknown Unknown Unknown", null)]
	[InlineData ("null", "", null, null)]
	public void RankingRepliesAreRead (string top, string rank, string names, string myRank)
	{
		using HttpListener fake = OpenWithReplies (120f, 430f, "RankingPage", "/ranking/FMSelectTop.php", top, "/ranking/FMSelectRank.php", rank);
		List<ItemTop> list = RankControl.getTop.listItemTop;
		DBConnection db = Object.FindObjectOfType<DBConnection> ();
		Assert.Equal (names == null, RankControl.getTop.NoNetwork.activeSelf);
		if (names != null) {
			Assert.Equal (names.Split (' '), list.Take (3).Select (t => t.namePlay));
			Assert.Equal (10, list.Count);
		}
		if (top.StartsWith ("A")) {
			// An empty items field becomes GetStringItemEquip(";"), and an empty way of life
			// becomes "Nothing".
			Assert.Equal ((Modules.GetStringItemEquip (";"), "Nothing", 1500f), (list [0].codeItem, list [0].lifestylePlay, list [0].expPlay));
			Assert.Equal ((1f, 2f, 3, 4, 5, "Calm"), (list [1].moneyPlay, list [1].diamondPlay, list [1].winPlay, list [1].losePlay, list [1].drawalPlay, list [1].lifestylePlay));
		}
		Assert.Equal (myRank != null, db.userRank.activeSelf);
		if (myRank != null) Assert.Equal (myRank, db.userRank.GetComponent<TopItems> ().indexValue.text);
	}

	[Theory]
	[InlineData ("Bad|record~Sky Harbor|Ships|market://sky|4.5~", 1)]
	[InlineData ("", 0)]
	public void OtherGamesRepliesAreRead (string reply, int count)
	{
		using HttpListener fake = OpenWithReplies (330f, 430f, "OtherGamePage", "/othergames/GetOtherGame.php", reply);
		ListAppControls list = ListAppControls.Instance;
		Assert.Equal (count, list.listAPP.Count);
		Assert.Equal (count == 0, list.noNetworkPanel.activeSelf);
		if (count > 0) Assert.Equal ((Modules.urlServer + "othergames/IconAPP/SkyHarbor.png", "Ships", "market://sky", 4.5f), (list.listAPP [0].urlIcon, list.listAPP [0].Description, list.listAPP [0].Link, list.listAPP [0].Star));
	}

	[Theory]
	[InlineData ("0", false, null, "50")]
	[InlineData ("1=20=Open;Mở", true, "Open", "60")]
	[InlineData ("1=20=Open", true, null, "60")]
	public void CardStatusRepliesAreRead (string reply, bool on, string note, string firstValue)
	{
		using HttpListener fake = OpenWithReplies (50f, 430f, "GetDiamondsPage", "/magiccard/GetStatusCard.php", reply);
		CheckStatusCard status = Object.FindObjectOfType<CheckStatusCard> ();
		Assert.Equal ((on, !on, note != null), (status.messageCardReal.activeSelf, status.messageCardFake.activeSelf, status.textNoteOnline.activeSelf));
		if (note != null) Assert.Equal (note, status.textNoteOnline.GetComponent<Text> ().text);
		Assert.Equal (firstValue, status.listTextValue [0].text);
	}

	[Theory]
	[InlineData ("MOBI", "1", "2", "Done=50000", "350", 350)]
	[InlineData ("MOBI", "1", "2", "Done=1000000", "20000", 20000)]
	[InlineData ("MOBI", "1", "2", "Error=unpaid", "wrong card", 0)]
	[InlineData ("MOBI", "1", "2", "", "internet", 0)]
	[InlineData ("VIETTEL", "1", "2", "Done=50000", "not valid", 0)]
	[InlineData ("GATE", "", "2", "Done=50000", "not valid", 0)]
	[InlineData ("GATE", "1", "", "Done=50000", "not valid", 0)]
	public void CardFormChecksAndRepliesAreRead (string op, string pin, string serial, string reply, string message, float added)
	{
		using HttpListener fake = OpenWithReplies (50f, 430f, "GetDiamondsPage", "/magiccard/Transaction.php", reply);
		// Zero percentSale keeps the card bonus out of the credited amounts.
		Modules.percentSale = 0;
		CardControler card = Object.FindObjectOfType<CardControler> ();
		card.ShowSubmitCard (op);
		card.pinNumber.text = pin;
		card.serialNumber.text = serial;
		card.SubmitCard ();
		Live (1f);
		// The message is matched case-insensitively anywhere in the result text.
		Assert.Contains (message, card.resultText.text, StringComparison.OrdinalIgnoreCase);
		Assert.Equal (added, Modules.GetDiamondTotal ());
	}
}
