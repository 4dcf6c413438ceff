/*
 * Runs the multiplayer lobby: an IMGUI screen for naming, creating, listing and joining rooms,
 * then a team screen where the host fills player slots, sets two match options and starts the
 * game. The same flow runs over PhotonNetwork when Modules.onlineMode is set, and otherwise over
 * Unity's built-in Network plus UDP broadcast adverts. Each RPC exists as a P-suffixed Photon
 * method and an [RPC] wrapper that forwards to it. Slot data lives in parallel lists on Modules,
 * indexed by slot; the host owns them and rebroadcasts them whole after each change. bChonTeam
 * picks the screen, and once bDaVaoGame is set, drawing, polling and advertising all stop.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Linq;

public class NetworkManager : MonoBehaviour
{
	/// <summary>
	/// Area of the whole lobby panel. Start rescales it through Modules.SetPercentageRect, and
	/// every child rect below is drawn inside it through GUI.BeginGroup, so child rects are
	/// relative to its corner.
	/// </summary>
	public Rect location;
	public Rect border;
	/// <summary>
	/// location grown by border on each side. For example, location (100,50,400,300) with border
	/// (10,10,10,10) gives (90,40,420,320). The background textures are drawn here, outside the
	/// group.
	/// </summary>
	private Rect locaBorder;
	
	public Texture backgroundHost;
	public Texture backgroundTeam;

	public Rect locaTileNetwork;
	public Texture bgTileNetwork;
	public Rect locaNetwork;
	public Texture bgNetwork;
	public Rect locaNetworkNote;

	public Rect locaTileListHost;
	public Texture bgTileListHost;
	public Rect locaListHost;
	public Texture bgListHost;
	
	public Rect locaTileSetTeam;
	public Texture bgTileSetTeam;
	public Rect locaSetTeam;
	public Texture bgSetTeam;
	public Rect locaSetting;
	public Texture bgSetting;
	public Rect locaCustomTeam;
	public Texture bgCustomTeam;
	
	public Font fontLabel = null;
	public FontStyle fontStyleLabel = FontStyle.Normal;
	public RectOffset marginLabel;
	public RectOffset paddingLabel;
	public float outlineLabel = 0;
	
	public Font fontTileLabel = null;
	public FontStyle fontStyleTileLabel = FontStyle.Normal;
	public RectOffset marginTileLabel;
	public RectOffset paddingTileLabel;
	public float outlineTileLabel = 0;
	
	public Font fontButton = null;
	public FontStyle fontStyleButton = FontStyle.Normal;
	public Texture2D bgButtonNormal = null;
	public Texture2D bgButtonHover = null;
	public Texture2D bgButtonActive = null;
	public Texture2D bgButtonFocused = null;
	public RectOffset marginButton;
	public RectOffset paddingButton;
	public float outlineButton = 0;
	
	public Font fontTextField = null;
	public FontStyle fontStyleTextField = FontStyle.Normal;
	public Texture2D bgTextFieldNormal = null;
	public Texture2D bgTextFieldHover = null;
	public Texture2D bgTextFieldActive = null;
	public Texture2D bgTextFieldFocused = null;
	public RectOffset marginTextField;
	public RectOffset paddingTextField;
	
	/// <summary>
	/// false shows the room list screen (HandleRoom); true shows the team screen (HandleTeam). It
	/// is set after a room is hosted or a join is accepted, and cleared on any disconnect.
	/// </summary>
	private bool bChonTeam = false;
	/// <summary>
	/// Count of slots held by real players, shown in the offline team title. The host recomputes it
	/// and clients receive it through UpdateListPlayerP.
	/// </summary>
	private int numPlayer = 0;
	private int maxPlayer = 0;
	public int guiDepth = 1;

	public int maxPlayerFixed = 2;
	public int textSizeLabel = 14;
	public Color colorLabel = Color.white;
	public TextAnchor textAnchorLabel = TextAnchor.MiddleLeft;
	public Color colorOutlineLabel = Color.black;
	public int textSizeTileLabel = 14;
	public Color colorTileLabel = Color.white;
	public TextAnchor textAnchorTileLabel = TextAnchor.MiddleLeft;
	public Color colorOutlineTileLabel = Color.black;
	public int textSizeButton = 14;
	public Color colorButton = Color.white;
	public TextAnchor textAnchorButton = TextAnchor.MiddleCenter;
	public Color colorButtonHover = Color.white;
	public Color colorButtonActive = Color.white;
	public Color colorButtonFocused = Color.white;
	public Color colorOutlineButton = Color.black;
	public int textSizeTextField = 14;
	public Color colorTextField = Color.white;
	public TextAnchor textAnchorTextField = TextAnchor.MiddleLeft;
	
	private string roomName = string.Empty;
	/// <summary>
	/// Text of the max-player field. It is stored as a string, kept between 2 and maxPlayerFixed at
	/// load and when a room is created, and it sets how many slots the host builds.
	/// </summary>
	private string totalPlayer = "2";
	/// <summary>
	/// Count of ReturnAddressClient replies received since the last disconnect check. It is
	/// compared with the number of connected players to know when every reply is in.
	/// </summary>
	private int runTimeSend = 0;
	public Vector2 sizeTextField = new Vector2(100, 30);
	public Vector2 sizeButton = new Vector2(70, 30);
	public float maxWidthLabel = 100f;
	/// <summary>
	/// Screen scale factors from Modules.GetPercentageScenes. x scales horizontal sizes and y
	/// scales vertical ones.
	/// </summary>
	private Vector2 tyLe = new Vector2(1.0f, 1.0f);
	private Vector2 scrollPos = Vector2.zero;

	public int totalTeam = 2;

	/// <summary>
	/// Set once the host starts the match. From then on Update, OnGUI, the UDP advert and the UDP
	/// listener all return early, and a disconnect sends the player back to the Menu scene.
	/// </summary>
	private bool bDaVaoGame = false;
	private string hostName = "Null";
	private string ipHost = string.Empty;
	private string portHost = string.Empty;
	/// <summary>
	/// One flag per slot, parallel to Modules.addressPlay. It is set when that slot's player
	/// answers a disconnect check.
	/// </summary>
	private List<bool> checkoutPlay = new List<bool>();
	/// <summary>
	/// On the host, the next free slot for a joining player. It equals the number of occupied
	/// slots, starting at 1 because the host takes slot 0.
	/// </summary>
	private int indexPlay = 0;

	public MessageBox messageBox;
	public List<ItemsAndItemUpAI> itemsAndItemUp = new List<ItemsAndItemUpAI>();

	public GameObject mainMenuPage;
	public string nameScenesGame = string.Empty;
	public string nameFunNext = string.Empty;
	public string nameFunBack = string.Empty;
	public AudioClip audioClick;

	/// <summary>
	/// Player indices whose ready report arrived before the game page existed. They are retried
	/// every half second by ReSendStatusReady.
	/// </summary>
	private List<int> indexResendReady = new List<int>();
	/// <summary>
	/// Names already announced as having left mid-game, so each name is announced only once.
	/// </summary>
	private List<string> namePlayerOutedInGame = new List<string>();
	/// <summary>
	/// Host-generated names. Entry i fills slot i whenever that slot holds no real player, and
	/// entry 0 is the host's own name.
	/// </summary>
	private List<string> listNameAI = new List<string>();
	/// <summary>
	/// Offline rooms heard through UDP adverts. ReceiveData adds to it and ClearListHost empties it
	/// every 10 seconds.
	/// </summary>
	private List<ServerInfor> localServers = new List<ServerInfor>();
	private UdpClient sender;
	private UdpClient receiver;
	/// <summary>
	/// Advert text in the form "hostName;ip;port;numPlayer;maxPlayer", the same layout ServerInfor
	/// parses. When it is empty, SendDataHost sends nothing.
	/// </summary>
	private string dataInforHost = string.Empty;
	public bool LANOnly = true;
	/// <summary>
	/// UDP port that adverts are sent to and listened on.
	/// </summary>
	private int remotePort = 15000;
	/// <summary>
	/// Port of the offline game server. StartServer picks a new value before each InitializeServer
	/// call.
	/// </summary>
	private int portNet = 25000;
	
	/// <summary>
	/// Static so that GetNamePlayer and SetPlayerName can reach it without an instance. Start loads
	/// it from saved settings.
	/// </summary>
	private static string playerName = string.Empty;
	/// <summary>
	/// The object survives scene loads so the session and slot lists carry into the game scene.
	/// Modules.networkManager exposes it to other code.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		Modules.networkManager = gameObject;
	}
	
	/// <summary>
	/// One offline room parsed from an advert. The constructor expects at least five ';'-separated
	/// fields in the order hostName, ip, port, players, max players; ReceiveData checks the count
	/// before constructing.
	/// </summary>
	public class ServerInfor
	{
		/// <summary>
		/// A string with fewer than five fields would make the index reads throw, which is why
		/// ReceiveData checks the field count before calling this.
		/// </summary>
		public ServerInfor(string data)
		{
			string[] arrData = data.Split(';');
			hostName = arrData[0];
			ipHost = arrData[1];
			portHost = arrData[2];
			numPlayer = Modules.IntParseFast(arrData[3]);
			maxPlayer = Modules.IntParseFast(arrData[4]);
		}

		public string hostName
		{
			get;
			set;
		}
		public string ipHost
		{
			get;
			set;
		}
		public string portHost
		{
			get;
			set;
		}
		public int numPlayer
		{
			get;
			set;
		}
		public int maxPlayer
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// Loads the saved name, room and option settings with localized fallbacks, clamps counts,
	/// scales every rect, font size, margin and size to the screen, and attaches the network view
	/// the active backend needs. Offline, it also starts the UDP listener and its 10-second list
	/// clearing.
	/// </summary>
	void Start()
	{
		playerName = Modules.RemoveBannedCharacters(SaveLoadData.LoadData("SettingNamePlayer"));
		if (playerName == string.Empty)
		{
			playerName = Modules.RemoveBannedCharacters(AllTextLanguage.settingPlayerName[Modules.language]);
		}
		roomName = Modules.RemoveBannedCharacters(SaveLoadData.LoadData("SettingNameRoom"));
		if (roomName == string.Empty)
		{
			roomName = Modules.RemoveBannedCharacters(AllTextLanguage.settingRoomName[Modules.language]);
		}
		totalPlayer = SaveLoadData.LoadData("SettingTotalPlayer");
		// The saved count is discarded when it is empty or outside 2 to maxPlayerFixed. For
		// example, a saved "9" with maxPlayerFixed 8 becomes "2".
		if ((totalPlayer == string.Empty) ||
		    (Modules.IntParseFast(totalPlayer) < 2) ||
		    (Modules.IntParseFast(totalPlayer) > maxPlayerFixed))
		{
			totalPlayer = "2";
		}

		// Both route and forest options default to on when nothing has been saved; only a stored
		// value other than "1" turns them off.
		string setOnlyMid = SaveLoadData.LoadData("SettingOnlyMid");
		if ((setOnlyMid == string.Empty) || (setOnlyMid == "1"))
		{
			Modules.setOnlyMid = true;
		}
		else
		{
			Modules.setOnlyMid = false;
		}

		string setNoForest = SaveLoadData.LoadData("SettingNoForest");
		if ((setNoForest == string.Empty) || (setNoForest == "1"))
		{
			Modules.setNoForest = true;
		}
		else
		{
			Modules.setNoForest = false;
		}

		if (maxPlayerFixed < 2)
		{
			maxPlayerFixed = 2;
		}

		// totalTeam is kept between 1 and maxPlayerFixed, because ChangeTeamClick cycles team
		// numbers from 1 to totalTeam.
		if (totalTeam < 1)
        {
            totalTeam = 1;
        }

		if (totalTeam > maxPlayerFixed)
		{
			totalTeam = maxPlayerFixed;
		}
		
		tyLe = Modules.GetPercentageScenes();
		location = Modules.SetPercentageRect(location);
		border = Modules.SetPercentageRect(border);
		// The border rect is computed after scaling, so the outer frame matches the scaled panel.
		locaBorder = new Rect(location.x - border.x, location.y - border.y, location.width + border.width + border.x, location.height + border.height + border.y);
		
		locaTileNetwork = Modules.SetPercentageRect(locaTileNetwork);
		locaNetwork = Modules.SetPercentageRect(locaNetwork);
		locaNetworkNote = Modules.SetPercentageRect(locaNetworkNote);
		locaTileListHost = Modules.SetPercentageRect(locaTileListHost);
		locaListHost = Modules.SetPercentageRect(locaListHost);
		locaTileSetTeam = Modules.SetPercentageRect(locaTileSetTeam);
		locaSetTeam = Modules.SetPercentageRect(locaSetTeam);
		locaSetting = Modules.SetPercentageRect(locaSetting);
		locaCustomTeam = Modules.SetPercentageRect(locaCustomTeam);
		
		// Text sizes, outlines and control sizes use the smaller of the two scale factors, so text
		// never outgrows the tighter axis. For example, tyLe (1.5, 1.2) gives resize 1.2 and a 14
		// pt label becomes RoundToInt(16.8) = 17.
		float resize = tyLe.x;
		//giảm padding theo tỷ lệ
		if (tyLe.y < tyLe.x)
		{
			resize = tyLe.y;
		}
		textSizeLabel = Mathf.RoundToInt(textSizeLabel * resize);
		textSizeTileLabel = Mathf.RoundToInt(textSizeTileLabel * resize);
		textSizeButton = Mathf.RoundToInt(textSizeButton * resize);
		textSizeTextField = Mathf.RoundToInt(textSizeTextField * resize);

		if (marginLabel == null)
			marginLabel = new RectOffset(0, 0, 0, 0);
		if (marginTileLabel == null)
			marginTileLabel = new RectOffset(0, 0, 0, 0);
		if (marginButton == null)
			marginButton = new RectOffset(0, 0, 0, 0);
		if (marginTextField == null)
			marginTextField = new RectOffset(0, 0, 0, 0);
		if (paddingLabel == null)
			paddingLabel = new RectOffset(0, 0, 0, 0);
		if (paddingTileLabel == null)
			paddingTileLabel = new RectOffset(0, 0, 0, 0);
		if (paddingButton == null)
			paddingButton = new RectOffset(0, 0, 0, 0);
		if (paddingTextField == null)
			paddingTextField = new RectOffset(0, 0, 0, 0);
		// Margins and paddings scale per axis: left and right by tyLe.x, top and bottom by tyLe.y.
		// New RectOffset objects replace the old ones, so the inspector values are read once,
		// here.
		marginLabel = new RectOffset(Mathf.RoundToInt(marginLabel.left * tyLe.x), Mathf.RoundToInt(marginLabel.right * tyLe.x), Mathf.RoundToInt(marginLabel.top * tyLe.y), Mathf.RoundToInt(marginLabel.bottom * tyLe.y));
		marginTileLabel = new RectOffset(Mathf.RoundToInt(marginTileLabel.left * tyLe.x), Mathf.RoundToInt(marginTileLabel.right * tyLe.x), Mathf.RoundToInt(marginTileLabel.top * tyLe.y), Mathf.RoundToInt(marginTileLabel.bottom * tyLe.y));
		marginButton = new RectOffset(Mathf.RoundToInt(marginButton.left * tyLe.x), Mathf.RoundToInt(marginButton.right * tyLe.x), Mathf.RoundToInt(marginButton.top * tyLe.y), Mathf.RoundToInt(marginButton.bottom * tyLe.y));
		marginTextField = new RectOffset(Mathf.RoundToInt(marginTextField.left * tyLe.x), Mathf.RoundToInt(marginTextField.right * tyLe.x), Mathf.RoundToInt(marginTextField.top * tyLe.y), Mathf.RoundToInt(marginTextField.bottom * tyLe.y));
        paddingLabel = new RectOffset(Mathf.RoundToInt(paddingLabel.left * tyLe.x), Mathf.RoundToInt(paddingLabel.right * tyLe.x), Mathf.RoundToInt(paddingLabel.top * tyLe.y), Mathf.RoundToInt(paddingLabel.bottom * tyLe.y));
		paddingTileLabel = new RectOffset(Mathf.RoundToInt(paddingTileLabel.left * tyLe.x), Mathf.RoundToInt(paddingTileLabel.right * tyLe.x), Mathf.RoundToInt(paddingTileLabel.top * tyLe.y), Mathf.RoundToInt(paddingTileLabel.bottom * tyLe.y));
		paddingButton = new RectOffset(Mathf.RoundToInt(paddingButton.left * tyLe.x), Mathf.RoundToInt(paddingButton.right * tyLe.x), Mathf.RoundToInt(paddingButton.top * tyLe.y), Mathf.RoundToInt(paddingButton.bottom * tyLe.y));
		paddingTextField = new RectOffset(Mathf.RoundToInt(paddingTextField.left * tyLe.x), Mathf.RoundToInt(paddingTextField.right * tyLe.x), Mathf.RoundToInt(paddingTextField.top * tyLe.y), Mathf.RoundToInt(paddingTextField.bottom * tyLe.y));
		outlineLabel *= resize;
		outlineTileLabel *= resize;
		outlineButton *= resize;
		maxWidthLabel *= resize;
		sizeTextField *= resize;
		sizeButton *= resize;

		// Kết nối mạng
		if (Modules.onlineMode)
		{
			// PhotonView RPCs need a view. A view added at run time gets ID 1 here so every client
			// addresses the same one.
			if (GetComponent<PhotonView>() == null)
			{
				PhotonView newPhotonView = transform.gameObject.AddComponent<PhotonView>();
				newPhotonView.viewID = 1;
				newPhotonView.instantiationId = 1;
			} 
		}
		else
		{
			if (GetComponent<NetworkView>() == null)
			{
				transform.gameObject.AddComponent<NetworkView>();
			} 
			// true starts the repeating 10-second list clear in addition to opening the UDP
			// listener.
			ReceiveInforHost (true);
		}
	}
	
	/// <summary>
	/// Keeps the Photon connection alive on the room screen and maps Escape to leaving the room or
	/// going back to the main menu.
	/// </summary>
	void Update()
	{
		if (bDaVaoGame)
		{
			return;
		}
		
		// On the room screen in online mode, a reconnect is requested on any frame where Photon is
		// not connected. A dropped link therefore reconnects, and OnConnectedToMaster then joins
		// the lobby.
		if ((bChonTeam == false) && (Modules.onlineMode))
		{
			if (!PhotonNetwork.connected)
			{
				PhotonNetwork.ConnectUsingSettings("v1.0");
			}
		}
		
		// On the team screen, Escape does the same as the Exit button. On the room screen, it asks
		// mainMenuPage to run the method named in nameFunBack.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (bChonTeam)
			{
				CancelHostClick();
			}
			else
			{
				mainMenuPage.SendMessage(nameFunBack);
			}
		}
	}
	
	/// <summary>
	/// Draws one of the two screens each frame. Nothing is drawn after the game has been entered.
	/// </summary>
	void OnGUI()
	{
		if (bDaVaoGame)
		{
			return;
		}
		
		GUI.depth = guiDepth;
		Modules.SetStyleScrollbar();
		
		if (bChonTeam)
		{
			if (backgroundTeam != null)
			{
				GUI.DrawTexture(locaBorder, backgroundTeam);
			}
			HandleTeam();
		}
		else
		{
			if (backgroundHost != null)
			{
				GUI.DrawTexture(locaBorder, backgroundHost);
			}
			HandleRoom();
		}
	}

	/// <summary>
	/// Copies the inspector style settings into the three styles passed in. A font or background
	/// texture is applied only when one is assigned, so otherwise the base skin's value stays. The
	/// styles are rebuilt every frame by the callers.
	/// </summary>
	private void SettingStyle(ref GUIStyle guiLabel, ref GUIStyle guiTileLabel, ref GUIStyle guiButton)
	{
		// Style của Label
		if (fontLabel != null)
		{
			guiLabel.font = fontLabel;
		}
		guiLabel.fontStyle = fontStyleLabel;
		guiLabel.fontSize = textSizeLabel;
		guiLabel.alignment = textAnchorLabel;
		guiLabel.normal.textColor = colorLabel;
		guiLabel.margin = marginLabel;
		guiLabel.padding = paddingLabel;

		// Style của TileLabel
		if (fontTileLabel != null)
		{
			guiTileLabel.font = fontTileLabel;
		}
		guiTileLabel.fontStyle = fontStyleTileLabel;
		guiTileLabel.fontSize = textSizeTileLabel;
		guiTileLabel.alignment = textAnchorTileLabel;
		guiTileLabel.normal.textColor = colorTileLabel;
		guiTileLabel.margin = marginTileLabel;
		guiTileLabel.padding = paddingTileLabel;
		
		// Style của Button
		if (fontButton != null)
		{
			guiButton.font = fontButton;
		}
		guiButton.fontStyle = fontStyleButton;
		guiButton.fontSize = textSizeButton;
		guiButton.alignment = textAnchorButton;
		guiButton.normal.textColor = colorButton;
		guiButton.hover.textColor = colorButtonHover;
		guiButton.active.textColor = colorButtonActive;
		guiButton.focused.textColor = colorButtonFocused;
		if (bgButtonNormal != null)
		{
			guiButton.normal.background = bgButtonNormal;
		}
		if (bgButtonActive != null)
		{
			guiButton.active.background = bgButtonActive;
		}
		if (bgButtonHover != null)
		{
			guiButton.hover.background = bgButtonHover;
		}
		if (bgButtonFocused != null)
		{
			guiButton.focused.background = bgButtonFocused;
		}
		guiButton.margin = marginButton;
		guiButton.padding = paddingButton;
	}

	/// <summary>
	/// Draws the room screen: the player name, a room name field shared by join and create, the max
	/// player count, a join-random button, a note, a refresh button and the list of rooms from
	/// Photon or from localServers.
	/// </summary>
	private void HandleRoom()
	{
		// Input is disabled while the page transition is running, a message box is open or chat is
		// showing, but the screen is still drawn.
		if (!Modules.EffectPageIsDone(Camera.main.transform) || Modules.MessageBoxIsShow(Camera.main.transform) || Modules.chatShow)
		{
			GUI.enabled = false;
		}
		
		GUIStyle guiLabel = new GUIStyle(GUI.skin.label);
		GUIStyle guiTileLabel = new GUIStyle(GUI.skin.label);
		// The button style is built from the label skin, not the button skin, so a button has only
		// the backgrounds assigned in the inspector.
		GUIStyle guiButton = new GUIStyle(GUI.skin.label);
		SettingStyle(ref guiLabel, ref guiTileLabel, ref guiButton);
		
		// Style của Label
		GUIStyle guiLabelComp = new GUIStyle(guiLabel);
		guiLabelComp.fixedWidth = maxWidthLabel;
		
		// Style của TextField
		GUIStyle guiTextField = new GUIStyle(GUI.skin.textField);
		if (fontTextField != null)
		{
			guiTextField.font = fontTextField;
		}
		guiTextField.fontStyle = fontStyleTextField;
		guiTextField.fontSize = textSizeTextField;
		guiTextField.alignment = textAnchorTextField;
		guiTextField.normal.textColor = colorTextField;
		if (bgTextFieldNormal != null)
		{
			guiTextField.normal.background = bgTextFieldNormal;
		}
		if (bgTextFieldHover != null)
		{
			guiTextField.hover.background = bgTextFieldHover;
		}
		if (bgTextFieldActive != null)
		{
			guiTextField.active.background = bgTextFieldActive;
		}
		if (bgTextFieldFocused != null)
		{
			guiTextField.focused.background = bgTextFieldFocused;
		}
		guiTextField.margin = marginTextField;
		guiTextField.padding = paddingTextField;
		
		GUI.BeginGroup(location);
		
		if (bgTileNetwork != null)
		{
			GUI.DrawTexture(locaTileNetwork, bgTileNetwork);
		}
		GUILayout.BeginArea(locaTileNetwork);
		DrawTileLabelText(AllTextLanguage.settingTileSetting[Modules.language], guiTileLabel);
		GUILayout.EndArea();

		if (bgNetwork != null)
		{
			GUI.DrawTexture(locaNetwork, bgNetwork);
		}
		GUILayout.BeginArea(locaNetwork);
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingPlayName[Modules.language], guiLabelComp);
		// Banned characters are stripped on every frame, before the field draws, so they never
		// stay in the name. Input is capped at Modules.maxTextLenght.
		playerName = GUILayout.TextField(Modules.RemoveBannedCharacters(playerName), Modules.maxTextLenght, guiTextField, GUILayout.Height(sizeTextField.y));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingJoinRoom[Modules.language], guiLabelComp);
		// This field and the one under the create label both edit roomName, so a name typed in one
		// shows in the other.
		roomName = GUILayout.TextField(Modules.RemoveBannedCharacters(roomName), Modules.maxTextLenght, guiTextField, GUILayout.Width(sizeTextField.x), GUILayout.Height(sizeTextField.y));
		// With an outline width set, each button is laid out with GetRect and drawn with empty
		// text, and ShadowAndOutline.DrawOutline then paints the caption over it. Otherwise a
		// plain layout button is drawn. This pattern repeats for every button.
		if (outlineButton > 0)
		{
			Rect rect1 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButJoinRoom[Modules.language]), guiButton, GUILayout.Height(sizeButton.y));
			if (GUI.Button(rect1, string.Empty, guiButton))
			{
				JoinNameRoom();
			}
			ShadowAndOutline.DrawOutline(rect1, AllTextLanguage.settingButJoinRoom[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
		}
		else
		{
			if (GUILayout.Button(AllTextLanguage.settingButJoinRoom[Modules.language], guiButton, GUILayout.Height(sizeButton.y)))
			{
				JoinNameRoom();
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingCreateRoom[Modules.language], guiLabelComp);
		roomName = GUILayout.TextField(Modules.RemoveBannedCharacters(roomName), Modules.maxTextLenght, guiTextField, GUILayout.Height(sizeTextField.y));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingMaxPlayerLabel[Modules.language] + " [" + maxPlayerFixed.ToString() + "]:", guiLabelComp);
		// The text goes through IntParseFast and back to a string each frame, so the field always
		// shows a number.
		totalPlayer = GUILayout.TextField(Modules.IntParseFast(totalPlayer).ToString(), Modules.maxTextLenght, guiTextField, GUILayout.Width(sizeTextField.x), GUILayout.Height(sizeTextField.y));
		if (outlineButton > 0)
		{
			Rect rect2 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButCreateRoom[Modules.language]), guiButton, GUILayout.Height(sizeButton.y));
			if (GUI.Button(rect2, string.Empty, guiButton))
			{
				CreateNewRoom();
			}
			ShadowAndOutline.DrawOutline(rect2, AllTextLanguage.settingButCreateRoom[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
		}
		else
		{
			if (GUILayout.Button(AllTextLanguage.settingButCreateRoom[Modules.language], guiButton, GUILayout.Height(sizeButton.y)))
			{
				CreateNewRoom();
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingJoinRandomRoom[Modules.language], guiLabelComp);
		// The join-random button appears only when there is at least one room to pick from, so
		// JoinRandomRoom never indexes an empty list from this path.
		if (Modules.onlineMode)
		{
			CheckJoinRandom((PhotonNetwork.GetRoomList().Length <= 0), guiLabel, guiButton);
		}
		else
		{
			CheckJoinRandom((localServers.Count <= 0), guiLabel, guiButton);
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		GUILayout.BeginArea(locaNetworkNote);
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingNetworkNote[Modules.language], guiLabel);
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		if (bgTileListHost != null)
		{
			GUI.DrawTexture(locaTileListHost, bgTileListHost);
		}
		GUILayout.BeginArea(locaTileListHost);
		if (outlineButton > 0)
		{
			Rect rect3 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButRoomList[Modules.language]), guiButton, GUILayout.Height(sizeButton.y));
			if (GUI.Button(rect3, string.Empty, guiButton))
			{
				ResetRoomList();
			}
			ShadowAndOutline.DrawOutline(rect3, AllTextLanguage.settingButRoomList[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
		}
		else
		{
			if (GUILayout.Button(AllTextLanguage.settingButRoomList[Modules.language], guiButton, GUILayout.Height(sizeButton.y)))
			{
				ResetRoomList();
			}
		}
		GUILayout.EndArea();
		
		if (bgListHost != null)
		{
			GUI.DrawTexture(locaListHost, bgListHost);
		}
		GUILayout.BeginArea(locaListHost);
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.GetRoomList().Length <= 0)
			{
				DrawLabelText(AllTextLanguage.settingNoGamesAvailable[Modules.language], guiLabel);
			}
			else
			{
				// Any exception while listing rooms is swallowed, so one failed frame does not
				// break the rest of the page.
				try
				{
					scrollPos = GUILayout.BeginScrollView(scrollPos);
					for (int i = 0; i < PhotonNetwork.GetRoomList().Length; i++)
					{
						GUILayout.BeginHorizontal();
						
						DrawLabelText(PhotonNetwork.GetRoomList()[i].name + " [" + PhotonNetwork.GetRoomList()[i].playerCount.ToString() + "/" + PhotonNetwork.GetRoomList()[i].maxPlayers.ToString() + "]", guiLabel);
						if (outlineButton > 0)
						{
							Rect rect4 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButJoin[Modules.language]), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
							if (GUI.Button(rect4, string.Empty, guiButton))
							{
								JoinIndexRoom(i);
							}
							ShadowAndOutline.DrawOutline(rect4, AllTextLanguage.settingButJoin[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
						}
						else
						{                       
							if (GUILayout.Button(AllTextLanguage.settingButJoin[Modules.language], guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
							{
								JoinIndexRoom(i);
							}
						}
						GUILayout.EndHorizontal();
					}
					GUILayout.EndScrollView();
				}
				catch
				{}
			}
		}
		else
		{
			if (localServers.Count <= 0)
			{
				DrawLabelText(AllTextLanguage.settingNoGamesAvailable[Modules.language], guiLabel);
			}
			else
			{
				try
				{
					scrollPos = GUILayout.BeginScrollView(scrollPos);
					// Row i's Join button passes i to JoinIndexRoom, which reads the same list, so
					// the index matches the row that was drawn.
					for (int i = 0; i < localServers.Count; i++)
					{
						GUILayout.BeginHorizontal();
						
						DrawLabelText(localServers[i].hostName + " [" + localServers[i].numPlayer.ToString() + "/" + localServers[i].maxPlayer.ToString() + "]", guiLabel);
						if (outlineButton > 0)
						{
							Rect rect5 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButJoin[Modules.language]), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
							if (GUI.Button(rect5, string.Empty, guiButton))
							{
								JoinIndexRoom(i);
							}
							ShadowAndOutline.DrawOutline(rect5, AllTextLanguage.settingButJoin[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
						}
						else
						{                       
							if (GUILayout.Button(AllTextLanguage.settingButJoin[Modules.language], guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
							{
								JoinIndexRoom(i);
							}
						}
						GUILayout.EndHorizontal();
					}
					GUILayout.EndScrollView();
				}
				catch
				{}
			}
		}
		GUILayout.EndArea();
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Shows the "no games" label when checkValue is true, and otherwise the join-random button.
	/// </summary>
	private void CheckJoinRandom(bool checkValue, GUIStyle labelStyle, GUIStyle buttonStyle)
	{
		if (checkValue)
		{
			DrawLabelText(AllTextLanguage.settingNoGamesAvailable[Modules.language], labelStyle);
		}
		else
		{
			if (outlineButton > 0)
			{
				Rect rect1 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButJoinRandom[Modules.language]), buttonStyle, GUILayout.Height(sizeButton.y));
				if (GUI.Button(rect1, string.Empty, buttonStyle))
				{
					JoinRandomRoom();
				}
				ShadowAndOutline.DrawOutline(rect1, AllTextLanguage.settingButJoinRandom[Modules.language], buttonStyle, colorOutlineButton, colorButton, outlineButton, true);
			}
			else
			{
				if (GUILayout.Button(AllTextLanguage.settingButJoinRandom[Modules.language], buttonStyle, GUILayout.Height(sizeButton.y)))
				{
					JoinRandomRoom();
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the joinable room list for whichever backend is active, one row per room with a Join
	/// button that passes that row's index to JoinIndexRoom.
	/// </summary>
	private void CheckJoinRoom(bool checkValue, GUIStyle labelStyle, GUIStyle buttonStyle)
	{
		if (checkValue)
		{
			DrawLabelText(AllTextLanguage.settingNoGamesAvailable[Modules.language], labelStyle);
		}
		else
		{
			try
			{
				scrollPos = GUILayout.BeginScrollView(scrollPos);
				if (Modules.onlineMode)
				{
					for (int i = 0; i < PhotonNetwork.GetRoomList().Length; i++)
					{
						GUILayout.BeginHorizontal();
						DrawLabelText(PhotonNetwork.GetRoomList()[i].name + " [" + PhotonNetwork.GetRoomList()[i].playerCount.ToString() + "/" + PhotonNetwork.GetRoomList()[i].maxPlayers.ToString() + "]", labelStyle);
						if (outlineButton > 0)
						{
							Rect rect2 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButJoin[Modules.language]), buttonStyle, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
							if (GUI.Button(rect2, string.Empty, buttonStyle))
							{
								JoinIndexRoom(i); 
							}
							ShadowAndOutline.DrawOutline(rect2, AllTextLanguage.settingButJoin[Modules.language], buttonStyle, colorOutlineButton, colorButton, outlineButton, true);
						}
						else
						{                       
							if (GUILayout.Button(AllTextLanguage.settingButJoin[Modules.language], buttonStyle, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
							{
								JoinIndexRoom(i); 
							}
						}
						GUILayout.EndHorizontal();
					}
				}
				else
				{
					for (int i = 0; i < localServers.Count; i++)
					{
						GUILayout.BeginHorizontal();
						DrawLabelText(localServers[i].hostName + " [" + localServers[i].numPlayer.ToString() + "/" + localServers[i].maxPlayer.ToString() + "]", labelStyle);
						if (outlineButton > 0)
						{
							Rect rect2 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButJoin[Modules.language]), buttonStyle, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
							if (GUI.Button(rect2, string.Empty, buttonStyle))
							{
								JoinIndexRoom(i);
							}
							ShadowAndOutline.DrawOutline(rect2, AllTextLanguage.settingButJoin[Modules.language], buttonStyle, colorOutlineButton, colorButton, outlineButton, true);
						}
						else
						{                       
							if (GUILayout.Button(AllTextLanguage.settingButJoin[Modules.language], buttonStyle, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
							{
								JoinIndexRoom(i);
							}
						}
						GUILayout.EndHorizontal();
					}
				}
				GUILayout.EndScrollView();
			}
			catch
			{}
		}
	}
	
	/// <summary>
	/// Draws the team screen: the room title with player counts, one row per slot with a team
	/// button and, for the host, a kick button, the two option toggles, and the Exit, Chat and, for
	/// the host only, Start buttons.
	/// </summary>
	private void HandleTeam()
	{
		bool check = false;
		// check records that the whole screen is disabled. The per-row enabling below then leaves
		// GUI.enabled alone, instead of turning input back on while a message box or chat is open.
		if (!Modules.EffectPageIsDone(Camera.main.transform) || Modules.MessageBoxIsShow(Camera.main.transform) || Modules.chatShow)
		{
			if (Modules.onlineMode)
			{
				check = true;
			}
			else
			{
				check = true;
			}
			GUI.enabled = false;
		}
		
		GUIStyle guiLabel = new GUIStyle(GUI.skin.label);
		GUIStyle guiTileLabel = new GUIStyle(GUI.skin.label);
		GUIStyle guiButton = new GUIStyle(GUI.skin.label);
		SettingStyle(ref guiLabel, ref guiTileLabel, ref guiButton);
		
		// Style của Label
		GUIStyle guiLabelComp = new GUIStyle(guiTileLabel);
		// The labels beside the option buttons use the title style but the normal label size.
		guiLabelComp.fontSize = guiLabel.fontSize;
		
		GUI.BeginGroup(location);
		
		if (bgTileSetTeam != null)
		{
			GUI.DrawTexture(locaTileSetTeam, bgTileSetTeam);
		}
		GUILayout.BeginArea(locaTileSetTeam);

		string roomInfor = "NULL";
		if (Modules.onlineMode)
		{
			// Online, the title comes from the Photon room itself. Offline, it comes from
			// hostName, numPlayer and maxPlayer, which OnServerInitialized sets on the host and
			// UpdateListPlayerP sets on clients.
			roomInfor = PhotonNetwork.room.name.ToUpper() + " [" + PhotonNetwork.room.playerCount.ToString() + "/" + PhotonNetwork.room.maxPlayers.ToString() + "]";
		}
		else
		{
			roomInfor = hostName.ToUpper() + " [" + numPlayer.ToString() + "/" + maxPlayer.ToString() + "]";
		}
		
		DrawTileLabelText(roomInfor, guiTileLabel);
		GUILayout.EndArea();
		
		if (bgSetTeam != null)
		{
			GUI.DrawTexture(locaSetTeam, bgSetTeam);
		}
		GUILayout.BeginArea(locaSetTeam);
		scrollPos = GUILayout.BeginScrollView(scrollPos);
		
		// Rows follow the Modules slot lists. teamPlay and addressPlay are read at the same index,
		// so they must stay the same length as namePlay.
		for (int i = 0; i < Modules.namePlay.Count; i++)
		{
			GUILayout.BeginHorizontal();
			DrawLabelText(Modules.namePlay[i], guiLabel); 
			
			// The team button caption shows the slot's current team number, for example "Team 2",
			// and the click is checked for permission inside ChangeTeamClick.
			string text = AllTextLanguage.settingButTeam[Modules.language] + " " + Modules.teamPlay[i].ToString();
			if (outlineButton > 0)
			{
				Rect rect1 = GUILayoutUtility.GetRect(new GUIContent(text), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
				if (GUI.Button(rect1, string.Empty, guiButton))
				{
					ChangeTeamClick(i);
				}
				ShadowAndOutline.DrawOutline(rect1, text, guiButton, colorOutlineButton, colorButton, outlineButton, true);
			}
			else
			{                       
				if (GUILayout.Button(text, guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
				{
					ChangeTeamClick(i);
				}
			}

			if (Modules.onlineMode)
			{
				if (PhotonNetwork.isMasterClient)
				{
					if (!check)
					{
						// The kick button is disabled for the host's own slot and for slots with
						// no address, which hold host-run names. Only other real players can be
						// kicked.
						if ((GetAddressPlayer(PhotonNetwork.player) == Modules.addressPlay[i]) || ((Modules.addressPlay[i] == string.Empty) && PhotonNetwork.isMasterClient))
						{
							GUI.enabled = false;
						}
						else
						{
							GUI.enabled = true;
						}
					}
					if (outlineButton > 0)
					{
						Rect rect2 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButKick[Modules.language]), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
						if (GUI.Button(rect2, string.Empty, guiButton))
						{
							KickPlayerClick(i);
						}
						ShadowAndOutline.DrawOutline(rect2, AllTextLanguage.settingButKick[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
					}
					else
					{                       
						if (GUILayout.Button(AllTextLanguage.settingButKick[Modules.language], guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
						{
							KickPlayerClick(i);
						}
					}
					// Input is re-enabled after the kick button so the next row's team button
					// starts enabled.
					if (!check)
					{
						GUI.enabled = true;
					}
				}
			}
			else if (Network.isServer)
			{
				if (!check)
				{
					if ((GetAddressPlayer(Network.player) == Modules.addressPlay[i]) || ((Modules.addressPlay[i] == string.Empty) && Network.isServer))
					{
						GUI.enabled = false;
					}
					else
					{
						GUI.enabled = true;
					}
				}
				if (outlineButton > 0)
				{
					Rect rect2 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButKick[Modules.language]), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
					if (GUI.Button(rect2, string.Empty, guiButton))
					{
						KickPlayerClick(i);
					}
					ShadowAndOutline.DrawOutline(rect2, AllTextLanguage.settingButKick[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
				}
				else
				{                       
					if (GUILayout.Button(AllTextLanguage.settingButKick[Modules.language], guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
					{
						KickPlayerClick(i);
					}
				}
				if (!check)
				{
					GUI.enabled = true;
				}
			}
			
			GUILayout.EndHorizontal();
		}
		GUILayout.EndScrollView();
		GUILayout.EndArea();

		if (bgSetting != null)
		{
			GUI.DrawTexture(locaSetting, bgSetting);
		}
		GUILayout.BeginArea(locaSetting);
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingSetting[Modules.language], guiLabelComp);
		string textSettingRoute = AllTextLanguage.settingButFullLan[Modules.language];
		if (Modules.setOnlyMid)
		{
			textSettingRoute = AllTextLanguage.settingButOnlyMid[Modules.language];
		}
		string textSetingForest = AllTextLanguage.settingButUseForest[Modules.language];
		if (Modules.setNoForest)
		{
			textSetingForest = AllTextLanguage.settingButNoForest[Modules.language];
		}
		if (outlineButton > 0)
		{
			Rect rect1 = GUILayoutUtility.GetRect(new GUIContent(textSettingRoute), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
			if (GUI.Button(rect1, string.Empty, guiButton))
			{
				SettingRouteClick();
			}
			ShadowAndOutline.DrawOutline(rect1, textSettingRoute, guiButton, colorOutlineButton, colorButton, outlineButton, true);
		}
		else
		{                       
			if (GUILayout.Button(textSettingRoute, guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
			{
				SettingRouteClick();
			}
		}
		if (outlineButton > 0)
		{
			Rect rect2 = GUILayoutUtility.GetRect(new GUIContent(textSetingForest), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
			if (GUI.Button(rect2, string.Empty, guiButton))
			{
				SettingForestClick();
			}
			ShadowAndOutline.DrawOutline(rect2, textSetingForest, guiButton, colorOutlineButton, colorButton, outlineButton, true);
		}
		else
		{                       
			if (GUILayout.Button(textSetingForest, guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
			{
				SettingForestClick();
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		if (bgCustomTeam != null)
		{
			GUI.DrawTexture(locaCustomTeam, bgCustomTeam);
		}
		GUILayout.BeginArea(locaCustomTeam);
		GUILayout.BeginHorizontal();
		DrawLabelText(AllTextLanguage.settingCustomTeam[Modules.language], guiLabelComp);
		if (outlineButton > 0)
		{
			Rect rect1 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButExit[Modules.language]), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
			if (GUI.Button(rect1, string.Empty, guiButton))
			{
				CancelHostClick();
			}
			ShadowAndOutline.DrawOutline(rect1, AllTextLanguage.settingButExit[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
		}
		else
		{                       
			if (GUILayout.Button(AllTextLanguage.settingButExit[Modules.language], guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
			{
				CancelHostClick();
			}
		}
		
		if (outlineButton > 0)
		{
			Rect rect2 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButChat[Modules.language]), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
			if (GUI.Button(rect2, string.Empty, guiButton))
			{
				ChatClick();
			}
			ShadowAndOutline.DrawOutline(rect2, AllTextLanguage.settingButChat[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
		}
		else
		{                       
			if (GUILayout.Button(AllTextLanguage.settingButChat[Modules.language], guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
			{
				ChatClick();
			}
		}
		
		// Only the host (Photon master client or Network server) gets a Start button.
		bool isHost = false;
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isMasterClient)
			{
				isHost = true;
			}
		}
		else if (Network.isServer)
		{
			isHost = true;
		}
		if (isHost)
		{
			if (outlineButton > 0)
			{
				Rect rect4 = GUILayoutUtility.GetRect(new GUIContent(AllTextLanguage.settingButStart[Modules.language]), guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
				if (GUI.Button(rect4, string.Empty, guiButton))
				{
					EnterGameClick();
				}
				ShadowAndOutline.DrawOutline(rect4, AllTextLanguage.settingButStart[Modules.language], guiButton, colorOutlineButton, colorButton, outlineButton, true);
			}
			else
			{                       
				if (GUILayout.Button(AllTextLanguage.settingButStart[Modules.language], guiButton, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
				{
					EnterGameClick();
				}
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Đưa label vào vùng GUILayout với các đặc điểm của nó
	/// Có outline thì vẽ thêm outline
	/// </summary>
	private void DrawLabelText(string text, GUIStyle labelStyle)
	{
		// Có outline thì vẽ thêm outline
		if (outlineLabel > 0)
		{
			Rect rect = GUILayoutUtility.GetRect(new GUIContent(text), labelStyle);
			ShadowAndOutline.DrawOutline(rect, text, labelStyle, colorOutlineLabel, colorLabel, outlineLabel, false);
		}
		else
		{
			GUILayout.Label(text, labelStyle);
		}
	}
	
	/// <summary>
	/// Đưa label vào vùng GUILayout với các đặc điểm của nó
	/// Có outline thì vẽ thêm outline
	/// </summary>
	private void DrawTileLabelText(string text, GUIStyle labelTileStyle)
	{
		// Có outline thì vẽ thêm outline
		if (outlineTileLabel > 0)
		{
			Rect rect = GUILayoutUtility.GetRect(new GUIContent(text), labelTileStyle);
			ShadowAndOutline.DrawOutline(rect, text, labelTileStyle, colorOutlineTileLabel, colorTileLabel, outlineTileLabel, false);
		}
		else
		{
			GUILayout.Label(text, labelTileStyle);
		}
	}
	
	/// <summary>
	/// Cycles one slot's team and tells every other peer the new number. A player may change only
	/// their own slot; the host may also change slots with an empty address.
	/// </summary>
	private void ChangeTeamClick(int index)
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			bool check = false;
			if (GetAddressPlayer(PhotonNetwork.player) == Modules.addressPlay[index])
			{
				check = true;
			}
			else if (PhotonNetwork.isMasterClient)
			{
				if (Modules.addressPlay[index] == string.Empty)
				{
					check = true;
				}
			}

			if (check)
			{
                // Teams run from 1 to totalTeam and wrap. With totalTeam 2, the value goes 1, 2,
                // 1.
                if (Modules.teamPlay[index] < totalTeam)
                {
                    Modules.teamPlay[index]++;
                }
                else
                {
                    Modules.teamPlay[index] = 1;

                }
				// The number is sent as a string to Others only, since the sender has already
				// updated its own list.
				GetComponent<PhotonView>().RPC("SendNumberTeamP", PhotonTargets.Others, index, Modules.teamPlay[index].ToString());
			}
		}
		else
		{
			bool check = false;
			if (GetAddressPlayer(Network.player) == Modules.addressPlay[index])
			{
				check = true;
			}
			else if (Network.isServer)
			{
				if (Modules.addressPlay[index] == string.Empty)
				{
					check = true;
				}
			}

			if (check)
			{
                if (Modules.teamPlay[index] < totalTeam)
                {
                    Modules.teamPlay[index]++;
                }
                else
                {
                    Modules.teamPlay[index] = 1;

                }
                GetComponent<NetworkView>().RPC("SendNumberTeam", RPCMode.Others, index, Modules.teamPlay[index].ToString());
			}
		}
	}
	
	/// <summary>
	/// Only the host can toggle the lane option. ChangeRouteSetting runs inside the host branch as
	/// the RPC argument, so clients never change it locally.
	/// </summary>
	private void SettingRouteClick()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isMasterClient)
			{
				GetComponent<PhotonView>().RPC("SendSettingRouteP", PhotonTargets.Others, ChangeRouteSetting());
			}
		}
		else if (Network.isServer)
		{
			GetComponent<NetworkView>().RPC("SendSettingRoute", RPCMode.Others, ChangeRouteSetting());
		}
	}
	
	/// <summary>
	/// Flips Modules.setOnlyMid, saves it as "1" or "0", and returns the same string to be sent.
	/// The receiving side treats anything other than "0" as true.
	/// </summary>
	private string ChangeRouteSetting()
	{
		Modules.setOnlyMid = !Modules.setOnlyMid;
		string result = "0";
		if (Modules.setOnlyMid)
		{
			result = "1";
		}
		SaveLoadData.SaveData("SettingOnlyMid", result);
		return result;
	}

	/// <summary>
	/// Same flow as SettingRouteClick, for the forest option.
	/// </summary>
	private void SettingForestClick()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}

		if (Modules.onlineMode)
		{
			if (PhotonNetwork.isMasterClient)
			{
				GetComponent<PhotonView>().RPC("SendSettingForestP", PhotonTargets.Others, ChangeForestSetting());
			}
		}
		else if (Network.isServer)
		{
			GetComponent<NetworkView>().RPC("SendSettingForest", RPCMode.Others, ChangeForestSetting());
		}
	}
	
	/// <summary>
	/// Flips Modules.setNoForest, saves it as "1" or "0", and returns the same string to be sent.
	/// </summary>
	private string ChangeForestSetting()
	{
		Modules.setNoForest = !Modules.setNoForest;
		string result = "0";
		if (Modules.setNoForest)
		{
			result = "1";
		}
		SaveLoadData.SaveData("SettingNoForest", result);
		return result;
	}

	/// <summary>
	/// Sends the slot's address to every peer, including the sender. The player whose address
	/// matches leaves, and the host then removes the slot and rebroadcasts the list.
	/// </summary>
	private void KickPlayerClick(int index)
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		if (Modules.onlineMode)
		{
			GetComponent<PhotonView>().RPC("SendKickPlayerP", PhotonTargets.All, Modules.addressPlay[index]);
		}
		else
		{
			GetComponent<NetworkView>().RPC("SendKickPlayer", RPCMode.All, Modules.addressPlay[index]);
		}
	}
	
	/// <summary>
	/// Leaves the current room from the team screen. It is also called by Escape, which is why the
	/// click sound plays only in the SettingMap scene.
	/// </summary>
	public void CancelHostClick()
	{
		if ((audioClick != null) && (Application.loadedLevelName == "SettingMap"))
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			// An online host first closes every other player's connection, then polls through
			// CheckoutMyRoom until they are gone before leaving the room itself.
			if (PhotonNetwork.isMasterClient)
			{
				foreach (PhotonPlayer pl in PhotonNetwork.otherPlayers)
				{
					PhotonNetwork.CloseConnection(pl);
				}
				Invoke("CheckoutMyRoom", 0.1f);
			}
			else
			{
				if (PhotonNetwork.inRoom)
				{
					PhotonNetwork.LeaveRoom();
				}
				else
				{
					// Not being in a room means no OnLeftRoom callback will come, so the screen
					// reset is run directly.
					OnDisconnectedFromServer();
				}
			}
		}
		else
		{
			// Clearing the advert text makes SendDataHost stop announcing this room before the
			// server shuts down.
			if (Network.isServer)
			{
				dataInforHost = string.Empty;
			}
			Network.Disconnect();
		}
	}

	/// <summary>
	/// Re-checks every 0.1 s until no other players remain, then leaves the room, which raises
	/// OnLeftRoom.
	/// </summary>
	private void CheckoutMyRoom()
	{
		if (PhotonNetwork.otherPlayers.Length == 0)
		{
			PhotonNetwork.LeaveRoom();
		}
		else
		{
			Invoke("CheckoutMyRoom", 0.1f);
		}
	}
	
	/// <summary>
	/// Opens the chat box through ChatManager. While chat shows, Modules.chatShow disables this
	/// screen's input.
	/// </summary>
	public void ChatClick()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		ChatManager.OnOffChatBox(true, transform.gameObject, string.Empty);
	}
	
	/// <summary>
	/// Available only to the host. The RPC goes to all peers, including the sender, so every peer
	/// runs FunEnterInGame.
	/// </summary>
	private void EnterGameClick()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			GetComponent<PhotonView>().RPC("EnterInGameP", PhotonTargets.All);
		}
		else
		{
			GetComponent<NetworkView>().RPC("EnterInGame", RPCMode.All);
		}
	}

	/// <summary>
	/// Joins the room whose name exactly matches roomName. If no listed room matches, nothing
	/// happens and no message is shown.
	/// </summary>
	private void JoinNameRoom()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			// An online player who is still in a room leaves it before trying to join another.
			if (PhotonNetwork.inRoom)
			{
				PhotonNetwork.LeaveRoom();
			}

			if (DieuKienTextLenght())
			{
				if (PhotonNetwork.GetRoomList().Length <= 0)
				{
					if (messageBox != null)
					{
						messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
						                AllTextLanguage.settingContMesError6[Modules.language],
						                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
					}
					return;
				}
				
				// The list is fetched again on each access. The comparison is exact and
				// case-sensitive.
				for (int i = 0; i < PhotonNetwork.GetRoomList().Length; i++)
				{
					if (PhotonNetwork.GetRoomList()[i].name == roomName)
					{
						PhotonNetwork.JoinRoom(PhotonNetwork.GetRoomList()[i].name);
						return;
					}
				}
			}
			else
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
					                AllTextLanguage.settingContMesLenght[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
			}
		}
		else
		{
			if (DieuKienTextLenght())
			{
				if (localServers.Count <= 0)
				{
					if (messageBox != null)
					{
						messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
						                AllTextLanguage.settingContMesError6[Modules.language],
						                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
					}
					return;
				}
				
				for (int i = 0; i < localServers.Count; i++)
				{
					if (localServers[i].hostName == roomName)
					{
						ConnectToServer(localServers[i].ipHost, localServers[i].portHost);
						return;
					}
				}
			}
			else
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
					                AllTextLanguage.settingContMesLenght[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
			}
		}
	}
	
	/// <summary>
	/// Joins a room picked by FakeRandom. The button is shown only when the list is not empty.
	/// </summary>
	private void JoinRandomRoom()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.inRoom)
			{
				PhotonNetwork.LeaveRoom();
			}

			if (DieuKienTextLenght())
			{
				// FakeRandom(n - 1) returns 0 to n - 1. For example, with 3 rooms and 457 ms into
				// the current second, 457 % 3 = 1 picks the second room.
				int randomRoom = FakeRandom(PhotonNetwork.GetRoomList().Length - 1);
				PhotonNetwork.JoinRoom(PhotonNetwork.GetRoomList()[randomRoom].name);
			}
			else
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
					                AllTextLanguage.settingContMesLenght[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
			}
		}
		else
		{
			if (DieuKienTextLenght())
			{
				int randomRoom = FakeRandom(localServers.Count - 1);
				ConnectToServer(localServers[randomRoom].ipHost, localServers[randomRoom].portHost);
			}
			else
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
					                AllTextLanguage.settingContMesLenght[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
			}
		}
	}
	
	/// <summary>
	/// Joins the room at the given list index, after the same name-length check as the other join
	/// paths.
	/// </summary>
	private void JoinIndexRoom(int index)
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.inRoom)
			{
				PhotonNetwork.LeaveRoom();
			}

			if (DieuKienTextLenght())
			{
				PhotonNetwork.JoinRoom(PhotonNetwork.GetRoomList()[index].name);
			}
			else
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
					                AllTextLanguage.settingContMesLenght[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
			}
		}
		else
		{
			if (DieuKienTextLenght())
			{
				ConnectToServer(localServers[index].ipHost, localServers[index].portHost);
			}
			else
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
					                AllTextLanguage.settingContMesLenght[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
			}
		}
	}
	
	/// <summary>
	/// Validates names and player count, refuses a room name already in use, then hosts through
	/// Photon CreateRoom or Unity Network.InitializeServer. Both paths end in OnServerInitialized.
	/// </summary>
	private void CreateNewRoom()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (DieuKienTextLenght())
		{
			bool check = false;
			if (Modules.onlineMode)
			{
				for (int i = 0; i < PhotonNetwork.GetRoomList().Length; i++)
				{
					if (PhotonNetwork.GetRoomList()[i].name == roomName)
					{
						check = true;
						break;
					}
				}
			}
			else
			{
				for (int i = 0; i < localServers.Count; i++)
				{
					// Offline, a room is also refused when an advert already carries this
					// machine's own IP and port, meaning this player is already hosting.
					if ((localServers[i].hostName == roomName) || 
					    ((localServers[i].ipHost == Network.player.ipAddress) && 
					    (localServers[i].portHost == Network.player.port.ToString())))
					{
						check = true;
						break;
					}
				}
			}

			if (check)
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesError[Modules.language],
					                AllTextLanguage.settingContMesError1[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
				return;
			}

			// For example, a field value of "1", or one above maxPlayerFixed, stops here with an
			// error box.
			int playerMax = Modules.IntParseFast(totalPlayer);
			if ((playerMax < 2) || (playerMax > maxPlayerFixed))
			{
				if (messageBox != null)
				{
					messageBox.Show(AllTextLanguage.settingTileMesError[Modules.language],
					                AllTextLanguage.settingContMesError5[Modules.language],
					                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
				}
				return;
			}
			
			if (Modules.onlineMode)
			{
				if (PhotonNetwork.inRoom)
				{
					PhotonNetwork.LeaveRoom();
				}

				// The maximum is passed as a byte. Values of 2 to maxPlayerFixed fit as long as
				// maxPlayerFixed stays below 256.
				PhotonNetwork.CreateRoom(roomName, new RoomOptions() { maxPlayers = (byte)playerMax }, TypedLobby.Default);
			}
			else
			{
				// InitializeServer counts only incoming connections, so a room of 4 asks for 3,
				// the host being the fourth.
				StartServer(playerMax - 1);
			}
		}
		else
		{
			if (messageBox != null)
			{
				messageBox.Show(AllTextLanguage.settingTileMesValue[Modules.language],
				                AllTextLanguage.settingContMesLenght[Modules.language],
				                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
			}
		}
	}
	
	/// <summary>
	/// Refreshes the room list. Online, it rejoins the lobby through OnConnectedToMaster; offline,
	/// it reopens the UDP listener and empties localServers.
	/// </summary>
	private void ResetRoomList()
	{
		if (audioClick != null)
		{
			AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
		}
		
		if (Modules.onlineMode)
		{
			if (PhotonNetwork.inRoom)
			{
				PhotonNetwork.LeaveRoom();
			}
			OnConnectedToMaster();
		}
		else
		{
			ReceiveInforHost (false);
		}
	}
	
	/// <summary>
	/// Drops the current connection for the active backend, then shows detail in an error box when
	/// a message box is assigned.
	/// </summary>
	private void ErrorConnect(string detail)
	{
		if (Modules.onlineMode)
		{
			PhotonNetwork.LeaveRoom();
			if (messageBox != null)
			{
				messageBox.Show(AllTextLanguage.settingTileMesError[Modules.language],
				                detail,
				                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
			}
		}
		else
		{
			Network.Disconnect();
			if (messageBox != null)
			{
				messageBox.Show(AllTextLanguage.settingTileMesError[Modules.language],
				                detail,
				                new Rect(250, 140, 300, 200), new List<string>() {AllTextLanguage.menuButOK[Modules.language]});
			}
		}
	}
	
	/// <summary>
	/// Lấy tên của player, tên này không có hàm xóa các ký tự cấm
	/// </summary>
	public static string GetNamePlayer()
	{
		// ';' is removed because player names travel inside ';'-joined strings such as adverts and
		// slot lists, where it would split one name into two fields.
		return playerName.Replace(";", string.Empty);
	}

	/// <summary>
	/// Thiết lập tên cho player
	/// </summary>
	public static void SetPlayerName(string name)
	{
		playerName = name;
	}
	
	/// <summary>
	/// Điều kiện để tạo phòng
	/// </summary>
	public bool DieuKienTextLenght()
	{
		// Used as the gate before every join and create. The player name is cleaned of banned
		// characters, and both names must have a length between Modules.minTextLenght and
		// Modules.maxTextLenght. Settings are saved only when both pass.
		playerName = Modules.RemoveBannedCharacters(playerName);
		if ((playerName.Length < Modules.minTextLenght) || (playerName.Length > Modules.maxTextLenght))
		{
			return false;
		}
		
		if ((roomName.Length < Modules.minTextLenght) || (roomName.Length > Modules.maxTextLenght))
		{
			return false;
		}
		
		SaveLoadData.SaveData("SettingNamePlayer", playerName);
		SaveLoadData.SaveData("SettingNameRoom", roomName);
		SaveLoadData.SaveData("SettingTotalPlayer", totalPlayer);
		return true;
	}
	
	/// <summary>
	/// Appends each parallel slot list to its string, joined with ';' and with no trailing
	/// separator. For example, teams [1,2,1] give "1;2;1". It appends, so callers pass empty
	/// strings.
	/// </summary>
	private void ImportDataToString(ref string team, ref string name, ref string address, ref string idEquip)
	{
		for (int i = 0; i < Modules.teamPlay.Count; i++)
		{
			team += Modules.teamPlay[i];
			name += Modules.namePlay[i];
			address += Modules.addressPlay[i];
			idEquip += Modules.idEquipPlay[i];
			if (i < Modules.teamPlay.Count - 1)
			{
				team += ";";
				name += ";";
				address += ";";
				idEquip += ";";
			}
		}
	}
	
	/// <summary>
	/// Marks the game as entered, which stops the lobby GUI and adverts, and asks mainMenuPage to
	/// run the method named in nameFunNext.
	/// </summary>
	private void FunEnterInGame()
	{
		bDaVaoGame = true;
		mainMenuPage.SendMessage(nameFunNext);
	}
	
	/// <summary>
	/// Lấy địa chỉ của player
	/// </summary>
	public string GetAddressPlayer(PhotonPlayer player)
	{
		// Online, a player's "address" is their Photon player ID as a string. The same ID
		// identifies that player's slot in Modules.addressPlay.
		return player.ID.ToString();
	}
	
	/// <summary>
	/// Called on every peer when the host presses Start.
	/// </summary>
	[PunRPC]
	void EnterInGameP()
	{
		FunEnterInGame();
	}
	
	/// <summary>
	/// Applies another peer's team change. An index outside the slot list is ignored.
	/// </summary>
	[PunRPC]
	void SendNumberTeamP(int indexChange, string number)
	{
		if ((indexChange < 0) || (indexChange >= Modules.teamPlay.Count))
		{
			return;
		}
		Modules.teamPlay[indexChange] = Modules.IntParseFast(number);
	}
	
	/// <summary>
	/// Any value other than "0" turns the lane option on.
	/// </summary>
	[PunRPC]
	void SendSettingRouteP(string valueSet)
	{
		if (valueSet == "0")
		{
			Modules.setOnlyMid = false;
		}
		else
		{
			Modules.setOnlyMid = true;
		}
	}

	[PunRPC]
	void SendSettingForestP(string valueSet)
	{
		if (valueSet == "0")
		{
			Modules.setNoForest = false;
		}
		else
		{
			Modules.setNoForest = true;
		}
	}

	/// <summary>
	/// Every peer receives the kick. The kicked player closes chat and leaves, and only the host
	/// edits the slot lists.
	/// </summary>
	[PunRPC]
	void SendKickPlayerP(string address)
	{
		if (Modules.onlineMode)
		{
			if (GetAddressPlayer(PhotonNetwork.player) == address)
			{
				ChatManager.OnOffChatBox(false, transform.gameObject, string.Empty);
				PhotonNetwork.LeaveRoom();
			}
			
			if (PhotonNetwork.isMasterClient)
			{
				RemoveListPlayerP(address);
			}
		}
		else
		{
			if (GetAddressPlayer(Network.player) == address)
			{
				ChatManager.OnOffChatBox(false, transform.gameObject, string.Empty);
				Network.Disconnect();
			}
			
			if (Network.isServer)
			{
				RemoveListPlayer(address);
			}
		}
	}
	
	/// <summary>
	/// Host only. Removes a player's slot by address, closes the gap so real players stay packed
	/// from slot 0, adds an empty slot at the end, refills empty slots with host-run names and
	/// random equipment, and rebroadcasts the lists and options.
	/// </summary>
	[PunRPC]
	void RemoveListPlayerP(string address)
	{
		int index = -1;
		for (int i = 0; i < Modules.addressPlay.Count; i++)
		{
			if (Modules.addressPlay[i] == address)
			{
				index = i;
				break;
			}
		}
		if (index == -1)
		{
			return;
		}
		
		// All six slot lists lose the same index so they stay aligned. An unknown address has
		// already returned above.
		Modules.teamPlay.RemoveAt(index);
		Modules.namePlay.RemoveAt(index);
		Modules.addressPlay.RemoveAt(index);
		Modules.idEquipPlay.RemoveAt(index);
		Modules.codeItemUpPlay.RemoveAt(index);
		Modules.runItemUpPlay.RemoveAt(index);
		
		// The new last slot starts empty, on team 1, so the slot count stays at totalPlayer.
		Modules.teamPlay.Add(1);
		Modules.namePlay.Add(string.Empty);
		Modules.addressPlay.Add(string.Empty);
		Modules.idEquipPlay.Add(string.Empty);
		Modules.codeItemUpPlay.Add(0);
		Modules.runItemUpPlay.Add(0);
		
		// Empty slots take the name at the same index in listNameAI. For example, after removing
		// slot 1 of 4, the old slots 2 and 3 move to 1 and 2, and slot 3 becomes empty with name
		// listNameAI[3].
		numPlayer = 0;
		for (int i = 0; i < Modules.IntParseFast(totalPlayer); i++)
		{
			if (Modules.addressPlay[i] == string.Empty)
			{
				Modules.namePlay[i] = listNameAI[i];
				int ranEquip = UnityEngine.Random.Range(0, itemsAndItemUp.Count);
				Modules.idEquipPlay[i] = itemsAndItemUp[ranEquip].idRanEquipPlay;
				Modules.codeItemUpPlay[i] = itemsAndItemUp[ranEquip].codeIdItemUp;
			}
			else
			{
				numPlayer++;
			}
		}
		// One fewer occupied slot, so the next joiner fills the slot just freed at the end of the
		// packed players.
		indexPlay--;
		
		string setHostName = hostName;
		string setIpHost = ipHost;
		string setPortHost = portHost;
		string setNumPlayer = numPlayer.ToString();
		string setMaxPlayer = maxPlayer.ToString();
		// The advert is rebuilt so LAN listeners see the new player count on the next 3-second
		// send.
		dataInforHost = setHostName + ";" + setIpHost + ";" + setPortHost + ";" + setNumPlayer + ";" + setMaxPlayer;
		
		string team = string.Empty;
		string name = string.Empty;
		string address1 = string.Empty;
		string equip = string.Empty;
		ImportDataToString(ref team, ref name, ref address1, ref equip);
		
		string booleansetLan = "0";
		if (Modules.setOnlyMid)
		{
			booleansetLan = "1";
		}
		string booleansetFor = "0";
		if (Modules.setNoForest)
		{
			booleansetFor = "1";
		}
		
		if (Modules.onlineMode)
		{
			GetComponent<PhotonView>().RPC("UpdateListPlayerP", PhotonTargets.Others, 
			                               setHostName, setIpHost, setPortHost, setNumPlayer, setMaxPlayer,
			                               team, name, address1, equip, booleansetLan, booleansetFor);
		}
		else
		{
			GetComponent<NetworkView>().RPC("UpdateListPlayer", RPCMode.Others, 
			                                setHostName, setIpHost, setPortHost, setNumPlayer, setMaxPlayer,
			                                team, name, address1, equip, booleansetLan, booleansetFor);
		}
	}
	
	/// <summary>
	/// Host only. Places a newly accepted player in slot indexPlay on team 1, renames them if the
	/// name is taken, recounts real players, and broadcasts the whole slot state to the other
	/// peers.
	/// </summary>
	[PunRPC]
	void AddListPlayerP(string name, string address, string idIEquip)
	{
		// When the room is already full, indexPlay is at the end of the lists and the join is
		// ignored.
		if ((indexPlay < 0) || (indexPlay >= Modules.teamPlay.Count) || (indexPlay >= Modules.namePlay.Count) ||
		    (indexPlay >= Modules.addressPlay.Count) || (indexPlay >= Modules.idEquipPlay.Count))
		{
			return;
		}
		Modules.teamPlay[indexPlay] = 1;
		
		// Check dup name
		bool check = false;
		// A taken name gets the lowest free numeric suffix. If "Ann" is taken, "Ann1" is tried,
		// then "Ann2", and so on. Host-run names count as taken too.
		int index = 1;
		string tempName = name;
		string dupName = name;
		while (!check)
		{
			if (Modules.namePlay.Contains(dupName))
			{
				name = tempName + index.ToString();
				dupName = name;
				index++;
			}
			else
			{
				check = true;
			}
		}
		
		Modules.namePlay[indexPlay] = name;
		Modules.addressPlay[indexPlay] = address;
		Modules.idEquipPlay[indexPlay] = idIEquip;
		indexPlay++;
		
		// Nếu tồn tại player thì là người thật, nếu không thì là Ai, lại phải co số slot dành cho người ngoài host
		numPlayer = 0;
		// Slots with an address are real players. The loop runs over totalPlayer slots, so the
		// lists must hold at least that many.
		for (int i = 0; i < Modules.IntParseFast(totalPlayer); i++)
		{
			if (Modules.addressPlay[i] != string.Empty)
			{
				numPlayer++;
			}
		}
		
		string setHostName = hostName;
		string setIpHost = ipHost;
		string setPortHost = portHost;
		string setNumPlayer = numPlayer.ToString();
		string setMaxPlayer = maxPlayer.ToString();
		dataInforHost = setHostName + ";" + setIpHost + ";" + setPortHost + ";" + setNumPlayer + ";" + setMaxPlayer;
		
		string team = string.Empty;
		string name1 = string.Empty;
		string address1 = string.Empty;
		string equip = string.Empty;
		ImportDataToString(ref team, ref name1, ref address1, ref equip);
		
		string booleansetLan = "0";
		if (Modules.setOnlyMid)
		{
			booleansetLan = "1";
		}
		string booleansetFor = "0";
		if (Modules.setNoForest)
		{
			booleansetFor = "1";
		}
		
		// Gửi thông tin đã thay đổi cho toàn bộ người chơi
		if (Modules.onlineMode)
		{
			GetComponent<PhotonView>().RPC("UpdateListPlayerP", PhotonTargets.Others, 
			                               setHostName, setIpHost, setPortHost, setNumPlayer, setMaxPlayer,
			                               team, name1, address1, equip, booleansetLan, booleansetFor);
		}
		else
		{
			GetComponent<NetworkView>().RPC("UpdateListPlayer", RPCMode.Others, 
			                                setHostName, setIpHost, setPortHost, setNumPlayer, setMaxPlayer,
			                                team, name1, address1, equip, booleansetLan, booleansetFor);
		}
	}
	
	/// <summary>
	/// Runs on clients. Replaces the room info and options, then rebuilds the slot lists from the
	/// ';'-joined strings, resets money, lane and auto mode for each slot, and finds this player's
	/// own index by address.
	/// </summary>
	[PunRPC]
	void UpdateListPlayerP(string hname, string ipH, string portH, string numplay, string maxplay, 
	                        string team, string name, string address, string equip, string setLan, string setForest)
	{
		hostName = hname;
		ipHost = ipH;
		portHost = portH;
		numPlayer = Modules.IntParseFast(numplay);
		maxPlayer = Modules.IntParseFast(maxplay);
		
		bool boolSetLan = false;
		if (setLan == "1")
		{
			boolSetLan = true;
		}
		bool boolSetFor = false;
		if (setForest == "1")
		{
			boolSetFor = true;
		}
		Modules.setOnlyMid = boolSetLan;
		Modules.setNoForest = boolSetFor;
		
		string[] arrTeam = team.Split(';');
		string[] arrName = name.Split(';');
		string[] arrAddress = address.Split(';');
		string[] arrIdEquip = equip.Split(';');
		// Only as many slots as the shortest of the four lists are built, so a short string cannot
		// cause an index error.
		int count = Mathf.Min(Mathf.Min(arrTeam.Length, arrName.Length), Mathf.Min(arrAddress.Length, arrIdEquip.Length));
		
		// New list objects replace the old ones, so code holding references to the previous lists
		// keeps the old contents.
		Modules.teamPlay = new List<int>();
		Modules.namePlay = new List<string>();
		Modules.addressPlay = new List<string>();
		Modules.moneyPlay = new List<float>();
		Modules.lanePlay = new List<string>();
		Modules.idEquipPlay = new List<string>();
		Modules.autoHandle = new List<string>();
		
		for (int i = 0; i < count; i++)
		{
			Modules.teamPlay.Add(Modules.IntParseFast(arrTeam[i]));
			Modules.namePlay.Add(arrName[i]);
			Modules.addressPlay.Add(arrAddress[i]);
			Modules.moneyPlay.Add(Modules.firstMoney);
			Modules.lanePlay.Add("M");
			Modules.idEquipPlay.Add(arrIdEquip[i]);
			Modules.autoHandle.Add("AutoAttack");
			
			// Modules.indexMyPlayer changes only when this player's address appears. Otherwise it
			// keeps its previous value.
			if (Modules.onlineMode)
			{
				if (GetAddressPlayer(PhotonNetwork.player) == Modules.addressPlay[i])
				{
					Modules.indexMyPlayer = i;
				}
			}
			else if (GetAddressPlayer(Network.player) == Modules.addressPlay[i])
			{
				Modules.indexMyPlayer = i;
			}
		}
	}
	
	/// <summary>
	/// Records that a player is ready in the game scene. If the game page is not on the main camera
	/// yet, the index is queued and retried every 0.5 s until the page exists.
	/// </summary>
	[PunRPC]
	void AskedStatusReadyP(int indexPlayer)
	{
		PageMapDota page = Camera.main.GetComponent<PageMapDota>();
		if (page != null)
		{
			// An index already counted is not added twice, and it leaves the retry queue once
			// counted.
			if (!page.listIndexReady.Contains(indexPlayer))
			{
				page.listIndexReady.Add(indexPlayer);
				page.CheckAllPlayerReady();
				
				if (indexResendReady.Contains(indexPlayer))
				{
					indexResendReady.Remove(indexPlayer);
				}
			}
		}
		else
		{
			if (!indexResendReady.Contains(indexPlayer))
			{
				indexResendReady.Add(indexPlayer);
			}
			Invoke("ReSendStatusReady", 0.5f);
		}
	}
	
	/// <summary>
	/// Retries every queued ready report. The count is taken first, and the bounds check is kept
	/// because a successful retry removes entries from the queue while it is being walked.
	/// </summary>
	private void ReSendStatusReady()
	{
		int count = indexResendReady.Count;
		for (int j = 0; j < count; j++)
		{
			if (indexResendReady.Count > j)
			{
				AskedStatusReadyP(indexResendReady[j]);
			}
		}
	}
	
	/// <summary>
	/// Starts the match on the game page once it exists. If the page is missing, nothing happens.
	/// </summary>
	[PunRPC]
	void SendStatusReadyP()
	{
		PageMapDota page = Camera.main.GetComponent<PageMapDota>();
		if (page != null)
		{
			page.StartGame();
		}
	}
	
	/// <summary>
	/// Host side of a join request. It replies "0" to accept, "1" when the game code differs,
	/// "hostVersion;clientVersion" when the versions differ, or "2" when the match has already
	/// started. These checks are made in that order.
	/// </summary>
	[PunRPC]
	void GetStatusGameP(string address, string codeGame, string versionGame)
	{
		string check = "0";
		if (Modules.codeGame != codeGame)
		{
			check = "1";
		}
		else if (Modules.versionGame != versionGame)
		{
			check = Modules.versionGame + ";" + versionGame;
		}
		else if (bDaVaoGame)
		{
			check = "2";
		}
		
		// The reply goes to all other peers with the requester's address, and only the peer with
		// that address acts on it.
		if (Modules.onlineMode)
		{
			GetComponent<PhotonView>().RPC("ReturnStatusGameP", PhotonTargets.Others, check, address);
		}
		else
		{
			GetComponent<NetworkView>().RPC("ReturnStatusGame", RPCMode.Others, check, address);
		}
	}
	
	/// <summary>
	/// Client side of the join reply. On "0", it sends its name, address and saved hero ids to the
	/// host and switches to the team screen. Any other value becomes an error box and a disconnect.
	/// </summary>
	[PunRPC]
	void ReturnStatusGameP(string value, string address)
	{
		if (Modules.onlineMode)
		{
			if (GetAddressPlayer(PhotonNetwork.player) == address)
			{
				if (value == "0")
				{
					// Saved ids are ';'-separated. ';' becomes ',' because ';' separates slots in
					// the list strings the host broadcasts.
					string listHero = SaveLoadData.LoadData("HeroIdsInEquip", true).Replace(';', ',');
					if (listHero == string.Empty)
					{
						listHero = Modules.GetStringItemEquip(",");
					}
					GetComponent<PhotonView>().RPC("AddListPlayerP", PhotonTargets.MasterClient, GetNamePlayer(), address, listHero);
					bChonTeam = true;
				}
				else
				{
					ShowMessageJoinError(value);
				}
			}
		}
		else
		{
			if (GetAddressPlayer(Network.player) == address)
			{
				if (value == "0")
				{
					string listHero = SaveLoadData.LoadData("HeroIdsInEquip", true).Replace(';', ',');
					if (listHero == string.Empty)
					{
						listHero = Modules.GetStringItemEquip(",");
					}
					GetComponent<NetworkView>().RPC("AddListPlayer", RPCMode.Server, GetNamePlayer(), address, listHero);
					bChonTeam = true;
				}
				else
				{
					ShowMessageJoinError(value);
				}
			}
		}
	}
	
	/// <summary>
	/// Turns a join reply into an error message. In the version case, the first part is the host's
	/// version and the second is this player's.
	/// </summary>
	private void ShowMessageJoinError(string value)
	{
		if (value == "1")
		{
			ErrorConnect(AllTextLanguage.settingContMesError3[Modules.language]);
		}
		else if (value == "2")
		{
            ErrorConnect(AllTextLanguage.settingContMesError7[Modules.language]);
		}
		else
		{
			string[] split = value.Split(';');
			string detail = AllTextLanguage.settingContMesError8A[Modules.language] + " " + split[0] +
						", " + AllTextLanguage.settingContMesError8B[Modules.language] + " " + split[1] + ". " +
						AllTextLanguage.settingContMesError8C[Modules.language];
			ErrorConnect(detail);
		}
	}
	
	/// <summary>
	/// Announces in chat, once per name, that a player has left a match in progress.
	/// </summary>
	[PunRPC]
	void SendPlayerOutGameP(string namePlayOut)
	{
		if (namePlayerOutedInGame.Contains(namePlayOut))
		{
			return;
		}
		namePlayerOutedInGame.Add(namePlayOut);
		
		ChatManager.OnOffChatBox(true, transform.gameObject, namePlayOut + " " + AllTextLanguage.settingMesOutGame[Modules.language]);
	}
	
	/// <summary>
	/// Asks this peer to report its address to the host, as part of the disconnect check started by
	/// the host.
	/// </summary>
	[PunRPC]
	void CheckoutPlayerP()
	{
		if (Modules.onlineMode)
		{
			GetComponent<PhotonView>().RPC("ReturnAddressClientP", PhotonTargets.MasterClient, GetAddressPlayer(PhotonNetwork.player));
		}
		else
		{
			GetComponent<NetworkView>().RPC("ReturnAddressClient", RPCMode.Server, GetAddressPlayer(Network.player));
		}
	}
	
	/// <summary>
	/// Host side of the disconnect check. Each reply marks its slot as confirmed. Once as many
	/// replies as connected players have arrived, unconfirmed real slots are removed in the
	/// SettingMap scene, or announced as gone during the match.
	/// </summary>
	[PunRPC]
	void ReturnAddressClientP(string address)
	{
		runTimeSend++;
		if (Modules.addressPlay.Contains(address))
		{
			checkoutPlay[Modules.addressPlay.IndexOf(address)] = true;
		}
		if (Modules.onlineMode)
		{
			// The Photon player count includes the host, whose reply is counted directly in
			// OnPhotonPlayerDisconnected.
			if (runTimeSend >= PhotonNetwork.room.playerCount)
			{
				for (int i = 0; i < checkoutPlay.Count; i++)
				{
					if ((checkoutPlay[i] == false) && (Modules.addressPlay[i] != string.Empty))
					{
						if (Application.loadedLevelName == "SettingMap")
						{
							// The lists close up over the removed slot; so do the flags.
							RemoveListPlayerP(Modules.addressPlay[i]);
							checkoutPlay.RemoveAt(i);
							checkoutPlay.Add(false);
							i--;
						}
						else
						{
							// During the match, the slot is kept and only a leave notice goes to
							// every peer, including the host.
							GetComponent<PhotonView>().RPC("SendPlayerOutGameP", PhotonTargets.All, Modules.namePlay[i]);
						}
					}
				}
			}
		}
		else
		{
			// The server's own reply counts too.
			if (runTimeSend >= Network.connections.Length + 1)
			{
				for (int i = 0; i < checkoutPlay.Count; i++)
				{
					if ((checkoutPlay[i] == false) && (Modules.addressPlay[i] != string.Empty))
					{
						if (Application.loadedLevelName == "SettingMap")
						{
							RemoveListPlayer(Modules.addressPlay[i]);
							checkoutPlay.RemoveAt(i);
							checkoutPlay.Add(false);
							i--;
						}
						else
						{
							GetComponent<NetworkView>().RPC("SendPlayerOutGame", RPCMode.All, Modules.namePlay[i]);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Lấy địa chỉ của player
	/// </summary>
	public string GetAddressPlayer(NetworkPlayer player)
	{
		// Offline, a player's address is "ip:port", which is also the form stored in
		// Modules.addressPlay.
		return player.ipAddress + ":" + player.port;
	}
	
	/// <summary>
	/// The wrappers below receive Unity Network RPCs and forward them to the matching P-suffixed
	/// methods, so both backends share one implementation.
	/// </summary>
	[RPC]
	void EnterInGame()
	{
		EnterInGameP();
	}
	
	[RPC]
	void SendNumberTeam(int indexChange, string number)
	{
		SendNumberTeamP(indexChange, number);
	}
	
	[RPC]
	void SendSettingRoute(string valueSet)
	{
		SendSettingRouteP(valueSet);
	}

	[RPC]
	void SendSettingForest(string valueSet)
	{
		SendSettingForestP(valueSet);
	}

	[RPC]
	void SendKickPlayer(string address)
	{
		SendKickPlayerP(address);
	}
	
	[RPC]
	void RemoveListPlayer(string address)
	{
		RemoveListPlayerP(address);
	}
	
	[RPC]
	void AddListPlayer(string name, string address, string idIEquip)
	{
		AddListPlayerP(name, address, idIEquip);
	}
	
	[RPC]
	void UpdateListPlayer(string hname, string ipH, string portH, string numplay, string maxplay, 
	                       string team, string name, string address, string equip, string setLan, string setForest)
	{
		UpdateListPlayerP(hname, ipH, portH, numplay, maxplay, team, name, address, equip, setLan, setForest);
	}
	
	[RPC]
	void AskedStatusReady(int indexPlayer)
	{
		AskedStatusReadyP(indexPlayer);
	}
	
	[RPC]
	void SendStatusReady()
	{
		SendStatusReadyP();
	}
	
	[RPC]
	void GetStatusGame(string address, string codeGame, string versionGame)
	{
		GetStatusGameP(address, codeGame, versionGame);
	}
	
	[RPC]
	void ReturnStatusGame(string value, string address)
	{
		ReturnStatusGameP(value, address);
	}
	
	[RPC]
	void SendPlayerOutGame(string namePlayOut)
	{
		SendPlayerOutGameP(namePlayOut);
	}
	
	[RPC]
	void CheckoutPlayer()
	{
		CheckoutPlayerP();
	}
	
	[RPC]
	void ReturnAddressClient(string address)
	{
		ReturnAddressClientP(address);
	}
	
	/// <summary>
	/// Sets up a new room on the host for both backends; for Photon it is reached through
	/// OnCreatedRoom. It builds totalPlayer slots filled with unique host-run names and random
	/// equipment, puts the host in slot 0 with its own saved heroes, starts LAN adverts when
	/// offline, and opens the team screen.
	/// </summary>
	void OnServerInitialized()
	{
		hostName = roomName;
		// Photon rooms need no IP or port, so these stay unchanged online.
		if (!Modules.onlineMode)
		{
			ipHost = Network.player.ipAddress;
			portHost = portNet.ToString();
		}
		numPlayer = 1;
		maxPlayer = Modules.IntParseFast(totalPlayer);
		indexPlay = 0;
		
		string myName = GetNamePlayer();
		// The host's own name is entry 0, so no host-run name can match it, and slot 0 takes it
		// below.
		listNameAI = new List<string>() {myName};
		
		Modules.indexMyPlayer = indexPlay;
		Modules.teamPlay = new List<int>();
		Modules.namePlay = new List<string>();
		Modules.addressPlay = new List<string>();
		Modules.moneyPlay = new List<float>();
		Modules.lanePlay = new List<string>();
		Modules.idEquipPlay = new List<string>();
		Modules.codeItemUpPlay = new List<int>();
		Modules.runItemUpPlay = new List<int>();
		Modules.autoHandle = new List<string>();
		for (int i = 0; i < Modules.IntParseFast(totalPlayer); i++)
		{
			Modules.teamPlay.Add(1);
			
			string newName = string.Empty;
			// Names are drawn at random until one not already in listNameAI, ignoring case, is
			// found. The language's name list must therefore hold more distinct names than there
			// are slots, or this loop cannot finish.
			while (newName == string.Empty)
			{
				newName = AllTextLanguage.listName[Modules.language][UnityEngine.Random.Range(0, AllTextLanguage.listName[Modules.language].Count)];
				bool check = false;
				for (int j = 0; j < listNameAI.Count; j++)
				{
					if (listNameAI[j].ToLower() == newName.ToLower())
					{
						check = true;
						break;
					}
				}
				if (check)
				{
					newName = string.Empty;
				}
				else
				{
					listNameAI.Add(newName);
				}
			}
			// Slot i takes entry i, so slot 0 gets the host's name and slot i gets the name drawn
			// on the earlier pass. The name drawn on the last pass stays unused in listNameAI.
			Modules.namePlay.Add(listNameAI[i]);
			Modules.addressPlay.Add(string.Empty);
			Modules.moneyPlay.Add(Modules.firstMoney);
			Modules.lanePlay.Add("M");
			
			int ranEquip = UnityEngine.Random.Range(0, itemsAndItemUp.Count);
			Modules.idEquipPlay.Add(itemsAndItemUp[ranEquip].idRanEquipPlay);
			Modules.codeItemUpPlay.Add(itemsAndItemUp[ranEquip].codeIdItemUp);
			Modules.runItemUpPlay.Add(0);
			
			Modules.autoHandle.Add("AutoAttack");
		}
		// The host's equipment replaces the random pick for slot 0. If nothing has been saved, it
		// falls back to Modules.GetStringItemEquip.
		Modules.idEquipPlay[indexPlay] = SaveLoadData.LoadData("HeroIdsInEquip", true).Replace(';', ',');
		if (Modules.idEquipPlay[indexPlay] == string.Empty)
		{
			Modules.idEquipPlay[indexPlay] = Modules.GetStringItemEquip(",");
		}

		if (Modules.onlineMode)
		{
			Modules.addressPlay[indexPlay] = GetAddressPlayer(PhotonNetwork.player);
		}
		else
		{
			Modules.addressPlay[indexPlay] = GetAddressPlayer(Network.player);
			// The advert starts with 1 player out of totalPlayer. SendInforHost then repeats it
			// every 3 seconds.
			dataInforHost = hostName + ";" + ipHost + ";" + portHost + ";" + numPlayer.ToString() + ";" + maxPlayer.ToString();
			SendInforHost();
		}

		// The next joiner takes slot 1.
		indexPlay++;

		bChonTeam = true;
	}
	
	void OnCreatedRoom()
	{
		OnServerInitialized();
	}
	
	/// <summary>
	/// Offline client connected. It asks the server to check game code, version and match state
	/// before being given a slot.
	/// </summary>
	void OnConnectedToServer()
	{
		GetComponent<NetworkView>().RPC("GetStatusGame", RPCMode.Server, GetAddressPlayer(Network.player), Modules.codeGame, Modules.versionGame);
	}
	
	/// <summary>
	/// Online equivalent of OnConnectedToServer, sent only to the master client.
	/// </summary>
	void OnJoinedRoom()
	{
		GetComponent<PhotonView>().RPC("GetStatusGameP", PhotonTargets.MasterClient, GetAddressPlayer(PhotonNetwork.player), Modules.codeGame, Modules.versionGame);
	}
	
	/// <summary>
	/// Shared handler for every way of leaving. Before the match, it returns to the room screen and
	/// refreshes the list. After the match has started, it loads the Menu scene and destroys this
	/// object, which DontDestroyOnLoad would otherwise keep alive.
	/// </summary>
	void OnDisconnectedFromServer()
	{
		bChonTeam = false;
		if (Modules.onlineMode)
		{
			if (!bDaVaoGame)
			{
                ResetRoomList();
			}
			else
            {
                // Destroying this object also cancels its pending invokes through OnDestroy.
                Application.LoadLevel("Menu");
                Destroy(transform.gameObject);
            }
		}
		else
		{
			if (!bDaVaoGame)
			{
                ReceiveInforHost (false);
			}
			else
            {
                Application.LoadLevel("Menu");
                Destroy(transform.gameObject);
            }
		}
	}
	
	/// <summary>
	/// Leaving a Photon room, a change of master client and losing Photon entirely all end the
	/// session the same way.
	/// </summary>
	void OnLeftRoom()
	{
		OnDisconnectedFromServer();
	}
	
	void OnMasterClientSwitched()
	{
		OnDisconnectedFromServer();
	}
	
	void OnDisconnectedFromPhoton()
	{
		OnDisconnectedFromServer();
	}
	
	/// <summary>
	/// Joining the lobby is what fills PhotonNetwork.GetRoomList for the room screen.
	/// </summary>
	void OnConnectedToMaster()
	{
		PhotonNetwork.JoinLobby();
	}
	
	/// <summary>
	/// Host only. Starts a disconnect check: all flags are cleared, the host's own reply is counted
	/// first, and every client is asked to report in so that missing players can be found.
	/// </summary>
	void OnPlayerDisconnected(NetworkPlayer player)
	{
		if (Network.isServer)
		{
			checkoutPlay = new List<bool>();
			for (int i = 0; i < Modules.addressPlay.Count; i++)
			{
				checkoutPlay.Add(false);
			}
			runTimeSend = 0;
			ReturnAddressClient(GetAddressPlayer(Network.player));

			GetComponent<NetworkView>().RPC("CheckoutPlayer", RPCMode.Others);
		}
	}
	
	void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		if (PhotonNetwork.isMasterClient)
		{
			checkoutPlay = new List<bool>();
			for (int i = 0; i < Modules.addressPlay.Count; i++)
			{
				checkoutPlay.Add(false);
			}
			runTimeSend = 0;
			ReturnAddressClientP(GetAddressPlayer(PhotonNetwork.player));

			GetComponent<PhotonView>().RPC("CheckoutPlayerP", PhotonTargets.Others);
		}
	}
	
	/// <summary>
	/// Opens a UDP sender on a random local port and connects it to the broadcast address on
	/// remotePort. SendDataHost then runs every 3 seconds. Any socket error is swallowed and no
	/// adverts are sent.
	/// </summary>
	private void SendInforHost()
	{
		// FakeRandom(9999) is below 1000 because GetMsec is, so the local port falls in 15001 to
		// 16000.
		int portFake = FakeRandom(9999) + 15001;
		try
		{
			sender = new UdpClient(portFake, AddressFamily.InterNetwork);
			// GAME_BROADCAST_ADDRESS points the advert elsewhere, e.g. 127.255.255.255 for every game on this machine.
			IPEndPoint iep = new IPEndPoint(IPAddress.Parse(System.Environment.GetEnvironmentVariable("GAME_BROADCAST_ADDRESS") ?? IPAddress.Broadcast.ToString()), remotePort);
			sender.EnableBroadcast = true;
			sender.Connect(iep);
			InvokeRepeating("SendDataHost", 0.0f, 3.0f);
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// Sends the current advert unless the match has started or the advert text has been cleared.
	/// </summary>
	private void SendDataHost()
	{
		if (bDaVaoGame)
		{
			return;
		}
		
		if (dataInforHost != string.Empty)
		{
			// ASCII gives one byte per character, so the string length equals the byte count.
			sender.Send(Encoding.ASCII.GetBytes(dataInforHost), dataInforHost.Length);
		}
	}
	
	/// <summary>
	/// Reopens the UDP listener on remotePort, closing any earlier one first. With refesh true it
	/// also starts clearing the list every 10 seconds; with false it empties the list at once.
	/// </summary>
	private void ReceiveInforHost(bool refesh)
	{
		try
		{
			if (receiver != null)
			{
                receiver.Close();
			}
			IPEndPoint iep = new IPEndPoint(IPAddress.Any, remotePort);
			receiver = new UdpClient();
			// Address reuse lets several game instances on one machine listen on the same advert
			// port.
			receiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			receiver.Client.Bind(iep);
			receiver.BeginReceive(new System.AsyncCallback(ReceiveData), null);
		}
		catch
		{
		}
		
		if (refesh)
		{
			InvokeRepeating("ClearListHost", 0.0f, 10.0f);
		}
		else
		{
			localServers = new List<ServerInfor>();
		}
	}
	
	/// <summary>
	/// Async callback for one advert. It stops listening while on the team screen or in a match,
	/// and only ReceiveInforHost starts listening again, which OnDisconnectedFromServer calls.
	/// Otherwise it re-arms the receive and adds the advert when it is new.
	/// </summary>
	private void ReceiveData(System.IAsyncResult result)
	{
		if (bChonTeam || bDaVaoGame)
		{
			return;
		}
		
		IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Any, remotePort);
		byte[] receiveBytes;
		if (receiver != null)
		{
			try { receiveBytes = receiver.EndReceive(result, ref ipEndPoint); } catch { return; }	// the socket Refresh or leaving closed
		}
		else
		{
			return;
		}
		// The next receive is started before parsing, so a bad packet does not end listening.
		receiver.BeginReceive(new System.AsyncCallback(ReceiveData), null);
		
		string data = Encoding.ASCII.GetString(receiveBytes);
		// An advert needs at least five ';' fields for ServerInfor to parse it.
		if ((data != string.Empty) && (data.Split(';').Length >= 5))
		{
			bool check = true;
			ServerInfor newServer = new ServerInfor(data);
			// A room is already known when either its IP and port or its name match. Known entries
			// are not updated, so their player counts change only after the next 10-second clear.
			foreach (ServerInfor knownServer in localServers)
			{
				if (((knownServer.ipHost == newServer.ipHost) && (knownServer.portHost == newServer.portHost)) ||
				    (knownServer.hostName == newServer.hostName))
				{
					check = false;
					break;
				}
			}
			if (check)
			{
				localServers.Add(newServer);
			}
		}
	}
	
	/// <summary>
	/// Empties the offline room list so rooms that stopped advertising drop out. It does nothing
	/// once the player is on the team screen or in a match.
	/// </summary>
	private void ClearListHost()
	{
		if (bChonTeam || bDaVaoGame)
		{
			return;
		}
		localServers = new List<ServerInfor>();
	}

	/// <summary>
	/// AdvancedNetwork dùa trên NetWork Default
	/// </summary>
	/// <param name="maxPlay"></param>
	private void StartServer(int maxPlay)
	{
		// A new server starts only when this peer is not already a server. NAT punch-through is
		// used only when LANOnly is off and the machine has no public address.
		if (!Network.isServer)
		{
			bool useNat = false;
			if (LANOnly)
            {
                useNat = false;
			}
			else
            {
				useNat = !Network.HavePublicAddress();
			}

			// GetMsec is below 1000, so the game port falls in 16001 to 17000.
			portNet = FakeRandom(8999) + 16001;
            NetworkConnectionError ec = Network.InitializeServer(maxPlay, portNet, useNat);
			if (ec != NetworkConnectionError.NoError)
			{
				ErrorConnect(AllTextLanguage.settingContMesError1[Modules.language]);
			}
		}
	}

	/// <summary>
	/// AdvancedNetwork dùa trên NetWork Default
	/// </summary>
	private void ConnectToServer(string strIp, string strPort)
	{
		try
		{
			// The port arrives as advert text and is parsed with IntParseFast. Exceptions are
			// swallowed, and only a returned error code shows a message.
			NetworkConnectionError ec = Network.Connect(strIp, Modules.IntParseFast(strPort));
			// Kiểm tra lỗi
			if (ec != NetworkConnectionError.NoError)
			{
				ErrorConnect(AllTextLanguage.settingContMesError2[Modules.language]);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Get the milliseconds elapsed in the current second
	/// </summary>
	private static long GetMsec()
	{
		// last is the current time with its milliseconds dropped, so the difference is the
		// milliseconds into the current second, 0 to 999.
		System.DateTime now = System.DateTime.Now;
		System.DateTime last = new System.DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
		
		long miliSeconds = (long)((System.DateTime.Now - last).TotalMilliseconds);
		return miliSeconds;
	}

	/// <summary>
	/// Returns time % (maxval + 1), taken from the current millisecond. For maxval 2 and 457 ms,
	/// the result is 457 % 3 = 1.
	/// </summary>
	private static int FakeRandom(int maxval)
	{
		long time = GetMsec();
		return (int)(time % (maxval + 1));
	}

	/// <summary>
	/// Stops the repeating advert and list-clear timers and any pending room-leave poll or ready
	/// retry when this object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		CancelInvoke();
	}
}
