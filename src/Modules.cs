using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared static state and helpers: settings, account values, the 800x480 design space, message
/// boxes and page effects on the page camera, per-match lists and small utilities.
/// </summary>
public static class Modules {
	#region Settings
	public static float volumeBMusic = 1f;		// Âm lượng nhạc nền (0..1)
	public static float volumeASound = 1f;		// Âm lượng hiệu ứng (0..1)
	public static float valueSpeed = 0.5f;		// Tốc độ game (0.5 = bình thường)
	public static float valueLight = 0.5f;		// Độ sáng (0.5 = gốc)
	public static int language = 0;				// 0: English, 1: Vietnamese
	public static bool typeFogSmooth = true;	// Fog texture filter: Trilinear or Point
	public static bool reduceEffect = false;	// Giảm hiệu ứng
	public static bool showHealthMana = true;	// Hiện thanh máu
	public static bool allowMoveBut = false;	// Cho phép di chuyển nút
	public static bool onlineMode = false;		// true: Photon, false: LAN
	public static int regionServer = 0;			// Index into regionCodes

	// Settings are kept under "Setting..." keys; bools as "1"/"0".
	public static void LoadSettingSound(){
		volumeBMusic = LoadFloat ("SettingVolumeBMusic", 1f);
		volumeASound = LoadFloat ("SettingVolumeASound", 1f);
	}

	public static void SaveSettingSound(){
		SaveLoadData.SaveData ("SettingVolumeBMusic", volumeBMusic.ToString ());
		SaveLoadData.SaveData ("SettingVolumeASound", volumeASound.ToString ());
	}

	public static void LoadSettingSpeedLight(){
		valueSpeed = LoadFloat ("SettingValueSpeed", 0.5f);
		valueLight = LoadFloat ("SettingValueLight", 0.5f);
	}

	public static void SaveSettingSpeedLight(){
		SaveLoadData.SaveData ("SettingValueSpeed", valueSpeed.ToString ());
		SaveLoadData.SaveData ("SettingValueLight", valueLight.ToString ());
	}

	public static void LoadSettingLanguage(){
		language = Mathf.RoundToInt (LoadFloat ("SettingLanguage", 0f)) == 1 ? 1 : 0;
	}

	public static void SaveSettingLanguage(){
		SaveLoadData.SaveData ("SettingLanguage", language.ToString ());
	}

	public static void LoadSettingTypeFog(){
		typeFogSmooth = LoadBool ("SettingTypeFog", true);
	}

	public static void SaveSettingTypeFog(){
		SaveBool ("SettingTypeFog", typeFogSmooth);
	}

	public static void LoadSettingReduceEffect(){
		reduceEffect = LoadBool ("SettingReduceEffect", false);
	}

	public static void SaveSettingReduceEffect(){
		SaveBool ("SettingReduceEffect", reduceEffect);
	}

	public static void LoadSettingShowHealth(){
		showHealthMana = LoadBool ("SettingShowHealth", true);
	}

	public static void SaveSettingShowHealth(){
		SaveBool ("SettingShowHealth", showHealthMana);
	}

	public static void LoadSettingAllowMove(){
		allowMoveBut = LoadBool ("SettingAllowMove", false);
	}

	public static void SaveSettingAllowMove(){
		SaveBool ("SettingAllowMove", allowMoveBut);
	}

	public static void LoadSettingOnOffline(){
		onlineMode = LoadBool ("SettingOnlineMode", false);
	}

	public static void SaveSettingOnOffline(){
		SaveBool ("SettingOnlineMode", onlineMode);
	}

	public static void LoadSettingRegionServer(){
		regionServer = Mathf.Clamp (Mathf.RoundToInt (LoadFloat ("SettingRegionServer", 0f)), 0, regionCodes.Length - 1);
		SetRegionServer ();
	}

	public static void SaveSettingRegionServer(){
		SaveLoadData.SaveData ("SettingRegionServer", regionServer.ToString ());
	}

	// A missing or unreadable value gives the default.
	static float LoadFloat(string key, float valueDefault){
		float value;
		if (float.TryParse (SaveLoadData.LoadData (key), out value))
			return value;
		return valueDefault;
	}

	static bool LoadBool(string key, bool valueDefault){
		string value = SaveLoadData.LoadData (key);
		if (value == string.Empty)
			return valueDefault;
		return value == "1";
	}

