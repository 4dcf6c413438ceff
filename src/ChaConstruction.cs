using UnityEngine;
using System;
using System.Collections.Generic;

public class ChaConstruction : MonoBehaviour
{
	public List<GameObject> bodyEquip = new List<GameObject>();

	public List<GameObject> itemEquip = new List<GameObject>();

	public List<GameObject> weaponEquip = new List<GameObject>();

	public List<GameObject> horseEquip = new List<GameObject>();

	public List<GameObject> skillEquip = new List<GameObject>();

	public GameObject bulletDefault;

	public LayerMask colliderAttack;

	public GameObject avatarHide;

	public Texture iconHide;

	public InputTransform tranHideBody;

	public InputTransform tranHideItem;

	public InputTransform tranHideHorse;

	public InputTransform tranHideSkill;

	[HideInInspector]
	public List<string> listIDEquip = new List<string>();

	[HideInInspector]
	public List<string> listIDDepot = new List<string>();

	private string typeDriver = "All";

	/// <summary>
	/// Loading happens in Awake so the ID lists are filled, and disallowed gear already refunded,
	/// before any Start reads them.
	/// </summary>
	private void Awake()
	{
		this.LoadListIDsInEquip();
		this.LoadListIdsInDepot();
	}

	private void SetInforHideBody(BodyEquip be, GameObject go)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideBody.point, Quaternion.identity) as GameObject;
		gameObject.transform.eulerAngles = this.tranHideBody.rotate;
		gameObject.transform.localScale = this.tranHideBody.scale;
		Modules.CopyComponent<BodyEquip>(be, gameObject);
		gameObject.GetComponent<BodyEquip>().nameMe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<BodyEquip>().describe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<BodyEquip>().icon = this.iconHide;
		// A negative cost keeps the cost line out of GetInforGoods, which shows cost only when it
		// is above zero.
		gameObject.GetComponent<BodyEquip>().costMe = -1f;
		// The new object takes the original's slot, so index order and the id lookups stay the
		// same. IndexOf relies on go still being in the list.
		this.bodyEquip[this.bodyEquip.IndexOf(go)] = gameObject;
	}

	/// <summary>
	/// Same replacement as for bodies, placed with the item transform.
	/// </summary>
	private void SetInforHideItem(ItemEquip ie, GameObject go)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideItem.point, Quaternion.identity) as GameObject;
		gameObject.transform.eulerAngles = this.tranHideItem.rotate;
		gameObject.transform.localScale = this.tranHideItem.scale;
		Modules.CopyComponent<ItemEquip>(ie, gameObject);
		gameObject.GetComponent<ItemEquip>().nameMe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<ItemEquip>().describe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<ItemEquip>().icon = this.iconHide;
		gameObject.GetComponent<ItemEquip>().costMe = -1f;
		this.itemEquip[this.itemEquip.IndexOf(go)] = gameObject;
	}

	/// <summary>
	/// Weapons reuse the item transform rather than having one of their own.
	/// </summary>
	private void SetInforHideWeapon(WeaponEquip we, GameObject go)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideItem.point, Quaternion.identity) as GameObject;
		gameObject.transform.eulerAngles = this.tranHideItem.rotate;
		gameObject.transform.localScale = this.tranHideItem.scale;
		Modules.CopyComponent<WeaponEquip>(we, gameObject);
		gameObject.GetComponent<WeaponEquip>().nameMe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<WeaponEquip>().describe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<WeaponEquip>().icon = this.iconHide;
		gameObject.GetComponent<WeaponEquip>().costMe = -1f;
		this.weaponEquip[this.weaponEquip.IndexOf(go)] = gameObject;
	}

	/// <summary>
	/// Same replacement as for bodies, placed with the horse transform.
	/// </summary>
	private void SetInforHideHorse(HorseEquip he, GameObject go)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideHorse.point, Quaternion.identity) as GameObject;
		gameObject.transform.eulerAngles = this.tranHideHorse.rotate;
		gameObject.transform.localScale = this.tranHideHorse.scale;
		Modules.CopyComponent<HorseEquip>(he, gameObject);
		gameObject.GetComponent<HorseEquip>().nameMe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<HorseEquip>().describe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<HorseEquip>().icon = this.iconHide;
		gameObject.GetComponent<HorseEquip>().costMe = -1f;
		this.horseEquip[this.horseEquip.IndexOf(go)] = gameObject;
	}

	/// <summary>
	/// Same replacement as for bodies, placed with the skill transform.
	/// </summary>
	private void SetInforHideSkill(SkillEquip se, GameObject go)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.avatarHide, this.tranHideSkill.point, Quaternion.identity) as GameObject;
		gameObject.transform.eulerAngles = this.tranHideSkill.rotate;
		gameObject.transform.localScale = this.tranHideSkill.scale;
		Modules.CopyComponent<SkillEquip>(se, gameObject);
		gameObject.GetComponent<SkillEquip>().nameMe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<SkillEquip>().describe = AllTextLanguage.heroNameHide;
		gameObject.GetComponent<SkillEquip>().icon = this.iconHide;
		gameObject.GetComponent<SkillEquip>().costMe = -1f;
		this.skillEquip[this.skillEquip.IndexOf(go)] = gameObject;
	}

	private void CheckInforHide()
	{
		if (Application.loadedLevelName != "HeroConstruction" || this.avatarHide == null || this.iconHide == null)
		{
			return;
		}
		foreach (GameObject current in new List<GameObject>(this.bodyEquip))
		{
			BodyEquip component = current.GetComponent<BodyEquip>();
			// The test matches the one in UpdateListItemLock, so a piece refunded from the saves
			// is also hidden in the catalogue.
			if (component != null && ((!component.allowAndroid && this.typeDriver == "Android") || (!component.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideBody(component, current);
			}
		}
		foreach (GameObject current2 in new List<GameObject>(this.itemEquip))
		{
			ItemEquip component2 = current2.GetComponent<ItemEquip>();
			if (component2 != null && ((!component2.allowAndroid && this.typeDriver == "Android") || (!component2.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideItem(component2, current2);
			}
		}
		foreach (GameObject current3 in new List<GameObject>(this.weaponEquip))
		{
			WeaponEquip component3 = current3.GetComponent<WeaponEquip>();
			if (component3 != null && ((!component3.allowAndroid && this.typeDriver == "Android") || (!component3.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideWeapon(component3, current3);
			}
		}
		foreach (GameObject current4 in new List<GameObject>(this.horseEquip))
		{
			HorseEquip component4 = current4.GetComponent<HorseEquip>();
			if (component4 != null && ((!component4.allowAndroid && this.typeDriver == "Android") || (!component4.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideHorse(component4, current4);
			}
		}
		foreach (GameObject current5 in new List<GameObject>(this.skillEquip))
		{
			SkillEquip component5 = current5.GetComponent<SkillEquip>();
			if (component5 != null && ((!component5.allowAndroid && this.typeDriver == "Android") || (!component5.allowWP8 && this.typeDriver == "WP8")))
			{
				this.SetInforHideSkill(component5, current5);
			}
		}
	}

	/// <summary>
	/// This runs after Awake has loaded the lists, which is what sets typeDriver.
	/// </summary>
	private void Start()
	{
		this.CheckInforHide();
	}

	/// <summary>
	/// Builds a new character object from the catalogue entries for the given IDs. Slots whose id
	/// matches nothing are left unset.
	/// </summary>
	public GameObject CreateCharacter(string name, Vector3 point, List<string> equip, bool onlyShow)
	{
		// A missing list, or one of the wrong length, falls back to the saved equipment. Every
		// index from 0 to 9 is read below, so a shorter list would throw.
		if (equip == null || equip.Count != this.listIDEquip.Count)
		{
			equip = this.listIDEquip;
		}
		GameObject gameObject = null;
		GameObject gameObject2 = null;
		GameObject gameObject3 = null;
		GameObject gameObject4 = null;
		GameObject gameObject5 = null;
		GameObject gameObject6 = null;
		GameObject gameObject7 = null;
		GameObject gameObject8 = null;
		GameObject gameObject9 = null;
		GameObject gameObject10 = null;
		foreach (GameObject current in this.bodyEquip)
		{
			BodyEquip component = current.GetComponent<BodyEquip>();
			// The equip list is positional, in the order LoadListIDsInEquip writes its defaults: 0
			// weapon, 1 to 3 the shield, head and wing items, 4 body, 5 horse, 6 to 9 the four
			// skills. Any list passed in must follow this layout.
			if (component != null && component.id == equip[4])
			{
				gameObject = current;
				break;
			}
		}
		foreach (GameObject current2 in this.itemEquip)
		{
			ItemEquip component2 = current2.GetComponent<ItemEquip>();
			// No break here, so all three item slots are tested against every catalogue entry. If
			// two catalogue entries share an id, the later one wins.
			if (component2 != null)
			{
				if (component2.id == equip[1])
				{
					gameObject2 = current2;
				}
				if (component2.id == equip[2])
				{
					gameObject3 = current2;
				}
				if (component2.id == equip[3])
				{
					gameObject4 = current2;
				}
			}
		}
		using (List<GameObject>.Enumerator enumerator = this.weaponEquip.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject current3 = enumerator.Current;
				WeaponEquip component3 = current3.GetComponent<WeaponEquip>();
				if (component3 != null && component3.id == equip[0])
				{
					gameObject5 = current3;
					break;
				}
			}
		}
		using (List<GameObject>.Enumerator enumerator = this.horseEquip.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject current4 = enumerator.Current;
				HorseEquip component4 = current4.GetComponent<HorseEquip>();
				if (component4 != null && component4.id == equip[5])
				{
					gameObject6 = current4;
					break;
				}
			}
		}
		using (List<GameObject>.Enumerator enumerator = this.skillEquip.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject current5 = enumerator.Current;
				SkillEquip component5 = current5.GetComponent<SkillEquip>();
				// Like the items, each catalogue skill is tested against all four skill slots
				// without stopping. The same skill id in two slots adds that skill twice.
				if (component5 != null)
				{
					if (component5.id == equip[6])
					{
						gameObject7 = current5;
					}
					if (component5.id == equip[7])
					{
						gameObject8 = current5;
					}
					if (component5.id == equip[8])
					{
						gameObject9 = current5;
					}
					if (component5.id == equip[9])
					{
						gameObject10 = current5;
					}
				}
			}
		}
		GameObject gameObject11 = new GameObject();
		// The shared prefix goes in front of the given name for every character built here.
		gameObject11.name = Modules.firstMarkName + name;
		gameObject11.transform.position = point;
		ChaController chaController = gameObject11.gameObject.AddComponent<ChaController>();
		chaController.onlyShow = onlyShow;
		if (gameObject != null)
		{
			chaController.body = gameObject;
		}
		if (gameObject2 != null)
		{
			chaController.items.Add(gameObject2);
		}
		if (gameObject3 != null)
		{
			chaController.items.Add(gameObject3);
		}
		if (gameObject4 != null)
		{
			chaController.items.Add(gameObject4);
		}
		if (gameObject5 != null)
		{
			chaController.weapon = gameObject5;
		}
		if (gameObject6 != null)
		{
			chaController.horse = gameObject6;
		}
		if (gameObject7 != null)
		{
			chaController.skills.Add(gameObject7);
		}
		if (gameObject8 != null)
		{
			chaController.skills.Add(gameObject8);
		}
		if (gameObject9 != null)
		{
			chaController.skills.Add(gameObject9);
		}
		if (gameObject10 != null)
		{
			chaController.skills.Add(gameObject10);
		}
		chaController.attackBullet = this.bulletDefault;
		chaController.attackCollider = this.colliderAttack;
		// Stats start at zero here and are not derived from the gear in this method.
		chaController.inforCharacterUse = new StructureHeros(Vector2.zero, Vector2.zero, Vector4.zero, Vector2.zero, Vector2.zero, Vector2.zero, 0f, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, Vector3.zero, Vector3.zero);
		chaController.inforCharacterNow = new StructureHerosNow(name, true, 0f, 0f, 0f, Modules.GetTeamNow(), true, true, null, new Vector2(70f, 150f), new Vector2(30f, 50f), true);
		// Display-only characters return before the AI component is added, so they never attack on
		// their own.
		if (onlyShow)
		{
			return gameObject11;
		}
		AIAutoAttack aIAutoAttack = gameObject11.gameObject.AddComponent<AIAutoAttack>();
		// The request interval is one second for every playable character built here.
		aIAutoAttack.timeRequest = 1f;
		return gameObject11;
	}

	public Texture GetTextureGoods(string idGoods)
	{
		Texture result = null;
		// Checking for an empty id first keeps Substring from throwing.
		if (idGoods.Length == 0)
		{
			// A null idGoods is not handled and throws on Length.
			return result;
		}
		if (idGoods.Substring(0, 1).ToUpper() == "W")
		{
			using (List<GameObject>.Enumerator enumerator = this.weaponEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current = enumerator.Current;
					WeaponEquip component = current.GetComponent<WeaponEquip>();
					if (component != null && component.id == idGoods)
					{
						result = component.icon;
						return result;
					}
				}
				return result;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "I")
		{
			using (List<GameObject>.Enumerator enumerator = this.itemEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current2 = enumerator.Current;
					ItemEquip component2 = current2.GetComponent<ItemEquip>();
					if (component2 != null && component2.id == idGoods)
					{
						result = component2.icon;
						return result;
					}
				}
				return result;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "B")
		{
			using (List<GameObject>.Enumerator enumerator = this.bodyEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current3 = enumerator.Current;
					BodyEquip component3 = current3.GetComponent<BodyEquip>();
					if (component3 != null && component3.id == idGoods)
					{
						result = component3.icon;
						return result;
					}
				}
				return result;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "H")
		{
			using (List<GameObject>.Enumerator enumerator = this.horseEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current4 = enumerator.Current;
					HorseEquip component4 = current4.GetComponent<HorseEquip>();
					if (component4 != null && component4.id == idGoods)
					{
						result = component4.icon;
						return result;
					}
				}
				return result;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "S")
		{
			using (List<GameObject>.Enumerator enumerator = this.skillEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current5 = enumerator.Current;
					SkillEquip component5 = current5.GetComponent<SkillEquip>();
					if (component5 != null && component5.id == idGoods)
					{
						result = component5.icon;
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
		// The language index picks one entry from each localized text array, and must be within
		// their range.
		int num = Modules.language;
		if (idGoods.Substring(0, 1).ToUpper() == "W")
		{
			using (List<GameObject>.Enumerator enumerator = this.weaponEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current = enumerator.Current;
					WeaponEquip component = current.GetComponent<WeaponEquip>();
					if (component != null && component.id == idGoods)
					{
						list.Add(component.nameMe[num]);
						list.Add(component.type.ToString());
						string value = string.Empty;
						// Type numbers 1 to 6 choose the text. Any other value, including 0, gets
						// the skill text.
						if (component.type == 1)
						{
							value = AllTextLanguage.heroNameWeaponText[num];
						}
						else if (component.type == 2)
						{
							value = AllTextLanguage.heroNameShieldText[num];
						}
						else if (component.type == 3)
						{
							value = AllTextLanguage.heroNameHeadText[num];
						}
						else if (component.type == 4)
						{
							value = AllTextLanguage.heroNameWingText[num];
						}
						else if (component.type == 5)
						{
							value = AllTextLanguage.heroNameBodyText[num];
						}
						else if (component.type == 6)
						{
							value = AllTextLanguage.heroNameHorseText[num];
						}
						else
						{
							value = AllTextLanguage.heroNameSkillText[num];
						}
						list.Add(value);
						list.Add(component.costMe.ToString());
						// "2" means two-handed and "1" one-handed. Non-weapons write "0", which
						// GetInforGoods treats as no hand line.
						string value2 = "2";
						if (component.oneHand)
						{
							value2 = "1";
						}
						list.Add(value2);
						list.Add(component.describe[num]);
						// Only the first setup entry is described, so weaponSetup must hold at
						// least one element.
						list.Add(component.weaponSetup[0].buffHealth.x.ToString());
						list.Add(component.weaponSetup[0].buffHealth.y.ToString());
						list.Add(component.weaponSetup[0].buffMana.x.ToString());
						list.Add(component.weaponSetup[0].buffMana.y.ToString());
						list.Add(component.weaponSetup[0].buffDame.x.ToString());
						list.Add(component.weaponSetup[0].buffDame.y.ToString());
						list.Add(component.weaponSetup[0].buffDame.z.ToString());
						list.Add(component.weaponSetup[0].buffDame.w.ToString());
						list.Add(component.weaponSetup[0].buffArmor.x.ToString());
						list.Add(component.weaponSetup[0].buffArmor.y.ToString());
						list.Add(component.weaponSetup[0].buffRunSpeed.x.ToString());
						list.Add(component.weaponSetup[0].buffRunSpeed.y.ToString());
						list.Add(component.weaponSetup[0].buffAttackSpeed.x.ToString());
						list.Add(component.weaponSetup[0].buffAttackSpeed.y.ToString());
						list.Add(component.weaponSetup[0].buffMiss.ToString());
						list.Add(component.weaponSetup[0].buffRegenHealth.x.ToString());
						list.Add(component.weaponSetup[0].buffRegenHealth.y.ToString());
						list.Add(component.weaponSetup[0].buffRegenMana.x.ToString());
						list.Add(component.weaponSetup[0].buffRegenMana.y.ToString());
						list.Add(component.weaponSetup[0].buffRegenHealthHit.x.ToString());
						list.Add(component.weaponSetup[0].buffRegenHealthHit.y.ToString());
						list.Add(component.weaponSetup[0].buffRegenManaHit.x.ToString());
						list.Add(component.weaponSetup[0].buffRegenManaHit.y.ToString());
						list.Add(component.weaponSetup[0].buffXdame.x.ToString());
						list.Add(component.weaponSetup[0].buffXdame.y.ToString());
						list.Add(component.weaponSetup[0].buffSlowAttack.x.ToString());
						list.Add(component.weaponSetup[0].buffSlowAttack.y.ToString());
						list.Add(component.weaponSetup[0].buffSlowAttack.z.ToString());
						list.Add(component.weaponSetup[0].buffSlowRun.x.ToString());
						list.Add(component.weaponSetup[0].buffSlowRun.y.ToString());
						list.Add(component.weaponSetup[0].buffSlowRun.z.ToString());
						list.Add(component.weaponSetup[0].attackRange.ToString());
						// "1" is written when the attack collider includes neither tree layer, as the
						// hero description tests, and "0" otherwise. GetInforGoods shows the
						// penetrate-tree line for "1".
						if (Modules.CheckLayerMask("MCG-Tree", component.weaponSetup[0].attackCollider) || Modules.CheckLayerMask("MCG-TreeLight", component.weaponSetup[0].attackCollider))
						{
							list.Add("0");
						}
						else
						{
							list.Add("1");
						}
						if (component.weaponSetup[0].autoPursuit)
						{
							list.Add("1");
						}
						else
						{
							list.Add("0");
						}
						list.Add(component.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "I")
		{
			using (List<GameObject>.Enumerator enumerator = this.itemEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current2 = enumerator.Current;
					ItemEquip component2 = current2.GetComponent<ItemEquip>();
					if (component2 != null && component2.id == idGoods)
					{
						list.Add(component2.nameMe[num]);
						list.Add(component2.type.ToString());
						string value3 = string.Empty;
						if (component2.type == 1)
						{
							value3 = AllTextLanguage.heroNameWeaponText[num];
						}
						else if (component2.type == 2)
						{
							value3 = AllTextLanguage.heroNameShieldText[num];
						}
						else if (component2.type == 3)
						{
							value3 = AllTextLanguage.heroNameHeadText[num];
						}
						else if (component2.type == 4)
						{
							value3 = AllTextLanguage.heroNameWingText[num];
						}
						else if (component2.type == 5)
						{
							value3 = AllTextLanguage.heroNameBodyText[num];
						}
						else if (component2.type == 6)
						{
							value3 = AllTextLanguage.heroNameHorseText[num];
						}
						else
						{
							value3 = AllTextLanguage.heroNameSkillText[num];
						}
						list.Add(value3);
						list.Add(component2.costMe.ToString());
						list.Add("0");
						list.Add(component2.describe[num]);
						list.Add(component2.itemSetup[0].buffHealth.x.ToString());
						list.Add(component2.itemSetup[0].buffHealth.y.ToString());
						list.Add(component2.itemSetup[0].buffMana.x.ToString());
						list.Add(component2.itemSetup[0].buffMana.y.ToString());
						list.Add(component2.itemSetup[0].buffDame.x.ToString());
						list.Add(component2.itemSetup[0].buffDame.y.ToString());
						list.Add(component2.itemSetup[0].buffDame.z.ToString());
						list.Add(component2.itemSetup[0].buffDame.w.ToString());
						list.Add(component2.itemSetup[0].buffArmor.x.ToString());
						list.Add(component2.itemSetup[0].buffArmor.y.ToString());
						list.Add(component2.itemSetup[0].buffRunSpeed.x.ToString());
						list.Add(component2.itemSetup[0].buffRunSpeed.y.ToString());
						list.Add(component2.itemSetup[0].buffAttackSpeed.x.ToString());
						list.Add(component2.itemSetup[0].buffAttackSpeed.y.ToString());
						list.Add(component2.itemSetup[0].buffMiss.ToString());
						list.Add(component2.itemSetup[0].buffRegenHealth.x.ToString());
						list.Add(component2.itemSetup[0].buffRegenHealth.y.ToString());
						list.Add(component2.itemSetup[0].buffRegenMana.x.ToString());
						list.Add(component2.itemSetup[0].buffRegenMana.y.ToString());
						list.Add(component2.itemSetup[0].buffRegenHealthHit.x.ToString());
						list.Add(component2.itemSetup[0].buffRegenHealthHit.y.ToString());
						list.Add(component2.itemSetup[0].buffRegenManaHit.x.ToString());
						list.Add(component2.itemSetup[0].buffRegenManaHit.y.ToString());
						list.Add(component2.itemSetup[0].buffXdame.x.ToString());
						list.Add(component2.itemSetup[0].buffXdame.y.ToString());
						list.Add(component2.itemSetup[0].buffSlowAttack.x.ToString());
						list.Add(component2.itemSetup[0].buffSlowAttack.y.ToString());
						list.Add(component2.itemSetup[0].buffSlowAttack.z.ToString());
						list.Add(component2.itemSetup[0].buffSlowRun.x.ToString());
						list.Add(component2.itemSetup[0].buffSlowRun.y.ToString());
						list.Add(component2.itemSetup[0].buffSlowRun.z.ToString());
						// Items carry no range, tree flag or pursuit, so zeros keep the diamond
						// value at index 40.
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add(component2.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "B")
		{
			using (List<GameObject>.Enumerator enumerator = this.bodyEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current3 = enumerator.Current;
					BodyEquip component3 = current3.GetComponent<BodyEquip>();
					if (component3 != null && component3.id == idGoods)
					{
						list.Add(component3.nameMe[num]);
						list.Add(component3.type.ToString());
						string value4 = string.Empty;
						if (component3.type == 1)
						{
							value4 = AllTextLanguage.heroNameWeaponText[num];
						}
						else if (component3.type == 2)
						{
							value4 = AllTextLanguage.heroNameShieldText[num];
						}
						else if (component3.type == 3)
						{
							value4 = AllTextLanguage.heroNameHeadText[num];
						}
						else if (component3.type == 4)
						{
							value4 = AllTextLanguage.heroNameWingText[num];
						}
						else if (component3.type == 5)
						{
							value4 = AllTextLanguage.heroNameBodyText[num];
						}
						else if (component3.type == 6)
						{
							value4 = AllTextLanguage.heroNameHorseText[num];
						}
						else
						{
							value4 = AllTextLanguage.heroNameSkillText[num];
						}
						list.Add(value4);
						list.Add(component3.costMe.ToString());
						list.Add("0");
						list.Add(component3.describe[num]);
						list.Add(component3.bodySetup.buffHealth.x.ToString());
						list.Add(component3.bodySetup.buffHealth.y.ToString());
						list.Add(component3.bodySetup.buffMana.x.ToString());
						list.Add(component3.bodySetup.buffMana.y.ToString());
						list.Add(component3.bodySetup.buffDame.x.ToString());
						list.Add(component3.bodySetup.buffDame.y.ToString());
						list.Add(component3.bodySetup.buffDame.z.ToString());
						list.Add(component3.bodySetup.buffDame.w.ToString());
						list.Add(component3.bodySetup.buffArmor.x.ToString());
						list.Add(component3.bodySetup.buffArmor.y.ToString());
						list.Add(component3.bodySetup.buffRunSpeed.x.ToString());
						list.Add(component3.bodySetup.buffRunSpeed.y.ToString());
						list.Add(component3.bodySetup.buffAttackSpeed.x.ToString());
						list.Add(component3.bodySetup.buffAttackSpeed.y.ToString());
						list.Add(component3.bodySetup.buffMiss.ToString());
						list.Add(component3.bodySetup.buffRegenHealth.x.ToString());
						list.Add(component3.bodySetup.buffRegenHealth.y.ToString());
						list.Add(component3.bodySetup.buffRegenMana.x.ToString());
						list.Add(component3.bodySetup.buffRegenMana.y.ToString());
						list.Add(component3.bodySetup.buffRegenHealthHit.x.ToString());
						list.Add(component3.bodySetup.buffRegenHealthHit.y.ToString());
						list.Add(component3.bodySetup.buffRegenManaHit.x.ToString());
						list.Add(component3.bodySetup.buffRegenManaHit.y.ToString());
						list.Add(component3.bodySetup.buffXdame.x.ToString());
						list.Add(component3.bodySetup.buffXdame.y.ToString());
						list.Add(component3.bodySetup.buffSlowAttack.x.ToString());
						list.Add(component3.bodySetup.buffSlowAttack.y.ToString());
						list.Add(component3.bodySetup.buffSlowAttack.z.ToString());
						list.Add(component3.bodySetup.buffSlowRun.x.ToString());
						list.Add(component3.bodySetup.buffSlowRun.y.ToString());
						list.Add(component3.bodySetup.buffSlowRun.z.ToString());
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add(component3.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "H")
		{
			using (List<GameObject>.Enumerator enumerator = this.horseEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current4 = enumerator.Current;
					HorseEquip component4 = current4.GetComponent<HorseEquip>();
					if (component4 != null && component4.id == idGoods)
					{
						list.Add(component4.nameMe[num]);
						list.Add(component4.type.ToString());
						string value5 = string.Empty;
						if (component4.type == 1)
						{
							value5 = AllTextLanguage.heroNameWeaponText[num];
						}
						else if (component4.type == 2)
						{
							value5 = AllTextLanguage.heroNameShieldText[num];
						}
						else if (component4.type == 3)
						{
							value5 = AllTextLanguage.heroNameHeadText[num];
						}
						else if (component4.type == 4)
						{
							value5 = AllTextLanguage.heroNameWingText[num];
						}
						else if (component4.type == 5)
						{
							value5 = AllTextLanguage.heroNameBodyText[num];
						}
						else if (component4.type == 6)
						{
							value5 = AllTextLanguage.heroNameHorseText[num];
						}
						else
						{
							value5 = AllTextLanguage.heroNameSkillText[num];
						}
						list.Add(value5);
						list.Add(component4.costMe.ToString());
						list.Add("0");
						// The horse cooldown is added to the description text rather than given an
						// index of its own.
						list.Add(component4.describe[num] + "\n" + AllTextLanguage.heroCooldownText[num] + " " + component4.cooldown.ToString() + " " + AllTextLanguage.heroSecondsText[num] + ".");
						list.Add(component4.horseSetup.buffHealth.x.ToString());
						list.Add(component4.horseSetup.buffHealth.y.ToString());
						list.Add(component4.horseSetup.buffMana.x.ToString());
						list.Add(component4.horseSetup.buffMana.y.ToString());
						list.Add(component4.horseSetup.buffDame.x.ToString());
						list.Add(component4.horseSetup.buffDame.y.ToString());
						list.Add(component4.horseSetup.buffDame.z.ToString());
						list.Add(component4.horseSetup.buffDame.w.ToString());
						list.Add(component4.horseSetup.buffArmor.x.ToString());
						list.Add(component4.horseSetup.buffArmor.y.ToString());
						list.Add(component4.horseSetup.buffRunSpeed.x.ToString());
						list.Add(component4.horseSetup.buffRunSpeed.y.ToString());
						list.Add(component4.horseSetup.buffAttackSpeed.x.ToString());
						list.Add(component4.horseSetup.buffAttackSpeed.y.ToString());
						list.Add(component4.horseSetup.buffMiss.ToString());
						list.Add(component4.horseSetup.buffRegenHealth.x.ToString());
						list.Add(component4.horseSetup.buffRegenHealth.y.ToString());
						list.Add(component4.horseSetup.buffRegenMana.x.ToString());
						list.Add(component4.horseSetup.buffRegenMana.y.ToString());
						list.Add(component4.horseSetup.buffRegenHealthHit.x.ToString());
						list.Add(component4.horseSetup.buffRegenHealthHit.y.ToString());
						list.Add(component4.horseSetup.buffRegenManaHit.x.ToString());
						list.Add(component4.horseSetup.buffRegenManaHit.y.ToString());
						list.Add(component4.horseSetup.buffXdame.x.ToString());
						list.Add(component4.horseSetup.buffXdame.y.ToString());
						list.Add(component4.horseSetup.buffSlowAttack.x.ToString());
						list.Add(component4.horseSetup.buffSlowAttack.y.ToString());
						list.Add(component4.horseSetup.buffSlowAttack.z.ToString());
						list.Add(component4.horseSetup.buffSlowRun.x.ToString());
						list.Add(component4.horseSetup.buffSlowRun.y.ToString());
						list.Add(component4.horseSetup.buffSlowRun.z.ToString());
						list.Add("0");
						list.Add("0");
						list.Add("0");
						list.Add(component4.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		if (idGoods.Substring(0, 1).ToUpper() == "S")
		{
			using (List<GameObject>.Enumerator enumerator = this.skillEquip.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current5 = enumerator.Current;
					SkillEquip component5 = current5.GetComponent<SkillEquip>();
					if (component5 != null && component5.id == idGoods)
					{
						list.Add(component5.nameMe[num]);
						list.Add(component5.type.ToString());
						string value6 = string.Empty;
						if (component5.type == 1)
						{
							value6 = AllTextLanguage.heroNameWeaponText[num];
						}
						else if (component5.type == 2)
						{
							value6 = AllTextLanguage.heroNameShieldText[num];
						}
						else if (component5.type == 3)
						{
							value6 = AllTextLanguage.heroNameHeadText[num];
						}
						else if (component5.type == 4)
						{
							value6 = AllTextLanguage.heroNameWingText[num];
						}
						else if (component5.type == 5)
						{
							value6 = AllTextLanguage.heroNameBodyText[num];
						}
						else if (component5.type == 6)
						{
							value6 = AllTextLanguage.heroNameHorseText[num];
						}
						else
						{
							value6 = AllTextLanguage.heroNameSkillText[num];
						}
						list.Add(value6);
						list.Add(component5.costMe.ToString());
						list.Add("0");
						// A skill's description gets the skill details for expHero appended to it.
						// Its stat entries are all zeros, so no buff lines are shown for it.
						list.Add(component5.describe[num] + "\n" + DataSkills.GetInfoSkill(component5.idSkill, expHero));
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
						list.Add(component5.diamondMe.ToString());
						return list;
					}
				}
				return list;
			}
		}
		return list;
	}

	/// <summary>
	/// Builds the readable description of one piece, with one line per field that is non-zero. An
	/// unknown id yields an empty string.
	/// </summary>
	public string GetInforGoods(string idGoods, float expHero)
	{
		string text = string.Empty;
		List<string> arrayInforGoods = this.GetArrayInforGoods(idGoods, expHero);
		if (arrayInforGoods.Count == 0)
		{
			return text;
		}
		int idLang = Modules.language;
		// Regen values are stored per regen tick and shown per second. With timeRegen at 0.5 the
		// factor is 2, so a stored 3 displays as 6 per second.
		float num = 1f / Modules.timeRegen;
		text = AllTextLanguage.heroTitleNameText[idLang] + " " + arrayInforGoods[0];
		// A negative expHero marks catalogue viewing. Only then are the type, cost, diamond and
		// hand lines shown.
		if (expHero < 0f)
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroTitleTypeText[idLang],
				" ",
				arrayInforGoods[2]
			});
		}
		if (expHero < 0f && float.Parse(arrayInforGoods[3]) > 0f)
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroTitleCostText[idLang],
				" $",
				arrayInforGoods[3]
			});
		}
		// Index 40 is the diamond count in the fixed layout of GetArrayInforGoods.
		if (expHero < 0f && float.Parse(arrayInforGoods[40]) > 0f)
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroTitleDiamondText[idLang],
				" ",
				arrayInforGoods[40]
			});
		}
		if (expHero < 0f && arrayInforGoods[4] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroTitleHandText[idLang],
				" ",
				arrayInforGoods[4]
			});
		}
		if (arrayInforGoods[5] != string.Empty)
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroTitleDescribeText[idLang],
				" ",
				arrayInforGoods[5]
			});
		}
		// Zero fields are detected by comparing the text with "0", which matches float.ToString of
		// zero in the current culture. A plus sign is added only to positive values, since
		// negative ones already carry their minus.
		if (arrayInforGoods[6] != "0")
		{
			string text2 = text;
			text = text2 + "\n" + AllTextLanguage.heroHealthPointText[idLang] + " " + ((float.Parse(arrayInforGoods[6]) <= 0f) ? string.Empty : "+") + arrayInforGoods[6];
		}
		if (arrayInforGoods[7] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroHealthPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[7]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[7],
				"%"
			});
		}
		if (arrayInforGoods[8] != "0")
		{
			string text2 = text;
			text = text2 + "\n" + AllTextLanguage.heroManaPointText[idLang] + " " + ((float.Parse(arrayInforGoods[8]) <= 0f) ? string.Empty : "+") + arrayInforGoods[8];
		}
		if (arrayInforGoods[9] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroManaPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[9]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[9],
				"%"
			});
		}
		// The damage range is shown only when both ends are non-zero. A range of 0 to 5 prints
		// nothing.
		if (arrayInforGoods[10] != "0" && arrayInforGoods[11] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroDamePointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[10]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[10],
				" ",
				AllTextLanguage.heroFromToInfor[idLang],
				" ",
				(float.Parse(arrayInforGoods[11]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[11]
			});
		}
		// The damage percent range needs both ends non-zero, as the point range does.
		if (arrayInforGoods[12] != "0" && arrayInforGoods[13] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroDamePercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[12]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[12],
				"% + ",
				AllTextLanguage.heroFromToInfor[idLang],
				" ",
				(float.Parse(arrayInforGoods[13]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[13],
				"%"
			});
		}
		if (arrayInforGoods[14] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroArmorPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[14]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[14]
			});
		}
		if (arrayInforGoods[15] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroArmorPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[15]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[15],
				"%"
			});
		}
		if (arrayInforGoods[16] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRunSpeedPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[16]) <= 0f) ? string.Empty : "+",
				(float.Parse(arrayInforGoods[16]) * 100f).ToString()
			});
		}
		if (arrayInforGoods[17] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRunSpeedPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[17]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[17],
				"%"
			});
		}
		if (arrayInforGoods[18] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroAttackSpeedPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[18]) <= 0f) ? string.Empty : "+",
				(float.Parse(arrayInforGoods[18]) * 100f).ToString()
			});
		}
		if (arrayInforGoods[19] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroAttackSpeedPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[19]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[19],
				"%"
			});
		}
		if (arrayInforGoods[20] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroMissPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[20]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[20],
				"%"
			});
		}
		if (arrayInforGoods[21] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[21]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[21]) * num,
				" ",
				AllTextLanguage.heroPerSecond[idLang]
			});
		}
		if (arrayInforGoods[22] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[22]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[22]) * num,
				"% ",
				AllTextLanguage.heroPerSecond[idLang]
			});
		}
		if (arrayInforGoods[23] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[23]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[23]) * num,
				" ",
				AllTextLanguage.heroPerSecond[idLang]
			});
		}
		if (arrayInforGoods[24] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[24]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[24]) * num,
				"% ",
				AllTextLanguage.heroPerSecond[idLang]
			});
		}
		if (arrayInforGoods[25] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthHitPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[25]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[25]
			});
		}
		if (arrayInforGoods[26] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthHitPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[26]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[26],
				"%"
			});
		}
		if (arrayInforGoods[27] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaHitPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[27]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[27]
			});
		}
		if (arrayInforGoods[28] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaHitPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[28]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[28],
				"%"
			});
		}
		if (arrayInforGoods[29] != "0" && arrayInforGoods[30] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroXDamePointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[29]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[29],
				". ",
				AllTextLanguage.heroXDamePercentShowText[idLang],
				" ",
				(float.Parse(arrayInforGoods[30]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[30],
				"%"
			});
		}
		// The slow lines need a non-zero duration at index 33, or they are left out even when the
		// slow amount is set.
		if (arrayInforGoods[31] != "0" && arrayInforGoods[33] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowAttackPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[31]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[31]) * 100f,
				". ",
				AllTextLanguage.heroSlowTimeActiveText[idLang],
				" ",
				(float.Parse(arrayInforGoods[33]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[33]
			});
		}
		if (arrayInforGoods[32] != "0" && arrayInforGoods[33] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowAttackPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[32]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[32]),
				"%. ",
				AllTextLanguage.heroSlowTimeActiveText[idLang],
				" ",
				(float.Parse(arrayInforGoods[33]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[33]
			});
		}
		// Run slow uses index 36 as its duration, in the same way.
		if (arrayInforGoods[34] != "0" && arrayInforGoods[36] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowRunPointText[idLang],
				" ",
				(float.Parse(arrayInforGoods[34]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[34]) * 100f,
				". ",
				AllTextLanguage.heroSlowTimeActiveText[idLang],
				" ",
				(float.Parse(arrayInforGoods[36]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[36]
			});
		}
		if (arrayInforGoods[35] != "0" && arrayInforGoods[36] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowRunPercentText[idLang],
				" ",
				(float.Parse(arrayInforGoods[35]) <= 0f) ? string.Empty : "+",
				float.Parse(arrayInforGoods[35]),
				"%. ",
				AllTextLanguage.heroSlowTimeActiveText[idLang],
				" ",
				(float.Parse(arrayInforGoods[36]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[36]
			});
		}
		if (arrayInforGoods[37] != "0")
		{
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRangeAttackText[idLang],
				" ",
				(float.Parse(arrayInforGoods[37]) <= 0f) ? string.Empty : "+",
				arrayInforGoods[37]
			});
		}
		if (arrayInforGoods[38] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroPenetrateTreeText[idLang];
		}
		if (arrayInforGoods[39] != "0")
		{
			text = text + "\n" + AllTextLanguage.heroAutoPursuitText[idLang];
		}
		return text;
	}

	/// <summary>
	/// Describes a built character from its totals in inforCharacterUse. If the object has no
	/// ChaController the result is empty.
	/// </summary>
	public string GetInforHero(GameObject hero, int idLang, bool inGame)
	{
		string text = string.Empty;
		ChaController component = hero.GetComponent<ChaController>();
		if (component == null)
		{
			return text;
		}
		int num = idLang;
		// -1 means the current game language.
		if (num == -1)
		{
			num = Modules.language;
		}
		float num2 = 1f / Modules.timeRegen;
		string text2 = AllTextLanguage.heroTitleNameText[num] + " " + AllTextLanguage.heroNoNameInfor[num];
		// With a body set, the name is taken from its BodyEquip, so that component must be
		// present.
		if (component.body != null)
		{
			text2 = AllTextLanguage.heroTitleNameText[num] + " " + component.body.GetComponent<BodyEquip>().nameMe[num];
		}
		text = text2;
		// In game, health and mana are shown as current over maximum, with a negative current
		// shown as 0. Outside the game, the flat and percent bonuses are listed instead.
		if (inGame)
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroHealthPointText[num],
				" ",
				(component.inforCharacterNow.health >= 0f) ? System.Math.Round((double)component.inforCharacterNow.health).ToString() : "0",
				"/",
				System.Math.Round((double)Modules.HandleNumPer(new Vector2(component.inforCharacterUse.buffHealth.x, component.inforCharacterUse.buffHealth.y))).ToString()
			});
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroManaPointText[num],
				" ",
				(component.inforCharacterNow.mana >= 0f) ? System.Math.Round((double)component.inforCharacterNow.mana).ToString() : "0",
				"/",
				System.Math.Round((double)Modules.HandleNumPer(new Vector2(component.inforCharacterUse.buffMana.x, component.inforCharacterUse.buffMana.y))).ToString()
			});
		}
		else
		{
			if (component.inforCharacterUse.buffHealth.x.ToString() != "0")
			{
				text2 = text;
				text = string.Concat(new string[]
				{
					text2,
					"\n",
					AllTextLanguage.heroHealthPointText[num],
					" ",
					(component.inforCharacterUse.buffHealth.x > 0f) ? "+" : string.Empty,
					System.Math.Round((double)component.inforCharacterUse.buffHealth.x).ToString()
				});
			}
			if (component.inforCharacterUse.buffHealth.y.ToString() != "0")
			{
				text2 = text;
				text = string.Concat(new string[]
				{
					text2,
					"\n",
					AllTextLanguage.heroHealthPercentText[num],
					" ",
					(component.inforCharacterUse.buffHealth.y > 0f) ? "+" : string.Empty,
					System.Math.Round((double)component.inforCharacterUse.buffHealth.y).ToString(),
					"%"
				});
			}
			if (component.inforCharacterUse.buffMana.x.ToString() != "0")
			{
				text2 = text;
				text = string.Concat(new string[]
				{
					text2,
					"\n",
					AllTextLanguage.heroManaPointText[num],
					" ",
					(component.inforCharacterUse.buffMana.x > 0f) ? "+" : string.Empty,
					System.Math.Round((double)component.inforCharacterUse.buffMana.x).ToString()
				});
			}
			if (component.inforCharacterUse.buffMana.y.ToString() != "0")
			{
				text2 = text;
				text = string.Concat(new string[]
				{
					text2,
					"\n",
					AllTextLanguage.heroManaPercentText[num],
					" ",
					(component.inforCharacterUse.buffMana.y > 0f) ? "+" : string.Empty,
					System.Math.Round((double)component.inforCharacterUse.buffMana.y).ToString(),
					"%"
				});
			}
		}
		// The damage range is shown only when both ends are non-zero, as in GetInforGoods.
		if (component.inforCharacterUse.buffDame.x.ToString() != "0" && component.inforCharacterUse.buffDame.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroDamePointText[num],
				" ",
				(component.inforCharacterUse.buffDame.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffDame.x).ToString(),
				" ",
				AllTextLanguage.heroFromToInfor[num],
				" ",
				(component.inforCharacterUse.buffDame.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffDame.y).ToString()
			});
		}
		if (component.inforCharacterUse.buffDame.z.ToString() != "0" && component.inforCharacterUse.buffDame.w.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroDamePercentText[num],
				" ",
				(component.inforCharacterUse.buffDame.z > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffDame.z).ToString(),
				"% ",
				AllTextLanguage.heroFromToInfor[num],
				" ",
				(component.inforCharacterUse.buffDame.w > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffDame.w).ToString(),
				"%"
			});
		}
		if (component.inforCharacterUse.buffArmor.x.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroArmorPointText[num],
				" ",
				(component.inforCharacterUse.buffArmor.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffArmor.x, 2).ToString()
			});
		}
		if (component.inforCharacterUse.buffArmor.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroArmorPercentText[num],
				" ",
				(component.inforCharacterUse.buffArmor.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffArmor.y, 2).ToString(),
				"%"
			});
		}
		if (component.inforCharacterUse.buffRunSpeed.x.ToString() != "0")
		{
			text2 = text;
			// Run speed is stored as a fraction. A value of 0.125 shows as 12.5.
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRunSpeedPointText[num],
				" ",
				(component.inforCharacterUse.buffRunSpeed.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffRunSpeed.x * 100f), 2).ToString()
			});
		}
		if (component.inforCharacterUse.buffRunSpeed.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRunSpeedPercentText[num],
				" ",
				(component.inforCharacterUse.buffRunSpeed.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffRunSpeed.y, 2).ToString(),
				"%"
			});
		}
		if (component.inforCharacterUse.buffAttackSpeed.x.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroAttackSpeedPointText[num],
				" ",
				(component.inforCharacterUse.buffAttackSpeed.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffAttackSpeed.x * 100f), 2).ToString()
			});
		}
		if (component.inforCharacterUse.buffAttackSpeed.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroAttackSpeedPercentText[num],
				" ",
				(component.inforCharacterUse.buffAttackSpeed.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffAttackSpeed.y, 2).ToString(),
				"%"
			});
		}
		if (component.inforCharacterUse.buffMiss.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroMissPercentText[num],
				" ",
				(component.inforCharacterUse.buffMiss > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffMiss, 2).ToString(),
				"%"
			});
		}
		if (component.inforCharacterUse.buffRegenHealth.x.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthPointText[num],
				" ",
				(component.inforCharacterUse.buffRegenHealth.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffRegenHealth.x * num2), 2).ToString(),
				" ",
				AllTextLanguage.heroPerSecond[num]
			});
		}
		if (component.inforCharacterUse.buffRegenHealth.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthPercentText[num],
				" ",
				(component.inforCharacterUse.buffRegenHealth.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffRegenHealth.y * num2), 2).ToString(),
				"% ",
				AllTextLanguage.heroPerSecond[num]
			});
		}
		if (component.inforCharacterUse.buffRegenMana.x.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaPointText[num],
				" ",
				(component.inforCharacterUse.buffRegenMana.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffRegenMana.x * num2), 2).ToString(),
				" ",
				AllTextLanguage.heroPerSecond[num]
			});
		}
		if (component.inforCharacterUse.buffRegenMana.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaPercentText[num],
				" ",
				(component.inforCharacterUse.buffRegenMana.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffRegenMana.y * num2), 2).ToString(),
				"% ",
				AllTextLanguage.heroPerSecond[num]
			});
		}
		if (component.inforCharacterUse.buffRegenHealthHit.x.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthHitPointText[num],
				" ",
				(component.inforCharacterUse.buffRegenHealthHit.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffRegenHealthHit.x, 2).ToString()
			});
		}
		if (component.inforCharacterUse.buffRegenHealthHit.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenHealthHitPercentText[num],
				" ",
				(component.inforCharacterUse.buffRegenHealthHit.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffRegenHealthHit.y, 2).ToString(),
				"%"
			});
		}
		if (component.inforCharacterUse.buffRegenManaHit.x.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaHitPointText[num],
				" ",
				(component.inforCharacterUse.buffRegenManaHit.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffRegenManaHit.x, 2).ToString()
			});
		}
		if (component.inforCharacterUse.buffRegenManaHit.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroRegenManaHitPercentText[num],
				" ",
				(component.inforCharacterUse.buffRegenManaHit.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffRegenManaHit.y, 2).ToString(),
				"%"
			});
		}
		if (component.inforCharacterUse.buffXdame.x.ToString() != "0" && component.inforCharacterUse.buffXdame.y.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroXDamePointText[num],
				" ",
				(component.inforCharacterUse.buffXdame.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffXdame.x).ToString(),
				". ",
				AllTextLanguage.heroXDamePercentShowText[num],
				" ",
				(component.inforCharacterUse.buffXdame.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffXdame.y, 2).ToString(),
				"%"
			});
		}
		// The slow lines need a non-zero duration in z.
		if (component.inforCharacterUse.buffSlowAttack.x.ToString() != "0" && component.inforCharacterUse.buffSlowAttack.z.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowAttackPointText[num],
				" ",
				(component.inforCharacterUse.buffSlowAttack.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffSlowAttack.x * 100f), 2).ToString(),
				". ",
				AllTextLanguage.heroSlowTimeActiveText[num],
				" ",
				(component.inforCharacterUse.buffSlowAttack.z > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffSlowAttack.z).ToString()
			});
		}
		if (component.inforCharacterUse.buffSlowAttack.y.ToString() != "0" && component.inforCharacterUse.buffSlowAttack.z.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowAttackPercentText[num],
				" ",
				(component.inforCharacterUse.buffSlowAttack.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffSlowAttack.y, 2).ToString(),
				"%. ",
				AllTextLanguage.heroSlowTimeActiveText[num],
				" ",
				(component.inforCharacterUse.buffSlowAttack.z > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffSlowAttack.z).ToString()
			});
		}
		if (component.inforCharacterUse.buffSlowRun.x.ToString() != "0" && component.inforCharacterUse.buffSlowRun.z.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowRunPointText[num],
				" ",
				(component.inforCharacterUse.buffSlowRun.x > 0f) ? "+" : string.Empty,
				System.Math.Round((double)(component.inforCharacterUse.buffSlowRun.x * 100f), 2).ToString(),
				". ",
				AllTextLanguage.heroSlowTimeActiveText[num],
				" ",
				(component.inforCharacterUse.buffSlowRun.z > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffSlowRun.z).ToString()
			});
		}
		if (component.inforCharacterUse.buffSlowRun.y.ToString() != "0" && component.inforCharacterUse.buffSlowRun.z.ToString() != "0")
		{
			text2 = text;
			text = string.Concat(new string[]
			{
				text2,
				"\n",
				AllTextLanguage.heroSlowRunPercentText[num],
				" ",
				(component.inforCharacterUse.buffSlowRun.y > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffSlowRun.y, 2).ToString(),
				"%. ",
				AllTextLanguage.heroSlowTimeActiveText[num],
				" ",
				(component.inforCharacterUse.buffSlowRun.z > 0f) ? "+" : string.Empty,
				System.Math.Round((double)component.inforCharacterUse.buffSlowRun.z).ToString()
			});
		}
		// Range, tree and pursuit come from the equipped weapon's first setup, not from
		// inforCharacterUse.
		if (component.weapon != null)
		{
			WeaponEquip component2 = component.weapon.GetComponent<WeaponEquip>();
			if (component2 != null)
			{
				if (component2.weaponSetup[0].attackRange.ToString() != "0")
				{
					text2 = text;
					text = string.Concat(new string[]
					{
						text2,
						"\n",
						AllTextLanguage.heroRangeAttackText[num],
						" ",
						(component2.weaponSetup[0].attackRange > 0f) ? "+" : string.Empty,
						System.Math.Round((double)component2.weaponSetup[0].attackRange).ToString()
					});
				}
				// The penetrate-tree line appears only when the collider includes neither tree
				// layer.
				if (!Modules.CheckLayerMask("MCG-Tree", component2.weaponSetup[0].attackCollider) && !Modules.CheckLayerMask("MCG-TreeLight", component2.weaponSetup[0].attackCollider))
				{
					text = text + "\n" + AllTextLanguage.heroPenetrateTreeText[num];
				}
				if (component2.weaponSetup[0].autoPursuit)
				{
					text2 = text;
					text = string.Concat(new string[]
					{
						text2,
						"\n",
						AllTextLanguage.heroEquipWeapon[num],
						" ",
						AllTextLanguage.heroAutoPursuitText[num]
					});
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Loads the equipped IDs, or the ten defaults in slot order when nothing is saved, then
	/// refunds and re-saves disallowed pieces. Entries are appended without clearing the list
	/// first, so a second call doubles it.
	/// </summary>
	public void LoadListIDsInEquip()
	{
		string text = SaveLoadData.LoadData("HeroIdsInEquip", true);
		if (text != string.Empty)
		{
			string[] array = text.Split(new char[]
			{
				';'
			});
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string item = array2[i];
				// Empty strings between separators are kept as empty slots. "W1;;H2" loads as
				// "W1", "" and "H2", which preserves each slot's position.
				this.listIDEquip.Add(item);
			}
		}
		else
		{
			// This order defines the slot indices that CreateCharacter reads.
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
		if (this.UpdateListItemLock(this.listIDEquip, true))
		{
			this.SaveListIdsInEquip();
		}
	}

	/// <summary>
	/// Joins the entries with ';' and no trailing separator. Empty slots are kept, so loading
	/// restores the same count.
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
	/// Loads the stored IDs. When nothing is saved the depot stays empty and no defaults are added.
	/// </summary>
	public void LoadListIdsInDepot()
	{
		string text = SaveLoadData.LoadData("HeroIdsInDepot", true);
		if (text != string.Empty)
		{
			string[] array = text.Split(new char[]
			{
				';'
			});
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string item = array2[i];
				this.listIDDepot.Add(item);
			}
		}
		if (this.UpdateListItemLock(this.listIDDepot, false))
		{
			this.SaveListIdsInDepot();
		}
	}

	/// <summary>
	/// Uses the same format as the equip save, under its own key.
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
	/// Refunds every listed piece whose allow flag forbids the current device, and returns true if
	/// anything changed so the caller re-saves. Equip lists keep their length, with body slots
	/// reset to the default body and other slots set to empty. Depot lists shrink, because refunded
	/// entries are removed.
	/// </summary>
	private bool UpdateListItemLock(List<string> listItem, bool equip)
	{
		bool result = false;
		// This assigns the device type that CheckInforHide later reads. Awake runs both loads
		// before Start, so the hide pass in Start always sees "Android". If that ordering changes,
		// typeDriver stays "All" and nothing is hidden.
		this.typeDriver = "Android";
		for (int i = 0; i < listItem.Count; i++)
		{
			// Empty entries are skipped. Equip lists use them for unused slots, and Substring
			// would throw on them.
			if (!(listItem[i] == string.Empty))
			{
				// The prefix is compared case-sensitively here, while the lookup methods
				// upper-case it first. An id starting with a lowercase letter is found by
				// GetTextureGoods but never refunded here.
				string text = listItem[i].Substring(0, 1);
				if (text == "B")
				{
					foreach (GameObject current in this.bodyEquip)
					{
						BodyEquip component = current.GetComponent<BodyEquip>();
						if (component != null && component.id == listItem[i])
						{
							if ((!component.allowAndroid && this.typeDriver == "Android") || (!component.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								// The refund adds both currencies back in full. A piece priced at
								// 300 money and 5 diamonds raises the totals by 300 and 5.
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + component.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + component.diamondMe);
								if (equip)
								{
									// The body slot is never left empty. It falls back to the
									// default body, unlike the other kinds.
									listItem[i] = Modules.bodyDefault;
									// The break leaves the catalogue scan once the entry has been
									// handled. The list slot was just rewritten, so comparing
									// further catalogue ids against it would be meaningless.
									break;
								}
								else
								{
									listItem.RemoveAt(i);
									// RemoveAt shifts later entries down by one. Stepping back
									// makes the outer loop re-check the entry now at index i
									// instead of skipping it.
									i--;
									break;
								}
							}
						}
					}
				}
				else if (text == "I")
				{
					foreach (GameObject current2 in this.itemEquip)
					{
						ItemEquip component2 = current2.GetComponent<ItemEquip>();
						if (component2 != null && component2.id == listItem[i])
						{
							if ((!component2.allowAndroid && this.typeDriver == "Android") || (!component2.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + component2.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + component2.diamondMe);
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
				else if (text == "W")
				{
					foreach (GameObject current3 in this.weaponEquip)
					{
						WeaponEquip component3 = current3.GetComponent<WeaponEquip>();
						if (component3 != null && component3.id == listItem[i])
						{
							if ((!component3.allowAndroid && this.typeDriver == "Android") || (!component3.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + component3.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + component3.diamondMe);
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
				else if (text == "H")
				{
					foreach (GameObject current4 in this.horseEquip)
					{
						HorseEquip component4 = current4.GetComponent<HorseEquip>();
						if (component4 != null && component4.id == listItem[i])
						{
							if ((!component4.allowAndroid && this.typeDriver == "Android") || (!component4.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + component4.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + component4.diamondMe);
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
				else if (text == "S")
				{
					foreach (GameObject current5 in this.skillEquip)
					{
						SkillEquip component5 = current5.GetComponent<SkillEquip>();
						if (component5 != null && component5.id == listItem[i])
						{
							if ((!component5.allowAndroid && this.typeDriver == "Android") || (!component5.allowWP8 && this.typeDriver == "WP8"))
							{
								result = true;
								Modules.SetMoneyTotal(Modules.GetMoneyTotal() + component5.costMe);
								Modules.SetDiamondTotal(Modules.GetDiamondTotal() + component5.diamondMe);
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
		return result;
	}
}
