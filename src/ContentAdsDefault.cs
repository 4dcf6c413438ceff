/*
 * Button handler that hides the ad banner when the ad controller exists, then loads the
 * OtherGamePage scene.
 */
using UnityEngine;

public class ContentAdsDefault : MonoBehaviour {

	public void NextPageOtherGame()
	{
		if(ADSController.ADS != null)
		{
			ADSController.ADS.HideBanner();
		}
		Application.LoadLevel("OtherGamePage");
	}
}
