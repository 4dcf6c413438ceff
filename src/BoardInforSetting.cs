/*
 * Draws and drives a movable, resizable IMGUI board whose layout and behaviour depend on
 * typeBoard: "inforShop" shows a paged six-slot grid of a shop's items with Buy, "inforCharacter"
 * shows the character's own items with Sell and Drop, and any other value shows a two-page
 * settings panel of sliders and toggles. Start scales text metrics by the scene ratio, restores
 * any saved rect through UpdateBoard and starts once-a-second checks. Update turns a press and
 * release into a pending action string, which FixedUpdate carries out and clears. OnGUI draws
 * everything from location and the scale factors that UpdateBoard computes, and CloseBoard saves
 * state and removes the component.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every layout number in this class is a design pixel on a 375x405 board. It is multiplied by
/// tyLeSizeStan, the board's current size against that standard, and by tyLe, the scene ratio. For
/// example, an offset of 20 with tyLeSizeStan.x 1.2 and tyLe.x 1.5 lands 36 pixels from the board's
/// left edge.
/// </summary>
public class BoardInforSetting : MonoBehaviour
{
    /// <summary>
    /// Used as the save key for the board rect, passed to Modules.CheckCanToClick, and matched in
    /// DestroyThisBoard to pick which of several boards on the same object to remove.
    /// </summary>
    public string boardName = "Board01";
    /// <summary>
    /// Assigned to GUI.depth in OnGUI and passed to the click check, so it decides both draw order
    /// and which overlapping board takes a press.
    /// </summary>
    public int zIndex = -100;

    public Texture backgroundFull;
    public Texture backgroundDetails;
    public Texture backgroundContent;

    /// <summary>
    /// Seven short-button skins whose textOne is what gets drawn. A press copies textTwo into
    /// textOne and a release puts the saved texture back. Slots 1 to 3 serve Buy/Next/Back on the
    /// shop board, slots 1 and 2 serve Drop/Sell on the character board, and slots 1 to 7 serve the
    /// settings buttons.
    /// </summary>
    public InputDoubleTexture bgButShort1;
    public InputDoubleTexture bgButShort2;
    public InputDoubleTexture bgButShort3;
    public InputDoubleTexture bgButShort4;
    public InputDoubleTexture bgButShort5;
    public InputDoubleTexture bgButShort6;
    public InputDoubleTexture bgButShort7;

    /// <summary>
    /// Each holds a button's normal textOne while it shows its pressed texture. Mouse-up writes
    /// every non-null holder back, so a holder keeps its texture after the first press and later
    /// releases rewrite the same value.
    /// </summary>
    private Texture bgButShortTemp1;
    private Texture bgButShortTemp2;
    private Texture bgButShortTemp3;
    private Texture bgButShortTemp4;
    private Texture bgButShortTemp5;
    private Texture bgButShortTemp6;
    private Texture bgButShortTemp7;

    /// <summary>
    /// Skin of the title button. Clicking it queues ClickTitle, which clears the current item
    /// selection.
    /// </summary>
    public InputDoubleTexture bgButLong;

    private Texture bgButLongTemp;

    /// <summary>
    /// Skin of the close button at the top-right corner. Clicking it queues ClickClose, which saves
    /// and destroys the board.
    /// </summary>
    public InputDoubleTexture bgButClose;

    private Texture bgButCloseTemp;

    /// <summary>
    /// bgItems backs a non-empty item grid and bgNothing an empty one. bgSelected highlights the
    /// chosen slot, and bgVolume backs both settings sliders.
    /// </summary>
    public Texture bgItems;
    public Texture bgNothing;
    public Texture bgSelected;
    public Texture bgVolume;

    /// <summary>
    /// Both objects are read through their ChaController. The character's itemsGame fills the
    /// character board and receives bought items. The shop's itemsGame fills the shop board. Both
    /// objects feed the range check that sets allowActive.
    /// </summary>
    public GameObject characterInput;
    public GameObject shopInput;

    /// <summary>
    /// usingPause shows and enables the pause/resume button on the settings board.
    /// usingSpeedSetting lets the first slider change game speed on page 1 and draws that bar red
    /// instead of white.
    /// </summary>
    public bool usingPause = false;
    public bool usingSpeedSetting = false;

    /// <summary>
    /// Shops tested every second by UpdateSellBoard and again when a sale runs. The character must
    /// be in range of at least one of them for Sell to be shown or work.
    /// </summary>
    public List<GameObject> listShopGame = new List<GameObject>();
    /// <summary>
    /// Holds the same List object as the shop's or the character's itemsGame, not a copy, so items
    /// added or removed through ChaController appear here at once. It is indexed as slot + 6 *
    /// (page - 1).
    /// </summary>
    private List<GameObject> listItem = new List<GameObject>();
    /// <summary>
    /// Index into listItem of the chosen item, or -1 when nothing is chosen. Buy, Sell, Drop and
    /// the Buy/Drop/Sell drawing all require it to be set.
    /// </summary>
    private int indexItemSelect = -1;

    /// <summary>
    /// "inforShop" and "inforCharacter" select the two item boards. Every other value, including
    /// any misspelling, produces the settings board.
    /// </summary>
    public string typeBoard = "inforShop";
    /// <summary>
    /// On the shop board this is rewritten every second by Modules.CheckRangeCanShop. On other
    /// boards it keeps its inspector value. It gates pressing and drawing Buy, Drop and Sell.
    /// </summary>
    public bool allowActive = true;
    /// <summary>
    /// Recomputed every second on the character board by UpdateSellBoard. It is true when any shop
    /// in listShopGame is in range.
    /// </summary>
    public bool allowSell = true;
    /// <summary>
    /// When both are set, CloseBoard calls SendMessage with functionMessage on this transform
    /// before the board is destroyed, so another object can react to the close.
    /// </summary>
    public Transform objectInputMessage;
    public string functionMessage = string.Empty;

    /// <summary>
    /// The light slider sets intensity to lightOrigin + 1 - (1 - value) * 2. With the default 1.5,
    /// a value of 0 gives 0.5, a value of 0.5 gives 1.5 and a value of 1 gives 2.5.
    /// </summary>
    public Light lightSetting;
    public float lightOrigin = 1.5f;

    /// <summary>
    /// Each of the four text groups (title, info, label, button) is scaled twice. SetNew*
    /// multiplies it by the scene ratio and stores the result in its *Copy field. UpdateBoard then
    /// rescales from that copy by the board's current size.
    /// </summary>
    public Font fontTextTitle;
    public FontStyle styleTextTitle = FontStyle.Bold;
    public int sizeTextTitle = 26;
    public Color colorTextTitle = new Color(0.4f, 0f, 0f, 1f);
    public TextAnchor anchorTextTitle = TextAnchor.MiddleCenter;
    public RectOffset marginTextTitle;
    public RectOffset paddingTextTitle;
    public float outlineTextTitle = 2f;
    public Color colorOutlineTextTitle = new Color(1f, 1f, 0f, 0.1f);

    public Font fontTextInfor;
    public FontStyle styleTextInfor = FontStyle.Normal;
    public int sizeTextInfor = 16;
    public Color colorTextInfor = Color.white;
    public Color colorTextInforError = Color.red;
    public TextAnchor anchorTextInfor = TextAnchor.UpperLeft;
    public RectOffset marginTextInfor;
    public RectOffset paddingTextInfor;
    public float outlineTextInfor = 0f;
    public Color colorOutlineTextInfor = Color.black;

    public Font fontTextLabel;
    public FontStyle styleTextLabel = FontStyle.Bold;
    public int sizeTextLabel = 18;
    public Color colorTextLabel = Color.white;
    public TextAnchor anchorTextLabel = TextAnchor.MiddleLeft;
    public RectOffset marginTextLabel;
    public RectOffset paddingTextLabel;
    public float outlineTextLabel = 0f;
    public Color colorOutlineTextLabel = Color.black;

    public Font fontTextButton;
    public FontStyle styleTextButton = FontStyle.Bold;
    public int sizeTextButton = 17;
    public Color colorTextButton = Color.yellow;
    public TextAnchor anchorTextButton = TextAnchor.MiddleCenter;
    public RectOffset marginTextButton;
    public RectOffset paddingTextButton;
    public float outlineTextButton = 2f;
    public Color colorOutlineTextButton = Color.black;

    /// <summary>
    /// Screen rect of the board in GUI coordinates, with the origin at the top-left. An all-zero
    /// rect means no location has been set yet, and UpdateBoard then adopts the first rect it
    /// receives.
    /// </summary>
    public Rect location = new Rect(0, 0, 0, 0);
    /// <summary>
    /// Design size that all layout numbers are written against. UpdateBoard divides the board's
    /// actual size by it to get tyLeSizeStan.
    /// </summary>
    public Vector2 sizeBoardStandar = new Vector2(375, 405);
    /// <summary>
    /// Per-axis scene ratio taken from Modules.GetPercentageScenes in Start. It must be set before
    /// the SetNew* methods run, because they all multiply by it.
    /// </summary>
    private Vector2 tyLe;

    /// <summary>
    /// Board size divided by sizeBoardStandar. It starts at (1, 1) and is recomputed only when
    /// UpdateBoard runs with zoom enabled.
    /// </summary>
    private Vector2 tyLeSizeStan = new Vector2(1, 1);

    /// <summary>
    /// Rect given to SetNewLocation; ResetLocation returns the board to it.
    /// </summary>
    private Rect locationCopy;
    /// <summary>
    /// Last rect that UpdateBoard accepted, taken before Modules.SetPercentageRect is applied.
    /// SaveLocation saves it, a rejected overlapping move falls back to it, and it supplies the
    /// kept size or position when zoom or move is off.
    /// </summary>
    private Rect locationOld;
    /// <summary>
    /// x and y are the minimum width and height; width and height are the maximum. A zero rect is
    /// replaced in SetNewLimitBoard by the board's own size for both minimum and maximum, which
    /// locks its size.
    /// </summary>
    public Rect limitBoard = new Rect(0, 0, 0, 0);
    /// <summary>
    /// When false, UpdateBoard asks Modules.CheckListRect about the rects from
    /// Modules.GetListPointDeath and puts the board back on its previous rect if that check fails.
    /// </summary>
    public bool allowOverlay = true;

    /// <summary>
    /// When set, Start reads the rect saved under boardName and opens the board there instead of at
    /// location.
    /// </summary>
    public bool autoLoadLocation = false;

    public bool activeZoom;
    public bool activeMove;
    /// <summary>
    /// Set only when a press inside the board passes the click check. Mouse-up handling runs only
    /// while it is set, so a release with no board press is ignored.
    /// </summary>
    public bool activeClick;

    /// <summary>
    /// Offsets relative to location, not absolute positions. OnGUI adds location.x and location.y
    /// when it draws them.
    /// </summary>
    private Rect locationBGItems = new Rect(0, 0, 0, 0);
    private Rect locationBGNothing = new Rect(0, 0, 0, 0);
    /// <summary>
    /// Item icon size, recomputed in UpdateBoard. It is 8 design pixels smaller than the highlight
    /// so the highlight shows 4 pixels on each side.
    /// </summary>
    private Vector2 sizeItem = new Vector2(42, 42);
    private Vector2 sizeBGSelectItem = new Vector2(50, 50);
    /// <summary>
    /// Slot 0 to 5 on the current page that shows the selection highlight, or -1. Together with
    /// indexItemSelect it marks an item as selected.
    /// </summary>
    private int pointBGSelect = -1;
    /// <summary>
    /// The sizes that follow are design values, overwritten in UpdateBoard by the design size times
    /// tyLeSizeStan and tyLe.
    /// </summary>
    private Vector2 sizeButClose = new Vector2(84, 76);
    private Vector2 sizeButTitle = new Vector2(201, 54);
    private Vector2 sizeButButton = new Vector2(98, 38);
    private Vector2 sizeButMusic = new Vector2(139, 40);
    private Vector2 sizeIndexValue = new Vector2(129, 29);
    private Vector2 sizeTexTitle = new Vector2(200, 40);
    private Vector2 sizeTexButton = new Vector2(210, 40);
    private Vector2 sizeTexMusic = new Vector2(175, 40);

    /// <summary>
    /// Text metrics after scene scaling only. UpdateBoard always scales from these copies, so
    /// resizing again and again does not compound rounding or growth.
    /// </summary>
    private int sizeTextTitleCopy;
    private RectOffset marginTextTitleCopy;
    private RectOffset paddingTextTitleCopy;
    private float outlineTextTitleCopy;
    private int sizeTextInforCopy;
    private RectOffset marginTextInforCopy;
    private RectOffset paddingTextInforCopy;
    private float outlineTextInforCopy;
    private int sizeTextLabelCopy;
    private RectOffset marginTextLabelCopy;
    private RectOffset paddingTextLabelCopy;
    private float outlineTextLabelCopy;
    private int sizeTextButtonCopy;
    private RectOffset marginTextButtonCopy;
    private RectOffset paddingTextButtonCopy;
    private float outlineTextButtonCopy;

    /// <summary>
    /// Sizes of the info background, the settings content background and the scrollable text area.
    /// UpdateBoard rescales all three.
    /// </summary>
    private Vector2 sizeBackgroundInfor = new Vector2(335, 201);
    private Vector2 sizeBackgroundContent = new Vector2(335, 264);
    private Vector2 sizeContentInfor = new Vector2(319, 190);
    /// <summary>
    /// Scroll offset of the info text view, kept between frames by GUILayout.BeginScrollView.
    /// </summary>
    private Vector2 scrollPos = Vector2.zero;

    /// <summary>
    /// One string per language, indexed by Modules.language in OnGUI. textContentInforCopy keeps
    /// the default text that RemoveItemSelect restores. Both lists are filled to the same length in
    /// Start, and later loops rely on that.
    /// </summary>
    private List<string> textContentInfor = new List<string>();
    private List<string> textContentInforCopy = new List<string>();
    /// <summary>
    /// Pending action. Update sets it on a valid release, and FixedUpdate runs it and resets it to
    /// empty. While it is not empty, new presses and releases do not start another action.
    /// </summary>
    private string bClick = string.Empty;

    public AudioClip audioClick;

    /// <summary>
    /// AudioSource on this object, if present. Its volume follows the music slider while it is
    /// dragged.
    /// </summary>
    private AudioSource audioControl;

    /// <summary>
    /// Press position with y flipped to GUI coordinates. Mouse-up measures click distance from it,
    /// and drag handling passes it to the click check.
    /// </summary>
    private Vector2 mouseDown;

    /// <summary>
    /// Enabled only by a press that starts on the matching slider and cleared on release. A drag
    /// that begins elsewhere cannot move a slider.
    /// </summary>
    private bool canEditValueA = false;
    private bool canEditValueB = false;

    /// <summary>
    /// Settings page 0 or 1. The same button and slider rects mean different settings on each page.
    /// </summary>
    private int indexPage = 0;
    private int totalPage = 2;

    /// <summary>
    /// Shop pages are counted from 1. numItem is the number of slots filled on the current page,
    /// from 0 to 6, and it bounds the drawing and hit-testing loops.
    /// </summary>
    private int maxPageShop = 1;
    private int numPageShop = 1;
    private int numItem = 0;

    /// <summary>
    /// When true, OnGUI draws the info text in colorTextInforError. Selecting an item or calling
    /// RemoveItemSelect clears it.
    /// </summary>
    private bool messageError = false;

    void Start()
    {
        // The scene ratio must come first because every SetNew* call below multiplies by it.
        tyLe = Modules.GetPercentageScenes();
        // Fixes locationCopy and locationOld before UpdateBoard runs, and derives limitBoard from
        // the inspector rect when no limit is set.
        SetNewLocation(location);
        SetNewSizeText(sizeTextTitle, sizeTextInfor, sizeTextLabel, sizeTextButton);
        SetNewMarginText(marginTextTitle, marginTextInfor, marginTextLabel, marginTextButton);
        SetNewPaddingText(paddingTextTitle, paddingTextInfor, paddingTextLabel, paddingTextButton);
        SetNewOutlineText(outlineTextTitle, outlineTextInfor, outlineTextLabel, outlineTextButton);
        // Saved data has the form "x;y;w;h", the same as SaveLocation writes. An empty string
        // keeps the inspector rect.
        Rect locationNew = location;
        if (autoLoadLocation)
        {
            string locationS = SaveLoadData.LoadData(boardName, true);
            if (locationS != string.Empty)
            {
                string[] locationSS = locationS.Split(';');
                locationNew = new Rect(float.Parse(locationSS[0]), float.Parse(locationSS[1]), float.Parse(locationSS[2]), float.Parse(locationSS[3]));
            }
        }
        // Running with both zoom and move clamps the starting rect to the scene and limits and
        // computes every scaled size before the first OnGUI.
        UpdateBoard(locationNew, true, true);
        if (typeBoard == "inforShop")
        {
            if (shopInput != null)
            {
                // Holds a reference to the shop's list, so the grid follows any change
                // ChaController makes to it.
                listItem = shopInput.GetComponent<ChaController>().itemsGame;
            }
            // Reopens on the page the shop last showed. UpdateItemInShop pulls it back into range
            // if the list has shrunk.
            numPageShop = Modules.pageShopOld;
            // Runs before the text lists are filled, so its RemoveItemSelect loop finds no entries
            // to restore here.
            UpdateItemInShop();
            for (int i = 0; i < AllTextLanguage.boardInforShopDefault.Count; i++)
            {
                textContentInfor.Add(AllTextLanguage.boardInforShopDefault[i]);
                textContentInforCopy.Add(AllTextLanguage.boardInforShopDefault[i]);
            }
            if (characterInput != null && shopInput != null)
            {
                // Range is rechecked once a second instead of every frame. This starts only when
                // both ends exist, so allowActive otherwise keeps its inspector value.
                InvokeRepeating("UpdateActiveBoard", 0f, 1f);
            }
        }
        else if (typeBoard == "inforCharacter")
        {
            if (characterInput != null)
            {
                listItem = characterInput.GetComponent<ChaController>().itemsGame;
            }
            UpdateItemInShop();
            for (int i = 0; i < AllTextLanguage.boardInforCharacterDefault.Count; i++)
            {
                textContentInfor.Add(AllTextLanguage.boardInforCharacterDefault[i]);
                textContentInforCopy.Add(AllTextLanguage.boardInforCharacterDefault[i]);
            }
            if (characterInput != null)
            {
                // Both repeat once a second. The second also closes the board once the character's
                // info is no longer shown.
                InvokeRepeating("UpdateSellBoard", 0f, 1f);
                InvokeRepeating("UpdateInforCharacter", 0f, 1f);
            }
        }
        // Found after the branches. It can be null, and the music slider checks for that.
        audioControl = transform.GetComponent<AudioSource>();
    }

    /// <summary>
    /// While the character's info is shown, this refreshes every language entry of both text lists
    /// from ChaConstruction.GetInforHero. It skips the refresh while an item is selected, so the
    /// item description stays on screen. Writing the copies as well means RemoveItemSelect restores
    /// the latest hero info and not stale text.
    /// </summary>
    void UpdateInforCharacter()
    {
        if (characterInput != null && characterInput.GetComponent<ChaController>().inforCharacterNow.show)
        {
            if (indexItemSelect != -1 && pointBGSelect != -1)
            {
                return;
            }
            for (int i = 0; i < textContentInfor.Count; i++)
            {
                textContentInfor[i] = transform.GetComponent<ChaConstruction>().GetInforHero(characterInput, i, true);
                textContentInforCopy[i] = transform.GetComponent<ChaConstruction>().GetInforHero(characterInput, i, true);
            }
        }
        else
        {
            CloseBoard();
        }
    }

    /// <summary>
    /// Rewrites allowActive each second from the character-to-shop range test.
    /// </summary>
    void UpdateActiveBoard()
    {
        allowActive = Modules.CheckRangeCanShop(characterInput, shopInput);
    }

    /// <summary>
    /// Starts false and stops at the first shop in range. An empty listShopGame therefore leaves
    /// selling off.
    /// </summary>
    void UpdateSellBoard()
    {
        allowSell = false;
        for (int i = 0; i < listShopGame.Count; i++)
        {
            if (Modules.CheckRangeCanShop(characterInput, listShopGame[i]))
            {
                allowSell = true;
                break;
            }
        }
    }

    /// <summary>
    /// Saves locationOld, the rect before SetPercentageRect, as "x;y;w;h". A 375x405 board at (10,
    /// 20) is saved as "10;20;375;405", the form Start parses.
    /// </summary>
    public void SaveLocation()
    {
        string locationS = locationOld.x + ";" + locationOld.y + ";" + locationOld.width + ";" + locationOld.height;
        SaveLoadData.SaveData(boardName, locationS, true);
    }

    /// <summary>
    /// Resets the current, reset-target and last-accepted rects together. It then reapplies the
    /// current limit so that a zero limit is derived from the new size.
    /// </summary>
    public void SetNewLocation(Rect newLocation)
    {
        location = newLocation;
        locationCopy = location;
        locationOld = locationCopy;
        SetNewLimitBoard(limitBoard);
    }

    /// <summary>
    /// A zero limit becomes (w, h, w, h) of the current location. For a 375x405 board, the minimum
    /// and maximum are then both 375x405 and zoom cannot change the size.
    /// </summary>
    public void SetNewLimitBoard(Rect newLimit)
    {
        limitBoard = newLimit;
        if (limitBoard == new Rect(0, 0, 0, 0))
        {
            limitBoard = new Rect(location.width, location.height, location.width, location.height);
        }
    }

    /// <summary>
    /// Scales each size by the smaller axis of tyLe so text fits both directions. With tyLe (1.5,
    /// 1.2), a title of 26 becomes round(31.2) = 31. The results are also kept as the base for
    /// later zoom scaling.
    /// </summary>
    public void SetNewSizeText(int newSizeTitle, int newSizeInfor, int newSizeLabel, int newSizeButton)
    {
        sizeTextTitle = newSizeTitle;
        sizeTextInfor = newSizeInfor;
        sizeTextLabel = newSizeLabel;
        sizeTextButton = newSizeButton;
        float tyLeMin = tyLe.x;
        if (tyLe.y < tyLe.x)
        {
            tyLeMin = tyLe.y;
        }
        sizeTextTitle = Mathf.RoundToInt(sizeTextTitle * tyLeMin);
        sizeTextInfor = Mathf.RoundToInt(sizeTextInfor * tyLeMin);
        sizeTextLabel = Mathf.RoundToInt(sizeTextLabel * tyLeMin);
        sizeTextButton = Mathf.RoundToInt(sizeTextButton * tyLeMin);
        sizeTextTitleCopy = sizeTextTitle;
        sizeTextInforCopy = sizeTextInfor;
        sizeTextLabelCopy = sizeTextLabel;
        sizeTextButtonCopy = sizeTextButton;
    }

    /// <summary>
    /// A null offset is treated as zero. Left and right scale by tyLe.x and top and bottom by
    /// tyLe.y. New RectOffset objects are assigned, so the passed-in offsets are not changed.
    /// </summary>
    public void SetNewMarginText(RectOffset newMarginTitle, RectOffset newMarginInfor, RectOffset newMarginLabel, RectOffset newMarginButton)
    {
        marginTextTitle = newMarginTitle;
        marginTextInfor = newMarginInfor;
        marginTextLabel = newMarginLabel;
        marginTextButton = newMarginButton;
        if (marginTextTitle == null) { marginTextTitle = new RectOffset(0, 0, 0, 0); }
        if (marginTextInfor == null) { marginTextInfor = new RectOffset(0, 0, 0, 0); }
        if (marginTextLabel == null) { marginTextLabel = new RectOffset(0, 0, 0, 0); }
        if (marginTextButton == null) { marginTextButton = new RectOffset(0, 0, 0, 0); }
        marginTextTitle = new RectOffset(
            Mathf.RoundToInt(marginTextTitle.left * tyLe.x),
            Mathf.RoundToInt(marginTextTitle.right * tyLe.x),
            Mathf.RoundToInt(marginTextTitle.top * tyLe.y),
            Mathf.RoundToInt(marginTextTitle.bottom * tyLe.y));
        marginTextInfor = new RectOffset(
            Mathf.RoundToInt(marginTextInfor.left * tyLe.x),
            Mathf.RoundToInt(marginTextInfor.right * tyLe.x),
            Mathf.RoundToInt(marginTextInfor.top * tyLe.y),
            Mathf.RoundToInt(marginTextInfor.bottom * tyLe.y));
        marginTextLabel = new RectOffset(
            Mathf.RoundToInt(marginTextLabel.left * tyLe.x),
            Mathf.RoundToInt(marginTextLabel.right * tyLe.x),
            Mathf.RoundToInt(marginTextLabel.top * tyLe.y),
            Mathf.RoundToInt(marginTextLabel.bottom * tyLe.y));
        marginTextButton = new RectOffset(
            Mathf.RoundToInt(marginTextButton.left * tyLe.x),
            Mathf.RoundToInt(marginTextButton.right * tyLe.x),
            Mathf.RoundToInt(marginTextButton.top * tyLe.y),
            Mathf.RoundToInt(marginTextButton.bottom * tyLe.y));
        marginTextTitleCopy = marginTextTitle;
        marginTextInforCopy = marginTextInfor;
        marginTextLabelCopy = marginTextLabel;
        marginTextButtonCopy = marginTextButton;
    }

    /// <summary>
    /// Same null handling and per-axis scaling as the margins. The results become the base that
    /// UpdateBoard rescales on every zoom.
    /// </summary>
    public void SetNewPaddingText(RectOffset newPaddingTitle, RectOffset newPaddingInfor, RectOffset newPaddingLabel, RectOffset newPaddingButton)
    {
        paddingTextTitle = newPaddingTitle;
        paddingTextInfor = newPaddingInfor;
        paddingTextLabel = newPaddingLabel;
        paddingTextButton = newPaddingButton;
        if (paddingTextTitle == null) { paddingTextTitle = new RectOffset(0, 0, 0, 0); }
        if (paddingTextInfor == null) { paddingTextInfor = new RectOffset(0, 0, 0, 0); }
        if (paddingTextLabel == null) { paddingTextLabel = new RectOffset(0, 0, 0, 0); }
        if (paddingTextButton == null) { paddingTextButton = new RectOffset(0, 0, 0, 0); }
        paddingTextTitle = new RectOffset(
            Mathf.RoundToInt(paddingTextTitle.left * tyLe.x),
            Mathf.RoundToInt(paddingTextTitle.right * tyLe.x),
            Mathf.RoundToInt(paddingTextTitle.top * tyLe.y),
            Mathf.RoundToInt(paddingTextTitle.bottom * tyLe.y));
        paddingTextInfor = new RectOffset(
            Mathf.RoundToInt(paddingTextInfor.left * tyLe.x),
            Mathf.RoundToInt(paddingTextInfor.right * tyLe.x),
            Mathf.RoundToInt(paddingTextInfor.top * tyLe.y),
            Mathf.RoundToInt(paddingTextInfor.bottom * tyLe.y));
        paddingTextLabel = new RectOffset(
            Mathf.RoundToInt(paddingTextLabel.left * tyLe.x),
            Mathf.RoundToInt(paddingTextLabel.right * tyLe.x),
            Mathf.RoundToInt(paddingTextLabel.top * tyLe.y),
            Mathf.RoundToInt(paddingTextLabel.bottom * tyLe.y));
        paddingTextButton = new RectOffset(
            Mathf.RoundToInt(paddingTextButton.left * tyLe.x),
            Mathf.RoundToInt(paddingTextButton.right * tyLe.x),
            Mathf.RoundToInt(paddingTextButton.top * tyLe.y),
            Mathf.RoundToInt(paddingTextButton.bottom * tyLe.y));
        paddingTextTitleCopy = paddingTextTitle;
        paddingTextInforCopy = paddingTextInfor;
        paddingTextLabelCopy = paddingTextLabel;
        paddingTextButtonCopy = paddingTextButton;
    }
    /// <summary>
    /// Rounded to whole pixels after scaling by the smaller ratio, so 2 * 1.2 becomes 2. A value
    /// that rounds to 0 makes OnGUI draw a plain label instead of an outline.
    /// </summary>
    public void SetNewOutlineText(float newOutlineTitle, float newOutlineInfor, float newOutlineLabel, float newOutlineButton)
    {
        outlineTextTitle = newOutlineTitle;
        outlineTextInfor = newOutlineInfor;
        outlineTextLabel = newOutlineLabel;
        outlineTextButton = newOutlineButton;
        float tyLeMin = tyLe.x;
        if (tyLe.y < tyLe.x)
        {
            tyLeMin = tyLe.y;
        }
        outlineTextTitle = Mathf.RoundToInt(outlineTextTitle * tyLeMin);
        outlineTextInfor = Mathf.RoundToInt(outlineTextInfor * tyLeMin);
        outlineTextLabel = Mathf.RoundToInt(outlineTextLabel * tyLeMin);
        outlineTextButton = Mathf.RoundToInt(outlineTextButton * tyLeMin);
        outlineTextTitleCopy = outlineTextTitle;
        outlineTextInforCopy = outlineTextInfor;
        outlineTextLabelCopy = outlineTextLabel;
        outlineTextButtonCopy = outlineTextButton;
    }

    /// <summary>
    /// zoom keeps or changes the size and move keeps or changes the position. The part switched off
    /// is taken from locationOld, and with both off nothing happens. The rect is clamped to the
    /// scene bounds and to limitBoard, and it may be refused when overlap is not allowed. When zoom
    /// is on, all scaled text metrics and part sizes are then recomputed.
    /// </summary>
    public void UpdateBoard(Rect newLocation, bool zoom, bool move)
    {
        if (!zoom && !move)
        {
            return;
        }
        if (!zoom)
        {
            newLocation.width = locationOld.width;
            newLocation.height = locationOld.height;
        }
        else if (!move)
        {
            newLocation.x = locationOld.x;
            newLocation.y = locationOld.y;
        }
        // On the first call, with no location yet, the incoming rect also becomes the reset target
        // and the last-accepted rect.
        if (location == new Rect(0, 0, 0, 0))
        {
            SetNewLocation(newLocation);
        }
        if (newLocation.x < 0f)
        {
            newLocation.x = 0f;
        }
        if (newLocation.y < 0f)
        {
            newLocation.y = 0f;
        }
        // Keeps the right and bottom edges inside the size from Modules.GetKTCScenes. The width
        // used here is the one before the limit clamp below.
        if (newLocation.x > Modules.GetKTCScenes().x - newLocation.width)
        {
            newLocation.x = Modules.GetKTCScenes().x - newLocation.width;
        }
        if (newLocation.y > Modules.GetKTCScenes().y - newLocation.height)
        {
            newLocation.y = Modules.GetKTCScenes().y - newLocation.height;
        }
        if (newLocation.width < limitBoard.x)
        {
            newLocation.width = limitBoard.x;
        }
        if (newLocation.height < limitBoard.y)
        {
            newLocation.height = limitBoard.y;
        }
        if (newLocation.width > limitBoard.width)
        {
            newLocation.width = limitBoard.width;
        }
        if (newLocation.height > limitBoard.height)
        {
            newLocation.height = limitBoard.height;
        }
        // The displayed rect passes through Modules.SetPercentageRect, while locationOld keeps the
        // rect before that conversion.
        location = Modules.SetPercentageRect(newLocation);
        if (!allowOverlay)
        {
            // If the overlap check fails, the board goes back to its last accepted rect. The
            // inequality guard stops the recursion when the previous rect fails the check as well.
            if (!Modules.CheckListRect(Modules.GetListPointDeath(transform)))
            {
                if (locationOld != newLocation)
                {
                    UpdateBoard(locationOld, true, true);
                }
                return;
            }
            locationOld = newLocation;
        }
        else
        {
            locationOld = newLocation;
        }

        // A pure move leaves the size unchanged, so no scale needs recomputing.
        if (!zoom)
        {
            return;
        }

        // Example: a 450x405 board gives (1.2, 1). Text sizes and outlines use the smaller factor,
        // 1, while margins and padding scale per axis, so left and right grow by 1.2.
        tyLeSizeStan = new Vector2(newLocation.width / sizeBoardStandar.x, newLocation.height / sizeBoardStandar.y);

        float tyLeMin = tyLeSizeStan.x;
        if (tyLeSizeStan.y < tyLeSizeStan.x)
        {
            tyLeMin = tyLeSizeStan.y;
        }
        sizeTextTitle = Mathf.RoundToInt(sizeTextTitleCopy * tyLeMin);
        marginTextTitle = new RectOffset(
            Mathf.RoundToInt(marginTextTitleCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextTitleCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextTitleCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(marginTextTitleCopy.bottom * tyLeSizeStan.y));
        paddingTextTitle = new RectOffset(
            Mathf.RoundToInt(paddingTextTitleCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextTitleCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextTitleCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(paddingTextTitleCopy.bottom * tyLeSizeStan.y));
        outlineTextTitle = outlineTextTitleCopy * tyLeMin;
        sizeTextInfor = Mathf.RoundToInt(sizeTextInforCopy * tyLeMin);
        marginTextInfor = new RectOffset(
            Mathf.RoundToInt(marginTextInforCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextInforCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextInforCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(marginTextInforCopy.bottom * tyLeSizeStan.y));
        paddingTextInfor = new RectOffset(
            Mathf.RoundToInt(paddingTextInforCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextInforCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextInforCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(paddingTextInforCopy.bottom * tyLeSizeStan.y));
        outlineTextInfor = outlineTextInforCopy * tyLeMin;
        sizeTextLabel = Mathf.RoundToInt(sizeTextLabelCopy * tyLeMin);
        marginTextLabel = new RectOffset(
            Mathf.RoundToInt(marginTextLabelCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextLabelCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextLabelCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(marginTextLabelCopy.bottom * tyLeSizeStan.y));
        paddingTextLabel = new RectOffset(
            Mathf.RoundToInt(paddingTextLabelCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextLabelCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextLabelCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(paddingTextLabelCopy.bottom * tyLeSizeStan.y));
        outlineTextLabel = outlineTextLabelCopy * tyLeMin;
        sizeTextButton = Mathf.RoundToInt(sizeTextButtonCopy * tyLeMin);
        marginTextButton = new RectOffset(
            Mathf.RoundToInt(marginTextButtonCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextButtonCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(marginTextButtonCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(marginTextButtonCopy.bottom * tyLeSizeStan.y));
        paddingTextButton = new RectOffset(
            Mathf.RoundToInt(paddingTextButtonCopy.left * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextButtonCopy.right * tyLeSizeStan.x),
            Mathf.RoundToInt(paddingTextButtonCopy.top * tyLeSizeStan.y),
            Mathf.RoundToInt(paddingTextButtonCopy.bottom * tyLeSizeStan.y));
        outlineTextButton = outlineTextButtonCopy * tyLeMin;

        // The item strip sits 20 across and 270 down in design pixels and measures 335x62. It is
        // stored relative to the board and offset by location when drawn.
        locationBGItems = new Rect(
            20f * tyLeSizeStan.x * tyLe.x,
            270f * tyLeSizeStan.y * tyLe.y,
            335f * tyLeSizeStan.x * tyLe.x,
            62f * tyLeSizeStan.y * tyLe.y);
        locationBGNothing = new Rect(
            20f * tyLeSizeStan.x * tyLe.x,
            270f * tyLeSizeStan.y * tyLe.y,
            335f * tyLeSizeStan.x * tyLe.x,
            62f * tyLeSizeStan.y * tyLe.y);
        // Each part size is its design size times both scale factors, so layout follows the
        // board's size and the scene ratio together.
        sizeItem = new Vector2(42f * tyLeSizeStan.x * tyLe.x, 42f * tyLeSizeStan.y * tyLe.y);
        sizeBGSelectItem = new Vector2(50f * tyLeSizeStan.x * tyLe.x, 50f * tyLeSizeStan.y * tyLe.y);
        sizeButClose = new Vector2(84f * tyLeSizeStan.x * tyLe.x, 76f * tyLeSizeStan.y * tyLe.y);
        sizeButTitle = new Vector2(201f * tyLeSizeStan.x * tyLe.x, 54f * tyLeSizeStan.y * tyLe.y);
        sizeButButton = new Vector2(98f * tyLeSizeStan.x * tyLe.x, 38f * tyLeSizeStan.y * tyLe.y);
        sizeButMusic = new Vector2(139f * tyLeSizeStan.x * tyLe.x, 40f * tyLeSizeStan.y * tyLe.y);
        sizeTexTitle = new Vector2(200f * tyLeSizeStan.x * tyLe.x, 40f * tyLeSizeStan.y * tyLe.y);
        sizeTexButton = new Vector2(210f * tyLeSizeStan.x * tyLe.x, 40f * tyLeSizeStan.y * tyLe.y);
        sizeTexMusic = new Vector2(175f * tyLeSizeStan.x * tyLe.x, 40f * tyLeSizeStan.y * tyLe.y);
        sizeIndexValue = new Vector2(129f * tyLeSizeStan.x * tyLe.x, 29f * tyLeSizeStan.y * tyLe.y);
        sizeBackgroundInfor = new Vector2(335f * tyLeSizeStan.x * tyLe.x, 201f * tyLeSizeStan.y * tyLe.y);
        sizeBackgroundContent = new Vector2(335f * tyLeSizeStan.x * tyLe.x, 264f * tyLeSizeStan.y * tyLe.y);
        sizeContentInfor = new Vector2(319f * tyLeSizeStan.x * tyLe.x, 190f * tyLeSizeStan.y * tyLe.y);
    }

    /// <summary>
    /// Goes through the full zoom-and-move path, so the clamps and the overlap check still apply to
    /// the original rect.
    /// </summary>
    public void ResetLocation()
    {
        UpdateBoard(locationCopy, true, true);
    }

    /// <summary>
    /// Press, release and hold are handled in exclusive branches within a frame. Mouse y is flipped
    /// because Input counts from the bottom of the screen while GUI rects count from the top.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Presses are ignored while a page transition is running, a message box is open, or
            // chat is shown.
            if (!Modules.EffectPageIsDone(transform) || Modules.MessageBoxIsShow(transform) || Modules.chatShow)
            {
                return;
            }
            mouseDown = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (location.Contains(mouseDown))
            {
                // Even inside this board, another board with a higher claim on the point can take
                // the press.
                if (!Modules.CheckCanToClick(transform, mouseDown, boardName, zIndex))
                {
                    return;
                }
                activeClick = true;
                // While an action is still pending, the press only sets activeClick and shows no
                // pressed texture.
                if (bClick == string.Empty)
                {
                    // Only the first matching rect in this else-if chain shows its pressed
                    // texture. Close and title come before the board-specific buttons.
                    if (GetLocationButClose().Contains(mouseDown))
                    {
                        bgButCloseTemp = bgButClose.textOne;
                        bgButClose.textOne = bgButClose.textTwo;
                    }
                    else if (GetLocationButTitle().Contains(mouseDown))
                    {
                        bgButLongTemp = bgButLong.textOne;
                        bgButLong.textOne = bgButLong.textTwo;
                    }
                    else if (typeBoard == "inforShop")
                    {
                        // Buy shows a pressed look only while in range. Next and Back respond
                        // whether or not they are drawn.
                        if (GetLocationButBuy().Contains(mouseDown) && allowActive)
                        {
                            bgButShortTemp1 = bgButShort1.textOne;
                            bgButShort1.textOne = bgButShort1.textTwo;
                        }
                        else if (GetLocationButNext().Contains(mouseDown))
                        {
                            bgButShortTemp2 = bgButShort2.textOne;
                            bgButShort2.textOne = bgButShort2.textTwo;
                        }
                        else if (GetLocationButBack().Contains(mouseDown))
                        {
                            bgButShortTemp3 = bgButShort3.textOne;
                            bgButShort3.textOne = bgButShort3.textTwo;
                        }
                    }
                    else if (typeBoard == "inforCharacter")
                    {
                        if (GetLocationButDrop().Contains(mouseDown) && allowActive)
                        {
                            bgButShortTemp1 = bgButShort1.textOne;
                            bgButShort1.textOne = bgButShort1.textTwo;
                        }
                        else if (GetLocationButSell().Contains(mouseDown) && allowActive && allowSell)
                        {
                            bgButShortTemp2 = bgButShort2.textOne;
                            bgButShort2.textOne = bgButShort2.textTwo;
                        }
                    }
                    else
                    {
                        // On the settings board these rects serve both pages, so the pressed
                        // texture shows regardless of indexPage.
                        if (GetLocationButLanguageAndAllowMove().Contains(mouseDown))
                        {
                            bgButShortTemp1 = bgButShort1.textOne;
                            bgButShort1.textOne = bgButShort1.textTwo;
                        }
                        else if (GetLocationButTypeFogAndResetButton().Contains(mouseDown))
                        {
                            bgButShortTemp2 = bgButShort2.textOne;
                            bgButShort2.textOne = bgButShort2.textTwo;
                        }
                        else if (GetLocationButReduceEffect().Contains(mouseDown))
                        {
                            bgButShortTemp3 = bgButShort3.textOne;
                            bgButShort3.textOne = bgButShort3.textTwo;
                        }
                        else if (GetLocationButShowHealth().Contains(mouseDown))
                        {
                            bgButShortTemp4 = bgButShort4.textOne;
                            bgButShort4.textOne = bgButShort4.textTwo;
                        }
                        else if (GetLocationButGamePlay().Contains(mouseDown) && usingPause)
                        {
                            bgButShortTemp5 = bgButShort5.textOne;
                            bgButShort5.textOne = bgButShort5.textTwo;
                        }
                        else if (GetLocationButBackPage().Contains(mouseDown))
                        {
                            bgButShortTemp6 = bgButShort6.textOne;
                            bgButShort6.textOne = bgButShort6.textTwo;
                        }
                        else if (GetLocationButNextPage().Contains(mouseDown))
                        {
                            bgButShortTemp7 = bgButShort7.textOne;
                            bgButShort7.textOne = bgButShort7.textTwo;
                        }
                        else if (GetLocationButBMusicAndSpeed().Contains(mouseDown))
                        {
                            // Arms slider A for dragging. The value itself changes only in the
                            // hold branch.
                            canEditValueA = true;
                        }
                        else if (GetLocationButASoundAndLight().Contains(mouseDown))
                        {
                            canEditValueB = true;
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A release counts only if the press began on this board.
            if (!activeClick)
            {
                return;
            }
            activeClick = false;
            if (!Modules.EffectPageIsDone(transform) || Modules.MessageBoxIsShow(transform))
            {
                return;
            }
            Vector2 mouseUp = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            // Every pressed texture is put back before any check that could return, so no button
            // stays shown as pressed.
            if (bgButCloseTemp != null)
            {
                bgButClose.textOne = bgButCloseTemp;
            }
            if (bgButLongTemp != null)
            {
                bgButLong.textOne = bgButLongTemp;
            }

            if (bgButShortTemp1 != null)
            {
                bgButShort1.textOne = bgButShortTemp1;
            }
            if (bgButShortTemp2 != null)
            {
                bgButShort2.textOne = bgButShortTemp2;
            }
            if (bgButShortTemp3 != null)
            {
                bgButShort3.textOne = bgButShortTemp3;
            }
            if (bgButShortTemp4 != null)
            {
                bgButShort4.textOne = bgButShortTemp4;
            }
            if (bgButShortTemp5 != null)
            {
                bgButShort5.textOne = bgButShortTemp5;
            }
            if (bgButShortTemp6 != null)
            {
                bgButShort6.textOne = bgButShortTemp6;
            }
            if (bgButShortTemp7 != null)
            {
                bgButShort7.textOne = bgButShortTemp7;
            }
            canEditValueA = false;
            canEditValueB = false;
            // A release counts as a click only within Modules.GetRadiusClick of the press point,
            // inside the board, and with no action pending. A drag therefore does not trigger a
            // button.
            float diff = Vector2.Distance(mouseUp, mouseDown);
            if (diff <= Modules.GetRadiusClick() && location.Contains(mouseUp) && bClick == string.Empty)
            {
                if (GetLocationButClose().Contains(mouseUp))
                {
                    bClick = "ClickClose";
                    if (audioClick != null)
                    {
                        AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                    }
                }
                else if (GetLocationButTitle().Contains(mouseUp))
                {
                    bClick = "ClickTitle";
                    if (audioClick != null)
                    {
                        AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                    }
                }
                else
                {
                    if (typeBoard == "inforShop")
                    {
                        if (GetLocationButBuy().Contains(mouseUp) && allowActive)
                        {
                            // Buy is refused while the character has a SkillClone, SkillBrainwash
                            // or SkillExodia component. In that case nothing is queued and no
                            // sound plays.
                            if (characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
                            {
                                bClick = "ClickBuy";
                                if (audioClick != null)
                                {
                                    AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                                }
                            }
                        }
                        else if (GetLocationButNext().Contains(mouseUp))
                        {
                            bClick = "ClickNext";
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                        else if (GetLocationButBack().Contains(mouseUp))
                        {
                            bClick = "ClickBack";
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                    }
                    else if (typeBoard == "inforCharacter")
                    {
                        // The same three components block both Sell and Drop on the character
                        // board.
                        if (characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
                        {
                            if (GetLocationButSell().Contains(mouseUp) && allowActive && allowSell)
                            {
                                bClick = "ClickSell";
                                if (audioClick != null)
                                {
                                    AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                                }
                            }
                            else if (GetLocationButDrop().Contains(mouseUp) && allowActive)
                            {
                                bClick = "ClickDrop";
                                if (audioClick != null)
                                {
                                    AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The button's meaning depends on the page: Language on page 0 and Allow
                        // Move on page 1. A page index outside 0 and 1 queues nothing but still
                        // plays the sound.
                        if (GetLocationButLanguageAndAllowMove().Contains(mouseUp))
                        {
                            if (indexPage == 0)
                            {
                                bClick = "ClickLanguage";
                            }
                            else if (indexPage == 1)
                            {
                                bClick = "ClickAllowMove";
                            }
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                        else if (GetLocationButTypeFogAndResetButton().Contains(mouseUp))
                        {
                            if (indexPage == 0)
                            {
                                bClick = "ClickTypeFog";
                            }
                            else if (indexPage == 1)
                            {
                                bClick = "ClickResetButton";
                            }
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                        else if (indexPage == 0 && GetLocationButReduceEffect().Contains(mouseUp))
                        {
                            bClick = "ClickReduceEffect";
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                        else if (indexPage == 0 && GetLocationButShowHealth().Contains(mouseUp))
                        {
                            bClick = "ClickShowHealth";
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                        else if (GetLocationButGamePlay().Contains(mouseUp) && usingPause)
                        {
                            bClick = "ClickGamePlay";
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                        else if (GetLocationButBackPage().Contains(mouseUp))
                        {
                            bClick = "ClickBackPage";
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                        else if (GetLocationButNextPage().Contains(mouseUp))
                        {
                            bClick = "ClickNextPage";
                            if (audioClick != null)
                            {
                                AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                            }
                        }
                    }
                    // Item slots are tested after the buttons and can replace bClick with
                    // ClickItem. FixedUpdate has no branch for ClickItem and only clears it,
                    // because the selection is done right here.
                    if (typeBoard == "inforShop" || typeBoard == "inforCharacter")
                    {
                        for (int i = 0; i < numItem; i++)
                        {
                            // The slot maps to a list index by page, so slot 3 on page 2 is item
                            // 9. Indices past the end of the list are skipped.
                            int j = i + 6 * (numPageShop - 1);
                            if (j >= listItem.Count)
                            {
                                continue;
                            }
                            if (listItem[j] != null)
                            {
                                if (GetLocationItems(i).Contains(mouseUp))
                                {
                                    bClick = "ClickItem";
                                    messageError = false;
                                    indexItemSelect = j;
                                    // Builds the info text for each language m from the item's
                                    // name, description and max uses. A cost line in gold is added
                                    // only when costMe is above zero.
                                    for (int m = 0; m < textContentInfor.Count; m++)
                                    {
                                        EquipInGame equip = listItem[j].GetComponent<EquipInGame>();
                                        string cost = string.Empty;
                                        float costNum = equip.costMe;
                                        if (costNum > 0)
                                        {
                                            cost = "\n" + AllTextLanguage.boardLabCostText[m] + " " + costNum.ToString() + " " + AllTextLanguage.boardLabGoldText[m];
                                        }
                                        textContentInfor[m] = AllTextLanguage.boardLabNameText[m] + " " + equip.nameMe[m] +
                                            "\n" + AllTextLanguage.boardLabDescribeText[m] + " " + equip.describe[m] + cost + 
                                            "\n" + AllTextLanguage.boardLabMaxUse[m] + " " + equip.maxUse;
                                    }
                                    // Marks the highlighted slot. With indexItemSelect set, this
                                    // also pauses the character board's once-a-second text
                                    // refresh.
                                    pointBGSelect = i;
                                    if (audioClick != null)
                                    {
                                        AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Held-button handling repeats the same blockers and click check as the press, using
            // the original press point.
            if (!Modules.EffectPageIsDone(transform) || Modules.MessageBoxIsShow(transform))
            {
                return;
            }
            if (!Modules.CheckCanToClick(transform, mouseDown, boardName, zIndex))
            {
                return;
            }
            // Dragging applies only to the settings board's two sliders.
            if (typeBoard != "inforShop" && typeBoard != "inforCharacter")
            {
                Vector2 mouseMove = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                if (GetLocationButBMusicAndSpeed().Contains(mouseMove) && canEditValueA)
                {
                    Rect caculateVolume = GetLocationButBMusicAndSpeed();
                    if (indexPage == 0)
                    {
                        // The value is the cursor's fraction across the slider, rounded to
                        // hundredths. On a slider at x 200 with width 139, a cursor at 269.5 gives
                        // 69.5 / 139 = 0.5. Leaving the slider's rect stops the updates.
                        Modules.volumeBMusic = Mathf.RoundToInt(((mouseMove.x - caculateVolume.x) / caculateVolume.width) * 100) / 100f;
                        if (Modules.volumeBMusic < 0)
                        {
                            Modules.volumeBMusic = 0;
                        }
                        else if (Modules.volumeBMusic > 1)
                        {
                            Modules.volumeBMusic = 1;
                        }
                        if (audioControl != null)
                        {
                            // Applied at once so the change can be heard while dragging.
                            audioControl.volume = Modules.volumeBMusic;
                        }
                    }
                    else if (indexPage == 1 && usingSpeedSetting)
                    {
                        Modules.valueSpeed = Mathf.RoundToInt(((mouseMove.x - caculateVolume.x) / caculateVolume.width) * 100) / 100f;
                        if (Modules.valueSpeed < 0)
                        {
                            Modules.valueSpeed = 0;
                        }
                        else if (Modules.valueSpeed > 1)
                        {
                            Modules.valueSpeed = 1;
                        }
                        Modules.SetSpeedGame();
                    }
                }
                else if (GetLocationButASoundAndLight().Contains(mouseMove) && canEditValueB)
                {
                    Rect caculateVolume = GetLocationButASoundAndLight();
                    if (indexPage == 0)
                    {
                        Modules.volumeASound = Mathf.RoundToInt(((mouseMove.x - caculateVolume.x) / caculateVolume.width) * 100) / 100f;
                        if (Modules.volumeASound < 0)
                        {
                            Modules.volumeASound = 0;
                        }
                        else if (Modules.volumeASound > 1)
                        {
                            Modules.volumeASound = 1;
                        }
                    }
                    else if (indexPage == 1)
                    {
                        Modules.valueLight = Mathf.RoundToInt(((mouseMove.x - caculateVolume.x) / caculateVolume.width) * 100) / 100f;
                        if (Modules.valueLight < 0)
                        {
                            Modules.valueLight = 0;
                        }
                        else if (Modules.valueLight > 1)
                        {
                            Modules.valueLight = 1;
                        }
                        if (lightSetting != null)
                        {
                            // Light intensity stays centred on lightOrigin at 0.5 and moves one
                            // unit each way across the slider's range.
                            float valueLightNow = lightOrigin + 1f - ((1f - Modules.valueLight) * 2f);
                            lightSetting.intensity = valueLightNow;
                        }
                    }
                }
            }
        }
    }

    void OnGUI()
    {
        // Runs every GUI event, so the styles below are rebuilt each time from the current scaled
        // fields.
        GUI.depth = zIndex;
        Modules.SetStyleScrollbar();
        if (backgroundFull != null)
        {
            GUI.DrawTexture(location, backgroundFull);
        }
        if (typeBoard == "inforShop" || typeBoard == "inforCharacter")
        {
            if (backgroundDetails != null)
            {
                GUI.DrawTexture(GetLocationBackgroundInfor(), backgroundDetails);
            }
        }
        else
        {
            if (backgroundContent != null)
            {
                GUI.DrawTexture(GetLocationBackgroundContent(), backgroundContent);
            }
        }
        // Close and title skins are drawn on every board type.
        GUI.DrawTexture(GetLocationButClose(), bgButClose.textOne);
        GUI.DrawTexture(GetLocationButTitle(), bgButLong.textOne);

        // Built from the skin's label style with only the fields below replaced, so other label
        // settings come from GUI.skin.
        GUIStyle styleTextTitle = new GUIStyle(GUI.skin.label);
        if (fontTextTitle != null)
        {
            styleTextTitle.font = fontTextTitle;
        }
        styleTextTitle.fontStyle = this.styleTextTitle;
        styleTextTitle.fontSize = sizeTextTitle;
        styleTextTitle.alignment = anchorTextTitle;
        styleTextTitle.normal.textColor = colorTextTitle;
        styleTextTitle.margin = marginTextTitle;
        styleTextTitle.padding = paddingTextTitle;

        GUIStyle styleTextInfor = new GUIStyle(GUI.skin.label);
        if (fontTextInfor != null)
        {
            styleTextInfor.font = fontTextInfor;
        }
        styleTextInfor.fontStyle = this.styleTextInfor;
        styleTextInfor.fontSize = sizeTextInfor;
        styleTextInfor.alignment = anchorTextInfor;
        styleTextInfor.normal.textColor = colorTextInfor;
        // The error colour replaces the normal colour for the whole info text while messageError
        // is set.
        if (messageError)
        {
            styleTextInfor.normal.textColor = colorTextInforError;
        }
        styleTextInfor.margin = marginTextInfor;
        styleTextInfor.padding = paddingTextInfor;

        GUIStyle styleTextLabel = new GUIStyle(GUI.skin.label);
        if (fontTextLabel != null)
        {
            styleTextLabel.font = fontTextLabel;
        }
        styleTextLabel.fontStyle = this.styleTextLabel;
        styleTextLabel.fontSize = sizeTextLabel;
        styleTextLabel.alignment = anchorTextLabel;
        styleTextLabel.normal.textColor = colorTextLabel;
        styleTextLabel.margin = marginTextLabel;
        styleTextLabel.padding = paddingTextLabel;

        GUIStyle styleTextButton = new GUIStyle(GUI.skin.label);
        if (fontTextButton != null)
        {
            styleTextButton.font = fontTextButton;
        }
        styleTextButton.fontStyle = this.styleTextButton;
        styleTextButton.fontSize = sizeTextButton;
        styleTextButton.alignment = anchorTextButton;
        styleTextButton.normal.textColor = colorTextButton;
        styleTextButton.margin = marginTextButton;
        styleTextButton.padding = paddingTextButton;
        if (typeBoard == "inforShop")
        {
            // Buy appears only when a priced item is selected, the shop is in range, and the
            // character has none of the three blocking skill components. This matches what
            // FixedUpdate needs to buy.
            if (indexItemSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0 && allowActive && characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
            {
                GUI.DrawTexture(GetLocationButBuy(), bgButShort1.textOne);
            }
            // Paging buttons appear only when there are more than six items, that is, more than
            // one page.
            if (listItem.Count > 6)
            {
                GUI.DrawTexture(GetLocationButNext(), bgButShort2.textOne);
                GUI.DrawTexture(GetLocationButBack(), bgButShort3.textOne);
            }
            if (outlineTextTitle > 0f)
            {
                // The title adds the page number, so page 2 reads as the shop title followed by
                // "-2".
                ShadowAndOutline.DrawOutline(GetLocationTextTitle(),
                AllTextLanguage.boardTitleInforShopText[Modules.language] + "-" + numPageShop, styleTextTitle,
                colorOutlineTextTitle, colorTextTitle, outlineTextTitle, false);
            }
            else
            {
                GUI.Label(GetLocationTextTitle(),
                AllTextLanguage.boardTitleInforShopText[Modules.language] + "-" + numPageShop, styleTextTitle);
            }

            if (outlineTextButton > 0f)
            {
                if (indexItemSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0 && allowActive && characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
                {
                    ShadowAndOutline.DrawOutline(GetLocationButBuy(),
                    AllTextLanguage.boardButBuyText[Modules.language], styleTextButton,
                    colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                }
                if (listItem.Count > 6)
                {
                    ShadowAndOutline.DrawOutline(GetLocationButNext(),
                        AllTextLanguage.boardButNextText[Modules.language], styleTextButton,
                        colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                    ShadowAndOutline.DrawOutline(GetLocationButBack(),
                        AllTextLanguage.boardButBackText[Modules.language], styleTextButton,
                        colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                }
            }
            else
            {
                if (indexItemSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0 && allowActive && characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
                {
                    GUI.Label(GetLocationButBuy(),
                        AllTextLanguage.boardButBuyText[Modules.language], styleTextButton);
                }
                if (listItem.Count > 6)
                {
                    GUI.Label(GetLocationButNext(),
                        AllTextLanguage.boardButNextText[Modules.language], styleTextButton);
                    GUI.Label(GetLocationButBack(),
                        AllTextLanguage.boardButBackText[Modules.language], styleTextButton);
                }
            }
        }
        else if (typeBoard == "inforCharacter")
        {
            // Drop and Sell are drawn under the same selection, price, range and component
            // conditions as Buy. Sell also needs a shop in range.
            if (indexItemSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0 && allowActive && characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
            {
                GUI.DrawTexture(GetLocationButDrop(), bgButShort1.textOne);
                if (allowSell)
                {
                    GUI.DrawTexture(GetLocationButSell(), bgButShort2.textOne);
                }
            }

            if (outlineTextTitle > 0f)
            {
                ShadowAndOutline.DrawOutline(GetLocationTextTitle(),
                AllTextLanguage.boardTitleInforCharacterText[Modules.language], styleTextTitle,
                colorOutlineTextTitle, colorTextTitle, outlineTextTitle, false);
            }
            else
            {
                GUI.Label(GetLocationTextTitle(),
                AllTextLanguage.boardTitleInforCharacterText[Modules.language], styleTextTitle);
            }

            if (outlineTextButton > 0f)
            {
                if (indexItemSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0 && allowActive && characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
                {
                    ShadowAndOutline.DrawOutline(GetLocationButDrop(),
                        AllTextLanguage.boardButDropText[Modules.language], styleTextButton,
                        colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                    if (allowSell)
                    {
                        ShadowAndOutline.DrawOutline(GetLocationButSell(),
                            AllTextLanguage.boardButSellText[Modules.language], styleTextButton,
                            colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                    }
                }
            }
            else
            {
                if (indexItemSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0 && allowActive && characterInput != null && characterInput.GetComponent<SkillClone>() == null && characterInput.GetComponent<SkillBrainwash>() == null && characterInput.GetComponent<SkillExodia>() == null)
                {
                    GUI.Label(GetLocationButDrop(),
                        AllTextLanguage.boardButDropText[Modules.language], styleTextButton);
                    if (allowSell)
                    {
                        GUI.Label(GetLocationButSell(),
                            AllTextLanguage.boardButSellText[Modules.language], styleTextButton);
                    }
                }
            }
        }
        else
        {
            // Both slider tracks and the first two buttons appear on both settings pages.
            GUI.DrawTexture(GetLocationButBMusicAndSpeed(), bgVolume);
            GUI.DrawTexture(GetLocationButASoundAndLight(), bgVolume);
            GUI.DrawTexture(GetLocationButLanguageAndAllowMove(), bgButShort1.textOne);
            GUI.DrawTexture(GetLocationButTypeFogAndResetButton(), bgButShort2.textOne);
            if (indexPage == 0)
            {
                GUI.DrawTexture(GetLocationButReduceEffect(), bgButShort3.textOne);
                GUI.DrawTexture(GetLocationButShowHealth(), bgButShort4.textOne);

                // Each fill bar is red and grows with its value, and its alpha equals the value.
                // At 0 it has no width and is fully transparent.
                Color colorVolumeB = new Color(1f, 0f, 0f, Modules.volumeBMusic);
                Modules.DrawScreenRect(GetLocationIndexVolumeB(), colorVolumeB);
                Color colorVolumeA = new Color(1f, 0f, 0f, Modules.volumeASound);
                Modules.DrawScreenRect(GetLocationIndexVolumeA(), colorVolumeA);
            }
            else if (indexPage == 1)
            {
                // The speed bar is white when speed cannot be edited and red when it can.
                Color colorValueSpeed = new Color(1f, 1f, 1f, Modules.valueSpeed);
                if (usingSpeedSetting)
                {
                    colorValueSpeed = new Color(1f, 0f, 0f, Modules.valueSpeed);
                }
                Modules.DrawScreenRect(GetLocationIndexSpeed(), colorValueSpeed);
                Color colorValueLight = new Color(1f, 0f, 0f, Modules.valueLight);
                Modules.DrawScreenRect(GetLocationIndexLight(), colorValueLight);
            }
            
            if (usingPause)
            {
                GUI.DrawTexture(GetLocationButGamePlay(), bgButShort5.textOne);
            }
            GUI.DrawTexture(GetLocationButBackPage(), bgButShort6.textOne);
            GUI.DrawTexture(GetLocationButNextPage(), bgButShort7.textOne);
            if (outlineTextTitle > 0f)
            {
                // The title shows the page as 1 or 2, indexPage plus one.
                ShadowAndOutline.DrawOutline(GetLocationTextTitle(),
                AllTextLanguage.boardTitleInforSettingText[Modules.language] + "-" + (indexPage + 1), styleTextTitle,
                colorOutlineTextTitle, colorTextTitle, outlineTextTitle, false);
            }
            else
            {
                GUI.Label(GetLocationTextTitle(),
                AllTextLanguage.boardTitleInforSettingText[Modules.language] + "-" + (indexPage + 1), styleTextTitle);
            }

            string label01 = string.Empty;
            string label02 = string.Empty;
            string label03 = string.Empty;
            string label04 = string.Empty;
            // The four left-hand labels change by page: music, sound, language and fog on page 0;
            // speed, light, allow move and reset on page 1.
            if (indexPage == 0)
            {
                label01 = AllTextLanguage.boardBMusicText[Modules.language];
                label02 = AllTextLanguage.boardASoundText[Modules.language];
                label03 = AllTextLanguage.boardLanguageText[Modules.language];
                label04 = AllTextLanguage.boardTypeFogText[Modules.language];
            }
            else if (indexPage == 1)
            {
                label01 = AllTextLanguage.boardValueSpeedText[Modules.language];
                label02 = AllTextLanguage.boardValueLightText[Modules.language];
                label03 = AllTextLanguage.boardAlowMoveText[Modules.language];
                label04 = AllTextLanguage.boardResetButtonText[Modules.language];
            }
            if (outlineTextLabel > 0f)
            {
                ShadowAndOutline.DrawOutline(GetLocationTextBMusicAndSpeed(),
                label01, styleTextLabel,
                colorOutlineTextLabel, colorTextLabel, outlineTextLabel, false);
                ShadowAndOutline.DrawOutline(GetLocationTextASoundAndLight(),
                label02, styleTextLabel,
                colorOutlineTextLabel, colorTextLabel, outlineTextLabel, false);
                ShadowAndOutline.DrawOutline(GetLocationTextLanguageAndAllowMove(),
                label03, styleTextLabel,
                colorOutlineTextLabel, colorTextLabel, outlineTextLabel, false);
                ShadowAndOutline.DrawOutline(GetLocationTextTypeFogAndResetButton(),
                label04, styleTextLabel,
                colorOutlineTextLabel, colorTextLabel, outlineTextLabel, false);
                if (indexPage == 0)
                {
                    ShadowAndOutline.DrawOutline(GetLocationTextReduceEffect(),
                    AllTextLanguage.boardReduceEffectText[Modules.language], styleTextLabel,
                    colorOutlineTextLabel, colorTextLabel, outlineTextLabel, false);
                    ShadowAndOutline.DrawOutline(GetLocationTextShowHealth(),
                    AllTextLanguage.boardShowHealthText[Modules.language], styleTextLabel,
                    colorOutlineTextLabel, colorTextLabel, outlineTextLabel, false);
                }
            }
            else
            {
                GUI.Label(GetLocationTextBMusicAndSpeed(),
                label01, styleTextLabel);
                GUI.Label(GetLocationTextASoundAndLight(),
                label02, styleTextLabel);
                GUI.Label(GetLocationTextLanguageAndAllowMove(),
                label03, styleTextLabel);
                GUI.Label(GetLocationTextTypeFogAndResetButton(),
                label04, styleTextLabel);
                if (indexPage == 0)
                {
                    GUI.Label(GetLocationTextReduceEffect(),
                    AllTextLanguage.boardReduceEffectText[Modules.language], styleTextLabel);
                    GUI.Label(GetLocationTextShowHealth(),
                    AllTextLanguage.boardShowHealthText[Modules.language], styleTextLabel);
                }
            }
            string butLabel01 = string.Empty;
            string butLabel02 = string.Empty;
            // Button captions default to Off and switch to On from the matching Modules flag. Page
            // 1's second button always reads Default, because it resets positions rather than
            // toggling.
            string butLabel03 = AllTextLanguage.boardOffText[Modules.language];
            string butLabel04 = AllTextLanguage.boardOffText[Modules.language];
            if (indexPage == 0)
            {
                butLabel01 = AllTextLanguage.boardLanguageButText[Modules.language];
                butLabel02 = AllTextLanguage.boardOffText[Modules.language];
                if (Modules.typeFogSmooth) { butLabel02 = AllTextLanguage.boardOnText[Modules.language]; }
                if (Modules.reduceEffect) { butLabel03 = AllTextLanguage.boardOnText[Modules.language]; }
                if (Modules.showHealthMana) { butLabel04 = AllTextLanguage.boardOnText[Modules.language]; }
            }
            else if (indexPage == 1)
            {
                butLabel01 = AllTextLanguage.boardOffText[Modules.language];
                if (Modules.allowMoveBut) { butLabel01 = AllTextLanguage.boardOnText[Modules.language]; }
                butLabel02 = AllTextLanguage.boardDefaultText[Modules.language];
            }
				
			// Reads Pause while the game is running and Resume while it is paused.
			string butLabel05 = AllTextLanguage.boardResumeText[Modules.language];
			if (Modules.gamePlay) 
			{ 
				butLabel05 = AllTextLanguage.boardPauseText[Modules.language];
			}
				
            string butLabel06 = AllTextLanguage.boardButBackText[Modules.language];
            string butLabel07 = AllTextLanguage.boardButNextText[Modules.language];
				
            if (outlineTextButton > 0f)
            {
                ShadowAndOutline.DrawOutline(GetLocationButLanguageAndAllowMove(),
                butLabel01, styleTextButton,
                colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                ShadowAndOutline.DrawOutline(GetLocationButTypeFogAndResetButton(),
                butLabel02, styleTextButton,
                colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                if (indexPage == 0)
                {
                    ShadowAndOutline.DrawOutline(GetLocationButReduceEffect(),
                    butLabel03, styleTextButton,
                    colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                    ShadowAndOutline.DrawOutline(GetLocationButShowHealth(),
                    butLabel04, styleTextButton,
                    colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                }
                if (usingPause)
                {
                    ShadowAndOutline.DrawOutline(GetLocationButGamePlay(),
                    butLabel05, styleTextButton,
                    colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                }
                ShadowAndOutline.DrawOutline(GetLocationButBackPage(),
                butLabel06, styleTextButton,
                colorOutlineTextButton, colorTextButton, outlineTextButton, false);
                ShadowAndOutline.DrawOutline(GetLocationButNextPage(),
                butLabel07, styleTextButton,
                colorOutlineTextButton, colorTextButton, outlineTextButton, false);
            }
            else
            {
                GUI.Label(GetLocationButLanguageAndAllowMove(),
                butLabel01, styleTextButton);
                GUI.Label(GetLocationButTypeFogAndResetButton(),
                butLabel02, styleTextButton);
                if (indexPage == 0)
                {
                    GUI.Label(GetLocationButReduceEffect(),
                    butLabel03, styleTextButton);
                    GUI.Label(GetLocationButShowHealth(),
                    butLabel04, styleTextButton);
                }
                if (usingPause)
                {
                    GUI.Label(GetLocationButGamePlay(),
                    butLabel05, styleTextButton);
                }
                GUI.Label(GetLocationButBackPage(),
                butLabel06, styleTextButton);
                GUI.Label(GetLocationButNextPage(),
                butLabel07, styleTextButton);
            }
        }
        if (typeBoard == "inforShop" || typeBoard == "inforCharacter")
        {
            // An empty list shows the "nothing" background. Any items show the strip background,
            // whichever page is open.
            if (listItem.Count <= 0)
            {
                if (bgNothing != null)
                {
                    GUI.DrawTexture(new Rect(location.x + locationBGNothing.x,
                        location.y + locationBGNothing.y,
                        locationBGNothing.width, locationBGNothing.height), bgNothing);
                }
            }
            else
            {
                if (bgItems != null)
                {
                    GUI.DrawTexture(new Rect(location.x + locationBGItems.x,
                        location.y + locationBGItems.y,
                        locationBGItems.width, locationBGItems.height), bgItems);
                }
            }
            // Draws only the numItem filled slots of the current page, using the same
            // slot-to-index mapping as the click test.
            for (int i = 0; i < numItem; i++)
            {
                int j = i + 6 * (numPageShop - 1);
                if (j >= listItem.Count)
                {
                    continue;
                }
                if (listItem[j] != null)
                {
                    GUI.DrawTexture(GetLocationItems(i), listItem[j].GetComponent<EquipInGame>().icon);
                }
            }
            // The info text goes in a scroll view inside the content area. Only the entry for the
            // current language is shown, so textContentInfor must hold an entry for every language
            // index.
            GUILayout.BeginArea(GetLocationContentInfor());
            scrollPos = GUILayout.BeginScrollView(scrollPos);
            if (outlineTextInfor > 0f)
            {
                // With an outline, a layout rect is reserved for the text first so the outline
                // drawer has a rect to paint into inside the scroll view.
                Rect labelSize = GUILayoutUtility.GetRect(new GUIContent(textContentInfor[Modules.language]), styleTextInfor);
                ShadowAndOutline.DrawOutline(labelSize,
                textContentInfor[Modules.language], styleTextInfor,
                colorOutlineTextInfor, colorTextInfor, outlineTextInfor, false);
            }
            else
            {
                GUILayout.Label(textContentInfor[Modules.language], styleTextInfor);
            }
            GUILayout.EndScrollView();
            GUILayout.EndArea();
            // The highlight is drawn last so it sits above the item icons.
            if (bgSelected != null)
            {
                if (pointBGSelect != -1)
                {
                    GUI.DrawTexture(GetLocationBGItems(pointBGSelect), bgSelected);
                }
            }
        }
    }

    /// <summary>
    /// Each locator returns location plus a design offset scaled by tyLeSizeStan and tyLe, with a
    /// size precomputed in UpdateBoard. Hit-testing and drawing share these, so the two always
    /// agree.
    /// </summary>
    private Rect GetLocationButClose()
    {
        return new Rect(
            location.x + (282f * tyLeSizeStan.x * tyLe.x),
            location.y + (0f * tyLeSizeStan.y * tyLe.y),
            sizeButClose.x, sizeButClose.y);
    }

    private Rect GetLocationTextTitle()
    {
        return new Rect(
            location.x + (22f * tyLeSizeStan.x * tyLe.x),
            location.y + (20f * tyLeSizeStan.y * tyLe.y),
            sizeTexTitle.x, sizeTexTitle.y);
    }

    private Rect GetLocationButTitle()
    {
        return new Rect(
            location.x + (22f * tyLeSizeStan.x * tyLe.x),
            location.y + (8f * tyLeSizeStan.y * tyLe.y),
            sizeButTitle.x, sizeButTitle.y);
    }

    /// <summary>
    /// Buy and Drop use the same spot, and Next Page is there too, because each belongs to a
    /// different board type.
    /// </summary>
    private Rect GetLocationButBuy()
    {
        return new Rect(
            location.x + (257f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButSell()
    {
        return new Rect(
            location.x + (139f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButDrop()
    {
        return new Rect(
            location.x + (257f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButNext()
    {
        return new Rect(
            location.x + (138f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButBack()
    {
        return new Rect(
            location.x + (20f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButBMusicAndSpeed()
    {
        return new Rect(
            location.x + (208f * tyLeSizeStan.x * tyLe.x),
            location.y + (77f * tyLeSizeStan.y * tyLe.y),
            sizeButMusic.x, sizeButMusic.y);
    }

    private Rect GetLocationButASoundAndLight()
    {
        return new Rect(
            location.x + (208f * tyLeSizeStan.x * tyLe.x),
            location.y + (120f * tyLeSizeStan.y * tyLe.y),
            sizeButMusic.x, sizeButMusic.y);
    }

    private Rect GetLocationButLanguageAndAllowMove()
    {
        return new Rect(
            location.x + (245f * tyLeSizeStan.x * tyLe.x),
            location.y + (163f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButTypeFogAndResetButton()
    {
        return new Rect(
            location.x + (245f * tyLeSizeStan.x * tyLe.x),
            location.y + (206f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButReduceEffect()
    {
        return new Rect(
            location.x + (245f * tyLeSizeStan.x * tyLe.x),
            location.y + (249f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButShowHealth()
    {
        return new Rect(
            location.x + (245f * tyLeSizeStan.x * tyLe.x),
            location.y + (292f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButGamePlay()
    {
        return new Rect(
            location.x + (20f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButBackPage()
    {
        return new Rect(
            location.x + (139f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    private Rect GetLocationButNextPage()
    {
        return new Rect(
            location.x + (257f * tyLeSizeStan.x * tyLe.x),
            location.y + (351f * tyLeSizeStan.y * tyLe.y),
            sizeButButton.x, sizeButButton.y);
    }

    /// <summary>
    /// The fill width is the full bar width times the value. At volume 0.5, a 129-pixel design bar
    /// fills 64.5 design pixels.
    /// </summary>
    private Rect GetLocationIndexVolumeB()
    {
        return new Rect(
            location.x + (213f * tyLeSizeStan.x * tyLe.x),
            location.y + (82f * tyLeSizeStan.y * tyLe.y),
            sizeIndexValue.x * Modules.volumeBMusic, sizeIndexValue.y);
    }

    private Rect GetLocationIndexVolumeA()
    {
        return new Rect(
            location.x + (213f * tyLeSizeStan.x * tyLe.x),
            location.y + (125f * tyLeSizeStan.y * tyLe.y),
            sizeIndexValue.x * Modules.volumeASound, sizeIndexValue.y);
    }

    /// <summary>
    /// Speed and light bars reuse the music and sound bar positions because they occupy the same
    /// slots on page 1.
    /// </summary>
    private Rect GetLocationIndexSpeed()
    {
        return new Rect(
            location.x + (213f * tyLeSizeStan.x * tyLe.x),
            location.y + (82f * tyLeSizeStan.y * tyLe.y),
            sizeIndexValue.x * Modules.valueSpeed, sizeIndexValue.y);
    }

    private Rect GetLocationIndexLight()
    {
        return new Rect(
            location.x + (213f * tyLeSizeStan.x * tyLe.x),
            location.y + (125f * tyLeSizeStan.y * tyLe.y),
            sizeIndexValue.x * Modules.valueLight, sizeIndexValue.y);
    }

    private Rect GetLocationTextBMusicAndSpeed()
    {
        return new Rect(
            location.x + (30f * tyLeSizeStan.x * tyLe.x),
            location.y + (77f * tyLeSizeStan.y * tyLe.y),
            sizeTexMusic.x, sizeTexMusic.y);
    }

    private Rect GetLocationTextASoundAndLight()
    {
        return new Rect(
            location.x + (30f * tyLeSizeStan.x * tyLe.x),
            location.y + (120f * tyLeSizeStan.y * tyLe.y),
            sizeTexMusic.x, sizeTexMusic.y);
    }

    private Rect GetLocationTextLanguageAndAllowMove()
    {
        return new Rect(
            location.x + (30f * tyLeSizeStan.x * tyLe.x),
            location.y + (163f * tyLeSizeStan.y * tyLe.y),
            sizeTexButton.x, sizeTexButton.y);
    }

    private Rect GetLocationTextTypeFogAndResetButton()
    {
        return new Rect(
            location.x + (30f * tyLeSizeStan.x * tyLe.x),
            location.y + (206f * tyLeSizeStan.y * tyLe.y),
            sizeTexButton.x, sizeTexButton.y);
    }

    private Rect GetLocationTextReduceEffect()
    {
        return new Rect(
            location.x + (30f * tyLeSizeStan.x * tyLe.x),
            location.y + (249f * tyLeSizeStan.y * tyLe.y),
            sizeTexButton.x, sizeTexButton.y);
    }
    private Rect GetLocationTextShowHealth()
    {
        return new Rect(
            location.x + (30f * tyLeSizeStan.x * tyLe.x),
            location.y + (292f * tyLeSizeStan.y * tyLe.y),
            sizeTexButton.x, sizeTexButton.y);
    }
    private Rect GetLocationBackgroundInfor()
    {
        return new Rect(
            location.x + (20f * tyLeSizeStan.x * tyLe.x),
            location.y + (69f * tyLeSizeStan.y * tyLe.y),
            sizeBackgroundInfor.x, sizeBackgroundInfor.y);
    }

    private Rect GetLocationBackgroundContent()
    {
        return new Rect(
            location.x + (20f * tyLeSizeStan.x * tyLe.x),
            location.y + (69f * tyLeSizeStan.y * tyLe.y),
            sizeBackgroundContent.x, sizeBackgroundContent.y);
    }

    private Rect GetLocationContentInfor()
    {
        return new Rect(
            location.x + (28f * tyLeSizeStan.x * tyLe.x),
            location.y + (77f * tyLeSizeStan.y * tyLe.y),
            sizeContentInfor.x, sizeContentInfor.y);
    }

    /// <summary>
    /// Slots are 55 design pixels apart, starting 28 from the left: slot 0 at 28, slot 1 at 83,
    /// slot 5 at 303.
    /// </summary>
    private Rect GetLocationItems(int point)
    {
        return new Rect(
            location.x + ((19 + 9 * (point + 1) + 46 * point) * tyLeSizeStan.x * tyLe.x),
            location.y + (279f * tyLeSizeStan.y * tyLe.y),
            sizeItem.x, sizeItem.y);
    }

    /// <summary>
    /// The highlight uses the same 55 stride but starts at 24 and sits 4 pixels higher. Its
    /// 50-pixel size therefore surrounds the 42-pixel icon by 4 pixels on each side.
    /// </summary>
    private Rect GetLocationBGItems(int point)
    {
        return new Rect(
            location.x + ((19 + 5 * (point + 1) + 50 * point) * tyLeSizeStan.x * tyLe.x),
            location.y + (275f * tyLeSizeStan.y * tyLe.y),
            sizeBGSelectItem.x, sizeBGSelectItem.y);
    }

    /// <summary>
    /// Recomputes paging after the list or page changes. Fourteen items give 3 pages, with 6 on
    /// pages 1 and 2 and 14 % 6 = 2 on page 3. A full last page, such as 12 items on page 2, gives
    /// 0 from the modulo and is corrected to 6. An empty list gives one page with 0 items.
    /// </summary>
    public void UpdateItemInShop()
    {
        int pageCount = Mathf.CeilToInt(listItem.Count / 6f);
        maxPageShop = pageCount;
        if (maxPageShop == 0)
        {
            maxPageShop = 1;
        }
        if (numPageShop > maxPageShop)
        {
            numPageShop = maxPageShop;
        }
        if (numPageShop < pageCount)
        {
            numItem = 6;
        }
        else
        {
            numItem = listItem.Count % 6;
        }
        if (numItem == 0 && listItem.Count != 0)
        {
            numItem = 6;
        }
        // The selection is cleared because the same index may now point to a different slot or
        // past the end of the list.
        RemoveItemSelect();
    }

    /// <summary>
    /// Restores the default text from the copies, which on the character board hold the latest hero
    /// info, and clears the error colour and both selection markers.
    /// </summary>
    public void RemoveItemSelect()
    {
        messageError = false;
        for (int i = 0; i < textContentInforCopy.Count; i++)
        {
            textContentInfor[i] = textContentInforCopy[i];
        }
        indexItemSelect = -1;
        pointBGSelect = -1;
    }

    /// <summary>
    /// Overwrites the first content.Count entries. content must not be longer than
    /// textContentInfor, and any entries past its length keep their old text.
    /// </summary>
    public void SetContentInfor(List<string> content, bool errorMes)
    {
        messageError = errorMes;
        for (int i = 0; i < content.Count; i++)
        {
            textContentInfor[i] = content[i];
        }
    }

    /// <summary>
    /// Runs the action that Update queued and always clears it at the end, so each click acts once.
    /// It runs on the next physics step after the release.
    /// </summary>
    void FixedUpdate()
    {
        if (bClick == "ClickClose")
        {
            // Destroy in Unity takes effect at the end of the frame, so bClick is still cleared
            // below.
            CloseBoard();
        }
        else if (bClick == "ClickTitle")
        {
            RemoveItemSelect();
        }
        else if (bClick == "ClickBuy")
        {
            // Buying needs both selection markers and a priced item. The character holds at most
            // six items, and with six the info text turns into the "not enough slots" message in
            // red.
            if (indexItemSelect != -1 && pointBGSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0f)
            {
                ChaController characterControl = characterInput.GetComponent<ChaController>();
                if (characterControl.itemsGame.Count < 6)
                {
                    characterControl.AddItemsGame(listItem[indexItemSelect], null, listItem[indexItemSelect].GetComponent<EquipInGame>().costMe, Modules.indexMyPlayer, false);
                }
                else
                {
                    messageError = true;
                    for (int i = 0; i < AllTextLanguage.boardNotEnoughSlot.Count; i++)
                    {
                        textContentInfor[i] = AllTextLanguage.boardNotEnoughSlot[i];
                    }
                }
            }
        }
        else if (bClick == "ClickSell")
        {
            // The sale goes through for the first shop in range only. The index refers to the
            // character's own list, which is the same list this board shows.
            if (indexItemSelect != -1 && pointBGSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0f)
            {
                for (int i = 0; i < listShopGame.Count; i++)
                {
                    if (Modules.CheckRangeCanShop(characterInput, listShopGame[i]))
                    {
                        ChaController characterControl = characterInput.GetComponent<ChaController>();
                        characterControl.RemoveItemsGame(indexItemSelect, false, characterControl.itemsGame[indexItemSelect].GetComponent<EquipInGame>().costMe, Modules.indexMyPlayer, false);
                        RemoveItemSelect();
                        break;
                    }
                }
            }
        }
        else if (bClick == "ClickDrop")
        {
            // Dropping also requires Modules.itemDropContain and passes a value of 0 where a sale
            // passes the item's cost.
            if (indexItemSelect != -1 && pointBGSelect != -1 && listItem[indexItemSelect].GetComponent<EquipInGame>().costMe > 0f && Modules.itemDropContain != null)
            {
                ChaController characterControl = characterInput.GetComponent<ChaController>();
                characterControl.RemoveItemsGame(indexItemSelect, true, 0, Modules.indexMyPlayer, false);
                RemoveItemSelect();
            }
        }
        else if (bClick == "ClickNext")
        {
            // Paging wraps around: Next from the last page goes to 1 and Back from 1 goes to the
            // last page. The page is stored in Modules.pageShopOld so the next shop board opens on
            // it.
            numPageShop++;
            if (numPageShop > maxPageShop)
            {
                numPageShop = 1;
            }
            Modules.pageShopOld = numPageShop;
            UpdateItemInShop();
        }
        else if (bClick == "ClickBack")
        {
            numPageShop--;
            if (numPageShop < 1)
            {
                numPageShop = maxPageShop;
            }
            Modules.pageShopOld = numPageShop;
            UpdateItemInShop();
        }
        else if (bClick == "ClickLanguage")
        {
            // Only language indices 0 and 1 are toggled. Any other value becomes 0.
            if (Modules.language == 0)
            {
                Modules.language = 1;
            }
            else
            {
                Modules.language = 0;
            }
            Modules.SaveSettingLanguage();
        }
        else if (bClick == "ClickTypeFog")
        {
            // After saving, the fog texture's filter mode is switched at once on the map of the
            // main camera's PageMapDota: Trilinear when smooth, Point otherwise.
            Modules.typeFogSmooth = !Modules.typeFogSmooth;
            Modules.SaveSettingTypeFog();
            PageMapDota page = Camera.main.GetComponent<PageMapDota>();
            if (page != null)
            {
                FogOfWarController fog = page.mapObject.GetComponent<FogOfWarController>();
                if (fog != null)
                {
                    if (Modules.typeFogSmooth)
                    {
                        fog.UpdateFilterMode(FilterMode.Trilinear);
                    }
                    else
                    {
                        fog.UpdateFilterMode(FilterMode.Point);
                    }
                }
            }
        }
        else if (bClick == "ClickReduceEffect")
        {
            Modules.reduceEffect = !Modules.reduceEffect;
            Modules.SaveSettingReduceEffect();
        }
        else if (bClick == "ClickShowHealth")
        {
            Modules.showHealthMana = !Modules.showHealthMana;
            Modules.SaveSettingShowHealth();
        }
        else if (bClick == "ClickAllowMove")
        {
            Modules.allowMoveBut = !Modules.allowMoveBut;
            Modules.SaveSettingAllowMove();
        }
        else if (bClick == "ClickResetButton")
        {
            // Deleting these keys drops every saved board, button and logo position. This board and
            // the components below then move back to their designed places in the current scene.
            SaveLoadData.DeleteVar("MenuBoardSetting");
            SaveLoadData.DeleteVar("InGameBoardInforCharacter");
            SaveLoadData.DeleteVar("InGameBoardInforShop");
            SaveLoadData.DeleteVar("InGameBoardSetting");
            SaveLoadData.DeleteVar("InGameDotaMap");
            SaveLoadData.DeleteVar("InGameButTracker");
            SaveLoadData.DeleteVar("InGameButInfor");
            SaveLoadData.DeleteVar("InGameButTrophy");
            SaveLoadData.DeleteVar("InGameButAuto");
            SaveLoadData.DeleteVar("InGameButChat");
            SaveLoadData.DeleteVar("InGameButSetting");
            SaveLoadData.DeleteVar("InGameButQuit");
            SaveLoadData.DeleteVar("InGameButHorse");
            // Skill buttons are saved per index, so a maxButtonSkill of 4 deletes
            // "InGameButSkill1" to "InGameButSkill4".
            for (int i = 0; i < Modules.maxButtonSkill; i++)
            {
                SaveLoadData.DeleteVar("InGameButSkill" + (i + 1));
            }
            SaveLoadData.DeleteVar("MenuLogoGame");
            SaveLoadData.DeleteVar("MenuButGetDiamond");
            SaveLoadData.DeleteVar("MenuButRanking");
            SaveLoadData.DeleteVar("MenuButShare");
            SaveLoadData.DeleteVar("MenuButRating");
            SaveLoadData.DeleteVar("MenuButOther");
            SaveLoadData.DeleteVar("MenuButOnOffline");
            ResetLocation();
            // Besides this board, only Buttons and MapController components on the main camera are
            // reset live. Other saved rects take effect the next time they load.
            Component[] components = Camera.main.transform.GetComponents(typeof(Component));
            foreach (Component component in components)
            {
                if (component is Buttons)
                {
                    (component as Buttons).ResetLocation();
                }
                else if (component is MapController)
                {
                    (component as MapController).ResetLocation();
                }
            }
        }
        else if (bClick == "ClickGamePlay")
        {
            // After pausing locally, the pause goes to the other peers over Photon in online mode,
            // or over a NetworkView otherwise. Nothing is sent when there is no network manager.
            Modules.PauseGame();
            if (Modules.onlineMode)
            {
                if (Modules.networkManager != null)
                {
                    Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendPauseGameP", PhotonTargets.Others);
                }
            }
            else
            {
                if (Modules.networkManager != null)
                {
                    Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendPauseGame", RPCMode.Others);
                }
            }
        }
        else if (bClick == "ClickBackPage")
        {
            // With totalPage 2, ClickBackPage moves from 0 to 1 and wraps from 1 to 0, while
            // ClickNextPage moves from 1 to 0 and wraps from 0 to 1.
            if (indexPage < totalPage - 1)
            {
                indexPage++;
            }
            else
            {
                indexPage = 0;
            }
        }
        else if (bClick == "ClickNextPage")
        {
            if (indexPage > 0)
            {
                indexPage--;
            }
            else
            {
                indexPage = totalPage - 1;
            }
        }
        bClick = string.Empty;
    }

    /// <summary>
    /// Saves the board rect and the sound, speed and light settings, and notifies the configured
    /// receiver before the component goes away.
    /// </summary>
    public void CloseBoard()
    {
        SaveLocation();
        Modules.SaveSettingSound();
        Modules.SaveSettingSpeedLight();
        if (objectInputMessage != null && functionMessage != string.Empty)
        {
            objectInputMessage.SendMessage(functionMessage);
        }
        DestroyThisBoard();
    }

    private void DestroyThisBoard()
    {
        // Several boards can share one GameObject, so only the first one whose boardName matches
        // is destroyed.
        BoardInforSetting[] boards = transform.GetComponents<BoardInforSetting>();
        foreach (BoardInforSetting board in boards)
        {
            if (board.boardName == boardName)
            {
                Destroy(board);
                break;
            }
        }
    }

    /// <summary>
    /// Full board rect, given out as the area other boards must not overlap.
    /// </summary>
    public Rect GetLocationDeath()
    {
        return location;
    }

    /// <summary>
    /// The top 17 percent of the board. A 405-pixel-tall board gives a 68.85-pixel strip.
    /// </summary>
    public Rect GetLocationAttack()
    {
        return new Rect(location.x,
        location.y, location.width, location.height * 17f / 100f);
    }

    /// <summary>
    /// Divides out the scene ratio to give the rect in unscaled scene units. With tyLe.x 1.5, an x
    /// of 300 becomes 200.
    /// </summary>
    public Rect GetLocationStandard()
    {
        return new Rect(location.x / tyLe.x,
        location.y / tyLe.y,
        location.width / tyLe.x, location.height / tyLe.y);
    }

    void OnDestroy()
    {
        // Stops the once-a-second range and info checks started in Start, so they do not run after
        // the board is removed.
        CancelInvoke();
    }
}
