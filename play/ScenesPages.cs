// The menu's online pages, built in code as Unity UI (uGUI) under a canvas: ranking, other games and get
// diamonds. Each has PageOther (the way back to the menu) and Buttons wired to the public methods the scripts
// offer (PersistentCall); `press` finds a Button by its text. Places are GUI pixels from the parent's top left.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// A uGUI object at x, y (from the parent's top left) of size w x h; on, unless a parent is off.
	static GameObject UIObject (string name, Transform parent, float x, float y, float w, float h)
	{
		GameObject go = Object (name, Vector3.zero);
		go.transform.SetParent (parent, false);
		RectTransform rt = go.AddComponent<RectTransform> ();
		rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2 (0f, 1f);
		rt.anchoredPosition = new Vector2 (x, -y);
		rt.sizeDelta = new Vector2 (w, h);
		go.SetActive (true);
		return go;
	}

	static Text Label (Transform parent, string text, float x, float y, float w, float h)
	{
		Text t = Add<Text> (UIObject ("Text", parent, x, y, w, h));
		t.text = text;
		return t;
	}

	static InputField Field (Transform parent, string name, float x, float y, float w, float h)
	{
		return Add<InputField> (UIObject (name, parent, x, y, w, h));
	}

	// A Button showing its text, that calls target.method (with the argument, if the method takes one).
	static GameObject Btn (Transform parent, string text, float x, float y, float w, float h, Component target, string method, string argument = null)
	{
		GameObject go = UIObject ("Button " + text, parent, x, y, w, h);
		Add<Image> (go);
		Add<Button> (go);
		PersistentCall call = go.AddComponent<PersistentCall> ();
		call.target = target;
		call.method = method;
		call.argument = argument;
		Label (go.transform, text, 0f, 0f, w, h);
		return go;
	}

	static GameObject Box (string name, Transform parent, float x, float y, float w, float h, bool on)
	{
		GameObject go = UIObject (name, parent, x, y, w, h);
		Add<Image> (go);
		go.SetActive (on);
		return go;
	}

	// The camera with PageOther, the canvas (left off until the scene is built), the front panel, title and Back.
	static PageOther OtherPage (string title, out GameObject canvas)
	{
		GameObject cam = MainCamera (new Vector3 (0f, 1f, -8f), Vector3.zero);
		PageOther page = Add<PageOther> (cam);
		cam.SetActive (true);
		canvas = Object ("Canvas", Vector3.zero);
		canvas.AddComponent<RectTransform> ();
		canvas.AddComponent<Canvas> ();
		page.panelFront = Box ("PanelFront", canvas.transform, 0f, 0f, 800f, 480f, true);
		Btn (canvas.transform, "Back", 10f, 10f, 80f, 30f, page, "BackMenu");
		Label (canvas.transform, title, 300f, 10f, 200f, 30f);
		return page;
	}

	// A ranking row: TopItems with its texts, skill icons and the places its 3D hero and horse are put.
	static GameObject RankRow (string name, Transform parent, float y, ChaConstruction catalogue)
	{
		GameObject row = UIObject (name, parent, 0f, y, 760f, 30f);
		TopItems item = Add<TopItems> (row);
		item.chaConstruct = catalogue;
		item.backgroundImg = Object ("Background", Vector3.zero).AddComponent<SpriteRenderer> ();
		item.backgroundImg.transform.SetParent (row.transform, false);
		item.backgroundImg.gameObject.SetActive (true);
		item.backgroundIndex = Add<Image> (UIObject ("IndexBackground", row.transform, 0f, 0f, 40f, 30f));
		item.indexValue = Label (row.transform, "", 0f, 0f, 40f, 30f);
		item.nameValue = Label (row.transform, "", 45f, 0f, 150f, 30f);
		item.levelValue = Label (row.transform, "", 200f, 0f, 40f, 30f);
		item.expValue = Label (row.transform, "", 245f, 0f, 90f, 30f);
		item.moneyValue = Label (row.transform, "", 340f, 0f, 80f, 30f);
		item.diamondValue = Label (row.transform, "", 425f, 0f, 70f, 30f);
		item.winValue = Label (row.transform, "", 500f, 0f, 40f, 30f);
		item.loseValue = Label (row.transform, "", 545f, 0f, 40f, 30f);
		item.drawalValue = Label (row.transform, "", 590f, 0f, 40f, 30f);
		item.lifestyleValue = Label (row.transform, "", 635f, 0f, 125f, 30f);
		for (int i = 0; i < 4; i++) item.imgSkill.Add (Add<RawImage> (UIObject ("Skill" + i, row.transform, 635f + i * 30f, 0f, 28f, 28f)));
		item.locationHero = UIObject ("LocationHero", row.transform, 0f, 0f, 1f, 1f);
		item.locationHorse = UIObject ("LocationHorse", row.transform, 0f, 0f, 1f, 1f);
		return row;
	}

	// A scroll view whose content lists copies of a row template (InfiniteScroll), filled by the controller T.
	static GameObject ScrollList<T> (Transform parent, float y, float h, int rows, out GameObject template, System.Func<Transform, GameObject> row) where T : Component
	{
		GameObject view = UIObject ("ScrollView", parent, 20f, y, 760f, h);
		view.AddComponent<ScrollRect> ();
		GameObject content = UIObject ("Content", view.transform, 0f, 0f, 760f, 0f);
		InfiniteScroll scroll = Add<InfiniteScroll> (content);
		content.AddComponent<T> ();
		template = row (content.transform);
		scroll.itemBase = template.GetComponent<RectTransform> ();
		scroll.instantiateItemCount = rows;
		return view;
	}

	// Ranking: DBConnection uploads the score and fetches the top rows and the player's rank; RankControl shows
	// the waiting and no-network panels; GetInfoRanking sets the ranking name and status.
	static void BuildRankingPage ()
	{
		PageOther page = OtherPage ("Ranking", out GameObject canvas);
		Transform c = canvas.transform;
		ChaConstruction catalogue = AddCatalogue (page.gameObject);
		GameObject db = Object ("DBConnection", Vector3.zero);
		DBConnection connect = Add<DBConnection> (db);
		ScrollList<ItemRankControllerLimited> (c, 50f, 320f, 10, out GameObject template, t => RankRow ("Row", t, 0f, catalogue));
		connect.parentObject = template.transform.parent.gameObject;
		connect.parentObject.SetActive (false); // DBConnection shows it once the top rows arrive
		connect.userRank = RankRow ("MyRank", c, 380f, catalogue);
		connect.userRank.SetActive (false);
		RankControl rank = Add<RankControl> (db);
		rank.dbControl = db;
		rank.WatingPanel = Box ("WaitingPanel", c, 300f, 200f, 200f, 40f, false);
		Add<LoadingText> (rank.WatingPanel).loadingText = Label (rank.WatingPanel.transform, "", 0f, 0f, 200f, 40f);
		rank.NoNetwork = Box ("NoNetwork", c, 250f, 180f, 300f, 80f, false);
		Label (rank.NoNetwork.transform, "No network connection", 0f, 0f, 300f, 40f);
		Btn (rank.NoNetwork.transform, "Try again", 100f, 45f, 100f, 30f, rank, "ReLoadData");
		GetInfoRanking info = Add<GetInfoRanking> (db);
		info.boxInputInfor = Box ("BoxInputInfor", c, 200f, 120f, 400f, 200f, false);
		Transform box = info.boxInputInfor.transform;
		Label (box, "Ranking name", 10f, 10f, 120f, 30f);
		info.myInputName = Field (box, "InputName", 140f, 10f, 250f, 30f);
		Label (box, "Status", 10f, 60f, 120f, 30f);
		info.myInputStatus = Field (box, "InputStatus", 140f, 60f, 250f, 30f);
		Btn (box, "OK", 100f, 150f, 80f, 30f, info, "GetInfor");
		Btn (box, "Cancel", 220f, 150f, 80f, 30f, info, "CloseMes");
		Btn (c, "Edit name", 690f, 10f, 100f, 30f, info, "OpenMes");
		page.listMessageBox.Add (info.boxInputInfor);
		db.SetActive (true);
		canvas.SetActive (true);
	}

	// Other games: ListAppControls fetches the list; each row (ItemsControls) shows name, description, stars
	// and icon, and opens the game's link when pressed.
	static void BuildOtherGamePage ()
	{
		PageOther page = OtherPage ("Other games", out GameObject canvas);
		Transform c = canvas.transform;
		GameObject host = Object ("ListApp", Vector3.zero);
		ListAppControls list = Add<ListAppControls> (host);
		list.listObject = ScrollList<ItemControllerLimited> (c, 50f, 380f, 6, out GameObject template, t => {
			GameObject row = UIObject ("Row", t, 0f, 0f, 760f, 60f);
			ItemsControls item = Add<ItemsControls> (row);
			Add<Image> (row);
			Add<Button> (row);
			PersistentCall call = row.AddComponent<PersistentCall> ();
			call.target = item;
			call.method = "OnButtonClick";
			GameObject icon = UIObject ("Icon", row.transform, 0f, 0f, 60f, 60f);
			item.iconAPP = Add<Image> (icon);
			item.loadingRotate = Add<RotateCircle> (icon);
			item.titleName = Label (row.transform, "", 70f, 0f, 300f, 25f);
			item.description = Label (row.transform, "", 70f, 30f, 680f, 25f);
			item.starControl = UIObject ("Stars", row.transform, 380f, 0f, 100f, 20f);
			StarControl stars = Add<StarControl> (item.starControl);
			for (int i = 0; i < 5; i++) stars._lstStar.Add (Add<Image> (UIObject ("Star" + i, item.starControl.transform, i * 20f, 0f, 20f, 20f)));
			return row;
		});
		list.listObject.SetActive (false); // ListAppControls shows it once the list arrives
		list.loadingPanel = Box ("LoadingPanel", c, 300f, 200f, 200f, 40f, false);
		Add<LoadingText> (list.loadingPanel).loadingText = Label (list.loadingPanel.transform, "", 0f, 0f, 200f, 40f);
		list.noNetworkPanel = Box ("NoNetwork", c, 250f, 180f, 300f, 40f, false);
		Label (list.noNetworkPanel.transform, "No network connection", 0f, 0f, 300f, 40f);
		Btn (c, "Reload", 690f, 10f, 100f, 30f, list, "OnButtonClick", "ReLoad");
		host.SetActive (true);
		canvas.SetActive (true);
	}

	// Get diamonds: the phone card form (CardControler) and its status (CheckStatusCard), and the button that
	// gives diamonds for watching an ad (CooldownButtonAds).
	static void BuildGetDiamondsPage ()
	{
		PageOther page = OtherPage ("Get diamonds", out GameObject canvas);
		Transform c = canvas.transform;
		Text total = Label (c, "", 560f, 10f, 230f, 30f);
		GameObject host = Object ("Cards", Vector3.zero);
		CheckStatusCard status = Add<CheckStatusCard> (host);
		status.messageCardFake = Label (c, "Phone cards are not taken now", 20f, 60f, 400f, 30f).gameObject;
		status.messageCardReal = Label (c, "Top up diamonds with a phone card", 20f, 60f, 400f, 30f).gameObject;
		status.textNoteDefault = Label (c, "Card value (VND): diamonds", 20f, 95f, 400f, 30f).gameObject;
		status.textNoteOnline = Label (c, "", 20f, 95f, 400f, 30f).gameObject;
		status.messageCardReal.SetActive (false);
		status.textNoteOnline.SetActive (false);
		string[] faces = { "10000", "20000", "30000", "50000", "100000", "200000", "300000", "500000", "1000000" };
		string[] diamonds = { "50", "120", "200", "350", "1000", "2500", "4000", "7000", "20000" };
		for (int i = 0; i < faces.Length; i++) {
			Label (c, faces [i], 20f + (i % 3) * 140f, 130f + (i / 3) * 30f, 70f, 25f);
			status.listTextValue.Add (Label (c, diamonds [i], 90f + (i % 3) * 140f, 130f + (i / 3) * 30f, 60f, 25f));
		}
		CardControler card = Add<CardControler> (host);
		card.textTotalDiamonds = total;
		Btn (c, "Top up with a phone card", 20f, 230f, 250f, 30f, card, "ShowSelectCard");
		card.boxSelectCard = Box ("BoxSelectCard", c, 150f, 120f, 500f, 80f, false);
		string[] operators = { "VIETEL", "VINA", "MOBI", "VTC", "GATE" };
		for (int i = 0; i < operators.Length; i++) Btn (card.boxSelectCard.transform, operators [i], 10f + i * 98f, 25f, 90f, 30f, card, "ShowSubmitCard", operators [i]);
		card.boxSubmitCard = Box ("BoxSubmitCard", c, 200f, 120f, 400f, 200f, false);
		Transform box = card.boxSubmitCard.transform;
		Label (box, "PIN", 10f, 10f, 120f, 30f);
		card.pinNumber = Field (box, "InputPin", 140f, 10f, 250f, 30f);
		Label (box, "Serial", 10f, 60f, 120f, 30f);
		card.serialNumber = Field (box, "InputSerial", 140f, 60f, 250f, 30f);
		Btn (box, "Submit", 100f, 150f, 80f, 30f, card, "SubmitCard");
		Btn (box, "Cancel", 220f, 150f, 80f, 30f, card, "CloseSubmitCard");
		card.panelWating = Box ("WaitingPanel", box, 100f, 100f, 200f, 40f, false);
		Label (card.panelWating.transform, "Please wait...", 0f, 0f, 200f, 40f);
		card.boxResultCard = Box ("BoxResultCard", c, 200f, 150f, 400f, 120f, false);
		card.resultText = Label (card.boxResultCard.transform, "", 10f, 10f, 380f, 60f);
		Btn (card.boxResultCard.transform, "OK", 160f, 80f, 80f, 30f, card, "CloseResultCard");
		page.listMessageBox.AddRange (new[] { card.boxSelectCard, card.boxSubmitCard, card.boxResultCard });
		// The ad button: its Image fills as the cooldown runs, its Button is off during it.
		GameObject ads = Btn (c, "Watch an ad for diamonds", 20f, 300f, 250f, 30f, null, "StartCooldown");
		ads.GetComponent<Button> ().enabled = false;	// until UpdateTime finds the cooldown over
		CooldownButtonAds cooldown = Add<CooldownButtonAds> (ads);
		ads.GetComponent<PersistentCall> ().target = cooldown;
		cooldown.textTotalDiamonds = total;
		cooldown.textLoadAds = Label (c, "", 280f, 300f, 60f, 30f);
		cooldown.messageAnalyze = Box ("MessageAnalyze", c, 250f, 180f, 300f, 60f, true);
		Label (cooldown.messageAnalyze.transform, "Watching the ad...", 0f, 0f, 300f, 60f);
		cooldown.messageBonus = Box ("MessageBonus", c, 250f, 180f, 300f, 100f, true);
		Label (cooldown.messageBonus.transform, "Diamonds for the ad", 0f, 0f, 300f, 30f);
		cooldown.textNumBonus = Label (cooldown.messageBonus.transform, "", 0f, 30f, 300f, 30f);
		Btn (cooldown.messageBonus.transform, "Close", 110f, 65f, 80f, 30f, cooldown, "CloseMessageBox");
		// The house ad in the banner's place: it hides the banner and opens the other games.
		Btn (c, "More games", 240f, 440f, 320f, 40f, Add<ContentAdsDefault> (host), "NextPageOtherGame");
		host.SetActive (true);
		canvas.SetActive (true);
	}
}
