/*
 * Runs the main menu scene. Start plays the open effect and SetupPage builds the hero, horse,
 * logo, 2D buttons, texts and light. Update turns a short mouse press-and-release into a click
 * only when no 2D button, joystick, running effect or message box claims it. FixedUpdate then
 * raycasts into the 3D buttons and dispatches by object name. Most actions save the button
 * layouts, start the close effect and set nameClick, and FixedUpdate acts on nameClick only once
 * the effect is done and no box is shown. Quit goes through an OK/Cancel box read by
 * HandleButtonMessageBox.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageMenu: MonoBehaviour {
	
	public List<Texture> imgLogoGame = new List<Texture>();
	
	public List<InputDoubleTexture> btnGetDiamond = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnRanking = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnShare = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnRating = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnOther = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnOnline = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnOffline = new List<InputDoubleTexture>();
	
	public Texture bgBoardInforSetting;
	public Texture bgContentInforSetting;
	public Texture bgButCloseNormal;
	public Texture bgButCloseActive;
	public Texture bgButLongNormal;
	public Texture bgButLongActive;
	public Texture bgButShortNormal;
	public Texture bgButShortActive;
	public Texture bgVolume;
		
	public AudioClip backgroundMusic;
	public AudioClip audioClick;
	public List<AudioClip> listAudioSub = new List<AudioClip>();
	/// <summary>
	/// Range, in FixedUpdate steps, of the random gap between ambient sub-clips; the first clip
	/// waits for the initial timePlaySub of 100 steps.
	/// </summary>
	public Vector2 rangRandomAudio = new Vector2(100f, 200f);
	/// <summary>
	/// Counts FixedUpdate steps since the last ambient clip.
	/// </summary>
	private int runTime = 0;
	private int timePlaySub = 100;
	
	public Font fontTextTile;
	public Font fontTextLabel;
	public Font fontTextButton;
	
	private RaycastHit hit;
	public LayerMask layerButton;
	
	public bool usingButton2D = true;
	
	public Light lightSetting;				// Đèn Chiếu Sáng
	/// <summary>
	/// Base intensity that SetupPage adjusts by Modules.valueLight.
	/// </summary>
	public float lightOrigin;				// Intensity Nguyên Thủy
	
	/// <summary>
	/// nameClick holds a pending action that FixedUpdate runs once the page is idle; inforClick
	/// holds the name of the clicked 3D object for ClickMenu.
	/// </summary>
	private string nameClick = string.Empty;
	private string inforClick = string.Empty;
	
	public TextMesh textCreateGame;
	public TextMesh textHeroConstruction;
	public TextMesh textOption;
	public TextMesh textInformation;
	public TextMesh textQuit;
	
	public DBConnection myConnect;
	/// <summary>
	/// Kept so ClickOnOffline can change this button's image and label; it is replaced each time
	/// CreateAllButtonMenu runs.
	/// </summary>
	private Buttons bOnOffline = null;
	
	/// <summary>
	/// Set by Update on mouse release and consumed once by FixedUpdate, which performs the physics
	/// raycast.
	/// </summary>
	private bool bClick = false;
	private Vector2 mouseDown;
	private GameObject objectClick;
	/// <summary>
	/// Null until the settings board is first opened; ClickSettingGame uses it to choose between
	/// creating the board and closing it.
	/// </summary>
	private BoardInforSetting boardSetting = null;
	/// <summary>
	/// True only while the quit box this component showed awaits an answer.
	/// </summary>
	private bool mesClickListBut = false;
	
	void Start (){
		Modules.EffectOpenPage(transform);
		SetupPage();
	}

	// SetupPage
	public void SetupPage (){
		// Leaves any Photon session when the menu opens.
		if (PhotonNetwork.connected) {
			PhotonNetwork.Disconnect();
		}
		myConnect.UpdateScore();
		
		Modules.chatShow = false;
		Modules.checkInfor = false;
		Modules.PlayAudioClipLoop(backgroundMusic, transform, true);
		
		ScenesController sController = gameObject.AddComponent<ScenesController>();		// Move Background
		sController.giaSoMoveMap = 0f;
		
		GameObject hero = GetComponent<ChaConstruction>().CreateCharacter("HeroShow", new Vector3(-0.75f, 0f, -1f),
			null, true);
		
		ChaController heroControl = hero.GetComponent<ChaController>();
		// The horse is spawned only when the hero has a ChaController that references a horse
		// prefab.
		if (heroControl != null && heroControl.horse != null) {
			GameObject horse = Instantiate(heroControl.horse, new Vector3(1.25f, 0f, -0.75f), Quaternion.Euler(0, -35f, 0)) as GameObject;
			horse.name = "HorseHero";
		}
		
		Buttons bLogo = gameObject.AddComponent<Buttons>();					// Button Logo Game
		bLogo.btnName = "MenuLogoGame";
		bLogo.zIndex = 1;
		// imgLogoGame must hold at least one texture: entry 0 serves as both states, and every
		// entry is added to listTextureNormal.
		bLogo.btnTextureNormal = imgLogoGame[0];
		bLogo.btnTextureActive = imgLogoGame[0];
		for (int i = 0; i < imgLogoGame.Count; ++i) {
			bLogo.listTextureNormal.Add(imgLogoGame[i]);
		}
		bLogo.location = new Rect(540f, 20f, 240f, 140f);
		bLogo.activeMove = true;
		bLogo.autoLoadLocation = true;
		// Thông số đặc biệt
		bLogo.timeMore = 20;
		
		// Builds the six 2D buttons when usingButton2D is set, and fills the menu texts in the
		// current language.
		UpdateSetting();
		
		Modules.SetSpeedGame();
		
		// Đèn Chiếu Sáng
		if (lightSetting != null) {
			// Example: with lightOrigin 1, valueLight 1 gives 1 + 1 - 0 = 2 and valueLight 0.5
			// gives 1 + 1 - 1 = 1; each 0.1 drop in valueLight lowers intensity by 0.2.
			float valueL = lightOrigin + 1f - (1f - Modules.valueLight) * 2f;
			lightSetting.intensity = valueL;
		}
	}
	
	// CreateAllButtonMenu
	private void CreateAllButtonMenu () {
		// Button Lấy Kim Cương Miễn Phí
		Buttons bGetDiamond = gameObject.AddComponent<Buttons>();					
		// Each btn list is indexed by Modules.language, so it needs an entry for every language;
		// textOne is the normal texture and textTwo the active one. nameFunction names one of the
		// Click methods below.
		bGetDiamond.btnName = "MenuButGetDiamond";
		bGetDiamond.zIndex = 2;
		bGetDiamond.btnTextureNormal = btnGetDiamond[Modules.language].textOne;
		bGetDiamond.btnTextureActive = btnGetDiamond[Modules.language].textTwo;
		// The six buttons form a row at y 400, 60 units square and 70 apart (x 20, 90, 160, 230,
		// 300, 370), with zIndex rising from 2 to 7.
		bGetDiamond.location = new Rect(20f, 400f, 60f, 60f);
		bGetDiamond.activeMove = true;
		bGetDiamond.autoLoadLocation = true;
		bGetDiamond.audioClick = audioClick;
		bGetDiamond.nameFunction = "ClickGetDiamond";
		// BXH
		Buttons bRanking = gameObject.AddComponent<Buttons>();
		bRanking.btnName = "MenuButRanking";
		bRanking.zIndex = 3;
		bRanking.btnTextureNormal = btnRanking[Modules.language].textOne;
		bRanking.btnTextureActive = btnRanking[Modules.language].textTwo;
		bRanking.location = new Rect(90f, 400f, 60f, 60f);
		bRanking.activeMove = true;
		bRanking.autoLoadLocation = true;
		bRanking.audioClick = audioClick;
		bRanking.nameFunction = "ClickRanking";
		// Chia Sẻ
		Buttons bShare = gameObject.AddComponent<Buttons>();
		bShare.btnName = "MenuButShare";
		bShare.zIndex = 4;
		bShare.btnTextureNormal = btnShare[Modules.language].textOne;
		bShare.btnTextureActive = btnShare[Modules.language].textTwo;
		bShare.location = new Rect(160f, 400f, 60f, 60f);
		bShare.activeMove = true;
		bShare.autoLoadLocation = true;
		bShare.audioClick = audioClick;
		bShare.nameFunction = "ClickShare";
		// Đánh Giá
		Buttons bRating = gameObject.AddComponent<Buttons>();
		bRating.btnName = "MenuButRating";
		bRating.zIndex = 5;
		bRating.btnTextureNormal = btnRating[Modules.language].textOne;
		bRating.btnTextureActive = btnRating[Modules.language].textTwo;
		bRating.location = new Rect(230f, 400f, 60f, 60f);
		bRating.activeMove = true;
		bRating.autoLoadLocation = true;
		bRating.audioClick = audioClick;
		bRating.nameFunction = "ClickRating";
		// Game Khác
		Buttons bOther = gameObject.AddComponent<Buttons>();
		bOther.btnName = "MenuButOther";
		bOther.zIndex = 6;
		bOther.btnTextureNormal = btnOther[Modules.language].textOne;
		bOther.btnTextureActive = btnOther[Modules.language].textTwo;
		bOther.location = new Rect(300f, 400f, 60f, 60f);
		bOther.activeMove = true;
		bOther.autoLoadLocation = true;
		bOther.audioClick = audioClick;
		bOther.nameFunction = "ClickOther";
		// On Off Line
		bOnOffline = gameObject.AddComponent<Buttons>();
		bOnOffline.btnName = "MenuButOnOffline";
		bOnOffline.zIndex = 7;
		// The current mode's textures come first in listNextTexture and the other mode's second;
		// ClickOnOffline calls NextImageButton each time the mode flips.
		if (Modules.onlineMode) {
			bOnOffline.btnTextureNormal = btnOnline[Modules.language].textOne;
			bOnOffline.btnTextureActive = btnOnline[Modules.language].textTwo;
			bOnOffline.listNextTexture = new List<InputDoubleTexture>() { btnOnline[Modules.language], btnOffline[Modules.language] };
		}
		else {
			bOnOffline.btnTextureNormal = btnOffline[Modules.language].textOne;
			bOnOffline.btnTextureActive = btnOffline[Modules.language].textTwo;
			bOnOffline.listNextTexture = new List<InputDoubleTexture>() { btnOffline[Modules.language], btnOnline[Modules.language] };
		}
		bOnOffline.location = new Rect(370f, 400f, 60f, 60f);
		bOnOffline.activeMove = true;
		bOnOffline.autoLoadLocation = true;
		bOnOffline.fontText = fontTextButton;
		bOnOffline.styleText = FontStyle.Bold;
		bOnOffline.anchorText = TextAnchor.LowerCenter;
		bOnOffline.sizeText = 12;
		// Channels are written as 0–255 values over 255, for example 230/255 ≈ 0.90.
		bOnOffline.colorText = new Color(230f/255f, 160f/255f, 50f/255f);
		bOnOffline.outlineText = 2;
		bOnOffline.textContent = Modules.GetTextRegionServer();
		// Thông số đặc biệt
		bOnOffline.checkConditions = true;
		bOnOffline.audioClick = audioClick;
		bOnOffline.nameFunction = "ClickOnOffline";
	}
	
	// RemoveAllButtonMenu
	private void RemoveAllButtonMenu () {
		// Names must match the btnName values set in CreateAllButtonMenu; MenuLogoGame is not
		// listed, so the logo survives a rebuild.
		List<string> listName = new List<string>() {
			"MenuButGetDiamond", "MenuButRanking", "MenuButShare", "MenuButRating", "MenuButOther", "MenuButOnOffline"};
		Component[] listCOM = GetComponents(typeof(Component));
		foreach (Component com in listCOM) {
			if (com is Buttons && listName.Contains(((Buttons)com).btnName)) {
				// Destroy takes effect at the end of the frame, so old and new buttons both exist
				// for the rest of the frame in which UpdateSetting rebuilds them.
				Destroy(com);
			}
		}
	}
	
	// SaveDataMenu
	private void SaveDataMenu () {
		// Every Buttons component on this object, logo included, is asked to SaveLocation.
		Buttons[] listBtn = GetComponents<Buttons>();
		foreach (Buttons b in listBtn) {
			b.SaveLocation();
		}
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			// The press position is kept so that the release counts as a click only if it stays
			// within the click radius.
			mouseDown = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		
		if (Input.GetMouseButtonUp(0)) {
			Vector2 mouseUp = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			float distance = Vector2.Distance(mouseUp, mouseDown);
			
			// Example: a press at (100,100) and a release at (103,104) are 5 pixels apart; this
			// counts as a click if GetRadiusClick() returns 5 or more and nothing else claims it.
			if (distance <= Modules.GetRadiusClick() && !Modules.CheckClickButton(Input.mousePosition, transform) 
				&& !Modules.CheckStatusJoystick(transform) && Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
				bClick = true;
			}
			else {
				bClick = false;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape opens the quit box only when HandleEffectFinish returns true; otherwise the
			// key press is dropped.
			if (!Modules.HandleEffectFinish(transform)) {
				return;
			}
			ClickQuitGame();
		}
	}
	
	void FixedUpdate() {
		// When runTime reaches timePlaySub, a random clip plays at the origin and the next gap is
		// drawn from rangRandomAudio. Example: 100–200 steps, about 2–4 s at Unity's default 0.02
		// s fixed step.
		if (listAudioSub.Count > 0) {
			if (runTime >= timePlaySub) {
				runTime = 0;
				timePlaySub = (int)Random.Range(rangRandomAudio.x, rangRandomAudio.y);
				// The int overload of Random.Range excludes its maximum, so index stays within
				// 0..Count-1.
				int index = Random.Range(0, listAudioSub.Count);
				AudioSource.PlayClipAtPoint(listAudioSub[index], Vector3.zero, Modules.volumeASound);
			}
			else {
				++runTime;
			}
		}
		
		// Click Click Link
		if (nameClick != string.Empty && Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform)) {
			// Set by OK in the quit box: the first pass starts the close effect and switches to
			// quitGame, which runs only after the effect is done.
			if (nameClick == "closeMessageBox") {
				Modules.EffectClosePage(transform);
				nameClick = "quitGame";
			}
			else if (nameClick == "quitGame") {
				Application.Quit();
			}
			else if (nameClick == "createGame") {
				// Each scene load waits for the close effect started by its Click method; clearing
				// nameClick makes the load request happen once.
				Application.LoadLevel("SettingMap");
				nameClick = string.Empty;
			}
			else if (nameClick == "heroConstruction") {
				Application.LoadLevel("HeroConstruction");
				nameClick = string.Empty;
			}
			else if (nameClick == "pageHelp") {
				Application.LoadLevel("HelpPage");
				nameClick = string.Empty;
			}
			else if (nameClick == "pageGetDiamonds") {
				Application.LoadLevel("GetDiamondsPage");
				nameClick = string.Empty;
			}
			else if (nameClick == "pageRanking") {
				Application.LoadLevel("RankingPage");
				nameClick = string.Empty;
			}
			else if (nameClick == "pageOtherGame") {
				Application.LoadLevel("OtherGamePage");
				nameClick = string.Empty;
			}
		}
		
		if (bClick) {
			bClick = false;
			
			// The ray uses the mouse position at this step, not the recorded release point, and
			// hits only colliders on layerButton.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerButton)) {
				objectClick = hit.collider.gameObject;
				CheckClickMenu();
			}
		}
		// Polled every step; it does nothing unless the quit box is awaiting an answer.
		HandleButtonMessageBox();
	}

	// CheckClickMenu
	private void CheckClickMenu () {
		// Checked again because the click was recorded earlier in Update and the page state may
		// have changed since.
		if (!Modules.EffectPageIsDone(transform) || Modules.MessageBoxIsShow(transform)) {
			return;
		}
		
		// The hit object needs an Animator and a first child with a TextMesh; the child's text
		// alpha is set to 1 and its color is kept.
		objectClick.GetComponent<Animator>().SetTrigger("ButtonClick");
		Color cl = objectClick.transform.GetChild(0).GetComponent<TextMesh>().color;
		objectClick.transform.GetChild(0).GetComponent<TextMesh>().color = new Color(cl.r, cl.g,  cl.b, 1f);
		
		// The object's name selects the action in ClickMenu; for example, BtnOption toggles the
		// settings board.
		inforClick = objectClick.name;
		AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		ClickMenu();
	}
	
	// ClickMenu
	private void ClickMenu () {
		// Names that match no branch do nothing, and inforClick is cleared either way.
		if (inforClick != string.Empty) {
			if (inforClick == "BtnCreateGame") {
				ClickCreateGame();
			}
			else if (inforClick == "BtnHeroConstruction") {
				ClickHeroConstruction();
			}
			else if (inforClick == "BtnOption") {
				ClickSettingGame();
			}
			else if (inforClick == "BtnInformation") {
				ClickInfomation();
			}
			else if (inforClick == "BtnQuit") {
				ClickQuitGame();
			}
			inforClick = string.Empty;
		}
	}

	// ClickCreateGame
	private void ClickCreateGame () {
		// Shared by the scene-changing Click methods: clear inforClick, save button layouts, start
		// the close effect, and let FixedUpdate load the scene once the effect ends.
		inforClick = string.Empty;
		SaveDataMenu();
		Modules.EffectClosePage(transform);
		nameClick = "createGame";
	}
	
	// ClickHeroConstruction
	private void ClickHeroConstruction () {
		inforClick = string.Empty;
		SaveDataMenu();
		Modules.EffectClosePage(transform);
		nameClick = "heroConstruction";
	}
	
	// RemoveAndSaveBoard
	private void RemoveAndSaveBoard (string name) {
		// Calls CloseBoard on every BoardInforSetting on this object whose boardName equals name;
		// the component itself is not destroyed here.
		List<string> listName = new List<string> {
			name
		};
		Component[] listCOM = GetComponents(typeof(Component));
		foreach (Component com in listCOM) {
			if (com is BoardInforSetting && listName.Contains(((BoardInforSetting)com).boardName)) {
				((BoardInforSetting)com).CloseBoard();
			}
		}
	}

	// ClickSettingGame
	private void ClickSettingGame () {
		inforClick = string.Empty;
		SaveDataMenu();
		// The first press creates and configures the board, setting objectInputMessage and
		// functionMessage to this transform and UpdateSetting, the method that rebuilds buttons
		// and texts.
		if (boardSetting == null) {
			boardSetting = gameObject.AddComponent<BoardInforSetting>();
			boardSetting.boardName = "MenuBoardSetting";
			boardSetting.zIndex = 0;
			boardSetting.typeBoard = "inforSetting";
			boardSetting.backgroundFull = bgBoardInforSetting;
			boardSetting.backgroundContent = bgContentInforSetting;
			boardSetting.location = new Rect(233f, 57f, 335f, 365f);
			boardSetting.activeMove = true;
			boardSetting.autoLoadLocation = true;
			boardSetting.fontTextTitle = fontTextTile;
			boardSetting.fontTextInfor = fontTextLabel;
			boardSetting.fontTextLabel = fontTextLabel;
			boardSetting.fontTextButton = fontTextButton;
			boardSetting.usingSpeedSetting = true;
			boardSetting.bgButClose = new InputDoubleTexture(bgButCloseNormal, bgButCloseActive);
			boardSetting.bgButLong = new InputDoubleTexture(bgButLongNormal, bgButLongActive);
			boardSetting.bgButShort1 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
			boardSetting.bgButShort2 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
			boardSetting.bgButShort3 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
			boardSetting.bgButShort4 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
			boardSetting.bgButShort5 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
			boardSetting.bgButShort6 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
			boardSetting.bgButShort7 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
			boardSetting.bgVolume = bgVolume;
			boardSetting.audioClick = audioClick;
			boardSetting.objectInputMessage = transform;
			boardSetting.functionMessage = "UpdateSetting";
			boardSetting.lightSetting = lightSetting;
			boardSetting.lightOrigin = lightOrigin;
		}
		else {
			// boardSetting keeps its reference, so later presses close the board through
			// RemoveAndSaveBoard and never create a new one.
			RemoveAndSaveBoard("MenuBoardSetting");
		}
	}
	
	// UpdateSetting
	private void UpdateSetting () {
		// Rebuilding gives the 2D buttons textures for the current Modules.language; the text
		// meshes are updated whether or not 2D buttons are in use.
		if (usingButton2D) {
			// Update Button
			RemoveAllButtonMenu();
			CreateAllButtonMenu();
		}
		// Update TextMesh
		textCreateGame.text = AllTextLanguage.menuTextCreateGame[Modules.language];
		textHeroConstruction.text = AllTextLanguage.menuTextHeroConstruction[Modules.language];
		textOption.text = AllTextLanguage.menuTextOption[Modules.language];
		textInformation.text = AllTextLanguage.menuTextInformation[Modules.language];
		textQuit.text = AllTextLanguage.menuTextQuit[Modules.language];
	}
	
	// ClickQuitGame
	private void ClickQuitGame () {
		inforClick = string.Empty;
		SaveDataMenu();
		List<string> listBut = new List<string>();
		listBut.Add(AllTextLanguage.menuButOK[Modules.language]);
		listBut.Add(AllTextLanguage.menuButCancel[Modules.language]);
		// Set before the box is shown so HandleButtonMessageBox reads its answer: OK leads to
		// closeMessageBox, and Cancel only resets the box.
		mesClickListBut = true;
		Modules.ShowMessageBox(transform, AllTextLanguage.menuTitleQuitGame[Modules.language],
			AllTextLanguage.menuContentQuitGame[Modules.language], listBut);
	}
	
	// HandleButtonMessageBox
	private void HandleButtonMessageBox () {
		if (mesClickListBut) {
			string textBut = Modules.GetValueMessageBox(transform);
			// An empty value means no button has been pressed yet; Contains checks the answer
			// against the OK label of every language.
			if (textBut != string.Empty) {
				mesClickListBut = false;
				if (AllTextLanguage.menuButOK.Contains(textBut)) {
					nameClick = "closeMessageBox";
				}
				Modules.ResetValueMessageBox(transform);
			}
		}
	}
	
	// ClickInfomation
	private void ClickInfomation () {
		inforClick = string.Empty;
		SaveDataMenu();
		Modules.EffectClosePage(transform);
		nameClick = "pageHelp";
	}

	// ClickGetDiamond
	private void ClickGetDiamond () {
		inforClick = string.Empty;
		SaveDataMenu();
		Modules.EffectClosePage(transform);
		nameClick = "pageGetDiamonds";
	}

	// ClickRanking
	private void ClickRanking () {
		inforClick = string.Empty;
		SaveDataMenu();
		Modules.EffectClosePage(transform);
		nameClick = "pageRanking";
	}

	// ClickShare
	private void ClickShare () {
		inforClick = string.Empty;
		SaveDataMenu();
		// Only the share call runs here; no diamonds are added and no share flag is saved.
		Modules.ClickShareFB();
	}

	// ClickRating
	private void ClickRating () {
		inforClick = string.Empty;
		SaveDataMenu();
		// Opens the link only when urlGame is set; nothing is stored to mark the game as rated.
		if (Modules.urlGame != string.Empty) {
			Application.OpenURL(Modules.urlGame);
		}
	}

	// ClickOther
	private void ClickOther () {
		inforClick = string.Empty;
		SaveDataMenu();
		Modules.EffectClosePage(transform);
		nameClick = "pageOtherGame";
	}

	// ClickOnOffline
	private void ClickOnOffline () {
		inforClick = string.Empty;
		SaveDataMenu();
		// Each online press advances regionServer 0→1→…→5; at 5 the mode turns offline and the
		// button image flips, with regionServer left at 5. An offline press returns to online at
		// region 0.
		if (Modules.onlineMode) {
			if (Modules.regionServer == 0) {
				Modules.regionServer = 1;
			}
			else if (Modules.regionServer == 1) {
				Modules.regionServer = 2;
			}
			else if (Modules.regionServer == 2) {
				Modules.regionServer = 3;
			}
			else if (Modules.regionServer == 3) {
				Modules.regionServer = 4;
			}
			else if (Modules.regionServer == 4) {
				Modules.regionServer = 5;
			}
			else if (Modules.regionServer == 5) {
				Modules.onlineMode = false;
				bOnOffline.NextImageButton();
			}
		}
		else {
			Modules.regionServer = 0;
			Modules.onlineMode = true;
			bOnOffline.NextImageButton();
		}
		// The new region is applied before the label is refreshed from GetTextRegionServer and
		// both settings are saved.
		Modules.SetRegionServer();
		
		if (bOnOffline != null) {
			bOnOffline.textContent = Modules.GetTextRegionServer();
		}
		
		Modules.SaveSettingOnOffline();
		Modules.SaveSettingRegionServer();
		
		// Online at region 0 after the branch above is reached only from the offline branch, so
		// this notice appears only when switching into online mode; its answer is not tracked by
		// mesClickListBut.
		if (Modules.onlineMode && Modules.regionServer == 0) {
			List<string> listBut = new List<string>();
			listBut.Add(AllTextLanguage.menuButOK[Modules.language]);
			Modules.ShowMessageBox(transform, AllTextLanguage.menuTitleOnlineMode[Modules.language],
				AllTextLanguage.menuContentOnlineMode[Modules.language], listBut);
		}
	}
}
