/*
 * Drives the game frame by frame through Game, GUI, Input and PlayerPrefs to check the
 * interstitial ad, the help, rating and share prompts, and the diamond ad button with its cooldown
 * and reward. Most tests seed PlayerPrefs between Game.Start and Game.RunTo("Menu"), then judge
 * the result by the text lines GUI.ScreenLines reports. The rating and share prompts only appear
 * after a network check, so those tests first point NETWORK_CHECK_URL at a local HttpListener (or
 * a closed port) and then poll with real sleeps. The ad-button tests write the last-use time as
 * six separate PlayerPrefs integers and build the button by hand.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
	// The game run to the menu with these saved values (the use count, then string keys and values) set first.
	static void Menu (int uses, params string[] keysAndValues)
	{
		Game.Start ();
		PlayerPrefs.SetInt ("MenuTotalUseGame", uses);
		// The values are read in key/value pairs, so an odd count makes keysAndValues[i + 1] throw
		// IndexOutOfRangeException on the last key.
		for (int i = 0; i < keysAndValues.Length; i += 2) PlayerPrefs.SetString (keysAndValues [i], keysAndValues [i + 1]);
		Game.RunTo ("Menu");
	}

	/// <summary>
	/// Prefix match, so "[button] Close ad" finds the close button's line whatever follows on it.
	/// </summary>
	static bool Shows (string start) { return GUI.ScreenLines ().Exists (l => l.StartsWith (start)); }
	/// <summary>
	/// One second of game time after queuing lets the press be consumed and its effects settle
	/// before the caller asserts.
	/// </summary>
	static void Press (string text) { GUI.QueuePress (text); Game.Run (1f); }
	// A prompt after the network probe, which takes real time: up to 3 s of it.
	static bool Offered (string title)
	{
		// At most 100 rounds of 0.1 s game time plus a 30 ms sleep each: about 3 s of wall time
		// and 10 s of game time before giving up.
		for (int i = 0; i < 100 && !Shows (title); i++) { Game.Run (0.1f); System.Threading.Thread.Sleep (30); }
		return Shows (title);
	}

	// The network probe of the prompts pointed at a listener on this machine that answers "ok" (or at a closed port).
	static HttpListener Probe (bool up)
	{
		// Port 0 makes the system pick an unused port. It is read and released at once so the URL
		// can use it.
		TcpListener free = new TcpListener (IPAddress.Loopback, 0);
		free.Start ();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop ();
		Environment.SetEnvironmentVariable ("NETWORK_CHECK_URL", url);
		HttpListener probe = new HttpListener ();
		// With the probe down, the listener is returned unstarted, so nothing listens on the URL
		// and connections are refused, yet the caller's using still has an object to dispose.
		if (!up) return probe;
		probe.Prefixes.Add (url);
		probe.Start ();
		// Answers every request with the same fixed bytes. Once the listener is disposed,
		// GetContext throws and the catch ends the loop.
		System.Threading.Tasks.Task.Run (() => {
			try {
				while (true) using (HttpListenerResponse r = probe.GetContext ().Response) r.OutputStream.Write (new byte[] { 111, 107 });
			} catch (Exception) { }
		});
		return probe;
	}

	/// <summary>
	/// With 0 or 2 earlier uses the interstitial shows; with 3 it does not.
	/// </summary>
	[Theory]
	[InlineData (0, true)]
	[InlineData (2, true)]
	[InlineData (3, false)]
	public void NewPlayersGetAnInterstitialThatThePlayerCloses (int usesBefore, bool shown)
	{
		Menu (usesBefore);
		Game.Run (1f);
		Assert.Equal (shown, Shows ("[button] Close ad"));
		if (!shown) return;
		Press ("Close ad");
		Assert.False (Shows ("Interstitial ad"));
		// Closing through the button is what makes CanceledIntertitial report true.
		Assert.True (ADSController.ADS.CanceledIntertitial ());
	}

	[Theory]
	[InlineData ("OK")]
	[InlineData ("Cancel")]	// then the menu's Help entry, which takes the tap at once
	public void TheFirstStartOffersHelpOnceWhoseBackReturnsToTheMenu (string answer)
	{
		Game.Start (true);
		Game.RunTo ("Menu");
		Game.Run (2f);
		Assert.True (Shows ("READ INSTRUCTIONS"));
		Press (answer);
		// Cancel leaves the player on the menu, so the test taps the Help entry at (234, 297)
		// itself to reach HelpPage.
		if (answer == "Cancel") Game.Click (234f, 297f);
		Game.RunTo ("HelpPage");
		Assert.True (Shows ("Help @"));
		Press ("BACK");
		Game.RunTo ("Menu");
		// The extra 2 s give the prompt time to come back if it were going to; its absence shows
		// it is offered only once.
		Game.Run (2f);
		Assert.False (Shows ("READ INSTRUCTIONS"));
	}

	// answer: the button pressed on the prompt, or null where it is not offered.
	[Theory]
	[InlineData (4, true, "OK")]
	[InlineData (4, true, "Never")]
	[InlineData (3, true, null)]
	[InlineData (4, false, null)]
	public void RatingIsOfferedAfterFiveStartsWhenTheProbeAnswers (int usesBefore, bool probeUp, string answer)
	{
		using HttpListener probe = Probe (probeUp);
		// A saved store link is set for every case. Four earlier uses make this the fifth start,
		// which offers the prompt; three uses, or a probe that is down, do not.
		Menu (usesBefore, "MenuLinkGame", "https://store.example/app");
		Assert.Equal (answer != null, Offered ("RATING GAME"));
		if (answer == null) return;
		Press (answer);
		// Both OK and Never leave MenuRemindRate at 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("MenuRemindRate"));
	}

	[Fact]
	public void TheSharePaysItsBonusOnce ()
	{
		using HttpListener probe = Probe (true);
		// The remind value ends with the same code that is saved under MenuCodeFirstTime.
		Menu (1, "MenuCodeFirstTime", "123", "MenuRemindShareFB", "NoShareFB123");
		Assert.True (Offered ("SHARE GAME"));
		Press ("OK");
		Assert.Equal (200f, Modules.GetDiamondTotal ());
		// Reloading the menu and running 5 s checks that the prompt does not come back and that no
		// second bonus is added.
		Application.LoadLevel ("Menu");
		Game.Run (5f);
		Assert.False (Shows ("SHARE GAME"));
		Assert.Equal (200f, Modules.GetDiamondTotal ());
	}

	[Theory]
	[InlineData (126f, "SettingMap")]
	[InlineData (183f, "HeroConstruction")]
	public void APageShowsItsInterstitialOnceARun (float entryY, string page)
	{
		// Ten uses put the player past the menu's own interstitial, which shows only below three
		// uses, so only the page's ad is seen.
		Menu (10);
		for (int visit = 0; visit < 2; visit++) {
			Game.Click (234f, entryY);
			Game.RunTo (page);
			// The first visit shows the ad and the second does not. Close ad is pressed on both
			// visits, and checkAds is true either way.
			Assert.Equal (visit == 0, Shows ("[button] Close ad"));
			Press ("Close ad");
			Assert.True (Modules.checkAds);
			Input.QueueKey (KeyCode.Escape, '\0');
			Game.RunTo ("Menu");
			Assert.Equal ("Menu", Application.loadedLevelName);
		}
	}

	// The ad button's last use, saved that many seconds ago.
	static void SaveAdClick (double secondsAgo)
	{
		// Local time is split into six integer keys prefixed GetDiamonds. A negative secondsAgo
		// stores a time in the future.
		DateTime t = DateTime.Now.AddSeconds (-secondsAgo);
		int[] parts = { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second };
		string[] keys = { "Year", "Month", "Day", "Hour", "Minute", "Second" };
		for (int i = 0; i < 6; i++) PlayerPrefs.SetInt ("GetDiamonds" + keys [i], parts [i]);
	}

	[Fact]
	public void ThePagesAdButtonTakesNoPressUntilItsCooldownHasRun ()
	{
		Menu (10);
		// The cooldown has not run 10 s after the last use but has after 301 s; the 1.5 s run lets
		// the page notice the new time.
		SaveAdClick (10);
		Game.Click (50f, 430f);
		Game.RunTo ("GetDiamondsPage");
		CooldownButtonAds ads = UnityEngine.Object.FindObjectOfType<CooldownButtonAds> ();
		Press ("Watch an ad for diamonds");
		// Neither the loading text nor the analyze message appearing shows the press was ignored.
		Assert.False (ads.textLoadAds.gameObject.activeSelf || ads.messageAnalyze.activeSelf);
		SaveAdClick (301);
		Game.Run (1.5f);
		Press ("Watch an ad for diamonds");
		Assert.True (ads.textLoadAds.gameObject.activeSelf || ads.messageAnalyze.activeSelf);
	}

	// The ad button of GetDiamondsPage, its last use saved that many seconds ago.
	static CooldownButtonAds AdButton (double secondsAgo)
	{
		SaveAdClick (secondsAgo);
		GameObject go = new GameObject ("BtnAds");
		// The object stays inactive while the fields are assigned, so the component's startup runs
		// only once they are filled in. The Button starts disabled so the test can see the
		// component enable it.
		go.SetActive (false);
		go.AddComponent<Image> ();
		go.AddComponent<Button> ().enabled = false;
		CooldownButtonAds ads = go.AddComponent<CooldownButtonAds> ();
		ads.textLoadAds = new GameObject ().AddComponent<Text> ();
		ads.textNumBonus = new GameObject ().AddComponent<Text> ();
		ads.textTotalDiamonds = new GameObject ().AddComponent<Text> ();
		ads.messageAnalyze = new GameObject ();
		ads.messageBonus = new GameObject ();
		go.SetActive (true);
		Game.Run (1.5f);
		return ads;
	}

	/// <summary>
	/// Seconds the ad stayed open, and the diamonds paid for it: 0→1, 10→2, 30→3, 50→4.
	/// </summary>
	[Theory]
	[InlineData (0, 1)]
	[InlineData (10, 2)]
	[InlineData (30, 3)]
	[InlineData (50, 4)]
	public void TheAdRewardPaysByTheTimeTheAdStayedOpenThenCoolsDown (int secondsOpen, int diamonds)
	{
		Menu (10);
		Modules.SetDiamondTotal (5f);
		CooldownButtonAds ads = AdButton (301);
		Button button = ads.GetComponent<Button> ();
		Assert.True (button.enabled);
		ads.StartCooldown ();
		Assert.False (button.enabled);
		Game.Run (1.5f);
		Assert.True (Shows ("[button] Close ad"));
		// Moves the private clickBegin back by secondsOpen so the ad looks open that long. If the
		// field is renamed, GetField returns null and SetValue throws.
		typeof (CooldownButtonAds).GetField ("clickBegin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue (ads, DateTime.Now.AddSeconds (-secondsOpen));
		Game.Run (4f);
		// Nothing is paid while the ad is still open; the reward comes only after Close ad.
		Assert.Equal (5f, Modules.GetDiamondTotal ());
		Press ("Close ad");
		Game.Run (1f);
		Assert.Equal (5f + diamonds, Modules.GetDiamondTotal ());
		Assert.Equal ("X" + diamonds, ads.textNumBonus.text);
		Assert.True (Modules.checkAds);
		Game.Run (2f);
		// Two seconds later the button is still disabled and its fill is near zero, so a new
		// cooldown started with the payment.
		Assert.False (button.enabled);
		Assert.InRange (ads.GetComponent<Image> ().fillAmount, 0f, 0.02f);
	}

	[Fact]
	public void AClockSetBackWipesTheDiamonds ()
	{
		Menu (10);
		Modules.SetDiamondTotal (7f);
		// A last use one hour ahead looks like a clock set back. The whole total of 7 is removed,
		// shown as "-7", and the button stays disabled.
		CooldownButtonAds ads = AdButton (-3600);
		Assert.Equal (0f, Modules.GetDiamondTotal ());
		Assert.Equal ("-7", ads.textNumBonus.text);
		Assert.False (ads.GetComponent<Button> ().enabled);
	}
}
