/*
 * Runs one unit on the map: it assembles the unit from body, item, weapon and horse prefabs, then
 * moves it, attacks, buys and sells items and dies. Only the authority simulates; in online mode
 * that is the Photon master client, otherwise the Unity Network server. Other peers send requests
 * named Asked* through Modules.networkManager and return early. The authority applies each change
 * and broadcasts a matching Send* RPC. Attack and death animations are counted in FixedUpdate
 * steps rather than seconds, while clients smooth toward transforms they receive and rebuild stats
 * from a semicolon string whose values are scaled by 10000.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChaController : MonoBehaviour
{
	public bool houseType = false;

	public GameObject body;
	public GameObject weapon;
	public GameObject horse;
	public bool 	onlyShow = false;

	/// <summary>
	/// speedMin is the run or attack speed at which animations play at speed 1: a unit's animation
	/// speed is its stat divided by speedMin. navConvertSpeed turns that stat into NavMeshAgent
	/// units, so the agent speed is navConvertSpeed times the stat.
	/// </summary>
	public float speedMin = 0.06f, navConvertSpeed = 45, navAngularSpeed = 360, navAcceleration = 60;
	NavMeshAgent navAgent;
	NavMeshObstacle navObstacle;
	/// <summary>
	/// Collider center and size as they stand before any horse is mounted; dismounting restores
	/// them, and mounting never shrinks the collider below them.
	/// </summary>
	Vector3 pointColliderGoc = new Vector3(0, 0, 0), sizeColliderGoc = new Vector3(1, 1, 1);

	bool canMove = false;

	[HideInInspector] public GameObject horseUse;
	[HideInInspector] public Animation aniHorse;
	HorseEquip animalHor;
	bool onHorse = false;
	public bool useHorseStart = false;

	public int		attackTypeAni = 1;
	public GameObject attackBullet;
	GameObject attackObjectShoot;
	public Vector3	attackPointShoot = Vector3.zero;
	public float	attackRange = 1;
	/// <summary>
	/// The weapon's own range. UpdateRangeAttack starts from this value each time, so growth caused
	/// by a large target does not build up across targets.
	/// </summary>
	float attackRangeCopy = 1;
	public float	attackPercentAni = 50;
	public LayerMask attackCollider;
	/// <summary>
	/// Counted in FixedUpdate steps, not seconds; see RunCooldownAttack for how dCool walks up to
	/// it.
	/// </summary>
	public int 		attackCooldown = 25;
	public bool		autoPursuit;

	/// <summary>
	/// Zero means an attack may start. SummonAttack sets it to 1, and RunCooldownAttack increments
	/// it every fixed step until it reaches attackCooldown.
	/// </summary>
	int dCool;

	/// <summary>
	/// Step counters for one attack swing: totalAniAttack is the swing length in fixed steps,
	/// dTotalAniAttack counts up through it, and numAniAttack is the step on which the projectile
	/// is spawned.
	/// </summary>
	int totalAniAttack, dTotalAniAttack;
	bool bRunAniAttack;
	int numAniAttack;

	/// <summary>
	/// dtTruyKich is the current attack target. dtDiemNgam is a marker object, parented to that
	/// target, that gives the aim point; CancelTarget destroys it. bDuoiTheo is set while the unit
	/// is closing on or engaging that target.
	/// </summary>
	[HideInInspector] public GameObject dtTruyKich, dtDiemNgam;
	[HideInInspector] public bool bDuoiTheo;

	[HideInInspector] public GameObject objectAttackMe;

	public GameObject effectDestroy;
	public string containtEffectDestroy = string.Empty;
	[HideInInspector] public bool bDeath;
	/// <summary>
	/// Death animation length and progress in fixed steps; RunAniDeath counts these on every peer,
	/// not only on the authority.
	/// </summary>
	int totalAniDeath, dTotalAniDeath;
	bool bRunAniDeath;

	public StructureHeros 		inforCharacterUse;
	public StructureHerosNow 	inforCharacterNow;

	/// <summary>
	/// Start stores the unit's layer in layerCopy. ShowHideCharacter swaps between that layer and
	/// layerHide as the unit becomes visible or hidden to the local team.
	/// </summary>
	public int layerHide, layerCopy;

	public List<GameObject>		items = new List<GameObject>();
	public List<GameObject>		skills = new List<GameObject>();
	/// <summary>
	/// Items bought during the match. AddItemsGame and RemoveItemsGame keep this list in the same
	/// order on every peer, because removals are sent as an index.
	/// </summary>
	public List<GameObject>		itemsGame = new List<GameObject>();

	/// <summary>
	/// True on a peer that is not the authority; such peers get no NavMeshAgent or NavMeshObstacle.
	/// </summary>
	bool 	isClientNow = false;
	[HideInInspector] public GameObject fakeShadow;
	bool 	overGameStop;

	public List<string>	nameStop = new List<string>();

	/// <summary>
	/// When false, equipping bodies, items, weapons and horses does not add their stats, and
	/// UpdateAllEffect never refills health and mana.
	/// </summary>
	public bool resetInfoStart = true;
	[HideInInspector] public Vector3 scaleStart = new Vector3(1, 1, 1);

	bool 	aiCommanMove = false;

	GameObject	itemDrop, itemPickUp;
	/// <summary>
	/// Counts down once per fixed step. While it is above zero, WhileMoveControl does not call
	/// SummonAttack again during a chase.
	/// </summary>
	int 		runTimeRelax = 0;
	public int timeRelaxCheck = 10;
	Vector3 oldPointMove = Vector3.zero, pointDestination = Vector3.zero;

	/// <summary>
	/// Target transform received from the authority; Update lerps toward it on clients.
	/// </summary>
	Vector3 realPoint;
	Quaternion realRotate;
	bool usingSmooth = false;
	bool teleportSkill = false;

	/// <summary>
	/// Player slot tied to the current attack. It indexes the Modules skill arrays to find a
	/// pending skill for this unit.
	/// </summary>
	int indexPlayerAtk;
	bool aiCommanAtk = false;

	/// <summary>
	/// Current animation names and speeds. GetCodeSynAni sends them to other peers and
	/// SetCodeSynAni applies them on the receiving side.
	/// </summary>
	string nameAniBodyCurrent = string.Empty;
	string nameAniHorseCurrent = string.Empty;
	float speedAniBody = 1;
	float speedAniHorse = 1;

	/// <summary>
	/// Floor for attack speed ratios so a zero or negative stat never divides by zero. IsTun reads
	/// a body animation speed at or below this value as stunned.
	/// </summary>
	float limitMinSpeedAtk = 0.001f;

	void Start()
	{
		// Works out whether this peer is a non-authority client; that decides below whether
		// navigation components are added.
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isNonMasterClientInRoom)
				isClientNow = true;
		}
		else
		{
			if(Network.isClient)
				isClientNow = true;
		}

		attackRangeCopy = attackRange;

		// Navigation runs only on the authority, so clients move the unit only through the
		// smoothing in Update. A house gets a carving obstacle that cuts a hole in the navmesh;
		// any other unit gets an agent.
		if (!onlyShow && !isClientNow)
		{
			if (houseType)
			{
				navObstacle = this.gameObject.AddComponent<NavMeshObstacle>();
				navObstacle.carving = true;
			}
			else
			{
				navAgent = this.gameObject.AddComponent<NavMeshAgent>();
				navAgent.angularSpeed = navAngularSpeed;
				navAgent.acceleration = navAcceleration;
				navAgent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
			}
		}

		// The collider is added from the body prefab's BodyEquip before UpdateBody runs. Later
		// steps that read the BoxCollider, such as RevertHorse, UpdateAllEffect and the baseline
		// capture below, find it already in place.
		if (body != null && !onlyShow)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				bodyQuip.UpdateInfor();
				BoxCollider bc = this.gameObject.AddComponent<BoxCollider>();
				bc.center = bodyQuip.pointColUse;
				bc.size = bodyQuip.sizeColUse;
			}
		}

		// Replaces the body field, which holds the prefab, with a live instance, then mounts items
		// and weapon and refills stats.
		UpdateBody(body);
		layerCopy = this.gameObject.layer;
		// Units of another team are hidden by moving them to layerHide and disabling their
		// children; houses are always shown.
		if (houseType)
			inforCharacterNow.show = true;
		else if (!onlyShow)
		{
			if (inforCharacterNow.team == Modules.GetTeamNow())
				inforCharacterNow.show = true;
			else
			{
				inforCharacterNow.show = false;
				this.gameObject.layer = layerHide;
			}
			Modules.DisbleActiveChild(this.transform, inforCharacterNow.show);
		}

		if (!onlyShow)
		{
			// Records the collider as the unmounted baseline and pushes it into the nav components
			// through ChangeBoxCollider.
			BoxCollider bcGoc = this.transform.GetComponent<BoxCollider>();
			if (bcGoc != null)
			{
				pointColliderGoc = bcGoc.center;
				sizeColliderGoc = bcGoc.size;
				ChangeBoxCollider(pointColliderGoc, sizeColliderGoc);
			}
		}

		transform.localScale = scaleStart;

		// Non-authority peers return here, so the horse at start, the regen timer and the stall
		// check are set up only on the authority.
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient)
				return;
			Invoke("CheckGameStartPhoton", 1f);
			InvokeRepeating("RegenPoint", Modules.timeRegen, Modules.timeRegen);
		}
		else
		{
			if (!Network.isServer)
				return;
			Invoke("CheckGameStartUnity", 1f);
			InvokeRepeating("RegenPoint", Modules.timeRegen, Modules.timeRegen);
		}

		// Delayed by a short moment rather than called directly, so mounting happens after Start
		// has finished.
		if (useHorseStart)
			Invoke("CuoiNgua", 0.1f);
		InvokeRepeating("CheckNotMove", 0, 5);
	}

	/// <summary>
	/// Polls once per second until the map reports that the game has started. It then spawns a
	/// networked helper under this unit and tells the other peers its view ID, so they can attach
	/// the helper to their copy of the unit by name.
	/// </summary>
	void CheckGameStartPhoton()
	{
		if (Camera.main.GetComponent<PageMapDota>().gameStart)
		{
			//Instantiate photon hero
			GameObject photonHero = PhotonNetwork.Instantiate(Modules.photonHeroSysn.name, Vector3.zero, Quaternion.identity, 0);
			photonHero.transform.SetParent(this.transform, false);
			photonHero.GetComponent<UpdateStatePhoton>().chaCon = this;
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendSysnCharactersP", PhotonTargets.Others, this.transform.name, photonHero.GetComponent<PhotonView>().viewID, null);
		}
		else
			Invoke("CheckGameStartPhoton", 1f);
	}

	/// <summary>
	/// Unity Network counterpart of CheckGameStartPhoton; it polls the same way and sends the new
	/// helper's NetworkViewID.
	/// </summary>
	void CheckGameStartUnity()
	{
		if (Camera.main.GetComponent<PageMapDota>().gameStart)
		{
			//Instantiate unity hero
			GameObject unityHero = Network.Instantiate(Modules.unityHeroSysn, Vector3.zero, Quaternion.identity, 0) as GameObject;
			unityHero.transform.SetParent(this.transform, false);
			unityHero.GetComponent<UpdateStateUnity>().chaCon = this;
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendSysnCharacters", RPCMode.Others, this.transform.name, 0, unityHero.GetComponent<NetworkView>().viewID);
		}
		else
			Invoke("CheckGameStartUnity", 1f);
	}

	/// <summary>
	/// Runs every Modules.timeRegen seconds on the authority. Each tick adds a flat part (x) plus a
	/// percentage (y) of the maximum, then clamps to the maximum. Example: x = 2, y = 1 and a
	/// maximum of 500 add 2 + 1·500/100 = 7 health.
	/// </summary>
	void RegenPoint()
	{
		float hpMax = Modules.HandleNumPer(inforCharacterUse.buffHealth);
		inforCharacterNow.health += (inforCharacterUse.buffRegenHealth.x + inforCharacterUse.buffRegenHealth.y * hpMax / 100);
		if (inforCharacterNow.health > hpMax)
			inforCharacterNow.health = hpMax;
		float mnMax = Modules.HandleNumPer(inforCharacterUse.buffMana);
		inforCharacterNow.mana += (inforCharacterUse.buffRegenMana.x + inforCharacterUse.buffRegenMana.y * mnMax / 100);
		if (inforCharacterNow.mana > mnMax)
			inforCharacterNow.mana = mnMax;
	}

	/// <summary>
	/// Runs every 5 seconds. A unit that claims to be running, is not stunned, and has moved less
	/// than 0.1 since the last check is treated as stuck and set idle. The first check compares
	/// against the origin.
	/// </summary>
	void CheckNotMove()
	{
		if (IsRun() && !IsTun() && Vector3.Distance(oldPointMove, transform.position) < 0.1f)
			SetIdleNow();
		oldPointMove = transform.position;
	}

	/// <summary>
	/// Reapplies run and attack speed from the current stats, then either refills or clamps health
	/// and mana. It refills only when newInforNow and resetInfoStart are both true; otherwise
	/// values above the new maximum are cut down, for example after losing an item.
	/// </summary>
	public void UpdateAllEffect(bool newInforNow)
	{
		if (!houseType)
			UpdateSpeedRun(inforCharacterUse.buffRunSpeed);
		UpdateSpeedAttack(inforCharacterUse.buffAttackSpeed);
		if (newInforNow && resetInfoStart)
		{
			inforCharacterNow.health = Modules.HandleNumPer(new Vector2(inforCharacterUse.buffHealth.x, inforCharacterUse.buffHealth.y));
			inforCharacterNow.mana = Modules.HandleNumPer(new Vector2(inforCharacterUse.buffMana.x, inforCharacterUse.buffMana.y));
		}
		else
		{
			float hpMax = Modules.HandleNumPer(new Vector2(inforCharacterUse.buffHealth.x, inforCharacterUse.buffHealth.y));
			float mnMax = Modules.HandleNumPer(new Vector2(inforCharacterUse.buffMana.x, inforCharacterUse.buffMana.y));
			if (inforCharacterNow.health > hpMax)
				inforCharacterNow.health = hpMax;
			if (inforCharacterNow.mana > mnMax)
				inforCharacterNow.mana = mnMax;
		}

		//Point shoot
		if (attackPointShoot == Vector3.zero)
		{
			BoxCollider box = this.transform.GetComponent<BoxCollider>();
			if (box != null)
			{
				attackPointShoot.x = 0;
				attackPointShoot.y = box.size.y * 2f / 3f;
				attackPointShoot.z = box.size.z / 2;
			}
		}
		// The shoot point object is created once and reused; later calls only move it to the
		// current attackPointShoot.
		if (attackObjectShoot == null)
		{
			attackObjectShoot = new GameObject();
			attackObjectShoot.name = "PointShoot";
			attackObjectShoot.transform.parent = this.transform;
		}
		attackObjectShoot.transform.localPosition = attackPointShoot;
	}

	/// <summary>
	/// Instantiates the body prefab as a child, matching the unit's rotation and multiplying scales
	/// per component. Its stats are added, a fake shadow child is picked up once, and the idle
	/// animation starts. RevertHorse runs first, before the body field is replaced.
	/// </summary>
	void CreateBody(GameObject newBody)
	{
		RevertHorse();

		//Instantiate body
		body = Instantiate(newBody, transform.position, Quaternion.identity) as GameObject;
		body.transform.rotation = transform.rotation;
		body.transform.localScale = Modules.MultiplyVector3(body.transform.localScale, transform.localScale);
		body.transform.parent = this.transform;

		BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
		if (bodyQuip != null && resetInfoStart)
			inforCharacterUse.Add(bodyQuip.bodySetup, true);

		if (fakeShadow == null)
		{
			Transform fsTransform = body.transform.Find("PreFakeShadowNew");
			if (fsTransform != null)
				fakeShadow = fsTransform.gameObject;
		}
		UpdateFakeShadow();
		SetAniIdle();
	}

	/// <summary>
	/// Order matters: items and the weapon look up bones on the body that CreateBody just made, and
	/// UpdateAllEffect must run last so it sees every stat that was added.
	/// </summary>
	public void UpdateBody(GameObject newBody)
	{
		CreateBody(newBody);
		CreateItems(items);
		CreateWeapon(weapon);
		UpdateAllEffect(true);
	}

	/// <summary>
	/// Rebuilds the items list from scratch with only the prefabs that were actually mounted. For
	/// each item it uses the first setup entry whose nameUse matches the body's groupBody. If that
	/// entry's bone is missing, the loop still stops, so the item is left out.
	/// </summary>
	void CreateItems(List<GameObject> newItems)
	{
		items = new List<GameObject>();
		if (body != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				foreach (GameObject itemN in newItems)
				{
					if (itemN == null)
						continue;

					bool checkSuccess = false;
					ItemEquip itemQuip = itemN.GetComponent<ItemEquip>();
					if (itemQuip != null)
					{
						for (int i = 0; i < itemQuip.itemSetup.Count; i++)
						{
							if (itemQuip.itemSetup[i].nameUse == bodyQuip.groupBody)
							{
								GameObject findBone = Modules.GetChildGameObject(body, itemQuip.itemSetup[i].nameBon);
								if (findBone != null)
								{
									checkSuccess = true;
									GameObject itemCreate = Instantiate(itemN, findBone.transform.position, Quaternion.identity) as GameObject;
									itemCreate.transform.parent = findBone.transform;
									itemCreate.transform.localPosition = itemQuip.itemSetup[i].pointMe;
									Vector3 rotItem = itemQuip.itemSetup[i].rotateMe;
									itemCreate.transform.localRotation = Quaternion.Euler(rotItem.x, rotItem.y, rotItem.z);
									itemCreate.transform.localScale = Modules.MultiplyVector3(itemCreate.transform.localScale, itemQuip.itemSetup[i].scaleMe);

									if (resetInfoStart)
										inforCharacterUse.Add(itemQuip.itemSetup[i], true);
								}
								// Stops at the first setup entry matching this body group, whether
								// or not its bone was found.
								break;
							}
						}
					}

					if (checkSuccess)
						items.Add(itemN);
				}
			}
		}
	}

	/// <summary>
	/// Same matching as CreateItems, but a successful mount also copies the whole attack profile
	/// from the setup entry and sets attackRangeCopy as the new base range. The weapon field
	/// changes only on success; otherwise the current attack values stay.
	/// </summary>
	void CreateWeapon(GameObject newWeapon)
	{
		if (body != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				if (newWeapon != null)
				{
					WeaponEquip weaponQuip = newWeapon.GetComponent<WeaponEquip>();
					if (weaponQuip != null)
					{
						for (int i = 0; i < weaponQuip.weaponSetup.Count; i++)
						{
							if (weaponQuip.weaponSetup[i].nameUse == bodyQuip.groupBody)
							{
								GameObject findBone = Modules.GetChildGameObject(body, weaponQuip.weaponSetup[i].nameBon);
								if (findBone != null)
								{
									weapon = newWeapon;
									GameObject weaponCreate = Instantiate(newWeapon, findBone.transform.position, Quaternion.identity) as GameObject;
									weaponCreate.transform.parent = findBone.transform;
									weaponCreate.transform.localPosition = weaponQuip.weaponSetup[i].pointMe;
									Vector3 rotWeapon = weaponQuip.weaponSetup[i].rotateMe;
									weaponCreate.transform.localRotation = Quaternion.Euler(rotWeapon.x, rotWeapon.y, rotWeapon.z);
									weaponCreate.transform.localScale = Modules.MultiplyVector3(weaponCreate.transform.localScale, weaponQuip.weaponSetup[i].scaleMe);

									attackBullet = weaponQuip.weaponSetup[i].attackBullet;
									attackTypeAni = weaponQuip.weaponSetup[i].attackTypeAni;
									attackPointShoot = weaponQuip.weaponSetup[i].attackPointShoot;
									attackRange = attackRangeCopy = weaponQuip.weaponSetup[i].attackRange;
									attackPercentAni = weaponQuip.weaponSetup[i].attackPercentAni;
									attackCollider = weaponQuip.weaponSetup[i].attackCollider;
									attackCooldown = weaponQuip.weaponSetup[i].attackCooldown;
									autoPursuit = weaponQuip.weaponSetup[i].autoPursuit;

									if (resetInfoStart)
										inforCharacterUse.Add(weaponQuip.weaponSetup[i], true);
								}
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Buys or picks up newItems for indexPlayer. A non-authority peer forwards the request to the
	/// authority under its own player index and stops. The authority checks the player's gold, the
	/// per-id limit maxUse, and, for paid purchases only, that every id in listIdDown is already
	/// owned. On success it applies stats, destroys the picked-up world object, removes the
	/// component items that were used up, and broadcasts the new state.
	/// </summary>
	public void AddItemsGame(GameObject newItems, GameObject itemDestroy, float costItem, int indexPlayer, bool newInfoItem = false)
	{
		//Close Boards
		BoardInforSetting[] bInfor = Camera.main.GetComponents<BoardInforSetting>();
		foreach (BoardInforSetting bis in bInfor)
		{
			if (bis.typeBoard == "inforShop" && bis.characterInput != null && bis.characterInput.name == this.gameObject.name)
				bis.RemoveItemSelect();
		}

		// The literal "NULL" stands in for a missing object in the RPC arguments.
		string newItemsID = "NULL";
		if (newItems != null)
			newItemsID = newItems.GetComponent<EquipInGame>().id;
		string itemDestroyName = "NULL";
		if (itemDestroy != null)
			itemDestroyName = itemDestroy.name;

		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedAddItemGameP", PhotonTargets.MasterClient, this.transform.name, newItemsID, itemDestroyName, Modules.indexMyPlayer, costItem);
			if (!PhotonNetwork.isMasterClient)
				return;
		}
		else
		{
			if (Network.isClient && Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedAddItemGame", RPCMode.Server, this.transform.name, newItemsID, itemDestroyName, Modules.indexMyPlayer, costItem);
			if (!Network.isServer)
				return;
		}


		if (Modules.moneyPlay[indexPlayer] >= costItem)
		{
			EquipInGame objectQuip = newItems.GetComponent<EquipInGame>();
			//Check max buy item
			bool checkMaxItem = true;
			// Counts items with the same id already owned; reaching maxUse refuses another copy.
			int countItemSame = 0;
			for (int i = 0; i < itemsGame.Count; i++)
			{
				if (itemsGame[i].GetComponent<EquipInGame>().id == objectQuip.id)
					countItemSame++;
			}
			if (countItemSame >= objectQuip.maxUse)
				checkMaxItem = false;
			//Check list id down
			bool checkDown = true;
			List<string> getListIDDown = null;
			// A cost of zero, as in item pickups, skips the component requirement entirely.
			if (costItem > 0)
			{
				getListIDDown = objectQuip.listIdDown;
				if (getListIDDown != null && getListIDDown.Count > 0)
				{
					List<string> hasListID = new List<string>();
					for (int i = 0; i < itemsGame.Count; i++)
						hasListID.Add(itemsGame[i].GetComponent<EquipInGame>().id);
					if (hasListID == null || hasListID.Count == 0)
						checkDown = false;
					else
					{
						for (int i = 0; i < getListIDDown.Count; i++)
						{
							if (!hasListID.Contains(getListIDDown[i]))
							{
								checkDown = false;
								break;
							}
						}
					}
				}
			}

			if (checkDown && checkMaxItem)
			{
				// Houses take the item and the gold but gain no stats from it.
				Modules.moneyPlay[indexPlayer] -= costItem;

				if (!houseType)
				{
					inforCharacterUse.Add(objectQuip.itemSetup, true);
					UpdateAllEffect(newInfoItem);
				}

				if (itemDestroy != null)
					Destroy(itemDestroy);
				itemsGame.Add(newItems);

				// Removes one owned item for each listed id, always the first match. These
				// removals go through RemoveItemsGame with indexPlayer -1, so they give no refund
				// and each sends its own removal RPC.
				if (getListIDDown != null && getListIDDown.Count > 0)
				{
					for (int i = 0; i < getListIDDown.Count; i++)
					{
						for (int j = 0; j < itemsGame.Count; j++)
						{
							if (getListIDDown[i] == itemsGame[j].GetComponent<EquipInGame>().id)
							{
								RemoveItemsGame(j, false, 0, -1);
								break;
							}
						}
					}
				}

				bInfor = Camera.main.GetComponents<BoardInforSetting>();
				foreach (BoardInforSetting bis in bInfor)
				{
					if (bis.typeBoard == "inforCharacter" && bis.characterInput != null && bis.characterInput.name == this.gameObject.name)
						bis.UpdateItemInShop();
				}

				if (Modules.onlineMode)
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendAddItemGameP", PhotonTargets.Others, this.transform.name, newItemsID, itemDestroyName, GetCodeSynInfor());
				}
				else
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendAddItemGame", RPCMode.Others, this.transform.name, newItemsID, itemDestroyName, GetCodeSynInfor());
				}
			}
			else if (Modules.indexMyPlayer == indexPlayer)
			{
				bInfor = Camera.main.GetComponents<BoardInforSetting>();
				foreach (BoardInforSetting bis in bInfor)
				{
					if (bis.typeBoard == "inforShop")
						bis.SetContentInfor(AllTextLanguage.boardNotEnoughItem, true);
				}
			}
			else
			{
				if (Modules.onlineMode)
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendNoEnoughConditionP", PhotonTargets.Others, indexPlayer, 2);
				}
				else
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendNoEnoughCondition", RPCMode.AllBuffered, indexPlayer, 2);
				}
			}
		}
		else if (Modules.indexMyPlayer == indexPlayer)
		{
			bInfor = Camera.main.GetComponents<BoardInforSetting>();
			foreach (BoardInforSetting bis in bInfor)
			{
				if (bis.typeBoard == "inforShop")
					bis.SetContentInfor(AllTextLanguage.boardNotEnoughGold, true);
			}
		}
		else
		{
			if (Modules.onlineMode)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendNoEnoughConditionP", PhotonTargets.Others, indexPlayer, 1);
			}
			else
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendNoEnoughCondition", RPCMode.AllBuffered, indexPlayer, 1);
			}
		}
	}

	/// <summary>
	/// Sells or drops the item at index. A non-authority peer forwards the request and stops. The
	/// authority refunds half the cost when indexPlayer is not negative, removes the item's stats,
	/// and can spawn a world copy. Only the index is sent to other peers, so their itemsGame lists
	/// must match this one.
	/// </summary>
	public void RemoveItemsGame(int index, bool dropItem, float costItem, int indexPlayer, bool newInfoItem = false)
	{
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedRemoveItemGameP", PhotonTargets.MasterClient, this.transform.name, index, dropItem, Modules.indexMyPlayer, costItem);
			if (!PhotonNetwork.isMasterClient)
				return;
		}
		else
		{
			if (Network.isClient && Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedRemoveItemGame", RPCMode.Server, this.transform.name, index, dropItem, Modules.indexMyPlayer, costItem);
			if (!Network.isServer)
				return;
		}


		// Mathf.RoundToInt rounds halves to even, so a cost of 150 refunds 75, 75 refunds 38 and
		// 45 refunds 22.
		if (indexPlayer >= 0)
			Modules.moneyPlay[indexPlayer] += Mathf.RoundToInt(costItem / 2);

		if (!houseType)
		{
			EquipInGame objectQuip = itemsGame[index].GetComponent<EquipInGame>();
			inforCharacterUse.Add(objectQuip.itemSetup, false);
			UpdateAllEffect(newInfoItem);
		}

		string itemDropName = "NULL";
		// The dropped copy gets a name built from its instance id, so other peers can create
		// theirs under the same name and later pickups can refer to it.
		if (dropItem)
		{
			GameObject itemDrop = Instantiate(itemsGame[index], this.transform.position, this.transform.rotation) as GameObject;
			itemDropName = "ItemDrop" + itemDrop.GetInstanceID();
			itemDrop.name = itemDropName;
			itemDrop.transform.parent = Modules.itemDropContain;
		}
		itemsGame.RemoveAt(index);

		if (Modules.onlineMode)
		{
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRemoveItemGameP", PhotonTargets.Others, this.transform.name, index, dropItem, itemDropName, this.transform.position, this.transform.rotation, GetCodeSynInfor());
		}
		else
		{
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRemoveItemGame", RPCMode.Others, this.transform.name, index, dropItem, itemDropName, this.transform.position, this.transform.rotation, GetCodeSynInfor());
		}
	}

	/// <summary>
	/// The death countdown and the title bar run on every peer; once the unit is dead, nothing else
	/// runs. Death checks, cooldowns, attack swings and movement then run only on the authority, in
	/// that order.
	/// </summary>
	void FixedUpdate()
	{
		RunAniDeath();

		if (bDeath)
			return;

		ShowHideTileInfor();

		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient)
				return;
		}
		else
		{
			if (!Network.isServer)
				return;
		}

		CheckIsDeath();

		// When the game ends, the unit is stopped once and all later simulation is skipped.
		if (Modules.gameOver && !overGameStop)
		{
			overGameStop = true;
			SetIdleNow();
		}

		if (overGameStop)
			return;

		RunCooldownAttack();

		RunAniAttack();

		WhileMoveControl();
	}

	/// <summary>
	/// Halts the agent, drops the target and the memory of who attacked it, then plays idle.
	/// </summary>
	public void SetIdleNow()
	{
		if (navAgent != null && navAgent.isOnNavMesh)
		{
			navAgent.velocity = Vector3.zero;
			navAgent.Stop();
		}
		CancelTarget();
		objectAttackMe = null;
		SetIdle();
	}

	/// <summary>
	/// Called every fixed step: the title bar is shown only for a living, visible unit in title
	/// range while the health and mana option is on.
	/// </summary>
	void ShowHideTileInfor()
	{
		TitleCharacter bfh = this.transform.GetComponent<TitleCharacter>();
		if (bfh != null)
		{
			if (!bDeath && bfh.CheckRangeTile() && this.gameObject.layer != layerHide && Modules.showHealthMana)
				bfh.CreateTitle();
			else
				bfh.RemoveTitle();
		}
	}

	/// <summary>
	/// Returns true only when this call starts a death. A hero that is not a SkillClone and owns an
	/// item with idSkill 1 uses up the first such item instead and comes back at full health and
	/// mana. onlyShow units never die.
	/// </summary>
	public bool CheckIsDeath()
	{
		bool checkDeath = false;
		if (onlyShow)
			return checkDeath;

		if (inforCharacterNow.health <= 0)
		{
			bool checkRebornHero = true;
			if (inforCharacterNow.isHero && this.transform.GetComponent<SkillClone>() == null)
			{
				for (int i = 0; i < itemsGame.Count; i++)
				{
					if (itemsGame[i].GetComponent<EquipInGame>().idSkill == 1)
					{
						RemoveItemsGame(i, false, 0, -1);
						checkRebornHero = false;
						inforCharacterNow.health = Modules.HandleNumPer(inforCharacterUse.buffHealth);
						inforCharacterNow.mana = Modules.HandleNumPer(inforCharacterUse.buffMana);
						break;
					}
				}
			}
			if (checkRebornHero)
			{
				checkDeath = true;
				ObjectDeath();
			}
		}

		return checkDeath;
	}

	/// <summary>
	/// Inverse of the agent speed set in UpdateSpeedRun; it needs a NavMeshAgent, so it is only
	/// valid on the authority for units that are not houses.
	/// </summary>
	public float ConvertSpeedFromNAV()
	{
		return navAgent.speed / navConvertSpeed;
	}

	/// <summary>
	/// Entry point for move orders. Height is flattened, and repeating the current destination
	/// while already moving is ignored. A player order clears objectAttackMe, while an AI order
	/// keeps it. itemD and itemP set up the pickup check in WhileMoveControl.
	/// </summary>
	public void MoveObject(Vector3 hitPoint, bool aiComman, GameObject itemD = null, GameObject itemP = null)
	{
		if (Modules.gameOver || bDeath || houseType)
			return;

		hitPoint.y = 0;

		if (canMove && hitPoint == pointDestination)
		    return;

		aiCommanMove = aiComman;
		if (!aiComman)
			objectAttackMe = null;

		itemDrop = itemD;
		itemPickUp = itemP;

		pointDestination = hitPoint;

		CancelTarget();
		GoToThePoint(hitPoint);
	}

	/// <summary>
	/// SetRun sets canMove, which WhileMoveControl and CheckNotMove read. Any swing in progress is
	/// abandoned.
	/// </summary>
	void GoToThePoint(Vector3 pointGoTo)
	{
		pointGoTo.y = 0;
		SetRun();
		bRunAniAttack = false;
		if (navAgent != null && navAgent.isOnNavMesh)
		{
			navAgent.Resume();
			navAgent.destination = pointGoTo;
		}
	}

	/// <summary>
	/// Per-step movement on the authority. While chasing, it retries SummonAttack every
	/// timeRelaxCheck steps. Otherwise it stops only on exact arrival, with distance zero; a unit
	/// that halts short of the point is caught by CheckNotMove.
	/// </summary>
	void WhileMoveControl()
	{
		if (runTimeRelax > 0)
			runTimeRelax--;
		if (canMove)
		{
			if (bDuoiTheo)
			{
				if (runTimeRelax == 0)
				{
					runTimeRelax = timeRelaxCheck;
					SummonAttack();
				}
			}
			else
			{
				if (navAgent != null && navAgent.isOnNavMesh && Vector3.Distance(transform.position, navAgent.destination) <= 0)
				{
					navAgent.velocity = Vector3.zero;
					navAgent.Stop();
					SetIdle();
				}
			}
		}

		// Picks up the item marked by MoveObject once the unit is within Modules.rangePutItem of
		// it on the ground plane, but only while fewer than 6 items are owned. The cost is zero,
		// so no gold or component check applies.
		if (itemDrop != null && itemPickUp != null && itemsGame.Count < 6)
		{
			if (Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(itemDrop.transform.position.x, 0, itemDrop.transform.position.z)) <= Modules.rangePutItem)
				AddItemsGame(itemPickUp, itemDrop, 0, Modules.indexMyPlayer);
		}
	}

	/// <summary>
	/// While teleportSkill is set, smoothing is suspended. Taking the current transform as the
	/// target means that resuming does not pull the unit back to where it was.
	/// </summary>
	public void SetTeleportSkill(bool value)
	{
		teleportSkill = value;
		realPoint = this.transform.position;
		realRotate = this.transform.rotation;
	}

	/// <summary>
	/// Called with transforms received from the authority; the first call switches on smoothing.
	/// </summary>
	public void SetValueMove(Vector3 newPoint, Quaternion newRotate)
	{
		realPoint = newPoint;
		realRotate = newRotate;
		usingSmooth = true;
	}

	/// <summary>
	/// Only non-authority peers smooth; the authority moves the unit itself.
	/// </summary>
	void Update()
	{
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isNonMasterClientInRoom || !usingSmooth || teleportSkill)
				return;
			UpdateTransform();
		}
		else
		{
			if (!Network.isClient || !usingSmooth || teleportSkill)
				return;
			UpdateTransform();
		}
	}

	/// <summary>
	/// Each frame moves a fixed fraction, Modules.timeSmooth, of the remaining gap, so the unit
	/// eases toward the target and does not snap.
	/// </summary>
	void UpdateTransform()
	{
		if (houseType)
			return;
		if (transform.position != realPoint)
			transform.position = Vector3.Lerp(transform.position, realPoint, Modules.timeSmooth);
		if (transform.rotation != realRotate)
			transform.rotation = Quaternion.Lerp(transform.rotation, realRotate, Modules.timeSmooth);
	}

	/// <summary>
	/// Applies animation state sent by the authority. Animations arrive as ids mapped through
	/// Modules.GetNameAnimation, and speeds as integers divided by 10000, so 12500 means 1.25.
	/// Clips are restarted only when a name or speed changed, which stops repeated messages from
	/// replaying the same clip from the start.
	/// </summary>
	public void SetCodeSynAni(int idAniHero, int idAniHorse, int speedHero, int speedHorse)
	{
		string nameAni1 = string.Empty;
		string nameAni2 = string.Empty;
		float spdAni1 = 1;
		float spdAni2 = 1;
		nameAni1 = Modules.GetNameAnimation(idAniHero);
		nameAni2 = Modules.GetNameAnimation(idAniHorse);
		spdAni1 = speedHero / 10000f;
		spdAni2 = speedHorse / 10000f;

		bool checkDifferent = false;
		if (nameAniBodyCurrent != nameAni1)
		{
			checkDifferent = true;
			nameAniBodyCurrent = nameAni1;
		}
		if (nameAniHorseCurrent != nameAni2)
		{
			checkDifferent = true;
			nameAniHorseCurrent = nameAni2;
		}
		if (speedAniBody != spdAni1)
		{
			checkDifferent = true;
			speedAniBody = spdAni1;
		}
		if (speedAniHorse != spdAni2)
		{
			checkDifferent = true;
			speedAniHorse = spdAni2;
		}
		if (!checkDifferent)
			return;

		if (body != null && body.GetComponent<Animation>() != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				body.GetComponent<Animation>()[nameAniBodyCurrent].speed = speedAniBody;
				body.GetComponent<Animation>().Play(nameAniBodyCurrent);
			}
		}
		if (horseUse != null)
		{
			if (aniHorse == null)
				aniHorse = horseUse.GetComponent<Animation>();
			aniHorse[nameAniHorseCurrent].speed = speedAniHorse;
			aniHorse.Play(nameAniHorseCurrent);
		}
	}

	/// <summary>
	/// Encodes the current body and horse animations as ids and speeds times 10000, the format
	/// SetCodeSynAni reads.
	/// </summary>
	public int[] GetCodeSynAni()
	{
		int[] arrayCode = { Modules.GetIDAnimation(nameAniBodyCurrent), Modules.GetIDAnimation(nameAniHorseCurrent), Mathf.RoundToInt(speedAniBody * 10000), Mathf.RoundToInt(speedAniHorse * 10000) };
		return arrayCode;
	}

	/// <summary>
	/// canMove is the only idle or run state; IsIdle and IsRun both read it. When mounted, the
	/// rider plays its on-horse idle and the horse plays its own idle clip.
	/// </summary>
	void SetIdle()
	{
		if (horseUse == null)
			SetAniIdle();
		else
		{
			SetAniIdleOnHorse();
			nameAniHorseCurrent = animalHor.aniHorseIdle.name;
			speedAniHorse = aniHorse[nameAniHorseCurrent].speed;
			aniHorse.Play(nameAniHorseCurrent);
		}
		canMove = false;
	}

	/// <summary>
	/// Mounted units keep the rider on the idle-on-horse clip while only the horse plays its run
	/// clip.
	/// </summary>
	void SetRun()
	{
		if (horseUse == null)
			SetAniRun();
		else
		{
			SetAniIdleOnHorse();
			nameAniHorseCurrent = animalHor.aniHorseRun.name;
			speedAniHorse = aniHorse[nameAniHorseCurrent].speed;
			aniHorse.Play(nameAniHorseCurrent);
		}
		canMove = true;
	}

	/// <summary>
	/// Starts a skill cast: invisibility ends, the unit stops and drops its target, and the skill
	/// clip plays at speed 1. SetSkillDone is scheduled for when the clip ends.
	/// </summary>
	public void SetSkill()
	{
		if (bDeath || houseType)
			return;

		//Remove invisible
		if (this.transform.GetComponent<SkillInvisible>() != null)
			Destroy(this.transform.GetComponent<SkillInvisible>());

		if (navAgent != null && navAgent.isOnNavMesh)
		{
			navAgent.velocity = Vector3.zero;
			navAgent.Stop();
		}
		CancelTarget();
		objectAttackMe = null;
		bRunAniAttack = false;
		canMove = false;
		float timeAnimation = 0;
		if (horseUse == null)
			timeAnimation = SetAniSkill(1);
		else
		{
			timeAnimation = SetAniSkillOnHorse(1);
			nameAniHorseCurrent = animalHor.aniHorseIdle.name;
			speedAniHorse = aniHorse[nameAniHorseCurrent].speed;
			aniHorse.Play(nameAniHorseCurrent);
		}
		Invoke("SetSkillDone", timeAnimation);
	}

	/// <summary>
	/// Clears the chase state and destroys the aim marker. The target object itself is only
	/// forgotten, not touched.
	/// </summary>
	public void CancelTarget()
	{
		bDuoiTheo = false;
		dtTruyKich = null;
		if (dtDiemNgam != null)
			Destroy(dtDiemNgam);
	}

	/// <summary>
	/// Returns to idle after a skill unless a move or attack started during the cast.
	/// </summary>
	void SetSkillDone()
	{
		if (!IsRun() && !IsAttack())
			SetIdle();
	}

	/// <summary>
	/// The clip's current speed is stored so it can be synced as is; UpdateSpeedRun and
	/// UpdateSpeedAttack set those speeds ahead of time.
	/// </summary>
	void SetAniIdle()
	{
		if (bDeath || body == null)
			return;

		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				nameAniBodyCurrent = bodyQuip.aniIdle.name;
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				body_animation.Play(nameAniBodyCurrent);
			}
		}
	}

	void SetAniRun()
	{
		if (bDeath || body == null)
			return;

		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				nameAniBodyCurrent = bodyQuip.aniRun.name;
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				body_animation.Play(nameAniBodyCurrent);
			}
		}
	}

	void SetAniIdleOnHorse()
	{
		if (bDeath || body == null)
			return;

		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				nameAniBodyCurrent = bodyQuip.aniIdleOnHorse.name;
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				body_animation.Play(nameAniBodyCurrent);
			}
		}
	}

	/// <summary>
	/// The speed is forced before playing. The returned clip length equals the play time only
	/// because callers pass 1.
	/// </summary>
	float SetAniSkill(float speed)
	{
		float timeAnimation = 0;
		if (bDeath || body == null)
			return timeAnimation;

		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				nameAniBodyCurrent = bodyQuip.aniSkill.name;
				body_animation[nameAniBodyCurrent].speed = speed;
				body_animation.Play(nameAniBodyCurrent);
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				timeAnimation = body_animation[nameAniBodyCurrent].length;
			}
		}
		return timeAnimation;
	}

	float SetAniSkillOnHorse(float speed)
	{
		float timeAnimation = 0;
		if (bDeath || body == null)
			return timeAnimation;

		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				nameAniBodyCurrent = bodyQuip.aniSkillOnHorse.name;
				body_animation[nameAniBodyCurrent].speed = speed;
				body_animation.Play(nameAniBodyCurrent);
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				timeAnimation = body_animation[nameAniBodyCurrent].length;
			}
		}
		return timeAnimation;
	}

	/// <summary>
	/// attackTypeAni picks the clip: 1 throw, 2 short sword, 3 long sword, 4 short gun, 5 long gun,
	/// and any other value bow. The returned length is the unscaled clip length; SummonAttack
	/// divides it by the attack speed ratio.
	/// </summary>
	float SetAniAttack()
	{
		float timeAnimation = 0;
		if (bDeath || body == null)
			return timeAnimation;

		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				if (attackTypeAni == 1)
				{
					nameAniBodyCurrent = bodyQuip.aniThrow.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 2)
				{
					nameAniBodyCurrent = bodyQuip.aniShortSwordHit.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 3)
				{
					nameAniBodyCurrent = bodyQuip.aniLongSwordHit.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 4)
				{
					nameAniBodyCurrent = bodyQuip.aniShortGunHit.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 5)
				{
					nameAniBodyCurrent = bodyQuip.aniLongGunHit.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else
				{
					nameAniBodyCurrent = bodyQuip.aniBowHit.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				timeAnimation = body_animation[nameAniBodyCurrent].length;
			}
		}
		return timeAnimation;
	}

	float SetAniAttackOnHorse()
	{
		float timeAnimation = 0;
		if (bDeath || body == null)
			return timeAnimation;
		
		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				if (attackTypeAni == 1)
				{
					nameAniBodyCurrent = bodyQuip.aniThrowOnHorse.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 2)
				{
					nameAniBodyCurrent = bodyQuip.aniShortSwordHitOnHorse.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 3)
				{
					nameAniBodyCurrent = bodyQuip.aniLongSwordHitOnHorse.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 4)
				{
					nameAniBodyCurrent = bodyQuip.aniShortGunHitOnHorse.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (attackTypeAni == 5)
				{
					nameAniBodyCurrent = bodyQuip.aniLongGunHitOnHorse.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				else
				{
					nameAniBodyCurrent = bodyQuip.aniBowHitOnHorse.name;
					body_animation.Play(nameAniBodyCurrent);
				}
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				timeAnimation = body_animation[nameAniBodyCurrent].length;
			}
		}
		return timeAnimation;
	}

	/// <summary>
	/// Unlike the other clip setters, this one does not check bDeath, because it is called after
	/// HandleDieBasic has set it. Random.Range with integers excludes 4, so one of three death
	/// clips is chosen evenly. ClampForever holds the final pose until the object is destroyed.
	/// </summary>
	float SetAniDie()
	{
		float timeAnimation = 0;
		if (body == null)
			return timeAnimation;

		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				int ranDie = UnityEngine.Random.Range(1, 4);
				if (ranDie == 1)
				{
					nameAniBodyCurrent = bodyQuip.aniDieFront.name;
					body_animation[nameAniBodyCurrent].wrapMode = WrapMode.ClampForever;
					body_animation.Play(nameAniBodyCurrent);
				}
				else if (ranDie == 2)
				{
					nameAniBodyCurrent = bodyQuip.aniDieDown.name;
					body_animation[nameAniBodyCurrent].wrapMode = WrapMode.ClampForever;
					body_animation.Play(nameAniBodyCurrent);
				}
				else
				{
					nameAniBodyCurrent = bodyQuip.aniDieBack.name;
					body_animation[nameAniBodyCurrent].wrapMode = WrapMode.ClampForever;
					body_animation.Play(nameAniBodyCurrent);
				}
				speedAniBody = body_animation[nameAniBodyCurrent].speed;
				timeAnimation = body_animation[nameAniBodyCurrent].length;
			}
		}
		return timeAnimation;
	}

	/// <summary>
	/// Stores the new run speed, caps it at Modules.maxSpeedRun, and sets the agent speed and run
	/// clip speeds to match. Example: 0.09 with speedMin 0.06 gives an agent speed of 45 × 0.09 =
	/// 4.05 and a clip speed of 1.5.
	/// </summary>
	public void UpdateSpeedRun(Vector2 newSpeed)
	{
		inforCharacterUse.buffRunSpeed = newSpeed;
		float spdRun = Modules.HandleNumPer(inforCharacterUse.buffRunSpeed);
		if (spdRun > Modules.maxSpeedRun)
			spdRun = Modules.maxSpeedRun;
		if (navAgent != null)
			navAgent.speed = navConvertSpeed * spdRun;
		float tiLeSpeed = spdRun / speedMin;
		if (body != null && body.GetComponent<Animation>() != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
				body.GetComponent<Animation>()[bodyQuip.aniRun.name].speed = tiLeSpeed;
		}
		if (horseUse != null)
		{
			aniHorse = horseUse.GetComponent<Animation>();
			animalHor = horseUse.GetComponent<HorseEquip>();
			if (aniHorse != null && animalHor != null)
				aniHorse[animalHor.aniHorseRun.name].speed = tiLeSpeed;
		}
		speedAniBody = tiLeSpeed;
		speedAniHorse = tiLeSpeed;
	}

	/// <summary>
	/// The old ratio is computed before newSpeed is stored so that a swing in progress can be
	/// rescaled. Non-positive ratios are raised to limitMinSpeedAtk, which IsTun then reports as
	/// stunned.
	/// </summary>
	public void UpdateSpeedAttack(Vector2 newSpeed)
	{
		float spdAttackCurrent = Modules.HandleNumPer(inforCharacterUse.buffAttackSpeed) / speedMin;
		if (spdAttackCurrent <= 0)
			spdAttackCurrent = limitMinSpeedAtk;

		inforCharacterUse.buffAttackSpeed = newSpeed;
		float spdAttack = Modules.HandleNumPer(inforCharacterUse.buffAttackSpeed) / speedMin;
		if (spdAttack <= 0)
			spdAttack = limitMinSpeedAtk;
		if (body != null && body.GetComponent<Animation>() != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				body.GetComponent<Animation>()[bodyQuip.aniThrow.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniThrowOnHorse.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniShortSwordHit.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniShortSwordHitOnHorse.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniLongSwordHit.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniLongSwordHitOnHorse.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniShortGunHit.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniShortGunHitOnHorse.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniLongGunHit.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniLongGunHitOnHorse.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniBowHit.name].speed = spdAttack;
				body.GetComponent<Animation>()[bodyQuip.aniBowHitOnHorse.name].speed = spdAttack;
			}
		}
		// Rescales the step counters of the swing in progress. Going from ratio 1 to 2 turns
		// totalAniAttack 30 into 15, dTotalAniAttack 10 into 5 and numAniAttack 15 into 8, because
		// 7.5 rounds to even.
		if (bRunAniAttack)
		{
			float scaleRatio = spdAttack / spdAttackCurrent;
			totalAniAttack = Mathf.RoundToInt(totalAniAttack / scaleRatio);
			numAniAttack = Mathf.RoundToInt(numAniAttack / scaleRatio);
			dTotalAniAttack = Mathf.RoundToInt(dTotalAniAttack / scaleRatio);
		}
		speedAniBody = spdAttack;
	}

	/// <summary>
	/// The shadow under the rider is hidden while mounted; it assumes the first child holds a
	/// Renderer.
	/// </summary>
	void UpdateFakeShadow()
	{
		if (fakeShadow != null)
		{
			if (onHorse)
				fakeShadow.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			else
				fakeShadow.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
		}
	}

	/// <summary>
	/// Toggles riding. A non-authority peer asks the authority and stops. The authority either
	/// removes the horse or creates one from the horse prefab and applies it through RevertHorse.
	/// It then updates the attack range and selection circle for the new collider and sends the
	/// collider and horse offset to the other peers. Dead units, houses and units without a body
	/// are ignored.
	/// </summary>
	public void CuoiNgua()
	{
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedCreateHorseP", PhotonTargets.MasterClient, this.transform.name);
			if (!PhotonNetwork.isMasterClient)
				return;
		}
		else
		{
			if (Network.isClient && Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedCreateHorse", RPCMode.Server, this.transform.name);
			if (!Network.isServer)
				return;
		}


		if (bDeath || houseType || body == null)
			return;

		//Remove invisible
		if (this.transform.GetComponent<SkillInvisible>() != null)
			Destroy(this.transform.GetComponent<SkillInvisible>());

		if (onHorse)
			RemoveOldHorse(true);
		else
		{
			horseUse = Instantiate(horse, transform.position, Quaternion.identity) as GameObject;
			horseUse.name = "MyHorse";
			horseUse.transform.rotation = transform.rotation;
			horseUse.transform.localScale = Modules.MultiplyVector3(horseUse.transform.localScale, transform.localScale);
			horseUse.transform.parent = this.transform;

			RevertHorse();
			Modules.DisbleActiveChild(transform, inforCharacterNow.show);
		}

		BoxCollider bcMe = this.transform.GetComponent<BoxCollider>();
		// The collider changed size, so the range to a target being chased is worked out again.
		if (dtTruyKich != null && bDuoiTheo)
			UpdateRangeAttack(bcMe, dtTruyKich.GetComponent<BoxCollider>());
		GameObject mySelect = Modules.GetChildGameObject(this.gameObject, "CircleSelect");
		if (mySelect != null)
			mySelect.GetComponent<Projector>().orthographicSize = Modules.GetMinMaxTwoNum(true, bcMe.size.x, bcMe.size.z);
		UpdateFakeShadow();

		if (Modules.onlineMode)
		{
			Vector3 curr_bcMe_center = this.transform.GetComponent<BoxCollider>().center;
			Vector3 curr_bcMe_size = this.transform.GetComponent<BoxCollider>().size;
			// animalHor still refers to the horse's component after RemoveOldHorse, because Unity
			// destroys objects only at the end of the frame.
			Vector3 point_horse_use = animalHor.pointHorseUse;
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRidingOnHorseP", PhotonTargets.Others, this.transform.name, onHorse, curr_bcMe_center, curr_bcMe_size, point_horse_use, GetCodeSynInfor());
		}
		else
		{
			Vector3 curr_bcMe_center = this.transform.GetComponent<BoxCollider>().center;
			Vector3 curr_bcMe_size = this.transform.GetComponent<BoxCollider>().size;
			Vector3 point_horse_use = animalHor.pointHorseUse;
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRidingOnHorse", RPCMode.Others, this.transform.name, onHorse, curr_bcMe_center, curr_bcMe_size, point_horse_use, GetCodeSynInfor());
		}
	}

	/// <summary>
	/// Inverse of GetCodeSynInfor: 33 fields separated by semicolons, in a fixed order, each
	/// divided by 10000. The first 31 are stat vectors and the last two are current health and
	/// mana. Both methods must keep the same order and count.
	/// </summary>
	public void SetCodeSynInfor(string code)
	{
		string[] tempSplit = code.Split(new char[] { ';' });
		inforCharacterUse.buffHealth = new Vector2(float.Parse(tempSplit[0]) / 10000, float.Parse(tempSplit[1]) / 10000);
		inforCharacterUse.buffMana = new Vector2(float.Parse(tempSplit[2]) / 10000, float.Parse(tempSplit[3]) / 10000);
		inforCharacterUse.buffDame = new Vector4(float.Parse(tempSplit[4]) / 10000, float.Parse(tempSplit[5]) / 10000, float.Parse(tempSplit[6]) / 10000, float.Parse(tempSplit[7]) / 10000);
		inforCharacterUse.buffArmor = new Vector2(float.Parse(tempSplit[8]) / 10000, float.Parse(tempSplit[9]) / 10000);
		inforCharacterUse.buffRunSpeed = new Vector2(float.Parse(tempSplit[10]) / 10000, float.Parse(tempSplit[11]) / 10000);
		inforCharacterUse.buffAttackSpeed = new Vector2(float.Parse(tempSplit[12]) / 10000, float.Parse(tempSplit[13]) / 10000);
		inforCharacterUse.buffMiss = float.Parse(tempSplit[14]) / 10000;
		inforCharacterUse.buffRegenHealth = new Vector2(float.Parse(tempSplit[15]) / 10000, float.Parse(tempSplit[16]) / 10000);
		inforCharacterUse.buffRegenMana = new Vector2(float.Parse(tempSplit[17]) / 10000, float.Parse(tempSplit[18]) / 10000);
		inforCharacterUse.buffRegenHealthHit = new Vector2(float.Parse(tempSplit[19]) / 10000, float.Parse(tempSplit[20]) / 10000);
		inforCharacterUse.buffRegenManaHit = new Vector2(float.Parse(tempSplit[21]) / 10000, float.Parse(tempSplit[22]) / 10000);
		inforCharacterUse.buffXdame = new Vector2(float.Parse(tempSplit[23]) / 10000, float.Parse(tempSplit[24]) / 10000);
		inforCharacterUse.buffSlowAttack = new Vector3(float.Parse(tempSplit[25]) / 10000, float.Parse(tempSplit[26]) / 10000, float.Parse(tempSplit[27]) / 10000);
		inforCharacterUse.buffSlowRun = new Vector3(float.Parse(tempSplit[28]) / 10000, float.Parse(tempSplit[29]) / 10000, float.Parse(tempSplit[30]) / 10000);

		inforCharacterNow.health = float.Parse(tempSplit[31]) / 10000;
		inforCharacterNow.mana = float.Parse(tempSplit[32]) / 10000;
	}

	/// <summary>
	/// Each value is multiplied by 10000 before it becomes text. Example: 350.5 health is written
	/// as 3505000 and read back as 350.5.
	/// </summary>
	public string GetCodeSynInfor()
	{
		string result = inforCharacterUse.buffHealth.x * 10000 + ";" + inforCharacterUse.buffHealth.y * 10000 + ";" + inforCharacterUse.buffMana.x * 10000 + ";" + inforCharacterUse.buffMana.y * 10000 + ";" + inforCharacterUse.buffDame.x * 10000 + ";" + inforCharacterUse.buffDame.y * 10000 + ";" + inforCharacterUse.buffDame.z * 10000 + ";" + inforCharacterUse.buffDame.w * 10000 + ";" + inforCharacterUse.buffArmor.x * 10000 + ";" + inforCharacterUse.buffArmor.y * 10000 + ";" + inforCharacterUse.buffRunSpeed.x * 10000 + ";" + inforCharacterUse.buffRunSpeed.y * 10000 + ";" + inforCharacterUse.buffAttackSpeed.x * 10000 + ";" + inforCharacterUse.buffAttackSpeed.y * 10000 + ";" + inforCharacterUse.buffMiss * 10000 + ";" + inforCharacterUse.buffRegenHealth.x * 10000 + ";" + inforCharacterUse.buffRegenHealth.y * 10000 + ";" + inforCharacterUse.buffRegenMana.x * 10000 + ";" + inforCharacterUse.buffRegenMana.y * 10000 + ";" + inforCharacterUse.buffRegenHealthHit.x * 10000 + ";" + inforCharacterUse.buffRegenHealthHit.y * 10000 + ";" + inforCharacterUse.buffRegenManaHit.x * 10000 + ";" + inforCharacterUse.buffRegenManaHit.y * 10000 + ";" + inforCharacterUse.buffXdame.x * 10000 + ";" + inforCharacterUse.buffXdame.y * 10000 + ";" + inforCharacterUse.buffSlowAttack.x * 10000 + ";" + inforCharacterUse.buffSlowAttack.y * 10000 + ";" + inforCharacterUse.buffSlowAttack.z * 10000 + ";" + inforCharacterUse.buffSlowRun.x * 10000 + ";" + inforCharacterUse.buffSlowRun.y * 10000 + ";" + inforCharacterUse.buffSlowRun.z * 10000 + ";" + inforCharacterNow.health * 10000 + ";" + inforCharacterNow.mana * 10000;
		return result;
	}

	/// <summary>
	/// Takes the larger value on each axis. Example: (1, 2, 0.5) and (0.8, 2.5, 1) give (1, 2.5,
	/// 1).
	/// </summary>
	Vector3 MergerVecter3(Vector3 one, Vector3 two)
	{
		Vector3 result = Vector3.zero;
		if (one.x > two.x)
			result.x = one.x;
		else
			result.x = two.x;
		if (one.y > two.y)
			result.y = one.y;
		else
			result.y = two.y;
		if (one.z > two.z)
			result.z = one.z;
		else
			result.z = two.z;
		return result;
	}

	/// <summary>
	/// Applies the horse in horseUse, if it has both an Animation and a HorseEquip and the unit has
	/// a BoxCollider. The steps are: add the horse stats, raise the shoot point and the body by
	/// pointHorseUse, grow the collider, reset the run speeds, and start the riding clips.
	/// </summary>
	void RevertHorse()
	{
		if (horseUse != null)
		{
			aniHorse = horseUse.GetComponent<Animation>();
			animalHor = horseUse.GetComponent<HorseEquip>();
			if (aniHorse != null && animalHor != null && transform.GetComponent<BoxCollider>() != null)
			{
				onHorse = true;

				animalHor.UpdateInfor();
				if (resetInfoStart)
					inforCharacterUse.Add(animalHor.horseSetup, true);
				
				attackPointShoot += animalHor.pointHorseUse;
				UpdateAllEffect(false);
				
				// The mounted collider center sits half the rider offset above the horse's own
				// center, and its height grows by the full offset. Both are then merged with the
				// baseline so the collider never ends up smaller than the unmounted one on any
				// axis.
				Vector3 newPointCol = animalHor.pointColUse + 0.5f * animalHor.pointHorseUse;
				Vector3 newSizeCol = animalHor.sizeColUse + animalHor.pointHorseUse;
				ChangeBoxCollider(MergerVecter3(newPointCol, pointColliderGoc), MergerVecter3(newSizeCol, sizeColliderGoc));

				float spdRun = Modules.HandleNumPer(inforCharacterUse.buffRunSpeed);
				if (spdRun > Modules.maxSpeedRun)
					spdRun = Modules.maxSpeedRun;
				aniHorse[animalHor.aniHorseRun.name].speed = spdRun / speedMin;
				if (navAgent != null)
					navAgent.speed = navConvertSpeed * spdRun;
				body.transform.localPosition += animalHor.pointHorseUse;

				Animation body_animation = body.GetComponent<Animation>();
				if (body_animation != null)
				{
					BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
					if (bodyQuip != null)
					{
						nameAniBodyCurrent = bodyQuip.aniIdleOnHorse.name;
						speedAniBody = body_animation[nameAniBodyCurrent].speed;
						body_animation.Play(nameAniBodyCurrent);
					}
				}

				if (canMove)
				{
					nameAniHorseCurrent = animalHor.aniHorseRun.name;
					speedAniHorse = aniHorse[nameAniHorseCurrent].speed;
					aniHorse.Play(nameAniHorseCurrent);
				}
				else
				{
					nameAniHorseCurrent = animalHor.aniHorseIdle.name;
					speedAniHorse = aniHorse[nameAniHorseCurrent].speed;
					aniHorse.Play(nameAniHorseCurrent);
				}
			}
		}
	}

	/// <summary>
	/// Undoes every offset and stat that RevertHorse applied, then restores the baseline collider.
	/// setAnimation is false during death so no run or idle clip replaces the death clip. The horse
	/// object is destroyed even if the components were missing.
	/// </summary>
	void RemoveOldHorse(bool setAnimation)
	{
		if (horseUse != null)
		{
			if (aniHorse != null && animalHor != null && transform.GetComponent<BoxCollider>() != null)
			{
				onHorse = false;
				
				if (resetInfoStart)
					inforCharacterUse.Add(animalHor.horseSetup, false);
				
				attackPointShoot -= animalHor.pointHorseUse;
				UpdateAllEffect(false);
				ChangeBoxCollider(pointColliderGoc, sizeColliderGoc);

				float spdRun = Modules.HandleNumPer(inforCharacterUse.buffRunSpeed);
				if (spdRun > Modules.maxSpeedRun)
					spdRun = Modules.maxSpeedRun;
				if (navAgent != null)
					navAgent.speed = navConvertSpeed * spdRun;
				body.transform.localPosition -= animalHor.pointHorseUse;

				if (setAnimation)
				{
					Animation body_animation = body.GetComponent<Animation>();
					if (body_animation != null)
					{
						BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
						if (bodyQuip != null)
						{
							if (canMove)
							{
								nameAniBodyCurrent = bodyQuip.aniRun.name;
								body_animation.Play(nameAniBodyCurrent);
							}
							else
							{
								nameAniBodyCurrent = bodyQuip.aniIdle.name;
								body_animation.Play(nameAniBodyCurrent);
							}
							speedAniBody = body_animation[nameAniBodyCurrent].speed;
						}
					}
				}
			}
			Destroy(horseUse);
		}
	}

	/// <summary>
	/// The agent radius is the average of the half width and half depth: size (1, 2, 1.4) gives
	/// radius 0.6 and height 2. An obstacle copies the collider exactly.
	/// </summary>
	void ChangeBoxCollider(Vector3 center, Vector3 size)
	{
		BoxCollider meBoxCollider = this.transform.GetComponent<BoxCollider>();
		if (meBoxCollider != null)
		{
			meBoxCollider.center = center;
			meBoxCollider.size = size;
			if (navAgent != null)
			{
				navAgent.radius = (meBoxCollider.size.x + meBoxCollider.size.z) / 4; 
				navAgent.height = meBoxCollider.size.y;
			}
			if (navObstacle != null)
			{
				navObstacle.center = meBoxCollider.center;
				navObstacle.size = meBoxCollider.size;
			}
		}
	}

	/// <summary>
	/// Once an attack starts, dCool is 1 and rises by one each step. On the step it reaches
	/// attackCooldown it goes back to 0 and another attack is tried at once, so an attack against a
	/// target in range repeats about every attackCooldown fixed steps.
	/// </summary>
	void RunCooldownAttack()
	{
		if (dCool >= attackCooldown)
		{
			dCool = 0;
			SummonAttack();
		}
		else if (dCool != 0)
			dCool++;
	}

	/// <summary>
	/// Sets or keeps an attack target. Repeating the current target does nothing. indexPlayer -1
	/// marks an AI order: the player slot then comes from the unit's name in Modules.namePlay, or
	/// from the local player if the name is not listed.
	/// </summary>
	public void AttackEnemy(Vector3 hitPoint, GameObject enemy, int indexPlayer)
	{
		if (bDeath)
			return;

		if (dtTruyKich == enemy)
			return;

		dtTruyKich = enemy;
		aiCommanAtk = false;
		if (indexPlayer == -1)
		{
			aiCommanAtk = true;
			indexPlayer = Modules.indexMyPlayer;
			if (Modules.namePlay.Contains(inforCharacterNow.name))
				indexPlayer = Modules.namePlay.IndexOf(inforCharacterNow.name);
		}
		indexPlayerAtk = indexPlayer;

		BoxCollider bcMe = this.transform.GetComponent<BoxCollider>();
		BoxCollider bcFriend = dtTruyKich.GetComponent<BoxCollider>();
		if (bcMe != null && bcFriend != null)
		{
			UpdateRangeAttack(bcMe, bcFriend);
			//Update point of enemy for moving
			if (dtDiemNgam == null)
			{
				dtDiemNgam = new GameObject();
				dtDiemNgam.name = "DiemNgam" + transform.name;
				BulletChaCon bcc = dtDiemNgam.AddComponent<BulletChaCon>();
				bcc.chaCon = this;
			}
			// A click inside the target's bounds is used as the aim point; otherwise the point is
			// the target's position raised by half its collider height.
			Vector3 pointHit = hitPoint;
			if (!bcFriend.bounds.Contains(pointHit))
			{
				pointHit = dtTruyKich.transform.position;
				pointHit.y = dtTruyKich.transform.position.y + bcFriend.size.y / 2f;
			}
			dtDiemNgam.transform.position = pointHit;
			dtDiemNgam.transform.parent = dtTruyKich.transform;

			SummonAttack();
		}
	}

	/// <summary>
	/// Sets the range to at least the sum of both colliders' horizontal half-diagonals, so large
	/// units can hit each other before their colliders stop them. Example: 1×1 and 2×2 footprints
	/// give 0.707 + 1.414 ≈ 2.12, which replaces a weapon range of 1.
	/// </summary>
	void UpdateRangeAttack(BoxCollider bcMe, BoxCollider bcEnemy)
	{
		if (bcMe == null || bcEnemy == null)
			return;

		attackRange = attackRangeCopy;
		float mAttackRange = Mathf.Sqrt((bcMe.size.x * bcMe.size.x + bcMe.size.z * bcMe.size.z) / 4f) + Mathf.Sqrt((bcEnemy.size.x * bcEnemy.size.x + bcEnemy.size.z * bcEnemy.size.z) / 4f);
		if (attackRange < mAttackRange)
			attackRange = mAttackRange;
	}

	/// <summary>
	/// A pending skill from the same player slot supplies its own "Range" when that value is
	/// positive. The result is then capped at the unit's fog radius, so nothing is attacked beyond
	/// what the unit can see. Distance is measured on the ground plane.
	/// </summary>
	bool CheckRangeEnemy()
	{
		bool result = false;
		float width = RangeWidthEnemyAttack();
		float valueRange = 0;
		if (this.transform.name == Modules.nameHeroSkillUsing[indexPlayerAtk])
			valueRange = DataSkills.GetNumberSkill(Modules.codeSkillUsing[indexPlayerAtk], inforCharacterNow.experience, "Range");
		float atkRange = valueRange;
		if (atkRange <= 0)
			atkRange = attackRange;
		RegisterFogOfWar meFog = this.transform.GetComponent<RegisterFogOfWar>();
		if (meFog != null && atkRange > meFog.radiusFog)
			atkRange = meFog.radiusFog;
		if (width <= atkRange)
		{
			result = true;
		}
		else
			result = false;
		return result;
	}

	float RangeWidthEnemyAttack()
	{
		Vector3 one = new Vector3(transform.position.x, 0, transform.position.z);
		Vector3 two = new Vector3(dtTruyKich.transform.position.x, 0, dtTruyKich.transform.position.z);
		return Vector3.Distance(one, two);
	}

	/// <summary>
	/// Starts a swing when cooldown is ready, no swing is running, and the target still has a
	/// collider and is not invisible. In range, the unit stops, faces the aim marker at its own
	/// height, and works out the swing in fixed steps. Out of range, a house drops the target while
	/// a moving unit chases the marker.
	/// </summary>
	void SummonAttack()
	{
		if (dCool != 0 || bRunAniAttack)
			return;

		if (dtTruyKich != null && dtDiemNgam != null && dtTruyKich.GetComponent<BoxCollider>() != null && dtTruyKich.GetComponent<SkillInvisible>() == null)
		{
			if (CheckRangeEnemy())
			{
				if (horseUse != null)
				{
					nameAniHorseCurrent = animalHor.aniHorseIdle.name;
					speedAniHorse = aniHorse[nameAniHorseCurrent].speed;
					aniHorse.Play(nameAniHorseCurrent);
				}
				canMove = false;
				Vector3 viTriHuongToi = new Vector3(dtDiemNgam.transform.position.x, this.transform.position.y, dtDiemNgam.transform.position.z);
				if (!houseType)
				{
					navAgent.velocity = Vector3.zero;
					if (navAgent.isOnNavMesh)
						navAgent.Stop();
					bDuoiTheo = true;
					this.transform.LookAt(viTriHuongToi);
				}
				float timeAnimation = 0;
				float spdAttack = Modules.HandleNumPer(inforCharacterUse.buffAttackSpeed);
				if (spdAttack <= 0)
					spdAttack = limitMinSpeedAtk;
				float fixedTime = Time.fixedDeltaTime;
				if (horseUse == null)
				{
					timeAnimation = SetAniAttack();
					// Swing length in steps is the clip length divided by the step time and by the
					// speed ratio. Example: a 1 s clip, 0.02 s steps and ratio 2 give 25 steps;
					// attackPercentAni 50 gives 12.5, which rounds to even as 12 for the firing
					// step.
					totalAniAttack = Mathf.RoundToInt(timeAnimation / fixedTime / (spdAttack / speedMin));
				}
				else
				{
					timeAnimation = SetAniAttackOnHorse();
					totalAniAttack = Mathf.RoundToInt(timeAnimation / fixedTime / (spdAttack / speedMin));
				}
				numAniAttack = Mathf.RoundToInt(totalAniAttack * attackPercentAni / 100);
				dTotalAniAttack = 0;
				bRunAniAttack = true;
				// Moving dCool off zero starts the cooldown that RunCooldownAttack counts.
				dCool++;

				//Remove invisible
				if (this.transform.GetComponent<SkillInvisible>() != null)
					Destroy(this.transform.GetComponent<SkillInvisible>());
			}
			else if (houseType)
			{
				CancelTarget();
				if (objectAttackMe != null)
					objectAttackMe = null;
			}
			else
			{
				bDuoiTheo = true;
				aiCommanMove = aiCommanAtk;
				GoToThePoint(dtDiemNgam.transform.position);
			}
		}
		else
			CancelTarget();
	}

	/// <summary>
	/// Advances a swing by one step. On the firing step it spawns the projectile, uses up any
	/// pending skill and sends the bullet to the other peers. Once the count reaches totalAniAttack
	/// it returns to idle and calls SummonAttack again. That call goes on only if cooldown has
	/// already reset, meaning attackCooldown is shorter than the swing.
	/// </summary>
	void RunAniAttack()
	{
		if (bRunAniAttack)
		{
			if (dTotalAniAttack == numAniAttack)
			{
				if (dtTruyKich != null && dtDiemNgam != null && dtTruyKich.GetComponent<BoxCollider>() != null)
				{
					Vector3 mBulletCreatePoint = attackObjectShoot.transform.position;
					
					string butSkillCode = string.Empty;
					int codeSkill = -1;
					// If this unit is the hero holding a pending skill for this player slot, the
					// shot becomes that skill; otherwise codeSkill stays -1 and the normal bullet
					// is used.
					if (this.transform.name == Modules.nameHeroSkillUsing[indexPlayerAtk])
					{
						butSkillCode = Modules.nameButSkillUsing[indexPlayerAtk];
						codeSkill = Modules.codeSkillUsing[indexPlayerAtk];
					}
					
					GameObject newBulletUse = DataSkills.GetBulletSkill(codeSkill, attackBullet)[0];
					GameObject bulletMe = Instantiate(newBulletUse, mBulletCreatePoint, Quaternion.identity) as GameObject;
					// A shot between two hidden units has its children disabled and makes no
					// sound, so it does not reveal them.
					bool checkSeeShoot = false;
					if (inforCharacterNow.show || dtTruyKich.GetComponent<ChaController>().inforCharacterNow.show)
						checkSeeShoot = true;
					if (!checkSeeShoot)
						Modules.DisbleActiveChild(bulletMe.transform, false);
					else
						Modules.PlayAudioClipRange(bulletMe.GetComponent<Bullet>().audioShoot, bulletMe.transform.position);
					
					string nameBullet = "Bullet" + bulletMe.GetInstanceID();
					bulletMe.name = nameBullet;
					bulletMe.transform.position = mBulletCreatePoint;
					bulletMe.transform.LookAt(dtDiemNgam.transform.position);
					if (Modules.bulletContain != null)
						bulletMe.transform.parent = Modules.bulletContain;

					int valueTimeRelax = 0;
					// The pending skill is cleared as it fires. The local player's button gets its
					// cooldown; AI heroes get the cooldown through AIHeroController, with the slot
					// read from the button name. Names with the "InGameButSkill" prefix are
					// 1-based, so 1 is subtracted from them.
					if (this.transform.name == Modules.nameHeroSkillUsing[indexPlayerAtk])
					{
						Modules.nameHeroSkillUsing[indexPlayerAtk] = string.Empty;
						Modules.nameButSkillUsing[indexPlayerAtk] = string.Empty;
						Modules.codeSkillUsing[indexPlayerAtk] = -1;
						
						if (codeSkill != -1)
						{
							if (Modules.indexMyPlayer == indexPlayerAtk)
							{
								Buttons[] bSetup = Camera.main.GetComponents<Buttons>();
								foreach (Buttons b in bSetup)
								{
									if (b.btnName == butSkillCode)
									{
										b.ResetButton(false);
										b.SetButtonCooldown((int)DataSkills.GetNumberSkill(codeSkill, inforCharacterNow.experience, "Cooldown"));
										break;
									}
								}
							}
							else
							{
								valueTimeRelax = (int)DataSkills.GetNumberSkill(codeSkill, inforCharacterNow.experience, "Cooldown");
								if (butSkillCode.Substring(0, 7) == "SkillAI")
								{
									int skNum = int.Parse(butSkillCode.Replace("SkillAI", string.Empty));
									this.gameObject.GetComponent<AIHeroController>().SetCooldownSkill(skNum, valueTimeRelax);
								}
								else if (butSkillCode.Substring(0, 8) == "ClientAI")
								{
									int skNum = int.Parse(butSkillCode.Replace("ClientAI", string.Empty));
									this.gameObject.GetComponent<AIHeroController>().SetCooldownSkill(skNum, valueTimeRelax);
								}
								else
								{
									int skNum = int.Parse(butSkillCode.Replace("InGameButSkill", string.Empty)) - 1;
									this.gameObject.GetComponent<AIHeroController>().SetCooldownSkill(skNum, valueTimeRelax);
								}
							}
							inforCharacterNow.mana -= DataSkills.GetNumberSkill(codeSkill, inforCharacterNow.experience, "Mana");
						}
					}

					// A networked helper is parented under the local bullet, and its view id is
					// sent so the other peers can link their copies of the bullet.
					if (Modules.onlineMode)
					{
						GameObject bulletPhotonClone = PhotonNetwork.Instantiate(Modules.photonBulletSysn.name, Vector3.zero, Quaternion.identity, 0);
						bulletPhotonClone.transform.SetParent(bulletMe.transform, false);
						bulletPhotonClone.GetComponent<UpdateBulletPhoton>().bullet = bulletMe.GetComponent<Bullet>();
						string nameBulletUse = newBulletUse.name;
						if (Modules.networkManager != null)
							Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendCreateBulletP", PhotonTargets.Others, bulletMe.transform.position, bulletMe.transform.rotation, nameBulletUse, nameBullet, this.transform.name, dtTruyKich.name, indexPlayerAtk, butSkillCode, valueTimeRelax, bulletPhotonClone.GetComponent<PhotonView>().viewID, null);
					}
					else
					{
						GameObject bulletClone = Network.Instantiate(Modules.unityBulletSysn, Vector3.zero, Quaternion.identity, 0) as GameObject;
						bulletClone.transform.SetParent(bulletMe.transform, false);
						bulletClone.GetComponent<UpdateBulletUnity>().bullet = bulletMe.GetComponent<Bullet>();
						string nameBulletUse = newBulletUse.name;
						if (Modules.networkManager != null)
							Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendCreateBullet", RPCMode.Others, bulletMe.transform.position, bulletMe.transform.rotation, nameBulletUse, nameBullet, this.transform.name, dtTruyKich.name, indexPlayerAtk, butSkillCode, valueTimeRelax, 0, bulletClone.GetComponent<NetworkView>().viewID);
					}
					
					Bullet botG = bulletMe.GetComponent<Bullet>();
					botG.dtShoot = this.gameObject;
					botG.dtTruyKich = dtTruyKich;
					botG.dtDiemNgam = dtDiemNgam;
					botG.truyKich = autoPursuit;
					// Damage is a pair worked out from buffDame: x with z, and y with w, each
					// through Modules.HandleNumPer.
					Vector2 dameBullet = new Vector2(Modules.HandleNumPer(new Vector2(inforCharacterUse.buffDame.x, inforCharacterUse.buffDame.z)), Modules.HandleNumPer(new Vector2(inforCharacterUse.buffDame.y, inforCharacterUse.buffDame.w)));
					botG.damage = dameBullet;
					botG.colliderObj = attackCollider;
					botG.tiLeSpeed = Modules.HandleNumPer(inforCharacterUse.buffAttackSpeed) / speedMin;
					botG.pointStart = mBulletCreatePoint;
					botG.codeSkill = codeSkill;
					
					botG.Shoot();
				}
			}
			else if (dTotalAniAttack >= totalAniAttack)
			{
				bRunAniAttack = false;
				SetIdle();
				SummonAttack();
			}
			dTotalAniAttack++;
		}
	}

	/// <summary>
	/// Common death steps for the authority and for clients, made to run only once by bDeath. It
	/// dismounts without animation and puts the body back at the origin, removes the agent and
	/// collider so the unit no longer blocks or gets hit, removes the title, and clears any pending
	/// skill for this hero's player.
	/// </summary>
	void HandleDieBasic()
	{
		if (bDeath)
			return;

		bDeath = true;
		canMove = false;
		CancelTarget();

		if (!houseType)
		{
			//Remove horse
			if (onHorse)
			{
				RemoveOldHorse(false);
				body.transform.localPosition = Vector3.zero;
			}
		}

		if (transform.GetComponent<NavMeshAgent>() != null)
			Destroy(transform.GetComponent<NavMeshAgent>());

		if (transform.GetComponent<Collider>() != null)
			Destroy(transform.GetComponent<Collider>());

		TitleCharacter tbc = this.transform.GetComponent<TitleCharacter>();
		if (tbc != null)
			tbc.RemoveTitle();

		Camera.main.GetComponent<CameraController>().RemoveButtonSkillHero(transform.name);
		if (inforCharacterNow.isHero && this.transform.GetComponent<SkillClone>() == null && Modules.namePlay.Contains(inforCharacterNow.name))
		{
			int indexPlayer = Modules.namePlay.IndexOf(inforCharacterNow.name);
			Modules.nameHeroSkillUsing[indexPlayer] = string.Empty;
			Modules.nameButSkillUsing[indexPlayer] = string.Empty;
			Modules.codeSkillUsing[indexPlayer] = -1;
		}
	}
	
	/// <summary>
	/// Authority-only death. Experience is split evenly among enemy heroes, not counting clones,
	/// that have this unit within their fog radius: a roll of 120 shared by 3 heroes gives 40 each.
	/// A dying player hero also sets its revive timer and stored items, counts a death, and loses
	/// 50 gold plus 10%. Finally the death clip and sound choice are sent to the other peers.
	/// </summary>
	void ObjectDeath()
	{
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient)
				return;
		}
		else
		{
			if (!Network.isServer)
				return;
		}

		if (body == null)
			return;

		HandleDieBasic();
		//Exp for player
		List<ChaController> charInRange = new List<ChaController>();
		foreach (Transform t in Modules.characterContain)
		{
			ChaController tChaCon = t.gameObject.GetComponent<ChaController>();
			RegisterFogOfWar tFog = t.gameObject.GetComponent<RegisterFogOfWar>();
			if (tChaCon != null && tFog != null && tChaCon.inforCharacterNow.isHero && tChaCon.gameObject.GetComponent<SkillClone>() == null && tChaCon.inforCharacterNow.team != inforCharacterNow.team && Vector3.Distance(new Vector3(t.position.x, 0, t.position.z), new Vector3(transform.position.x, 0, transform.position.z)) <= tFog.radiusFog)
				charInRange.Add(tChaCon);
		}
		if (charInRange.Count > 0)
		{
			float getExp = UnityEngine.Random.Range(inforCharacterNow.bonusExp.x, inforCharacterNow.bonusExp.y) / charInRange.Count;
			foreach (ChaController cha in charInRange)
				cha.inforCharacterNow.experience += getExp;
		}

		if (inforCharacterNow.isHero && this.transform.GetComponent<SkillClone>() == null && Modules.namePlay.Contains(inforCharacterNow.name))
		{
			int indexPlayer = Modules.namePlay.IndexOf(inforCharacterNow.name);
			Modules.coolRebornHero[indexPlayer] = Modules.GetLevelFromExp(inforCharacterNow.experience, true) * Modules.secRebornPerLevel;
			Modules.expRebornHero[indexPlayer] = inforCharacterNow.experience;
			// The same list object is stored, not a copy, so later changes to itemsGame also show
			// up in the stored list.
			Modules.itemRebornHero[indexPlayer] = itemsGame;

			Camera.main.SendMessage("CreateReborn", indexPlayer);

			Modules.inforTrophy[indexPlayer].totalDie += 1;

			// Example: 1000 gold loses 50 + 100 = 150, leaving 850; the result is never allowed
			// below zero.
			float xMoney = Modules.moneyPlay[indexPlayer] * 0.1f;
			Modules.moneyPlay[indexPlayer] -= Mathf.RoundToInt(50 + xMoney);
			if (Modules.moneyPlay[indexPlayer] < 0)
				Modules.moneyPlay[indexPlayer] = 0;
		}

		int idPlayBody = 0;
		BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
		if (bodyQuip != null)
		{
			List<AudioClip> bodyAudioClip = bodyQuip.audioDie;
			if (bodyAudioClip.Count > 0)
			{
				idPlayBody = UnityEngine.Random.Range(0, bodyAudioClip.Count);
				if (inforCharacterNow.show)
				   Modules.PlayAudioClipRange(bodyAudioClip[idPlayBody], transform.position);
			}
		}

		float timeAnimation = 0;
		timeAnimation = SetAniDie();
		// Converts the clip length into fixed steps for RunAniDeath; a clip of 1.5 s with 0.02 s
		// steps gives 75 steps.
		totalAniDeath = Mathf.RoundToInt(timeAnimation / Time.fixedDeltaTime);
		dTotalAniDeath = 0;
		bRunAniDeath = true;


		if (Modules.onlineMode)
		{
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendDeathDataP", PhotonTargets.Others, this.transform.name, nameAniBodyCurrent, idPlayBody);
		}
		else
		{
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendDeathData", RPCMode.Others, this.transform.name, nameAniBodyCurrent, idPlayBody);
		}
	}

	/// <summary>
	/// Client side of ObjectDeath: plays the clip name and sound index chosen by the authority, so
	/// every peer shows the same death.
	/// </summary>
	public void SetCodeAniDeath(string codeAniDeath, int indexAudio)
	{
		HandleDieBasic();

		float timeAnimation = 0;
		Animation body_animation = body.GetComponent<Animation>();
		if (body_animation != null)
		{
			BodyEquip bodyQuip = body.GetComponent<BodyEquip>();
			if (bodyQuip != null)
			{
				body_animation[codeAniDeath].wrapMode = WrapMode.ClampForever;
				body_animation.Play(codeAniDeath);
				timeAnimation = body_animation[codeAniDeath].length;
			}
		}
		totalAniDeath = Mathf.RoundToInt(timeAnimation / Time.fixedDeltaTime);

		BodyEquip bodyQuipTwo = body.GetComponent<BodyEquip>();
		if (bodyQuipTwo != null)
		{
			List<AudioClip> bodyAudioClip = bodyQuipTwo.audioDie;
			if (bodyAudioClip.Count > 0 && inforCharacterNow.show)
				Modules.PlayAudioClipRange(bodyAudioClip[indexAudio], transform.position);
		}

		dTotalAniDeath = 0;
		bRunAniDeath = true;
	}

	/// <summary>
	/// Counts death steps on every peer. At the end the object is destroyed half a second later. A
	/// death effect is spawned only when the unit is on camera and visible: on the named bone when
	/// one is given and found, otherwise at the unit's position.
	/// </summary>
	void RunAniDeath()
	{
		if (bRunAniDeath)
		{
			dTotalAniDeath++;
			if (dTotalAniDeath >= totalAniDeath)
			{
				bRunAniDeath = false;
				Destroy(gameObject, 0.5f);
				
				if (!Modules.InCameraCanSee(transform.position) || !inforCharacterNow.show)
					return;
				
				if (effectDestroy != null)
				{
					if (containtEffectDestroy != string.Empty)
					{
						GameObject boneGo = Modules.GetChildGameObject(this.gameObject, containtEffectDestroy);
						if (boneGo != null)
						{
							GameObject effPoint = Instantiate(effectDestroy, Vector3.zero, Quaternion.identity) as GameObject;
							effPoint.transform.SetParent(boneGo.transform, false);
						}
						else
							Instantiate(effectDestroy, transform.position, Quaternion.identity);
					}
					else
						Instantiate(effectDestroy, transform.position, Quaternion.identity);
				}
			}
		}
	}

	/// <summary>
	/// For normal units, changing visibility swaps between the stored and hidden layers and toggles
	/// the children. For houses only the layer changes, between the named layers "MCG-Character"
	/// and "MCG-House".
	/// </summary>
	public void ShowHideCharacter(bool show)
	{
		if (!houseType && show != inforCharacterNow.show)
		{
			inforCharacterNow.show = show;
			if (inforCharacterNow.show)
				this.gameObject.layer = layerCopy;
			else
				this.gameObject.layer = layerHide;
			Modules.DisbleActiveChild(this.transform, inforCharacterNow.show);
		}
		if (houseType)
		{
			if (show)
				Modules.SetLayer(this.gameObject, "MCG-Character");
			else
				Modules.SetLayer(this.gameObject, "MCG-House");
		}
	}

	#region Anim Control

	public bool IsIdle()
	{
		return !canMove;
	}

	public bool IsRun()
	{
		return canMove;
	}

	public bool IsAiRun()
	{
		return aiCommanMove;
	}

	/// <summary>
	/// Stunned here means the body animation speed has been pushed to the attack speed floor or
	/// below.
	/// </summary>
	public bool IsTun()
	{
		bool result = false;
		if (speedAniBody <= limitMinSpeedAtk)
			result = true;
		return result;
	}

	public bool IsAttack()
	{
		return bRunAniAttack;
	}

	public bool IsOnHorse()
	{
		return onHorse;
	}

	public void SetOnHorse(bool statusOnHorse)
	{
		onHorse = statusOnHorse;
	}

	#endregion

	/// <summary>
	/// Stops RegenPoint, CheckNotMove and any pending Invoke retries so none of them runs on a
	/// destroyed unit.
	/// </summary>
	void OnDestroy()
	{
		CancelInvoke();
	}
}
