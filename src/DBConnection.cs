/*
 * Talks to the ranking server through HTTP form posts: it uploads the player's totals, downloads
 * the top list into RankControl.getTop.listItemTop, and fetches the player's own rank. Each public
 * call first refreshes the device id, name and status from PlayerPrefs. It then starts a coroutine
 * that polls the request and writes the outcome into isOK as Wait, Done or Error, which
 * RankControl reads to drive its panels. A successful upload saves the sent values under the old*
 * keys, so GetRank can later show them beside the returned rank number.
 */
using UnityEngine;
using System.Collections;

public class DBConnection : MonoBehaviour
{
	public static DBConnection dbConnect;
	public GameObject parentObject;
	public GameObject userRank;
	public string table = "userfunnymercenary";
	/// <summary>
	/// Shared status string: coroutines set Wait, Done or Error, and RankControl sets it empty to
	/// wait for the next result. Top and rank requests run at the same time, so the one that
	/// finishes last decides the value.
	/// </summary>
	[HideInInspector]
	public string isOK = "Wait";
	//UPDATE HIGHEST
	[Header ("UPDATE HIGHEST")]
	private string urlUpdateHighest = Modules.urlServer + "ranking/FMUpdateData.php";
	//GET TOP
	[Header ("GET TOP")]
	private string urlGetTop = Modules.urlServer + "ranking/FMSelectTop.php";
	/// <summary>
	/// Number of rows in the top list; GetTop pads with placeholder rows up to this count.
	/// </summary>
	public int limitOrder = 10;
	//Get Rank
	[Header ("Get Rank")]
	private string urlGetRank = Modules.urlServer + "ranking/FMSelectRank.php";
	private string _iddevice = "NULL";
	private string _name = System.String.Empty;
	private string _lifestyle = System.String.Empty;

	// Use this for initialization
	void Start ()
	{
		dbConnect = this;
	}

	/// <summary>
	/// Exceptions are swallowed, so on failure the fields keep their earlier values; an empty saved
	/// name falls back to the device name and an empty status to the localized nothing-status text.
	/// </summary>
	void CreateValue ()
	{
		try {
			_iddevice = SystemInfo.deviceUniqueIdentifier;
			_name = PlayerPrefs.GetString ("OtherNameRanking", System.String.Empty);
			if (_name == System.String.Empty) {
				_name = SystemInfo.deviceName;
			}
			_lifestyle = PlayerPrefs.GetString ("OtherStatusRanking", System.String.Empty);
			if (_lifestyle == System.String.Empty) {
				_lifestyle = AllTextLanguage.otherNothingStatus [Modules.language];
			}
		} catch {
		}
	}
	
	public void UpdateHighest (string codeItem, float exp, float money, float diamond, float win, float lose, float drawal)
	{
		CreateValue ();
		StartCoroutine (UpdateData (codeItem, exp, money, diamond, win, lose, drawal));
	}

	public void SelectTop ()
	{
		CreateValue ();
		StartCoroutine (GetTop ());
	}

	public void ShowRank ()
	{
		CreateValue ();
		StartCoroutine (GetRank ());
	}

	//Update data---------------------------------------------
	IEnumerator UpdateData (string codeItem, float exp, float money, float diamond, float win, float lose, float drawal)
	{
		isOK = "Wait";
		//----------------------------------
		WWWForm form = new WWWForm ();
		//----------------------------------
		form.AddField ("table", table);
		form.AddField ("IDDevice", _iddevice);
		form.AddField ("Name", _name);
		form.AddField ("CodeItem", codeItem);
		// Negative values are sent to the server as 0.
		form.AddField ("Exp", exp < 0 ? "0" : exp.ToString ());
		form.AddField ("Money", money < 0 ? "0" : money.ToString ());
		form.AddField ("Diamond", diamond < 0 ? "0" : diamond.ToString ());
		form.AddField ("Win", win < 0 ? "0" : win.ToString ());
		form.AddField ("Lose", lose < 0 ? "0" : lose.ToString ());
		form.AddField ("Drawal", drawal < 0 ? "0" : drawal.ToString ());
		form.AddField ("Lifestyle", _lifestyle);
		//Post Data
		WWW _resuilt = new WWW (urlUpdateHighest, form);
		// Polls every 0.01 seconds until the request completes.
		while (!_resuilt.isDone) {
			yield return new WaitForSeconds (0.01f);
		}
		yield return _resuilt;
		// Only the exact body Done counts as success; the values are stored as passed in, before
		// the 0 clamp, so GetRank can display them.
		if (_resuilt.text == "Done") {
			isOK = "Done";
			SaveLoadData.SaveData ("oldCodeItem", codeItem, true);
			SaveLoadData.SaveData ("oldExp", exp.ToString (), true);
			SaveLoadData.SaveData ("oldMoney", money.ToString (), true);
			SaveLoadData.SaveData ("oldDiamond", diamond.ToString (), true);
			SaveLoadData.SaveData ("oldWin", win.ToString (), true);
			SaveLoadData.SaveData ("oldLose", lose.ToString (), true);
			SaveLoadData.SaveData ("oldDrawal", drawal.ToString (), true);
		} else {
			isOK = "Error";
		}
	}

