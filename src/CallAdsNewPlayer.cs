/*
 * On startup, for players whose menu use count is at most maxTimeShowAds, requests an interstitial
 * and checks every half second until it can be shown.
 */
using UnityEngine;

public class CallAdsNewPlayer : MonoBehaviour
{
	public int maxTimeShowAds = 3;

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("MenuTotalUseGame", 0) > maxTimeShowAds) {
			return;
		}
		ADSController.ADS.RequestIntertitial (false);
		Invoke ("CheckShowAds", 0.5f);
	}

	void CheckShowAds ()
	{
		if (ADSController.ADS.AvailibleIntertitial ()) {
			ADSController.ADS.ShowIntertitial ();
		} else {
			Invoke ("CheckShowAds", 0.5f);
		}
	}
}
