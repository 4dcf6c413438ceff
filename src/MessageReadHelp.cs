/*
 * Shows the help offer only on the game's first run, once the page's opening effect is done. Start
 * schedules CheckShow, which retries every timeCheck seconds until the page is idle and then shows
 * an OK/Cancel box. HandleButtonMessageBox, polled from FixedUpdate, turns the answer into
 * nameClick. FixedUpdate then plays the close effect and, once it ends, loads HelpPage.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageReadHelp : MonoBehaviour {

	/// <summary>
	/// True only while the box this component opened is waiting for an answer, so the answer is
	/// read here only after this component showed the box.
	/// </summary>
	private bool mesClickListBut = false;
	public float timeCheck = 1f;			// Thời Gian Check Hiển Thị Message
	
	private string nameClick = string.Empty;
	
	void Start () {
		// firstTimeGame is shared static state; when it is false nothing is scheduled and the box
		// never appears.
		if (!CountTimeUseGame.firstTimeGame) {
			return;
		}
		
		Invoke("CheckShow", timeCheck);
	}

	void FixedUpdate () {
		if (nameClick != string.Empty && Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
			if (nameClick == "closeMessageBox") {
				Modules.EffectClosePage(transform);
				// Two steps: the first pass starts the close effect, and the scene loads on a
				// later FixedUpdate only after EffectPageIsDone reports that the effect has
				// finished.
				nameClick = "changePageHelp";
			}
			else if (nameClick == "changePageHelp") {
				CountTimeUseGame.firstTimeGame = false;
				Application.LoadLevel("HelpPage");
				nameClick = string.Empty;
			}
		}
		HandleButtonMessageBox();
	}

	// CheckShow
	private void CheckShow () {
		if (Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
			List<string> listBut = new List<string>();
			listBut.Add(AllTextLanguage.menuButOK[Modules.language]);
			listBut.Add(AllTextLanguage.menuButCancel[Modules.language]);
			mesClickListBut = true;
			Modules.ShowMessageBox(transform, AllTextLanguage.menuTitleFirstGame[Modules.language],
				AllTextLanguage.menuContentFirstGame[Modules.language], listBut);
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
				// Cancel clears the box and the flag, so the offer stays off for the rest of this run.
				CountTimeUseGame.firstTimeGame = false;
				if (AllTextLanguage.menuButOK.Contains(textBut)) {
					nameClick = "closeMessageBox";
				}
				Modules.ResetValueMessageBox(transform);
			}
		}
	}
}
