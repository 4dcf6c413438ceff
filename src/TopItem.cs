/*
 * Fills one row of the ranking view from an ItemTop: rank, name and exp always, and in full mode
 * also row colors, a rebuilt character and horse preview, skill icons and the remaining stats.
 * Top-list rows read their data from RankControl.getTop.listItemTop by index, while the player's
 * own row is given its ItemTop directly and updated in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TopItems : MonoBehaviour
{
	public ChaConstruction chaConstruct;
	[HideInInspector]
	public ItemTop _itemTop;
	//----------------------------------
	public SpriteRenderer backgroundImg;
	public UnityEngine.UI.Image backgroundIndex;
	public List<RawImage> imgSkill = new List<RawImage> ();
	public Text indexValue;
	public Text nameValue;
	public Text levelValue;
	public Text expValue;
	public Text moneyValue;
	public Text diamondValue;
	public Text winValue;
	public Text loseValue;
	public Text drawalValue;
	public Text lifestyleValue;
	public Texture imgSkillNone;
	public GameObject locationHero;
	public GameObject locationHorse;

	/// <summary>
	/// In edit mode the method uses the ItemTop already set, updates only rank, name and exp, and
	/// returns before the preview and the other stats.
	/// </summary>
	public void UpdateItem (int index, bool edit = false)
	{
		if (_itemTop == null) {
			return;
		}
		//----------------------------------
		if (!edit) {
			_itemTop = RankControl.getTop.listItemTop [index];
		}
		//----------------------------------
		indexValue.text = _itemTop.indexPlay.ToString ();
		// Ranks longer than three digits, such as 1000, are shown as ?.
		if (indexValue.text.Length > 3) {
			indexValue.text = "?";
		}
		nameValue.text = _itemTop.namePlay.Trim ();
		if (nameValue.text == System.String.Empty) {
			nameValue.text = AllTextLanguage.otherUnknownName [Modules.language];
		}
		// Values of 1000 or more use the custom grouping format; smaller ones use plain ToString.
		expValue.text = _itemTop.expPlay >= 1000 ? _itemTop.expPlay.ToString ("0,###.###.###") : _itemTop.expPlay.ToString ();
		if (edit) {
			return;
		}
		// The first three list positions get their own background colors, and every other row gets
		// the default one.
		switch (index) {
		case 0:
			backgroundImg.color = new Color (0.627451f, 0f, 0f);
			backgroundIndex.color = new Color (1f, 0.5f, 0f, 0.5f);
			break;
		case 1:
			backgroundImg.color = new Color (0.50980395f, 0f, 0f);
			backgroundIndex.color = new Color (1f, 0.75f, 0f, 0.5f);
			break;
		case 2:
			backgroundImg.color = new Color (0.39215687f, 0f, 0f);
			backgroundIndex.color = new Color (1f, 1f, 0f, 0.5f);
			break;
		default:
			backgroundImg.color = new Color (0.27450982f, 0f, 0f);
			backgroundIndex.color = new Color (1f, 1f, 1f, 0.5f);
			break;
		}
		//Xoa
		foreach (Transform item in locationHero.transform) {
			// Old previews are destroyed before a new character is built, so repeated refreshes
			// don't stack models.
			Destroy (item.gameObject);
		}
		foreach (Transform item in locationHorse.transform) {
			Destroy (item.gameObject);
		}
		//Thêm
		List<string> _listItemEuip = new List<string> ();
		// The item code is a semicolon-separated list passed as the character's equipment.
		string[] tempListItemEquip = _itemTop.codeItem.Split (new char[] { ';' });
		for (int i = 0; i < tempListItemEquip.Length; i++) {
			_listItemEuip.Add (tempListItemEquip [i]);
		}
		GameObject sourceHero = chaConstruct.CreateCharacter (_itemTop.namePlay, Vector3.zero, _listItemEuip, true);
		sourceHero.transform.SetParent (locationHero.transform, false);
		ChaController _cha = sourceHero.GetComponent<ChaController> ();
		_cha.scaleStart = new Vector3 (1.5f, 1.5f, 1.5f);
		if (_cha.horse != null && _cha.horse != null) {
			GameObject sourceHorse = Instantiate (sourceHero.GetComponent<ChaController> ().horse, Vector3.zero, Quaternion.identity) as GameObject;
			sourceHorse.transform.SetParent (locationHorse.transform, false);
			sourceHorse.transform.localScale = new Vector3 (70f, 70f, 70f);
		}
		//Icon skill
		for (int i = 0; i < imgSkill.Count; i++) {
			// All slots are reset to the empty icon, then filled from the character's skills;
			// imgSkill must have at least as many entries as the character has skills.
			imgSkill [i].texture = imgSkillNone;
		}
		for (int i = 0; i < _cha.skills.Count; i++) {
			imgSkill [i].texture = _cha.skills [i].GetComponent<SkillEquip> ().icon;
		}
		levelValue.text = Modules.GetLevelTotal (_itemTop.expPlay).ToString ();
		moneyValue.text = _itemTop.moneyPlay >= 1000 ? _itemTop.moneyPlay.ToString ("0,###.###.###") : _itemTop.moneyPlay.ToString ();
		diamondValue.text = _itemTop.diamondPlay >= 1000 ? _itemTop.diamondPlay.ToString ("0,###.###.###") : _itemTop.diamondPlay.ToString ();
		winValue.text = _itemTop.winPlay >= 1000 ? _itemTop.winPlay.ToString ("0,###.###.###") : _itemTop.winPlay.ToString ();
		loseValue.text = _itemTop.losePlay >= 1000 ? _itemTop.losePlay.ToString ("0,###.###.###") : _itemTop.losePlay.ToString ();
		drawalValue.text = _itemTop.drawalPlay >= 1000 ? _itemTop.drawalPlay.ToString ("0,###.###.###") : _itemTop.drawalPlay.ToString ();
		lifestyleValue.text = _itemTop.lifestylePlay.Trim ();
		if (lifestyleValue.text == System.String.Empty) {
			lifestyleValue.text = AllTextLanguage.otherNothingStatus [Modules.language];
		}
	}
}

/// <summary>
/// One ranking row, parsed from the server or built from saved values; indexPlay is the one-based
/// rank.
/// </summary>
[System.Serializable]
public class ItemTop
{
	public int indexPlay;
	public string namePlay;
	public string codeItem;
	public float expPlay;
	public float moneyPlay;
	public float diamondPlay;
	public int winPlay;
	public int losePlay;
	public int drawalPlay;
	public string lifestylePlay;
}