	static void SaveBool(string key, bool value){
		SaveLoadData.SaveData (key, value ? "1" : "0");
	}
	#endregion

	#region Account (money, diamonds, experience, level)
	public static int percentSale = 0;			// Thẻ nạp thêm % (từ server)
	public static bool checkAds = false;		// Quảng cáo toàn màn hình đã gọi trong phiên này
	const int maxLevelHero = 25;				// Cấp tối đa trong trận (bảng kỹ năng hết ở 25)

	// Default equipment in slot order: weapon, shield, head, wing, body, horse, skill1..4.
	public static string weaponDefault = "W000";
	public static string shieldDefault = string.Empty;
	public static string headDefault = string.Empty;
	public static string wingDefault = string.Empty;
	public static string bodyDefault = "B000";	// Thân không bao giờ trống
	public static string horseDefault = string.Empty;
	public static string skill1Default = "S000";
	public static string skill2Default = string.Empty;
	public static string skill3Default = string.Empty;
	public static string skill4Default = string.Empty;

	public static float GetMoneyTotal(){
		return LoadAccount ("HeroMoneyTotal");
	}

	public static void SetMoneyTotal(float value){
		SaveLoadData.SaveData ("HeroMoneyTotal", Mathf.Max (0f, value).ToString (), true);
	}

	public static float GetDiamondTotal(){
		return LoadAccount ("HeroDiamondTotal");
	}

	public static void SetDiamondTotal(float value){
		SaveLoadData.SaveData ("HeroDiamondTotal", Mathf.Max (0f, value).ToString (), true);
	}

	public static float GetExperienceTotal(){
		return LoadAccount ("HeroExperienceTotal");
	}

	static void SetExperienceTotal(float value){
		SaveLoadData.SaveData ("HeroExperienceTotal", Mathf.Max (0f, value).ToString (), true);
	}

	// Account values are kept with the important flag; missing means 0.
	static float LoadAccount(string key){
		float value;
		if (float.TryParse (SaveLoadData.LoadData (key, true), out value))
			return value;
		return 0f;
	}

	// Account level, with no upper limit.
	public static int GetLevelTotal(float experience){
		return GetLevelFromExp (experience, false);
	}

	// Levels start at 1; limit caps at the in-match maximum.
	public static int GetLevelFromExp(float experience, bool limit){
		int level = 1;
		while (GetExpFromLevel (level + 1) <= experience && (!limit || level < maxLevelHero))
			level++;
		return level;
	}

	// Experience where a level starts: level L+1 needs 100*L more than L (0, 100, 300, 600...).
	public static float GetExpFromLevel(int level){
		if (level <= 1)
			return 0f;
		return 50f * level * (level - 1);
	}

	// The default equipment joined by the separator (";" saved lists, "," network lists).
	public static string GetStringItemEquip(string separator){
		return string.Join (separator, new string[] { weaponDefault, shieldDefault, headDefault, wingDefault, bodyDefault,
			horseDefault, skill1Default, skill2Default, skill3Default, skill4Default });
	}

	// Extra gold and experience for killing a hero, growing with its level; none for others.
	public static float GetExtendGoldKill(ChaController victim){
		if (victim == null || !victim.inforCharacterNow.isHero)
			return 0f;
		return 20f * GetLevelFromExp (victim.inforCharacterNow.experience, true);
	}

	public static float GetExtendExpKill(ChaController victim){
		if (victim == null || !victim.inforCharacterNow.isHero)
			return 0f;
		return 30f * GetLevelFromExp (victim.inforCharacterNow.experience, true);
	}
	#endregion

	#region Screen scaling and GUI helpers
	public static Texture2D bgVScrollbar;		// Nền thanh cuộn
	public static Texture2D bgTVScrollbar;		// Nút kéo thanh cuộn
	public static List<Font> fontList = new List<Font> ();
	public static Vector2 sizeMiniListBut = new Vector2 (140, 140);	// Kích thước danh sách nút nhỏ
	public static int maxTextLenght = 20;		// Độ dài tên tối đa
	public static int minTextLenght = 3;		// Độ dài tên tối thiểu
	static Texture2D textureWhite;				// 1x1 trắng để vẽ màu

	// Kích thước chuẩn của màn hình thiết kế
	public static Vector2 GetKTCScenes(){
		return new Vector2 (800f, 480f);
	}

