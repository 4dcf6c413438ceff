/*
 * Runs a secondary menu page: it plays the page's open effect and looping music, hides panelFront
 * once the open effect is done, and goes back to nameSceneMenu on Escape. BackMenu starts the
 * close effect and records the request in nameClick. FixedUpdate loads the scene only after
 * Modules reports the effect finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageOther : MonoBehaviour 
{
	// Panel Front
	public GameObject panelFront;
	
	// back music
	public AudioClip backgroundMusic;
	public AudioClip audioClick;
	
	public string nameSceneMenu = "Menu";
	
	public List<GameObject> listMessageBox = new List<GameObject>();
	public List<GameObject> listSpecialBox = new List<GameObject>();
	
	string nameClick = string.Empty;
	
	void Start () 
	{
		Modules.EffectOpenPage(transform);
		Modules.PlayAudioClipLoop(backgroundMusic, transform, true);
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored while any special box is active; otherwise it closes every open
			// message box, and it goes back to the menu only when none was open.
			bool noSpecialBoxShown = true;
			if (listSpecialBox != null && listSpecialBox.Count > 0)
			{
				for (int i = 0; i < listSpecialBox.Count; i++)
				{
					if (listSpecialBox[i].activeSelf)
					{
						noSpecialBoxShown = false;
						break;
					}
				}
			}
			
			if (noSpecialBoxShown)
			{
				bool messageShow = false;
				for (int i = 0; i < listMessageBox.Count; i++)
				{
					if (listMessageBox[i].activeSelf)
					{
						messageShow = true;
						listMessageBox[i].SetActive(false);
					}
				}
				
				if (messageShow == false)
				{
					BackMenu();
				}
			}
		}
		
		if (panelFront.activeSelf && Modules.EffectPageIsDone(transform))
		{
			panelFront.SetActive(false);
		}
	}
	
	void FixedUpdate()
	{
		if (nameClick != string.Empty && Modules.EffectPageIsDone(transform))
		{
			if (nameClick == "backMenu")
			{
				Application.LoadLevel(nameSceneMenu);
				nameClick = string.Empty;
			}
		}
	}
	
	public void BackMenu()
	{
		if (!Modules.HandleEffectFinish(transform))
		{
			return;
		}
		
		if (ADSController.ADS != null)
		{
			ADSController.ADS.HideBanner();
		}
		
		AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		Modules.EffectClosePage(transform);
		panelFront.SetActive(true);
		nameClick = "backMenu";
	}
}
