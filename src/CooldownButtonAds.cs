/*
 * Drives a rewarded-ad button whose cooldown lasts across sessions. The last claim time is kept in
 * six PlayerPrefs integers. UpdateTime runs every second, turns the time since that claim into the
 * button image's fill and alpha, and re-enables the button once secondsCooldown has passed.
 * StartCooldown saves a new time, disables the button and polls for an interstitial once a second
 * through LoadingAds. Once an ad shows, WaitClosedADS waits for it to end and HandleCloseAds
 * grants diamonds scaled by how long it stayed open.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Image), typeof(Button))]
public class CooldownButtonAds : MonoBehaviour
{
	// countdown
	public int secondsCooldown = 300;
	/// <summary>
	/// Set when the interstitial is shown; HandleCloseAds measures from this time to clickEnd.
	/// </summary>
	private DateTime clickBegin = DateTime.Now;
	private DateTime clickEnd = DateTime.Now;
	
	// page other
	public Text textLoadAds;
	public Text textNumBonus;
	public Text textTotalDiamonds;
	public GameObject messageAnalyze;
	public GameObject messageBonus;
	private Image myImage;
	private Button myButton;
	private int countLoadAds;
	private int totalDiamondsBonus;
	
	private void Start()
	{
		textLoadAds.gameObject.SetActive(false);
		messageAnalyze.gameObject.SetActive(false);
		messageBonus.gameObject.SetActive(false);
		myImage = transform.GetComponent<Image>();
		myButton = transform.GetComponent<Button>();
		
		UpdateTotalDiamonds();
		
		// cooldown
		InvokeRepeating("UpdateTime", 0, 1);
		if (ADSController.ADS != null)
		{
			// show banner
			ADSController.ADS.ShowBanner();
		}
	}
	
	private void UpdateTime()
	{
		DateTime nowTime = DateTime.Now;
		DateTime oldTime = LoadOldDateTime();
		
		Int32 bonusCount = 0;
		double totalSeconds = (nowTime - oldTime).TotalSeconds;
		// A stored time later than now resets the diamond total to 0, shows the removed amount
		// with a minus sign and stores the current time, so the cooldown restarts from zero.
		if (totalSeconds < 0)
		{
			totalSeconds = 0;
			bonusCount = Mathf.RoundToInt(Modules.GetDiamondTotal());
			Modules.SetDiamondTotal(0);
			
			// message
			messageAnalyze.gameObject.SetActive(false);
	    	messageBonus.gameObject.SetActive(true);
	    	textNumBonus.text = "-" + bonusCount.ToString();
	    	
			UpdateTotalDiamonds();
			SaveNewDateTime();
		}
		
		// With secondsCooldown 300 and 150 s elapsed this is 0.5, and it is capped at 1. Below 1
		// the button is left as it is; only StartCooldown disables it.
		float tempNumber = (float)totalSeconds / secondsCooldown;
		if (tempNumber >= 1)
		{
			tempNumber = 1;
			myButton.enabled = true;
		}
		
		myImage.color = new Color(1, 1, 1, tempNumber);
		myImage.fillAmount = tempNumber;
	}
	
	private DateTime LoadOldDateTime()
	{
		DateTime nowTime = DateTime.Now;
		// Missing keys default to the parts of the current time, so before any save the elapsed
		// time is near zero.
		int GetDiamondsYear = PlayerPrefs.GetInt("GetDiamondsYear", nowTime.Year);
		int GetDiamondsMonth = PlayerPrefs.GetInt("GetDiamondsMonth", nowTime.Month);
		int GetDiamondsDay = PlayerPrefs.GetInt("GetDiamondsDay", nowTime.Day);
		int GetDiamondsHour = PlayerPrefs.GetInt("GetDiamondsHour", nowTime.Hour);
		int GetDiamondsMinute = PlayerPrefs.GetInt("GetDiamondsMinute", nowTime.Minute);
		int GetDiamondsSecond = PlayerPrefs.GetInt("GetDiamondsSecond", nowTime.Second);
		
		return new DateTime(GetDiamondsYear, GetDiamondsMonth, GetDiamondsDay, GetDiamondsHour, GetDiamondsMinute, GetDiamondsSecond);
	}

	public static void SaveNewDateTime()
	{
		DateTime nowTime = DateTime.Now;
		PlayerPrefs.SetInt("GetDiamondsYear", nowTime.Year);
		PlayerPrefs.SetInt("GetDiamondsMonth", nowTime.Month);
		PlayerPrefs.SetInt("GetDiamondsDay", nowTime.Day);
		PlayerPrefs.SetInt("GetDiamondsHour", nowTime.Hour);
		PlayerPrefs.SetInt("GetDiamondsMinute", nowTime.Minute);
		PlayerPrefs.SetInt("GetDiamondsSecond", nowTime.Second);
		
		PlayerPrefs.Save();
	}

	public void StartCooldown()
	{	
		SaveNewDateTime();
		myButton.enabled = false;
		textLoadAds.gameObject.SetActive(true);
		
		if (ADSController.ADS != null)
		{
			ADSController.ADS.RequestIntertitial(false);
		}
		
		// page other
		countLoadAds = 0;
		textLoadAds.text = countLoadAds.ToString();
		
		Invoke("LoadingAds", 1f);
	}
	
	private void LoadingAds()
	{
		// Gives up after 60 one-second retries and hides the counter; the button then comes back
		// through UpdateTime once the cooldown passes.
		if (countLoadAds >= 60)
		{
			textLoadAds.gameObject.SetActive(false);
			return;
		}
		
		if (ADSController.ADS != null && ADSController.ADS.AvailibleIntertitial())
		{
			clickBegin = DateTime.Now;
			ADSController.ADS.ShowIntertitial();
			textLoadAds.gameObject.SetActive(false);
	    	messageAnalyze.gameObject.SetActive(true);
	    	StartCoroutine(WaitClosedADS());
			
		} else
		{
			countLoadAds++;
			textLoadAds.text = countLoadAds.ToString();
			
			Invoke("LoadingAds", 1f);
		}
	}
	
	private void HandleCloseAds()
	{
		Modules.checkAds = true;
		
		clickEnd = DateTime.Now;
		
		// totalDiamondsBonus
		totalDiamondsBonus = 1;
		double totalSeconds = (clickEnd - clickBegin).TotalSeconds;
		// The bonus is 1 plus 3, 2 or 1 for an ad open at least 50, 30 or 10 seconds, so 35 s
		// gives 3. The time includes the first 3 s wait in WaitClosedADS.
		if (totalSeconds >= 50)
		{
			totalDiamondsBonus += 3;
		} else if (totalSeconds >= 30)
		{
			totalDiamondsBonus += 2;
		} else if (totalSeconds >= 10)
		{
			totalDiamondsBonus += 1;
		}
		
		// Diamond
		Modules.SetDiamondTotal(Modules.GetDiamondTotal() + totalDiamondsBonus);
		
		// message
		messageAnalyze.gameObject.SetActive(false);
    	messageBonus.gameObject.SetActive(true);
    	textNumBonus.text = "X" + totalDiamondsBonus.ToString();
    	
		UpdateTotalDiamonds();
	}
	
	private void UpdateTotalDiamonds()
	{
		textTotalDiamonds.text = AllTextLanguage.otherTotalDiamonds[Modules.language] + " " + Modules.GetDiamondTotal();
	}
    
    public void CloseMessageBox()
    {
    	messageBonus.gameObject.SetActive(false);
    }
    
    IEnumerator WaitClosedADS()
    {
    	// Polls every half second until the ad stops showing or reports cancelled; with no
    	// ADSController the bonus is granted right after this wait.
    	yield return new WaitForSeconds(3);
		if (ADSController.ADS != null)
		{
			while (ADSController.ADS.ShowingIntertitial() && ADSController.ADS.CanceledIntertitial() == false)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
		
		HandleCloseAds();
    }
}