	// Screen pixels per design unit on each axis, read live.
	public static Vector2 GetPercentageScenes(){
		return new Vector2 (Screen.width / GetKTCScenes ().x, Screen.height / GetKTCScenes ().y);
	}

	// Design rect to screen rect (also used for border thicknesses).
	public static Rect SetPercentageRect(Rect rect){
		Vector2 tyLe = GetPercentageScenes ();
		return new Rect (rect.x * tyLe.x, rect.y * tyLe.y, rect.width * tyLe.x, rect.height * tyLe.y);
	}

	public static Vector2 SetPercentageVector2(Vector2 point){
		Vector2 tyLe = GetPercentageScenes ();
		return new Vector2 (point.x * tyLe.x, point.y * tyLe.y);
	}

	// Tỷ lệ rộng/cao của màn hình thiết kế
	public static float GetRatioWidthHeigh(){
		return GetKTCScenes ().x / GetKTCScenes ().y;
	}

	// Tô màu một vùng (trong OnGUI)
	public static void DrawScreenRect(Rect rect, Color color){
		if (textureWhite == null) {
			textureWhite = new Texture2D (1, 1);
			textureWhite.name = "ScreenRect";
			textureWhite.SetPixel (0, 0, Color.white);
			textureWhite.Apply ();
		}
		Color colorOld = GUI.color;
		GUI.color = color;
		GUI.DrawTexture (rect, textureWhite);
		GUI.color = colorOld;
	}

	// Four edges of the given thickness inside rect.
	public static void DrawScreenRectBorder(Rect rect, float thickness, Color color){
		DrawScreenRect (new Rect (rect.xMin, rect.yMin, rect.width, thickness), color);
		DrawScreenRect (new Rect (rect.xMin, rect.yMax - thickness, rect.width, thickness), color);
		DrawScreenRect (new Rect (rect.xMin, rect.yMin, thickness, rect.height), color);
		DrawScreenRect (new Rect (rect.xMax - thickness, rect.yMin, thickness, rect.height), color);
	}

	// Thanh cuộn dọc dùng hình của game
	public static void SetStyleScrollbar(){
		if (bgVScrollbar != null)
			GUI.skin.verticalScrollbar.normal.background = bgVScrollbar;
		if (bgTVScrollbar != null)
			GUI.skin.verticalScrollbarThumb.normal.background = bgTVScrollbar;
	}

	// False when another element on the page under the point draws on top (lower zIndex).
	public static bool CheckCanToClick(Transform page, Vector2 point, string ownName, int ownZIndex){
		foreach (Buttons b in page.GetComponents<Buttons>())
			if (b.showAway && b.btnName != ownName && b.zIndex < ownZIndex && b.GetLocationDeath ().Contains (point))
				return false;
		foreach (BoardInforSetting b in page.GetComponents<BoardInforSetting>())
			if (b.boardName != ownName && b.zIndex < ownZIndex && b.GetLocationDeath ().Contains (point))
				return false;
		foreach (MapController m in page.GetComponents<MapController>())
			if (m.mapName != ownName && m.zIndex < ownZIndex && m.GetLocationDeath ().Contains (point))
				return false;
		return true;
	}

	// The Buttons with that name on the page camera, or null.
	public static Buttons GetButtonClick(string btnName){
		if (Camera.main == null)
			return null;
		foreach (Buttons b in Camera.main.GetComponents<Buttons>())
			if (b.btnName == btnName)
				return b;
		return null;
	}

	// Pointer travel in pixels still counted as a tap.
	public static float GetRadiusClick(){
		Vector2 tyLe = GetPercentageScenes ();
		return 10f * Mathf.Min (tyLe.x, tyLe.y);
	}

	// True when the pointer (Input.mousePosition, y up) is on a 2D element of the page.
	public static bool CheckClickButton(Vector3 mousePosition, Transform page){
		Vector2 point = new Vector2 (mousePosition.x, Screen.height - mousePosition.y);
		foreach (Buttons b in page.GetComponents<Buttons>())
			if (b.showAway && b.GetLocationDeath ().Contains (point))
				return true;
		foreach (BoardInforSetting b in page.GetComponents<BoardInforSetting>())
			if (b.GetLocationDeath ().Contains (point))
				return true;
		foreach (MapController m in page.GetComponents<MapController>())
			if (m.GetLocationDeath ().Contains (point))
				return true;
		foreach (JoystickController j in page.GetComponents<JoystickController>())
			if (j.GetLocationDeath ().Contains (point))
				return true;
		return false;
	}