	//Get top-------------------------------------------------
	IEnumerator GetTop ()
	{
		isOK = "Wait";
		WWWForm form = new WWWForm ();
		// The server builds the query from the table and the limit
		form.AddField ("table", table);
		form.AddField ("Limit", limitOrder.ToString ());
		WWW _resuilt = new WWW (urlGetTop, form);
		while (!_resuilt.isDone) {
			yield return new WaitForSeconds (0.01f);
		}
		yield return _resuilt;
		// A body of null or empty means failure; any other text is parsed as rows.
		if (_resuilt.text != "null" && _resuilt.text != System.String.Empty) {
			isOK = "Done";
			//----------------------------------
			RankControl.getTop.listItemTop = new System.Collections.Generic.List<ItemTop> ();
			int index = 1;
			// Rows are separated by newlines and fields by '=', in the order name, item code, exp,
			// money, diamond, win, lose, drawal, status.
			string[] _tempResuilt = _resuilt.text.Split (new char [] { '\n' });
			foreach (string item in _tempResuilt) {
				// Parsing stops at the first row equal to the last split piece, which with a
				// trailing newline is the empty tail after it.
				if (item == _tempResuilt [_tempResuilt.Length - 1]) {
					break;
				}
				string[] _strTemp = item.Replace ("\n", System.String.Empty).Split (new char[] { '=' });
				ItemTop _itemTop = new ItemTop ();
				_itemTop.indexPlay = index;
				_itemTop.namePlay = _strTemp [0];
				// Empty item codes and statuses are replaced by the default equipment string and
				// the localized nothing-status text.
				_itemTop.codeItem = _strTemp [1] == System.String.Empty ? Modules.GetStringItemEquip (";") : _strTemp [1];
				_itemTop.expPlay = float.Parse (_strTemp [2]);
				_itemTop.moneyPlay = float.Parse (_strTemp [3]);
				_itemTop.diamondPlay = float.Parse (_strTemp [4]);
				_itemTop.winPlay = Modules.IntParseFast (_strTemp [5]);
				_itemTop.losePlay = Modules.IntParseFast (_strTemp [6]);
				_itemTop.drawalPlay = Modules.IntParseFast (_strTemp [7]);
				_itemTop.lifestylePlay = _strTemp [8] == System.String.Empty ? AllTextLanguage.otherNothingStatus [Modules.language] : _strTemp [8];
				RankControl.getTop.listItemTop.Add (_itemTop);
				index++;
			}
			// Pads the list to limitOrder rows; for example, with limitOrder 10 and 7 rows
			// returned, rows 8 to 10 get the unknown name and zero stats.
			while (index <= limitOrder) {
				ItemTop _itemTop = new ItemTop ();
				_itemTop.indexPlay = index;
				_itemTop.namePlay = AllTextLanguage.otherUnknownName [Modules.language];
				_itemTop.codeItem = Modules.GetStringItemEquip (";");
				_itemTop.expPlay = 0;
				_itemTop.moneyPlay = 0;
				_itemTop.diamondPlay = 0;
				_itemTop.winPlay = 0;
				_itemTop.losePlay = 0;
				_itemTop.drawalPlay = 0;
				_itemTop.lifestylePlay = AllTextLanguage.otherNothingStatus [Modules.language];
				RankControl.getTop.listItemTop.Add (_itemTop);
				index++;
			}
			//Update data
			if (!parentObject.activeSelf) {
				// When the parent is hidden it is only activated; when it is already shown, each
				// active row is refreshed from the new list at its stored one-based index minus
				// one, so row 1 reads list entry 0.
				parentObject.SetActive (true);
			} else {
				foreach (Transform child in parentObject.transform) {
					if (child.gameObject.activeSelf) {
						child.GetComponent<TopItems> ().UpdateItem (child.GetComponent<TopItems> ()._itemTop.indexPlay - 1, false);
					}
				}
			}
			//----------------------------------
		} else if (_resuilt.text != System.String.Empty) {
			isOK = "Error";
		} else {
			isOK = "Error";
		}
	}

