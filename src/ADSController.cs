/*
 * Wraps the Reign ad plugin to create one hidden banner and one interstitial at startup, and
 * exposes calls to cache, show and query the interstitial and to show or hide the banner. The
 * instance stores itself in the static ADS field and survives scene loads, so other scripts reach
 * it through ADSController.ADS. Interstitial state lives only in the last event the plugin
 * reported: RequestIntertitial starts a cache, the callback records Available, Failed, Showing or
 * Canceled, and the query methods read that recorded event.
 */
using UnityEngine;

public class ADSController : MonoBehaviour
{
	public static InterfaceController IC;
	public static ADSController ADS;
	public bool isTesting = false;
	public string bannerID = "UNIT BANNER ID";
	public string interitialID = "UNIT INTERTITIAL ID";
	private static Reign.Ad banner;
	public Reign.AdGravity adPosition;
	public Reign.Android_AdMob_AdSize adSize;
	private static Reign.InterstitialAd interstitial;
	private Reign.InterstitialAdEvents eventInterstitial;
	/// <summary>
	/// Set by RequestIntertitial; when true, the next Available event shows the interstitial
	/// straight away.
	/// </summary>
	private bool alowAutoShow;
	/// <summary>
	/// Blocks a second Cache call while one is pending; cleared when the plugin reports Available
	/// or Failed.
	/// </summary>
	private bool isCaching;

	void Awake ()
	{
		ADS = this;
		DontDestroyOnLoad (transform.gameObject);
		CreateBanner ();
		CreateIntertitial ();
	}

	//START---------------------------------------------------
	public void CreateIntertitial ()
	{
		Reign.InterstitialAdDesc _desc = new Reign.InterstitialAdDesc ();
		_desc.EventCallback = eventCallback;
		
		_desc.UseClassicGUI = false;
		_desc.GUIOverrideEnabled = false;
		_desc.UnityUI_SortIndex = 1001;
		
		_desc.Testing = isTesting;
		
		_desc.Android_AdAPI = Reign.InterstitialAdAPIs.Android_AdMob;
		_desc.Android_AdMob_UnitID = interitialID;
		
		interstitial = Reign.InterstitialAdManager.CreateAd (_desc, null);
		
		// Starting from Failed lets the first RequestIntertitial call pass its not-yet-available
		// check and begin caching.
		eventInterstitial = Reign.InterstitialAdEvents.Failed;
	}

	/// <summary>
	/// Receives interstitial events; the banner's callback binds to the AdEvents overload below by
	/// its delegate type.
	/// </summary>
	void eventCallback (Reign.InterstitialAdEvents adEvent, string eventMessage)
	{
		eventInterstitial = adEvent;
		if (alowAutoShow) {
			if (eventInterstitial == Reign.InterstitialAdEvents.Available) {
				ShowIntertitial ();
			}
		}
		if (adEvent == Reign.InterstitialAdEvents.Available) {
			isCaching = false;
		}
		if (adEvent == Reign.InterstitialAdEvents.Failed) {
			isCaching = false;
		}
	}

	public void RequestIntertitial (bool autoShow)
	{
		// Does nothing while a cache is pending or an ad is already available, so repeated calls
		// don't restart loading and the autoShow flag of the pending request stands.
		if (!isCaching) {
			if (eventInterstitial != Reign.InterstitialAdEvents.Available) {
				interstitial.Cache ();
				isCaching = true;
				alowAutoShow = autoShow;
			}
		}
	}

	public bool AvailibleIntertitial ()
	{
		return eventInterstitial == Reign.InterstitialAdEvents.Available;
	}

	public void ShowIntertitial ()
	{
		interstitial.Show ();
	}
	
	public bool ShowingIntertitial ()
	{
		return eventInterstitial == Reign.InterstitialAdEvents.Showing;
	}
	
	public bool CanceledIntertitial ()
	{
		return eventInterstitial == Reign.InterstitialAdEvents.Canceled;
	}
	//END-----------------------------------------------------
	//START---------------------------------------------------
	public void CreateBanner ()
	{
		Reign.AdDesc _desc = new Reign.AdDesc ();
		// The banner is created hidden and appears only after ShowBanner.
		_desc.Visible = false;
		_desc.EventCallback = eventCallback;
		
		_desc.UnityUI_AdMaxWidth = 0.3f;
		_desc.UnityUI_AdMaxHeight = 0.15f;
		_desc.UseClassicGUI = false;
		_desc.GUIOverrideEnabled = false;
		_desc.UnityUI_SortIndex = 1000;
		
		_desc.Testing = isTesting;
		
		_desc.Editor_AdAPI = Reign.AdAPIs.Editor_AdTestSuite;
		_desc.Editor_AdGravity = adPosition;
		_desc.Editor_AdScale = 2;
		_desc.Editor_MillennialMediaAdvertising_APID = System.String.Empty;
		_desc.Editor_MillennialMediaAdvertising_AdGravity = adPosition;
		
		_desc.Android_AdAPI = Reign.AdAPIs.Android_AdMob;
		_desc.Android_AdMob_UnitID = bannerID;
		_desc.Android_AdMob_AdGravity = adPosition;
		_desc.Android_AdMob_AdSize = adSize;
		
		banner = Reign.AdManager.CreateAd (_desc, null);
	}

	void eventCallback (Reign.AdEvents adEvent, string eventMessage)
	{
	}

	public void HideBanner ()
	{
		banner.Visible = false;
	}
	
	public void ShowBanner ()
	{
		banner.Visible = true;
	}
	//END-----------------------------------------------------
}
