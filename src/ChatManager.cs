/*
 * Draws an IMGUI chat box inside the screen rect location: a scrolling list of received lines, a
 * text field and two send buttons. Start runs once to scale the rects, font sizes and offsets, and
 * it adds a PhotonView (online) or a NetworkView (LAN) if none is there. OnGUI rebuilds the styles
 * on every call and sends on Enter or a button press through SendChatP or SendChat. Both broadcast
 * an RPC that reaches SendChatMessageP, which filters by team, stores the line with AddMessage and
 * opens the box through OnOffChatBox. Update uses OnOffChatBox to close the box.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatManager : MonoBehaviour
{
	private Vector2 scrollPos = Vector2.zero;
	private string chatInput = string.Empty;
	/// <summary>
	/// Held oldest first; AddMessage caps the count at maxLenghtLine and OnGUI draws the list in
	/// reverse.
	/// </summary>
	private List<string> messages = new List<string>();
	/// <summary>
	/// Per-axis scale read in Start: x scales horizontal margins and padding, y scales vertical
	/// ones, and the smaller of the two scales font sizes.
	/// </summary>
	private Vector2 tyLe = new Vector2(1, 1);
	
	// var
	public int guiDepth = 2;
	public Rect location;
	public Rect padding;
	/// <summary>
	/// Outer frame in screen coordinates, built from location grown by padding: padding.x and
	/// padding.y extend it left and up, padding.width and padding.height extend it right and down.
	/// </summary>
	private Rect locaBorder;
	public Texture backgroundFull;
	public bool borderLine = false;	// bor fill
	
	// chat lines
	public int maxLenghtLine = 15;
	
	// borderBox
	public float borderWeight = 1;
	public Color borderColor = Color.white;
	
	// Button
	public Rect locaButtonSendAll;
	public Rect locaButtonSendTeam;
	
	public Font fontButton = null;
	public FontStyle fontStyleButton = FontStyle.Normal;
	public int textSizeButton = 14;
	public Color colorButtonNormal = Color.white;
	public Color colorButtonHover = Color.white;
	public Color colorButtonActive = Color.white;
	public Color colorButtonFocused = Color.white;
	public TextAnchor textAnchorButton = TextAnchor.MiddleCenter;
	
	public Texture2D bgButtonNormal = null;
	public Texture2D bgButtonHover = null;
	public Texture2D bgButtonActive = null;
	public Texture2D bgButtonFocused = null;
	
	public RectOffset marginButton = null;
	public RectOffset paddingButton = null;
	
	// TextField
	public bool autoArrange = false;
	public Rect locaTextField;
	
	public Font fontTextField = null;
	public FontStyle fontStyleTextField = FontStyle.Normal;
	public int textSizeTextField = 14;
	public Color colorTextField = Color.white;
	public TextAnchor textAnchorTextField = TextAnchor.MiddleLeft;
	
	public Texture2D bgTextFieldNormal = null;
	public Texture2D bgTextFieldHover = null;
	public Texture2D bgTextFieldActive = null;
	public Texture2D bgTextFieldFocused = null;
	
	public RectOffset marginTextField = null;
	public RectOffset paddingTextField = null;
	
	// Text Chat
	public Rect locaTextChat;
	public Texture backgroundBoxChat;
	
	public Font fontTextChat = null;
	public FontStyle fontStyleTextChat = FontStyle.Normal;
	public int textSizeTextChat = 14;
	public Color colorTextChat = Color.white;
	public TextAnchor textAnchorTextChat = TextAnchor.MiddleLeft;
	
	public RectOffset marginLabel = null;
	public RectOffset paddingLabel = null;
	
	void Start()
	{
		tyLe = Modules.GetPercentageScenes();
		location = Modules.SetPercentageRect(location);
		padding = Modules.SetPercentageRect(padding);
		// Example: location (100,50,200,150) with padding (10,5,10,5) gives (90,45,220,160).
		locaBorder = new Rect(location.x - padding.x, location.y - padding.y,
							location.width + padding.width + padding.x, location.height + padding.height + padding.y);
								
		locaButtonSendAll = Modules.SetPercentageRect(locaButtonSendAll);
		locaButtonSendTeam = Modules.SetPercentageRect(locaButtonSendTeam);
		// These rects are drawn inside GUI.BeginGroup(location), so the arranged positions are
		// relative to location's top-left corner. The Team button sits in the bottom-right corner
		// with the All button just left of it, the text field fills the rest of that bottom row at
		// the All button's height, and the chat area takes everything above.
		if (autoArrange)
		{
			locaButtonSendTeam.x = location.width - locaButtonSendTeam.width;
			locaButtonSendTeam.y = location.height - locaButtonSendTeam.height;
			
			locaButtonSendAll.x = locaButtonSendTeam.x - locaButtonSendAll.width;
			locaButtonSendAll.y = location.height - locaButtonSendAll.height;
			
			locaTextField.x = 0;
			locaTextField.y = location.height - locaButtonSendAll.height;
			locaTextField.width = locaButtonSendAll.x;
			locaTextField.height = locaButtonSendAll.height;
			
			locaTextChat.x = 0;
			locaTextChat.y = 0;
			locaTextChat.width = location.width;
			locaTextChat.height = locaTextField.y;
			
		} else
		{
			locaTextField = Modules.SetPercentageRect(locaTextField);
			locaTextChat = Modules.SetPercentageRect(locaTextChat);
		}

		// Fonts use the smaller axis so text fits both ways: with tyLe (1.5, 1.2), a size of 14
		// becomes RoundToInt(16.8) = 17.
		float tyLeNumber = tyLe.x;
		if (tyLe.y < tyLe.x)
		{
			tyLeNumber = tyLe.y;
		}
		textSizeButton = Mathf.RoundToInt(textSizeButton * tyLeNumber);
		textSizeTextField = Mathf.RoundToInt(textSizeTextField * tyLeNumber);
		textSizeTextChat = Mathf.RoundToInt(textSizeTextChat * tyLeNumber);
		
		// Null offsets become zero so the scaling below can read their fields.
		if (marginLabel == null)
		{
			marginLabel = new RectOffset(0,0,0,0);
		}
		
		if (marginButton == null)
		{
			marginButton = new RectOffset(0,0,0,0);
		}
		
		if (marginTextField == null)
		{
			marginTextField = new RectOffset(0,0,0,0);
		}
		
		if (paddingLabel == null)
		{
			paddingLabel = new RectOffset(0,0,0,0);
		}
		
		if (paddingButton == null)
		{
			paddingButton = new RectOffset(0,0,0,0);
		}
		
		if (paddingTextField == null)
		{
			paddingTextField = new RectOffset(0,0,0,0);
		}
		
		// Left and right scale by tyLe.x, top and bottom by tyLe.y, and new RectOffset objects
		// replace the old ones.
		marginLabel = new RectOffset(Mathf.RoundToInt(marginLabel.left * tyLe.x), Mathf.RoundToInt(marginLabel.right * tyLe.x),
									Mathf.RoundToInt(marginLabel.top * tyLe.y), Mathf.RoundToInt(marginLabel.bottom * tyLe.y));

		marginButton = new RectOffset(Mathf.RoundToInt(marginButton.left * tyLe.x), Mathf.RoundToInt(marginButton.right * tyLe.x),
									Mathf.RoundToInt(marginButton.top * tyLe.y), Mathf.RoundToInt(marginButton.bottom * tyLe.y));

		marginTextField = new RectOffset(Mathf.RoundToInt(marginTextField.left * tyLe.x), Mathf.RoundToInt(marginTextField.right * tyLe.x),
									Mathf.RoundToInt(marginTextField.top * tyLe.y), Mathf.RoundToInt(marginTextField.bottom * tyLe.y));
									
		paddingLabel = new RectOffset(Mathf.RoundToInt(paddingLabel.left * tyLe.x), Mathf.RoundToInt(paddingLabel.right * tyLe.x),
									Mathf.RoundToInt(paddingLabel.top * tyLe.y), Mathf.RoundToInt(paddingLabel.bottom * tyLe.y));

		paddingButton = new RectOffset(Mathf.RoundToInt(paddingButton.left * tyLe.x), Mathf.RoundToInt(paddingButton.right * tyLe.x),
									Mathf.RoundToInt(paddingButton.top * tyLe.y), Mathf.RoundToInt(paddingButton.bottom * tyLe.y));

		paddingTextField = new RectOffset(Mathf.RoundToInt(paddingTextField.left * tyLe.x), Mathf.RoundToInt(paddingTextField.right * tyLe.x),
									Mathf.RoundToInt(paddingTextField.top * tyLe.y), Mathf.RoundToInt(paddingTextField.bottom * tyLe.y));
									
		// network
		if (Modules.onlineMode)
		{
			// SendChatP and SendChat fetch these components with GetComponent, so one must exist
			// before any send.
			if (transform.GetComponent<PhotonView>() == null)
			{
				PhotonView photonView = transform.gameObject.AddComponent<PhotonView>();
				photonView.viewID = 1;
				photonView.instantiationId = 1;
			}
			
		} else 
		{
			if (transform.GetComponent<NetworkView>() == null)
			{
				transform.gameObject.AddComponent<NetworkView>();
			}
		}
	}

	void OnGUI()
	{
		GUI.depth = guiDepth;
		
		Modules.SetStyleScrollbar();
		
		// Styles are rebuilt from the inspector fields on every OnGUI call, so field changes show
		// up on the next frame. The button style starts from the label style, not the button
		// style.
		GUIStyle myButtonStyle = new GUIStyle(GUI.skin.label);
		if (fontButton != null)
		{
			myButtonStyle.font = fontButton;
		}	
		myButtonStyle.fontStyle = fontStyleButton;
		myButtonStyle.fontSize = textSizeButton;
		myButtonStyle.alignment = textAnchorButton;
		
		myButtonStyle.normal.textColor = colorButtonNormal;
		myButtonStyle.hover.textColor = colorButtonHover;
		myButtonStyle.active.textColor = colorButtonActive;
		myButtonStyle.focused.textColor = colorButtonFocused;
			
		if (bgButtonNormal != null)
		{
			myButtonStyle.normal.background = bgButtonNormal;
		}
		if (bgButtonActive != null)
		{
			myButtonStyle.active.background = bgButtonActive;
		}
		if (bgButtonHover != null)
		{
			myButtonStyle.hover.background = bgButtonHover;
		}
		if (bgButtonFocused != null)
		{
			myButtonStyle.focused.background = bgButtonFocused;
		}
		
		myButtonStyle.margin = marginButton;
		myButtonStyle.padding = paddingButton;
		
		// text field
		GUIStyle myTextFieldStyle = new GUIStyle(GUI.skin.textField);
		if (fontTextField != null)
		{
			myTextFieldStyle.font = fontTextField;
		}	
		myTextFieldStyle.fontStyle = fontStyleTextField;
		myTextFieldStyle.fontSize = textSizeTextField;
		myTextFieldStyle.alignment = textAnchorTextField;
		
		myTextFieldStyle.normal.textColor = colorTextField;
		
		if (bgTextFieldNormal != null)
		{
			myTextFieldStyle.normal.background = bgTextFieldNormal;
		}
		if (bgTextFieldHover != null)
		{
			myTextFieldStyle.hover.background = bgTextFieldHover;
		}
		if (bgTextFieldActive != null)
		{
			myTextFieldStyle.active.background = bgTextFieldActive;
		}
		if (bgTextFieldFocused != null)
		{
			myTextFieldStyle.focused.background = bgTextFieldFocused;
		}
		
		myTextFieldStyle.margin = marginTextField;
		myTextFieldStyle.padding = paddingTextField;
		
		// Chat
		GUIStyle myLabelStyle = new GUIStyle(GUI.skin.label);
		if (fontTextChat != null)
		{
			myLabelStyle.font = fontTextChat;
		}	
		myLabelStyle.fontStyle = fontStyleTextChat;
		myLabelStyle.fontSize = textSizeTextChat;
		myLabelStyle.alignment = textAnchorTextChat;
		
		myLabelStyle.normal.textColor = colorTextChat;

		myLabelStyle.margin = marginLabel;
		myLabelStyle.padding = paddingLabel;

		// bg full
		if (backgroundFull != null)
		{
			GUI.DrawTexture(locaBorder, backgroundFull);
		}
		
		// border line
		if (borderLine)
		{
			Modules.DrawScreenRectBorder(locaBorder, borderWeight, borderColor);
		}

		// Rects from here up to EndGroup are relative to location's top-left corner.
		GUI.BeginGroup(location);

		// bg
		if (backgroundBoxChat != null)
		{
			GUI.DrawTexture(locaTextChat, backgroundBoxChat);
		}
		GUILayout.BeginArea(locaTextChat);

		// The loop below walks messages from the end, so the newest line is listed first.
		scrollPos = GUILayout.BeginScrollView(scrollPos);
		// display chat log above text input
		for (int i = messages.Count - 1; i >= 0; i--)
		{
			GUILayout.Label(messages[i], myLabelStyle);
		}

		GUILayout.EndScrollView();
		GUILayout.EndArea();
		// The name lets the Enter handling below test and set focus on this field.
		GUI.SetNextControlName("ChatField");
		chatInput = GUI.TextField(locaTextField, chatInput, myTextFieldStyle);

		// -1 means no button was pressed. 0 reaches everyone, and any other value is the local
		// player's team from Modules.teamPlay, which each receiver compares with its own team.
		int sendTeam = -1;
		if (GUI.Button(locaButtonSendTeam, AllTextLanguage.settingChatButSendTeam[Modules.language], myButtonStyle))
		{
			sendTeam = Modules.teamPlay[Modules.indexMyPlayer];
			
		} else if (GUI.Button(locaButtonSendAll, AllTextLanguage.settingChatButSendAll[Modules.language], myButtonStyle))
		{
			sendTeam = 0;
		}
		
		// A send happens only while ChatField has focus; otherwise the same Enter or button press
		// just moves focus to the field. So a first Enter focuses the field and a second one
		// sends.
		if ((Event.current.type == EventType.KeyDown && Event.current.character == '\n') || sendTeam > -1)
		{
			if (GUI.GetNameOfFocusedControl() == "ChatField")
			{
				if (Modules.onlineMode)
				{
					SendChatP(PhotonTargets.AllBuffered, sendTeam);
					
				} else 
				{
					SendChat(RPCMode.AllBuffered, sendTeam);
				}
				
				// Records the send time, and the branch below won't refocus within 0.1 s of it, so
				// a send is not followed straight away by refocusing the field.
				lastUnfocusTime = Time.time;
				GUI.FocusControl(string.Empty);
				GUI.UnfocusWindow();
			} else if (lastUnfocusTime < Time.time - 0.1f)
			{
				GUI.FocusControl("ChatField");
			}
		}

		GUI.EndGroup();
	}
	
	/// <summary>
	/// Written by OnGUI on each send; until the first send it stays 0, so refocusing is allowed
	/// once 0.1 s of play has passed.
	/// </summary>
	private float lastUnfocusTime = 0;
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Input.mousePosition has its origin at the bottom-left while GUI rects use the
			// top-left, so y is flipped before testing location.
			Vector2 mousePoint = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (!location.Contains(mousePoint))
			{
				// Disables every ChatManager on this object, so Update and OnGUI stop running
				// until something reopens the box.
				OnOffChatBox(false, gameObject);
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape) && Modules.chatShow)
		{
			OnOffChatBox(false, gameObject);
		}
	}
    
    /// <summary>
    /// Static, so other code can show or hide the chat on any object and optionally append a line
    /// to each ChatManager there. Nothing changes, not even Modules.chatShow, in the MapDota scene
    /// after game over, or when the local player's name is missing from Modules.namePlay.
    /// </summary>
    public static void OnOffChatBox(bool open, GameObject tran, string textContent = "")
    {
    	if (Application.loadedLevelName == "MapDota" && Modules.gameOver)
    	{
    		return;
    	}
    	
    	if (!Modules.namePlay.Contains(NetworkManager.GetNamePlayer()))
    	{
    		return;
    	}
    	
    	ChatManager[] chatComponents = tran.GetComponents<ChatManager>();
    	foreach (ChatManager chat in chatComponents)
    	{
    		chat.enabled = open;
    		if (textContent != string.Empty)
    		{
    			chat.AddMessage(textContent);
    		}
    	}
    	
    	Modules.chatShow = open;
    }

	/// <summary>
	/// Removes at most one line from the front per call, so with the default 15 the 16th message
	/// drops the oldest and the count stays 15.
	/// </summary>
	public void AddMessage(string text)
	{
		messages.Add(text);
		if (messages.Count > maxLenghtLine)
		{
			messages.RemoveAt(0);
		}
	}

	// CHAT
	[PunRPC]
	void SendChatMessageP(string text, int teamGet)
	{
		// Team filter on the receiving side: 0 reaches everyone, and any other number reaches only
		// players on that team. AllBuffered targets include the sender and are replayed to players
		// who join later.
		if (teamGet == 0 || teamGet == Modules.teamPlay[Modules.indexMyPlayer])
		{
			AddMessage(text);
			// An incoming message opens the box, subject to OnOffChatBox's scene and player
			// checks.
			OnOffChatBox(true, gameObject);
		}
	}

	void SendChatP(PhotonTargets target, int teamSendChat)
	{
		// Sends only when in a room, as master or non-master client, and ignores empty input.
		if (PhotonNetwork.isMasterClient || PhotonNetwork.isNonMasterClientInRoom)
		{
			if (chatInput != string.Empty)
			{
				// check host or no
				string nameHost = string.Empty;
				if (PhotonNetwork.isMasterClient)
				{
					nameHost = "(" + AllTextLanguage.settingChatHost[Modules.language] + ")";
				}
				
				// Prefixes the sender name, plus the host label in parentheses for the master
				// client: player "P1" typing "hi" as a non-master gives "[P1] hi".
				chatInput = "[" + Modules.namePlay[Modules.indexMyPlayer] + nameHost + "]" + " " + chatInput;
				GetComponent<PhotonView>().RPC("SendChatMessageP", target, chatInput, teamSendChat);
				chatInput = string.Empty;
			}
		}
	}

	// LAN
	[RPC]
	void SendChatMessage(string text, int teamGet)
	{
		// The LAN path reuses the Photon handler, so both modes filter and display messages the
		// same way.
		SendChatMessageP(text, teamGet);
	}
	
	void SendChat(RPCMode target, int teamSendChat)
	{
		// Same steps as SendChatP but with the built-in Network API, where the server gets the
		// host label.
		if (Network.isClient || Network.isServer)
		{
			if (chatInput != string.Empty)
			{
				// check host or no
				string nameHost = string.Empty;
				if (Network.isServer)
				{
					nameHost = "(" + AllTextLanguage.settingChatHost[Modules.language] + ")";
				}
				
				chatInput = "[" + Modules.namePlay[Modules.indexMyPlayer] + nameHost + "]" + " " + chatInput;

				GetComponent<NetworkView>().RPC("SendChatMessage", target, chatInput, teamSendChat);
				chatInput = string.Empty;
			}
		}
	}
}
