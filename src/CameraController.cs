/*
 * Turns player input into camera movement and unit commands. Update resizes the field of view from
 * two-finger pinches and turns a short left-button press into a pending click. FixedUpdate then
 * raycasts that click into the map and, by the layer hit, selects, moves, picks up, attacks, opens
 * a shop or shows an information board. Each command runs locally when this peer is the Photon
 * master client or the legacy Network server, and is otherwise sent to that authority as an RPC
 * naming the objects. Selecting a hero adds circle and Buttons components, and the Click* methods
 * read the event values those buttons carry. The camera's ground point and offset are static, so
 * other classes read them through the static getters.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Distance in world units the camera must move from oldPoint before FixedUpdate raycasts the
    /// ground again and corrects the camera's position.
    /// </summary>
    public float distanceHandle = 1f;
    /// <summary>
    /// Number of FixedUpdate steps that must pass before another destination arrow can spawn. With
    /// 7, spawning sets dTimeGC to 1, the next six steps count it up to 7, and the seventh step
    /// resets it to 0, which allows the next arrow.
    /// </summary>
    public int timeArrow = 7;
    /// <summary>
    /// x is the smallest field of view and y the largest. The pinch code stores the zoom as
    /// valueRun, an offset above x that stays between 0 and y - x.
    /// </summary>
    public Vector2 minMaxViewCam = new Vector2(12f, 25f);
    public float speedZoomTouch = 1f;
    /// <summary>
    /// mapClick limits which layers a click raycast can hit; terrain is used only for the ground
    /// ray along the camera's forward direction.
    /// </summary>
    public LayerMask mapClick, terrain;
    RaycastHit hit;
    /// <summary>
    /// Offset from the ground point to the camera, captured once in Start. Each ground re-check in
    /// FixedUpdate shifts the camera so that this offset is restored.
    /// </summary>
    static Vector3 oldDistance = Vector3.zero;
    /// <summary>
    /// Camera position at the last ground raycast; distanceHandle is measured from here.
    /// </summary>
    static Vector3 oldPoint = Vector3.zero;
    /// <summary>
    /// Zoom offset added to minMaxViewCam.x. The default 13 equals 25 - 12, the widest view, but
    /// the field of view is only written once a pinch moves.
    /// </summary>
    private float valueRun = 13f;
    /// <summary>
    /// pointCamera is where the camera's forward ray last met terrain. deltaCamera is the
    /// camera-minus-ground offset taken in Start and used to place the camera over a target. Both
    /// are static, so every instance and the static getters share one value.
    /// </summary>
    static Vector3 pointCamera = Vector3.zero, deltaCamera = Vector3.zero;
    /// <summary>
    /// Position saved by SetPointFocus; the next FixedUpdate consumes it.
    /// </summary>
    private Vector3 pointFocus = Vector3.zero;
    public GameObject destinationArrow;
    /// <summary>
    /// Arrow gate: 0 means an arrow may spawn. CommanThePoint sets it to 1 after spawning, and
    /// FixedUpdate counts it up to timeArrow and then back to 0.
    /// </summary>
    private int dTimeGC = 0;
    /// <summary>
    /// When true, FollowCharacterSelected glides the camera toward the selected character every
    /// frame.
    /// </summary>
    public bool moveFollow = false;
    private float heightEffectOffset = 0.1f;
    /// <summary>
    /// The character that commands act on. AddCircleWhenSelected sets it and most click branches
    /// read it.
    /// </summary>
    public GameObject chaSelected;
    public GameObject circleSelect;
    public GameObject effectSelectInfor, effectSelectAttack, effectSelectItem;
    /// <summary>
    /// Number of FixedUpdate steps each selection-effect counter must reach before that effect can
    /// spawn again.
    /// </summary>
    private int totalCooldown = 30;
    public Font fontTextTile, fontTextLabel, fontTextButton;
    public AudioClip audioClick;
    public List<GameObject> listShopGame = new List<GameObject>();
    /// <summary>
    /// Finger spacing at the previous pinch sample and at the current one. Only their difference
    /// matters.
    /// </summary>
    float touchFirst = 0, touchNow = 0;
    /// <summary>
    /// bClick carries a qualifying click from Update to FixedUpdate. setFocus marks pointFocus as
    /// pending. handleRemoveChaSelect lets a dead selected character switch off follow mode once.
    /// </summary>
    bool bClick = false, setFocus = false, handleRemoveChaSelect = false;
	/// <summary>
	/// Screen position where the left button went down; a release is compared against it to tell a
	/// click from a drag.
	/// </summary>
	private Vector2 mouseDown;
    /// <summary>
    /// Per-effect counters for the info, attack and item highlights. RunCooldownEffect raises each
    /// one to totalCooldown, and spawning an effect resets it to 0.
    /// </summary>
    int runInfor = 0, runAttack = 0, runItem = 0;
    // start UI button 
    public Texture bgButtonN, bgButtonA, btnCancelN, btnCancelA;
    public Texture bgBoardInforSetting, bgDetailsInforSetting, bgContentInforSetting, bgButCloseNormal, bgButCloseActive;
    public Texture bgButLongNormal, bgButLongActive, bgButShortNormal, bgButShortActive;
    public Texture bgItems, bgNothing, bgSelected, bgVolume;
    /// <summary>
    /// Last character whose horse and skill buttons were shown. AddButtonWhenSeleted uses it to
    /// hide that character's buttons when the selection changes.
    /// </summary>
    private GameObject chaSelectOld;
    /// <summary>
    /// Most recently added information board. A non-null value means a board with the same name may
    /// need closing before a new one is added.
    /// </summary>
    private BoardInforSetting boardInfor;
    private BoardInforSetting boardSetting;
    /// <summary>
    /// True until the first ClickDetailsInfor call. That call comes from Start and only applies
    /// layers, without toggling the mode.
    /// </summary>
    private bool firstChange = true;
    public Light lightSetting;
    public float lightOrigin = 1.5f;

    /// <summary>
    /// Records the starting position and ground point so that later ground checks can hold the
    /// camera at this initial offset.
    /// </summary>
    private void Start()
    {
        oldPoint = transform.position;
        // If the ray misses terrain, pointCamera and oldDistance keep their previous static
        // values, which are zero on first use.
        if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, terrain))
        {
            if (hit.collider.gameObject != null)
            {
                pointCamera = hit.point;
                oldDistance = transform.position - pointCamera;
            }
        }
        // Computed whether or not the ray hit. FollowCharacterSelected and FixedUpdate's focus
        // step use it to place the camera relative to a point.
        deltaCamera = transform.position - pointCamera;
        // Runs with firstChange still true, so the current checkInfor mode is only applied to
        // character layers and is not flipped.
        ClickDetailsInfor();
    }

    /// <summary>
    /// Collects input only. A click is turned into a command later, in FixedUpdate.
    /// </summary>
    private void Update()
    {
        // Runs before the input checks, so following continues during pinches and clicks.
        FollowCharacterSelected();
        // Two or more touches count as a pinch, and the mouse click logic is skipped for that
        // frame.
        if (Input.touchCount >= 2)
        {
            Camera camera = transform.GetComponent<Camera>();
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
            // A second finger landing sets the baseline spacing; later moves are measured against
            // the latest sample.
            if(touchOne.phase == TouchPhase.Began)
            {
                touchFirst = Vector2.Distance(touchZero.position, touchOne.position);
            }
            else if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved)
            {
                touchNow = Vector2.Distance(touchZero.position, touchOne.position);
                // Fingers moving closer raise valueRun, which widens the view; fingers moving
                // apart lower it. Each moved sample changes valueRun by one fixed step, however
                // far the fingers travel.
                if (touchNow - touchFirst < 0f)
                {
                    valueRun += speedZoomTouch;
                    // With the default 12 and 25 the cap is 13, so the field of view stays between
                    // 12 and 25. For example, valueRun 12 plus a step of 1 gives 13, a view of 25,
                    // and a further step is clamped back to 13.
                    float maxValueRun = minMaxViewCam.y - minMaxViewCam.x;
                    if (valueRun > maxValueRun)
                        valueRun = maxValueRun;
                }
                else
                {
                    valueRun -= speedZoomTouch;
                    if (valueRun < 0f)
                        valueRun = 0f;
                }
                // The baseline moves with each sample, so every step compares two consecutive
                // finger spacings.
                touchFirst = touchNow;
                // The field of view is written only when a finger moves. The initial valueRun has
                // no effect until the first pinch.
                camera.fieldOfView = minMaxViewCam.x + valueRun;
            }
        }else
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseDown = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            if (Input.GetMouseButtonUp(0))
            {
                Vector2 mouseUp = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                float distance = Vector2.Distance(mouseUp, mouseDown);
                // A release counts as a map click only when the pointer travelled no more than the
                // click radius since the press, and it was not over a button, the joystick was not
                // in use, page effects were finished, no message box was shown and chat was
                // closed. Any other release clears bClick.
                if (distance <= Modules.GetRadiusClick() && !Modules.CheckClickButton(Input.mousePosition, transform) 
                    && !Modules.CheckStatusJoystick(transform) && Modules.EffectPageIsDone(transform) && !Modules.MessageBoxIsShow(transform) && !Modules.chatShow)
                {
                    bClick = true;
                }else
                {
                    bClick = false;
                }
            }
        }
    }

    /// <summary>
    /// Ground point under the camera's forward ray, as last updated by Start or FixedUpdate.
    /// </summary>
    public static Vector3 GetPointCamera()
    {
        return pointCamera;
    }

    public static Vector3 GetPointDeltaCamera()
    {
        return deltaCamera;
    }

    /// <summary>
    /// Jumps the camera on the next FixedUpdate. Only the target's position at this moment is
    /// stored.
    /// </summary>
    public void SetPointFocus(Transform tran)
    {
        setFocus = true;
        pointFocus = tran.position;
    }

    /// <summary>
    /// Compares positions on the ground plane only, ignoring y, and the boundary counts as inside.
    /// Example: a point at (3, 5, 4) with the camera's ground point at (0, 0, 0) is 5 away, so a
    /// radius of 5 returns true.
    /// </summary>
    public static bool CheckInRangeCamera(Vector3 transformPoint, float radius)
    {
        bool bcheckRange = false;
        Vector2 pointOne = new Vector2(transformPoint.x, transformPoint.z);
        Vector3 pointCam = GetPointCamera();
        Vector2 pointTwo = new Vector2(pointCam.x, pointCam.z);
        if (Vector2.Distance(pointOne, pointTwo) <= radius)
        {
            bcheckRange = true;
        }
        return bcheckRange;
    }

    /// <summary>
    /// Does nothing unless the selection has a ChaController. A live character is followed only in
    /// follow mode; a dead one can end follow mode.
    /// </summary>
    void FollowCharacterSelected()
    {
        if (chaSelected == null || chaSelected.GetComponent<ChaController>() == null)
            return;
        if (!chaSelected.GetComponent<ChaController>().bDeath)
        {
            if (moveFollow)
            {
                // The target keeps the camera's current height, so only the horizontal position
                // changes.
                Vector3 overPoint = new Vector3(chaSelected.transform.position.x - deltaCamera.x, transform.position.y, chaSelected.transform.position.z + deltaCamera.z);
                // Moves halfway toward the target each frame. The gap halves every frame rather
                // than closing at a fixed speed.
                transform.position = Vector3.Lerp(transform.position, overPoint, 0.5f);
            }
        }else
        {
            // handleRemoveChaSelect is set when buttons are added for a selection and is cleared
            // here, so the death of one selected character switches follow mode off only once.
            if (handleRemoveChaSelect)
            {
                handleRemoveChaSelect = false;
                if (moveFollow)
                {
                    moveFollow = false;
                    // The tracker button's image is advanced once so that it matches follow mode
                    // being off.
                    Buttons[] listButton = transform.GetComponents<Buttons>();
                    foreach (Buttons butOne in listButton)
                    {
                        if(butOne.btnName == "InGameButTracker")
                        {
                            butOne.NextImageButton();
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Order per step: effect counters, the pending focus jump, the ground correction, the arrow
    /// timer, then click handling. Click handling is skipped once the game is over.
    /// </summary>
    void FixedUpdate()
    {
        // The counters keep running even after game over, because they come before that check.
        RunCooldownEffect();
        // A focus request is consumed once. The jump uses the same offset formula as
        // FollowCharacterSelected, applied instantly instead of eased.
        if (setFocus)
        {
            setFocus = false;
            transform.position = new Vector3(pointFocus.x - deltaCamera.x, transform.position.y, pointFocus.z + deltaCamera.z);
        }

        //cal point camerna stand
        if (Vector3.Distance(transform.position, oldPoint) >= distanceHandle)
        {
            //cal point cam again
            oldPoint = transform.position;
            // After every distanceHandle of travel, the ground is re-sampled and the camera is
            // moved by the difference between the starting offset and the current one, so the
            // camera rides over the terrain at a constant offset. No correction happens when the
            // ray misses terrain.
            if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, terrain))
            {
                if (hit.collider.gameObject != null)
                {
                    pointCamera = hit.point;
                    Vector3 distance = transform.position - pointCamera;
                    // Example: the offset at start was (0, 10, -10). Over a rise the new offset
                    // measures (0, 8, -8), so the camera is shifted by (0, 2, -2) back to the
                    // original offset.
                    Vector3 vecTranslate = oldDistance - distance;
                    transform.position += vecTranslate;
                }
            }
        }

        // The timer only advances while an arrow prefab is assigned and a spawn has set it above
        // 0; at 0 it stays idle.
        if (destinationArrow != null)
        {
            if (dTimeGC >= timeArrow)
            {
                dTimeGC = 0;
            }else
            {
                if (dTimeGC != 0)
                {
                    dTimeGC++;
                }
            }
        }

        // Once the game is over, pending clicks are left unprocessed.
        if (Modules.gameOver)
            return;

        // The flag is cleared before the raycast, so each click from Update is handled at most
        // once. The ray uses the mouse position at this step, not at release.
        if (bClick)
        {
            bClick = false;
            //Create ray point
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, mapClick))
            {
                // The item branch is skipped in AFKMode. Passes the clicked item as the one to
                // drop and, as the one to pick up, the first shop item with the same EquipInGame
                // id.
                if(Modules.autoHandle[Modules.indexMyPlayer] != "AFKMode" && hit.collider.gameObject.layer == LayerMask.NameToLayer("MCG-Item"))
                {
                    if (chaSelected != null)
                    {
                        ChaController chaOne = chaSelected.GetComponent<ChaController>();
                        // Only a hero that is not a SkillClone can collect items. Any other
                        // selection just walks to the spot and shows the destination arrow.
                        if (chaOne != null && chaOne.inforCharacterNow.isHero && chaSelected.GetComponent<SkillClone>() == null)
                        {
                            //Moving to and drive item
                            CommanThePoint(hit.point, hit.collider.gameObject, GetItemGame(hit.collider.gameObject.GetComponent<EquipInGame>().id), false);
                            // The highlight spawns only when its counter has reached totalCooldown
                            // exactly. It is parented to the item so that it moves with it.
                            if (effectSelectItem != null && runItem == totalCooldown)
                            {
                                runItem = 0;
                                GameObject effectOne = Instantiate(effectSelectItem, new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y + heightEffectOffset, hit.collider.gameObject.transform.position.z), Quaternion.identity) as GameObject;
                                effectOne.transform.parent = hit.collider.gameObject.transform;
                            }
                        }else
                        {
                            //Just move
                            CommanThePoint(hit.point, null, null, true);
                        }
                    }
                }
                else if (hit.collider.gameObject.layer == LayerMask.NameToLayer("MCG-Character") || hit.collider.gameObject.layer == LayerMask.NameToLayer("MCG-House"))
                {
                    // Characters and houses share this branch; hits without a ChaController are
                    // ignored.
                    ChaController chaController = hit.collider.gameObject.transform.GetComponent<ChaController>();
                    if (chaController != null)
                    {
                        // Own team: information mode opens a board, marked active when the clicked
                        // unit is already selected. Attack mode selects the unit, except in
                        // AFKMode.
                        if(chaController.inforCharacterNow.team == Modules.GetTeamNow())
                        {
                            if (Modules.checkInfor)
                            {
                                //Show board details infor
                                bool active = false;
                                if (chaSelected == hit.collider.gameObject)
                                    active = true;
                                ShowBoardInfor(hit.collider.gameObject, null, false, active);
                            }else
                            {
                                //Show circle frame and button
                                if(Modules.autoHandle[Modules.indexMyPlayer] != "AFKMode")
                                    SelectObjectComman(hit.collider.gameObject);
                            }
                        }else
                        {
                            //Open board infor shop or character
                            if (Modules.checkInfor)
                            {
                                bool done = true;
                                bool typeShop = false;
                                GameObject shopBoard = null;
                                // A shop clicked in information mode with a character selected
                                // opens the shop board for that character and skips the generic
                                // board. With nothing selected, it falls through to the board for
                                // the shop object itself.
                                if (listShopGame.Contains(hit.collider.gameObject))
                                {
                                    typeShop = true;
                                    shopBoard = hit.collider.gameObject;
                                    if (chaSelected != null)
                                    {
                                        ShowBoardInfor(chaSelected, hit.collider.gameObject, true, true);
                                        done = false;
                                    }else
                                    {
                                        done = true;
                                    }
                                }
                                if (done)
                                    ShowBoardInfor(hit.collider.gameObject, shopBoard, typeShop, false);
                            }else
                            {
                                // Enemy clicks in attack mode need a selected character that has a
                                // ChaController, and are ignored in AFKMode.
                                if (Modules.autoHandle[Modules.indexMyPlayer] != "AFKMode" && chaSelected != null)
                                {
                                    ChaController chaOne = chaSelected.transform.GetComponent<ChaController>();
                                    if (chaOne != null)
                                    {
                                        //Attack enemy
                                        if (chaController.inforCharacterNow.allowAtk)
                                        {
                                            // A pending ground-targeted skill takes the click as
                                            // its target instead of an attack.
                                            if (!CheckSkillTarget(hit.collider.gameObject.transform.position))
                                            {
                                                CommanAttack(chaSelected, hit.collider.gameObject, hit.point);
                                                if (effectSelectAttack != null && runAttack == totalCooldown)
                                                {
                                                    runAttack = 0;
                                                    GameObject effectOne = Instantiate(effectSelectAttack, new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y + heightEffectOffset, hit.collider.gameObject.transform.position.z), Quaternion.identity) as GameObject;
                                                    effectOne.transform.parent = hit.collider.gameObject.transform;
                                                }
                                            }
                                        }else
                                        {
                                            //Shop game
                                            if (listShopGame.Contains(hit.collider.gameObject))
                                            {
                                                // A shop that cannot be attacked opens when the
                                                // selected character is in shopping range; otherwise
                                                // the character walks toward it without an arrow,
                                                // and the info highlight marks the shop.
                                                if (Modules.CheckRangeCanShop(chaSelected, hit.collider.gameObject))
                                                {
                                                    ShowBoardInfor(chaSelected, hit.collider.gameObject, true, true);
                                                }else
                                                {
                                                    // No arrow is shown for this move; only a terrain
                                                    // click or a move without pickup shows one.
                                                    CommanThePoint(hit.point, null, null, false);
                                                    if (effectSelectInfor != null && runInfor == totalCooldown)
                                                    {
                                                        runInfor = 0;
                                                        GameObject effectOne = Instantiate(effectSelectInfor, new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y + heightEffectOffset, hit.collider.gameObject.transform.position.z), Quaternion.identity) as GameObject;
                                                        effectOne.transform.parent = hit.collider.gameObject.transform;
                                                    }
                                                }
                                            }else
                                            {
                                                //Just point move enemy
                                                CommanThePoint(hit.point, null, null, false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (Modules.autoHandle[Modules.indexMyPlayer] != "AFKMode" && hit.collider.gameObject.layer == LayerMask.NameToLayer("MCG-Terrain") && !CheckSkillTarget(hit.point))
                {
                    //Is click terrain
                    CommanThePoint(hit.point, null, null, true);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the current skill code is 5 or 9, meaning the point was used as a skill
    /// target and the caller must not treat it as a normal click. Any other code returns false and
    /// does nothing.
    /// </summary>
    private bool CheckSkillTarget(Vector3 pointTarget)
    {
        bool done = false;
        // A new list is built on each call just to test membership of these two codes.
        if (new List<int>() { 5, 9 }.Contains(Modules.codeSkillUsing[Modules.indexMyPlayer]))
        {
            done = true;
            Buttons butOne = Modules.GetButtonClick(Modules.nameButSkillUsing[Modules.indexMyPlayer]);
            if (Modules.onlineMode)
            {
                // checkTarget is set after sending, so a non-master client asks the master only
                // once per button until that flag is cleared.
                if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null && butOne.checkTarget == false)
                {
                    Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedRunSkillTargetP", PhotonTargets.MasterClient, chaSelected.name, pointTarget,
                                                                                        Modules.indexMyPlayer, Modules.nameHeroSkillUsing[Modules.indexMyPlayer], Modules.nameButSkillUsing[Modules.indexMyPlayer],
                                                                                        Modules.codeSkillUsing[Modules.indexMyPlayer]);
                    butOne.checkTarget = true;
                }
                // Only the master client goes on to lock smoothing and run the skill; other
                // clients stop after sending the request.
                if (!PhotonNetwork.isMasterClient)
                    return done;
                // Only code 5 tells the other peers to lock smoothing for the selected character;
                // code 9 skips this step.
                if(Modules.codeSkillUsing[Modules.indexMyPlayer] == 5)
                {
                    Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendLockSmoothP", PhotonTargets.Others, chaSelected.name);
                }
            }else
            {
                // Same request-once pattern for the legacy Network API, addressed to the server.
                if (Network.isClient && Modules.networkManager != null && butOne.checkTarget == false)
                {
                    Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedRunSkillTarget", RPCMode.Server, chaSelected.name, pointTarget,
                                                                                        Modules.indexMyPlayer, Modules.nameHeroSkillUsing[Modules.indexMyPlayer], Modules.nameButSkillUsing[Modules.indexMyPlayer],
                                                                                        Modules.codeSkillUsing[Modules.indexMyPlayer]);
                    butOne.checkTarget = true;
                }
                // Beyond this point only the server runs the skill. A peer that is neither client
                // nor server returns true without running it.
                if (!Network.isServer)
                    return done;
                //Call to check smooth
                if (Modules.codeSkillUsing[Modules.indexMyPlayer] == 5)
                {
                    Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendLockSmooth", RPCMode.Others, chaSelected.name);
                }
            }
            // The authority runs the skill at the clicked point with the hero, button and code
            // recorded for this player.
            DataSkills.RunSkillTarget(pointTarget, Modules.indexMyPlayer, Modules.nameHeroSkillUsing[Modules.indexMyPlayer], Modules.nameButSkillUsing[Modules.indexMyPlayer],
                                        Modules.codeSkillUsing[Modules.indexMyPlayer]);
        }
        return done;
    }

    /// <summary>
    /// Inactive characters cannot be selected. A valid selection removes the old circle and layer,
    /// attaches the new circle, then shows that hero's buttons, in that order.
    /// </summary>
    public void SelectObjectComman(GameObject inputObj)
    {
        ChaController chaOne = inputObj.gameObject.GetComponent<ChaController>();
        if (chaOne == null)
            return;
        if (chaOne.inforCharacterNow.active)
        {
            RemoveElementSelected();
            AddCircleWhenSelected(inputObj);
            AddButtonWhenSeleted();
        }
    }

    /// <summary>
    /// Searches the items of each shop in listShopGame and returns the first whose EquipInGame id
    /// matches. Returns null when nothing matches.
    /// </summary>
    private GameObject GetItemGame(string code)
    {
        GameObject itemFind = null;
        foreach (GameObject shopGameOne in listShopGame)
        {
            ChaController chaOne = shopGameOne.GetComponent<ChaController>();
            if (chaOne != null)
            {
                foreach (GameObject itemOne in chaOne.itemsGame)
                {
                    if(itemOne.GetComponent<EquipInGame>() != null && itemOne.GetComponent<EquipInGame>().id == code)
                    {
                        itemFind = itemOne;
                        break;
                    }
                }
            }
            if (itemFind != null)
                break;
        }
        return itemFind;
    }

    /// <summary>
    /// Each counter climbs by one per FixedUpdate and stops at totalCooldown. For example, after an
    /// effect resets a counter to 0, it is ready again 30 steps later with the default value.
    /// </summary>
    void RunCooldownEffect()
    {
        if (runInfor < totalCooldown)
            runInfor++;
        if (runAttack < totalCooldown)
            runAttack++;
        if (runItem < totalCooldown)
            runItem++;
    }

    /// <summary>
    /// The authority calls AttackEnemy directly. Other peers send the attacker and target by name,
    /// so those names must identify the objects on the authority.
    /// </summary>
    void CommanAttack(GameObject attacker, GameObject objectAtk, Vector3 pointAtk)
    {
        if (Modules.onlineMode)
        {
            if (PhotonNetwork.isMasterClient)
            {
                attacker.GetComponent<ChaController>().AttackEnemy(pointAtk, objectAtk, Modules.indexMyPlayer);
            }else
            {
                if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null)
                    Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedAttackCharacterP", PhotonTargets.MasterClient,
                                            attacker.name, objectAtk.name, pointAtk, Modules.indexMyPlayer);
            }
        }else
        {
            if (Network.isServer)
            {
                attacker.GetComponent<ChaController>().AttackEnemy(pointAtk, objectAtk, Modules.indexMyPlayer);
            }else
            {
                if (Network.isClient && Modules.networkManager != null)
                    Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedAttackCharacter", RPCMode.Server,
                                            attacker.name, objectAtk.name, pointAtk, Modules.indexMyPlayer);
            }
        }
    }

    /// <summary>
    /// Sends a move for the selected character, optionally with an item to drop and one to pick up.
    /// It does nothing when nothing is selected, and only active characters receive the move.
    /// </summary>
    void CommanThePoint(Vector3 point, GameObject itemDrop, GameObject itemPickUp, bool showArrow)
    {
        if (chaSelected != null)
        {
            ChaController chaControllerSelect = chaSelected.transform.GetComponent<ChaController>();
            if (chaControllerSelect != null && chaControllerSelect.inforCharacterNow.active)
            {
                if (Modules.onlineMode)
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        chaControllerSelect.MoveObject(point, false, itemDrop, itemPickUp);
                    }else
                    {
                        if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null)
                        {
                            // RPCs carry strings, so a missing item is sent as "NULL". Items are
                            // identified by object name for the drop and by EquipInGame id for the
                            // pickup.
                            string nameItemDrop = "NULL";
                            if (itemDrop != null)
                            {
                                nameItemDrop = itemDrop.name;
                            }
                            string idItemPickUp = "NULL";
                            if (itemPickUp != null)
                            {
                                idItemPickUp = itemPickUp.GetComponent<EquipInGame>().id;
                            }
                            Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedMoveCharacterP", PhotonTargets.MasterClient, chaSelected.name, point, nameItemDrop, idItemPickUp);
                        }
                    }
                }
                else
                {
                    if (Network.isServer)
                    {
                        chaControllerSelect.MoveObject(point, false, itemDrop, itemPickUp);
                    }else
                    {
                        if (Network.isClient && Modules.networkManager != null)
                        {
                            string nameItemDrop = "NULL";
                            if (itemDrop != null)
                            {
                                nameItemDrop = itemDrop.name;
                            }
                            string idItemPickUp = "NULL";
                            if (itemPickUp != null)
                            {
                                idItemPickUp = itemPickUp.GetComponent<EquipInGame>().id;
                            }
                            Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedMoveCharacter", RPCMode.Server, chaSelected.name, point, nameItemDrop, idItemPickUp);
                        }
                    }
                }
            }
            // The arrow check sits outside the active check, so an arrow can appear even when no
            // move was issued. dTimeGC at 0 limits arrows to one per timeArrow window.
            if (destinationArrow != null && showArrow && dTimeGC == 0)
            {
                Instantiate(destinationArrow, point, Quaternion.identity);
                dTimeGC++;
            }
        }
    }

    /// <summary>
    /// Undoes the marks on the current selection: destroys its child named "CircleSelect" and, in
    /// attack mode only, puts it back on the character layer.
    /// </summary>
    void RemoveElementSelected()
    {
        if(circleSelect != null && chaSelected != null)
        {
            GameObject circleSelectOld = Modules.GetChildGameObject(chaSelected, "CircleSelect");
            if(circleSelectOld != null)
            {
                Destroy(circleSelectOld);
            }
        }
        // In information mode the layer is left unchanged, matching how ClickDetailsInfor assigns
        // layers for that mode.
        if (chaSelected != null && !Modules.checkInfor)
        {
            chaSelected.transform.gameObject.layer = LayerMask.NameToLayer("MCG-Character");
        }
    }

    /// <summary>
    /// chaSelected is assigned here, before any null check, so a successful selection always
    /// replaces the previous one.
    /// </summary>
    void AddCircleWhenSelected(GameObject objSelect)
    {
        chaSelected = objSelect;
        if (circleSelect != null)
        {
            GameObject circle = Instantiate(circleSelect, chaSelected.transform.position, Quaternion.identity) as GameObject;
            BoxCollider boxCollider = chaSelected.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                // Sizes the projector from the collider's x and z extents, so the circle scales
                // with the unit's footprint.
                circle.GetComponent<Projector>().orthographicSize = Modules.GetMinMaxTwoNum(true, boxCollider.size.x, boxCollider.size.z);
            }
            circle.name = "CircleSelect";
            // The rotation was just set to identity, so its y and z components are 0 and this
            // yields a 90-degree tilt about x. That turns the projector's forward axis to point
            // straight down.
            circle.transform.rotation = Quaternion.Euler(90, 
                                                circle.transform.rotation.y,
                                                circle.transform.rotation.z);
            // The circle is parented to the character. It moves with it, and RemoveElementSelected
            // finds it by name among the children.
            circle.transform.parent = chaSelected.transform;
        }
        // In attack mode the selected character moves to the selection layer. Clicks only hit
        // layers in mapClick, so this switch decides whether the selected unit can still be
        // clicked.
        if (chaSelected != null && !Modules.checkInfor)
        {
            chaSelected.transform.gameObject.layer = LayerMask.NameToLayer("MCG-Select");
        }
    }

    /// <summary>
    /// Sets the one-shot death flag, then swaps the button set only when the selection changed: it
    /// hides the previous character's buttons and shows or creates the new hero's buttons.
    /// </summary>
    void AddButtonWhenSeleted()
    {
        handleRemoveChaSelect = true;
        if(chaSelected != null && chaSelected != chaSelectOld)
        {
            // The old character's buttons are only hidden, keeping their state for a later
            // reselection.
            if (chaSelectOld != null)
                HideButtonSkillHero(chaSelectOld.name);
            chaSelectOld = chaSelected;
            ChaController chaSelectOne = chaSelected.GetComponent<ChaController>();
            if (chaSelectOne != null && chaSelectOne.inforCharacterNow.isHero)
            {
                //Add button horse
                if(chaSelectOne.horse != null)
                {
                    bool bHorse = true;
                    string nameButHorse = "InGameButHorse";
                    Buttons[] listButHorse = transform.GetComponents<Buttons>();
                    foreach (Buttons buttonHorse in listButHorse)
                    {
                        // Buttons are keyed by name plus owning character name, so each hero has
                        // its own horse button and reselecting reuses it.
                        if(buttonHorse.btnName == nameButHorse && buttonHorse.codeUsing == chaSelected.name)
                        {
                            bHorse = false;
                            buttonHorse.showAway = true;
                            break;
                        }
                    }
                    if (bHorse)
                    {
                        HorseEquip inforHorse = chaSelectOne.horse.GetComponent<HorseEquip>();
                        // Buttons are added as components on the camera object itself;
                        // GetComponents<Buttons> elsewhere finds them there.
                        Buttons horseButton = transform.gameObject.AddComponent<Buttons>();
                        horseButton.btnName = nameButHorse;
                        horseButton.codeUsing = chaSelected.name;
                        horseButton.backgroundBorderNormal = bgButtonN;
                        horseButton.backgroundBorderActive = bgButtonA;
                        horseButton.border = new Rect(5, 5, 5, 5);
                        horseButton.btnTextureNormal = inforHorse.icon;
                        horseButton.btnTextureActive = horseButton.btnTextureNormal;
                        // Default screen rectangle. Skill buttons line up to its left.
                        horseButton.location = new Rect(740, 420, 50, 50);
                        horseButton.audioClick = audioClick;
                        horseButton.autoLoadLocation = true;
                        horseButton.activeMove = true;
                        horseButton.activeZoom = true;
                        horseButton.limitButton = new Rect(50, 50, 100, 100);

                        horseButton.fontText = fontTextButton;
                        horseButton.styleText = FontStyle.Bold;
                        horseButton.anchorText = TextAnchor.MiddleCenter;
                        horseButton.sizeText = 20;
                        horseButton.outlineText = 2f;

                        // eventValue holds the button name, the horse id and its cooldown, in the
                        // order ClickHorse reads them as value[0], value[1] and value[2].
                        horseButton.nameFunction = "ClickHorse";
                        horseButton.eventValue = new List<string>() { nameButHorse, inforHorse.id, inforHorse.cooldown.ToString() };
                        horseButton.colorFrontCool = new Color(0, 0, 0, 0.75f);
                    }
                }
                //Add button skills
                if(chaSelectOne.skills.Count > 0)
                {
                    for(int i = 0; i < chaSelectOne.skills.Count; i++)
                    {
                        bool bSkill = true;
                        // Skill buttons are numbered from 1, so skill index 0 gets
                        // "InGameButSkill1". Hide and remove loop over the same names up to
                        // Modules.maxButtonSkill.
                        string nameButSkill = "InGameButSkill" + (i + 1).ToString();
                        Buttons[] listButSkill = transform.GetComponents<Buttons>();
                        foreach (Buttons buttonSkill in listButSkill)
                        {
                            if (buttonSkill.btnName == nameButSkill && buttonSkill.codeUsing == chaSelected.name)
                            {
                                bSkill = false;
                                buttonSkill.showAway = true;
                                break;
                            }
                        }
                        if (bSkill)
                        {
                            SkillEquip skillEquipOne = chaSelectOne.skills[i].GetComponent<SkillEquip>();
                            Buttons skillButton = transform.gameObject.AddComponent<Buttons>();
                            skillButton.btnName = nameButSkill;
                            skillButton.codeUsing = chaSelected.name;
                            skillButton.zIndex = i+1;
                            skillButton.backgroundBorderNormal = bgButtonN;
                            skillButton.backgroundBorderActive = bgButtonA;
                            skillButton.border = new Rect(5, 5, 5, 5);
                            skillButton.btnTextureNormal = skillEquipOne.icon;
                            skillButton.btnTextureActive = skillEquipOne.icon;
                            // A skill that is not yet active gets a second image, the cancel
                            // texture. NextImageButton in ClickSkill switches between the two.
                            if (!skillEquipOne.activeNow)
                                skillButton.listNextTexture = new List<InputDoubleTexture>()
                                {
                                    new InputDoubleTexture(skillEquipOne.icon, skillEquipOne.icon),
                                    new InputDoubleTexture(btnCancelN, btnCancelA)
                                };
                            // Buttons step left by 65 pixels from x 675: skills 0, 1 and 2 sit at
                            // 675, 610 and 545, and the horse button is at 740.
                            skillButton.location = new Rect(675 - (i * 65), 420, 50, 50);
                            skillButton.audioClick = audioClick;
                            skillButton.autoLoadLocation = true;
                            skillButton.activeMove = true;
                            skillButton.activeZoom = true;
                            skillButton.limitButton = new Rect(50, 50, 100, 100);
                            skillButton.checkConditions = true;

                            skillButton.fontText = fontTextButton;
                            skillButton.styleText = FontStyle.Bold;
                            skillButton.anchorText = TextAnchor.MiddleCenter;
                            skillButton.sizeText = 20;
                            skillButton.outlineText = 2f;

                            skillButton.nameFunction = "ClickSkill";
                            // ClickSkill reads value[0] as the button name, value[1] as the equip
                            // id and value[2] as the numeric skill id.
                            skillButton.eventValue = new List<string>() { nameButSkill, skillEquipOne.id, skillEquipOne.idSkill.ToString() };
                            skillButton.colorFrontCool = new Color(0, 0, 0, 0.75f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides, without destroying, the horse and numbered skill buttons owned by the named
    /// character.
    /// </summary>
    void HideButtonSkillHero(string nameCha)
    {
        List<string> listNameButton = new List<string>();
        listNameButton.Add("InGameButHorse");
        for (int i = 1; i <= Modules.maxButtonSkill; i++)
        {
            listNameButton.Add("InGameButSkill" + i.ToString());
        }
        Buttons[] listButtonSkillHero = transform.GetComponents<Buttons>();
        foreach (Buttons buttonOne in listButtonSkillHero)
        {
            if (listNameButton.Contains(buttonOne.btnName) && buttonOne.codeUsing == nameCha)
            {
                buttonOne.showAway = false;
            }
        }
    }

    /// <summary>
    /// Removes the same buttons that HideButtonSkillHero hides, calling SaveLocation before each
    /// Destroy.
    /// </summary>
    public void RemoveButtonSkillHero(string nameCha)
    {
        List<string> listNameButton = new List<string>();
        listNameButton.Add("InGameButHorse");
        for(int i = 1; i <= Modules.maxButtonSkill; i++)
        {
            listNameButton.Add("InGameButSkill" + i.ToString());
        }
        Buttons[] listButtonSkillHero = transform.GetComponents<Buttons>();
        foreach(Buttons buttonOne in listButtonSkillHero)
        {
            if(listNameButton.Contains(buttonOne.btnName) && buttonOne.codeUsing == nameCha)
            {
                buttonOne.SaveLocation();
                Destroy(buttonOne);
            }
        }
    }

    /// <summary>
    /// Scans every component on this object and calls CloseBoard on each BoardInforSetting with the
    /// given name.
    /// </summary>
    void RemoveAndSaveBoard(string name)
    {
        List<string> listNameBoard = new List<string>();
        listNameBoard.Add(name);
        Component[] componentList = transform.GetComponents(typeof(Component));
        foreach (Component component in componentList)
        {
            if (component is BoardInforSetting && listNameBoard.Contains(((BoardInforSetting)component).boardName))
            {
                ((BoardInforSetting)component).CloseBoard();
            }
        }
    }

    /// <summary>
    /// Toggles follow mode and shows a colored message in the current language for the new state.
    /// </summary>
    void ClickChangeTracker()
    {
        moveFollow = !moveFollow;
        if (moveFollow)
        {
            ShowMessageButton.RunMessageButton(AllTextLanguage.gameMessageTrackingMode[Modules.language], Color.yellow, 1.9f);
        }else
        {
            ShowMessageButton.RunMessageButton(AllTextLanguage.gameMessageLockTracking[Modules.language], Color.green, 1.9f);
        }
    }

    /// <summary>
    /// Information boards are keyed by name, one for characters and one for shops. A new board
    /// replaces an open one of the same kind, and the effect highlights the shop or the character.
    /// </summary>
    public void ShowBoardInfor(GameObject character, GameObject shop, bool typeShop, bool active)
    {
        GameObject inputObj = character;
        string nameBoard = "InGameBoardInforCharacter";
        string boardType = "inforCharacter";
        //-98 character, -99 shop
        int zIndex = -98;
        // For a shop, the highlight and the board name follow the shop, while characterInput still
        // receives the character passed in.
        if (typeShop)
        {
            inputObj = shop;
            nameBoard = "InGameBoardInforShop";
            boardType = "inforShop";
            zIndex = -99;
        }

        // boardInfor only records that some board was created. Closing by name means a character
        // board never closes a shop board, and the reverse.
        if(boardInfor != null)
        {
            RemoveAndSaveBoard(nameBoard);
        }

        // A fresh component is added on every call, and boardInfor then points to the newest one.
        boardInfor = transform.gameObject.AddComponent<BoardInforSetting>();
        boardInfor.boardName = nameBoard;
        boardInfor.zIndex = zIndex;
        boardInfor.typeBoard = boardType;
        boardInfor.backgroundFull = bgBoardInforSetting;
        boardInfor.backgroundDetails = bgDetailsInforSetting;
        boardInfor.backgroundContent = bgContentInforSetting;
        boardInfor.location = new Rect(233, 57, 335, 365);
        boardInfor.activeMove = true;
        boardInfor.autoLoadLocation = true;
        boardInfor.fontTextTitle = fontTextTile;
        boardInfor.fontTextInfor = fontTextLabel;
        boardInfor.fontTextLabel = fontTextLabel;
        boardInfor.fontTextButton = fontTextButton;
        boardInfor.bgButClose = new InputDoubleTexture(bgButCloseNormal, bgButCloseActive);
        boardInfor.bgButLong = new InputDoubleTexture(bgButLongNormal, bgButLongActive);
        boardInfor.bgButShort1 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
        boardInfor.bgButShort2 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
        boardInfor.bgButShort3 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
        boardInfor.bgButShort4 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
        boardInfor.bgButShort5 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
        boardInfor.bgButShort6 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
        boardInfor.bgButShort7 = new InputDoubleTexture(bgButShortNormal, bgButShortActive);
        boardInfor.bgItems = bgItems;
        boardInfor.bgNothing = bgNothing;
        boardInfor.bgSelected = bgSelected;
        boardInfor.allowActive = active;
        boardInfor.characterInput = character;
        boardInfor.shopInput = shop;
        boardInfor.listShopGame = listShopGame;
        boardInfor.audioClick = audioClick;
        // The info highlight shares its counter with the shop-walk effect in FixedUpdate, so one
        // use blocks the other until the counter refills.
        if (effectSelectInfor != null && inputObj != null && runInfor == totalCooldown)
        {
            runInfor = 0;
            GameObject effectOne = Instantiate(effectSelectInfor, new Vector3(inputObj.transform.position.x, inputObj.transform.position.y + heightEffectOffset, inputObj.transform.position.z), Quaternion.identity) as GameObject;
            effectOne.transform.parent = inputObj.transform;
        }
    }

    /// <summary>
    /// Flips between information and attack mode, except on the first call, then re-applies layers.
    /// Attack mode puts the selection and inactive teammates on MCG-Select; information mode puts
    /// them on MCG-Character.
    /// </summary>
    void ClickDetailsInfor()
    {
        if (!firstChange)
        {
            Modules.checkInfor = !Modules.checkInfor;
            if (Modules.checkInfor)
            {
                ShowMessageButton.RunMessageButton(AllTextLanguage.gameMessageInformationMode[Modules.language], Color.green, 1.9f);
            }
            else
            {
                ShowMessageButton.RunMessageButton(AllTextLanguage.gameMessageAttackMode[Modules.language], Color.yellow, 1.9f);
            }
        }else
        {
            firstChange = false;
        }

        // The layer defaults to the attack-mode one and switches to MCG-Character in information
        // mode.
        string nameLayer = "MCG-Select";
        if (Modules.checkInfor)
            nameLayer = "MCG-Character";

        if (chaSelected != null)
        {
            //Change layer chaselected
            chaSelected.transform.gameObject.layer = LayerMask.NameToLayer(nameLayer);
        }
        // Only own-team characters that are inactive are relabelled here; active teammates keep
        // their current layer.
        foreach (Transform cha in Modules.characterContain)
        {
            ChaController chaOne = cha.gameObject.GetComponent<ChaController>();
            if(chaOne != null && chaOne.inforCharacterNow.team == Modules.GetTeamNow())
            {
                if (!chaOne.inforCharacterNow.active)
                {
                    cha.gameObject.layer = LayerMask.NameToLayer(nameLayer);
                }
            }
        }
    }

    /// <summary>
    /// Cycles this player's auto mode AutoAttack, LockAuto, AFKMode, then back to AutoAttack. Any
    /// other value also becomes AutoAttack.
    /// </summary>
    void ClickAutoHandle()
    {
        string statusNow = Modules.autoHandle[Modules.indexMyPlayer];
        if (statusNow == "AutoAttack")
        {
            Modules.autoHandle[Modules.indexMyPlayer] = "LockAuto";
            ShowMessageButton.RunMessageButton(AllTextLanguage.gameMessageLockAuto[Modules.language], Color.red, 1.9f);
        }else if (statusNow == "LockAuto")
        {
            Modules.autoHandle[Modules.indexMyPlayer] = "AFKMode";
            ShowMessageButton.RunMessageButton(AllTextLanguage.gameMessageAFKMode[Modules.language], Color.green, 1.9f);
        }else
        {
            Modules.autoHandle[Modules.indexMyPlayer] = "AutoAttack";
            ShowMessageButton.RunMessageButton(AllTextLanguage.gameMessageAutoAttack[Modules.language], Color.yellow, 1.9f);
        }

        // Names of the active characters, as one string, are sent with the new mode so that the
        // authority applies it to the same units.
        string listNameActive = Modules.GetListNameActive(Modules.characterContain);
        if (Modules.onlineMode)
        {
            if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedHandleAutoP", PhotonTargets.MasterClient, listNameActive, 
                                                                                Modules.autoHandle[Modules.indexMyPlayer], Modules.indexMyPlayer);
            }
            // Non-authoritative peers stop after asking. Only the master or server applies the
            // change with ChangehandleAuto.
            if (!PhotonNetwork.isMasterClient)
                return;
        }else
        {
            if (Network.isClient && Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedHandleAuto", RPCMode.Server, listNameActive,
                                                                                Modules.autoHandle[Modules.indexMyPlayer], Modules.indexMyPlayer);
            }
            if (!Network.isServer)
                return;
        }
        Modules.ChangehandleAuto(Modules.characterContain, listNameActive, Modules.autoHandle[Modules.indexMyPlayer]);
    }

    /// <summary>
    /// Toggles the settings board: it is built when no component is held, and otherwise closed by
    /// name.
    /// </summary>
    void ClickSetting()
    {
        if(boardSetting == null)
        {
            //Board menu setting
            boardSetting = transform.gameObject.AddComponent<BoardInforSetting>();
            boardSetting.boardName = "InGameBoardSetting";
            boardSetting.zIndex = -100;
            boardSetting.typeBoard = "inforSetting";
            boardSetting.backgroundFull = bgBoardInforSetting;
            boardSetting.backgroundDetails = bgDetailsInforSetting;
            boardSetting.backgroundContent = bgContentInforSetting;
            boardSetting.location = new Rect(233, 57, 335, 365);
            boardSetting.activeMove = true;
            boardSetting.autoLoadLocation = true;
            // Unlike the information boards, this one is flagged usingPause and receives the scene
            // light and its base intensity.
            boardSetting.usingPause = true;
            boardSetting.fontTextTitle = fontTextTile;
            boardSetting.fontTextInfor = fontTextLabel;
            boardSetting.fontTextLabel = fontTextButton;
            boardSetting.fontTextButton = fontTextButton;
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
            boardSetting.lightSetting = lightSetting;
            boardSetting.lightOrigin = lightOrigin;
        }
        else
        {
            // The board is closed by name, and boardSetting is not cleared here.
            RemoveAndSaveBoard("InGameBoardSetting");
        }
    }

    /// <summary>
    /// Button handler whose value list is the horse button's eventValue. Information mode shows the
    /// horse's details; otherwise it mounts, unless the button is cooling down, AFKMode is set or
    /// the character is stunned.
    /// </summary>
    private void ClickHorse( List<string> value)
    {
        if (chaSelected == null)
            return;
        ChaController chaControllerSelect = chaSelected.transform.GetComponent<ChaController>();
        if (chaControllerSelect == null)
            return;
        // The button is looked up by name (value[0]) and may be null, which skips the mount path.
        Buttons butClick = Modules.GetButtonClick(value[0]);
        if (Modules.checkInfor)
        {
            Modules.trophyShow = false;
            // Horse information is requested with 0 as the second argument, whereas skills pass
            // the character's experience.
            Modules.ShowQuickInforBox(transform, transform.GetComponent<ChaConstruction>().GetInforGoods(value[1], 0f), Vector2.zero, 300f);
        }else
        {
            if(butClick != null)
            {
                if (!butClick.IsCooldown() && Modules.autoHandle[Modules.indexMyPlayer] != "AFKMode")
                {
                    if (chaControllerSelect.IsTun())
                    {
                        ShowMessageHit.RunMessageHit(Modules.PointShowMessage(chaSelected), AllTextLanguage.gameAreStunned[Modules.language], new Color(0, 1, 1, 1), 0.9f, true);
                        return;
                    }  
                    chaControllerSelect.CuoiNgua();
                    // The cooldown starts only after a successful mount. It is parsed from the
                    // string stored in eventValue.
                    butClick.SetButtonCooldown(int.Parse(value[2]));
                }
            }
        }
    }

    /// <summary>
    /// Button handler for skill buttons. Information mode shows the skill's details scaled by
    /// experience; otherwise it checks readiness, stun and mana, then starts the skill.
    /// </summary>
    private void ClickSkill(List<string> value)
    {
        if (chaSelected == null)
            return;
        Buttons butClick = Modules.GetButtonClick(value[0]);
        if (Modules.checkInfor)
        {
            Modules.trophyShow = false;
            Modules.ShowQuickInforBox(transform, transform.GetComponent<ChaConstruction>().GetInforGoods(value[1], chaSelected.GetComponent<ChaController>().inforCharacterNow.experience), Vector2.zero, 300f);
        }else
        {
            if(butClick != null)
            {
                // A skill that is already in use or cooling down, or any skill in AFKMode, is
                // ignored without a message.
                if (!butClick.IsUsing() && !butClick.IsCooldown() && Modules.autoHandle[Modules.indexMyPlayer] != "AFKMode")
                {
                    // The skill routines receive only the button name and the numeric skill id.
                    List<string> valueClick = new List<string>();
                    valueClick.Add(value[0]);
                    valueClick.Add(value[2]);
                    ChaController chaSelectOne = chaSelected.GetComponent<ChaController>();
                    if (chaSelectOne.IsTun())
                    {
                        ShowMessageHit.RunMessageHit(Modules.PointShowMessage(chaSelected), AllTextLanguage.gameAreStunned[Modules.language], new Color(0, 1, 1, 1), 0.9f, true);
                        return;
                    }
                    // The mana cost depends on the skill id and the character's experience. The
                    // stun check comes first, so a stunned character sees only the stun message.
                    if(chaSelectOne.inforCharacterNow.mana < DataSkills.GetNumberSkill(int.Parse(valueClick[1]), chaSelectOne.inforCharacterNow.experience, "Mana"))
                    {
                        ShowMessageHit.RunMessageHit(Modules.PointShowMessage(chaSelected), AllTextLanguage.gameNotEnoughMana[Modules.language], new Color(0, 1, 1, 1), 0.9f, true);
                        return;
                    }

                    // The button is marked in use and its image advanced before the skill calls
                    // run. DataSkills receives the active, target and bullet calls in that order.
                    butClick.SetUsing();
                    butClick.NextImageButton();
                    DataSkills.RunSkillActive(valueClick, chaSelected, Modules.indexMyPlayer, true, 0);
                    DataSkills.CallSkillTarget(valueClick, chaSelected, Modules.indexMyPlayer);
                    DataSkills.CallSkillBullet(valueClick, chaSelected, Modules.indexMyPlayer);
                }
            }
        }
    }
}
