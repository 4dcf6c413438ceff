using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows a one-time rate prompt once the game has been used enough times, the page is idle and a
/// network request succeeds.
/// </summary>
public class MessageRate : MonoBehaviour {
	
	private bool mesClickListBut = false;
	public int maxUseTime = 5;		// Số Lần thông báo (Mặc Định Là 5 Lần)
	public float timeCheck = 1f;	// Thời Gian Check Hiển Thị Message
	
	private string nameClick = string.Empty;
	
	void Start () {
		
		// A value of 1 means the player already rated or chose never, so the prompt is skipped for
		// good.
		int menuRemindRate = PlayerPrefs.GetInt("MenuRemindRate", 0);	// Biến Kiểm Tra Đã Rate Game Hay Chưa
		if (menuRemindRate == 1) {
			return;
		}
		
		if (Modules.urlGame == string.Empty) {		// Nếu Link Rate Null Thì Không Thông Báo
			return;
		}
		
		if (PlayerPrefs.GetInt("MenuTotalUseGame", 0) < maxUseTime) {		// Nếu Chưa Đủ Số Lần Thông Báo Thì Không Thông Báo
			return;
		}
		
		// The first check is delayed by timeCheck seconds so the page open effect can finish
		// first.
		Invoke("CheckShow", timeCheck);
	}
		
	void FixedUpdate () {
		// Actions wait until the page effect is done and no message box is open, so the box closes
		// before the link opens.
		if (nameClick != string.Empty && Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
			if (nameClick == "goToLinkRate") {
				if (Modules.urlGame != string.Empty) {
					Application.OpenURL(Modules.urlGame);
				}
				PlayerPrefs.SetInt("MenuRemindRate", 1);
				PlayerPrefs.Save();
				nameClick = string.Empty;
			}
			else if (nameClick == "neverLinkRate") {
				PlayerPrefs.SetInt("MenuRemindRate", 1);
				PlayerPrefs.Save();
				nameClick = string.Empty;
			}
		}
		HandleButtonMessageBox();
	}
	
	// CheckShow
	void CheckShow () {
		if (Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
			StartCoroutine(CheckNetwork());
			return;
		}
		// Polls again every timeCheck seconds until the page is idle.
		Invoke("CheckShow", timeCheck);
	}
		
	// HandleButtonMessageBox
	private void HandleButtonMessageBox () {
		if (mesClickListBut) {
			// Only the OK and Never labels act; any other button (Later) just clears the box, so
			// the prompt returns next session.
			string textBut = Modules.GetValueMessageBox(transform);
			if (textBut != string.Empty) {
				mesClickListBut = false;
				if (AllTextLanguage.menuButOK.Contains(textBut)) {
					nameClick = "goToLinkRate";
				}
				else if (AllTextLanguage.menuButNever.Contains(textBut)) {
					nameClick = "neverLinkRate";
				}
				Modules.ResetValueMessageBox(transform);
			}
		}
	}
	
	// CheckNetwork
	public IEnumerator CheckNetwork () {
		string urlGetLink = System.Environment.GetEnvironmentVariable("NETWORK_CHECK_URL") ?? "http://www.google.com.vn/";	// NETWORK_CHECK_URL points the probe elsewhere
		WWW _resuilt = new WWW(urlGetLink);
		while (!_resuilt.isDone) {
			yield return new WaitForSeconds(0.1f);
		}
		yield return _resuilt;
		
		// An empty body counts as offline; the check is then retried, so it keeps polling while
		// offline.
		if (_resuilt.text != string.Empty) {		// Có Kết Nối Internet Thì Hiển Thị Thông Báo
			if (Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
				List<string> listBut = new List<string>();
				listBut.Add(AllTextLanguage.menuButOK[Modules.language]);
				listBut.Add(AllTextLanguage.menuButLater[Modules.language]);
				listBut.Add(AllTextLanguage.menuButNever[Modules.language]);
				mesClickListBut = true;
				Modules.ShowMessageBox(transform, AllTextLanguage.menuTitleRateGame[Modules.language],
					AllTextLanguage.menuContentRateGame[Modules.language], listBut);
			}
			else {
				Invoke("CheckShow", timeCheck);
			}
		}
		else {
			Invoke("CheckShow", timeCheck);
		}
	}
}
