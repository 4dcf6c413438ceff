/*
 * Sets up and runs one match scene. On Start it resets the shared match state in Modules and shows
 * a black cover. It then runs a ready handshake: other peers report to the authority (the Photon
 * master client online, the Network server otherwise), and the authority counts them against the
 * slots that have an address, tells the others and starts. StartGame saves a battle counter, lifts
 * the cover and calls SetupPage, which adds the camera, minimap, top-bar buttons and fog to the
 * scene. On the authority only, SetupPage also adds game-over checks, heroes, creep spawners and
 * lane assignment, and StartGame starts the gold tick. Peers that are not the authority ask the
 * authority by RPC to revive heroes or show trophies. Quitting runs through the string field
 * nameClick, which FixedUpdate acts on once page effects and message boxes are done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The button and Invoke setup below refer to methods by string. The button names "ClickTrophy",
/// "ClickChat", "ClickQuit" and "RemoveButtonReborn", and the Invoke names CheckTooLongTime,
/// UpdateGold and UpdateQuickInforBox, match private methods of this class, so renaming one of them
/// means changing its string too.
/// </summary>
public class PageMapDota : MonoBehaviour
{
	/// <summary>
	/// This cover is active from Start until StartGame hides it. CheckTooLongTime reads activeSelf
	/// as the sign that the ready handshake never finished.
	/// </summary>
	public GameObject blackSceneFront;
	/// <summary>
	/// A null or empty list makes SetupPage return at its first line, before any controller,
	/// button, hero or spawner is added.
	/// </summary>
	public List<AudioClip> backgroundMusic = new List<AudioClip>();
	[HideInInspector]
	public List<int> listIndexReady = new List<int>();
	public List<TeamIconMiniMap> mapTeamIcon = new List<TeamIconMiniMap>();
	public List<Texture2D> mapHeroIcon = new List<Texture2D>();
	/// <summary>
	/// Spawn centre for heroes of any team value other than 2; pointHeroTeam2 is used only for team
	/// 2.
	/// </summary>
	public Vector3 pointHeroTeam1;
	public Vector3 pointHeroTeam2;
	/// <summary>
	/// Half-width of the random spawn square. CreateHero adds a separate offset in [-radius,
	/// radius] to x and to z. With 2.0 and a centre at (10, 0, 5), a hero lands with x in [8, 12]
	/// and z in [3, 7] before its height is set from the terrain.
	/// </summary>
	public float radiusPointHero = 2.0f;
	/// <summary>
	/// Each entry gets a CheckGameOver component, on the authority only.
	/// </summary>
	public List<GameObject> listMainHouse = new List<GameObject>();
	/// <summary>
	/// CreateHero gives heroes of team 2 entry 1 and all other heroes entry 0 as shopForest, so the
	/// list needs at least two entries. The whole list also goes to the camera controller and to
	/// the sync data.
	/// </summary>
	public List<GameObject> listShopGame = new List<GameObject>();
	/// <summary>
	/// Base light intensity. SetupPage shifts it by the player's light setting, with a worked
	/// example there.
	/// </summary>
	public float lightOrigin = 1.5f;
	/// <summary>
	/// These containers are published into static Modules fields in Start, and heroes are parented
	/// under characterContain.
	/// </summary>
	public Transform characterContain;
	public Transform bulletContain;
	public Transform itemDropContain;
	public GameObject canvasContain;
	public GameObject effectGameOver;
	public Font fontTextTile;
	public Font fontTextLabel;
	public Font fontTextButton;
	public AudioClip audioClick;
	/// <summary>
	/// Set true once StartGame runs.
	/// </summary>
	public bool gameStart = false;
	/// <summary>
	/// mapActive goes to the camera as its click mask. mapTerrain is both the camera's terrain mask
	/// and the mask for the downward ray that sets a spawning hero's height.
	/// </summary>
	public LayerMask mapActive;
	public LayerMask mapTerrain;
	public GameObject destiArrow;
	public GameObject circleSelect;
	public GameObject effectSelectInfor;
	public GameObject effectSelectAttack;
	public GameObject effectSelectItem;
	public Texture mapBackground;
	public Texture mapContent;
	public Texture mapMinimun;
	/// <summary>
	/// Texture fields ending in N and A are pairs. SetupPage passes each N field to a normal slot
	/// and each A field to the matching active slot.
	/// </summary>
	public Texture bgButtonN;
	public Texture bgButtonA;
	public Texture btnCancelN;
	public Texture btnCancelA;
	public Texture btnTrackerN;
	public Texture btnTrackerA;
	public Texture btnMapSelectN;
	public Texture btnMapSelectA;
	public Texture btnInforN;
	public Texture btnInforA;
	public Texture btnActiveMapN;
	public Texture btnActiveMapA;
	public Texture btnTrophyN;
	public Texture btnTrophyA;
	public Texture btnAutoOffN;
	public Texture btnAutoOffA;
	public Texture btnAutoOnN;
	public Texture btnAutoOnA;
	public Texture btnAFKModeN;
	public Texture btnAFKModeA;
	public Texture btnChatN;
	public Texture btnChatA;
	public Texture btnSettingN;
	public Texture btnSettingA;
	public Texture btnQuitN;
	public Texture btnQuitA;
	public Texture btnRebornN;
	public Texture btnRebornA;
	public GameObject mapObject;
	public GameObject titleCharacterHero;
	public GameObject titleCharacterOther;
	public Texture bgBoardInforSetting;
	public Texture bgDetailsInforSetting;
	public Texture bgContentInforSetting;
	public Texture bgButCloseNormal;
	public Texture bgButCloseActive;
	public Texture bgButLongNormal;
	public Texture bgButLongActive;
	public Texture bgButShortNormal;
	public Texture bgButShortActive;
	public Texture bgItems;
	public Texture bgNothing;
	public Texture bgSelected;
	public Texture bgVolume;
	public GameObject effectDestroyHero;
	public GameObject effectLevelUp;
	public Light lightSetting;
	/// <summary>
	/// Human creep prefabs. Kinds A and B each have three levels that go to one lane spawner in
	/// that order, and kind C has a single prefab. The Death set below follows the same layout.
	/// </summary>
	public GameObject creepHumanALevel1;
	public GameObject creepHumanALevel2;
	public GameObject creepHumanALevel3;
	public GameObject creepHumanBLevel1;
	public GameObject creepHumanBLevel2;
	public GameObject creepHumanBLevel3;
	public GameObject creepHumanC;
	public GameObject creepDeathALevel1;
	public GameObject creepDeathALevel2;
	public GameObject creepDeathALevel3;
	public GameObject creepDeathBLevel1;
	public GameObject creepDeathBLevel2;
	public GameObject creepDeathBLevel3;
	public GameObject creepDeathC;
	/// <summary>
	/// T1 houses go only to Death spawners and T2 houses only to Human spawners. CreateCreepLan
	/// pairs houses marked M, T or B with the mid, top or bottom route, and A or B with the spawner
	/// of that kind.
	/// </summary>
	public GameObject houseCreepT1MA;
	public GameObject houseCreepT1MB;
	public GameObject houseCreepT1TA;
	public GameObject houseCreepT1TB;
	public GameObject houseCreepT1BA;
	public GameObject houseCreepT1BB;
	public GameObject houseCreepT2MA;
	public GameObject houseCreepT2MB;
	public GameObject houseCreepT2TA;
	public GameObject houseCreepT2TB;
	public GameObject houseCreepT2BA;
	public GameObject houseCreepT2BB;
	/// <summary>
	/// Used both by the Roshan spawner and by the sync data.
	/// </summary>
	public GameObject creepRoshan;
	/// <summary>
	/// These routes go to lane spawners as pointRoute and to every AIHeroController.
	/// </summary>
	public Transform routeHumanTop;
	public Transform routeHumanMid;
	public Transform routeHumanBot;
	public Transform routeDeathTop;
	public Transform routeDeathMid;
	public Transform routeDeathBot;
	public Transform pointRoshan;
	/// <summary>
	/// Only the direct children of this transform are used. CreateCreepForest adds one forest
	/// spawner at each child's position.
	/// </summary>
	public Transform pointCreepForest;
	/// <summary>
	/// Copied to SynchronousData, and given as a whole to every forest spawner.
	/// </summary>
	public List<GameObject> creepForest = new List<GameObject>();
	public List<GameObject> listBullet = new List<GameObject>();
	public List<GameObject> listBulletSkill = new List<GameObject>();
	public Transform tranParent;
	public LayerMask groundCollider;
	/// <summary>
	/// Keeps TapClosePage to a single run.
	/// </summary>
	private bool clickQuit = false;
	/// <summary>
	/// Delay in seconds before the first A and B lane waves. C waves start 90 s after it, at 120 s.
	/// </summary>
	private float timeCreateCreeep = 30.0f;
	/// <summary>
	/// True while the back-to-menu confirmation opened by ClickQuit is waiting for an answer.
	/// HandleButtonMessageBox polls only while it is set.
	/// </summary>
	private bool mesClickListBut;
	/// <summary>
	/// Pending page action run by FixedUpdate. Empty means none, "closeMessageBox" is set after the
	/// player confirms quitting, and "quitGame" means save the layout and leave through the network
	/// manager.
	/// </summary>
	private string nameClick = string.Empty;

	// Use this for initialization
	void Start()
	{
		// Modules shares match state with other components through static fields, so every list is
		// replaced here. Without this, a new match would start with the previous match's trophies,
		// reborn data and skill entries.
		Modules.characterContain = characterContain;
		Modules.bulletContain = bulletContain;
		Modules.itemDropContain = itemDropContain;
		Modules.canvasContain = canvasContain;
		Modules.effectGameOver = effectGameOver;
		Modules.gamePlay = true;
		Modules.timeGame = 0.0f;
		Modules.pageShopOld = 1;
		Modules.checkInfor = false;
		// These lists start empty. On the authority, CreateListHero adds one entry per addressPlay
		// slot before creating heroes.
		Modules.inforTrophy = new List<InforTrophyGame>();
		Modules.coolRebornHero = new List<int>();
		Modules.expRebornHero = new List<float>();
		Modules.itemRebornHero = new List<List<GameObject>>();
		Modules.nameHeroSkillUsing = new List<string>();
		Modules.nameButSkillUsing = new List<string>();
		Modules.codeSkillUsing = new List<int>();
		Modules.gameOver = false;
		// The cover stays up while peers report ready.
		blackSceneFront.SetActive(true);

		// Acts as a watchdog: if the cover still shows after 30 s, CheckTooLongTime queues a quit.
		Invoke("CheckTooLongTime", 30f);

		if (Modules.onlineMode)
		{
			// A Photon client that is not the master reports its own index with AskedStatusReadyP,
			// then stops at the next check. Only the master records itself and counts.
			if (PhotonNetwork.isNonMasterClientInRoom)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedStatusReadyP", PhotonTargets.MasterClient, Modules.indexMyPlayer);
			}
			// The master counts itself as ready at once. If it is the only slot with a non-empty
			// address, the check passes immediately and the game starts.
			if (!PhotonNetwork.isMasterClient) return;
			listIndexReady.Add(Modules.indexMyPlayer);
			CheckAllPlayerReady();
		}
		else
		{
			// Same handshake over Unity's Network API: clients send AskedStatusReady to the
			// server, and only the server records and counts.
			if (Network.isClient)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedStatusReady", RPCMode.Server, Modules.indexMyPlayer);
			}
			if (!Network.isServer) return;
			listIndexReady.Add(Modules.indexMyPlayer);
			CheckAllPlayerReady();
		}
	}

	/// <summary>
	/// Runs once, 30 s after Start.
	/// </summary>
	void CheckTooLongTime()
	{
		// Setting nameClick is enough here. FixedUpdate then saves the layout and cancels the host
		// once page effects finish.
		if (blackSceneFront.activeSelf)
			nameClick = "quitGame";
	}

	public void CheckAllPlayerReady()
	{
		// Expected players are the slots with a non-empty address; empty slots are not counted.
		// For example, addresses {"a", "", "b", ""} give 2, so the master (one entry) waits for
		// one more index.
		int count = 0;
		for (int i = 0; i < Modules.addressPlay.Count; i++)
		{
			if (Modules.addressPlay[i] != string.Empty) count ++;
		}
		// When the counts are equal, the other peers get SendStatusReady(P) and this peer starts
		// its own game right after.
		if (listIndexReady.Count == count)
		{
			if (Modules.onlineMode)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendStatusReadyP", PhotonTargets.Others);
			}
			else
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendStatusReady", RPCMode.Others);
			}
			StartGame();
		}
	}

	/// <summary>
	/// Runs once the handshake is done. The setup here runs on the peer that calls it, while gold
	/// is ticked only on the authority.
	/// </summary>
	public void StartGame()
	{
		gameStart = true;
		// A persistent battle counter. An empty stored value counts as 0, so "" becomes "1" and
		// "4" becomes "5".
		string valueGet = SaveLoadData.LoadData("InGameTotalBattle", true);
		if (valueGet == string.Empty) valueGet = "0";
		SaveLoadData.SaveData("InGameTotalBattle", (Modules.IntParseFast(valueGet) + 1).ToString(), true);
		blackSceneFront.SetActive(false);
		Modules.EffectOpenPage(transform);
		SetupPage();
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (!Network.isServer) return;
		}
		// The first gold tick comes at 3 s, then one every 3 s, until OnDestroy's CancelInvoke
		// stops it.
		InvokeRepeating("UpdateGold", 3.0f, 3.0f);
	}

	void UpdateGold()
	{
		for (int i = 0; i < Modules.moneyPlay.Count; i++)
		{
			// A slot with an empty address earns 3 per tick and every other slot earns 1. Over 60
			// s (20 ticks) that is 60 against 20. The loop runs over moneyPlay but reads
			// addressPlay at the same index, so addressPlay must be at least as long.
			int giaTri = 1;
			if (Modules.addressPlay[i] == string.Empty) giaTri = 3;
			Modules.moneyPlay[i] += giaTri;
		}
	}

	IEnumerator PlayBackgroundMusic()
	{
		// Random.Range with int arguments excludes the maximum, so any clip index can be picked.
		// After one clip length a new copy of this coroutine starts and picks again.
		transform.GetComponent<AudioSource>().clip = backgroundMusic[Random.Range(0, backgroundMusic.Count)];
		transform.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(transform.GetComponent<AudioSource>().clip.length);
		StartCoroutine(PlayBackgroundMusic());
	}

	public void SetupPage()
	{
		// Returning here skips everything below, including heroes and creep spawners, when no
		// music is assigned.
		if (backgroundMusic == null || backgroundMusic.Count <= 0) return;
		// The AudioSource is added only if absent, because PlayBackgroundMusic reads it.
		if (transform.GetComponent<AudioSource>() == null)
		{
			transform.gameObject.AddComponent<AudioSource>();
		}
		transform.GetComponent<AudioSource>().volume = Modules.volumeBMusic;
		transform.GetComponent<AudioSource>().loop = true;
		StartCoroutine(PlayBackgroundMusic());

		// Every controller and button is added to this page object at run time, with its values
		// set in code rather than in the Inspector.
		ScenesController scenesController = transform.gameObject.AddComponent<ScenesController>();
		scenesController.giaSoMoveMap = 0.01f;
		scenesController.giaSoMoveOther = 1.0f;
		scenesController.giaSoZoomOther = 0.005f;

		CameraController cameraController = transform.gameObject.AddComponent<CameraController>();
		cameraController.mapClick = mapActive;
		cameraController.terrain = mapTerrain;
		cameraController.distanceHandle = 1.0f;
		cameraController.destinationArrow = destiArrow;
		cameraController.timeArrow = 7;
		cameraController.circleSelect = circleSelect;
		cameraController.effectSelectInfor = effectSelectInfor;
		cameraController.effectSelectAttack = effectSelectAttack;
		cameraController.effectSelectItem = effectSelectItem;
		cameraController.bgButtonN = bgButtonN;
		cameraController.bgButtonA = bgButtonA;
		cameraController.btnCancelN = btnCancelN;
		cameraController.btnCancelA = btnCancelA;
		cameraController.bgBoardInforSetting = bgBoardInforSetting;
		cameraController.bgDetailsInforSetting = bgDetailsInforSetting;
		cameraController.bgContentInforSetting = bgContentInforSetting;
		cameraController.bgButCloseNormal = bgButCloseNormal;
		cameraController.bgButCloseActive = bgButCloseActive;
		cameraController.bgButLongNormal = bgButLongNormal;
		cameraController.bgButLongActive = bgButLongActive;
		cameraController.bgButShortNormal = bgButShortNormal;
		cameraController.bgButShortActive = bgButShortActive;
		cameraController.bgItems = bgItems;
		cameraController.bgNothing = bgNothing;
		cameraController.bgSelected = bgSelected;
		cameraController.bgVolume = bgVolume;
		cameraController.fontTextTile = fontTextTile;
		cameraController.fontTextLabel = fontTextLabel;
		cameraController.fontTextButton = fontTextButton;
		cameraController.audioClick = audioClick;
		cameraController.listShopGame = listShopGame;
		cameraController.lightSetting = lightSetting;
		cameraController.lightOrigin = lightOrigin;

		// Minimap settings; all of its sizes and rectangles are fixed values here.
		MapController mapController = transform.gameObject.AddComponent<MapController>();
		mapController.mapName = "InGameDotaMap";
		mapController.inTheMap = characterContain;
		mapController.backgroundMap = mapBackground;
		mapController.contentMap = mapContent;
		mapController.sizeContentMap = new Vector2(200, 200);
		mapController.border = new Rect(20, 20, 20, 20);
		mapController.teamIcon = mapTeamIcon;
		mapController.location = new Rect(20, 20, 150, 150);
		mapController.autoLoadLocation = true;
		mapController.activeMove = true;
		mapController.activeZoom = true;
		mapController.limitMiniMap = new Rect(70, 70, 250, 250);
		mapController.minMap = mapMinimun;
		mapController.soGiaMinMap = new Vector2(10, 10);
		mapController.filterMode = FilterMode.Point;
		mapController.sizeMap3D = new Vector2(75, 75);
		mapController.widthMapNow = 30;
		mapController.borderMapNow = 1.0f;
		mapController.colorMapNow = Color.white;
		mapController.timeRequest = 20;

		// Seven top-bar buttons share a 50×50 size, a y of 10 and a 65 px step leftwards from x
		// 740. In order they sit at tracker 740, info 675, trophy 610, auto 545, chat 480, setting
		// 415 and quit 350, and zIndex rises by one from -50 to -44 in the same order.
		Buttons butTracker = transform.gameObject.AddComponent<Buttons>();
		butTracker.btnName = "InGameButTracker";
		butTracker.zIndex = -50;
		butTracker.backgroundBorderNormal = bgButtonN;
		butTracker.backgroundBorderActive = bgButtonA;
		butTracker.border = new Rect(5, 5, 5, 5);
		butTracker.btnTextureNormal = btnTrackerN;
		butTracker.btnTextureActive = btnTrackerA;
		// The tracker button has two texture pairs in listNextTexture, the info button two and the
		// auto button three (on, off, AFK). The other buttons have none.
		butTracker.listNextTexture = new List<InputDoubleTexture>() {
			new InputDoubleTexture(btnTrackerN, btnTrackerA),
			new InputDoubleTexture(btnMapSelectN, btnMapSelectA),
		};
		butTracker.location = new Rect(740, 10, 50, 50);
		butTracker.audioClick = audioClick;
		butTracker.autoLoadLocation = true;
		butTracker.activeMove = true;
		butTracker.activeZoom = true;
		butTracker.limitButton = new Rect(50, 50, 100, 100);
		butTracker.nameFunction = "ClickChangeTracker";

		Buttons butInfor = transform.gameObject.AddComponent<Buttons>();
		butInfor.btnName = "InGameButInfor";
		butInfor.zIndex = -49;
		butInfor.backgroundBorderNormal = bgButtonN;
		butInfor.backgroundBorderActive = bgButtonA;
		butInfor.border = new Rect(5, 5, 5, 5);
		butInfor.btnTextureNormal = btnActiveMapN;
		butInfor.btnTextureActive = btnActiveMapA;
		butInfor.listNextTexture = new List<InputDoubleTexture>() {
			new InputDoubleTexture(btnActiveMapN,btnActiveMapA),
			new InputDoubleTexture(btnInforN,btnInforA),
		};
		butInfor.location = new Rect(675, 10, 50, 50);
		butInfor.audioClick = audioClick;
		butInfor.autoLoadLocation = true;
		butInfor.activeMove = true;
		butInfor.activeZoom = true;
		butInfor.limitButton = new Rect(50, 50, 100, 100);
		butInfor.nameFunction = "ClickDetailsInfor";

		Buttons butTrophy = transform.gameObject.AddComponent<Buttons>();
		butTrophy.btnName = "InGameButTrophy";
		butTrophy.zIndex = -48;
		butTrophy.backgroundBorderNormal = bgButtonN;
		butTrophy.backgroundBorderActive = bgButtonA;
		butTrophy.border = new Rect(5, 5, 5, 5);
		butTrophy.btnTextureNormal = btnTrophyN;
		butTrophy.btnTextureActive = btnTrophyA;
		butTrophy.location = new Rect(610, 10, 50, 50);
		butTrophy.audioClick = audioClick;
		butTrophy.autoLoadLocation = true;
		butTrophy.activeMove = true;
		butTrophy.activeZoom = true;
		butTrophy.limitButton = new Rect(50, 50, 100, 100);
		butTrophy.nameFunction = "ClickTrophy";

		Buttons butAuto = transform.gameObject.AddComponent<Buttons>();
		butAuto.btnName = "InGameButAuto";
		butAuto.zIndex = -47;
		butAuto.backgroundBorderNormal = bgButtonN;
		butAuto.backgroundBorderActive = bgButtonA;
		butAuto.border = new Rect(5, 5, 5, 5);
		butAuto.btnTextureNormal = btnAutoOnN;
		butAuto.btnTextureActive = btnAutoOnA;
		butAuto.listNextTexture = new List<InputDoubleTexture>() {
			new InputDoubleTexture(btnAutoOnN,btnAutoOnA),
			new InputDoubleTexture(btnAutoOffN,btnAutoOffA),
			new InputDoubleTexture(btnAFKModeN,btnAFKModeA),
		};
		butAuto.location = new Rect(545, 10, 50, 50);
		butAuto.audioClick = audioClick;
		butAuto.autoLoadLocation = true;
		butAuto.activeMove = true;
		butAuto.activeZoom = true;
		butAuto.limitButton = new Rect(50, 50, 100, 100);
		butAuto.nameFunction = "ClickAutoHandle";

		Buttons butChat = transform.gameObject.AddComponent<Buttons>();
		butChat.btnName = "InGameButChat";
		butChat.zIndex = -46;
		butChat.backgroundBorderNormal = bgButtonN;
		butChat.backgroundBorderActive = bgButtonA;
		butChat.border = new Rect(5, 5, 5, 5);
		butChat.btnTextureNormal = btnChatN;
		butChat.btnTextureActive = btnChatA;
		butChat.location = new Rect(480, 10, 50, 50);
		butChat.audioClick = audioClick;
		butChat.autoLoadLocation = true;
		butChat.activeMove = true;
		butChat.activeZoom = true;
		butChat.limitButton = new Rect(50, 50, 100, 100);
		butChat.nameFunction = "ClickChat";

		Buttons butSetting = transform.gameObject.AddComponent<Buttons>();
		butSetting.btnName = "InGameButSetting";
		butSetting.zIndex = -45;
		butSetting.backgroundBorderNormal = bgButtonN;
		butSetting.backgroundBorderActive = bgButtonA;
		butSetting.border = new Rect(5, 5, 5, 5);
		butSetting.btnTextureNormal = btnSettingN;
		butSetting.btnTextureActive = btnSettingA;
		butSetting.location = new Rect(415, 10, 50, 50);
		butSetting.audioClick = audioClick;
		butSetting.autoLoadLocation = true;
		butSetting.activeMove = true;
		butSetting.activeZoom = true;
		butSetting.limitButton = new Rect(50, 50, 100, 100);
		butSetting.nameFunction = "ClickSetting";

		Buttons butQuit = transform.gameObject.AddComponent<Buttons>();
		butQuit.btnName = "InGameButQuit";
		butQuit.zIndex = -44;
		butQuit.backgroundBorderNormal = bgButtonN;
		butQuit.backgroundBorderActive = bgButtonA;
		butQuit.border = new Rect(5, 5, 5, 5);
		butQuit.btnTextureNormal = btnQuitN;
		butQuit.btnTextureActive = btnQuitA;
		butQuit.location = new Rect(350, 10, 50, 50);
		butQuit.audioClick = audioClick;
		butQuit.autoLoadLocation = true;
		butQuit.activeMove = true;
		butQuit.activeZoom = true;
		butQuit.limitButton = new Rect(50, 50, 100, 100);
		butQuit.nameFunction = "ClickQuit";

		// The fog of war is added to mapObject rather than to this page.
		FogOfWarController fogWar = mapObject.AddComponent<FogOfWarController>();
		fogWar.sizeMap = new Vector2(76, 76);
		fogWar.textureSizeWidth = 256;
		fogWar.fogOfWarColor = new Color(0, 0, 0, 0.5f);
		// typeFogSmooth picks trilinear filtering for the fog texture; otherwise point filtering
		// is used.
		if (Modules.typeFogSmooth)
			fogWar.filterMode = FilterMode.Trilinear;
		else
			fogWar.filterMode = FilterMode.Point;
		fogWar.timeRequest = 0.5f;
		fogWar.vecDirection = new Vector2(1, 1);
		fogWar.rangeHandle = 10.0f;

		Modules.SetSpeedGame();
		if (lightSetting != null)
		{
			// This equals lightOrigin - 1 + 2 × valueLight. With lightOrigin 1.5, a valueLight of
			// 0.5 keeps 1.5, 1.0 gives 2.5 and 0 gives 0.5.
			float giaTriLight = lightOrigin + 1 - (1.0f - Modules.valueLight) * 2;
			lightSetting.intensity = giaTriLight;
		}

		// CreateSynData runs on any peer that has a network manager. Each later step returns early
		// unless this peer is the authority, and CreateCreepForest also returns when
		// Modules.setNoForest is set.
		CreateSynData();
		CreateCheckGameOver();
		CreateListHero();
		CreateCreepLan();
		CreateCreepRoshan();
		CreateCreepForest();
		CreateLaneHero();
	}

	/// <summary>
	/// Tạo nút hồi sinh tướng.
	/// </summary>
	public void CreateButtonReborn(int cool, int indexHero)
	{
		// Guards against duplicates. If a reborn button for this hero index already exists, the
		// call is ignored and that button keeps its current cooldown.
		Buttons[] buttons = transform.gameObject.GetComponents<Buttons>();
		foreach (Buttons button in buttons)
		{
			if (button.btnName == "InGameButReborn" + indexHero.ToString())
			{
				return;
			}
		}
		Buttons buttonReborn = transform.gameObject.AddComponent<Buttons>();
		// The name carries the hero index, for example "InGameButReborn3". RemoveButtonReborn
		// finds the button by the same string.
		buttonReborn.btnName = "InGameButReborn" + indexHero.ToString();
		buttonReborn.backgroundBorderNormal = bgButtonN;
		buttonReborn.backgroundBorderActive = bgButtonA;
		buttonReborn.border = new Rect(5, 5, 5, 5);
		buttonReborn.btnTextureNormal = btnRebornN;
		buttonReborn.btnTextureActive = btnRebornA;
		// All reborn buttons share this location, and showAway is true only for the local player's
		// own index.
		buttonReborn.location = new Rect(740, 420, 50, 50);
		buttonReborn.audioClick = audioClick;
		buttonReborn.autoLoadLocation = true;
		buttonReborn.activeMove = true;
		buttonReborn.activeZoom = true;
		buttonReborn.limitButton = new Rect(50, 50, 100, 100);
		buttonReborn.showAway = indexHero == Modules.indexMyPlayer ? true : false;
		// mesCoolDone names RemoveButtonReborn, and valueSend carries the hero index that method
		// takes.
		buttonReborn.mesCoolDone = "RemoveButtonReborn";
		buttonReborn.valueSend = indexHero;
		buttonReborn.fontText = fontTextButton;
		buttonReborn.styleText = FontStyle.Bold;
		buttonReborn.anchorText = TextAnchor.MiddleCenter;
		buttonReborn.sizeText = 20;
		buttonReborn.outlineText = 2;
		buttonReborn.colorFrontCool = new Color(1, 0, 0, 0.5f);
		buttonReborn.SetButtonCooldown(cool);
	}

	void RemoveButtonReborn(int indexHero)
	{
		// Finds the reborn button for this index, revives the hero, stores the button's location,
		// then removes the component. If no such button exists, nothing happens and the hero is
		// not revived.
		Buttons[] buttons = transform.gameObject.GetComponents<Buttons>();
		foreach (Buttons button in buttons)
		{
			if (button.btnName == "InGameButReborn" + indexHero.ToString())
			{
				RebornHero(indexHero);
				button.SaveLocation();
				Destroy(button);
				break;
			}
		}
	}

	public void RebornHero(int indexHero)
	{
		// Does nothing once the game is over.
		if (Modules.gameOver) return;
		if (Modules.onlineMode)
		{
			// A Photon client that is not the master asks the master with AskedRebornHeroP and
			// stops. Only the authority reaches CreateHero.
			if (PhotonNetwork.isNonMasterClientInRoom)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedRebornHeroP", PhotonTargets.MasterClient, indexHero);
			}
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (Network.isClient)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedRebornHero", RPCMode.Server, indexHero);
			}
			if (!Network.isServer) return;
		}
		CreateHero(indexHero);
	}

	/// <summary>
	/// Tạo tướng, khi bắt đầu game hay đã chết trước đó.
	/// </summary>
	void CreateHero(int indexHero)
	{
		// Spawns one hero on the authority, restores its reborn state and tells the other peers.
		// Team 2 uses pointHeroTeam2, and every other team value uses pointHeroTeam1.
		int team = Modules.teamPlay[indexHero];
		Vector3 pointCreate = new Vector3(pointHeroTeam1.x + Random.Range(-radiusPointHero, radiusPointHero), pointHeroTeam1.y, pointHeroTeam1.z + Random.Range(-radiusPointHero, radiusPointHero));
		if (team == 2)
			pointCreate = new Vector3(pointHeroTeam2.x + Random.Range(-radiusPointHero, radiusPointHero), pointHeroTeam2.y, pointHeroTeam2.z + Random.Range(-radiusPointHero, radiusPointHero));
		RaycastHit hitInfo;
		// The ray starts at the spawn point's own height and points down, so the ground must lie
		// below it. On a miss, the configured y is kept.
		if (Physics.Raycast(pointCreate, Vector3.down, out hitInfo, Mathf.Infinity, mapTerrain))
		{
			if (hitInfo.collider.gameObject != null)
			{
				pointCreate.y = hitInfo.point.y;
			}
		}
		// Equipment ids are comma-separated, so "12,7" gives ["12","7"]. An empty string still
		// yields one empty id, because Split returns a single element.
		string[] arrayEquip = Modules.idEquipPlay[indexHero].Split(',');
		List<string> idItems = new List<string>();
		for (int i = 0; i < arrayEquip.Length; i++)
		{
			idItems.Add(arrayEquip[i]);
		}
		// The character is built by a ChaConstruction component on this same object.
		// CreateListHero checks that it is present before calling here.
		GameObject obj = transform.GetComponent<ChaConstruction>().CreateCharacter(Modules.namePlay[indexHero], pointCreate, idItems, false);
		obj.tag = Modules.tagHero;
		obj.transform.eulerAngles = new Vector3(obj.transform.eulerAngles.x, Random.Range(0,360), obj.transform.eulerAngles.z);
		obj.transform.parent = characterContain.transform;

		ChaController chaController = obj.GetComponent<ChaController>();
		chaController.inforCharacterNow.team = team;
		// Only the hero at index 0 is flagged active, and only it gets the camera focus below.
		chaController.inforCharacterNow.active = indexHero == 0 ? true : false;
		chaController.inforCharacterNow.name = Modules.namePlay[indexHero];
		// Experience comes from expRebornHero, so a revived hero keeps what is stored there.
		// CreateListHero starts every slot at 0.
		chaController.inforCharacterNow.experience = Modules.expRebornHero[indexHero];
		chaController.inforCharacterNow.iconMap = mapHeroIcon;
		chaController.effectDestroy = effectDestroyHero;

		string layerGroup = "MCG-Select";
		// A hero gets the selectable layer only when info mode is off and it is on the local
		// player's current team. Otherwise it gets the character layer.
		if (Modules.checkInfor || chaController.inforCharacterNow.team != Modules.GetTeamNow()) layerGroup = "MCG-Character";
		obj.layer = LayerMask.NameToLayer(layerGroup);

		string itemFromOld = string.Empty;
		// itemRebornHero holds items to give back on revival, and null (CreateListHero's initial
		// value) means none. Each item is added to the hero, its itemSetup applied and effects
		// refreshed. Its id is joined into itemFromOld with ';', so ids 3 and 8 give "3;8", which
		// is sent to the other peers.
		if (Modules.itemRebornHero[indexHero] != null)
		{
			for (int i = 0; i < Modules.itemRebornHero[indexHero].Count; i++)
			{
				chaController.itemsGame.Add(Modules.itemRebornHero[indexHero][i]);
				EquipInGame it = Modules.itemRebornHero[indexHero][i].GetComponent<EquipInGame>();
				chaController.inforCharacterUse.Add(it.itemSetup, true);
				chaController.UpdateAllEffect(true);
				itemFromOld += it.id;
				if (i < Modules.itemRebornHero[indexHero].Count - 1)
					itemFromOld += ";";
			}
		}

		TitleCharacter titleCharacter = obj.gameObject.AddComponent<TitleCharacter>();
		titleCharacter.radiusActive = 5;
		titleCharacter.titleCharacterHero = titleCharacterHero;
		titleCharacter.titleCharacterOther = titleCharacterOther;
		titleCharacter.effectLevelUp = effectLevelUp;
		// Name colours: team 1 is green and team 2 is red.
		titleCharacter.nameColor = new List<InputColorNameTeam>() {
			new InputColorNameTeam(1, Color.green),
			new InputColorNameTeam(2, Color.red),
		};

		// The hero reveals fog for its own team within radius 5.
		RegisterFogOfWar regFogObjAdd = obj.gameObject.AddComponent<RegisterFogOfWar>();
		regFogObjAdd.numberTeam = team;
		regFogObjAdd.radiusFog = 5;

		AIAutoAttack aiAttackHero = obj.gameObject.GetComponent<AIAutoAttack>();
		// autoHandle holds each slot's auto mode string. It goes to the attack AI here, and for
		// slots with an address also to the hero AI below.
		aiAttackHero.usingNow = Modules.autoHandle[indexHero];

		AIHeroController aiHeroController = obj.gameObject.AddComponent<AIHeroController>();
		aiHeroController.pointHome = pointCreate;
		aiHeroController.shopForest = listShopGame[0];
		if (team == 2)
			aiHeroController.shopForest = listShopGame[1];
		aiHeroController.routeHumanTop = routeHumanTop;
		aiHeroController.routeHumanMid = routeHumanMid;
		aiHeroController.routeHumanBot = routeHumanBot;
		aiHeroController.routeDeathTop = routeDeathTop;
		aiHeroController.routeDeathMid = routeDeathMid;
		aiHeroController.routeDeathBot = routeDeathBot;

		// Only slots with a non-empty address are marked as players. The exact string "AFKMode"
		// also switches the hero AI into AFK mode at once.
		if (Modules.addressPlay[indexHero] != string.Empty)
		{
			aiHeroController.isPlayer = true;
			aiHeroController.usingNow = Modules.autoHandle[indexHero];
			if (aiHeroController.usingNow == "AFKMode")
				aiHeroController.SetAFKMode();
		}

		// Hero 0 is focused and selected by the camera if a CameraController is present.
		if (indexHero == 0)
		{
			CameraController cameraController = transform.GetComponent<CameraController>();
			if (cameraController != null)
			{
				cameraController.SetPointFocus(obj.transform);
				cameraController.SelectObjectComman(obj);
			}
		}

		// Other peers receive what they need to spawn the same hero: address, name, team,
		// equipment string, experience, final position and rotation, game speed and the ';'-joined
		// restored items. The Photon and Network calls send the same nine arguments in the same
		// order.
		if (Modules.onlineMode)
		{
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendCreateHeroP", PhotonTargets.Others,
				                                                  Modules.addressPlay[indexHero],
				                                                  Modules.namePlay[indexHero],
				                                                  Modules.teamPlay[indexHero],
				                                                  Modules.idEquipPlay[indexHero],
				                                                  Modules.expRebornHero[indexHero],
				                                                  obj.transform.position,
				                                                  obj.transform.rotation,
				                                                  Modules.valueSpeed,
				                                                  itemFromOld
				                                                  );
		}
		else
		{
			if (Modules.networkManager != null)
				Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendCreateHero", RPCMode.Others,
				                                                  Modules.addressPlay[indexHero],
				                                                  Modules.namePlay[indexHero],
				                                                  Modules.teamPlay[indexHero],
				                                                  Modules.idEquipPlay[indexHero],
				                                                  Modules.expRebornHero[indexHero],
				                                                  obj.transform.position,
				                                                  obj.transform.rotation,
				                                                  Modules.valueSpeed,
				                                                  itemFromOld
				                                                  );
		}
	}

	/// <summary>
	/// Hồi sinh tướng dần qua button.
	/// </summary>
	void CreateReborn(int index)
	{
		// The local player and empty-address slots get a local reborn button with the stored
		// cooldown. Any other player's slot is sent to the other peers as SendMesRebornHero(P)
		// with that cooldown and index.
		if (index == Modules.indexMyPlayer)
		{
			CreateButtonReborn(Modules.coolRebornHero[index], index);
		}
		else
		{
			if (Modules.addressPlay[index] == string.Empty)
			{
				CreateButtonReborn(Modules.coolRebornHero[index], index);
			}
			else
			{
				if (Modules.onlineMode)
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendMesRebornHeroP", PhotonTargets.Others, Modules.coolRebornHero[index], index);
				}
				else
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendMesRebornHero", RPCMode.Others, Modules.coolRebornHero[index], index);
				}
			}
		}
	}

	/// <summary>
	/// Tạo khu vực đồng bộ dữ liệu, hoặc nhận dữ liệu đồng bộ.
	/// </summary>
	void CreateSynData()
	{
		// Needs the network manager object. It adds SynchronousData there and copies every prefab
		// and list that component holds, with no authority check, unlike the steps after it.
		if (Modules.networkManager == null) return;
		SynchronousData synData = Modules.networkManager.AddComponent<SynchronousData>();
		synData.creepHumanALevel1 = creepHumanALevel1;
		synData.creepHumanALevel2 = creepHumanALevel2;
		synData.creepHumanALevel3 = creepHumanALevel3;
		synData.creepHumanBLevel1 = creepHumanBLevel1;
		synData.creepHumanBLevel2 = creepHumanBLevel2;
		synData.creepHumanBLevel3 = creepHumanBLevel3;
		synData.creepHumanC = creepHumanC;
		synData.creepDeathALevel1 = creepDeathALevel1;
		synData.creepDeathALevel2 = creepDeathALevel2;
		synData.creepDeathALevel3 = creepDeathALevel3;
		synData.creepDeathBLevel1 = creepDeathBLevel1;
		synData.creepDeathBLevel2 = creepDeathBLevel2;
		synData.creepDeathBLevel3 = creepDeathBLevel3;
		synData.creepDeathC = creepDeathC;
		synData.creepRoshan = creepRoshan;
		synData.creepForest = creepForest;
		synData.listBullet = listBullet;
		synData.listBulletSkill = listBulletSkill;
		synData.mapHeroIcon = mapHeroIcon;
		synData.titleCharacterHero = titleCharacterHero;
		synData.titleCharacterOther = titleCharacterOther;
		synData.listShopGame = listShopGame;
		synData.effectDestroyHero = effectDestroyHero;
		synData.effectLevelUp = effectLevelUp;
	}

	void CreateCheckGameOver()
	{
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (!Network.isServer) return;
		}
		// Each main house gets a CheckGameOver component; peers that are not the authority add
		// none.
		for (int i = 0; i < listMainHouse.Count; i++)
		{
			listMainHouse[i].AddComponent<CheckGameOver>();
		}
	}

	/// <summary>
	/// Tạo danh sách các tướng.
	/// </summary>
	void CreateListHero()
	{
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (!Network.isServer) return;
		}
		// Also needs the network manager. Without it, no slot list is filled and no hero is
		// created.
		if (Modules.networkManager == null) return;
		for (int i = 0; i < Modules.addressPlay.Count; i++)
		{
			// Default reborn state for slot i: cooldown 0, experience 0, null items, empty skill
			// names and code -1. These Adds must come before CreateHero(i), which reads
			// expRebornHero[i] and itemRebornHero[i].
			Modules.coolRebornHero.Add(0);
			Modules.expRebornHero.Add(0.0f);
			Modules.itemRebornHero.Add(null);
			Modules.nameHeroSkillUsing.Add(string.Empty);
			Modules.nameButSkillUsing.Add(string.Empty);
			Modules.codeSkillUsing.Add(-1);
			// Without a ChaConstruction component the lists are still filled, but no trophy entry
			// or hero is created.
			if (transform.GetComponent<ChaConstruction>() != null)
			{
				int team = Modules.teamPlay[i];
				Modules.inforTrophy.Add(new InforTrophyGame(Modules.namePlay[i], team, 1, 0, 0, 0));
				CreateHero(i);
			}
		}
	}

	void CreateCreepRoshan()
	{
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (!Network.isServer) return;
		}
		// A single Roshan spawner, first at 0 s and then every 300 s, at pointRoshan with onGround
		// set and groundCollider as its mask.
		AICreateRoshan aiCreateRoshan = transform.gameObject.AddComponent<AICreateRoshan>();
		aiCreateRoshan.creepObject = creepRoshan;
		aiCreateRoshan.tranParent = tranParent;
		aiCreateRoshan.timeBegin = 0.0f;
		aiCreateRoshan.timeRepeat = 300.0f;
		aiCreateRoshan.pointCreate = pointRoshan.position;
		aiCreateRoshan.onGround = true;
		aiCreateRoshan.groundCollider = groundCollider;
	}

	void CreateCreepLan()
	{
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (!Network.isServer) return;
		}

		// Each side and lane gets three spawners: kind A (limitObject 2), kind B (1) and kind C
		// (1). A and B start at timeCreateCreeep (30 s) and repeat every 30 s. C starts at 90 + 30
		// = 120 s and repeats every 90 s. The six mid spawners are always added.
		AICreateCreepLan aiHANormal = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHANormal.creepObject = new List<GameObject>() {
			creepHumanALevel1,
			creepHumanALevel2,
			creepHumanALevel3,
		};
		aiHANormal.codeCreep = new List<string>() {
			"HA1",
			"HA2",
			"HA3",
		};
		// listHouse has the same three-entry length as creepObject and codeCreep. It is empty at
		// index 0, holds this lane's own house of the same kind at 1, and holds all six houses of
		// the tier at 2. Human spawners take T2 houses and Death spawners take T1.
		aiHANormal.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT2MA,
			},
			new List<GameObject>() {
				houseCreepT2MA,
				houseCreepT2MB,
				houseCreepT2TA,
				houseCreepT2TB,
				houseCreepT2BA,
				houseCreepT2BB,
			}
		};
		aiHANormal.tranParent = tranParent;
		aiHANormal.timeBegin = timeCreateCreeep;
		aiHANormal.timeRepeat = 30.0f;
		aiHANormal.limitObject = 2;
		aiHANormal.pointRoute = routeHumanMid;
		aiHANormal.radiusCreate = 0.5f;
		aiHANormal.onGround = true;
		aiHANormal.groundCollider = groundCollider;

		AICreateCreepLan aiHBNormal = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHBNormal.creepObject = new List<GameObject>() {
			creepHumanBLevel1,
			creepHumanBLevel2,
			creepHumanBLevel3,
		};
		aiHBNormal.codeCreep = new List<string>() {
			"HB1",
			"HB2",
			"HB3",
		};
		aiHBNormal.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT2MB,
			},
			new List<GameObject>() {
				houseCreepT2MA,
				houseCreepT2MB,
				houseCreepT2TA,
				houseCreepT2TB,
				houseCreepT2BA,
				houseCreepT2BB,
			}
		};
		aiHBNormal.tranParent = tranParent;
		aiHBNormal.timeBegin = timeCreateCreeep;
		aiHBNormal.timeRepeat = 30.0f;
		aiHBNormal.limitObject = 1;
		aiHBNormal.pointRoute = routeHumanMid;
		aiHBNormal.radiusCreate = 0.5f;
		aiHBNormal.onGround = true;
		aiHBNormal.groundCollider = groundCollider;

		AICreateCreepLan aiHCNormal = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHCNormal.creepObject = new List<GameObject>() {
			creepHumanC,
		};
		aiHCNormal.codeCreep = new List<string>() {
			"HC",
		};
		// C spawners have one prefab, one code and one empty house list.
		aiHCNormal.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
		};
		aiHCNormal.tranParent = tranParent;
		aiHCNormal.timeBegin = 90 + timeCreateCreeep;
		aiHCNormal.timeRepeat = 90.0f;
		aiHCNormal.limitObject = 1;
		aiHCNormal.pointRoute = routeHumanMid;
		aiHCNormal.radiusCreate = 0.5f;
		aiHCNormal.onGround = true;
		aiHCNormal.groundCollider = groundCollider;

		AICreateCreepLan aiDANormal = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDANormal.creepObject = new List<GameObject>() {
			creepDeathALevel1,
			creepDeathALevel2,
			creepDeathALevel3,
		};
		aiDANormal.codeCreep = new List<string>() {
			"DA1",
			"DA2",
			"DA3",
		};
		aiDANormal.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT1MA,
			},
			new List<GameObject>() {
				houseCreepT1MA,
				houseCreepT1MB,
				houseCreepT1TA,
				houseCreepT1TB,
				houseCreepT1BA,
				houseCreepT1BB,
			}
		};
		aiDANormal.tranParent = tranParent;
		aiDANormal.timeBegin = timeCreateCreeep;
		aiDANormal.timeRepeat = 30.0f;
		aiDANormal.limitObject = 2;
		aiDANormal.pointRoute = routeDeathMid;
		aiDANormal.radiusCreate = 0.5f;
		aiDANormal.onGround = true;
		aiDANormal.groundCollider = groundCollider;

		AICreateCreepLan aiDBNormal = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDBNormal.creepObject = new List<GameObject>() {
			creepDeathBLevel1,
			creepDeathBLevel2,
			creepDeathBLevel3,
		};
		aiDBNormal.codeCreep = new List<string>() {
			"DB1",
			"DB2",
			"DB3",
		};
		aiDBNormal.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT1MB,
			},
			new List<GameObject>() {
				houseCreepT1MA,
				houseCreepT1MB,
				houseCreepT1TA,
				houseCreepT1TB,
				houseCreepT1BA,
				houseCreepT1BB,
			}
		};
		aiDBNormal.tranParent = tranParent;
		aiDBNormal.timeBegin = timeCreateCreeep;
		aiDBNormal.timeRepeat = 30.0f;
		aiDBNormal.limitObject = 1;
		aiDBNormal.pointRoute = routeDeathMid;
		aiDBNormal.radiusCreate = 0.5f;
		aiDBNormal.onGround = true;
		aiDBNormal.groundCollider = groundCollider;

		AICreateCreepLan aiDCNormal = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDCNormal.creepObject = new List<GameObject>() {
			creepDeathC,
		};
		aiDCNormal.codeCreep = new List<string>() {
			"DC",
		};
		aiDCNormal.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
		};
		aiDCNormal.tranParent = tranParent;
		aiDCNormal.timeBegin = 90 + timeCreateCreeep;
		aiDCNormal.timeRepeat = 90.0f;
		aiDCNormal.limitObject = 1;
		aiDCNormal.pointRoute = routeDeathMid;
		aiDCNormal.radiusCreate = 0.5f;
		aiDCNormal.onGround = true;
		aiDCNormal.groundCollider = groundCollider;

		// With setOnlyMid only the six mid spawners exist. Otherwise twelve more follow for the
		// top and bottom lanes, 18 in all.
		if (Modules.setOnlyMid) return;

		// Top and bottom spawners repeat the mid values and change only the route and the house at
		// index 1: TA or TB for top, BA or BB for bottom.
		AICreateCreepLan aiHAHigh = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHAHigh.creepObject = new List<GameObject>() {
			creepHumanALevel1,
			creepHumanALevel2,
			creepHumanALevel3,
		};
		aiHAHigh.codeCreep = new List<string>() {
			"HA1",
			"HA2",
			"HA3",
		};
		aiHAHigh.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT2TA,
			},
			new List<GameObject>() {
				houseCreepT2MA,
				houseCreepT2MB,
				houseCreepT2TA,
				houseCreepT2TB,
				houseCreepT2BA,
				houseCreepT2BB,
			}
		};
		aiHAHigh.tranParent = tranParent;
		aiHAHigh.timeBegin = timeCreateCreeep;
		aiHAHigh.timeRepeat = 30.0f;
		aiHAHigh.limitObject = 2;
		aiHAHigh.pointRoute = routeHumanTop;
		aiHAHigh.radiusCreate = 0.5f;
		aiHAHigh.onGround = true;
		aiHAHigh.groundCollider = groundCollider;

		AICreateCreepLan aiHBHigh = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHBHigh.creepObject = new List<GameObject>() {
			creepHumanBLevel1,
			creepHumanBLevel2,
			creepHumanBLevel3,
		};
		aiHBHigh.codeCreep = new List<string>() {
			"HB1",
			"HB2",
			"HB3",
		};
		aiHBHigh.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT2TB,
			},
			new List<GameObject>() {
				houseCreepT2MA,
				houseCreepT2MB,
				houseCreepT2TA,
				houseCreepT2TB,
				houseCreepT2BA,
				houseCreepT2BB,
			}
		};
		aiHBHigh.tranParent = tranParent;
		aiHBHigh.timeBegin = timeCreateCreeep;
		aiHBHigh.timeRepeat = 30.0f;
		aiHBHigh.limitObject = 1;
		aiHBHigh.pointRoute = routeHumanTop;
		aiHBHigh.radiusCreate = 0.5f;
		aiHBHigh.onGround = true;
		aiHBHigh.groundCollider = groundCollider;

		AICreateCreepLan aiHCHigh = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHCHigh.creepObject = new List<GameObject>() {
			creepHumanC,
		};
		aiHCHigh.codeCreep = new List<string>() {
			"HC",
		};
		aiHCHigh.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
		};
		aiHCHigh.tranParent = tranParent;
		aiHCHigh.timeBegin = 90 + timeCreateCreeep;
		aiHCHigh.timeRepeat = 90.0f;
		aiHCHigh.limitObject = 1;
		aiHCHigh.pointRoute = routeHumanTop;
		aiHCHigh.radiusCreate = 0.5f;
		aiHCHigh.onGround = true;
		aiHCHigh.groundCollider = groundCollider;

		AICreateCreepLan aiHALow = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHALow.creepObject = new List<GameObject>() {
			creepHumanALevel1,
			creepHumanALevel2,
			creepHumanALevel3,
		};
		aiHALow.codeCreep = new List<string>() {
			"HA1",
			"HA2",
			"HA3",
		};
		aiHALow.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT2BA,
			},
			new List<GameObject>() {
				houseCreepT2MA,
				houseCreepT2MB,
				houseCreepT2TA,
				houseCreepT2TB,
				houseCreepT2BA,
				houseCreepT2BB,
			}
		};
		aiHALow.tranParent = tranParent;
		aiHALow.timeBegin = timeCreateCreeep;
		aiHALow.timeRepeat = 30.0f;
		aiHALow.limitObject = 2;
		aiHALow.pointRoute = routeHumanBot;
		aiHALow.radiusCreate = 0.5f;
		aiHALow.onGround = true;
		aiHALow.groundCollider = groundCollider;

		AICreateCreepLan aiHBLow = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHBLow.creepObject = new List<GameObject>() {
			creepHumanBLevel1,
			creepHumanBLevel2,
			creepHumanBLevel3,
		};
		aiHBLow.codeCreep = new List<string>() {
			"HB1",
			"HB2",
			"HB3",
		};
		aiHBLow.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT2BB,
			},
			new List<GameObject>() {
				houseCreepT2MA,
				houseCreepT2MB,
				houseCreepT2TA,
				houseCreepT2TB,
				houseCreepT2BA,
				houseCreepT2BB,
			}
		};
		aiHBLow.tranParent = tranParent;
		aiHBLow.timeBegin = timeCreateCreeep;
		aiHBLow.timeRepeat = 30.0f;
		aiHBLow.limitObject = 1;
		aiHBLow.pointRoute = routeHumanBot;
		aiHBLow.radiusCreate = 0.5f;
		aiHBLow.onGround = true;
		aiHBLow.groundCollider = groundCollider;

		AICreateCreepLan aiHCLow = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiHCLow.creepObject = new List<GameObject>() {
			creepHumanC,
		};
		aiHCLow.codeCreep = new List<string>() {
			"HC",
		};
		aiHCLow.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
		};
		aiHCLow.tranParent = tranParent;
		aiHCLow.timeBegin = 90 + timeCreateCreeep;
		aiHCLow.timeRepeat = 90.0f;
		aiHCLow.limitObject = 1;
		aiHCLow.pointRoute = routeHumanBot;
		aiHCLow.radiusCreate = 0.5f;
		aiHCLow.onGround = true;
		aiHCLow.groundCollider = groundCollider;

		AICreateCreepLan aiDAHigh = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDAHigh.creepObject = new List<GameObject>() {
			creepDeathALevel1,
			creepDeathALevel2,
			creepDeathALevel3,
		};
		aiDAHigh.codeCreep = new List<string>() {
			"DA1",
			"DA2",
			"DA3",
		};
		aiDAHigh.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT1TA,
			},
			new List<GameObject>() {
				houseCreepT1MA,
				houseCreepT1MB,
				houseCreepT1TA,
				houseCreepT1TB,
				houseCreepT1BA,
				houseCreepT1BB,
			}
		};
		aiDAHigh.tranParent = tranParent;
		aiDAHigh.timeBegin = timeCreateCreeep;
		aiDAHigh.timeRepeat = 30.0f;
		aiDAHigh.limitObject = 2;
		aiDAHigh.pointRoute = routeDeathTop;
		aiDAHigh.radiusCreate = 0.5f;
		aiDAHigh.onGround = true;
		aiDAHigh.groundCollider = groundCollider;

		AICreateCreepLan aiDBHigh = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDBHigh.creepObject = new List<GameObject>() {
			creepDeathBLevel1,
			creepDeathBLevel2,
			creepDeathBLevel3,
		};
		aiDBHigh.codeCreep = new List<string>() {
			"DB1",
			"DB2",
			"DB3",
		};
		aiDBHigh.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT1TB,
			},
			new List<GameObject>() {
				houseCreepT1MA,
				houseCreepT1MB,
				houseCreepT1TA,
				houseCreepT1TB,
				houseCreepT1BA,
				houseCreepT1BB,
			}
		};
		aiDBHigh.tranParent = tranParent;
		aiDBHigh.timeBegin = timeCreateCreeep;
		aiDBHigh.timeRepeat = 30.0f;
		aiDBHigh.limitObject = 1;
		aiDBHigh.pointRoute = routeDeathTop;
		aiDBHigh.radiusCreate = 0.5f;
		aiDBHigh.onGround = true;
		aiDBHigh.groundCollider = groundCollider;

		AICreateCreepLan aiDCHigh = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDCHigh.creepObject = new List<GameObject>() {
			creepDeathC,
		};
		aiDCHigh.codeCreep = new List<string>() {
			"DC",
		};
		aiDCHigh.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
		};
		aiDCHigh.tranParent = tranParent;
		aiDCHigh.timeBegin = 90 + timeCreateCreeep;
		aiDCHigh.timeRepeat = 90.0f;
		aiDCHigh.limitObject = 1;
		aiDCHigh.pointRoute = routeDeathTop;
		aiDCHigh.radiusCreate = 0.5f;
		aiDCHigh.onGround = true;
		aiDCHigh.groundCollider = groundCollider;

		AICreateCreepLan aiDALow = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDALow.creepObject = new List<GameObject>() {
			creepDeathALevel1,
			creepDeathALevel2,
			creepDeathALevel3,
		};
		aiDALow.codeCreep = new List<string>() {
			"DA1",
			"DA2",
			"DA3",
		};
		aiDALow.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT1BA,
			},
			new List<GameObject>() {
				houseCreepT1MA,
				houseCreepT1MB,
				houseCreepT1TA,
				houseCreepT1TB,
				houseCreepT1BA,
				houseCreepT1BB,
			}
		};
		aiDALow.tranParent = tranParent;
		aiDALow.timeBegin = timeCreateCreeep;
		aiDALow.timeRepeat = 30.0f;
		aiDALow.limitObject = 2;
		aiDALow.pointRoute = routeDeathBot;
		aiDALow.radiusCreate = 0.5f;
		aiDALow.onGround = true;
		aiDALow.groundCollider = groundCollider;

		AICreateCreepLan aiDBLow = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDBLow.creepObject = new List<GameObject>() {
			creepDeathBLevel1,
			creepDeathBLevel2,
			creepDeathBLevel3,
		};
		aiDBLow.codeCreep = new List<string>() {
			"DB1",
			"DB2",
			"DB3",
		};
		aiDBLow.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
			new List<GameObject>() {
				houseCreepT1BB,
			},
			new List<GameObject>() {
				houseCreepT1MA,
				houseCreepT1MB,
				houseCreepT1TA,
				houseCreepT1TB,
				houseCreepT1BA,
				houseCreepT1BB,
			}
		};
		aiDBLow.tranParent = tranParent;
		aiDBLow.timeBegin = timeCreateCreeep;
		aiDBLow.timeRepeat = 30.0f;
		aiDBLow.limitObject = 1;
		aiDBLow.pointRoute = routeDeathBot;
		aiDBLow.radiusCreate = 0.5f;
		aiDBLow.onGround = true;
		aiDBLow.groundCollider = groundCollider;

		AICreateCreepLan aiDCLow = transform.gameObject.AddComponent<AICreateCreepLan>();
		aiDCLow.creepObject = new List<GameObject>() {
			creepDeathC,
		};
		aiDCLow.codeCreep = new List<string>() {
			"DC",
		};
		aiDCLow.listHouse = new List<List<GameObject>>() {
			new List<GameObject>(),
		};
		aiDCLow.tranParent = tranParent;
		aiDCLow.timeBegin = 90 + timeCreateCreeep;
		aiDCLow.timeRepeat = 90.0f;
		aiDCLow.limitObject = 1;
		aiDCLow.pointRoute = routeDeathBot;
		aiDCLow.radiusCreate = 0.5f;
		aiDCLow.onGround = true;
		aiDCLow.groundCollider = groundCollider;

	}

	void CreateCreepForest()
	{
		// The forest flag is checked before the authority check; either one ends the method.
		if (Modules.setNoForest) return;
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (!Network.isServer) return;
		}
		// Iterating a Transform yields its direct children, so each child of pointCreepForest gets
		// its own spawner; five children give five spawners.
		foreach (Transform pointForest in pointCreepForest)
		{
			AICreateCreepForest aiCreateCreepMid = transform.gameObject.AddComponent<AICreateCreepForest>();
			// GetInstanceID makes this name different for each spawner on the same object.
			aiCreateCreepMid.creepName = "CreepForest" + aiCreateCreepMid.GetInstanceID();
			aiCreateCreepMid.creepForest = creepForest;
			aiCreateCreepMid.tranParent = tranParent;
			aiCreateCreepMid.timeBegin = 90.0f;
			aiCreateCreepMid.timeRepeat = 90.0f;
			aiCreateCreepMid.pointCreate = pointForest.position;
			aiCreateCreepMid.onGround = true;
			aiCreateCreepMid.groundCollider = groundCollider;
		}
	}

	void CreateLaneHero()
	{
		// Sets each slot's lane in Modules.lanePlay, on the authority only.
		if (Modules.onlineMode)
		{
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (!Network.isServer) return;
		}
		if (Modules.setOnlyMid)
		{
			// setOnlyMid puts every slot on "M".
			for (int i = 0; i < Modules.lanePlay.Count; i++)
			{
				Modules.lanePlay[i] = "M";
			}
		}
		else
		{
			List<int> memberTeam1 = new List<int>(){ };
			List<int> memberTeam2 = new List<int>(){ };
			for (int i = 0; i < Modules.teamPlay.Count; i++)
			{
				// Team 1 is split from every other team value. Each side is shuffled, then dealt
				// M, T, B in turn. For example, team 1 shuffled to [2, 0, 5, 3] gives slot 2 M,
				// slot 0 T, slot 5 B and slot 3 M. lanePlay must already have an entry for every
				// index of teamPlay.
				if (Modules.teamPlay[i] == 1)
				{
					memberTeam1.Add(i);
				}
				else
				{
					memberTeam2.Add(i);
				}
			}
			Modules.ShuffleListInt(memberTeam1);
			Modules.ShuffleListInt(memberTeam2);

			List<string> arrLane = new List<string>() {
				"M",
				"T",
				"B",
			};
			int indexLane = 0;
			for (int i = 0; i < memberTeam1.Count; i++)
			{
				Modules.lanePlay[memberTeam1[i]] = arrLane[indexLane];
				indexLane++;
				if (indexLane >= arrLane.Count) indexLane = 0;
			}
			indexLane = 0;
			for (int i = 0; i < memberTeam2.Count; i++)
			{
				Modules.lanePlay[memberTeam2[i]] = arrLane[indexLane];
				indexLane++;
				if (indexLane >= arrLane.Count) indexLane = 0;
			}
		}
	}

	void SaveDataMenu()
	{
		// Stores the current location of the minimap and of every button, including any reborn
		// buttons still present.
		MapController mapController = transform.GetComponent<MapController>();
		if (mapController != null)
		{
			mapController.SaveLocation();
		}
		Buttons[] buttons = transform.gameObject.GetComponents<Buttons>();
		foreach (Buttons button in buttons)
		{
			button.SaveLocation();
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Because of the else-if, a frame with a left click never handles Escape.
		if (Input.GetMouseButtonDown(0))
		{
			// After game over, any left click closes the page.
			if (Modules.gameOver)
			{
				TapClosePage();
			}
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Modules.gameOver)
			{
				TapClosePage();
			}
			else if (!Modules.gamePlay)
			{
				Modules.ResumeGame();
				if (Modules.onlineMode)
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendResumeGameP", PhotonTargets.Others);
				}
				else
				{
					if (Modules.networkManager != null)
						Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendResumeGame", RPCMode.Others);
				}
			}
			else
			{
				// While a page effect is still running Escape is ignored; otherwise it opens the
				// quit confirmation.
				if (!Modules.HandleEffectFinish(transform))
					return;
				ClickQuit();
			}
		}
	}

	void TapClosePage()
	{
		// Starts the close effect and queues "quitGame"; clickQuit keeps repeated clicks from
		// restarting it.
		if (clickQuit)
			return;
		Modules.EffectClosePage(transform);
		nameClick = "quitGame";
		clickQuit = true;
	}

	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so timeGame advances by that
		// amount each step.
		Modules.timeGame += Time.deltaTime;
		if (nameClick != string.Empty)
		{
			// Pending actions wait until the page effect is done and no message box is shown.
			if (Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform))
			{
				// After OK, the authority ends the match for its own team with false through
				// CheckGameOver.OverGame. A client instead closes its page and switches to
				// "quitGame", which a later step handles once the close effect is done.
				if (nameClick == "closeMessageBox")
				{
					if (Modules.onlineMode)
					{
						if (PhotonNetwork.isMasterClient)
						{
							CheckGameOver.OverGame(Modules.teamPlay[Modules.indexMyPlayer], false);
						}
						else if (PhotonNetwork.isNonMasterClientInRoom)
						{
							Modules.EffectClosePage(transform);
							nameClick = "quitGame";
						}
					}
					else
					{
						if (Network.isServer)
						{
							CheckGameOver.OverGame(Modules.teamPlay[Modules.indexMyPlayer], false);
						}
						else if (Network.isClient)
						{
							Modules.EffectClosePage(transform);
							nameClick = "quitGame";
						}
					}
				}
				else if (nameClick == "quitGame")
				{
					// Saves the layout before leaving, then asks NetworkManager to cancel the
					// host. nameClick is cleared so this runs only once.
					SaveDataMenu();
					if (Modules.networkManager != null)
					{
						Modules.networkManager.GetComponent<NetworkManager>().CancelHostClick();
					}
					nameClick = string.Empty;
				}
			}
		}
		// Polled every fixed step, and does nothing unless a confirmation is pending.
		HandleButtonMessageBox();
	}

	void ClickTrophy()
	{
		// A peer that is not the authority asks the authority for trophy data and stops; the
		// authority shows its box directly.
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isNonMasterClientInRoom)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedGetInforTrophyP", PhotonTargets.MasterClient, Modules.indexMyPlayer);
			}
			if (!PhotonNetwork.isMasterClient) return;
		}
		else
		{
			if (Network.isClient)
			{
				if (Modules.networkManager != null)
					Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedGetInforTrophy", RPCMode.Server, Modules.indexMyPlayer);
			}
			if (!Network.isServer) return;
		}
		ShowQuickInforUpdate();
	}

	void ClickChat()
	{
		if (Modules.networkManager != null)
		{
			ChatManager.OnOffChatBox(true, Modules.networkManager.gameObject, string.Empty);
		}
	}

	void ShowQuickInforUpdate()
	{
		// Shows the local player's trophy data and schedules a refresh in 1 s.
		Modules.ShowQuickInforBox(transform, Modules.GetInforTrophyGame(Modules.indexMyPlayer), Vector2.zero, 550);
		Invoke("UpdateQuickInforBox", 1f);
		Modules.trophyShow = true;
	}

	void UpdateQuickInforBox()
	{
		// Refreshes once a second while trophyShow is set and the box is open. Once the box is
		// closed, the flag is cleared and the loop ends.
		if (Modules.trophyShow && Modules.QuickInforIsShow(transform))
		{
			ShowQuickInforUpdate();
		}
		else
		{
			Modules.trophyShow = false;
		}
	}

	void ClickQuit()
	{
		// An open trophy box is closed first so the confirmation shows alone.
		if (Modules.QuickInforIsShow(transform))
		{
			Modules.CloseQuickInforBox(transform);
		}
		List<string> listBut = new List<string>() {
			AllTextLanguage.menuButOK[Modules.language],
			AllTextLanguage.menuButCancel[Modules.language],
		};
		// Set before showing the box so HandleButtonMessageBox starts polling.
		mesClickListBut = true;
		Modules.ShowMessageBox(transform, AllTextLanguage.gameTitleBackMenu[Modules.language],
		                       AllTextLanguage.gameContentBackMenu[Modules.language], listBut);
	}

	void HandleButtonMessageBox()
	{
		if (mesClickListBut)
		{
			// An empty value means no button has been pressed yet. OK is matched against every
			// language's OK text, and any other answer only resets the box.
			string messageData = Modules.GetValueMessageBox(transform);
			if (messageData != string.Empty)
			{
				mesClickListBut = false;
				if (AllTextLanguage.menuButOK.Contains(messageData))
				{
					nameClick = "closeMessageBox";
				}
				Modules.ResetValueMessageBox(transform);
			}
		}
	}

	void OnDestroy()
	{
		// Cancels every pending Invoke on this behaviour: the gold tick, the 30 s watchdog and the
		// trophy refresh.
		CancelInvoke();
	}
}
