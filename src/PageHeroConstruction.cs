/*
 * Runs the hero screen: a 3D preview of the equipped character, ten equipment slot icons, level,
 * experience, money and diamond totals, and a right-hand panel that switches between a menu, shop
 * browsers, a goods detail view and a paged depot grid. Every widget is a Buttons component added
 * to this GameObject and later destroyed by its btnName, and pageSelect records which right-hand
 * page exists so RemovePageBefor can tear it down before the next one is built. Slot and depot
 * clicks open a small action list. FixedUpdate polls the list's answer and acts on the
 * ChaConstruction equip and depot ID lists, then saves them and rebuilds the affected widgets.
 * Start must run before any handler, because SetupPage creates the widgets (bSelected, the info
 * labels) that later methods write to without null checks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Expects a ChaConstruction on the same GameObject, since almost every method fetches it with
/// GetComponent and indexes its lists directly.
/// </summary>
public class PageHeroConstruction : MonoBehaviour {
	/// <summary>
	/// Background rectangle; Start replaces it with the result of Modules.SetPercentageRect before
	/// OnGUI draws it.
	/// </summary>
	public Rect bgFullLoca = new Rect(0, 0, 800f, 480f);
	public Texture bgFullTexture;
	
	public AudioClip backgroundMusic;
	public AudioClip audioClick;
	
	/// <summary>
	/// Rescaled in Start the same way as bgFullLoca.
	/// </summary>
	public Rect locaTitlePage = new Rect(20, 10, 380f, 50f);
	public Font fontLabel;
	public FontStyle fontStyleLabel;
	/// <summary>
	/// Inspector size; Start multiplies it by the smaller screen scale factor and rounds it, so the
	/// value seen at runtime differs from the one set in the editor.
	/// </summary>
	public int textSizeLabel = 14;
	public Color colorLabel = Color.white;
	public TextAnchor textAnchorLabel = TextAnchor.MiddleLeft;
	/// <summary>
	/// May be left null in the inspector; Start replaces null with a zero offset before scaling it.
	/// </summary>
	public RectOffset marginLabel;
	public RectOffset paddingLabel;
	public float outlineLabel;
	public Color colorOutlineLabel = Color.black;
	
	public Font fontTileLabel;
	public FontStyle fontStyleTileLabel;
	public int textSizeTileLabel = 14;
	public Color colorTileLabel = Color.white;
	public TextAnchor textAnchorTileLabel = TextAnchor.MiddleLeft;
	public RectOffset marginTileLabel;
	public RectOffset paddingTileLabel;
	public float outlineTileLabel;
	public Color colorOutlineTileLabel = Color.black;
	
	/// <summary>
	/// Per-axis scale from Modules.GetPercentageScenes, set in Start; margins and paddings use each
	/// axis separately, while font sizes and outlines use the smaller of the two.
	/// </summary>
	private Vector2 tyLe = new Vector2(1.0f, 1.0f);
	
	/// <summary>
	/// Each of these lists is indexed by Modules.language, with textOne as the normal texture and
	/// textTwo as the pressed one. btnClose, btnLeftArrow and btnRightArrow are read only at index
	/// 0, so they need just one entry.
	/// </summary>
	public List<InputDoubleTexture> btnDetails = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnClose = new List<InputDoubleTexture>();
	
	public List<InputDoubleTexture> btnBuyBodys = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnBuyItems = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnBuyHorses = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnBuySkills = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnMyDepot = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnLeftArrow = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnRightArrow = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnDetailsSmall = new List<InputDoubleTexture>();
	public List<InputDoubleTexture> btnBuyGoods = new List<InputDoubleTexture>();
	
	public Texture iconLevel;
	public Texture iconExp;
	public Texture iconMoney;
	public Texture iconDiamond;
	
	/// <summary>
	/// Backdrops shared by the menu page and the depot page; both create a widget named
	/// "bgBackGoods" with this texture at the same rectangle.
	/// </summary>
	public Texture bgBackGoods;
	public Texture bgBackButGoods;
	public Texture bgDepot;
	
	public Texture bgGoods;
	public Texture bgIconGoods;
	public Texture bgNameGoods;
	public Texture bgNumberPage;
	
	public Texture bgSelected;
	
	public GameObject objectBackHero;
	public GameObject objectBackBodys;
	public GameObject objectBackItems;
	public GameObject objectBackHorses;
	public GameObject objectBackSkills;
	
	/// <summary>
	/// Created once in UpdateGoodsEquip and reused afterwards; ClickDetails reads its objectInput
	/// to describe the current hero.
	/// </summary>
	private ShowGuiModel showHero;
	/// <summary>
	/// A fresh ShowGuiModel is added on every CreatePageBuys call and removed again in
	/// RemovePageBuys.
	/// </summary>
	private ShowGuiModel showGoods;
	/// <summary>
	/// Position within listGoods of the goods being shown; the arrows wrap it around both ends.
	/// </summary>
	private int indexListGoods = 0;
	
	private Buttons bIconLevel;
	private Buttons bIconExp;
	private Buttons bIconMoney;
	private Buttons bIconDiamond;
	private Buttons bInforLevel;
	private Buttons bInforExp;
	private Buttons bInforMoney;
	private Buttons bInforDiamond;
	
	/// <summary>
	/// Name of the right-hand page that currently exists: "pageDefault", one of the four
	/// "pageBuy..." names, "pageDetailsGoods" or "pageMyDepot". It starts empty, so the first
	/// RemovePageBefor call removes nothing.
	/// </summary>
	private string pageSelect = string.Empty;
	/// <summary>
	/// Holds either a list owned by ChaConstruction (bodies, horses, skills) or a new combined list
	/// of items and weapons, depending on the shop page.
	/// </summary>
	private List<GameObject> listGoods = new List<GameObject>();
	
	private Buttons bIconGoods;
	private Buttons bNameGoods;
	/// <summary>
	/// Detail text of the goods on screen; SetInforGoods fills it and ClickDetailGoods shows it.
	/// </summary>
	private string inforDetailsGoods = string.Empty;
	private Buttons bNumberPage;
	
	/// <summary>
	/// Depot capacity; buying, "use now" for a weapon whose fifth info entry is "2", and take off
	/// are each refused once listIDDepot.Count reaches this number.
	/// </summary>
	private int maxGoodsDepot = 125;
	/// <summary>
	/// Number of depot pages, at least 1; recomputed on each CreatePageMyDepot call.
	/// </summary>
	private int maxPageDepot = 1;
	/// <summary>
	/// One-based depot page. It is kept between visits, and CreatePageMyDepot clamps it down after
	/// the depot shrinks.
	/// </summary>
	private int numPageDepot = 1;
	
	/// <summary>
	/// Set to "closePage" by ClickClose; FixedUpdate acts on it only after the close effect reports
	/// it is done, then clears it.
	/// </summary>
	private string nameClick = string.Empty;
	/// <summary>
	/// idBuyNow, costBuyNow and diamondNow are captured when the buy button is pressed and spent
	/// when OK is chosen in the confirm box.
	/// </summary>
	private string idBuyNow = string.Empty;
	private string idGoodsChoose = string.Empty;
	
	private float costBuyNow = 0;
	private float diamondNow = 0;
	/// <summary>
	/// Percentage of the listed price and diamonds returned on a sale; with 30, goods listed at 500
	/// sell for 150.
	/// </summary>
	public float percentSell = 30;
	
	/// <summary>
	/// Highlight frame drawn over the slot or depot cell whose action list is open; its rectangle
	/// comes from that button's stored values.
	/// </summary>
	private Buttons bSelected;
	/// <summary>
	/// Either "BuyGoods" or "SellGoods"; tells the OK branch of HandleButtonMessageBox which
	/// confirm box it answers.
	/// </summary>
	private string typeMessageBox = string.Empty;
	/// <summary>
	/// True while a message box or action list opened by this page awaits an answer;
	/// HandleButtonMessageBox polls only while it is set.
	/// </summary>
	private bool mesClickListBut = false;
	/// <summary>
	/// "Equip" or "Depot", depending on where the chosen goods were clicked; it decides where a
	/// sale removes the goods from and which page the close button returns to from the detail view.
	/// </summary>
	private string typeDepotEquip = string.Empty;
	/// <summary>
	/// For an equip click, the slot index (0 to 9); for a depot click, the index in listIDDepot.
	/// RemoveAt and slot clearing rely on this.
	/// </summary>
	private int pointGoodsChoose = -1;
	
	/// <summary>
	/// Scales the layout to the screen, builds the page, and asks for an interstitial ad once while
	/// Modules.checkAds is false.
	/// </summary>
	void Start () {
		Modules.EffectOpenPage(transform);
		
		bgFullLoca = Modules.SetPercentageRect(bgFullLoca);
		
		locaTitlePage = Modules.SetPercentageRect(locaTitlePage);
		
		// Picks the smaller axis scale so text never outgrows its box. Scales of (1.2, 0.9) turn
		// size 14 into 12.6, which Convert.ToInt32 rounds to 13.
		tyLe = Modules.GetPercentageScenes();
		float tyLeMerge = tyLe.x;
		if (tyLe.y < tyLe.x) {
			tyLeMerge = tyLe.y;
		}
		
		textSizeLabel = System.Convert.ToInt32(textSizeLabel*tyLeMerge);
		textSizeTileLabel = System.Convert.ToInt32(textSizeTileLabel*tyLeMerge);
		
		if (marginLabel == null) {
			marginLabel = new RectOffset(0, 0, 0, 0);
		}
		if (marginTileLabel == null) {
			marginTileLabel = new RectOffset(0, 0, 0, 0);
		}
		if (paddingLabel == null) {
			paddingLabel = new RectOffset(0, 0, 0, 0);
		}
		if (paddingTileLabel == null) {
			paddingTileLabel = new RectOffset(0, 0, 0, 0);
		}
		// Horizontal edges scale by tyLe.x and vertical edges by tyLe.y, each rounded to whole
		// pixels, since RectOffset holds integers.
		marginLabel = new RectOffset(System.Convert.ToInt32(marginLabel.left*tyLe.x), System.Convert.ToInt32(marginLabel.right*tyLe.x), 
			System.Convert.ToInt32(marginLabel.top*tyLe.y), System.Convert.ToInt32(marginLabel.bottom*tyLe.y));
		marginTileLabel = new RectOffset(System.Convert.ToInt32(marginTileLabel.left*tyLe.x), System.Convert.ToInt32(marginTileLabel.right*tyLe.x), 
			System.Convert.ToInt32(marginTileLabel.top*tyLe.y), System.Convert.ToInt32(marginTileLabel.bottom*tyLe.y));
		paddingLabel = new RectOffset(System.Convert.ToInt32(paddingLabel.left*tyLe.x), System.Convert.ToInt32(paddingLabel.right*tyLe.x), 
			System.Convert.ToInt32(paddingLabel.top*tyLe.y), System.Convert.ToInt32(paddingLabel.bottom*tyLe.y));
		paddingTileLabel = new RectOffset(System.Convert.ToInt32(paddingTileLabel.left*tyLe.x), System.Convert.ToInt32(paddingTileLabel.right*tyLe.x), 
			System.Convert.ToInt32(paddingTileLabel.top*tyLe.y), System.Convert.ToInt32(paddingTileLabel.bottom*tyLe.y));
		
		outlineLabel = outlineLabel*tyLeMerge;
		outlineTileLabel = outlineTileLabel*tyLeMerge;
		
		SetupPage();
		
		// The ad is requested here and CheckShowAds starts polling half a second later, giving the
		// request time to load.
		if (ADSController.ADS != null && !Modules.checkAds) {
			ADSController.ADS.RequestIntertitial(false);
			Invoke("CheckShowAds", 0.5f);
		}
	}
	
	/// <summary>
	/// Re-invokes itself every 0.5 s until an interstitial is available. It shows the ad once and
	/// sets Modules.checkAds, so later visits to this page skip the request in Start.
	/// </summary>
	void CheckShowAds() {
		if (ADSController.ADS != null && ADSController.ADS.AvailibleIntertitial()) {
			ADSController.ADS.ShowIntertitial();
			Modules.checkAds = true;
		}
		else {
			Invoke("CheckShowAds", 0.5f);
		}
	}
	
	/// <summary>
	/// Builds every widget that stays for the page's whole life: highlight frame, equipment icons
	/// with hero preview, details and close buttons, the four stat icons and their text labels. It
	/// then fills the labels and opens the default right-hand menu. The info labels must exist
	/// before UpdateInforTotal writes to them.
	/// </summary>
	public void SetupPage () {
		Modules.PlayAudioClipLoop(backgroundMusic, transform, true);
		
		int Lang = Modules.language;
		
		// Created hidden (showAway false); ClickInEquip and ClickInDepot move it over the clicked
		// cell and reveal it.
		bSelected = gameObject.AddComponent<Buttons>();
		bSelected.btnName = "bSelected";
		bSelected.btnTextureNormal = bgSelected;
		bSelected.btnTextureActive = bgSelected;
		bSelected.location = new Rect(15f, 75f, 70f, 70f);
		bSelected.limitButton = new Rect(50f, 50f, 80f, 80f);
		bSelected.showAway = false;
		
		// Runs before the other widgets are added, so the slot icons and hero preview are already
		// present.
		UpdateGoodsEquip();
		
		Buttons btnDetails = gameObject.AddComponent<Buttons>();
		btnDetails.btnName = "btnDetails";
		btnDetails.btnTextureNormal = this.btnDetails[Lang].textOne;
		btnDetails.btnTextureActive = this.btnDetails[Lang].textTwo;
		btnDetails.location = new Rect(20f, 11f, 151f, 50f);
		btnDetails.audioClick = audioClick;
		btnDetails.nameFunction = "ClickDetails";
		
		Buttons btnClose = gameObject.AddComponent<Buttons>();
		btnClose.btnName = "btnClose";
		btnClose.btnTextureNormal = this.btnClose[0].textOne;
		btnClose.btnTextureActive = this.btnClose[0].textTwo;
		btnClose.location = new Rect(730f, 10f, 60f, 60f);
		btnClose.audioClick = audioClick;
		btnClose.nameFunction = "ClickClose";
		
		bIconLevel = gameObject.AddComponent<Buttons>();
		bIconLevel.btnName = "bIconLevel";
		bIconLevel.btnTextureNormal = iconLevel;
		bIconLevel.btnTextureActive = iconLevel;
		bIconLevel.location = new Rect(117f, 388f, 20f, 20f);
		
		bIconExp = gameObject.AddComponent<Buttons>();
		bIconExp.btnName = "bIconExp";
		bIconExp.btnTextureNormal = iconExp;
		bIconExp.btnTextureActive = iconExp;
		bIconExp.location = new Rect(117f, 408f, 20f, 20f);
		
		bIconMoney = gameObject.AddComponent<Buttons>();
		bIconMoney.btnName = "bIconMoney";
		bIconMoney.btnTextureNormal = iconMoney;
		bIconMoney.btnTextureActive = iconMoney;
		bIconMoney.location = new Rect(117f, 428f, 20f, 20f);
		
		bIconDiamond = gameObject.AddComponent<Buttons>();
		bIconDiamond.btnName = "bIconDiamond";
		bIconDiamond.btnTextureNormal = iconDiamond;
		bIconDiamond.btnTextureActive = iconDiamond;
		bIconDiamond.location = new Rect(117f, 448f, 20f, 20f);
		
		bInforLevel = gameObject.AddComponent<Buttons>();
		bInforLevel.btnName = "bInforLevel";
		// Every label uses size 14 and right alignment; UpdateInforTotal pads with spaces so label
		// text and value line up within one string.
		bInforLevel.sizeText = 14;
		bInforLevel.fontText = fontLabel;
		bInforLevel.anchorText = TextAnchor.MiddleRight;
		bInforLevel.styleText = FontStyle.Bold;
		bInforLevel.colorText = new Color(1f, 1f, 1f, 1f);
		bInforLevel.location = new Rect(137f, 388f, 146f, 20f);
		
		bInforExp = gameObject.AddComponent<Buttons>();
		bInforExp.btnName = "bInforExp";
		bInforExp.sizeText = 14;
		bInforExp.fontText = fontLabel;
		bInforExp.anchorText = TextAnchor.MiddleRight;
		bInforExp.styleText = FontStyle.Bold;
		bInforExp.colorText = new Color(1f, 1f, 1f, 1f);
		bInforExp.location = new Rect(137f, 408f, 146f, 20f);
		
		bInforMoney = gameObject.AddComponent<Buttons>();
		bInforMoney.btnName = "bInforMoney";
		bInforMoney.sizeText = 14;
		bInforMoney.fontText = fontLabel;
		bInforMoney.anchorText = TextAnchor.MiddleRight;
		bInforMoney.styleText = FontStyle.Bold;
		bInforMoney.colorText = new Color(1f, 1f, 1f, 1f);
		bInforMoney.location = new Rect(137f, 428f, 146f, 20f);
		
		bInforDiamond = gameObject.AddComponent<Buttons>();
		bInforDiamond.btnName = "bInforDiamond";
		bInforDiamond.sizeText = 14;
		bInforDiamond.fontText = fontLabel;
		bInforDiamond.anchorText = TextAnchor.MiddleRight;
		bInforDiamond.styleText = FontStyle.Bold;
		bInforDiamond.colorText = new Color(1f, 1f, 1f, 1f);
		bInforDiamond.location = new Rect(137f, 448f, 146f, 20f);
		
		UpdateInforTotal();
		
		CreatePageDefault();
	}
	
	/// <summary>
	/// Rebuilds the ten equipment slot icons from chaCons.listIDEquip (indexes 0 to 9) and
	/// refreshes the hero preview model. An empty ID leaves that slot without a button. Each button
	/// stores the eight values ClickInEquip reads: goods ID, anchor X, anchor Y, slot index, then a
	/// highlight rectangle 4 pixels larger on every side.
	/// </summary>
	private void UpdateGoodsEquip() {
		// Old slot buttons are destroyed first so repeated calls after equipping or selling do not
		// stack duplicates.
		RemoveGoodsEquip();
		
		ChaConstruction chaCons = gameObject.GetComponent<ChaConstruction>();
		
		string idWeapon = chaCons.listIDEquip[0];
		if (idWeapon != string.Empty) {
			Buttons btnIconWeapon = gameObject.AddComponent<Buttons>();
			btnIconWeapon.btnName = "btnIconWeapon";
			btnIconWeapon.btnTextureNormal = chaCons.GetTextureGoods(idWeapon);
			btnIconWeapon.btnTextureActive = btnIconWeapon.btnTextureNormal;
			btnIconWeapon.audioClick = audioClick;
			Rect locaBut = new Rect(19f, 79f, 62f, 62f);
			btnIconWeapon.location = locaBut;
			
			// Anchor for the action list is the icon centre. For the weapon at (19, 79, 62, 62)
			// that is (50, 110), and the highlight rectangle becomes (15, 75, 70, 70), the same
			// spot bSelected starts at.
			float ax = btnIconWeapon.location.x+btnIconWeapon.location.width/2;
			float ay = btnIconWeapon.location.y+btnIconWeapon.location.height/2;
			
			btnIconWeapon.eventValue.Add(idWeapon);
			btnIconWeapon.eventValue.Add(ax.ToString());
			btnIconWeapon.eventValue.Add(ay.ToString());
			btnIconWeapon.eventValue.Add("0");
			btnIconWeapon.eventValue.Add((locaBut.x-4).ToString());
			btnIconWeapon.eventValue.Add((locaBut.y-4).ToString());
			btnIconWeapon.eventValue.Add((locaBut.width+8).ToString());
			btnIconWeapon.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconWeapon.nameFunction = "ClickInEquip";
		}
		
		string idShield = chaCons.listIDEquip[1];
		if (idShield != string.Empty) {
			Buttons btnIconShield = gameObject.AddComponent<Buttons>();
			btnIconShield.btnName = "btnIconShield";
			btnIconShield.btnTextureNormal = chaCons.GetTextureGoods(idShield);
			btnIconShield.btnTextureActive = btnIconShield.btnTextureNormal;
			btnIconShield.audioClick = audioClick;
			Rect locaBut = new Rect(19, 154, 62f, 62f);
			btnIconShield.location = locaBut;
			
			float ax = btnIconShield.location.x+btnIconShield.location.width/2;
			float ay = btnIconShield.location.y+btnIconShield.location.height/2;
			
			btnIconShield.eventValue.Add(idShield);
			btnIconShield.eventValue.Add(ax.ToString());
			btnIconShield.eventValue.Add(ay.ToString());
			btnIconShield.eventValue.Add("1");
			btnIconShield.eventValue.Add((locaBut.x-4).ToString());
			btnIconShield.eventValue.Add((locaBut.y-4).ToString());
			btnIconShield.eventValue.Add((locaBut.width+8).ToString());
			btnIconShield.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconShield.nameFunction = "ClickInEquip";
		}
		
		string idHead = chaCons.listIDEquip[2];
		if (idHead != string.Empty) {
			Buttons btnIconHead = gameObject.AddComponent<Buttons>();
			btnIconHead.btnName = "btnIconHead";
			btnIconHead.btnTextureNormal = chaCons.GetTextureGoods(idHead);
			btnIconHead.btnTextureActive = btnIconHead.btnTextureNormal;
			btnIconHead.audioClick = audioClick;
			Rect locaBut = new Rect(19, 229, 62f, 62f);
			btnIconHead.location = locaBut;
			
			float ax = btnIconHead.location.x+btnIconHead.location.width/2;
			float ay = btnIconHead.location.y+btnIconHead.location.height/2;
			
			btnIconHead.eventValue.Add(idHead);
			btnIconHead.eventValue.Add(ax.ToString());
			btnIconHead.eventValue.Add(ay.ToString());
			btnIconHead.eventValue.Add("2");
			btnIconHead.eventValue.Add((locaBut.x-4).ToString());
			btnIconHead.eventValue.Add((locaBut.y-4).ToString());
			btnIconHead.eventValue.Add((locaBut.width+8).ToString());
			btnIconHead.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconHead.nameFunction = "ClickInEquip";
		}
		
		string idWing = chaCons.listIDEquip[3];
		if (idWing != string.Empty) {
			Buttons btnIconWing = gameObject.AddComponent<Buttons>();
			btnIconWing.btnName = "btnIconWing";
			btnIconWing.btnTextureNormal = chaCons.GetTextureGoods(idWing);
			btnIconWing.btnTextureActive = btnIconWing.btnTextureNormal;
			btnIconWing.audioClick = audioClick;
			Rect locaBut = new Rect(19, 304, 62f, 62f);
			btnIconWing.location = locaBut;
			// This nameFunction is replaced by "ClickInEquip" further down, so that is the handler
			// the button ends up with.
			btnIconWing.nameFunction = "ClickIconWing";
			
			float ax = btnIconWing.location.x+btnIconWing.location.width/2;
			float ay = btnIconWing.location.y+btnIconWing.location.height/2;
			// Lower slots move the list's anchor up by its height so it opens above the icon;
			// right-hand slots (horse and skills) also move it left by its width.
			ay = ay-Modules.sizeMiniListBut.y;
			
			btnIconWing.eventValue.Add(idWing);
			btnIconWing.eventValue.Add(ax.ToString());
			btnIconWing.eventValue.Add(ay.ToString());
			btnIconWing.eventValue.Add("3");
			btnIconWing.eventValue.Add((locaBut.x-4).ToString());
			btnIconWing.eventValue.Add((locaBut.y-4).ToString());
			btnIconWing.eventValue.Add((locaBut.width+8).ToString());
			btnIconWing.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconWing.nameFunction = "ClickInEquip";
		}
		
		string idBody = chaCons.listIDEquip[4];
		if (idBody != string.Empty) {
			Buttons btnIconBody = gameObject.AddComponent<Buttons>();
			btnIconBody.btnName = "btnIconBody";
			btnIconBody.btnTextureNormal = chaCons.GetTextureGoods(idBody);
			btnIconBody.btnTextureActive = btnIconBody.btnTextureNormal;
			btnIconBody.audioClick = audioClick;
			Rect locaBut = new Rect(14, 391, 72f, 72f);
			btnIconBody.location = locaBut;
			
			float ax = btnIconBody.location.x+btnIconBody.location.width/2;
			float ay = btnIconBody.location.y+btnIconBody.location.height/2;
			ay = ay-Modules.sizeMiniListBut.y;
			
			btnIconBody.eventValue.Add(idBody);
			btnIconBody.eventValue.Add(ax.ToString());
			btnIconBody.eventValue.Add(ay.ToString());
			btnIconBody.eventValue.Add("4");
			btnIconBody.eventValue.Add((locaBut.x-4).ToString());
			btnIconBody.eventValue.Add((locaBut.y-4).ToString());
			btnIconBody.eventValue.Add((locaBut.width+8).ToString());
			btnIconBody.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconBody.nameFunction = "ClickInEquip";
		}
		
		string idHorse = chaCons.listIDEquip[5];
		if (idHorse != string.Empty) {
			Buttons btnIconHorse = gameObject.AddComponent<Buttons>();
			btnIconHorse.btnName = "btnIconHorse";
			btnIconHorse.btnTextureNormal = chaCons.GetTextureGoods(idHorse);
			btnIconHorse.btnTextureActive = btnIconHorse.btnTextureNormal;
			btnIconHorse.audioClick = audioClick;
			Rect locaBut = new Rect(314, 391, 72f, 72f);
			btnIconHorse.location = locaBut;
			
			float ax = btnIconHorse.location.x+btnIconHorse.location.width/2;
			float ay = btnIconHorse.location.y+btnIconHorse.location.height/2;
			ax = ax-Modules.sizeMiniListBut.x;
			ay = ay-Modules.sizeMiniListBut.y;
			
			btnIconHorse.eventValue.Add(idHorse);
			btnIconHorse.eventValue.Add(ax.ToString());
			btnIconHorse.eventValue.Add(ay.ToString());
			btnIconHorse.eventValue.Add("5");
			btnIconHorse.eventValue.Add((locaBut.x-4).ToString());
			btnIconHorse.eventValue.Add((locaBut.y-4).ToString());
			btnIconHorse.eventValue.Add((locaBut.width+8).ToString());
			btnIconHorse.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconHorse.nameFunction = "ClickInEquip";
		}
		
		string idSkill1 = chaCons.listIDEquip[6];
		if (idSkill1 != string.Empty) {
			Buttons btnIconSkill1 = gameObject.AddComponent<Buttons>();
			btnIconSkill1.btnName = "btnIconSkill1";
			btnIconSkill1.btnTextureNormal = chaCons.GetTextureGoods(idSkill1);
			btnIconSkill1.btnTextureActive = btnIconSkill1.btnTextureNormal;
			btnIconSkill1.audioClick = audioClick;
			Rect locaBut = new Rect(319, 79, 62f, 62f);
			btnIconSkill1.location = locaBut;
			
			float ax = btnIconSkill1.location.x+btnIconSkill1.location.width/2;
			float ay = btnIconSkill1.location.y+btnIconSkill1.location.height/2;
			ax = ax-Modules.sizeMiniListBut.x;
			
			btnIconSkill1.eventValue.Add(idSkill1);
			btnIconSkill1.eventValue.Add(ax.ToString());
			btnIconSkill1.eventValue.Add(ay.ToString());
			btnIconSkill1.eventValue.Add("6");
			btnIconSkill1.eventValue.Add((locaBut.x-4).ToString());
			btnIconSkill1.eventValue.Add((locaBut.y-4).ToString());
			btnIconSkill1.eventValue.Add((locaBut.width+8).ToString());
			btnIconSkill1.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconSkill1.nameFunction = "ClickInEquip";
		}
		
		string idSkill2 = chaCons.listIDEquip[7];
		if (idSkill2 != string.Empty) {
			Buttons btnIconSkill2 = gameObject.AddComponent<Buttons>();
			btnIconSkill2.btnName = "btnIconSkill2";
			btnIconSkill2.btnTextureNormal = chaCons.GetTextureGoods(idSkill2);
			btnIconSkill2.btnTextureActive = btnIconSkill2.btnTextureNormal;
			btnIconSkill2.audioClick = audioClick;
			Rect locaBut = new Rect(319, 154, 62f, 62f);
			btnIconSkill2.location = locaBut;
			
			float ax = btnIconSkill2.location.x+btnIconSkill2.location.width/2;
			float ay = btnIconSkill2.location.y+btnIconSkill2.location.height/2;
			ax = ax-Modules.sizeMiniListBut.x;
			
			btnIconSkill2.eventValue.Add(idSkill2);
			btnIconSkill2.eventValue.Add(ax.ToString());
			btnIconSkill2.eventValue.Add(ay.ToString());
			btnIconSkill2.eventValue.Add("7");
			btnIconSkill2.eventValue.Add((locaBut.x-4).ToString());
			btnIconSkill2.eventValue.Add((locaBut.y-4).ToString());
			btnIconSkill2.eventValue.Add((locaBut.width+8).ToString());
			btnIconSkill2.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconSkill2.nameFunction = "ClickInEquip";
		}
		
		string idSkill3 = chaCons.listIDEquip[8];
		if (idSkill3 != string.Empty) {
			Buttons btnIconSkill3 = gameObject.AddComponent<Buttons>();
			btnIconSkill3.btnName = "btnIconSkill3";
			btnIconSkill3.btnTextureNormal = chaCons.GetTextureGoods(idSkill3);
			btnIconSkill3.btnTextureActive = btnIconSkill3.btnTextureNormal;
			btnIconSkill3.audioClick = audioClick;
			Rect locaBut = new Rect(319, 229, 62f, 62f);
			btnIconSkill3.location = locaBut;
			
			float ax = btnIconSkill3.location.x+btnIconSkill3.location.width/2;
			float ay = btnIconSkill3.location.y+btnIconSkill3.location.height/2;
			ax = ax-Modules.sizeMiniListBut.x;
			
			btnIconSkill3.eventValue.Add(idSkill3);
			btnIconSkill3.eventValue.Add(ax.ToString());
			btnIconSkill3.eventValue.Add(ay.ToString());
			btnIconSkill3.eventValue.Add("8");
			btnIconSkill3.eventValue.Add((locaBut.x-4).ToString());
			btnIconSkill3.eventValue.Add((locaBut.y-4).ToString());
			btnIconSkill3.eventValue.Add((locaBut.width+8).ToString());
			btnIconSkill3.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconSkill3.nameFunction = "ClickInEquip";
		}
		
		string idSkill4 = chaCons.listIDEquip[9];
		if (idSkill4 != string.Empty) {
			Buttons btnIconSkill4 = gameObject.AddComponent<Buttons>();
			btnIconSkill4.btnName = "btnIconSkill4";
			btnIconSkill4.btnTextureNormal = chaCons.GetTextureGoods(idSkill4);
			btnIconSkill4.btnTextureActive = btnIconSkill4.btnTextureNormal;
			btnIconSkill4.audioClick = audioClick;
			Rect locaBut = new Rect(319, 304, 62f, 62f);
			btnIconSkill4.location = locaBut;
			
			float ax = btnIconSkill4.location.x+btnIconSkill4.location.width/2;
			float ay = btnIconSkill4.location.y+btnIconSkill4.location.height/2;
			ax = ax-Modules.sizeMiniListBut.x;
			ay = ay-Modules.sizeMiniListBut.y;
			
			btnIconSkill4.eventValue.Add(idSkill4);
			btnIconSkill4.eventValue.Add(ax.ToString());
			btnIconSkill4.eventValue.Add(ay.ToString());
			btnIconSkill4.eventValue.Add("9");
			btnIconSkill4.eventValue.Add((locaBut.x-4).ToString());
			btnIconSkill4.eventValue.Add((locaBut.y-4).ToString());
			btnIconSkill4.eventValue.Add((locaBut.width+8).ToString());
			btnIconSkill4.eventValue.Add((locaBut.height+8).ToString());
			
			btnIconSkill4.nameFunction = "ClickInEquip";
		}
		
		// The preview is built only once; later refreshes keep its camera, background and
		// placement and only swap the character through ChangeObject.
		if (showHero == null) {
			showHero = gameObject.AddComponent<ShowGuiModel>();
			showHero.objectInput = chaCons.CreateCharacter("HeroShow", Vector3.zero, null, true);
			showHero.useInstantiateObject = false;
			showHero.useInstantiateObjectBack = false;
			showHero.pointObject = new Vector3(0f, -0.75f, 0f);
			showHero.objectBack = Instantiate(objectBackHero, Vector3.zero, Quaternion.identity) as GameObject;
			showHero.pointObjectBack = new Vector3(0f, 0f, 1.5f);
			showHero.locationShow = new Rect(70f, 40f, 260f, 365f);
			showHero.sizeCamera = 1.25f;
			showHero.nearFarCamera = new Vector2(-2f, 2f);
			showHero.autoRotate = true;
		}
		else {
			showHero.ChangeObject(chaCons.CreateCharacter("HeroShow", Vector3.zero, null, true), null, false);
		}
	}
	
	/// <summary>
	/// Destroys every Buttons component whose btnName is one of the ten slot icon names, whatever
	/// page is showing.
	/// </summary>
	private void RemoveGoodsEquip() {
		List<string> listButName = new List<string>();
		listButName.Add("btnIconWeapon");
		listButName.Add("btnIconShield");
		listButName.Add("btnIconHead");
		listButName.Add("btnIconWing");
		listButName.Add("btnIconBody");
		listButName.Add("btnIconHorse");
		listButName.Add("btnIconSkill1");
		listButName.Add("btnIconSkill2");
		listButName.Add("btnIconSkill3");
		listButName.Add("btnIconSkill4");
		// Destroy takes effect at the end of the frame, so components found here still exist while
		// this loop runs.
		Component[] allButton = gameObject.GetComponents(typeof(Component));
		foreach (Component b in allButton) {
			if (b is Buttons && listButName.Contains(((Buttons)b).btnName)) {
				Destroy(b);
			}
		}
	}
	
	/// <summary>
	/// Writes the four stat lines. Experience and the amount needed for the next level are capped
	/// at 999999 before display, and each line is padded with spaces between label and value toward
	/// 17 characters.
	/// </summary>
	private void UpdateInforTotal() {
		int Lang = Modules.language;
		
		float experience = Modules.GetExperienceTotal();
		int levelTotal = Modules.GetLevelTotal(experience);
		if (experience > 999999) {
			experience = 999999;
		}
		// Experience needed is the threshold for levelTotal + 1, shown as "current/needed".
		int experienceNeed = System.Convert.ToInt32(Modules.GetExpFromLevel(levelTotal+1));
		if (experienceNeed > 999999) {
			experienceNeed = 999999;
		}
		
		int i;
		int countTotal = 17;
		string inforLabelLevel = AllTextLanguage.heroTitleLevelText[Lang];
		string inforLabelExp = AllTextLanguage.heroTitleExpText[Lang];
		string inforLabelMoney = AllTextLanguage.heroTitleMoneyText[Lang];
		string inforLabelDiamond = AllTextLanguage.heroTitleDiamondTotalText[Lang];
		
		string inforLevel = levelTotal.ToString();
		string inforExp = System.Convert.ToInt32(experience).ToString()+"/"+experienceNeed.ToString();
		string inforMoney = "$"+Modules.GetMoneyTotal();
		string inforDiamond = Modules.GetDiamondTotal().ToString();
		
		string spaceInforLevel = string.Empty;
		string spaceInforExp = string.Empty;
		string spaceInforMoney = string.Empty;
		string spaceInforDiamond = string.Empty;
		
		// Adds one space per character the label and value fall short of 17. A 6-character label
		// with value "12" gets 9 spaces; a pair already 17 or longer gets none, because the loop
		// bound is then zero or negative.
		for (i=0; i<countTotal-(inforLabelLevel.Length+inforLevel.Length); i++) {
			spaceInforLevel = spaceInforLevel+" ";
		}
		
		for (i=0; i<countTotal-(inforLabelExp.Length+inforExp.Length); i++) {
			spaceInforExp = spaceInforExp+" ";
		}
		
		for (i=0; i<countTotal-(inforLabelMoney.Length+inforMoney.Length); i++) {
			spaceInforMoney = spaceInforMoney+" ";
		}
		
		for (i=0; i<countTotal-(inforLabelDiamond.Length+inforDiamond.Length); i++) {
			spaceInforDiamond = spaceInforDiamond+" ";
		}
		
		bInforLevel.textContent = inforLabelLevel+spaceInforLevel+inforLevel;
		bInforExp.textContent = inforLabelExp+spaceInforExp+inforExp;
		bInforMoney.textContent = inforLabelMoney+spaceInforMoney+inforMoney;
		bInforDiamond.textContent = inforLabelDiamond+spaceInforDiamond+inforDiamond;
	}
	
	/// <summary>
	/// Shows the menu of four shop buttons and a depot button over two backdrop images.
	/// </summary>
	private void CreatePageDefault() {
		RemovePageBefor();
		
		pageSelect = "pageDefault";
		
		int Lang = Modules.language;
		
		// These btnName strings must match the list in RemovePageDefault, or the widgets will
		// outlive the page.
		Buttons btnBuyBodys = gameObject.AddComponent<Buttons>();
		btnBuyBodys.btnName = "btnBuyBodys";
		btnBuyBodys.btnTextureNormal = this.btnBuyBodys[Lang].textOne;
		btnBuyBodys.btnTextureActive = this.btnBuyBodys[Lang].textTwo;
		btnBuyBodys.location = new Rect(465, 105f, 100f, 100f);
		btnBuyBodys.audioClick = audioClick;
		btnBuyBodys.nameFunction = "ClickBuyBodys";
		
		Buttons btnBuyItems = gameObject.AddComponent<Buttons>();
		btnBuyItems.btnName = "btnBuyItems";
		btnBuyItems.btnTextureNormal = this.btnBuyItems[Lang].textOne;
		btnBuyItems.btnTextureActive = this.btnBuyItems[Lang].textTwo;
		btnBuyItems.location = new Rect(635, 105f, 100f, 100f);
		btnBuyItems.audioClick = audioClick;
		btnBuyItems.nameFunction = "ClickBuyItems";
		
		Buttons btnBuyHorses = gameObject.AddComponent<Buttons>();
		btnBuyHorses.btnName = "btnBuyHorses";
		btnBuyHorses.btnTextureNormal = this.btnBuyHorses[Lang].textOne;
		btnBuyHorses.btnTextureActive = this.btnBuyHorses[Lang].textTwo;
		btnBuyHorses.location = new Rect(465, 275f, 100f, 100f);
		btnBuyHorses.audioClick = audioClick;
		btnBuyHorses.nameFunction = "ClickBuyHorses";
		
		Buttons btnBuySkills = gameObject.AddComponent<Buttons>();
		btnBuySkills.btnName = "btnBuySkills";
		btnBuySkills.btnTextureNormal = this.btnBuySkills[Lang].textOne;
		btnBuySkills.btnTextureActive = this.btnBuySkills[Lang].textTwo;
		btnBuySkills.location = new Rect(635, 275f, 100f, 100f);
		btnBuySkills.audioClick = audioClick;
		btnBuySkills.nameFunction = "ClickBuySkills";
		
		Buttons btnMyDepot = gameObject.AddComponent<Buttons>();
		btnMyDepot.btnName = "btnMyDepot";
		btnMyDepot.btnTextureNormal = this.btnMyDepot[Lang].textOne;
		btnMyDepot.btnTextureActive = this.btnMyDepot[Lang].textTwo;
		btnMyDepot.location = new Rect(550, 190f, 100f, 100f);
		btnMyDepot.audioClick = audioClick;
		btnMyDepot.nameFunction = "ClickMyDepot";
		
		Buttons bgBackButGoods = gameObject.AddComponent<Buttons>();
		bgBackButGoods.btnName = "bgBackButGoods";
		bgBackButGoods.btnTextureNormal = this.bgBackButGoods;
		bgBackButGoods.btnTextureActive = this.bgBackButGoods;
		bgBackButGoods.location = new Rect(461, 101f, 278f, 278f);
		
		Buttons bgBackGoods = gameObject.AddComponent<Buttons>();
		bgBackGoods.btnName = "bgBackGoods";
		bgBackGoods.btnTextureNormal = this.bgBackGoods;
		bgBackGoods.btnTextureActive = this.bgBackGoods;
		bgBackGoods.location = new Rect(498, 87f, 204f, 256f);
	}
	
	/// <summary>
	/// Removes exactly the seven widgets CreatePageDefault adds.
	/// </summary>
	private void RemovePageDefault() {
		List<string> listButName = new List<string>();
		listButName.Add("bgBackGoods");
		listButName.Add("bgBackButGoods");
		listButName.Add("btnBuyBodys");
		listButName.Add("btnBuyItems");
		listButName.Add("btnBuyHorses");
		listButName.Add("btnBuySkills");
		listButName.Add("btnMyDepot");
		Component[] allButton = gameObject.GetComponents(typeof(Component));
		foreach (Component b in allButton) {
			if (b is Buttons && listButName.Contains(((Buttons)b).btnName)) {
				Destroy(b);
			}
		}
	}
	
	/// <summary>
	/// Fills the icon, name and detail text from the goods at indexListGoods, then updates the
	/// counter. The loop checks each component for the five goods types, so if an object carried
	/// more than one of them, the last one found would win. With indexListGoods 2 of 7 entries the
	/// counter reads "3/7".
	/// </summary>
	private void SetInforGoods() {
		int Lang = Modules.language;
		
		Component[] allScript = listGoods[indexListGoods].GetComponents(typeof(Component));
		foreach (Component script in allScript) {
			if (script is BodyEquip) {
				bIconGoods.btnTextureNormal = ((BodyEquip)script).icon;
				bIconGoods.btnTextureActive = ((BodyEquip)script).icon;
				bNameGoods.textContent = ((BodyEquip)script).nameMe[Lang];
				inforDetailsGoods = gameObject.GetComponent<ChaConstruction>().GetInforGoods((((BodyEquip)script).id), -1);
			}
			else if (script is ItemEquip) {
				bIconGoods.btnTextureNormal = ((ItemEquip)script).icon;
				bIconGoods.btnTextureActive = ((ItemEquip)script).icon;
				bNameGoods.textContent = ((ItemEquip)script).nameMe[Lang];
				inforDetailsGoods = gameObject.GetComponent<ChaConstruction>().GetInforGoods((((ItemEquip)script).id), -1);
			}
			else if (script is WeaponEquip) {
				bIconGoods.btnTextureNormal = ((WeaponEquip)script).icon;
				bIconGoods.btnTextureActive = ((WeaponEquip)script).icon;
				bNameGoods.textContent = ((WeaponEquip)script).nameMe[Lang];
				inforDetailsGoods = gameObject.GetComponent<ChaConstruction>().GetInforGoods((((WeaponEquip)script).id), -1);
			}
			else if (script is HorseEquip) {
				bIconGoods.btnTextureNormal = ((HorseEquip)script).icon;
				bIconGoods.btnTextureActive = ((HorseEquip)script).icon;
				bNameGoods.textContent = ((HorseEquip)script).nameMe[Lang];
				inforDetailsGoods = gameObject.GetComponent<ChaConstruction>().GetInforGoods((((HorseEquip)script).id), -1);
			}
			else if (script is SkillEquip) {
				bIconGoods.btnTextureNormal = ((SkillEquip)script).icon;
				bIconGoods.btnTextureActive = ((SkillEquip)script).icon;
				bNameGoods.textContent = ((SkillEquip)script).nameMe[Lang];
				inforDetailsGoods = gameObject.GetComponent<ChaConstruction>().GetInforGoods((((SkillEquip)script).id), -1);
			}
		}
		
		bNumberPage.textContent = (indexListGoods+1).ToString()+"/"+listGoods.Count;
	}
	
	private void CreatePageBuys(string pageBuyName, string idGoods) {
		RemovePageBefor();
		
		pageSelect = pageBuyName;
		
		// Added before the old one is gone: RemovePageBefor above already queued the previous
		// ShowGuiModel for destruction.
		showGoods = gameObject.AddComponent<ShowGuiModel>();
		ChaConstruction chaCons = gameObject.GetComponent<ChaConstruction>();
		if (chaCons != null) {
			indexListGoods = 0;
			// On a buy page the page name alone picks the branch. idGoods is only tested when it
			// is non-empty, so Substring never runs on an empty ID.
			if (pageSelect == "pageBuyBodys" || (idGoods != string.Empty && idGoods.Substring(0, 1).ToUpper() == "B")) {
				listGoods = chaCons.bodyEquip;
				if (idGoods != string.Empty) {
					for(int i=0; i<listGoods.Count; i++) {
						if (listGoods[i].GetComponent<BodyEquip>().id == idGoods) {
							indexListGoods = i;
							break;
						}
					}
				}
				
				showGoods.sizeCamera = 2f;
				showGoods.objectBack = Instantiate(objectBackBodys, Vector3.zero, Quaternion.identity) as GameObject;
				showGoods.pointObjectBack = new Vector3(0f, 0.4f, 1f);
			}
			else if (pageSelect == "pageBuyItems" || (idGoods != string.Empty && (idGoods.Substring(0, 1).ToUpper() == "I" || idGoods.Substring(0, 1).ToUpper() == "W"))) {
				// Items come first and weapons after them in one new list, so the arrows run
				// through all items before the weapons. The lists owned by chaCons are not
				// modified.
				listGoods = new List<GameObject>(chaCons.itemEquip.Count+chaCons.weaponEquip.Count);
				listGoods.AddRange(chaCons.itemEquip);
				listGoods.AddRange(chaCons.weaponEquip);
				if (idGoods != string.Empty) {
					for(int i=0; i<listGoods.Count; i++) {
						ItemEquip itE = listGoods[i].GetComponent<ItemEquip>();
						WeaponEquip weaE = listGoods[i].GetComponent<WeaponEquip>();
						// An entry is searched as an ItemEquip first; only when it has none is its
						// WeaponEquip ID compared.
						if (itE != null) {
							if (itE.id == idGoods) {
								indexListGoods = i;
								break;
							}
						}
						else if (weaE != null) {
							if (weaE.id == idGoods) {
								indexListGoods = i;
								break;
							}
						}
					}
				}
				showGoods.sizeCamera = 1f;
				showGoods.objectBack = Instantiate(objectBackItems, Vector3.zero, Quaternion.identity) as GameObject;
				showGoods.pointObjectBack = new Vector3(0f, 0.225f, 1f);
			}
			else if (pageSelect == "pageBuyHorses" || (idGoods != string.Empty && idGoods.Substring(0, 1).ToUpper() == "H")) {
				listGoods = chaCons.horseEquip;
				if (idGoods != string.Empty) {
					for(int i=0; i<listGoods.Count; i++) {
						if (listGoods[i].GetComponent<HorseEquip>().id == idGoods) {
							indexListGoods = i;
							break;
						}
					}
				}
				showGoods.sizeCamera = 2f;
				showGoods.objectBack = Instantiate(objectBackHorses, Vector3.zero, Quaternion.identity) as GameObject;
				showGoods.pointObjectBack = new Vector3(0f, 0.4f, 1f);
			}
			else if (pageSelect == "pageBuySkills" || (idGoods != string.Empty && idGoods.Substring(0, 1).ToUpper() == "S")) {
				listGoods = chaCons.skillEquip;
				if (idGoods != string.Empty) {
					for(int i=0; i<listGoods.Count; i++) {
						if (listGoods[i].GetComponent<SkillEquip>().id == idGoods) {
							indexListGoods = i;
							break;
						}
					}
				}
				showGoods.sizeCamera = 1f;
				showGoods.objectBack = Instantiate(objectBackSkills, Vector3.zero, Quaternion.identity) as GameObject;
				showGoods.pointObjectBack = new Vector3(0f, 0.225f, 1f);
			}
			// If no branch matched, the id's first letter fell outside B, I, W, H and S, and
			// listGoods keeps whatever list it held before.
			showGoods.objectInput = listGoods[indexListGoods];
		}
		
		showGoods.nearFarCamera = new Vector2(-2f, 2f);
		// The preview starts from the source object's own position and rotation, and those values
		// are copied again on every arrow press.
		showGoods.pointObject = listGoods[indexListGoods].transform.position;
		showGoods.rotateObject = listGoods[indexListGoods].transform.eulerAngles;
		showGoods.pointHandle = new Vector3(5f, 25f, 0f);
		showGoods.useInstantiateObject = true;
		showGoods.useInstantiateObjectBack = false;
		showGoods.locationShow = new Rect(498f, 87f, 204f, 328f);
		showGoods.autoRotate = true;
		
		bIconGoods = gameObject.AddComponent<Buttons>();
		bIconGoods.btnName = "bgIconGoods";
		bIconGoods.border = new Rect(4f, 4f, 4f, 4f);
		bIconGoods.backgroundBorderNormal = bgIconGoods;
		bIconGoods.backgroundBorderActive = bgIconGoods;
		bIconGoods.location = new Rect(489f, 76f, 50f, 50f);
		
		bNameGoods = gameObject.AddComponent<Buttons>();
		bNameGoods.btnName = "bNameGoods";
		bNameGoods.sizeText = 16;
		bNameGoods.fontText = fontTileLabel;
		bNameGoods.anchorText = TextAnchor.MiddleCenter;
		bNameGoods.styleText = FontStyle.Bold;
		bNameGoods.colorText = Color.white;
		bNameGoods.outlineText = 2f;
		bNameGoods.btnTextureNormal = bgNameGoods;
		bNameGoods.btnTextureActive = bgNameGoods;
		bNameGoods.location = new Rect(547f, 82f, 164, 37f);
		
		bNumberPage = gameObject.AddComponent<Buttons>();
		bNumberPage.btnName = "bNumberPage";
		bNumberPage.sizeText = 16;
		bNumberPage.fontText = fontTileLabel;
		bNumberPage.anchorText = TextAnchor.MiddleCenter;
		bNumberPage.styleText = FontStyle.Bold;
		bNumberPage.colorText = Color.yellow;
		bNumberPage.outlineText = 2f;
		bNumberPage.btnTextureNormal = bgNumberPage;
		bNumberPage.btnTextureActive = bgNumberPage;
		bNumberPage.location = new Rect(575f, 365f, 50f, 50f);
		
		// Must run after bIconGoods, bNameGoods and bNumberPage exist, because it writes to all
		// three.
		SetInforGoods();
		
		Buttons btnDetailGoods = gameObject.AddComponent<Buttons>();
		btnDetailGoods.btnName = "btnDetailGoods";
		btnDetailGoods.btnTextureNormal = btnDetailsSmall[Modules.language].textOne;
		btnDetailGoods.btnTextureActive = btnDetailsSmall[Modules.language].textTwo;
		btnDetailGoods.location = new Rect(484, 295f, 60f, 60f);
		btnDetailGoods.audioClick = audioClick;
		btnDetailGoods.nameFunction = "ClickDetailGoods";
		
		// Detail views (pageDetailsGoods) get no buy button, since CheckPageBuy is true only for
		// the four shop pages.
		if (CheckPageBuy()) {
			Buttons btnBuyGoods = gameObject.AddComponent<Buttons>();
			btnBuyGoods.btnName = "btnBuyGoods";
			btnBuyGoods.btnTextureNormal = this.btnBuyGoods[Modules.language].textOne;
			btnBuyGoods.btnTextureActive = this.btnBuyGoods[Modules.language].textTwo;
			btnBuyGoods.location = new Rect(655, 295f, 60f, 60f);
			btnBuyGoods.audioClick = audioClick;
			btnBuyGoods.nameFunction = "ClickBuyGoods";
		}
		
		Buttons bgGoods = gameObject.AddComponent<Buttons>();
		bgGoods.btnName = "bgGoods";
		bgGoods.btnTextureNormal = this.bgGoods;
		bgGoods.btnTextureActive = this.bgGoods;
		bgGoods.location = new Rect(479, 66f, 243f, 296f);
		
		Buttons btnLeftArrow = gameObject.AddComponent<Buttons>();
		btnLeftArrow.btnName = "btnLeftArrow";
		btnLeftArrow.btnTextureNormal = this.btnLeftArrow[0].textOne;
		btnLeftArrow.btnTextureActive = this.btnLeftArrow[0].textTwo;
		btnLeftArrow.location = new Rect(465, 365f, 105f, 50f);
		btnLeftArrow.audioClick = audioClick;
		btnLeftArrow.nameFunction = "ClickLeftArrow";
		
		Buttons btnRightArrow = gameObject.AddComponent<Buttons>();
		btnRightArrow.btnName = "btnRightArrow";
		btnRightArrow.btnTextureNormal = this.btnRightArrow[0].textOne;
		btnRightArrow.btnTextureActive = this.btnRightArrow[0].textTwo;
		btnRightArrow.location = new Rect(630, 365f, 105f, 50f);
		btnRightArrow.audioClick = audioClick;
		btnRightArrow.nameFunction = "ClickRightArrow";
	}
	
	/// <summary>
	/// Removes the preview model and its component, then every widget a shop or detail page may
	/// have created. Missing names, such as btnBuyGoods on a detail page, simply match nothing.
	/// </summary>
	private void RemovePageBuys() {
		if (showGoods != null) {
			showGoods.RemoveModel();
			Destroy(showGoods);
		}
		List<string> listButName = new List<string>();
		listButName.Add("bNamePage");
		listButName.Add("bgGoods");
		listButName.Add("bgIconGoods");
		listButName.Add("bNameGoods");
		listButName.Add("bNumberPage");
		listButName.Add("btnDetailGoods");
		listButName.Add("btnBuyGoods");
		
		listButName.Add("btnLeftArrow");
		listButName.Add("btnRightArrow");
		Component[] allButton = gameObject.GetComponents(typeof(Component));
		foreach (Component b in allButton) {
			if (b is Buttons && listButName.Contains(((Buttons)b).btnName)) {
				Destroy(b);
			}
		}
	}
	
	/// <summary>
	/// Shows the depot as a grid of up to 25 cells per page, 5 columns by 5 rows spaced 55 pixels
	/// apart. Each cell stores the same eight values as an equip icon, with the depot index in
	/// place of the slot number. Arrow clicks change numPageDepot and call this method again, and
	/// RemovePageBefor clears the previous grid first.
	/// </summary>
	private void CreatePageMyDepot() {
		RemovePageBefor();
		
		pageSelect = "pageMyDepot";
		
		List<string> listIDsDepot = gameObject.GetComponent<ChaConstruction>().listIDDepot;
		// With 37 IDs this gives ceil(1.48) = 2 pages. An empty depot gives 0 here, but
		// maxPageDepot is raised to 1 so the label reads "1/1".
		int maxPage = Mathf.CeilToInt(listIDsDepot.Count/25f);
		maxPageDepot = maxPage;
		if (maxPageDepot == 0) {
			maxPageDepot = 1;
		}
		if (numPageDepot > maxPageDepot) {
			numPageDepot = maxPageDepot;
		}
		
		int maxGoodsInPage = 0;
		// Pages before the last are full. The last gets the remainder: page 2 of 37 IDs shows 37 %
		// 25 = 12 cells, indexes 25 to 36.
		if (numPageDepot < maxPage) {
			maxGoodsInPage = 25;
		}
		else {
			maxGoodsInPage = listIDsDepot.Count%25;
		}
		// A multiple of 25 leaves a remainder of 0 on the last page; this restores a full page, so
		// 50 IDs show 25 cells on page 2. An empty depot keeps 0 and draws no cells.
		if (maxGoodsInPage == 0 && listIDsDepot.Count != 0) {
			maxGoodsInPage = 25;
		}
		
		for(int i=0; i<maxGoodsInPage; i++) {
			// Global depot index of this cell; page 3, cell 4 maps to index 54.
			int pointGoods = i+25*(numPageDepot-1);
			if (pointGoods >= listIDsDepot.Count) {
				continue;
			}
			string idInDepot = listIDsDepot[pointGoods];
			Buttons btnInDepot = gameObject.AddComponent<Buttons>();
			btnInDepot.btnName = "btnInDepot"+(i+1);
			btnInDepot.btnTextureNormal = gameObject.GetComponent<ChaConstruction>().GetTextureGoods(idInDepot);
			btnInDepot.btnTextureActive = btnInDepot.btnTextureNormal;
			btnInDepot.audioClick = audioClick;
			// Cell i sits at column i % 5 and row i / 5. Cell 7 is column 2, row 1, so it is drawn
			// at (579, 139).
			Rect locaBut = new Rect(469+((i%5)*55), 84+(Mathf.FloorToInt(i/5)*55), 42f, 42f);
			btnInDepot.location = locaBut;
			
			float ax = btnInDepot.location.x+btnInDepot.location.width/2;
			float ay = btnInDepot.location.y+btnInDepot.location.height/2;
			// Cells in the two right columns open their action list to the left, and cells in the
			// two bottom rows open it upward, so it stays on the panel.
			if ((i%5) > 2) {
				ax = ax-Modules.sizeMiniListBut.x;
			}
			if ((Mathf.FloorToInt(i/5)) > 2) {
				ay = ay-Modules.sizeMiniListBut.y;
			}
			
			btnInDepot.eventValue.Add(idInDepot);
			btnInDepot.eventValue.Add(ax.ToString());
			btnInDepot.eventValue.Add(ay.ToString());
			btnInDepot.eventValue.Add(pointGoods.ToString());
			btnInDepot.eventValue.Add((locaBut.x-4).ToString());
			btnInDepot.eventValue.Add((locaBut.y-4).ToString());
			btnInDepot.eventValue.Add((locaBut.width+8).ToString());
			btnInDepot.eventValue.Add((locaBut.height+8).ToString());
			
			btnInDepot.nameFunction = "ClickInDepot";
		}
		
		bNumberPage = gameObject.AddComponent<Buttons>();
		bNumberPage.btnName = "bNumberPage";
		bNumberPage.sizeText = 16;
		bNumberPage.fontText = fontTileLabel;
		bNumberPage.anchorText = TextAnchor.MiddleCenter;
		bNumberPage.styleText = FontStyle.Bold;
		bNumberPage.colorText = Color.yellow;
		bNumberPage.outlineText = 2f;
		bNumberPage.btnTextureNormal = bgNumberPage;
		bNumberPage.btnTextureActive = bgNumberPage;
		bNumberPage.location = new Rect(575f, 365f, 50f, 50f);
		
		Buttons bgDepot = gameObject.AddComponent<Buttons>();
		bgDepot.btnName = "bgDepot";
		bgDepot.btnTextureNormal = this.bgDepot;
		bgDepot.btnTextureActive = this.bgDepot;
		bgDepot.location = new Rect(464f, 79f, 272f, 272f);
		
		Buttons bgBackGoods = gameObject.AddComponent<Buttons>();
		bgBackGoods.btnName = "bgBackGoods";
		bgBackGoods.btnTextureNormal = this.bgBackGoods;
		bgBackGoods.btnTextureActive = this.bgBackGoods;
		bgBackGoods.location = new Rect(498, 87f, 204f, 256f);
		
		Buttons btnLeftArrow = gameObject.AddComponent<Buttons>();
		btnLeftArrow.btnName = "btnLeftArrow";
		btnLeftArrow.btnTextureNormal = this.btnLeftArrow[0].textOne;
		btnLeftArrow.btnTextureActive = this.btnLeftArrow[0].textTwo;
		btnLeftArrow.location = new Rect(465, 365f, 105f, 50f);
		btnLeftArrow.audioClick = audioClick;
		btnLeftArrow.nameFunction = "ClickLeftArrow";
		
		Buttons btnRightArrow = gameObject.AddComponent<Buttons>();
		btnRightArrow.btnName = "btnRightArrow";
		btnRightArrow.btnTextureNormal = this.btnRightArrow[0].textOne;
		btnRightArrow.btnTextureActive = this.btnRightArrow[0].textTwo;
		btnRightArrow.location = new Rect(630, 365f, 105f, 50f);
		btnRightArrow.audioClick = audioClick;
		btnRightArrow.nameFunction = "ClickRightArrow";
		
		// Written last, after numPageDepot has been clamped and maxPageDepot recomputed.
		bNumberPage.textContent = numPageDepot.ToString()+"/"+maxPageDepot;
	}
	
	/// <summary>
	/// Returns the highlight frame to its starting spot and hides it, then destroys the depot
	/// widgets, including all 25 possible cell names whatever the page held.
	/// </summary>
	private void RemovePageMyDepot() {
		Rect locaBut = new Rect(15f, 75f, 70f, 70f);
		bSelected.UpdateButton(locaBut, true, true);
		bSelected.showAway = false;
		
		List<string> listButName = new List<string>();
		listButName.Add("bgBackGoods");
		listButName.Add("bgDepot");
		listButName.Add("bNumberPage");
		listButName.Add("btnLeftArrow");
		listButName.Add("btnRightArrow");
		for(int i=0; i<25; i++) {
			listButName.Add("btnInDepot"+(i+1));
		}
		Component[] allButton = gameObject.GetComponents(typeof(Component));
		foreach (Component b in allButton) {
			if (b is Buttons && listButName.Contains(((Buttons)b).btnName)) {
				Destroy(b);
			}
		}
	}
	
	/// <summary>
	/// Tears down whichever page pageSelect names. A detail view shares the shop teardown, since
	/// both are built by CreatePageBuys. The callers assign pageSelect only after this call.
	/// </summary>
	private void RemovePageBefor() {
		if (pageSelect == "pageDefault") {
			RemovePageDefault();
		}
		else if (CheckPageBuy() || pageSelect == "pageDetailsGoods") {
			RemovePageBuys();
		}
		else if (pageSelect == "pageMyDepot") {
			RemovePageMyDepot();
		}
	}
	
	/// <summary>
	/// Escape first closes any quick info box. It then acts as the close button, but only once
	/// Modules.HandleEffectFinish returns true; otherwise the key press does nothing more.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Modules.CloseQuickInforBox(transform);
			
			if (!Modules.HandleEffectFinish(transform)) {
				return;
			}
		   ClickClose();
		}
		
	}
	
	/// <summary>
	/// Polls pending message box answers each physics step. It loads the "Menu" scene only after
	/// the close effect on this object reports IsDone, so the transition plays out first.
	/// </summary>
	void FixedUpdate () {
		HandleButtonMessageBox();
		
		if (nameClick != string.Empty && transform.gameObject.GetComponent<ChangePageEffect>().IsDone()) {
			if (nameClick == "closePage") {
				Application.LoadLevel("Menu");
			}
			
			nameClick = string.Empty;
		}
	}
	
	/// <summary>
	/// Steps back one level: from the default menu it starts the close effect and leaves the scene
	/// in FixedUpdate. From a detail view it returns to the depot or to the menu, according to
	/// where the goods were chosen. Every other page returns to the menu.
	/// </summary>
	private void ClickClose() {
		if (pageSelect == "pageDefault") {
			Modules.EffectClosePage(transform);
			nameClick = "closePage";
		}
		else if (pageSelect == "pageDetailsGoods") {
			if (typeDepotEquip == "Depot") {
				CreatePageMyDepot();
			}
			else {
				CreatePageDefault();
			}
		}
		else {
			CreatePageDefault();
		}
	}
	
	private void ClickDetails() {
		// Describes the model currently held by the hero preview, which UpdateGoodsEquip rebuilds
		// after every equipment change.
		Modules.ShowQuickInforBox(transform, gameObject.GetComponent<ChaConstruction>().GetInforHero(showHero.objectInput, -1, false), Vector2.zero, 300f);
	}
	
	private void ClickBuyBodys() {
		CreatePageBuys("pageBuyBodys", string.Empty);
	}
	
	private void ClickBuyItems() {
		CreatePageBuys("pageBuyItems", string.Empty);
	}
	
	private void ClickBuyHorses() {
		CreatePageBuys("pageBuyHorses", string.Empty);
	}
	
	private void ClickBuySkills() {
		CreatePageBuys("pageBuySkills", string.Empty);
	}
	
	private void ClickMyDepot() {
		CreatePageMyDepot();
	}
	
	private void ClickDetailGoods() {
		Modules.ShowQuickInforBox(transform, inforDetailsGoods, Vector2.zero, 300f);
	}
	
	/// <summary>
	/// Reads ID, money cost and diamond cost from the goods on screen, then opens either a confirm
	/// box or a refusal box. Money and diamonds are taken only later, when HandleButtonMessageBox
	/// sees OK with typeMessageBox "BuyGoods".
	/// </summary>
	private void ClickBuyGoods() {
		Component[] allScript = listGoods[indexListGoods].GetComponents(typeof(Component));
		foreach (Component script in allScript) {
			if (script is BodyEquip) {
				idBuyNow = ((BodyEquip)script).id;
				costBuyNow = ((BodyEquip)script).costMe;
				diamondNow = ((BodyEquip)script).diamondMe;
			}
			else if (script is ItemEquip) {
				idBuyNow = ((ItemEquip)script).id;
				costBuyNow = ((ItemEquip)script).costMe;
				diamondNow = ((ItemEquip)script).diamondMe;
			}
			else if (script is WeaponEquip) {
				idBuyNow = ((WeaponEquip)script).id;
				costBuyNow = ((WeaponEquip)script).costMe;
				diamondNow = ((WeaponEquip)script).diamondMe;
			}
			else if (script is HorseEquip) {
				idBuyNow = ((HorseEquip)script).id;
				costBuyNow = ((HorseEquip)script).costMe;
				diamondNow = ((HorseEquip)script).diamondMe;
			}
			else if (script is SkillEquip) {
				idBuyNow = ((SkillEquip)script).id;
				costBuyNow = ((SkillEquip)script).costMe;
				diamondNow = ((SkillEquip)script).diamondMe;
			}
		}
		
		// A purchase needs enough money and diamonds, a cost other than -1, and fewer than 125 IDs
		// in the depot.
		if (Modules.GetMoneyTotal() >= costBuyNow && Modules.GetDiamondTotal() >= diamondNow && costBuyNow != -1 && gameObject.GetComponent<ChaConstruction>().listIDDepot.Count < maxGoodsDepot) {
			mesClickListBut = true;
			typeMessageBox = "BuyGoods";
			int Lang = Modules.language;
			List<string> listButton = new List<string>();
			listButton.Add(AllTextLanguage.menuButOK[Lang]);
			listButton.Add(AllTextLanguage.menuButCancel[Lang]);
			string costMoney = string.Empty;
			string costDiamond = string.Empty;
			string spaceMoneyDiamond = string.Empty;
			// Only non-zero prices are listed, and the comma appears only when both are present; a
			// diamond-only item shows just the diamond part.
			if (costBuyNow > 0) {
				costMoney = AllTextLanguage.heroTitleCostText[Lang]+" "+costBuyNow.ToString()+"$";
			}
			if (diamondNow > 0) {
				costDiamond = AllTextLanguage.heroTitleDiamondText[Lang]+" "+diamondNow.ToString();
			}
			if (costBuyNow > 0 && diamondNow > 0) {
				spaceMoneyDiamond = ", ";
			}
			Modules.ShowMessageBox(transform, AllTextLanguage.heroTitleBuyGoodsText[Lang], 
				AllTextLanguage.heroContentBuyGoodsText[Lang]+"\n"+costMoney+spaceMoneyDiamond+costDiamond, listButton);
		}else {
			int Lang = Modules.language;
			List<string> listButton = new List<string>();
			listButton.Add(AllTextLanguage.menuButOK[Lang]);
			
			string titleBuy = AllTextLanguage.heroTitleNotEnoughText[Lang];
			string contentBuy = AllTextLanguage.heroContentNotEnoughText[Lang];
			// The refusal text is picked in order: missing diamonds first, then a cost of -1, then
			// a full depot. If none of these applies, the generic not-enough text is shown.
			if (Modules.GetDiamondTotal() < diamondNow) {
				titleBuy = AllTextLanguage.heroTitleNotEnoughDiamondText[Lang];
				contentBuy = AllTextLanguage.heroContentNotEnoughDiamondText[Lang];
			}
			else if (costBuyNow == -1) {
				titleBuy = AllTextLanguage.heroTitleUndefinedText[Lang];
				contentBuy = AllTextLanguage.heroContentUndefinedText[Lang];
			}
			else if (gameObject.GetComponent<ChaConstruction>().listIDDepot.Count >=  maxGoodsDepot) {
				titleBuy = AllTextLanguage.heroTitleNotEnoughSpaceText[Lang];
				contentBuy = AllTextLanguage.heroContentNotEnoughSpaceText[Lang];
			}
			Modules.ShowMessageBox(transform, titleBuy, 
				contentBuy, listButton);
		}
	}
	
	/// <summary>
	/// Opens the action list for an equipped slot: details, take off, sell or cancel. value holds
	/// the eight entries stored by UpdateGoodsEquip, here with the slot index at position 3. The
	/// highlight moves to the stored rectangle and the list opens at the stored anchor.
	/// </summary>
	private void ClickInEquip(List<string> value) {
		int Lang = Modules.language;
		
		mesClickListBut = true;
		typeDepotEquip = "Equip";
		idGoodsChoose = value[0];
		// The slot index is later used to clear listIDEquip for take off, and take off refuses
		// slot 4.
		pointGoodsChoose = int.Parse(value[3]);
		Rect locaBut = new Rect(float.Parse(value[4]), float.Parse(value[5]), float.Parse(value[6]), float.Parse(value[7]));
		bSelected.UpdateButton(locaBut, true, true);
		bSelected.showAway = true;
		List<string> listButton = new List<string>();
		listButton.Add(AllTextLanguage.heroButDetailsText[Lang]);
		listButton.Add(AllTextLanguage.heroButTakeOffText[Lang]);
		listButton.Add(AllTextLanguage.heroButSellItText[Lang]);
		listButton.Add(AllTextLanguage.menuButCancel[Lang]);
		Modules.ShowListButtonBoxMini(transform, listButton, new Vector2(float.Parse(value[1]), float.Parse(value[2])));
	}
	
	/// <summary>
	/// Same as ClickInEquip, but offers "use now" in place of take off. Position 3 holds the depot
	/// index that "use now" later passes to RemoveAt.
	/// </summary>
	private void ClickInDepot(List<string> value) {
		int Lang = Modules.language;
		
		mesClickListBut = true;
		typeDepotEquip = "Depot";
		idGoodsChoose = value[0];
		pointGoodsChoose = int.Parse(value[3]);
		Rect locaBut = new Rect(float.Parse(value[4]), float.Parse(value[5]), float.Parse(value[6]), float.Parse(value[7]));
		bSelected.UpdateButton(locaBut, true, true);
		bSelected.showAway = true;
		List<string> listButton = new List<string>();
		listButton.Add(AllTextLanguage.heroButDetailsText[Lang]);
		listButton.Add(AllTextLanguage.heroButUseNowText[Lang]);
		listButton.Add(AllTextLanguage.heroButSellItText[Lang]);
		listButton.Add(AllTextLanguage.menuButCancel[Lang]);
		Modules.ShowListButtonBoxMini(transform, listButton, new Vector2(float.Parse(value[1]), float.Parse(value[2])));
	}
	
	/// <summary>
	/// Handles the answer from whichever box or action list is open, once per FixedUpdate. Button
	/// labels are compared with every language's array through Contains, so the match does not
	/// depend on the current language. The flag is cleared before acting; only the sell branch sets
	/// it again, to wait for its confirm box. ResetValueMessageBox then clears the answer so it is
	/// not read twice.
	/// </summary>
	private void HandleButtonMessageBox() {
		ChaConstruction chaCons = gameObject.GetComponent<ChaConstruction>();
		if (mesClickListBut) {
			string valueClick = Modules.GetValueMessageBox(transform);
			if (valueClick != string.Empty) {
				mesClickListBut = false;
				if (AllTextLanguage.heroButDetailsText.Contains(valueClick)) {
					CreatePageBuys("pageDetailsGoods", idGoodsChoose);
				}
				else if (AllTextLanguage.heroButUseNowText.Contains(valueClick)) {
					// The goods info's second entry (index 1) picks the target: "1" to "6" map to
					// slots 0 to 5, and "7" places a skill in slots 6 to 9. Each branch removes
					// the chosen ID from the depot at pointGoodsChoose before appending any
					// replaced ID, so the index still points at the chosen goods when RemoveAt
					// runs.
					List<string> arrayGoods = chaCons.GetArrayInforGoods(idGoodsChoose, -1);
					if (arrayGoods[1] == "1") {
						// A weapon whose fifth entry (index 4) is "2" also empties slot 1. Because
						// up to two IDs can return to the depot, it proceeds only while the depot
						// is below capacity; otherwise nothing changes.
						if (arrayGoods[4] == "2") {
							if (chaCons.listIDDepot.Count < maxGoodsDepot) {
								string oldWeapon = chaCons.listIDEquip[0];
								string oldShield = chaCons.listIDEquip[1];
								chaCons.listIDEquip[0] = idGoodsChoose;
								chaCons.listIDEquip[1] = string.Empty;
								chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
								if (oldWeapon != string.Empty) {
									chaCons.listIDDepot.Add(oldWeapon);
								}
								if (oldShield != string.Empty) {
									chaCons.listIDDepot.Add(oldShield);
								}
							}
						}
						else {
							string oldWeapon = chaCons.listIDEquip[0];
							chaCons.listIDEquip[0] = idGoodsChoose;
							chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
							if (oldWeapon != string.Empty) {
								chaCons.listIDDepot.Add(oldWeapon);
							}
						}
					}
					else if (arrayGoods[1] == "2") {
						string oldShield = chaCons.listIDEquip[1];
						// Equipping into slot 1 first moves out a slot-0 weapon whose fifth info
						// entry is "2", so the two never share the equipment list.
						if (chaCons.listIDEquip[0] != string.Empty && chaCons.GetArrayInforGoods(chaCons.listIDEquip[0], -1)[4] == "2") {
							string oldWeapon = chaCons.listIDEquip[0];
							chaCons.listIDEquip[0] = string.Empty;
							if (oldWeapon != string.Empty) {
								chaCons.listIDDepot.Add(oldWeapon);
							}
						}
						chaCons.listIDEquip[1] = idGoodsChoose;
						chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
						if (oldShield != string.Empty) {
							chaCons.listIDDepot.Add(oldShield);
						}
					}
					else if (arrayGoods[1] == "3") {
						string oldHead = chaCons.listIDEquip[2];
						chaCons.listIDEquip[2] = idGoodsChoose;
						chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
						if (oldHead != string.Empty) {
							chaCons.listIDDepot.Add(oldHead);
						}
					}
					else if (arrayGoods[1] == "4") {
						string oldWing = chaCons.listIDEquip[3];
						chaCons.listIDEquip[3] = idGoodsChoose;
						chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
						if (oldWing != string.Empty) {
							chaCons.listIDDepot.Add(oldWing);
						}
					}
					else if (arrayGoods[1] == "5") {
						string oldBody = chaCons.listIDEquip[4];
						chaCons.listIDEquip[4] = idGoodsChoose;
						chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
						if (oldBody != string.Empty) {
							chaCons.listIDDepot.Add(oldBody);
						}
					}
					else if (arrayGoods[1] == "6") {
						string oldHorse = chaCons.listIDEquip[5];
						chaCons.listIDEquip[5] = idGoodsChoose;
						chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
						if (oldHorse != string.Empty) {
							chaCons.listIDDepot.Add(oldHorse);
						}
					}
					else if (arrayGoods[1] == "7") {
						// A skill already in slots 6 to 9 is not added again. Otherwise it fills
						// the first empty skill slot; when all four are full it replaces slot 6
						// and returns the old skill to the depot.
						int countSameSkill = -1;
						for(int i=6; i<=9; i++) {
							if (chaCons.listIDEquip[i] == idGoodsChoose) {
								countSameSkill = i;
								break;
							}
						}
						if (countSameSkill == -1) {
							if (chaCons.listIDEquip[6] == string.Empty) {
								chaCons.listIDEquip[6] = idGoodsChoose;
								chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
							}
							else if (chaCons.listIDEquip[7] == string.Empty) {
								chaCons.listIDEquip[7] = idGoodsChoose;
								chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
							}
							else if (chaCons.listIDEquip[8] == string.Empty) {
								chaCons.listIDEquip[8] = idGoodsChoose;
								chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
							}
							else if (chaCons.listIDEquip[9] == string.Empty) {
								chaCons.listIDEquip[9] = idGoodsChoose;
								chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
							}
							else {
								string oldSkill = chaCons.listIDEquip[6];
								chaCons.listIDEquip[6] = idGoodsChoose;
								chaCons.listIDDepot.RemoveAt(pointGoodsChoose);
								if (oldSkill != string.Empty) {
									chaCons.listIDDepot.Add(oldSkill);
								}
							}
						}
					}
					
					// Both lists are saved and both views rebuilt, even when no branch changed
					// anything (for example a duplicate skill).
					chaCons.SaveListIdsInEquip();
					chaCons.SaveListIdsInDepot();
					UpdateGoodsEquip();
					CreatePageMyDepot();
				}
				else if (AllTextLanguage.heroButTakeOffText.Contains(valueClick)) {
					// Slot 4 can never be taken off, and take off needs depot room for the
					// returned ID.
					if (pointGoodsChoose != 4 && chaCons.listIDDepot.Count < maxGoodsDepot) {
							string oldValue = idGoodsChoose;
							chaCons.listIDEquip[pointGoodsChoose] = string.Empty;
							if (oldValue != string.Empty) {
								chaCons.listIDDepot.Add(oldValue);
							}
								chaCons.SaveListIdsInEquip();
								chaCons.SaveListIdsInDepot();
							UpdateGoodsEquip();
							if (pageSelect == "pageMyDepot") {
								CreatePageMyDepot();
							}
							bSelected.showAway = false;
					}
				}
				else if (AllTextLanguage.heroButSellItText.Contains(valueClick)) {
					// Sale is blocked only for goods equipped in slot 4; depot goods of any kind
					// may be sold.
					if (pointGoodsChoose != 4 || typeDepotEquip != "Equip") {
						mesClickListBut = true;
						typeMessageBox = "SellGoods";
						int Lang = Modules.language;
						List<string> listButton = new List<string>();
						listButton.Add(AllTextLanguage.menuButOK[Lang]);
						listButton.Add(AllTextLanguage.menuButCancel[Lang]);
						
						// Money comes from info entry 3 and diamonds from entry 40, each scaled by
						// percentSell and rounded for the confirm text. A price of 500 at 30 shows
						// 150.
						int costMoney = Mathf.RoundToInt((float.Parse(chaCons.GetArrayInforGoods(idGoodsChoose, -1)[3])*percentSell)/100);
						int diamondSell = Mathf.RoundToInt((float.Parse(chaCons.GetArrayInforGoods(idGoodsChoose, -1)[40])*percentSell)/100);
						string costMon = string.Empty;
						string costDiamond = string.Empty;
						string spaceMoneyDiamond = string.Empty;
						if (costMoney > 0) {
							costMon = AllTextLanguage.heroTitleCostText[Lang]+" "+costMoney+"$";
						}
						if (diamondSell > 0) {
							costDiamond = AllTextLanguage.heroTitleDiamondText[Lang]+" "+diamondSell;
						}
						if (costMoney > 0 && diamondSell > 0) {
							spaceMoneyDiamond = ", ";
						}
						
						Modules.ShowMessageBox(transform, AllTextLanguage.heroTitleSellGoodsText[Lang], AllTextLanguage.heroContentSellGoodsText[Lang]+"\n"+costMon+spaceMoneyDiamond+costDiamond, listButton);
					}
				}
				else if (AllTextLanguage.menuButOK.Contains(valueClick)) {
					// The purchase is charged from the values stored by ClickBuyGoods, then the ID
					// is appended to the depot and the totals are redrawn.
					if (typeMessageBox == "BuyGoods") {
						Modules.SetMoneyTotal(Modules.GetMoneyTotal()-costBuyNow);
						Modules.SetDiamondTotal(Modules.GetDiamondTotal()-diamondNow);
						chaCons.listIDDepot.Add(idBuyNow);
						chaCons.SaveListIdsInDepot();
						UpdateInforTotal();
					}
					else if (typeMessageBox == "SellGoods") {
						// The sale credit is recomputed from the goods info with the same
						// percentage formula the confirm text used.
						Modules.SetMoneyTotal(Modules.GetMoneyTotal()+((float.Parse(chaCons.GetArrayInforGoods(idGoodsChoose, -1)[3])*percentSell)/100));
						Modules.SetDiamondTotal(Modules.GetDiamondTotal()+((float.Parse(chaCons.GetArrayInforGoods(idGoodsChoose, -1)[40])*percentSell)/100));
						UpdateInforTotal();
						if (typeDepotEquip == "Depot") {
							// List.Remove and IndexOf act on the first matching ID, so only one
							// copy is removed when the same goods appear twice.
							chaCons.listIDDepot.Remove(idGoodsChoose);
							chaCons.SaveListIdsInDepot();
							CreatePageMyDepot();
						}
						else {
							chaCons.listIDEquip[chaCons.listIDEquip.IndexOf(idGoodsChoose)] = string.Empty;
							chaCons.SaveListIdsInEquip();
							UpdateGoodsEquip();
						}
					}
				}
				else {
					// Cancel, or any other label, just hides the highlight frame.
					bSelected.showAway = false;
				}
				Modules.ResetValueMessageBox(transform);
			}
		}
	}
	
	/// <summary>
	/// True only on the four shop pages, never on the detail view or the depot; the arrows and the
	/// buy button use this to tell the pages apart.
	/// </summary>
	private bool CheckPageBuy() {
		bool check = false;
		List<string> listButName = new List<string>();
		listButName.Add("pageBuyBodys");
		listButName.Add("pageBuyItems");
		listButName.Add("pageBuyHorses");
		listButName.Add("pageBuySkills");
		if (listButName.Contains(pageSelect)) {
			check = true;
		}
		
		return check;
	}
	
	/// <summary>
	/// On a shop page it steps to the previous goods, wrapping from the first to the last, swaps
	/// the preview and refreshes the labels. On the depot page it moves back a page, wrapping from
	/// page 1 to the last page. On a detail view it does nothing.
	/// </summary>
	private void ClickLeftArrow() {
		if (CheckPageBuy()) {
			indexListGoods--;
			if (indexListGoods < 0) {
				indexListGoods = listGoods.Count-1;
			}
			showGoods.pointObject = listGoods[indexListGoods].transform.position;
			showGoods.rotateObject = listGoods[indexListGoods].transform.eulerAngles;
			showGoods.ChangeObject(listGoods[indexListGoods], null, true);
			SetInforGoods();
		}
		else if (pageSelect == "pageMyDepot") {
			numPageDepot--;
			if (numPageDepot < 1) {
				numPageDepot = maxPageDepot;
			}
			CreatePageMyDepot();
		}
	}
	
	/// <summary>
	/// Mirror of ClickLeftArrow: moves forward and wraps from the last goods or page back to the
	/// first.
	/// </summary>
	private void ClickRightArrow() {
		if (CheckPageBuy()) {
			indexListGoods++;
			if (indexListGoods >= listGoods.Count) {
				indexListGoods = 0;
			}
			showGoods.pointObject = listGoods[indexListGoods].transform.position;
			showGoods.rotateObject = listGoods[indexListGoods].transform.eulerAngles;
			showGoods.ChangeObject(listGoods[indexListGoods], null, true);
			SetInforGoods();
		}
		else if (pageSelect == "pageMyDepot") {
			numPageDepot++;
			if (numPageDepot > maxPageDepot) {
				numPageDepot = 1;
			}
			CreatePageMyDepot();
		}
	}
	
	/// <summary>
	/// Draws the full-screen background at GUI depth 2, behind GUI drawn at lower depth values,
	/// since Unity paints higher depths first.
	/// </summary>
	void OnGUI () {
		GUI.depth = 2;
		
		if (bgFullTexture != null) {
			GUI.DrawTexture(bgFullLoca, bgFullTexture);
		}
	}
}
