/*
 * Plays a splash sequence of textures loaded from Resources, drawn with OnGUI and timed in
 * fixed-update ticks, with clips played at set frames, then loads linkLevel. A click or the end of
 * the sequence starts a page-close effect, and the level loads once that effect is done. With no
 * textures the level loads at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrademarkPlay : MonoBehaviour
{
	public Rect location;
	public int timeStart;
	public int timeMore = 100;
	public int runSpeed = 2;
	public string linkLevel = "Menu";
	public string pathImage = "Textures/QUARENEXLogo";
	public List<Texture> listImage = new List<Texture> ();
	public List<AudioAndTime> listAudio = new List<AudioAndTime> ();
	private int totalTime = 1;
	private int runTime;
	private bool bRun;
	private int index;
	private bool activeClick;

	// Use this for initialization
	void Start ()
	{
		location = Modules.SetPercentageRect (location);
		if (pathImage != System.String.Empty) {
			Texture[] _listImage = Resources.LoadAll<Texture> (pathImage);
			if (_listImage != null && _listImage.Length > 0) {
				for (int i = 0; i < _listImage.Length; i++) {
					listImage.Add (_listImage [i]);
				}
			}
		}
		if (listImage.Count > 0) {
			// For example, timeStart 0, timeMore 100, runSpeed 2 and 5 images give 110 ticks: each
			// image shows for 2 ticks, the last is held until tick 110, and then the level change
			// starts.
			totalTime = timeStart + timeMore + listImage.Count * runSpeed;
			runTime = 0;
			bRun = true;
		} else {
			Application.LoadLevel (linkLevel);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (activeClick) {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			ChangeLevel ();
		}
	}

	void FixedUpdate ()
	{
		if (activeClick) {
			if (transform.gameObject.GetComponent<ChangePageEffect> ().IsDone ()) {
				activeClick = false;
				bRun = false;
				runTime = 0;
				Application.LoadLevel (linkLevel);
			}
		}
		if (bRun) {
			for (int i = 0; i < listAudio.Count; i++) {
				// timePlay counts image frames, so with runSpeed 2 and timeStart 0 a clip with
				// timePlay 3 plays at tick 6.
				if (runTime == listAudio [i].timePlay * runSpeed + timeStart) {
					AudioSource.PlayClipAtPoint (listAudio [i].audioPlay, transform.position, Modules.volumeASound);
				}
			}
			if (runTime >= timeStart && runTime < timeStart + (listImage.Count * runSpeed)) {
				index = Mathf.FloorToInt ((runTime - timeStart) / runSpeed);
			} else if (runTime >= (timeStart + (listImage.Count * runSpeed)) && runTime < totalTime) {
				index = listImage.Count - 1;
			} else if (runTime >= totalTime) {
				// ChangeLevel runs again every tick past totalTime; it starts the close effect
				// only when Modules.EffectPageIsDone returns true.
				ChangeLevel ();
			}
			runTime++;
		}
	}

	void OnGUI ()
	{
		if (bRun) {
			GUI.DrawTexture (location, listImage [index]);
		}
	}

	void ChangeLevel ()
	{
		if (Modules.EffectPageIsDone (transform)) {
			Modules.EffectClosePage (transform);
			activeClick = true;
		}
	}
}

[System.Serializable]
public class AudioAndTime
{
	public AudioClip audioPlay;
	public int timePlay;

	public AudioAndTime (AudioClip audioInput, int timeInput)
	{
		audioPlay = audioInput;
		timePlay = timeInput;
	}
}