	// Joystick đang được kéo
	public static bool CheckStatusJoystick(Transform page){
		JoystickController joystick = page.GetComponent<JoystickController> ();
		return joystick != null && joystick.GetWorkStatus ();
	}

	// Rects of the page elements that must not overlap.
	public static List<Rect> GetListPointDeath(Transform page){
		List<Rect> list = new List<Rect> ();
		foreach (Buttons b in page.GetComponents<Buttons>())
			if (b.showAway && !b.allowOverlay)
				list.Add (b.GetLocationDeath ());
		foreach (BoardInforSetting b in page.GetComponents<BoardInforSetting>())
			if (!b.allowOverlay)
				list.Add (b.GetLocationDeath ());
		foreach (MapController m in page.GetComponents<MapController>())
			if (!m.allowOverlay)
				list.Add (m.GetLocationDeath ());
		return list;
	}

	// True when no two rects overlap (empty rects are skipped).
	public static bool CheckListRect(List<Rect> rects){
		for (int i = 0; i < rects.Count; i++)
			for (int j = i + 1; j < rects.Count; j++)
				if (rects[i].width > 0 && rects[i].height > 0 && rects[j].width > 0 && rects[j].height > 0 && rects[i].Overlaps (rects[j]))
					return false;
		return true;
	}
	#endregion

	#region Message box (MessageBox on the page)
	public static void ShowMessageBox(Transform page, string title, string content, List<string> buttons){
		MessageBox mb = page.GetComponent<MessageBox> ();
		if (mb == null)
			return;
		mb.ResetValueReturn ();
		mb.Show (title, content, buttons);
	}

	// Caption of the button pressed, or empty.
	public static string GetValueMessageBox(Transform page){
		MessageBox mb = page.GetComponent<MessageBox> ();
		if (mb == null)
			return string.Empty;
		return mb.GetValueReturn ();
	}

	public static void ResetValueMessageBox(Transform page){
		MessageBox mb = page.GetComponent<MessageBox> ();
		if (mb != null)
			mb.ResetValueReturn ();
	}

	public static bool MessageBoxIsShow(Transform page){
		MessageBox mb = page.GetComponent<MessageBox> ();
		return mb != null && (mb.IsShow () || mb.RunEffect ());
	}

	// Small list of buttons with its top-left at the point (design units).
	public static void ShowListButtonBoxMini(Transform page, List<string> buttons, Vector2 topLeft){
		MessageBox mb = page.GetComponent<MessageBox> ();
		if (mb == null)
			return;
		mb.ResetValueReturn ();
		mb.ListButton (buttons, new Rect (topLeft.x, topLeft.y, sizeMiniListBut.x, sizeMiniListBut.y));
	}

	// A zero point shows the note centred.
	public static void ShowQuickInforBox(Transform page, string infor, Vector2 point, float maxWidth){
		MessageBox mb = page.GetComponent<MessageBox> ();
		if (mb != null)
			mb.ShowQuickInfor (infor, point, maxWidth, point == Vector2.zero);
	}

	public static void CloseQuickInforBox(Transform page){
		MessageBox mb = page.GetComponent<MessageBox> ();
		if (mb != null)
			mb.CloseQuickInfor ();
	}

	public static bool QuickInforIsShow(Transform page){
		MessageBox mb = page.GetComponent<MessageBox> ();
		return mb != null && mb.QuickInforIsShow ();
	}

	// World point above a unit, for floating texts.
	public static Vector3 PointShowMessage(GameObject unit){
		if (unit == null)
			return Vector3.zero;
		Vector3 point = unit.transform.position;
		BoxCollider box = unit.GetComponent<BoxCollider> ();
		if (box != null)
			point.y += box.size.y * unit.transform.localScale.y;
		return point + Vector3.up * 0.5f;
	}
	#endregion

	#region Page effects (ChangePageEffect on the page)
	// Fade from black to clear over every GUI element.
	public static void EffectOpenPage(Transform page){
		GetPageEffect (page).StartEffect (new Rect (0, 0, GetKTCScenes ().x, GetKTCScenes ().y), false, Color.black, 0, 30, -1000);
	}

