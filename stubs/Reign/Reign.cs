// Stand-in for the ads plugin Reign (banner and interstitial ads; the plugin and the ad networks are not
// available here): a banner is a visible flag; an interstitial, once cached, can be shown, and stays shown until
// the player closes it. The events reach the game's callback on the next frame, as from an ad network.
using System.Collections.Generic;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Play")]	// the start draws the ads

namespace Reign
{
	public enum AdAPIs { None, Editor_AdTestSuite, Android_AdMob }
	public enum InterstitialAdAPIs { None, Android_AdMob }
	public enum AdGravity { BottomLeft, BottomRight, BottomCenter, TopLeft, TopRight, TopCenter, CenterScreen }
	public enum Android_AdMob_AdSize { Banner, SmartBanner, IAB_Banner, IAB_LeaderBoard, IAB_MRect }
	public enum AdEvents { Refreshed, Clicked, Error }
	public enum InterstitialAdEvents { Available, Failed, Showing, Canceled, Clicked }

	public delegate void AdEventCallbackMethod (AdEvents adEvent, string eventMessage);
	public delegate void InterstitialAdEventCallbackMethod (InterstitialAdEvents adEvent, string eventMessage);
	public delegate void AdCreatedCallbackMethod (bool succeeded);
	public delegate void InterstitialAdCreatedCallbackMethod (bool succeeded);

	public class AdDesc
	{
		public bool Visible = true, Testing, UseClassicGUI, GUIOverrideEnabled;
		public AdEventCallbackMethod EventCallback;
		public float UnityUI_AdMaxWidth, UnityUI_AdMaxHeight, Editor_AdScale = 1f;
		public int UnityUI_SortIndex;
		public AdAPIs Editor_AdAPI, Android_AdAPI;
		public AdGravity Editor_AdGravity, Editor_MillennialMediaAdvertising_AdGravity, Android_AdMob_AdGravity;
		public string Editor_MillennialMediaAdvertising_APID = string.Empty, Android_AdMob_UnitID = string.Empty;
		public Android_AdMob_AdSize Android_AdMob_AdSize;
	}

	public class InterstitialAdDesc
	{
		public bool Testing, UseClassicGUI, GUIOverrideEnabled;
		public InterstitialAdEventCallbackMethod EventCallback;
		public int UnityUI_SortIndex;
		public InterstitialAdAPIs Android_AdAPI;
		public string Android_AdMob_UnitID = string.Empty;
	}

	public class Ad
	{
		internal readonly AdDesc desc;
		internal Ad (AdDesc d) { desc = d; Visible = d.Visible; }
		public bool Visible;
	}

	public class InterstitialAd
	{
		internal readonly InterstitialAdDesc desc;
		bool cached;
		internal InterstitialAd (InterstitialAdDesc d) { desc = d; }
		/// <summary>Shown now, until the player closes it (Close).</summary>
		public bool Showing { get; private set; }

		public void Cache ()
		{
			cached = true;
			InterstitialAdManager.Later (this, InterstitialAdEvents.Available, "Cached");
		}
		public void Show ()
		{
			if (!cached || Showing) {
				InterstitialAdManager.Later (this, InterstitialAdEvents.Failed, "Not cached");
				return;
			}
			cached = false;
			Showing = true;
			InterstitialAdManager.Later (this, InterstitialAdEvents.Showing, "Shown");
		}
		/// <summary>The player closes the ad shown.</summary>
		public void Close ()
		{
			if (!Showing) return;
			Showing = false;
			InterstitialAdManager.Later (this, InterstitialAdEvents.Canceled, "Closed");
		}
	}

	public static class AdManager
	{
		internal static readonly List<Ad> ads = new List<Ad> ();
		public static Ad CreateAd (AdDesc desc, AdCreatedCallbackMethod createdCallback)
		{
			Ad ad = new Ad (desc);
			ads.Add (ad);
			createdCallback?.Invoke (true);
			return ad;
		}
	}

	public static class InterstitialAdManager
	{
		internal static readonly List<InterstitialAd> ads = new List<InterstitialAd> ();
		static readonly Queue<(InterstitialAd ad, InterstitialAdEvents e, string message)> events = new Queue<(InterstitialAd, InterstitialAdEvents, string)> ();
		static InterstitialAdManager () { Host.Pump += Deliver; }

		public static InterstitialAd CreateAd (InterstitialAdDesc desc, InterstitialAdCreatedCallbackMethod createdCallback)
		{
			InterstitialAd ad = new InterstitialAd (desc);
			ads.Add (ad);
			createdCallback?.Invoke (true);
			return ad;
		}
		internal static void Later (InterstitialAd ad, InterstitialAdEvents e, string message) { events.Enqueue ((ad, e, message)); }
		static void Deliver ()
		{
			while (events.Count > 0) {
				var e = events.Dequeue ();
				try {
					e.ad.desc.EventCallback?.Invoke (e.e, e.message);
				} catch (System.Exception x) {
					Host.Log ("Reign event " + e.e + ": " + x);
				}
			}
		}
	}
}
