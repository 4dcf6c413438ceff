/*
 * Drives the ranking screen: it shows a waiting panel, uploads the player's score through
 * DBConnection, and once that finishes requests the top list and the player's rank, switching to
 * the no-network panel on Error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankControl : MonoBehaviour
{
	private DBConnection dbControler;
	public GameObject dbControl;
	public GameObject WatingPanel;
	public GameObject NoNetwork;
	public List<ItemTop> listItemTop;
	public static RankControl getTop;

	void Start ()
	{
		getTop = this;
		dbControler = dbControl.GetComponent<DBConnection> ();
		ReLoadData ();
	}

	void FixedUpdate ()
	{
		if (dbControler.isOK == "Error" && !NoNetwork.activeSelf) {
			NoNetwork.SetActive (true);
			WatingPanel.SetActive (false);
		}
		if (dbControler.isOK == "Done" && WatingPanel.activeSelf) {
			NoNetwork.SetActive (false);
			WatingPanel.SetActive (false);
		}
	}

	public void LoadData ()
	{
		WatingPanel.SetActive (true);
		NoNetwork.SetActive (false);
		if (dbControler != null) {
			dbControler.isOK = System.String.Empty;
			dbControler.UpdateScore ();
			StartCoroutine (GetData ());
		} else {
			dbControler = dbControl.GetComponent<DBConnection> ();
			LoadData ();
		}
	}

	/// <summary>
	/// LoadData already started the upload, which set isOK to Wait; clearing it here and waiting
	/// for a non-empty value holds the top and rank requests until the upload reports Done or
	/// Error.
	/// </summary>
	IEnumerator GetData ()
	{
		dbControler.isOK = System.String.Empty;
		while (dbControler.isOK == System.String.Empty) {
			yield return new WaitForSeconds (0.01f);
		}
		dbControler.SelectTop ();
		dbControler.ShowRank ();
	}

	//Function
	public void ReLoadData ()
	{
		LoadData ();
	}
}