	// Fade to black; callers wait for EffectPageIsDone before leaving.
	public static void EffectClosePage(Transform page){
		GetPageEffect (page).StartEffect (new Rect (0, 0, GetKTCScenes ().x, GetKTCScenes ().y), true, Color.black, 0, 30, -1000);
	}

	static ChangePageEffect GetPageEffect(Transform page){
		ChangePageEffect effect = page.GetComponent<ChangePageEffect> ();
		if (effect == null)
			effect = page.gameObject.AddComponent<ChangePageEffect> ();
		return effect;
	}

	// True with no effect on the page.
	public static bool EffectPageIsDone(Transform page){
		ChangePageEffect effect = page.GetComponent<ChangePageEffect> ();
		return effect == null || effect.IsDone ();
	}

	// Back/next guard: no page effect running and no message box open.
	public static bool HandleEffectFinish(Transform page){
		return EffectPageIsDone (page) && !MessageBoxIsShow (page);
	}
	#endregion

	#region Match state
	public static bool gameOver = false;
	public static bool gamePlay = true;			// false khi tạm dừng
	public static float timeGame = 0f;			// Giây đã chơi
	public static bool trophyShow = false;
	public static bool checkInfor = false;		// Chế độ xem thông tin
	public static bool chatShow = false;
	public static int pageShopOld = 1;
	public static Transform characterContain;
	public static Transform bulletContain;
	public static Transform itemDropContain;
	public static GameObject canvasContain;
	public static GameObject effectGameOver;
	public static List<InforTrophyGame> inforTrophy = new List<InforTrophyGame> ();
	public static List<int> coolRebornHero = new List<int> ();
	public static List<float> expRebornHero = new List<float> ();
	public static List<List<GameObject>> itemRebornHero = new List<List<GameObject>> ();
	public static List<string> nameHeroSkillUsing = new List<string> ();
	public static List<string> nameButSkillUsing = new List<string> ();
	public static List<int> codeSkillUsing = new List<int> ();

	// Per player slot, built by NetworkManager.
	public static int indexMyPlayer = 0;
	public static List<int> teamPlay = new List<int> ();
	public static List<string> namePlay = new List<string> ();
	public static List<string> addressPlay = new List<string> ();	// "" là máy
	public static List<float> moneyPlay = new List<float> ();
	public static List<string> idEquipPlay = new List<string> ();
	public static List<string> lanePlay = new List<string> ();
	public static List<string> autoHandle = new List<string> ();
	public static List<int> codeItemUpPlay = new List<int> ();
	public static List<int> runItemUpPlay = new List<int> ();
	public static bool setOnlyMid = true;
	public static bool setNoForest = true;

	// Bot build orders: EquipInGame ids, indexed by codeItemUpPlay.
	public static List<List<string>> listStepItemUp = new List<List<string>> () {
		new List<string> () { "E001", "E002", "E003", "E004", "E005", "E006" },
		new List<string> () { "E002", "E001", "E004", "E003", "E006", "E005" },
		new List<string> () { "E003", "E004", "E001", "E002", "E005", "E006" },
		new List<string> () { "E004", "E003", "E002", "E001", "E006", "E005" },
	};

	// Balance
	public static float firstMoney = 500f;		// Vàng đầu trận
	public static float timeRegen = 0.5f;		// Chu kỳ hồi máu (giây)
	public static float timeSmooth = 0.3f;		// Hệ số Lerp phía client
	public static float maxSpeedRun = 0.2f;		// Tốc độ chạy tối đa
	public static float minDameAttack = 1f;		// Sát thương tối thiểu
	public static float rangePutItem = 1f;		// Khoảng nhặt đồ
	const float rangeShop = 3f;					// Khoảng mua bán với shop
	public static int secRebornPerLevel = 3;	// Giây hồi sinh mỗi cấp
	public static int maxButtonSkill = 4;
	public static string firstMarkName = string.Empty;

	// Tags
	public static string tagHero = "Hero";
	public static string tagCreep = "Creep";
	public static string tagCreepForest = "CreepForest";
	public static string tagRoshan = "Roshan";

	public static void PauseGame(){
		gamePlay = false;
		Time.timeScale = 0f;
		ShowMessageButton.RunMessageButton (AllTextLanguage.gamePauseMes[language], Color.yellow);
	}