	//Get Rank-------------------------------------------------
	IEnumerator GetRank ()
	{
		isOK = "Wait";
		WWWForm form = new WWWForm ();
		form.AddField ("table", table);
		form.AddField ("IDDevice", _iddevice);
		WWW _resuilt = new WWW (urlGetRank, form);
		while (!_resuilt.isDone) {
			yield return new WaitForSeconds (0.01f);
		}
		yield return _resuilt;
		// An empty body is an error and hides the player's row; the text null counts as Done but
		// leaves the row unchanged.
		if (_resuilt.text != System.String.Empty) {
			isOK = "Done";
			if (_resuilt.text != "null") {
				ItemTop _itemTop = new ItemTop ();
				// The body holds only the rank number; name and status come from CreateValue, and
				// the stats come from the old* values saved by the last successful upload, each
				// defaulting to 0 or the default equipment string when missing.
				_itemTop.indexPlay = int.Parse (_resuilt.text.Replace ("\n", System.String.Empty));
				_itemTop.namePlay = _name;
				string codeItem = SaveLoadData.LoadData ("oldCodeItem", true);
				if (codeItem == System.String.Empty) {
					codeItem = Modules.GetStringItemEquip (";");
				}
				_itemTop.codeItem = codeItem;
				string expPlay = SaveLoadData.LoadData ("oldExp", true);
				if (expPlay == System.String.Empty) {
					expPlay = "0";
				}
				_itemTop.expPlay = float.Parse (expPlay);
				string moneyPlay = SaveLoadData.LoadData ("oldMoney", true);
				if (moneyPlay == System.String.Empty) {
					moneyPlay = "0";
				}
				_itemTop.moneyPlay = float.Parse (moneyPlay);
				string diamondPlay = SaveLoadData.LoadData ("oldDiamond", true);
				if (diamondPlay == System.String.Empty) {
					diamondPlay = "0";
				}
				_itemTop.diamondPlay = float.Parse (diamondPlay);
				string winPlay = SaveLoadData.LoadData ("oldWin", true);
				if (winPlay == System.String.Empty) {
					winPlay = "0";
				}
				_itemTop.winPlay = Modules.IntParseFast (winPlay);
				string losePlay = SaveLoadData.LoadData ("oldLose", true);
				if (losePlay == System.String.Empty) {
					losePlay = "0";
				}
				_itemTop.losePlay = Modules.IntParseFast (losePlay);
				string drawalPlay = SaveLoadData.LoadData ("oldDrawal", true);
				if (drawalPlay == System.String.Empty) {
					drawalPlay = "0";
				}
				_itemTop.drawalPlay = Modules.IntParseFast (drawalPlay);
				_itemTop.lifestylePlay = _lifestyle;
				//Update data
				TopItems userItem = userRank.GetComponent<TopItems> ();
				userRank.SetActive (true);
				userItem._itemTop = _itemTop;
				// Edit mode keeps this ItemTop instead of reading the shared list.
				userItem.UpdateItem (0, true);
				//----------------------------------
			}
		} else {
			isOK = "Error";
			userRank.SetActive (false);
		}
	}
	//---------------------------------------------------------
	public void UpdateScore ()
	{
		// Collects the current equipment and totals and uploads them; exp, money and diamond are
		// rounded to whole numbers first.
		string codeItem = SaveLoadData.LoadData ("HeroIdsInEquip", true);
		if (codeItem == System.String.Empty) {
			codeItem = Modules.GetStringItemEquip (";");
		}
		int exp = Mathf.RoundToInt (Modules.GetExperienceTotal ());
		int money = Mathf.RoundToInt (Modules.GetMoneyTotal ());
		int diamond = Mathf.RoundToInt (Modules.GetDiamondTotal ());
		//-----
		string _battle = SaveLoadData.LoadData ("InGameTotalBattle", true);
		if (_battle == System.String.Empty) {
			_battle = "0";
		}
		string _win = SaveLoadData.LoadData ("InGameTotalWin", true);
		if (_win == System.String.Empty) {
			_win = "0";
		}
		string _lose = SaveLoadData.LoadData ("InGameTotalLose", true);
		if (_lose == System.String.Empty) {
			_lose = "0";
		}
		int battle = Modules.IntParseFast (_battle);
		int win = Modules.IntParseFast (_win);
		int lose = Modules.IntParseFast (_lose);
		// Draws are derived: 10 battles with 6 wins and 3 losses give 1 draw.
		int drawal = battle - win - lose;
		UpdateHighest (codeItem, exp, money, diamond, win, lose, drawal);
	}
}
