/*
 * Prompts the player to share the game in return for a diamond bonus. Start stays silent unless
 * the saved share flag equals "NoShareFB" followed by the saved first-time code and the use count
 * has reached maxUseTime. Otherwise it schedules CheckShow, which waits for the page to be idle
 * and starts CheckNetwork. CheckNetwork fetches a probe URL and shows an OK/Later box only if text
 * comes back; if not, it reschedules CheckShow. OK becomes nameClick, and FixedUpdate then shares,
 * adds bonusDiamonds and stores "Shared" so that Start returns early on later runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageShare : MonoBehaviour {

	private bool mesClickListBut = false;
	public int maxUseTime = 2;				// Số Lần Thông Báo
	public float bonusDiamonds = 200f;		// Số Kim Cương Phần Thưởng
	public float timeCheck = 1f;			// Thời Gian Check Hiển Thị Message
	
	private string nameClick = string.Empty;
	
	void Start () {
		string menuRemindShareFB = SaveLoadData.LoadData("MenuRemindShareFB", true);
		string menuCodeFirstTime = SaveLoadData.LoadData("MenuCodeFirstTime", true);
		// Example: with code "ABC" stored, only a flag of exactly "NoShareFB" + "ABC" lets the
		// prompt through; "Shared" or any other value returns early.
		if (menuRemindShareFB != ("NoShareFB" + menuCodeFirstTime)) {
			return;
		}
		
		if (PlayerPrefs.GetInt("MenuTotalUseGame", 0) < maxUseTime) {		// Nếu Chưa Đủ Số Lần Thông Báo Thì Không Thông Báo
			return;
		}
		
		Invoke("CheckShow", timeCheck);
	}
	
	void FixedUpdate () {
		if (nameClick != string.Empty && Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
			if (nameClick == "goToPageShare") {
				Modules.ClickShareFB();
				// The bonus is added right after ClickShareFB, and nothing that call reports is
				// checked; the float sum is written back through SetDiamondTotal.
				Modules.SetDiamondTotal(Modules.GetDiamondTotal() + bonusDiamonds);
				SaveLoadData.SaveData("MenuRemindShareFB", "Shared", true);
				nameClick = string.Empty;
			}
		}
		HandleButtonMessageBox();
	}

	// CheckShow
	private void CheckShow () {
		if (Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
			StartCoroutine(CheckNetwork());
			return;
		}
		Invoke("CheckShow", timeCheck);
	}
	
	// HandleButtonMessageBox
	private void HandleButtonMessageBox () {
		if (mesClickListBut) {
			string textBut = Modules.GetValueMessageBox(transform);
			if (textBut != string.Empty) {
				mesClickListBut = false;
				// Later changes no saved state, so the prompt comes back on a later run.
				if (AllTextLanguage.menuButOK.Contains(textBut)) {
					nameClick = "goToPageShare";
				}
				Modules.ResetValueMessageBox(transform);
			}
		}
	}
	
	// CheckNetwork
	public IEnumerator CheckNetwork () {
		string urlGetLink = System.Environment.GetEnvironmentVariable("NETWORK_CHECK_URL") ?? "http://www.google.com.vn/";	// NETWORK_CHECK_URL points the probe elsewhere
		WWW _resuilt = new WWW(urlGetLink);
		// Polls every 0.1 s until the request finishes; an empty response reschedules CheckShow,
		// so the probe repeats every timeCheck seconds until text arrives.
		while (!_resuilt.isDone) {
			yield return new WaitForSeconds(0.1f);
		}
		yield return _resuilt;
		
		if (_resuilt.text != string.Empty) {		// Có Kết Nối Internet Thì Hiển Thị Thông Báo
			// Checked again because the page state may have changed while the request was in
			// flight.
			if (Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
				List<string> listBut = new List<string>();
				listBut.Add(AllTextLanguage.menuButOK[Modules.language]);
				listBut.Add(AllTextLanguage.menuButLater[Modules.language]);
				mesClickListBut = true;
				// Example: with bonusDiamonds at 200 the message reads begin text, " 200 ", end
				// text.
				Modules.ShowMessageBox(transform, AllTextLanguage.menuTitleShareGame[Modules.language],
					AllTextLanguage.menuContentShareGameBegin[Modules.language] + " " + bonusDiamonds.ToString() + " " + 
					AllTextLanguage.menuContentShareGameEnd[Modules.language], listBut);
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