	public static void ResumeGame(){
		gamePlay = true;
		SetSpeedGame ();
	}

	// 0..1 slider to 0.5x..1.5x, 1x in the middle.
	public static void SetSpeedGame(){
		Time.timeScale = 0.5f + valueSpeed;
	}

	// Runs on every peer once the match ends: records the local player's result and shows it.
	public static void HandleGameOver(int teamLose, int minutesPlayed, string heroScores, string creepScores, bool houseDestroyed){
		trophyShow = false;
		bool win = teamLose != GetTeamNow ();
		int scoreHero = GetScorePlayer (heroScores, indexMyPlayer);
		int scoreCreep = GetScorePlayer (creepScores, indexMyPlayer);
		float goldGain = 10 * minutesPlayed + 50 * scoreHero + 5 * scoreCreep;
		float expGain = 20 * minutesPlayed + 100 * scoreHero + 10 * scoreCreep;
		if (win) {
			goldGain *= 2;
			expGain *= 2;
		}
		SetMoneyTotal (GetMoneyTotal () + goldGain);
		SetExperienceTotal (GetExperienceTotal () + expGain);
		// Only a destroyed main house (CheckGameOver) decides; a quit counts as neither, which DBConnection
		// takes as a withdrawal (battles - wins - losses).
		if (houseDestroyed) {
			string key = win ? "InGameTotalWin" : "InGameTotalLose";
			string value = SaveLoadData.LoadData (key, true);
			SaveLoadData.SaveData (key, (IntParseFast (value) + 1).ToString (), true);
		}
		if (effectGameOver != null && Camera.main != null) {
			GameObject effect = Object.Instantiate (effectGameOver, Camera.main.transform.position, Quaternion.identity) as GameObject;
			effect.SetActive (true);
		}
		if (Camera.main != null) {
			string infor = (win ? AllTextLanguage.gameMessageWin[language] : AllTextLanguage.gameMessageLose[language]) + "\n"
				+ AllTextLanguage.gameGold[language] + ": +" + goldGain + "\n"
				+ AllTextLanguage.gameExpExprees[language] + ": +" + expGain + "\n"
				+ AllTextLanguage.gameNoteOverGame[language];
			ShowQuickInforBox (Camera.main.transform, infor, Vector2.zero, 300f);
		}
	}

	// Entry of one player in a ";" list, 0 if missing.
	static int GetScorePlayer(string scores, int index){
		string[] list = scores.Split (';');
		if (index < 0 || index >= list.Length)
			return 0;
		return IntParseFast (list[index]);
	}

	// Time played and one row per player; the asking player's row is marked.
	public static string GetInforTrophyGame(int playerIndex){
		int seconds = Mathf.FloorToInt (timeGame);
		string infor = AllTextLanguage.gameTotalTimeGame[language] + ": " + (seconds / 60) + ":" + (seconds % 60).ToString ("00");
		for (int i = 0; i < inforTrophy.Count; i++) {
			InforTrophyGame t = inforTrophy[i];
			infor += "\n" + (i == playerIndex ? "> " : string.Empty) + t.nameHero + " (" + t.levelHero + ") - "
				+ AllTextLanguage.gameKillHero[language] + ": " + t.killHero + ", "
				+ AllTextLanguage.gameKillCreep[language] + ": " + t.killCreep + ", "
				+ AllTextLanguage.gameTotalDie[language] + ": " + t.totalDie;
		}
		return infor;
	}

	// Đội của người chơi; 1 khi chưa vào trận
	public static int GetTeamNow(){
		if (indexMyPlayer >= 0 && indexMyPlayer < teamPlay.Count)
			return teamPlay[indexMyPlayer];
		return 1;
	}

	// Names of the units the local player controls, joined by ";".
	public static string GetListNameActive(Transform container){
		List<string> names = new List<string> ();
		if (container != null)
			foreach (Transform child in container) {
				ChaController chaCon = child.GetComponent<ChaController> ();
				if (chaCon != null && chaCon.inforCharacterNow.active)
					names.Add (child.name);
			}
		return string.Join (";", names.ToArray ());
	}

