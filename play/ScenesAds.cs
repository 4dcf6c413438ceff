// The ads and the menu's prompts in the start: the ads controller (built in the splash, kept across scenes) with
// the new players' interstitial, the use counter, the help/rate/share prompts on the menu, the help page, and the
// ads drawn as the plugin would draw them over the game (the screen listing shows them).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// Splash: ADSController keeps its object across scenes (DontDestroyOnLoad) and is there before any page asks
	// for an ad; CallAdsNewPlayer, on it, uses it from its Start. CountTimeUseGame counts the starts of the game.
	static void BuildAds (GameObject splashCamera)
	{
		Add<CountTimeUseGame> (splashCamera);
		GameObject ads = Object ("ADS", Vector3.zero);
		Add<ADSController> (ads);
		Add<CallAdsNewPlayer> (ads);
		ads.AddComponent<AdsOnScreen> ();
		ads.SetActive (true);
	}

	// Menu: the prompts use the page's message box, so they sit on the menu camera with it.
	static void BuildMenuPrompts (GameObject menuCamera)
	{
		Add<MessageReadHelp> (menuCamera);
		Add<MessageRate> (menuCamera);
		Add<MessageShare> (menuCamera);
	}

	// The help page: a PageOther page (Escape or BACK returns to the menu) with its title.
	static void BuildHelpPage ()
	{
		GameObject cam = MainCamera (Vector3.zero, Vector3.zero);
		PageOther page = Add<PageOther> (cam);
		GameObject canvas = Object ("Canvas", Vector3.zero);
		canvas.AddComponent<RectTransform> ();
		canvas.AddComponent<Canvas> ();
		page.panelFront = UIObject ("PanelFront", canvas, Vector2.zero, new Vector2 (800f, 480f));
		UILabel (UIObject ("Title", canvas, new Vector2 (0f, 200f), new Vector2 (300f, 50f)), AllTextLanguage.menuTextInformation);
		GameObject back = UIObject ("BtnBack", canvas, new Vector2 (-320f, 200f), new Vector2 (120f, 50f));
		back.AddComponent<Image> ();
		back.AddComponent<Button> ().onClick.AddListener (page.BackMenu);
		UILabel (UIObject ("Text", back, Vector2.zero, new Vector2 (120f, 50f)), AllTextLanguage.boardButBackText);
		canvas.SetActive (true);
		cam.SetActive (true);
	}

	static GameObject UIObject (string name, GameObject parent, Vector2 position, Vector2 size)
	{
		GameObject go = Object (name, Vector3.zero);
		go.transform.SetParent (parent.transform);
		RectTransform rt = go.AddComponent<RectTransform> ();
		rt.anchoredPosition = position;
		rt.sizeDelta = size;
		go.SetActive (true);
		return go;
	}

	static void UILabel (GameObject go, System.Collections.Generic.List<string> byLanguage)
	{
		go.AddComponent<Text> ();
		go.AddComponent<ChangeLangText> ().textInput = byLanguage;
	}
}

// The ads as the plugin draws them over the game: the banner while visible, the interstitial while shown, with the
// close button the player presses ("press Close ad"). ADSController holds the last banner and interstitial made.
public class AdsOnScreen : MonoBehaviour
{
	void OnGUI ()
	{
		GUI.depth = -2000;
		if (Reign.AdManager.ads.Count > 0 && Reign.AdManager.ads [Reign.AdManager.ads.Count - 1].Visible)
			GUI.Label (new Rect (240f, 430f, 320f, 50f), "Banner ad");
		if (Reign.InterstitialAdManager.ads.Count == 0) return;
		Reign.InterstitialAd ad = Reign.InterstitialAdManager.ads [Reign.InterstitialAdManager.ads.Count - 1];
		if (!ad.Showing) return;
		GUI.Label (new Rect (0f, 0f, 800f, 480f), "Interstitial ad");
		if (GUI.Button (new Rect (690f, 10f, 100f, 40f), "Close ad")) ad.Close ();
	}
}
