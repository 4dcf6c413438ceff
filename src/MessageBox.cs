/*
 * Draws an immediate-mode GUI dialog in one of two layouts: a titled box with one scrollable
 * content area, an optional text field and a row of buttons, or a floating column of buttons. It
 * can also show a small framed text note that is independent of the box. The public Show,
 * InputValue and ListButton calls record their arguments in the copy fields and lay out rects
 * through CreateDefaultBox or CreateDefaultList. Those builders hand the rects to UpdateLocation,
 * which passes them through Modules.SetPercentageRect and rebuilds the per-content lists that
 * OnGUI reads every frame. With an effect, ShowInputListEffect places the box off screen and
 * FixedUpdate moves it step by step, rebuilding the layout at each step; a click replays the slide
 * in reverse and hides the box when it ends. Callers read the clicked label with GetValueReturn
 * and the typed text with GetValueInput.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fields fall into three groups: inspector styling, layout rects rebuilt on every show or
/// slide step, and slide state that FixedUpdate reads and writes.
/// </summary>
public class MessageBox : MonoBehaviour {

    // Variables
    public int guiDepth = 0;

    /// <summary>
    /// True while the box or list is drawn; when false, OnGUI returns right after the quick note,
    /// and the last step of a closing slide sets it false.
    /// </summary>
    bool show = false;

    /// <summary>
    /// Box rect after Modules.SetPercentageRect. OnGUI opens a group on it, so the tile, content
    /// and button rects are relative to its top-left corner, and Update tests the mouse against it.
    /// </summary>
    Rect location = new Rect();

    /// <summary>
    /// Not a position but four thicknesses: x is left, y is top, width is right and height is
    /// bottom, each set to weightBorderDefault before scaling.
    /// </summary>
    Rect border = new Rect();
    /// <summary>
    /// location grown by border on every side; the box and list backgrounds are drawn over it
    /// outside the group.
    /// </summary>
    Rect locaBorder = new Rect();
    public Texture backgroundFull;

    public Texture bgTile;
    public Texture bgButtons;

    string txtTile = "TITLE MESSAGEBOX";

    /// <summary>
    /// Content area rects relative to location; CreateDefaultBox fills it with a single entry, and
    /// UpdateLocation sizes every per-content list to its count.
    /// </summary>
    List<Rect> locaContent = new List<Rect>();
    List<Texture> bgContent = new List<Texture>();

    /// <summary>
    /// Title strip relative to location, spanning the full box width.
    /// </summary>
    Rect locaTile = new Rect();
    Rect locaButtons = new Rect();

    public Font fontLabel;
    public int textSizeLabel = 14;
    public Color colorLabel = Color.white;
    public FontStyle fontStyleLabel;
    public TextAnchor textAnchorLabel = TextAnchor.MiddleLeft;
    public RectOffset marginLabel;
    public RectOffset paddingLabel;

    /// <summary>
    /// Outline thickness; any value above zero switches the label to ShadowAndOutline.DrawOutline
    /// instead of a plain label, and Start multiplies it by the smaller scale factor.
    /// </summary>
    public float outlineLabel = 0;
    public Color colorOutlineLabel = Color.black;

    public Font fontTileLabel;
    public int textSizeTileLabel = 14;
    public Color colorTileLabel = Color.white;
    public FontStyle fontStyleTileLabel;
    public TextAnchor textAnchorTileLabel = TextAnchor.MiddleLeft;
    public RectOffset marginTileLabel;
    public RectOffset paddingTileLabel;

    public float outlineTileLabel = 0;
    public Color colorOutlineTileLabel = Color.black;

    public Font fontButton;
    public int textSizeButton = 14;
    public Color colorButton = Color.white;
    public FontStyle fontStyleButton;
    public TextAnchor textAnchorButton = TextAnchor.MiddleCenter;
    public Color colorButtonHover = Color.white;
    public Color colorButtonActive = Color.white;
    public Color colorButtonFocused = Color.white;
    /// <summary>
    /// Box-mode button textures; a null one keeps the background of the skin's label style that the
    /// button style is copied from.
    /// </summary>
    public Texture2D bgButtonNormal;
    public Texture2D bgButtonHover;
    public Texture2D bgButtonActive;
    public Texture2D bgButtonFocused;
    public RectOffset marginButton;
    public RectOffset paddingButton;

    public float outlineButton = 0;
    public Color colorOutlineButton = Color.black;

    public Font fontTextField;
    public int textSizeTextField = 14;
    public Color colorTextField = Color.white;
    public FontStyle fontStyleTextField;
    public TextAnchor textAnchorTextField = TextAnchor.MiddleLeft;
    public Texture2D bgTextFieldNormal;
    public Texture2D bgTextFieldHover;
    public Texture2D bgTextFieldActive;
    public Texture2D bgTextFieldFocused;
    public RectOffset marginTextField;
    public RectOffset paddingTextField;
    /// <summary>
    /// Start multiplies this by the smaller scale factor, and OnGUI passes the result as a fixed
    /// layout height for the text field.
    /// </summary>
    public float heightTextField = 30f;

    // Audio
    public AudioClip audioBegin;
    /// <summary>
    /// Both clips play at this component's position with Modules.volumeASound: audioBegin when a
    /// slide starts, audioClick on a click unless it is suppressed.
    /// </summary>
    public AudioClip audioClick;

    // Settings
    public float marginTopTileDefault = 0;

    /// <summary>
    /// Button row alignment read in OnGUI: -1 or below keeps only the trailing flexible space
    /// (left), 0 keeps both (centred), 1 or above keeps only the leading one (right).
    /// </summary>
    public int typeButtonAlignDefault = 0;

    /// <summary>
    /// Size the current layout is computed from: the passed rect's size, or sizeBoxDefaultInput
    /// when the rect is all zero.
    /// </summary>
    Vector2 sizeBoxDefault = new Vector2(300, 200);
    public Vector2 sizeBoxDefaultInput = new Vector2(300, 200);

    public float heightTileDefault = 25f;
    /// <summary>
    /// Read as the left (x), top (y), right (width) and bottom (height) gaps around the content
    /// area.
    /// </summary>
    public Rect marginContentDefault = new Rect(10, 5, 10, 5);
    public float weightBorderDefault = 3f;

    public float heightButtonDefault = 25f;
    /// <summary>
    /// Box-mode button size; Start passes it through Modules.SetPercentageVector2 once, and OnGUI
    /// uses the result as it is.
    /// </summary>
    public Vector2 sizeButton = new Vector2(70, 30);

    /// <summary>
    /// Label of the last clicked button, or empty after Close; it survives hiding until
    /// ResetValueReturn or the next click.
    /// </summary>
    string valueReturn = string.Empty;
    /// <summary>
    /// Per-axis scale factors from Modules.GetPercentageScenes, read in Start and (1, 1) before
    /// that; several places use the smaller of the two so that text and outlines keep their shape.
    /// </summary>
    Vector2 tyLe = new Vector2(1, 1);

    /// <summary>
    /// Selects the button-column layout and its textures; it stays set after closing, so a replayed
    /// slide rebuilds the column, not the box.
    /// </summary>
    bool showListBut = false;

    /// <summary>
    /// Scroll offset per content area; UpdateLocation resets every entry to zero, so each rebuild,
    /// including each slide step, returns the content to the top.
    /// </summary>
    List<Vector2> scrollPos = new List<Vector2>();

    // Copy for effect
    string tileCopy = string.Empty;
    /// <summary>
    /// tileCopy, contentCopy, listButtonCopy and locationCopy keep the last shown arguments, so
    /// FixedUpdate can rebuild the layout at each step and ClickButton can replay the slide in
    /// reverse.
    /// </summary>
    string contentCopy = string.Empty;
    List<string> listButtonCopy = new List<string>();
    Rect locationCopy = new Rect();

    /// <summary>
    /// Text per content area, drawn as a label inside its scroll view.
    /// </summary>
    List<string> txtContent = new List<string>();
    /// <summary>
    /// Whether each content area draws a text field under its label; CreateDefaultBox sets the
    /// entry from its typeInput argument.
    /// </summary>
    List<bool> bolTextField = new List<bool>();
    /// <summary>
    /// Typed text per content area, written back by GUILayout.TextField each frame and returned by
    /// GetValueInput.
    /// </summary>
    List<string> txtTextField = new List<string>();
    /// <summary>
    /// Button labels; this holds the caller's list itself, so later edits to that list change the
    /// buttons shown, and a null list becomes a single OK button.
    /// </summary>
    List<string> txtButton = new List<string>();

    /// <summary>
    /// Gaps between the list frame and the button column: x left, y top, width right, height
    /// bottom.
    /// </summary>
    public Rect borderButList = new Rect(10, 10, 10, 10);
    /// <summary>
    /// Per-button size in list mode, worked out in CreateDefaultList from the column height split
    /// by the button count.
    /// </summary>
    Vector2 sizeButList = Vector2.zero;

    // QuickInfor
    public Texture bgQuickInfor;
    /// <summary>
    /// Gaps around the quick note's text, in the same left/top/right/bottom order; ShowQuickInfor
    /// scales it into borderQuick.
    /// </summary>
    public Rect borderQuickInfor = new Rect(10, 10, 10, 10);
    /// <summary>
    /// Any value above zero turns on the border of the quick note and of the list frame, but the
    /// drawn thickness is the scaled weightBorder.
    /// </summary>
    public float weightBorderInfor = 1;
    public Color colorBorderInfor = Color.white;

    /// <summary>
    /// Independent of show: OnGUI draws the note before it checks show, and any left mouse press
    /// hides it.
    /// </summary>
    bool showQuickInfor = false;
    float weightBorder = 1f;
    Rect borderQuick = new Rect(10, 10, 10, 10);
    Vector2 pointQuickInfor = Vector2.zero;
    /// <summary>
    /// When true, OnGUI ignores pointQuickInfor and centres the note's frame on the screen.
    /// </summary>
    bool pointShowCenter = false;
    /// <summary>
    /// Already multiplied by tyLe.x; it fixes the note's width, and the height is measured each
    /// frame from the text at this width.
    /// </summary>
    float maxWidthQuickInfor = 200;
    string inforQuickInfor = string.Empty;

    // Effect
    public Color effectBackground = new Color(0, 0, 0, 0.5f);

    /// <summary>
    /// True while a slide runs; FixedUpdate moves the box only then, and public show calls and
    /// clicks return at once.
    /// </summary>
    bool runEffect = false;
    /// <summary>
    /// Number of idle FixedUpdate calls between two moves, so a move happens on every call numbered
    /// speedEffect + 1.
    /// </summary>
    int speedEffect = 10;
    /// <summary>
    /// Number of moves a slide takes; stepEffect is the slide distance divided by it.
    /// </summary>
    int duraEffect = 300;
    /// <summary>
    /// Counts idle FixedUpdate calls up to speedEffect and is reset to 0 at each move and at the
    /// start of each slide.
    /// </summary>
    int runSpeed = 0;

    /// <summary>
    /// Distance the box moves per step, in the same units as comeRect.
    /// </summary>
    float stepEffect = 1;
    /// <summary>
    /// Resting rect of the box; an opening slide ends on its corner, and a closing slide starts
    /// there.
    /// </summary>
    Rect comeRect = new Rect();
    /// <summary>
    /// Top-left corner of the box during a slide, passed to the builders at each step.
    /// </summary>
    Vector2 runPoint = Vector2.zero;
    /// <summary>
    /// True for a slide that ends on screen, false for one that ends off screen and hides the box.
    /// </summary>
    bool openEffect = true;

    /// <summary>
    /// Slide direction 1 to 4 as listed in ShowInputListEffect; any other value is replaced there
    /// by a random one.
    /// </summary>
    int typeEffect = 1;
    /// <summary>
    /// Set only by the effect overloads of Show, InputValue and ListButton; it makes a click play
    /// the closing slide instead of hiding the box at once.
    /// </summary>
    bool usingEffect = false;
    /// <summary>
    /// Whether the box shows a text field; kept so that slide steps rebuild the box in the same
    /// input mode.
    /// </summary>
    bool typeInputShow = false;

    /// <summary>
    /// Scales the inspector values once through the ratio from Modules.GetPercentageScenes. Font
    /// sizes, outlines and the text field height use the smaller factor; with tyLe (1.5, 1.2) a
    /// size of 14 becomes RoundToInt(16.8) = 17.
    /// </summary>
    void Start()
    {
        tyLe = Modules.GetPercentageScenes();

        float tyLeSize = tyLe.x;
        if (tyLe.y < tyLe.x)
            tyLeSize = tyLe.y;

        // Setting percentage size
        textSizeLabel = Mathf.RoundToInt(textSizeLabel * tyLeSize);
        textSizeTileLabel = Mathf.RoundToInt(textSizeTileLabel * tyLeSize);
        textSizeButton = Mathf.RoundToInt(textSizeButton * tyLeSize);
        textSizeTextField = Mathf.RoundToInt(textSizeTextField * tyLeSize);

        // Default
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

        // Margins and padding scale per axis instead: left and right by tyLe.x, top and bottom by
        // tyLe.y. The zero defaults set above keep these reads from hitting a null offset.
        marginLabel = new RectOffset(Mathf.RoundToInt(marginLabel.left * tyLe.x), Mathf.RoundToInt(marginLabel.right * tyLe.x), Mathf.RoundToInt(marginLabel.top * tyLe.y), Mathf.RoundToInt(marginLabel.bottom * tyLe.y));
        marginTileLabel = new RectOffset(Mathf.RoundToInt(marginTileLabel.left * tyLe.x), Mathf.RoundToInt(marginTileLabel.right * tyLe.x), Mathf.RoundToInt(marginTileLabel.top * tyLe.y), Mathf.RoundToInt(marginTileLabel.bottom * tyLe.y));
        marginButton = new RectOffset(Mathf.RoundToInt(marginButton.left * tyLe.x), Mathf.RoundToInt(marginButton.right * tyLe.x), Mathf.RoundToInt(marginButton.top * tyLe.y), Mathf.RoundToInt(marginButton.bottom * tyLe.y));
        marginTextField = new RectOffset(Mathf.RoundToInt(marginTextField.left * tyLe.x), Mathf.RoundToInt(marginTextField.right * tyLe.x), Mathf.RoundToInt(marginTextField.top * tyLe.y), Mathf.RoundToInt(marginTextField.bottom * tyLe.y));

        paddingLabel = new RectOffset(Mathf.RoundToInt(paddingLabel.left * tyLe.x), Mathf.RoundToInt(paddingLabel.right * tyLe.x), Mathf.RoundToInt(paddingLabel.top * tyLe.y), Mathf.RoundToInt(paddingLabel.bottom * tyLe.y));
        paddingTileLabel = new RectOffset(Mathf.RoundToInt(paddingTileLabel.left * tyLe.x), Mathf.RoundToInt(paddingTileLabel.right * tyLe.x), Mathf.RoundToInt(paddingTileLabel.top * tyLe.y), Mathf.RoundToInt(paddingTileLabel.bottom * tyLe.y));
        paddingButton = new RectOffset(Mathf.RoundToInt(paddingButton.left * tyLe.x), Mathf.RoundToInt(paddingButton.right * tyLe.x), Mathf.RoundToInt(paddingButton.top * tyLe.y), Mathf.RoundToInt(paddingButton.bottom * tyLe.y));
        paddingTextField = new RectOffset(Mathf.RoundToInt(paddingTextField.left * tyLe.x), Mathf.RoundToInt(paddingTextField.right * tyLe.x), Mathf.RoundToInt(paddingTextField.top * tyLe.y), Mathf.RoundToInt(paddingTextField.bottom * tyLe.y));

        outlineLabel *= tyLeSize;
        outlineTileLabel *= tyLeSize;
        outlineButton *= tyLeSize;

        heightTextField *= tyLeSize;

        sizeButton = Modules.SetPercentageVector2(sizeButton);
    }

    /// <summary>
    /// Passes every rect the builders just laid out through Modules.SetPercentageRect. Both
    /// builders call it right after creating fresh rects, and OnGUI and Update use only its
    /// results.
    /// </summary>
    void UpdateLocation()
    {
        location = Modules.SetPercentageRect(location);

        border = Modules.SetPercentageRect(border);
        // Grows location by the scaled border: the left and top thicknesses move the corner out,
        // and width and height add both opposite thicknesses. With location (100, 50, 300, 200)
        // and 3 on each side, this gives (97, 47, 306, 206).
        locaBorder = new Rect(location.x - border.x, location.y - border.y, location.width + border.width + border.x, location.height + border.height + border.y);

        locaTile = Modules.SetPercentageRect(locaTile);

        // Every per-content list is recreated with one entry per content rect. This discards scroll
        // offsets, and typed text unless the box stays shown (a slide step or the closing replay), so
        // it must run before txtContent and bolTextField are assigned.
        List<string> typed = show ? txtTextField : new List<string>();
        bgContent = new List<Texture>();
        txtContent = new List<string>();
        bolTextField = new List<bool>();
        txtTextField = new List<string>();
        scrollPos = new List<Vector2>();
        for (int i = 0; i < locaContent.Count; i++)
        {
            locaContent[i] = Modules.SetPercentageRect(locaContent[i]);
            bgContent.Add(null);
            txtContent.Add(string.Empty);
            bolTextField.Add(false);
            txtTextField.Add(i < typed.Count ? typed[i] : string.Empty);
            scrollPos.Add(Vector2.zero);
        }

        locaButtons = Modules.SetPercentageRect(locaButtons);
    }

    /// <summary>
    /// Copies the inspector styling into the four styles that OnGUI creates each frame; null fonts
    /// and textures leave whatever the copied skin style had, and the margins and padding are the
    /// RectOffsets Start already scaled.
    /// </summary>
    void SettingStyle(ref GUIStyle guiLabel, ref GUIStyle guiTileLabel, ref GUIStyle guiButton, ref GUIStyle guiTextField)
    {
        // GUI Label
        if (fontLabel != null)
            guiLabel.font = fontLabel;
        guiLabel.fontStyle = fontStyleLabel;
        guiLabel.fontSize = textSizeLabel;
        guiLabel.alignment = textAnchorLabel;
        guiLabel.normal.textColor = colorLabel;
        guiLabel.margin = marginLabel;
        guiLabel.padding = paddingLabel;

        // GUI Tile Label
        if (fontTileLabel != null)
            guiTileLabel.font = fontTileLabel;
        guiTileLabel.fontStyle = fontStyleTileLabel;
        guiTileLabel.fontSize = textSizeTileLabel;
        guiTileLabel.alignment = textAnchorTileLabel;
        guiTileLabel.normal.textColor = colorTileLabel;
        guiTileLabel.margin = marginTileLabel;
        guiTileLabel.padding = paddingTileLabel;

        // GUI Button
        if (fontButton != null)
            guiButton.font = fontButton;
        guiButton.fontStyle = fontStyleButton;
        guiButton.fontSize = textSizeButton;
        guiButton.alignment = textAnchorButton;
        guiButton.normal.textColor = colorButton;
        guiButton.hover.textColor = colorButtonHover;
        guiButton.active.textColor = colorButtonActive;
        guiButton.focused.textColor = colorButtonFocused;

        // In list mode the buttons take the bgBut...List textures declared at the end of the class
        // instead.
        if (!showListBut)
        {
            if (bgButtonNormal != null)
                guiButton.normal.background = bgButtonNormal;
            if (bgButtonActive != null)
                guiButton.active.background = bgButtonActive;
            if (bgButtonHover != null)
                guiButton.hover.background = bgButtonHover;
            if (bgButtonFocused != null)
                guiButton.focused.background = bgButtonFocused;
        }
        else
        {
            if (bgButNormalList != null)
                guiButton.normal.background = bgButNormalList;
            if (bgButActiveList != null)
                guiButton.active.background = bgButActiveList;
            if (bgButHoverList != null)
                guiButton.hover.background = bgButHoverList;
            if (bgButFocusedList != null)
                guiButton.focused.background = bgButFocusedList;
        }

        guiButton.margin = marginButton;
        guiButton.padding = paddingButton;

        // GUI Text Field
        if (fontTextField != null)
            guiTextField.font = fontTextField;
        guiTextField.fontStyle = fontStyleTextField;
        guiTextField.fontSize = textSizeTextField;
        guiTextField.alignment = textAnchorTextField;
        guiTextField.normal.textColor = colorTextField;
        if (bgTextFieldNormal != null)
            guiTextField.normal.background = bgTextFieldNormal;
        if (bgTextFieldHover != null)
            guiTextField.hover.background = bgTextFieldHover;
        if (bgTextFieldActive != null)
            guiTextField.active.background = bgTextFieldActive;
        if (bgTextFieldFocused != null)
            guiTextField.focused.background = bgTextFieldFocused;
        guiTextField.margin = marginTextField;
        guiTextField.padding = paddingTextField;
    }

    /// <summary>
    /// Runs on every GUI event. It draws the quick note first whenever it is set, then, if the box
    /// is shown, the frame and either the box layout or the button column inside a group at
    /// location; the styles are copied from GUI.skin on each call and then overwritten by
    /// SettingStyle.
    /// </summary>
    void OnGUI()
    {
        // Sets this component's draw order against other OnGUI scripts; ChangePageEffect is given
        // guiDepth + 1 wherever it is started in this class.
        GUI.depth = guiDepth;
        Modules.SetStyleScrollbar();

        if (showQuickInfor)
        {
            // GUIStyle font
            GUIStyle guiLabel = new GUIStyle(GUI.skin.label);

            // GUI Label
            if (fontLabel != null)
                guiLabel.font = fontLabel;
            guiLabel.fontStyle = fontStyleLabel;
            guiLabel.fontSize = textSizeLabel;
            guiLabel.alignment = textAnchorLabel;
            guiLabel.normal.textColor = colorLabel;
            // The note ignores marginLabel and paddingLabel; its gaps come from borderQuick alone.
            guiLabel.margin = new RectOffset(0, 0, 0, 0);
            guiLabel.padding = new RectOffset(0, 0, 0, 0);

            // Height is the scene height from Modules.GetKTCScenes times tyLe.y, which only gives
            // room for measuring the text.
            Rect locaInfor = new Rect(pointQuickInfor.x, pointQuickInfor.y, maxWidthQuickInfor, Modules.GetKTCScenes().y * tyLe.y);

            GUILayout.BeginArea(locaInfor);
            // GetRect needs a layout context, hence the temporary area; only the measured height
            // is kept, so the note grows downwards with the text at its fixed width.
            Rect newLoca = GUILayoutUtility.GetRect(new GUIContent(inforQuickInfor), guiLabel, GUILayout.Width(maxWidthQuickInfor));
            locaInfor.height = newLoca.height;
            GUILayout.EndArea();

            // Frame rect around the text: borderQuick.x and y push it left and up, while width and
            // height add the right and bottom gaps. For text 200 wide at (50, 40) with 10 on each
            // side, the frame is (40, 30, 220, h + 20).
            float newX = locaInfor.x - borderQuick.x;
            float newY = locaInfor.y - borderQuick.y;
            float newWidth = locaInfor.width + borderQuick.x + borderQuick.width;
            float newHeight = locaInfor.height + borderQuick.y + borderQuick.height;

            if (pointShowCenter)
            {
                newX = (Screen.width - newWidth) / 2f;
                newY = (Screen.height - newHeight) / 2f;

                // Centring moves the frame, so the text is placed back inside it at the same
                // offsets.
                locaInfor.x = newX + borderQuick.x;
                locaInfor.y = newY + borderQuick.y;
            }

            Rect locaQuick = new Rect(newX, newY, newWidth, newHeight);
            if (bgQuickInfor != null)
                GUI.DrawTexture(locaQuick, bgQuickInfor);
            // Turned on by the inspector weight but drawn with weightBorder, the scaled value that
            // ShowQuickInfor or CreateDefaultList last stored.
            if (weightBorderInfor > 0)
                Modules.DrawScreenRectBorder(locaQuick, weightBorder, colorBorderInfor);

            // The outline threshold is shared with the box labels.
            if (outlineLabel > 0)
                ShadowAndOutline.DrawOutline(locaInfor, inforQuickInfor, guiLabel, colorOutlineLabel, colorLabel, outlineLabel, false);
            else
                GUI.Label(locaInfor, inforQuickInfor, guiLabel);

        }

        // Everything below draws the box or the list; the quick note above is drawn either way.
        if (!show)
            return;

        // GUIStyle font
        GUIStyle guiLabelVar = new GUIStyle(GUI.skin.label);
        GUIStyle guiTileLabelVar = new GUIStyle(GUI.skin.label);
        // Buttons start from the label style, not the button style, so their backgrounds come only
        // from the textures that SettingStyle assigns.
        GUIStyle guiButtonVar = new GUIStyle(GUI.skin.label);
        GUIStyle guiTextFieldVar = new GUIStyle(GUI.skin.textField);

        SettingStyle(ref guiLabelVar, ref guiTileLabelVar, ref guiButtonVar, ref guiTextFieldVar);

        // Frames are drawn in screen coordinates before the group opens, so they can extend past
        // location by the border.
        if (!showListBut)
        {
            if (backgroundFull != null)
                GUI.DrawTexture(locaBorder, backgroundFull);
        }
        else
        {
            // The button column reuses the quick note's background, border colour and scaled
            // border weight.
            if (bgQuickInfor != null)
                GUI.DrawTexture(locaBorder, bgQuickInfor);
            if (weightBorderInfor > 0)
                Modules.DrawScreenRectBorder(locaBorder, weightBorder, colorBorderInfor);
        }

        // Rects drawn until EndGroup are offset by location's corner and clipped to it.
        GUI.BeginGroup(location);

        if (!showListBut)
        {
            // Draw texture background
            if (bgTile != null)
                GUI.DrawTexture(locaTile, bgTile);

            // Show title
            if (outlineTileLabel > 0)
                ShadowAndOutline.DrawOutline(locaTile, txtTile, guiTileLabelVar, colorOutlineTileLabel, colorTileLabel, outlineTileLabel, false);
            else
                GUI.Label(locaTile, txtTile, guiTileLabelVar);

            // Show content
            for (int i = 0; i < locaContent.Count; i++)
            {
                if (bgContent[i] != null)
                    GUI.DrawTexture(locaContent[i], bgContent[i]);

                // Each content area gets its own layout area and scroll view, and the offset is
                // stored back into scrollPos so that scrolling persists across frames until the
                // next rebuild.
                GUILayout.BeginArea(locaContent[i]);
                scrollPos[i] = GUILayout.BeginScrollView(scrollPos[i]);
                if (outlineLabel > 0)
                {
                    // With an outline, GetRect reserves the label's layout space and
                    // ShadowAndOutline draws the text into it.
                    Rect newRect = GUILayoutUtility.GetRect(new GUIContent(txtContent[i]), guiLabelVar);

                    ShadowAndOutline.DrawOutline(newRect, txtContent[i], guiLabelVar, colorOutlineLabel, colorLabel, outlineLabel, false);
                }
                else
                    GUILayout.Label(txtContent[i], guiLabelVar);

                // The field sits inside the same scroll view, below the label, and its edited
                // value is stored back every frame.
                if (bolTextField[i])
                    txtTextField[i] = GUILayout.TextField(txtTextField[i], guiTextFieldVar, GUILayout.Height(heightTextField));

                GUILayout.EndScrollView();
                GUILayout.EndArea();
            }

            // Draw background button
            if (bgButtons != null)
                GUI.DrawTexture(locaButtons, bgButtons);

            // Show button
            GUILayout.BeginArea(locaButtons);
            GUILayout.BeginVertical();
            GUILayout.FlexibleSpace();
            // The vertical flexible spaces around this row centre it in locaButtons; the two
            // conditional horizontal spaces below set the row's alignment from
            // typeButtonAlignDefault.
            GUILayout.BeginHorizontal();

            // Set align button
            if (typeButtonAlignDefault > -1)
                GUILayout.FlexibleSpace();

            for (int i = 0; i < txtButton.Count; i++)
            {
                if (outlineButton > 0)
                {
                    Rect newRect = GUILayoutUtility.GetRect(new GUIContent(txtButton[i]), guiButtonVar, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y));
                    // A button with empty text catches the click first, and then the outlined
                    // label is drawn over it with the same style.
                    if (GUI.Button(newRect, string.Empty, guiButtonVar))
                        ClickButton(txtButton[i]);

                    ShadowAndOutline.DrawOutline(newRect, txtButton[i], guiButtonVar, colorOutlineButton, colorButton, outlineButton, true);
                }
                else
                {
                    if (GUILayout.Button(txtButton[i], guiButtonVar, GUILayout.Width(sizeButton.x), GUILayout.Height(sizeButton.y)))
                        ClickButton(txtButton[i]);
                }
            }

            // Set align button
            if (typeButtonAlignDefault < 1)
                GUILayout.FlexibleSpace();

            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
        else
        {
            // Draw background button
            if (bgButtons != null)
                GUI.DrawTexture(locaButtons, bgButtons);

            // Button column: each button sits in its own centred row, and the flexible spaces
            // above and below centre the whole column vertically.
            GUILayout.BeginArea(locaButtons);
            GUILayout.BeginVertical();
            GUILayout.FlexibleSpace();

            for (int i = 0; i < txtButton.Count; i++)
            {
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (outlineButton > 0)
                {
                    // Uses the same click-then-outline order as the box buttons, sized by
                    // sizeButList.
                    Rect newRect = GUILayoutUtility.GetRect(new GUIContent(txtButton[i]), guiButtonVar, GUILayout.Width(sizeButList.x), GUILayout.Height(sizeButList.y));
                    if (GUI.Button(newRect, string.Empty, guiButtonVar))
                        ClickButton(txtButton[i]);

                    ShadowAndOutline.DrawOutline(newRect, txtButton[i], guiButtonVar, colorOutlineButton, colorButton, outlineButton, true);
                }
                else
                {
                    if (GUILayout.Button(txtButton[i], guiButtonVar, GUILayout.Width(sizeButList.x), GUILayout.Height(sizeButList.y)))
                        ClickButton(txtButton[i]);
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// The common end of every button press and of Close. It stores the label in valueReturn, then
    /// either hides the box at once or, for a box shown with an effect, replays the slide outwards
    /// from the copied arguments and starts ChangePageEffect with false. The box then stays visible
    /// until FixedUpdate finishes that slide and sets show to false.
    /// </summary>
    void ClickButton(string text, bool audioPlay = true)
    {
        // A click during a slide, whether opening or closing, is dropped together with its sound
        // and its value.
        if (runEffect)
            return;

        if (audioClick != null && audioPlay)
            AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);

        valueReturn = text;

        // When ChangePageEffect reports that it is not done, the click only plays its sound and
        // records valueReturn; the box stays open and can be clicked again.
        if (usingEffect)
        {
            // The component is added to this GameObject on first need and reused afterwards.
            if (transform.GetComponent<ChangePageEffect>() == null)
                transform.gameObject.AddComponent<ChangePageEffect>();

            if (transform.gameObject.GetComponent<ChangePageEffect>().IsDone())
            {
                // startOpen false makes the slide run from locationCopy back off screen.
                // typeEffect already holds the resolved direction from the opening, so the box
                // leaves by the same side it came in.
                ShowInputListEffect(tileCopy, contentCopy, locationCopy, listButtonCopy, typeEffect, speedEffect, duraEffect, typeInputShow, false, showListBut);

                // Follows ShowInputListEffect, which has just set runEffect and stored the speed
                // and duration passed here.
                transform.gameObject.GetComponent<ChangePageEffect>().StartEffect(new Rect(0, 0, Modules.GetKTCScenes().x, Modules.GetKTCScenes().y), false, effectBackground, speedEffect, duraEffect, guiDepth + 1);

                if (audioBegin != null)
                    AudioSource.PlayClipAtPoint(audioBegin, transform.position, Modules.volumeASound);
            }
        }
        else
            show = false;
    }
    /// <summary>
    /// Close MessageBox
    /// </summary>
    /// <param name="audioPlay"></param>
    public void Close(bool audioPlay = true)
    {
        // Acts like clicking a button with an empty label, so valueReturn becomes empty and a box
        // shown with an effect slides out; it does nothing while a slide runs.
        ClickButton(string.Empty, audioPlay);
    }

    #region MessageBox method
    /// <summary>
    /// Show MessageBox with default loca
    /// </summary>
    /// <param name="tile">Tile of message</param>
    /// <param name="content">Content of message</param>
    /// <param name="listButton">List button of message</param>
    public void Show(string tile, string content, List<string> listButton)
    {
        // Ignored while a slide runs, so a call made during an opening or closing slide is lost,
        // not queued.
        if (runEffect)
            return;

        // Clears the effect flag, so a later click hides this box without a slide even if an
        // earlier box used one.
        usingEffect = false;
        typeInputShow = false;

        // An all-zero rect tells CreateDefaultBox to centre a box of size sizeBoxDefaultInput.
        CopyInforShow(tile, content, new Rect(0, 0, 0, 0), listButton);

        CreateDefaultBox(tile, content, new Rect(0, 0, 0, 0), listButton, typeInputShow);
    }

    /// <summary>
    /// Show MessageBox with loca
    /// </summary>
    /// <param name="tile">Tile of message</param>
    /// <param name="content">Content of message</param>
    /// <param name="loca">Loca of messageBox on screen</param>
    /// <param name="listButton">List button message</param>
    public void Show(string tile, string content, Rect loca, List<string> listButton)
    {
        if (runEffect)
            return;

        usingEffect = false;
        typeInputShow = false;

        CopyInforShow(tile, content, loca, listButton);

        CreateDefaultBox(tile, content, loca, listButton, typeInputShow);
    }

    /// <summary>
    /// Show MessageBox with loca and effect
    /// </summary>
    /// <param name="tile">Tile of message</param>
    /// <param name="content">Content of message</param>
    /// <param name="loca">Loca of messageBox on screen</param>
    /// <param name="listButton">List button message</param>
    /// <param name="effectType">Type of effect (1: Left - Right; 2: Up - Down; 3: Right - Left; 4: Down - Up; 0: Random)</param>
    /// <param name="effectSpeed">Speed of effect</param>
    /// <param name="effectDura">Time to effect done</param>
    public void Show(string tile, string content, Rect loca, List<string> listButton, int effectType, int effectSpeed, int effectDura)
    {
        if (runEffect)
            return;

        usingEffect = true;
        typeInputShow = false;

        CopyInforShow(tile, content, loca, listButton);

        // Builds the box at its off-screen start and sets runEffect; FixedUpdate then moves it in.
        ShowInputListEffect(tile, content, loca, listButton, effectType, effectSpeed, effectDura, typeInputShow, true, false);

        if (transform.GetComponent<ChangePageEffect>() == null)
            transform.gameObject.AddComponent<ChangePageEffect>();

        // Covers the whole scene area from Modules.GetKTCScenes with effectBackground at depth
        // guiDepth + 1, using the speed and duration that ShowInputListEffect just stored.
        transform.gameObject.GetComponent<ChangePageEffect>().StartEffect(new Rect(0, 0, Modules.GetKTCScenes().x, Modules.GetKTCScenes().y), true, effectBackground, speedEffect, duraEffect, guiDepth + 1);

        if (audioBegin != null)
            AudioSource.PlayClipAtPoint(audioBegin, transform.position, Modules.volumeASound);
    }

    /// <summary>
    /// Like the matching Show overload but with typeInputShow set, so the content area gets a text
    /// field whose text GetValueInput returns.
    /// </summary>
    public void InputValue(string tile, string content, List<string> listButton)
    {
        if (runEffect)
            return;

        usingEffect = false;
        typeInputShow = true;

        CopyInforShow(tile, content, new Rect(0, 0, 0, 0), listButton);

        CreateDefaultBox(tile, content, new Rect(0, 0, 0, 0), listButton, typeInputShow);
    }

    public void InputValue(string tile, string content, Rect loca, List<string> listButton)
    {
        if (runEffect)
            return;

        usingEffect = false;
        typeInputShow = true;

        CopyInforShow(tile, content, loca, listButton);

        CreateDefaultBox(tile, content, loca, listButton, typeInputShow);
    }

    public void InputValue(string tile, string content, Rect loca, List<string> listButton, int effectType, int effectSpeed, int effectDura)
    {
        if (runEffect)
            return;

        usingEffect = true;
        typeInputShow = true;

        CopyInforShow(tile, content, loca, listButton);

        ShowInputListEffect(tile, content, loca, listButton, effectType, effectSpeed, effectDura, typeInputShow, true, false);

        if (transform.GetComponent<ChangePageEffect>() == null)
            transform.gameObject.AddComponent<ChangePageEffect>();

        transform.gameObject.GetComponent<ChangePageEffect>().StartEffect(new Rect(0, 0, Modules.GetKTCScenes().x, Modules.GetKTCScenes().y), true, effectBackground, speedEffect, duraEffect, guiDepth + 1);

        if (audioBegin != null)
            AudioSource.PlayClipAtPoint(audioBegin, transform.position, Modules.volumeASound);
    }

    /// <summary>
    /// Prepares a slide: it stores the target rect and direction, works out the start corner and
    /// the per-step distance, builds the first layout there and arms FixedUpdate. For opening,
    /// runPoint starts just past a screen edge; for closing, it starts at the target. Example,
    /// direction 1 with target x 100, width 300 and duration 300: start x is -300 and stepEffect is
    /// (100 + 300) / 300, about 1.33.
    /// </summary>
    private void ShowInputListEffect(string tile, string content, Rect loca, List<string> listButton, int effectType, int effectSpeed, int effectDura, bool inputType, bool startOpen, bool usingList)
    {
        typeInputShow = inputType;

        openEffect = startOpen;

        // Stored as given, before any scaling; the builders scale each step's rect.
        comeRect = loca;

        typeEffect = effectType;
        speedEffect = effectSpeed;
        duraEffect = effectDura;

        // A closing slide keeps this start, the box's resting corner.
        runPoint = new Vector2(comeRect.x, comeRect.y);

        // Random effect type
        if (typeEffect <= 0 || typeEffect > 4)
            typeEffect = Random.Range(1, 5);

        // 1: Left to right; 2: Up to down; 3: Right to left; 4: Down to up
        if (typeEffect == 1)
        {
            if (openEffect)
                runPoint = new Vector2(-comeRect.width, comeRect.y);
            // The distance from -width to x is the same in both directions, so opening and closing
            // each take duraEffect moves.
            stepEffect = (comeRect.x + comeRect.width) / duraEffect;
        }
        else if (typeEffect == 2)
        {
            if (openEffect)
                runPoint = new Vector2(comeRect.x, -comeRect.height);
            stepEffect = (comeRect.y + comeRect.height) / duraEffect;
        }
        else if (typeEffect == 3)
        {
            if (openEffect)
                runPoint = new Vector2(Modules.GetKTCScenes().x, comeRect.y);

            // Sliding in from the right starts at the screen width, so the step covers the distance
            // from the right edge to comeRect.x.
            stepEffect = (Modules.GetKTCScenes().x - comeRect.x) / duraEffect;
        }
        else if (typeEffect == 4)
        {
            if (openEffect)
                runPoint = new Vector2(comeRect.x, Modules.GetKTCScenes().y);

            stepEffect = (Modules.GetKTCScenes().y - comeRect.y) / duraEffect;
        }

        // usingList picks the builder, and that builder sets showListBut, which decides what
        // FixedUpdate rebuilds at later steps.
        if (usingList)
            CreateDefaultList(listButton, new Rect(runPoint.x, runPoint.y, comeRect.width, comeRect.height));
        else
            CreateDefaultBox(tile, content, new Rect(runPoint.x, runPoint.y, comeRect.width, comeRect.height), listButton, typeInputShow);

        // With the counter reset, the first move comes after speedEffect idle calls.
        runSpeed = 0;
        runEffect = true;
    }

    /// <summary>
    /// Stores references, not copies; listButtonCopy is the caller's list itself.
    /// </summary>
    void CopyInforShow(string tile, string content, Rect loca, List<string> listButton)
    {
        // Copy for effect click
        tileCopy = tile;
        contentCopy = content;
        locationCopy = loca;
        listButtonCopy = listButton;
    }

    /// <summary>
    /// Lays out the box from top to bottom (title strip, one content area filling the rest, then
    /// the button row) and hands the rects to UpdateLocation. With the defaults (300 by 200, title
    /// 25, margins 10/5/10/5, buttons 25, top offset 0) the rects are title (0, 0, 300, 25),
    /// content (10, 30, 280, 140) and buttons (0, 175, 300, 25).
    /// </summary>
    void CreateDefaultBox(string tile, string content, Rect loca, List<string> listButton, bool typeInput)
    {
        // Using size set from unity or size of effect
        if (loca != new Rect(0, 0, 0, 0))
        {
            // Any non-zero rect, including the rect of every slide step, fixes both position and
            // size.
            location = loca;
            sizeBoxDefault = new Vector2(location.width, location.height);
        }
        else
        {
            // The centred rect and the layout below both take the inspector size.
            sizeBoxDefault = sizeBoxDefaultInput;
            location = new Rect((Modules.GetKTCScenes().x - sizeBoxDefault.x) / 2f, (Modules.GetKTCScenes().y - sizeBoxDefault.y) / 2f, sizeBoxDefault.x, sizeBoxDefault.y);
        }

        border = new Rect(weightBorderDefault, weightBorderDefault, weightBorderDefault, weightBorderDefault);

        /* Tile */
        locaTile = new Rect(0, marginTopTileDefault, sizeBoxDefault.x, heightTileDefault);

        /* Content */
        locaContent = new List<Rect>();
        // Height is whatever remains after the title, the button row, both vertical margins and
        // the top offset; it goes negative if those exceed the box height.
        locaContent.Add(new Rect(marginContentDefault.x, heightTileDefault + marginContentDefault.y + marginTopTileDefault, sizeBoxDefault.x - marginContentDefault.x - marginContentDefault.width, sizeBoxDefault.y - heightTileDefault - heightButtonDefault - marginContentDefault.y - marginContentDefault.height - marginTopTileDefault));

        /* Buttons */
        locaButtons = new Rect(0, heightTileDefault + locaContent[locaContent.Count - 1].height + marginContentDefault.y + marginContentDefault.height + marginTopTileDefault, sizeBoxDefault.x, heightButtonDefault);

        UpdateLocation();

        // Variables
        txtTile = tile;
        // The last entry is the only one, since locaContent was just rebuilt with a single rect.
        txtContent[txtContent.Count - 1] = content;

        bolTextField[bolTextField.Count - 1] = typeInput;
        if (listButton == null)
        {
            txtButton = new List<string>();
            txtButton.Add("OK");
        }
        else
            txtButton = listButton;

        // Show
        show = true;
        // Clearing showListBut switches OnGUI, SettingStyle and FixedUpdate to box mode.
        showListBut = false;
    }

    /// <summary>
    /// Shows the buttons as a vertical column inside loca, with no title or content.
    /// </summary>
    public void ListButton(List<string> listBut, Rect loca)
    {
        if (runEffect)
            return;

        usingEffect = false;
        typeInputShow = false;

        // Empty title and content are stored so that the copy fields match this list.
        CopyInforShow(string.Empty, string.Empty, loca, listBut);

        CreateDefaultList(listBut, loca);
    }

    public void ListButton(List<string> listBut, Rect loca, int effectType, int effectSpeed, int effectDura)
    {
        if (runEffect)
            return;

        usingEffect = true;
        typeInputShow = false;

        CopyInforShow(string.Empty, string.Empty, loca, listBut);

        // usingList true makes the slide rebuild the column, not a box.
        ShowInputListEffect(string.Empty, string.Empty, loca, listBut, effectType, effectSpeed, effectDura, typeInputShow, true, true);

        if (transform.GetComponent<ChangePageEffect>() == null)
            transform.gameObject.AddComponent<ChangePageEffect>();

        transform.gameObject.GetComponent<ChangePageEffect>().StartEffect(new Rect(0, 0, Modules.GetKTCScenes().x, Modules.GetKTCScenes().y), true, effectBackground, speedEffect, duraEffect, guiDepth + 1);

        if (audioBegin != null)
            AudioSource.PlayClipAtPoint(audioBegin, transform.position, Modules.volumeASound);
    }

    /// <summary>
    /// Lays out the button column: locaButtons is loca inset by borderButList, and each button gets
    /// the full inset width and an equal share of its height. sizeButList does not pass through
    /// UpdateLocation, so tyLe is applied here. Example: loca 200 by 150, insets of 10, three
    /// buttons, tyLe (1, 1) and zero margins give locaButtons (10, 10, 180, 130) and buttons of 180
    /// by about 43.3.
    /// </summary>
    void CreateDefaultList(List<string> listBut, Rect loca)
    {
        // Using size set from unity or size of effect
        if (loca != new Rect(0, 0, 0, 0))
        {
            location = loca;
            sizeBoxDefault = new Vector2(location.width, location.height);
        }
        else
        {
            sizeBoxDefault = sizeBoxDefaultInput;
            location = new Rect((Modules.GetKTCScenes().x - sizeBoxDefault.x) / 2f, (Modules.GetKTCScenes().y - sizeBoxDefault.y) / 2f, sizeBoxDefault.x, sizeBoxDefault.y);
        }

        border = new Rect(weightBorderDefault, weightBorderDefault, weightBorderDefault, weightBorderDefault);

        /* Buttons */
        locaButtons = new Rect(borderButList.x, borderButList.y, loca.width - borderButList.x - borderButList.width, loca.height - borderButList.y - borderButList.height);

        // A null list counts as one button, which matches the OK button added below.
        int countBut = listBut == null ? 1 : listBut.Count;
        // The button margins were already scaled in Start, so they are taken off after the
        // scaling.
        float newW = (locaButtons.width * tyLe.x) - marginButton.left - marginButton.right;
        float newH = (locaButtons.height / countBut) * tyLe.y - marginButton.top - marginButton.bottom;

        sizeButList = new Vector2(newW, newH);

        UpdateLocation();

        // Variables
        if (listBut == null)
        {
            txtButton = new List<string>();
            txtButton.Add("OK");
        }
        else
            txtButton = listBut;

        // Show
        float tyLeSize = tyLe.x;
        if (tyLe.y < tyLe.x)
            tyLeSize = tyLe.y;

        // The column's frame uses the same min-axis scaled border weight as the quick note.
        weightBorder = weightBorderInfor * tyLeSize;

        show = true;
        // Set last, after the layout; OnGUI, SettingStyle and FixedUpdate branch on it.
        showListBut = true;
    }
    #endregion

    #region QuickInfor
    /// <summary>
    /// Shows a text note at pointShow, passed through Modules.SetPercentageVector2, with width
    /// maxWidth times tyLe.x, or centred when showCenter is true; it replaces any note already
    /// shown.
    /// </summary>
    public void ShowQuickInfor(string infor, Vector2 pointShow, float maxWidth, bool showCenter)
    {
        // Ignored during a slide, like the show calls.
        if (runEffect)
            return;

        inforQuickInfor = infor;
        pointQuickInfor = Modules.SetPercentageVector2(pointShow);
        maxWidthQuickInfor = maxWidth * tyLe.x;

        pointShowCenter = showCenter;

        borderQuick = Modules.SetPercentageRect(borderQuickInfor);

        float tyLeSize = tyLe.x;
        if (tyLe.y < tyLe.x)
            tyLeSize = tyLe.y;

        weightBorder = weightBorderInfor * tyLeSize;

        showQuickInfor = true;
    }

    public void CloseQuickInfor()
    {
        showQuickInfor = false;
    }

    public bool QuickInforIsShow()
    {
        return showQuickInfor;
    }
    #endregion

    /// <summary>
    /// Runs every frame but reacts only to a left button press made in that frame.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The first click anywhere dismisses a quick note. A floating list still shown closes
            // only when the click falls outside it, and then without the click sound. Clicks
            // inside reach the buttons through OnGUI.
            if (showQuickInfor)
                showQuickInfor = false;
            else if (show && showListBut)
            {
                // Input.mousePosition counts y from the bottom while GUI rects count from the top,
                // hence the flip.
                Vector2 mousePoint = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                // location is the rect OnGUI draws the column in, so the border frame around it
                // counts as outside.
                if (!location.Contains(mousePoint))
                {
                    // showListBut stays set, so the replay in ClickButton slides the list out.
                    Close(false);
                }
            }
        }
    }

    /// <summary>
    /// Drives the slide on the fixed time step. On every (speedEffect + 1)th call while runEffect
    /// is set, it moves runPoint by stepEffect, clamps at the end and clears runEffect, then
    /// rebuilds the layout at runPoint. With speedEffect 10 and duraEffect 300, a slide takes about
    /// 300 moves, or 3300 fixed steps.
    /// </summary>
    void FixedUpdate()
    {
        if (runEffect)
        {
            if (runSpeed >= speedEffect)
            {
                runSpeed = 0;

                // Stays true for opening slides; a closing slide that reaches its edge sets it
                // false so that the final rebuild is hidden.
                bool showDone = true;

                if (openEffect)
                {
                    // 1: Left to right; 2: Up to down; 3: Right to left; 4: Down to up
                    if (typeEffect == 1)
                    {
                        runPoint.x += stepEffect;
                        // Opening clamps exactly onto comeRect, so the box comes to rest at the
                        // requested corner.
                        if (runPoint.x >= comeRect.x)
                        {
                            runPoint.x = comeRect.x;
                            runEffect = false;
                        }
                    }
                    else if (typeEffect == 2)
                    {
                        runPoint.y += stepEffect;
                        if (runPoint.y >= comeRect.y)
                        {
                            runPoint.y = comeRect.y;
                            runEffect = false;
                        }
                    }
                    else if (typeEffect == 3)
                    {
                        runPoint.x -= stepEffect;
                        if (runPoint.x <= comeRect.x)
                        {
                            runPoint.x = comeRect.x;
                            runEffect = false;
                        }
                    }
                    else if (typeEffect == 4)
                    {
                        runPoint.y -= stepEffect;
                        if (runPoint.y <= comeRect.y)
                        {
                            runPoint.y = comeRect.y;
                            runEffect = false;
                        }
                    }
                }
                else
                {
                    // 1: Left to right; 2: Up to down; 3: Right to left; 4: Down to up
                    if (typeEffect == 1)
                    {
                        // Closing moves back to the off-screen start that opening uses in this
                        // direction.
                        runPoint.x -= stepEffect;
                        if (runPoint.x <= -comeRect.width)
                        {
                            runPoint.x = -comeRect.width;
                            runEffect = false;
                            // Only the last closing step clears it; earlier closing steps leave
                            // the box drawn as it moves.
                            showDone = false;
                        }
                    }
                    else if (typeEffect == 2)
                    {
                        runPoint.y -= stepEffect;
                        if (runPoint.y <= -comeRect.height)
                        {
                            runPoint.y = -comeRect.height;
                            runEffect = false;
                            showDone = false;
                        }
                    }
                    else if (typeEffect == 3)
                    {
                        runPoint.x += stepEffect;
                        // Directions 3 and 4 leave past the scene size from Modules.GetKTCScenes.
                        if (runPoint.x >= Modules.GetKTCScenes().x)
                        {
                            runPoint.x = Modules.GetKTCScenes().x;
                            runEffect = false;
                            showDone = false;
                        }
                    }
                    else if (typeEffect == 4)
                    {
                        runPoint.y += stepEffect;
                        if (runPoint.y >= Modules.GetKTCScenes().y)
                        {
                            runPoint.y = Modules.GetKTCScenes().y;
                            runEffect = false;
                            showDone = false;
                        }
                    }
                }

                // New location
                if (showListBut)
                    CreateDefaultList(listButtonCopy, new Rect(runPoint.x, runPoint.y, comeRect.width, comeRect.height));
                else
                    CreateDefaultBox(tileCopy, contentCopy, new Rect(runPoint.x, runPoint.y, comeRect.width, comeRect.height), listButtonCopy, typeInputShow);

                // Each rebuild sets show to true, so this line decides the outcome: show stays
                // true while moving and after opening, and turns false only when a closing slide
                // ends.
                show = showDone;
            }
            else
                runSpeed++;
        }
    }

    #region Return value
    /// <summary>
    /// Component running effect, true if running
    /// </summary>
    /// <returns></returns>
    public bool RunEffect()
    {
        // Callers can poll this, since show calls made while it is true are ignored.
        return runEffect;
    }

    /// <summary>
    /// Component showing, fasle if hide
    /// </summary>
    /// <returns></returns>
    public bool IsShow()
    {
        // Stays true during a closing slide until its last step.
        return show;
    }

    /// <summary>
    /// Click button end get valueReturn
    /// </summary>
    /// <returns></returns>
    public string GetValueReturn()
    {
        // Not cleared when the box hides; Close leaves it empty.
        return valueReturn;
    }

    /// <summary>
    /// Reset value return (if not input value) == string.Empty; 
    /// </summary>
    public void ResetValueReturn()
    {
        valueReturn = string.Empty;
    }

    /// <summary>
    /// Get input value
    /// </summary>
    /// <returns></returns>
    public string[] GetValueInput()
    {
        // One string per content area, as kept or reset by the last layout rebuild.
        return txtTextField.ToArray();
    }

    /// <summary>
    /// Reset value input
    /// </summary>
    public void ResetValueInput()
    {
        // Leaves the list empty until the next layout rebuild, which refills it with one empty
        // string per content area.
        txtTextField = new List<string>();
    }

    /// <summary>
    /// List-mode button textures, chosen by SettingStyle while showListBut is set; a null one keeps
    /// the skin style's background.
    /// </summary>
    public Texture2D bgButNormalList;
    public Texture2D bgButHoverList;
    public Texture2D bgButActiveList;
    public Texture2D bgButFocusedList;
    #endregion
}