	// Sets the AI mode of the listed units.
	public static void ChangehandleAuto(Transform container, string listNameActive, string mode){
		if (container == null)
			return;
		List<string> names = new List<string> (listNameActive.Split (';'));
		foreach (Transform child in container) {
			if (!names.Contains (child.name))
				continue;
			AIAutoAttack autoAttack = child.GetComponent<AIAutoAttack> ();
			if (autoAttack != null)
				autoAttack.usingNow = mode;
			AIHeroController heroController = child.GetComponent<AIHeroController> ();
			if (heroController != null)
				heroController.usingNow = mode;
		}
	}

	// Horizontal distance within rangeShop.
	public static bool CheckRangeCanShop(GameObject character, GameObject shop){
		if (character == null || shop == null)
			return false;
		Vector3 a = character.transform.position;
		Vector3 b = shop.transform.position;
		return Vector2.Distance (new Vector2 (a.x, a.z), new Vector2 (b.x, b.z)) <= rangeShop;
	}

	// Điểm nằm trong màn hình camera chính
	public static bool InCameraCanSee(Vector3 point){
		if (Camera.main == null)
			return false;
		Vector3 p = Camera.main.WorldToScreenPoint (point);
		return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}
	#endregion

	#region Utilities
	public static Shader shaderNormal;
	public static Shader shaderInvisible;

	// Digits only; anything else is skipped, empty gives 0.
	public static int IntParseFast(string value){
		int result = 0;
		if (value == null)
			return result;
		foreach (char c in value)
			if (c >= '0' && c <= '9')
				result = 10 * result + (c - '0');
		return result;
	}

	// Removes the separators of the network and save formats (; , = / [ ]) and line breaks.
	public static string RemoveBannedCharacters(string value){
		if (value == null)
			return string.Empty;
		string result = string.Empty;
		foreach (char c in value)
			if (";,=/[]\n\r\t".IndexOf (c) < 0)
				result += c;
		return result;
	}

	// (value, percent) to value + percent of it.
	public static float HandleNumPer(Vector2 pointAndPercent){
		return pointAndPercent.x + pointAndPercent.x * pointAndPercent.y / 100f;
	}

	public static Vector3 MultiplyVector3(Vector3 a, Vector3 b){
		return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
	}

	public static float GetMinMaxTwoNum(bool max, float a, float b){
		return max ? Mathf.Max (a, b) : Mathf.Min (a, b);
	}

