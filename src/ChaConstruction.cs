/*
 * Builds hero characters from lists of equipment prefabs and produces the localized text shown for
 * one piece of equipment or for a built hero. Awake loads the saved equipped-slot ids and depot
 * ids. While loading, UpdateListItemLock sets typeDriver to "Android", refunds the money and
 * diamonds of any saved piece whose prefab is not allowed there, clears or removes its id, and
 * saves the list again when anything changed. Start then runs CheckInforHide, which works only in
 * the HeroConstruction scene: it swaps each disallowed prefab in the five lists for a hidden copy.
 * CreateCharacter resolves a ten-slot id list against the prefab lists into a new object with a
 * ChaController. GetArrayInforGoods flattens one piece into a fixed 41-entry string list that
 * GetInforGoods formats, and GetInforHero formats the stats held by a built character.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChaConstruction : MonoBehaviour
{
	/// <summary>
	/// Prefabs carrying a BodyEquip. They are looked up by id for slot 4 of an equip list and for
	/// ids that start with "B". In the HeroConstruction scene CheckInforHide may replace entries in
	/// place with hidden copies.
	/// </summary>
	public List<GameObject> bodyEquip = new List<GameObject>();

	/// <summary>
	/// Prefabs carrying an ItemEquip. This one list serves slots 1, 2 and 3 of an equip list, and
	/// ids that start with "I".
	/// </summary>
	public List<GameObject> itemEquip = new List<GameObject>();

	/// <summary>
	/// Prefabs carrying a WeaponEquip, used for slot 0 of an equip list and for ids that start with
	/// "W".
	/// </summary>
	public List<GameObject> weaponEquip = new List<GameObject>();

	/// <summary>
	/// Prefabs carrying a HorseEquip, used for slot 5 of an equip list and for ids that start with
	/// "H".
	/// </summary>
	public List<GameObject> horseEquip = new List<GameObject>();

	/// <summary>
	/// Prefabs carrying a SkillEquip. This one list serves slots 6 to 9 of an equip list, and ids
	/// that start with "S".
	/// </summary>
	public List<GameObject> skillEquip = new List<GameObject>();

	/// <summary>
	/// Given to every character built by CreateCharacter as its attackBullet.
	/// </summary>
	public GameObject bulletDefault;

	/// <summary>
	/// Copied to every built character's attackCollider.
	/// </summary>
	public LayerMask colliderAttack;

	/// <summary>
	/// Prefab instantiated as the object of each hidden copy. While it is unassigned,
	/// CheckInforHide does nothing.
	/// </summary>
	public GameObject avatarHide;

	/// <summary>
	/// Icon written onto each hidden copy. CheckInforHide also needs it assigned before it runs.
	/// </summary>
	public Texture iconHide;

	/// <summary>
	/// Position, Euler rotation and scale for new hidden body copies.
	/// </summary>
	public InputTransform tranHideBody;

	/// <summary>
	/// Placement for hidden item copies. Hidden weapon copies use it too, since there is no weapon
	/// transform.
	/// </summary>
	public InputTransform tranHideItem;

	public InputTransform tranHideHorse;

	public InputTransform tranHideSkill;

	/// <summary>
	/// Ten equipped ids in slot order: 0 weapon, 1 shield, 2 head, 3 wing, 4 body, 5 horse, 6 to 9
	/// skills. An empty string marks an empty slot. Awake fills the list, and SaveListIdsInEquip
	/// writes it back.
	/// </summary>
	[HideInInspector]
	public List<string> listIDEquip = new List<string>();

	/// <summary>
	/// Ids of owned but unequipped pieces, kept in saved order, with no fixed length.
	/// </summary>
	[HideInInspector]
	public List<string> listIDDepot = new List<string>();

	/// <summary>
	/// Driver type tested against each piece's allowAndroid and allowWP8 flags. It starts as "All",
	/// which matches neither test. UpdateListItemLock sets it to "Android" during Awake, so
	/// CheckInforHide in Start tests against "Android".
	/// </summary>
	private string typeDriver = "All";

	/// <summary>
	/// Both lists are loaded here, before any Start runs. Components that read listIDEquip or
	/// listIDDepot in their own Start therefore see lists that are already loaded and cleaned.
	/// Loading also sets typeDriver, which CheckInforHide needs.
	/// </summary>
	private void Awake()
	{
		this.LoadListIDsInEquip();
		this.LoadListIdsInDepot();
	}

	/// <summary>
	/// Instantiates avatarHide at the body transform and hands be and the new object to
	/// Modules.CopyComponent. It then overwrites the shown name and description with heroNameHide,
	/// the icon with iconHide and costMe with -1. Finally it puts the new object in go's place in
	/// bodyEquip. These four fields are set after the copy, so they override whatever the copy
	/// carried over.
	/// </summary>
	private void SetInforHideBody(BodyEquip be, GameObject go)
	{
		GameObject hidden = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideBody.point, Quaternion.identity) as GameObject;
		hidden.transform.eulerAngles = this.tranHideBody.rotate;
		hidden.transform.localScale = this.tranHideBody.scale;
		Modules.CopyComponent<BodyEquip>(be, hidden);
		hidden.GetComponent<BodyEquip>().nameMe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<BodyEquip>().describe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<BodyEquip>().icon = this.iconHide;
		// A cost of -1 keeps GetInforGoods from printing a cost line, because that line needs a
		// cost above zero.
		hidden.GetComponent<BodyEquip>().costMe = -1f;
		// IndexOf finds the first occurrence of go. If the same prefab is listed twice, each call
		// replaces the next occurrence still in the list.
		this.bodyEquip[this.bodyEquip.IndexOf(go)] = hidden;
	}

	/// <summary>
	/// Same steps as SetInforHideBody for an ItemEquip: placed with tranHideItem and written back
	/// into itemEquip.
	/// </summary>
	private void SetInforHideItem(ItemEquip ie, GameObject go)
	{
		GameObject hidden = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideItem.point, Quaternion.identity) as GameObject;
		hidden.transform.eulerAngles = this.tranHideItem.rotate;
		hidden.transform.localScale = this.tranHideItem.scale;
		Modules.CopyComponent<ItemEquip>(ie, hidden);
		hidden.GetComponent<ItemEquip>().nameMe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<ItemEquip>().describe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<ItemEquip>().icon = this.iconHide;
		hidden.GetComponent<ItemEquip>().costMe = -1f;
		this.itemEquip[this.itemEquip.IndexOf(go)] = hidden;
	}

	/// <summary>
	/// Same steps as the item version, but it copies a WeaponEquip into weaponEquip. Placement
	/// reuses tranHideItem.
	/// </summary>
	private void SetInforHideWeapon(WeaponEquip we, GameObject go)
	{
		GameObject hidden = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideItem.point, Quaternion.identity) as GameObject;
		hidden.transform.eulerAngles = this.tranHideItem.rotate;
		hidden.transform.localScale = this.tranHideItem.scale;
		Modules.CopyComponent<WeaponEquip>(we, hidden);
		hidden.GetComponent<WeaponEquip>().nameMe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<WeaponEquip>().describe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<WeaponEquip>().icon = this.iconHide;
		hidden.GetComponent<WeaponEquip>().costMe = -1f;
		this.weaponEquip[this.weaponEquip.IndexOf(go)] = hidden;
	}

	/// <summary>
	/// Same steps for a HorseEquip, placed with tranHideHorse and written back into horseEquip.
	/// </summary>
	private void SetInforHideHorse(HorseEquip he, GameObject go)
	{
		GameObject hidden = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideHorse.point, Quaternion.identity) as GameObject;
		hidden.transform.eulerAngles = this.tranHideHorse.rotate;
		hidden.transform.localScale = this.tranHideHorse.scale;
		Modules.CopyComponent<HorseEquip>(he, hidden);
		hidden.GetComponent<HorseEquip>().nameMe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<HorseEquip>().describe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<HorseEquip>().icon = this.iconHide;
		hidden.GetComponent<HorseEquip>().costMe = -1f;
		this.horseEquip[this.horseEquip.IndexOf(go)] = hidden;
	}

	/// <summary>
	/// Same steps for a SkillEquip, placed with tranHideSkill and written back into skillEquip.
	/// </summary>
	private void SetInforHideSkill(SkillEquip se, GameObject go)
	{
		GameObject hidden = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideSkill.point, Quaternion.identity) as GameObject;
		hidden.transform.eulerAngles = this.tranHideSkill.rotate;
		hidden.transform.localScale = this.tranHideSkill.scale;
		Modules.CopyComponent<SkillEquip>(se, hidden);
		hidden.GetComponent<SkillEquip>().nameMe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<SkillEquip>().describe = AllTextLanguage.heroNameHide;
		hidden.GetComponent<SkillEquip>().icon = this.iconHide;
		hidden.GetComponent<SkillEquip>().costMe = -1f;
		this.skillEquip[this.skillEquip.IndexOf(go)] = hidden;
	}

	/// <summary>
	/// Works only in the HeroConstruction scene, and only when both avatarHide and iconHide are
	/// set. In each of the five lists, any prefab whose component is not allowed for typeDriver is
	/// swapped for a hidden copy. Prefabs without the matching component are left as they are.
	/// </summary>
	private void CheckInforHide()
	{
		if (Application.loadedLevelName != "HeroConstruction" || this.avatarHide == null || this.iconHide == null)
		{
			return;
		}
		// The loop runs over a copy because SetInforHideBody writes into bodyEquip during the
		// loop. The copy keeps the original references, so IndexOf inside the setter still finds
		// the entry being replaced.
		foreach (GameObject go in new List<GameObject>(this.bodyEquip))
		{
			BodyEquip be = go.GetComponent<BodyEquip>();
			// With typeDriver "Android", a piece is hidden whenever allowAndroid is false. For
			// example, allowAndroid false with allowWP8 true still hides it.
			if (be != null && ((!be.allowAndroid && this.typeDriver == "Android") || (!be.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideBody(be, go);
			}
		}
		// Same test and swap for items, again looping over a copy of the list being written.
		foreach (GameObject go in new List<GameObject>(this.itemEquip))
		{
			ItemEquip ie = go.GetComponent<ItemEquip>();
			if (ie != null && ((!ie.allowAndroid && this.typeDriver == "Android") || (!ie.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideItem(ie, go);
			}
		}
		// Same for weapons.
		foreach (GameObject go in new List<GameObject>(this.weaponEquip))
		{
			WeaponEquip we = go.GetComponent<WeaponEquip>();
			if (we != null && ((!we.allowAndroid && this.typeDriver == "Android") || (!we.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideWeapon(we, go);
			}
		}
		// Same for horses.
		foreach (GameObject go in new List<GameObject>(this.horseEquip))
		{
			HorseEquip he = go.GetComponent<HorseEquip>();
			if (he != null && ((!he.allowAndroid && this.typeDriver == "Android") || (!he.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideHorse(he, go);
			}
		}
		// Same for skills.
		foreach (GameObject go in new List<GameObject>(this.skillEquip))
		{
			SkillEquip se = go.GetComponent<SkillEquip>();
			if (se != null && ((!se.allowAndroid && this.typeDriver == "Android") || (!se.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideSkill(se, go);
			}
		}
	}

	/// <summary>
	/// Hiding runs here, after the refunds done in Awake. Those refunds therefore read costMe and
	/// diamondMe from the real prefabs, not from hidden copies that carry costMe -1.
	/// </summary>
	private void Start()
	{
		this.CheckInforHide();
	}

	/// <summary>
	/// Builds a new character at point from an equip list in listIDEquip's slot order. Slot ids are
	/// matched against their prefab lists, and unmatched or empty slots just leave that part off.
	/// Indices 0 to 9 are read, so listIDEquip must hold at least ten entries. With onlyShow true,
	/// no AIAutoAttack is added.
	/// </summary>
	public GameObject CreateCharacter(string name, Vector3 point, List<string> equip, bool onlyShow)
	{
		// A null list, or one of the wrong length, is replaced by the saved equipment. For
		// example, a nine-entry list is ignored and listIDEquip is used instead.
		if (equip == null || equip.Count != this.listIDEquip.Count)
		{
			equip = this.listIDEquip;
		}
		GameObject body = null;
		GameObject shield = null;
		GameObject head = null;
		GameObject wing = null;
		GameObject weapon = null;
		GameObject horse = null;
		GameObject skill1 = null;
		GameObject skill2 = null;
		GameObject skill3 = null;
		GameObject skill4 = null;
		// Slot 4. The first body prefab with that id wins.
		foreach (GameObject go in this.bodyEquip)
		{
			BodyEquip be = go.GetComponent<BodyEquip>();
			if (be != null && be.id == equip[4])
			{
				body = go;
				break;
			}
		}
		// There is no break here. One pass checks slots 1, 2 and 3, and when several prefabs share
		// an id the last one wins. One prefab can fill several slots if its id appears in more
		// than one.
		foreach (GameObject go in this.itemEquip)
		{
			ItemEquip ie = go.GetComponent<ItemEquip>();
			if (ie != null)
			{
				if (ie.id == equip[1])
				{
					shield = go;
				}
				if (ie.id == equip[2])
				{
					head = go;
				}
				if (ie.id == equip[3])
				{
					wing = go;
				}
			}
		}
		// Slot 0. The first weapon with that id wins.
		using (List<GameObject>.Enumerator enumerator = this.weaponEquip.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject go = enumerator.Current;
				WeaponEquip we = go.GetComponent<WeaponEquip>();
				if (we != null && we.id == equip[0])
				{
					weapon = go;
					break;
				}
			}
		}
		// Slot 5. The first horse with that id wins.
		using (List<GameObject>.Enumerator enumerator = this.horseEquip.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject go = enumerator.Current;
				HorseEquip he = go.GetComponent<HorseEquip>();
				if (he != null && he.id == equip[5])
				{
					horse = go;
					break;
				}
			}
		}
		// Slots 6 to 9 are checked in one pass with no break, so the last matching prefab fills
		// each slot.
		using (List<GameObject>.Enumerator enumerator = this.skillEquip.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject go = enumerator.Current;
				SkillEquip se = go.GetComponent<SkillEquip>();
				if (se != null)
				{
					if (se.id == equip[6])
					{
						skill1 = go;
					}
					if (se.id == equip[7])
					{
						skill2 = go;
					}
					if (se.id == equip[8])
					{
						skill3 = go;
					}
					if (se.id == equip[9])
					{
						skill4 = go;
					}
				}
			}
		}
		GameObject character = new GameObject();
		// The name is Modules.firstMarkName followed by the given name.
		character.name = Modules.firstMarkName + name;
		character.transform.position = point;
		ChaController chaController = character.gameObject.AddComponent<ChaController>();
		chaController.onlyShow = onlyShow;
		// Parts are assigned only when found. A missing body, weapon or horse leaves whatever
		// value ChaController starts with.
		if (body != null)
		{
			chaController.body = body;
		}
		// Items are added in shield, head, wing order and missing ones are skipped. A missing
		// shield therefore puts the head at index 0 of items.
		if (shield != null)
		{
			chaController.items.Add(shield);
		}
		if (head != null)
		{
			chaController.items.Add(head);
		}
		if (wing != null)
		{
			chaController.items.Add(wing);
		}
		if (weapon != null)
		{
			chaController.weapon = weapon;
		}
		if (horse != null)
		{
			chaController.horse = horse;
		}
		// Skills are appended the same way. If only skill1 and skill3 are found, skills becomes
		// [skill1, skill3], and the positions no longer match slot numbers.
		if (skill1 != null)
		{
			chaController.skills.Add(skill1);
		}
		if (skill2 != null)
		{
			chaController.skills.Add(skill2);
		}
		if (skill3 != null)
		{
			chaController.skills.Add(skill3);
		}
		if (skill4 != null)
		{
			chaController.skills.Add(skill4);
		}
		// Every character shares the same bullet prefab and attack layer mask from this component.
		chaController.attackBullet = this.bulletDefault;
		chaController.attackCollider = this.colliderAttack;
		// Both stat structures start from the constructor values written here. The team is read
		// from Modules.GetTeamNow() at the moment of creation.
		chaController.inforCharacterUse = new StructureHeros(Vector2.zero, Vector2.zero, Vector4.zero, Vector2.zero, Vector2.zero, Vector2.zero, 0f, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, Vector3.zero, Vector3.zero);
		chaController.inforCharacterNow = new StructureHerosNow(name, true, 0f, 0f, 0f, Modules.GetTeamNow(), true, true, null, new Vector2(70f, 150f), new Vector2(30f, 50f), true);
		// A display-only character is returned without AIAutoAttack.
		if (onlyShow)
		{
			return character;
		}
		// Characters not built for display get an AIAutoAttack with timeRequest 1.
		AIAutoAttack autoAttack = character.gameObject.AddComponent<AIAutoAttack>();
		autoAttack.timeRequest = 1f;
		return character;
	}

	/// <summary>
	/// Returns the icon of the first prefab whose id equals idGoods. Only the list picked by the
	/// id's first letter is searched: W, I, B, H or S, in either case. It returns null for an empty
	/// id, an unknown letter or no match. The letter test ignores case but the id comparison does
	/// not, so "w7" searches weapons yet matches only an id written exactly "w7".
	/// </summary>
	public Texture GetTextureGoods(string idGoods)
	{
		Texture result = null;
		// This check comes first because Substring(0, 1) throws on an empty string.
		if (idGoods.Length == 0)
		{
			return result;
		}
		if (idGoods.Substring(0, 1).ToUpper() == "W")
		{
			using (List<GameObject>.Enumerator enumerator = this.weaponEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					WeaponEquip we = go.GetComponent<WeaponEquip>();
					if (we != null && we.id == idGoods)
					{
						result = we.icon;
						return result;
					}
				}
				return result;
			}
		}
		// Items branch, same search as the weapon branch.
		if (idGoods.Substring(0, 1).ToUpper() == "I")
		{
			using (List<GameObject>.Enumerator enumerator = this.itemEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					ItemEquip ie = go.GetComponent<ItemEquip>();
					if (ie != null && ie.id == idGoods)
					{
						result = ie.icon;
						return result;
					}
				}
				return result;
			}
		}
		// Body branch.
		if (idGoods.Substring(0, 1).ToUpper() == "B")
		{
			using (List<GameObject>.Enumerator enumerator = this.bodyEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					BodyEquip be = go.GetComponent<BodyEquip>();
					if (be != null && be.id == idGoods)
					{
						result = be.icon;
						return result;
					}
				}
				return result;
			}
		}
		// Horse branch.
		if (idGoods.Substring(0, 1).ToUpper() == "H")
		{
			using (List<GameObject>.Enumerator enumerator = this.horseEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					HorseEquip he = go.GetComponent<HorseEquip>();
					if (he != null && he.id == idGoods)
					{
						result = he.icon;
						return result;
					}
				}
				return result;
			}
		}
		// Skill branch.
		if (idGoods.Substring(0, 1).ToUpper() == "S")
		{
			using (List<GameObject>.Enumerator enumerator = this.skillEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					SkillEquip se = go.GetComponent<SkillEquip>();
					if (se != null && se.id == idGoods)
					{
						result = se.icon;
						return result;
					}
				}
				return result;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns a flat list of strings for one piece, or an empty list when the id is empty, has an
	/// unknown prefix or matches nothing. For every kind the layout is fixed
	/// at 41 entries. Index 0 is the name, 1 the type number, 2 the type text, 3 the cost, 4 the
	/// hand count (0 when it does not apply), 5 the description, 6 to 36 the buffs, 37 the attack
	/// range, 38 the tree flag, 39 auto-pursuit and 40 diamonds. GetInforGoods reads by these
	/// indices, so the order must not change.
	/// </summary>
	public List<string> GetArrayInforGoods(string idGoods, float expHero)
	{
		List<string> list = new List<string>();
		if (idGoods.Length == 0)
		{
			return list;
		}
		// Every localized array read below, such as nameMe, describe and the AllTextLanguage
		// tables, is indexed by this language number.
		int idLang = Modules.language;
		// Weapon branch. The first weapon with a matching id is flattened and returned; no match
		// returns the empty list.
		if (idGoods.Substring(0, 1).ToUpper() == "W")
		{
			using (List<GameObject>.Enumerator enumerator = this.weaponEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					WeaponEquip we = go.GetComponent<WeaponEquip>();
					if (we != null && we.id == idGoods)
					{
						list.Add(we.nameMe[idLang]);
						list.Add(we.type.ToString());
						// Type number to label: 1 weapon, 2 shield, 3 head, 4 wing, 5 body, 6
						// horse. Any other value, including 0, falls through to the skill label.
						// The same mapping is repeated in each branch.
						string typeText = string.Empty;
						if (we.type == 1)
						{
							typeText = AllTextLanguage.heroNameWeaponText[idLang];
						}
						else if (we.type == 2)
						{
							typeText = AllTextLanguage.heroNameShieldText[idLang];
						}
						else if (we.type == 3)
						{
							typeText = AllTextLanguage.heroNameHeadText[idLang];
						}
						else if (we.type == 4)
						{
							typeText = AllTextLanguage.heroNameWingText[idLang];
						}
						else if (we.type == 5)
						{
							typeText = AllTextLanguage.heroNameBodyText[idLang];
						}
						else if (we.type == 6)
						{
							typeText = AllTextLanguage.heroNameHorseText[idLang];
						}
						else
						{
							typeText = AllTextLanguage.heroNameSkillText[idLang];
						}
						list.Add(typeText);
						list.Add(we.costMe.ToString());
						// Index 4 holds "2" unless oneHand is set. The other kinds always write
						// "0" here, which GetInforGoods reads as "no hand line".
						string hands = "2";
						if (we.oneHand)
						{
							hands = "1";
						}
						list.Add(hands);
						list.Add(we.describe[idLang]);
						// Only the first weaponSetup entry is read, here and for range, tree and
						// pursuit below, so weaponSetup needs at least one entry. Buffs take
						// indices 6 to 36 in this fixed order.
						list.Add(we.weaponSetup[0].buffHealth.x.ToString());
						list.Add(we.weaponSetup[0].buffHealth.y.ToString());
						list.Add(we.weaponSetup[0].buffMana.x.ToString());
						list.Add(we.weaponSetup[0].buffMana.y.ToString());
						list.Add(we.weaponSetup[0].buffDame.x.ToString());
						list.Add(we.weaponSetup[0].buffDame.y.ToString());
						list.Add(we.weaponSetup[0].buffDame.z.ToString());
						list.Add(we.weaponSetup[0].buffDame.w.ToString());
						list.Add(we.weaponSetup[0].buffArmor.x.ToString());
						list.Add(we.weaponSetup[0].buffArmor.y.ToString());
						list.Add(we.weaponSetup[0].buffRunSpeed.x.ToString());
						list.Add(we.weaponSetup[0].buffRunSpeed.y.ToString());
						list.Add(we.weaponSetup[0].buffAttackSpeed.x.ToString());
						list.Add(we.weaponSetup[0].buffAttackSpeed.y.ToString());
						list.Add(we.weaponSetup[0].buffMiss.ToString());
						list.Add(we.weaponSetup[0].buffRegenHealth.x.ToString());
						list.Add(we.weaponSetup[0].buffRegenHealth.y.ToString());
						list.Add(we.weaponSetup[0].buffRegenMana.x.ToString());
						list.Add(we.weaponSetup[0].buffRegenMana.y.ToString());
						list.Add(we.weaponSetup[0].buffRegenHealthHit.x.ToString());
						list.Add(we.weaponSetup[0].buffRegenHealthHit.y.ToString());
						list.Add(we.weaponSetup[0].buffRegenManaHit.x.ToString());
						list.Add(we.weaponSetup[0].buffRegenManaHit.y.ToString());
						list.Add(we.weaponSetup[0].buffXdame.x.ToString());
						list.Add(we.weaponSetup[0].buffXdame.y.ToString());
						list.Add(we.weaponSetup[0].buffSlowAttack.x.ToString());
						list.Add(we.weaponSetup[0].buffSlowAttack.y.ToString());
						list.Add(we.weaponSetup[0].buffSlowAttack.z.ToString());
						list.Add(we.weaponSetup[0].buffSlowRun.x.ToString());
						list.Add(we.weaponSetup[0].buffSlowRun.y.ToString());
						list.Add(we.weaponSetup[0].buffSlowRun.z.ToString());
						// Index 37.
						list.Add(we.weaponSetup[0].attackRange.ToString());
						// "1" is written when the attack collider includes neither tree layer, as the
						// hero description tests, and "0" otherwise. GetInforGoods shows the
						// penetrate-tree line for "1".
						if (Modules.CheckLayerMask("MCG-Tree", we.weaponSetup[0].attackCollider) || Modules.CheckLayerMask("MCG-TreeLight", we.weaponSetup[0].attackCollider))
						{
							list.Add("0");
						}
						else
						{
							list.Add("1");
						}
						// Index 39 is "1" when the first setup pursues automatically.
						if (we.weaponSetup[0].autoPursuit)
						{
							list.Add("1");
						}
						else
						{
							list.Add("0");
						}
						// Index 40, always last.
						list.Add(we.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		// Item branch. It uses the same 41-entry layout, with buffs from itemSetup[0].
		if (idGoods.Substring(0, 1).ToUpper() == "I")
		{
			using (List<GameObject>.Enumerator enumerator = this.itemEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					ItemEquip ie = go.GetComponent<ItemEquip>();
					if (ie != null && ie.id == idGoods)
					{
						list.Add(ie.nameMe[idLang]);
						list.Add(ie.type.ToString());
						string typeText = string.Empty;
						if (ie.type == 1)
						{
							typeText = AllTextLanguage.heroNameWeaponText[idLang];
						}
						else if (ie.type == 2)
						{
							typeText = AllTextLanguage.heroNameShieldText[idLang];
						}
						else if (ie.type == 3)
						{
							typeText = AllTextLanguage.heroNameHeadText[idLang];
						}
						else if (ie.type == 4)
						{
							typeText = AllTextLanguage.heroNameWingText[idLang];
						}
						else if (ie.type == 5)
						{
							typeText = AllTextLanguage.heroNameBodyText[idLang];
						}
						else if (ie.type == 6)
						{
							typeText = AllTextLanguage.heroNameHorseText[idLang];
						}
						else
						{
							typeText = AllTextLanguage.heroNameSkillText[idLang];
						}
						list.Add(typeText);
						list.Add(ie.costMe.ToString());
						// Items have no hand count.
						list.Add("0");
						list.Add(ie.describe[idLang]);
						list.Add(ie.itemSetup[0].buffHealth.x.ToString());
						list.Add(ie.itemSetup[0].buffHealth.y.ToString());
						list.Add(ie.itemSetup[0].buffMana.x.ToString());
						list.Add(ie.itemSetup[0].buffMana.y.ToString());
						list.Add(ie.itemSetup[0].buffDame.x.ToString());
						list.Add(ie.itemSetup[0].buffDame.y.ToString());
						list.Add(ie.itemSetup[0].buffDame.z.ToString());
						list.Add(ie.itemSetup[0].buffDame.w.ToString());
						list.Add(ie.itemSetup[0].buffArmor.x.ToString());
						list.Add(ie.itemSetup[0].buffArmor.y.ToString());
						list.Add(ie.itemSetup[0].buffRunSpeed.x.ToString());
						list.Add(ie.itemSetup[0].buffRunSpeed.y.ToString());
						list.Add(ie.itemSetup[0].buffAttackSpeed.x.ToString());
						list.Add(ie.itemSetup[0].buffAttackSpeed.y.ToString());
						list.Add(ie.itemSetup[0].buffMiss.ToString());
						list.Add(ie.itemSetup[0].buffRegenHealth.x.ToString());
						list.Add(ie.itemSetup[0].buffRegenHealth.y.ToString());
						list.Add(ie.itemSetup[0].buffRegenMana.x.ToString());
						list.Add(ie.itemSetup[0].buffRegenMana.y.ToString());
						list.Add(ie.itemSetup[0].buffRegenHealthHit.x.ToString());
						list.Add(ie.itemSetup[0].buffRegenHealthHit.y.ToString());
						list.Add(ie.itemSetup[0].buffRegenManaHit.x.ToString());
						list.Add(ie.itemSetup[0].buffRegenManaHit.y.ToString());
						list.Add(ie.itemSetup[0].buffXdame.x.ToString());
						list.Add(ie.itemSetup[0].buffXdame.y.ToString());
						list.Add(ie.itemSetup[0].buffSlowAttack.x.ToString());
						list.Add(ie.itemSetup[0].buffSlowAttack.y.ToString());
						list.Add(ie.itemSetup[0].buffSlowAttack.z.ToString());
						list.Add(ie.itemSetup[0].buffSlowRun.x.ToString());
						list.Add(ie.itemSetup[0].buffSlowRun.y.ToString());
						list.Add(ie.itemSetup[0].buffSlowRun.z.ToString());
						// Items have no range, tree or pursuit values, so indices 37 to 39 are "0"
						// and GetInforGoods skips those lines.
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add(ie.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		// Body branch. Buffs come from bodySetup, which is read as a single setup and not as a
		// list.
		if (idGoods.Substring(0, 1).ToUpper() == "B")
		{
			using (List<GameObject>.Enumerator enumerator = this.bodyEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					BodyEquip be = go.GetComponent<BodyEquip>();
					if (be != null && be.id == idGoods)
					{
						list.Add(be.nameMe[idLang]);
						list.Add(be.type.ToString());
						string typeText = string.Empty;
						if (be.type == 1)
						{
							typeText = AllTextLanguage.heroNameWeaponText[idLang];
						}
						else if (be.type == 2)
						{
							typeText = AllTextLanguage.heroNameShieldText[idLang];
						}
						else if (be.type == 3)
						{
							typeText = AllTextLanguage.heroNameHeadText[idLang];
						}
						else if (be.type == 4)
						{
							typeText = AllTextLanguage.heroNameWingText[idLang];
						}
						else if (be.type == 5)
						{
							typeText = AllTextLanguage.heroNameBodyText[idLang];
						}
						else if (be.type == 6)
						{
							typeText = AllTextLanguage.heroNameHorseText[idLang];
						}
						else
						{
							typeText = AllTextLanguage.heroNameSkillText[idLang];
						}
						list.Add(typeText);
						list.Add(be.costMe.ToString());
						list.Add("0");
						list.Add(be.describe[idLang]);
						list.Add(be.bodySetup.buffHealth.x.ToString());
						list.Add(be.bodySetup.buffHealth.y.ToString());
						list.Add(be.bodySetup.buffMana.x.ToString());
						list.Add(be.bodySetup.buffMana.y.ToString());
						list.Add(be.bodySetup.buffDame.x.ToString());
						list.Add(be.bodySetup.buffDame.y.ToString());
						list.Add(be.bodySetup.buffDame.z.ToString());
						list.Add(be.bodySetup.buffDame.w.ToString());
						list.Add(be.bodySetup.buffArmor.x.ToString());
						list.Add(be.bodySetup.buffArmor.y.ToString());
						list.Add(be.bodySetup.buffRunSpeed.x.ToString());
						list.Add(be.bodySetup.buffRunSpeed.y.ToString());
						list.Add(be.bodySetup.buffAttackSpeed.x.ToString());
						list.Add(be.bodySetup.buffAttackSpeed.y.ToString());
						list.Add(be.bodySetup.buffMiss.ToString());
						list.Add(be.bodySetup.buffRegenHealth.x.ToString());
						list.Add(be.bodySetup.buffRegenHealth.y.ToString());
						list.Add(be.bodySetup.buffRegenMana.x.ToString());
						list.Add(be.bodySetup.buffRegenMana.y.ToString());
						list.Add(be.bodySetup.buffRegenHealthHit.x.ToString());
						list.Add(be.bodySetup.buffRegenHealthHit.y.ToString());
						list.Add(be.bodySetup.buffRegenManaHit.x.ToString());
						list.Add(be.bodySetup.buffRegenManaHit.y.ToString());
						list.Add(be.bodySetup.buffXdame.x.ToString());
						list.Add(be.bodySetup.buffXdame.y.ToString());
						list.Add(be.bodySetup.buffSlowAttack.x.ToString());
						list.Add(be.bodySetup.buffSlowAttack.y.ToString());
						list.Add(be.bodySetup.buffSlowAttack.z.ToString());
						list.Add(be.bodySetup.buffSlowRun.x.ToString());
						list.Add(be.bodySetup.buffSlowRun.y.ToString());
						list.Add(be.bodySetup.buffSlowRun.z.ToString());
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add(be.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		// Horse branch. Buffs come from horseSetup.
		if (idGoods.Substring(0, 1).ToUpper() == "H")
		{
			using (List<GameObject>.Enumerator enumerator = this.horseEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					HorseEquip he = go.GetComponent<HorseEquip>();
					if (he != null && he.id == idGoods)
					{
						list.Add(he.nameMe[idLang]);
						list.Add(he.type.ToString());
						string typeText = string.Empty;
						if (he.type == 1)
						{
							typeText = AllTextLanguage.heroNameWeaponText[idLang];
						}
						else if (he.type == 2)
						{
							typeText = AllTextLanguage.heroNameShieldText[idLang];
						}
						else if (he.type == 3)
						{
							typeText = AllTextLanguage.heroNameHeadText[idLang];
						}
						else if (he.type == 4)
						{
							typeText = AllTextLanguage.heroNameWingText[idLang];
						}
						else if (he.type == 5)
						{
							typeText = AllTextLanguage.heroNameBodyText[idLang];
						}
						else if (he.type == 6)
						{
							typeText = AllTextLanguage.heroNameHorseText[idLang];
						}
						else
						{
							typeText = AllTextLanguage.heroNameSkillText[idLang];
						}
						list.Add(typeText);
						list.Add(he.costMe.ToString());
						list.Add("0");
						// The horse description gets a second line with its cooldown. With
						// cooldown 30 it reads: the description, a newline, the cooldown label, "
						// 30 ", the seconds label and a full stop.
						list.Add(he.describe[idLang] + "\n" + AllTextLanguage.heroCooldownText[idLang] + " " + he.cooldown.ToString() + " " + AllTextLanguage.heroSecondsText[idLang] + ".");
						list.Add(he.horseSetup.buffHealth.x.ToString());
						list.Add(he.horseSetup.buffHealth.y.ToString());
						list.Add(he.horseSetup.buffMana.x.ToString());
						list.Add(he.horseSetup.buffMana.y.ToString());
						list.Add(he.horseSetup.buffDame.x.ToString());
						list.Add(he.horseSetup.buffDame.y.ToString());
						list.Add(he.horseSetup.buffDame.z.ToString());
						list.Add(he.horseSetup.buffDame.w.ToString());
						list.Add(he.horseSetup.buffArmor.x.ToString());
						list.Add(he.horseSetup.buffArmor.y.ToString());
						list.Add(he.horseSetup.buffRunSpeed.x.ToString());
						list.Add(he.horseSetup.buffRunSpeed.y.ToString());
						list.Add(he.horseSetup.buffAttackSpeed.x.ToString());
						list.Add(he.horseSetup.buffAttackSpeed.y.ToString());
						list.Add(he.horseSetup.buffMiss.ToString());
						list.Add(he.horseSetup.buffRegenHealth.x.ToString());
						list.Add(he.horseSetup.buffRegenHealth.y.ToString());
						list.Add(he.horseSetup.buffRegenMana.x.ToString());
						list.Add(he.horseSetup.buffRegenMana.y.ToString());
						list.Add(he.horseSetup.buffRegenHealthHit.x.ToString());
						list.Add(he.horseSetup.buffRegenHealthHit.y.ToString());
						list.Add(he.horseSetup.buffRegenManaHit.x.ToString());
						list.Add(he.horseSetup.buffRegenManaHit.y.ToString());
						list.Add(he.horseSetup.buffXdame.x.ToString());
						list.Add(he.horseSetup.buffXdame.y.ToString());
						list.Add(he.horseSetup.buffSlowAttack.x.ToString());
						list.Add(he.horseSetup.buffSlowAttack.y.ToString());
						list.Add(he.horseSetup.buffSlowAttack.z.ToString());
						list.Add(he.horseSetup.buffSlowRun.x.ToString());
						list.Add(he.horseSetup.buffSlowRun.y.ToString());
						list.Add(he.horseSetup.buffSlowRun.z.ToString());
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add(he.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		// Skill branch.
		if (idGoods.Substring(0, 1).ToUpper() == "S")
		{
			using (List<GameObject>.Enumerator enumerator = this.skillEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject go = enumerator.Current;
					SkillEquip se = go.GetComponent<SkillEquip>();
					if (se != null && se.id == idGoods)
					{
						list.Add(se.nameMe[idLang]);
						list.Add(se.type.ToString());
						string typeText = string.Empty;
						if (se.type == 1)
						{
							typeText = AllTextLanguage.heroNameWeaponText[idLang];
						}
						else if (se.type == 2)
						{
							typeText = AllTextLanguage.heroNameShieldText[idLang];
						}
						else if (se.type == 3)
						{
							typeText = AllTextLanguage.heroNameHeadText[idLang];
						}
						else if (se.type == 4)
						{
							typeText = AllTextLanguage.heroNameWingText[idLang];
						}
						else if (se.type == 5)
						{
							typeText = AllTextLanguage.heroNameBodyText[idLang];
						}
						else if (se.type == 6)
						{
							typeText = AllTextLanguage.heroNameHorseText[idLang];
						}
						else
						{
							typeText = AllTextLanguage.heroNameSkillText[idLang];
						}
						list.Add(typeText);
						list.Add(se.costMe.ToString());
						list.Add("0");
						// expHero is passed to DataSkills.GetInfoSkill with the skill's idSkill,
						// and the returned text is placed under the description.
						list.Add(se.describe[idLang] + "\n" + DataSkills.GetInfoSkill(se.idSkill, expHero));
						// Skills carry no stat buffs. Thirty-four zeros fill indices 6 to 39, so
						// the list still has 41 entries and every stat line is skipped.
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add("0");
						// Index 40.
						list.Add(se.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		// An id whose first letter is not W, I, B, H or S, matched case-insensitively, returns the
		// empty list.
		return list;
	}

	/// <summary>
	/// Turns GetArrayInforGoods' 41 entries into localized lines joined by newlines, starting with
	/// the name. A negative expHero adds the shop lines for type, cost, diamonds and hands. Zero or
	/// more leaves them out and only passes expHero on for skill text. Each stat line appears only
	/// when its entry is not the string "0". Returns an empty string when the id resolves to
	/// nothing.
	/// </summary>
	public string GetInforGoods(string idGoods, float expHero)
	{
		string text = string.Empty;
		List<string> arrayInforGoods = this.GetArrayInforGoods(idGoods, expHero);
		// An empty list means no piece was found. The fixed indices below would be out of range
		// otherwise.
		if (arrayInforGoods.Count == 0)
		{
			return text;
		}
		int idLang = Modules.language;
		// Regen values are multiplied by 1/timeRegen before display. For example, timeRegen 0.5
		// gives 2, so a stored 3 prints as "+6".
		float perSecond = 1f / Modules.timeRegen;
		text = AllTextLanguage.heroTitleNameText[idLang] + " " + arrayInforGoods[0];
		if (expHero < 0f)
		{
			text = text + "\n" + AllTextLanguage.heroTitleTypeText[idLang] + " " + arrayInforGoods[2];
		}
		// Hidden copies carry costMe -1 and free pieces carry 0, so neither prints a cost line.
		if (expHero < 0f && float.Parse(arrayInforGoods[3]) > 0f)
		{
			text = text + "\n" + AllTextLanguage.heroTitleCostText[idLang] + " $" + arrayInforGoods[3];
		}
		// Diamonds sit at index 40 and print only above zero.
		if (expHero < 0f && float.Parse(arrayInforGoods[40]) > 0f)
		{
			text = text + "\n" + AllTextLanguage.heroTitleDiamondText[idLang] + " " + arrayInforGoods[40];
		}
		// Only weapons write a hand count other than "0", so this line is weapon-only.
		if (expHero < 0f && arrayInforGoods[4] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroTitleHandText[idLang] + " " + arrayInforGoods[4];
		}
		// The description is shown even when expHero is not negative.
		if (arrayInforGoods[5] != string.Empty)
		{
			text = text + "\n" + AllTextLanguage.heroTitleDescribeText[idLang] + " " + arrayInforGoods[5];
		}
		// The "0" test compares text, so it relies on zero being written as exactly "0".
		if (arrayInforGoods[6] != "0")
		{
			// A "+" is added only for values above zero. Negatives keep their own minus, so -5
			// prints as "-5".
			text = text + "\n" + AllTextLanguage.heroHealthPointText[idLang] + " " + ((float.Parse(arrayInforGoods[6]) <= 0f) ? string.Empty : "+") + arrayInforGoods[6];
		}
		if (arrayInforGoods[7] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroHealthPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[7]) <= 0f) ? string.Empty : "+") + arrayInforGoods[7] + "%";
		}
		if (arrayInforGoods[8] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroManaPointText[idLang] + " " + ((float.Parse(arrayInforGoods[8]) <= 0f) ? string.Empty : "+") + arrayInforGoods[8];
		}
		if (arrayInforGoods[9] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroManaPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[9]) <= 0f) ? string.Empty : "+") + arrayInforGoods[9] + "%";
		}
		// The damage range needs both ends non-zero. A piece with index 10 set and 11 at "0" shows
		// no damage line at all.
		if (arrayInforGoods[10] != "0" && arrayInforGoods[11] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroDamePointText[idLang] + " " + ((float.Parse(arrayInforGoods[10]) <= 0f) ? string.Empty : "+") + arrayInforGoods[10] + " " + AllTextLanguage.heroFromToInfor[idLang] + " " + ((float.Parse(arrayInforGoods[11]) <= 0f) ? string.Empty : "+") + arrayInforGoods[11];
		}
		// The percent damage range follows the same both-ends rule, using indices 12 and 13.
		if (arrayInforGoods[12] != "0" && arrayInforGoods[13] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroDamePercentText[idLang] + " " + ((float.Parse(arrayInforGoods[12]) <= 0f) ? string.Empty : "+") + arrayInforGoods[12] + "% + " + AllTextLanguage.heroFromToInfor[idLang] + " " + ((float.Parse(arrayInforGoods[13]) <= 0f) ? string.Empty : "+") + arrayInforGoods[13] + "%";
		}
		if (arrayInforGoods[14] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroArmorPointText[idLang] + " " + ((float.Parse(arrayInforGoods[14]) <= 0f) ? string.Empty : "+") + arrayInforGoods[14];
		}
		if (arrayInforGoods[15] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroArmorPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[15]) <= 0f) ? string.Empty : "+") + arrayInforGoods[15] + "%";
		}
		if (arrayInforGoods[16] != "0")
		{
			// Run speed points are scaled by 100 for display, so 0.05 prints as "+5".
			text = text + "\n" + AllTextLanguage.heroRunSpeedPointText[idLang] + " " + ((float.Parse(arrayInforGoods[16]) <= 0f) ? string.Empty : "+") + (float.Parse(arrayInforGoods[16]) * 100f).ToString();
		}
		if (arrayInforGoods[17] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRunSpeedPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[17]) <= 0f) ? string.Empty : "+") + arrayInforGoods[17] + "%";
		}
		if (arrayInforGoods[18] != "0")
		{
			// Attack speed points use the same ×100 scaling.
			text = text + "\n" + AllTextLanguage.heroAttackSpeedPointText[idLang] + " " + ((float.Parse(arrayInforGoods[18]) <= 0f) ? string.Empty : "+") + (float.Parse(arrayInforGoods[18]) * 100f).ToString();
		}
		if (arrayInforGoods[19] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroAttackSpeedPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[19]) <= 0f) ? string.Empty : "+") + arrayInforGoods[19] + "%";
		}
		if (arrayInforGoods[20] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroMissPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[20]) <= 0f) ? string.Empty : "+") + arrayInforGoods[20] + "%";
		}
		if (arrayInforGoods[21] != "0")
		{
			// Point and percent regen at indices 21 to 24 are converted to per-second values with
			// perSecond.
			text = text + "\n" + AllTextLanguage.heroRegenHealthPointText[idLang] + " " + ((float.Parse(arrayInforGoods[21]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[21]) * perSecond + " " + AllTextLanguage.heroPerSecond[idLang];
		}
		if (arrayInforGoods[22] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenHealthPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[22]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[22]) * perSecond + "% " + AllTextLanguage.heroPerSecond[idLang];
		}
		if (arrayInforGoods[23] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaPointText[idLang] + " " + ((float.Parse(arrayInforGoods[23]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[23]) * perSecond + " " + AllTextLanguage.heroPerSecond[idLang];
		}
		if (arrayInforGoods[24] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[24]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[24]) * perSecond + "% " + AllTextLanguage.heroPerSecond[idLang];
		}
		// Regen-on-hit values at indices 25 to 28 print as stored, without the per-second scaling.
		if (arrayInforGoods[25] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenHealthHitPointText[idLang] + " " + ((float.Parse(arrayInforGoods[25]) <= 0f) ? string.Empty : "+") + arrayInforGoods[25];
		}
		if (arrayInforGoods[26] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenHealthHitPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[26]) <= 0f) ? string.Empty : "+") + arrayInforGoods[26] + "%";
		}
		if (arrayInforGoods[27] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaHitPointText[idLang] + " " + ((float.Parse(arrayInforGoods[27]) <= 0f) ? string.Empty : "+") + arrayInforGoods[27];
		}
		if (arrayInforGoods[28] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaHitPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[28]) <= 0f) ? string.Empty : "+") + arrayInforGoods[28] + "%";
		}
		// Index 29 is shown with index 30 as its percent, and both must be non-zero.
		if (arrayInforGoods[29] != "0" && arrayInforGoods[30] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroXDamePointText[idLang] + " " + ((float.Parse(arrayInforGoods[29]) <= 0f) ? string.Empty : "+") + arrayInforGoods[29] + ". " + AllTextLanguage.heroXDamePercentShowText[idLang] + " " + ((float.Parse(arrayInforGoods[30]) <= 0f) ? string.Empty : "+") + arrayInforGoods[30] + "%";
		}
		// Slow lines pair a value with its active time at index 33, and both must be non-zero.
		// Index 31 is scaled by 100; the percent at 32 is not. For example, 31 = 0.2 and 33 = 3
		// gives "+20. ", then the active-time label and "+3".
		if (arrayInforGoods[31] != "0" && arrayInforGoods[33] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowAttackPointText[idLang] + " " + ((float.Parse(arrayInforGoods[31]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[31]) * 100f + ". " + AllTextLanguage.heroSlowTimeActiveText[idLang] + " " + ((float.Parse(arrayInforGoods[33]) <= 0f) ? string.Empty : "+") + arrayInforGoods[33];
		}
		if (arrayInforGoods[32] != "0" && arrayInforGoods[33] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowAttackPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[32]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[32]) + "%. " + AllTextLanguage.heroSlowTimeActiveText[idLang] + " " + ((float.Parse(arrayInforGoods[33]) <= 0f) ? string.Empty : "+") + arrayInforGoods[33];
		}
		// Run slow follows the same pattern with indices 34 and 35, both using the time at 36.
		if (arrayInforGoods[34] != "0" && arrayInforGoods[36] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowRunPointText[idLang] + " " + ((float.Parse(arrayInforGoods[34]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[34]) * 100f + ". " + AllTextLanguage.heroSlowTimeActiveText[idLang] + " " + ((float.Parse(arrayInforGoods[36]) <= 0f) ? string.Empty : "+") + arrayInforGoods[36];
		}
		if (arrayInforGoods[35] != "0" && arrayInforGoods[36] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowRunPercentText[idLang] + " " + ((float.Parse(arrayInforGoods[35]) <= 0f) ? string.Empty : "+") + float.Parse(arrayInforGoods[35]) + "%. " + AllTextLanguage.heroSlowTimeActiveText[idLang] + " " + ((float.Parse(arrayInforGoods[36]) <= 0f) ? string.Empty : "+") + arrayInforGoods[36];
		}
		// Weapon attack range at index 37.
		if (arrayInforGoods[37] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRangeAttackText[idLang] + " " + ((float.Parse(arrayInforGoods[37]) <= 0f) ? string.Empty : "+") + arrayInforGoods[37];
		}
		// Index 38 is "1" only when the weapon's collider includes neither tree layer.
		if (arrayInforGoods[38] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroPenetrateTreeText[idLang];
		}
		// Index 39 is "1" only for weapons whose first setup sets autoPursuit.
		if (arrayInforGoods[39] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroAutoPursuitText[idLang];
		}
		return text;
	}

	/// <summary>
	/// Describes a built character from its ChaController. The name comes from the body's BodyEquip
	/// and the stats from inforCharacterUse. An idLang of -1 means the current Modules.language.
	/// When inGame is true, health and mana show as current over maximum; when false, their buffs
	/// are listed like the other stats. Returns an empty string when hero has no ChaController.
	/// </summary>
	public string GetInforHero(GameObject hero, int idLang, bool inGame)
	{
		string text = string.Empty;
		ChaController chaController = hero.GetComponent<ChaController>();
		if (chaController == null)
		{
			return text;
		}
		int lang = idLang;
		if (lang == -1)
		{
			lang = Modules.language;
		}
		float perSecond = 1f / Modules.timeRegen;
		string nameLine = AllTextLanguage.heroTitleNameText[lang] + " " + AllTextLanguage.heroNoNameInfor[lang];
		// Without a body, the heroNoNameInfor text is used. A body object is expected to carry a
		// BodyEquip.
		if (chaController.body != null)
		{
			nameLine = AllTextLanguage.heroTitleNameText[lang] + " " + chaController.body.GetComponent<BodyEquip>().nameMe[lang];
		}
		text = nameLine;
		if (inGame)
		{
			// Negative current health is shown as 0; otherwise it is rounded. The maximum is
			// Modules.HandleNumPer applied to the point and percent pair. Math.Round rounds halves
			// to even, so 2.5 shows as 2.
			text = text + "\n" + AllTextLanguage.heroHealthPointText[lang] + " " + ((chaController.inforCharacterNow.health >= 0f) ? System.Math.Round((double)chaController.inforCharacterNow.health).ToString() : "0") + "/" + System.Math.Round((double)Modules.HandleNumPer(new Vector2(chaController.inforCharacterUse.buffHealth.x, chaController.inforCharacterUse.buffHealth.y))).ToString();
			text = text + "\n" + AllTextLanguage.heroManaPointText[lang] + " " + ((chaController.inforCharacterNow.mana >= 0f) ? System.Math.Round((double)chaController.inforCharacterNow.mana).ToString() : "0") + "/" + System.Math.Round((double)Modules.HandleNumPer(new Vector2(chaController.inforCharacterUse.buffMana.x, chaController.inforCharacterUse.buffMana.y))).ToString();
		}
		else
		{
			// These tests compare the text form of each value. A small non-zero value such as 0.4
			// passes and then prints as "+0" after rounding.
			if (chaController.inforCharacterUse.buffHealth.x.ToString() != "0")
			{
				text = text + "\n" + AllTextLanguage.heroHealthPointText[lang] + " " + ((chaController.inforCharacterUse.buffHealth.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffHealth.x).ToString();
			}
			if (chaController.inforCharacterUse.buffHealth.y.ToString() != "0")
			{
				text = text + "\n" + AllTextLanguage.heroHealthPercentText[lang] + " " + ((chaController.inforCharacterUse.buffHealth.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffHealth.y).ToString() + "%";
			}
			if (chaController.inforCharacterUse.buffMana.x.ToString() != "0")
			{
				text = text + "\n" + AllTextLanguage.heroManaPointText[lang] + " " + ((chaController.inforCharacterUse.buffMana.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffMana.x).ToString();
			}
			if (chaController.inforCharacterUse.buffMana.y.ToString() != "0")
			{
				text = text + "\n" + AllTextLanguage.heroManaPercentText[lang] + " " + ((chaController.inforCharacterUse.buffMana.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffMana.y).ToString() + "%";
			}
		}
		// Damage needs both ends non-zero and is rounded to whole numbers.
		if (chaController.inforCharacterUse.buffDame.x.ToString() != "0" && chaController.inforCharacterUse.buffDame.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroDamePointText[lang] + " " + ((chaController.inforCharacterUse.buffDame.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffDame.x).ToString() + " " + AllTextLanguage.heroFromToInfor[lang] + " " + ((chaController.inforCharacterUse.buffDame.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffDame.y).ToString();
		}
		if (chaController.inforCharacterUse.buffDame.z.ToString() != "0" && chaController.inforCharacterUse.buffDame.w.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroDamePercentText[lang] + " " + ((chaController.inforCharacterUse.buffDame.z > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffDame.z).ToString() + "% " + AllTextLanguage.heroFromToInfor[lang] + " " + ((chaController.inforCharacterUse.buffDame.w > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffDame.w).ToString() + "%";
		}
		// Armor and most stats below are rounded to two decimals; health, mana and damage use
		// whole numbers.
		if (chaController.inforCharacterUse.buffArmor.x.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroArmorPointText[lang] + " " + ((chaController.inforCharacterUse.buffArmor.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffArmor.x, 2).ToString();
		}
		if (chaController.inforCharacterUse.buffArmor.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroArmorPercentText[lang] + " " + ((chaController.inforCharacterUse.buffArmor.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffArmor.y, 2).ToString() + "%";
		}
		if (chaController.inforCharacterUse.buffRunSpeed.x.ToString() != "0")
		{
			// Run speed points are scaled by 100, so 0.123 prints as "+12.3".
			text = text + "\n" + AllTextLanguage.heroRunSpeedPointText[lang] + " " + ((chaController.inforCharacterUse.buffRunSpeed.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffRunSpeed.x * 100f), 2).ToString();
		}
		if (chaController.inforCharacterUse.buffRunSpeed.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRunSpeedPercentText[lang] + " " + ((chaController.inforCharacterUse.buffRunSpeed.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffRunSpeed.y, 2).ToString() + "%";
		}
		if (chaController.inforCharacterUse.buffAttackSpeed.x.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroAttackSpeedPointText[lang] + " " + ((chaController.inforCharacterUse.buffAttackSpeed.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffAttackSpeed.x * 100f), 2).ToString();
		}
		if (chaController.inforCharacterUse.buffAttackSpeed.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroAttackSpeedPercentText[lang] + " " + ((chaController.inforCharacterUse.buffAttackSpeed.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffAttackSpeed.y, 2).ToString() + "%";
		}
		if (chaController.inforCharacterUse.buffMiss.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroMissPercentText[lang] + " " + ((chaController.inforCharacterUse.buffMiss > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffMiss, 2).ToString() + "%";
		}
		if (chaController.inforCharacterUse.buffRegenHealth.x.ToString() != "0")
		{
			// Regen is converted to per second with perSecond and then rounded to two decimals.
			text = text + "\n" + AllTextLanguage.heroRegenHealthPointText[lang] + " " + ((chaController.inforCharacterUse.buffRegenHealth.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffRegenHealth.x * perSecond), 2).ToString() + " " + AllTextLanguage.heroPerSecond[lang];
		}
		if (chaController.inforCharacterUse.buffRegenHealth.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenHealthPercentText[lang] + " " + ((chaController.inforCharacterUse.buffRegenHealth.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffRegenHealth.y * perSecond), 2).ToString() + "% " + AllTextLanguage.heroPerSecond[lang];
		}
		if (chaController.inforCharacterUse.buffRegenMana.x.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaPointText[lang] + " " + ((chaController.inforCharacterUse.buffRegenMana.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffRegenMana.x * perSecond), 2).ToString() + " " + AllTextLanguage.heroPerSecond[lang];
		}
		if (chaController.inforCharacterUse.buffRegenMana.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaPercentText[lang] + " " + ((chaController.inforCharacterUse.buffRegenMana.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffRegenMana.y * perSecond), 2).ToString() + "% " + AllTextLanguage.heroPerSecond[lang];
		}
		if (chaController.inforCharacterUse.buffRegenHealthHit.x.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenHealthHitPointText[lang] + " " + ((chaController.inforCharacterUse.buffRegenHealthHit.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffRegenHealthHit.x, 2).ToString();
		}
		if (chaController.inforCharacterUse.buffRegenHealthHit.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenHealthHitPercentText[lang] + " " + ((chaController.inforCharacterUse.buffRegenHealthHit.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffRegenHealthHit.y, 2).ToString() + "%";
		}
		if (chaController.inforCharacterUse.buffRegenManaHit.x.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaHitPointText[lang] + " " + ((chaController.inforCharacterUse.buffRegenManaHit.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffRegenManaHit.x, 2).ToString();
		}
		if (chaController.inforCharacterUse.buffRegenManaHit.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroRegenManaHitPercentText[lang] + " " + ((chaController.inforCharacterUse.buffRegenManaHit.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffRegenManaHit.y, 2).ToString() + "%";
		}
		// The multiplier is rounded to a whole number; its percent keeps two decimals.
		if (chaController.inforCharacterUse.buffXdame.x.ToString() != "0" && chaController.inforCharacterUse.buffXdame.y.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroXDamePointText[lang] + " " + ((chaController.inforCharacterUse.buffXdame.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffXdame.x).ToString() + ". " + AllTextLanguage.heroXDamePercentShowText[lang] + " " + ((chaController.inforCharacterUse.buffXdame.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffXdame.y, 2).ToString() + "%";
		}
		// Slow attack needs its value and its time in z. The point value is scaled by 100 and the
		// time rounded to a whole number.
		if (chaController.inforCharacterUse.buffSlowAttack.x.ToString() != "0" && chaController.inforCharacterUse.buffSlowAttack.z.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowAttackPointText[lang] + " " + ((chaController.inforCharacterUse.buffSlowAttack.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffSlowAttack.x * 100f), 2).ToString() + ". " + AllTextLanguage.heroSlowTimeActiveText[lang] + " " + ((chaController.inforCharacterUse.buffSlowAttack.z > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffSlowAttack.z).ToString();
		}
		if (chaController.inforCharacterUse.buffSlowAttack.y.ToString() != "0" && chaController.inforCharacterUse.buffSlowAttack.z.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowAttackPercentText[lang] + " " + ((chaController.inforCharacterUse.buffSlowAttack.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffSlowAttack.y, 2).ToString() + "%. " + AllTextLanguage.heroSlowTimeActiveText[lang] + " " + ((chaController.inforCharacterUse.buffSlowAttack.z > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffSlowAttack.z).ToString();
		}
		// Run slow uses the same pairing with buffSlowRun.
		if (chaController.inforCharacterUse.buffSlowRun.x.ToString() != "0" && chaController.inforCharacterUse.buffSlowRun.z.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowRunPointText[lang] + " " + ((chaController.inforCharacterUse.buffSlowRun.x > 0f) ? "+" : string.Empty) + System.Math.Round((double)(chaController.inforCharacterUse.buffSlowRun.x * 100f), 2).ToString() + ". " + AllTextLanguage.heroSlowTimeActiveText[lang] + " " + ((chaController.inforCharacterUse.buffSlowRun.z > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffSlowRun.z).ToString();
		}
		if (chaController.inforCharacterUse.buffSlowRun.y.ToString() != "0" && chaController.inforCharacterUse.buffSlowRun.z.ToString() != "0")
		{
			text = text + "\n" + AllTextLanguage.heroSlowRunPercentText[lang] + " " + ((chaController.inforCharacterUse.buffSlowRun.y > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffSlowRun.y, 2).ToString() + "%. " + AllTextLanguage.heroSlowTimeActiveText[lang] + " " + ((chaController.inforCharacterUse.buffSlowRun.z > 0f) ? "+" : string.Empty) + System.Math.Round((double)chaController.inforCharacterUse.buffSlowRun.z).ToString();
		}
		// Range, tree and pursuit come from the equipped weapon's first weaponSetup entry, not
		// from inforCharacterUse. With no weapon, or no WeaponEquip on it, these lines are
		// skipped.
		if (chaController.weapon != null)
		{
			WeaponEquip we = chaController.weapon.GetComponent<WeaponEquip>();
			if (we != null)
			{
				if (we.weaponSetup[0].attackRange.ToString() != "0")
				{
					text = text + "\n" + AllTextLanguage.heroRangeAttackText[lang] + " " + ((we.weaponSetup[0].attackRange > 0f) ? "+" : string.Empty) + System.Math.Round((double)we.weaponSetup[0].attackRange).ToString();
				}
				// Same layer rule as index 38 of GetArrayInforGoods: the line appears when neither
				// tree layer is in the attack collider.
				if (!Modules.CheckLayerMask("MCG-Tree", we.weaponSetup[0].attackCollider) && !Modules.CheckLayerMask("MCG-TreeLight", we.weaponSetup[0].attackCollider))
				{
					text = text + "\n" + AllTextLanguage.heroPenetrateTreeText[lang];
				}
				if (we.weaponSetup[0].autoPursuit)
				{
					text = text + "\n" + AllTextLanguage.heroEquipWeapon[lang] + " " + AllTextLanguage.heroAutoPursuitText[lang];
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Appends the saved equip ids to listIDEquip without clearing it, so a second call doubles the
	/// list. Saved text is split on ';' with empty entries kept, so "W1;;I2" becomes three slots
	/// with an empty middle one. Disallowed pieces are then refunded and cleared, and the list is
	/// saved only when that changed something.
	/// </summary>
	public void LoadListIDsInEquip()
	{
		string saved = SaveLoadData.LoadData("HeroIdsInEquip", true);
		if (saved != string.Empty)
		{
			string[] ids = saved.Split(new char[]
			{
				';'
			});
			for (int i = 0; i < ids.Length; i++)
			{
				string item = ids[i];
				this.listIDEquip.Add(item);
			}
		}
		else
		{
			// With nothing saved, the ten Modules defaults are added in the slot order that
			// CreateCharacter reads.
			this.listIDEquip.Add(Modules.weaponDefault);
			this.listIDEquip.Add(Modules.shieldDefault);
			this.listIDEquip.Add(Modules.headDefault);
			this.listIDEquip.Add(Modules.wingDefault);
			this.listIDEquip.Add(Modules.bodyDefault);
			this.listIDEquip.Add(Modules.horseDefault);
			this.listIDEquip.Add(Modules.skill1Default);
			this.listIDEquip.Add(Modules.skill2Default);
			this.listIDEquip.Add(Modules.skill3Default);
			this.listIDEquip.Add(Modules.skill4Default);
		}
		// Saving only on change avoids rewriting unchanged data on every Awake.
		if (this.UpdateListItemLock(this.listIDEquip, true))
		{
			this.SaveListIdsInEquip();
		}
	}

	/// <summary>
	/// Joins the ids with ';' and no trailing separator, so ["W1", "", "I2"] is saved as "W1;;I2"
	/// and loads back as the same three entries. Ids must not contain ';'. A ten-slot list always
	/// has nine separators, so it is never saved as an empty string and mistaken for "no save".
	/// </summary>
	public void SaveListIdsInEquip()
	{
		string text = string.Empty;
		for (int i = 0; i < this.listIDEquip.Count; i++)
		{
			text += this.listIDEquip[i];
			if (i < this.listIDEquip.Count - 1)
			{
				text += ";";
			}
		}
		SaveLoadData.SaveData("HeroIdsInEquip", text, true);
	}

	/// <summary>
	/// Same loading as the equip list, but there are no defaults. Saving an empty depot writes an
	/// empty string, which loads back as an empty list rather than one empty entry.
	/// </summary>
	public void LoadListIdsInDepot()
	{
		string saved = SaveLoadData.LoadData("HeroIdsInDepot", true);
		if (saved != string.Empty)
		{
			string[] ids = saved.Split(new char[]
			{
				';'
			});
			for (int i = 0; i < ids.Length; i++)
			{
				string item = ids[i];
				this.listIDDepot.Add(item);
			}
		}
		if (this.UpdateListItemLock(this.listIDDepot, false))
		{
			this.SaveListIdsInDepot();
		}
	}

	/// <summary>
	/// Same join as SaveListIdsInEquip, written under the depot key.
	/// </summary>
	public void SaveListIdsInDepot()
	{
		string text = string.Empty;
		for (int i = 0; i < this.listIDDepot.Count; i++)
		{
			text += this.listIDDepot[i];
			if (i < this.listIDDepot.Count - 1)
			{
				text += ";";
			}
		}
		SaveLoadData.SaveData("HeroIdsInDepot", text, true);
	}

	/// <summary>
	/// For each non-empty id, finds the prefab with that id in the list chosen by its first letter;
	/// this letter test is case-sensitive, unlike GetTextureGoods. When that prefab is not allowed
	/// for typeDriver, its costMe and diamondMe are added back to the money and diamond totals and
	/// the id is taken out. In the equip list the slot stays and becomes empty, or bodyDefault for
	/// a body; in the depot list the entry is deleted. Returns true when any id changed. Ids with
	/// no matching prefab or an unknown letter are kept.
	/// </summary>
	private bool UpdateListItemLock(List<string> listItem, bool equip)
	{
		bool result = false;
		// Set before the loop, so both this method and the later CheckInforHide test "Android".
		this.typeDriver = "Android";
		for (int i = 0; i < listItem.Count; i++)
		{
			// Empty ids are skipped, which also keeps Substring from reading past an empty string.
			if (!(listItem[i] == string.Empty))
			{
				string prefix = listItem[i].Substring(0, 1);
				if (prefix == "B")
				{
					// Scans for the first prefab with this id. After handling it the scan breaks,
					// so the changed or shifted entry at i is not compared with the remaining
					// prefabs.
					foreach (GameObject go in this.bodyEquip)
					{
						BodyEquip be = go.GetComponent<BodyEquip>();
						if (be != null && be.id == listItem[i])
						{
							if ((!be.allowAndroid && this.typeDriver == "Android") || (!be.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								// The refund uses the prefab's own cost and diamonds. A piece
								// costing 100 adds 100 to the money total.
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + be.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + be.diamondMe);
								if (equip)
								{
									// The body slot is reset to bodyDefault instead of being
									// emptied.
									listItem[i] = Modules.bodyDefault;
									break;
								}
								else
								{
									// Removing shifts the next id into index i, and i-- makes the
									// loop check index i again. For example, with ["B1", "B2"] and
									// B1 disallowed, B1 is removed, i goes to -1 and back to 0,
									// and B2 is checked.
									listItem.RemoveAt(i);
									i--;
									break;
								}
							}
						}
					}
				}
				else if (prefix == "I")
				{
					foreach (GameObject go in this.itemEquip)
					{
						ItemEquip ie = go.GetComponent<ItemEquip>();
						if (ie != null && ie.id == listItem[i])
						{
							if ((!ie.allowAndroid && this.typeDriver == "Android") || (!ie.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + ie.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + ie.diamondMe);
								if (equip)
								{
									// Non-body equip slots become empty, which CreateCharacter
									// treats as nothing equipped there.
									listItem[i] = string.Empty;
									break;
								}
								else
								{
									listItem.RemoveAt(i);
									i--;
									break;
								}
							}
						}
					}
				}
				else if (prefix == "W")
				{
					foreach (GameObject go in this.weaponEquip)
					{
						WeaponEquip we = go.GetComponent<WeaponEquip>();
						if (we != null && we.id == listItem[i])
						{
							if ((!we.allowAndroid && this.typeDriver == "Android") || (!we.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + we.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + we.diamondMe);
								if (equip)
								{
									listItem[i] = string.Empty;
									break;
								}
								else
								{
									listItem.RemoveAt(i);
									i--;
									break;
								}
							}
						}
					}
				}
				else if (prefix == "H")
				{
					foreach (GameObject go in this.horseEquip)
					{
						HorseEquip he = go.GetComponent<HorseEquip>();
						if (he != null && he.id == listItem[i])
						{
							if ((!he.allowAndroid && this.typeDriver == "Android") || (!he.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + he.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + he.diamondMe);
								if (equip)
								{
									listItem[i] = string.Empty;
									break;
								}
								else
								{
									listItem.RemoveAt(i);
									i--;
									break;
								}
							}
						}
					}
				}
				else if (prefix == "S")
				{
					foreach (GameObject go in this.skillEquip)
					{
						SkillEquip se = go.GetComponent<SkillEquip>();
						if (se != null && se.id == listItem[i])
						{
							if ((!se.allowAndroid && this.typeDriver == "Android") || (!se.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + se.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + se.diamondMe);
								if (equip)
								{
									listItem[i] = string.Empty;
									break;
								}
								else
								{
									listItem.RemoveAt(i);
									i--;
									break;
								}
							}
						}
					}
				}
			}
		}
		// True means at least one id was refunded and changed, so the caller should save the list.
		return result;
	}
}