	// Trộn danh sách (Fisher-Yates)
	public static void ShuffleListInt(List<int> list){
		for (int i = list.Count - 1; i > 0; i--) {
			int j = Random.Range (0, i + 1);
			int temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	// Seconds to FixedUpdate ticks and back.
	public static int SecondsToTimePerFrame(int seconds){
		return Mathf.RoundToInt (seconds / Time.fixedDeltaTime);
	}

	public static int TimePerFrameToSeconds(int ticks){
		return Mathf.CeilToInt (ticks * Time.fixedDeltaTime);
	}

	// Adds a T to destination with the original's public fields.
	public static T CopyComponent<T>(T original, GameObject destination) where T : Component {
		T copy = destination.AddComponent<T> ();
		foreach (System.Reflection.FieldInfo field in typeof(T).GetFields ())
			if (!field.IsStatic)
				field.SetValue (copy, field.GetValue (original));
		return copy;
	}

	// Descendant (inactive too) with that name, or null.
	public static GameObject GetChildGameObject(GameObject parent, string childName){
		if (parent == null)
			return null;
		foreach (Transform t in parent.GetComponentsInChildren<Transform> (true))
			if (t.name == childName)
				return t.gameObject;
		return null;
	}

	// Shows or hides the renderers under root (scripts keep running); includeInactive reaches
	// inactive children too.
	public static void DisbleActiveChild(Transform root, bool show, bool includeInactive = false){
		if (root == null)
			return;
		foreach (Renderer r in root.GetComponentsInChildren<Renderer> (includeInactive))
			r.enabled = show;
	}

	public static void SetLayer(GameObject go, string layerName, bool recursive = false){
		int layer = LayerMask.NameToLayer (layerName);
		go.layer = layer;
		if (recursive)
			foreach (Transform t in go.GetComponentsInChildren<Transform> (true))
				t.gameObject.layer = layer;
	}

	public static bool CheckLayerMask(string layerName, LayerMask mask){
		int layer = LayerMask.NameToLayer (layerName);
		return layer >= 0 && (mask.value & (1 << layer)) != 0;
	}

	// Materials of root and its descendants; children named in nameStop are skipped with theirs.
	public static void GetAllMaterial(Transform root, List<string> nameStop, List<Material> result){
		Renderer r = root.GetComponent<Renderer> ();
		if (r != null)
			result.AddRange (r.materials);
		foreach (Transform child in root)
			if (nameStop == null || !nameStop.Contains (child.name))
				GetAllMaterial (child, nameStop, result);
	}

	// Animation clip names by sync id (0 = none), the same on every peer: the clips of BodyEquip and HorseEquip are
	// named after their fields; a name not listed is added at the end.
	static List<string> listNameAnimation = new List<string> () {
		string.Empty, "aniRun", "aniIdle", "aniIdleOnHorse", "aniThrow", "aniThrowOnHorse", "aniShortSwordHit", "aniShortSwordHitOnHorse",
		"aniLongSwordHit", "aniLongSwordHitOnHorse", "aniShortGunHit", "aniShortGunHitOnHorse", "aniLongGunHit", "aniLongGunHitOnHorse",
		"aniBowHit", "aniBowHitOnHorse", "aniDieFront", "aniDieDown", "aniDieBack", "aniSkill", "aniSkillOnHorse", "aniHorseIdle", "aniHorseRun"
	};

	public static int GetIDAnimation(string clipName){
		if (clipName == null)
			clipName = string.Empty;
		int id = listNameAnimation.IndexOf (clipName);
		if (id < 0) {
			listNameAnimation.Add (clipName);
			id = listNameAnimation.Count - 1;
		}
		return id;
	}

	public static string GetNameAnimation(int id){
		if (id < 0 || id >= listNameAnimation.Count)
			return string.Empty;
		return listNameAnimation[id];
	}
	#endregion

	#region Audio
	// One shot at the point, only where the camera sees it.
	public static void PlayAudioClipRange(AudioClip clip, Vector3 position){
		if (clip != null && InCameraCanSee (position))
			AudioSource.PlayClipAtPoint (clip, position, volumeASound);
	}

	// Nhạc nền trên đối tượng trang
	public static void PlayAudioClipLoop(AudioClip clip, Transform host, bool loop){
		if (clip == null)
			return;
		AudioSource source = host.GetComponent<AudioSource> ();
		if (source == null)
			source = host.gameObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volumeBMusic;
		source.loop = loop;
		source.Play ();
	}
	#endregion

	#region Network and game globals
	public static GameObject networkManager;	// NetworkManager (DontDestroyOnLoad)
	public static GameObject photonHeroSysn;
	public static GameObject unityHeroSysn;
	public static GameObject photonBulletSysn;
	public static GameObject unityBulletSysn;
	public static string codeGame = "MCGLaneBattle";	// Mã game khi vào phòng
	public static string versionGame = "1.0";
	public static string urlGame = string.Empty;		// Link cửa hàng
	// The web server's address; GAME_SERVER_URL points it elsewhere, such as a stand-in on this machine.
	public static string urlServer = System.Environment.GetEnvironmentVariable ("GAME_SERVER_URL") ?? "http://203.0.113.10/";
	static CloudRegionCode[] regionCodes = { CloudRegionCode.asia, CloudRegionCode.jp, CloudRegionCode.eu,
		CloudRegionCode.us, CloudRegionCode.au, CloudRegionCode.sa };

	// Photon region used by the next ConnectUsingSettings.
	public static void SetRegionServer(){
		if (PhotonNetwork.PhotonServerSettings != null)
			PhotonNetwork.PhotonServerSettings.PreferredRegion = regionCodes[Mathf.Clamp (regionServer, 0, regionCodes.Length - 1)];
	}

	// Caption of the online/offline button: the region when online.
	public static string GetTextRegionServer(){
		if (!onlineMode)
			return string.Empty;
		return regionCodes[Mathf.Clamp (regionServer, 0, regionCodes.Length - 1)].ToString ().ToUpper ();
	}

	// Opens a Facebook share of the store link with the account experience.
	public static void ClickShareFB(){
		string message = AllTextLanguage.otherIGainedStart[language] + " " + Mathf.RoundToInt (GetExperienceTotal ()) + " "
			+ AllTextLanguage.otherIGainedEnd02[language] + " " + AllTextLanguage.otherDetailsGame[language];
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString (urlGame)
			+ "&quote=" + System.Uri.EscapeDataString (message));
	}
	#endregion
}
