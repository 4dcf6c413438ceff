/*
 * Drives a hero on the authoritative peer, either a bot or a player hero whose usingNow is
 * "AFKMode", through a string state machine polled every timeRequest seconds. statusMain moves
 * between CheckLane, WorkLane and BuyItems, while mesBack records why the hero is retreating. The
 * hero picks a lane route from its team and lane letter and hands the walking to AICreepMove. It
 * weighs nearby enemies against allies to choose between pushing, stepping back along the lane,
 * going home to regenerate, or casting a defensive skill. Bots also walk to shopForest and buy the
 * next items of their build list from Modules. Skill and horse readiness for heroes not controlled
 * by the local UI are tracked here with timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIHeroController : MonoBehaviour {

    public int indexHero;
    public bool isPlayer;
    /// <summary>
    /// A player hero is driven by this script only while usingNow equals "AFKMode".
    /// </summary>
    public string usingNow = "AFKMode";
    public Transform routeHumanTop;
    public Transform routeHumanMid;
    public Transform routeHumanBot;
    public Transform routeDeathTop;
    public Transform routeDeathMid;
    public Transform routeDeathBot;
    public GameObject shopForest;
    public Vector3 pointHome = Vector3.zero;
    public Vector2 timeStart = new Vector2(3, 5);
    public float timeRequest = 1;
    public float radiusRequest = 10;
    public float minPercentHealthRegen = 0.4f;
    public float minHealthRegen = 20;
    public float rangeShop = 3;
    public int timeCheckBuyItem = 15;
    public Vector2 timeStanBuy = new Vector2(1, 2);
    ChaController chaCon;
    AICreepMove aiMove;
    Transform routeMain;
    string statusMain = "CheckLane";
    /// <summary>
    /// There is one flag per skill slot, where true means ready; SetCooldownSkill clears a flag and
    /// a coroutine sets it again.
    /// </summary>
    List<bool> statusCooldownSkill = new List<bool>();
    bool statusCooldownHorse = true;
    /// <summary>
    /// mesBack is empty while the hero works the lane; otherwise it is "Regen", "Attack", "Danger"
    /// or "Skill", and it selects which branch of HandleStatusMain decides the return to the lane.
    /// </summary>
    string mesBack = string.Empty;
    /// <summary>
    /// While maxTimeStan is 0 the hero is still walking to the shop; after arrival it holds the
    /// number of ticks to wait there, and runTimeStan counts those ticks.
    /// </summary>
    int maxTimeStan;
    int runTimeStan;
    /// <summary>
    /// This counter cycles from 0 to timeCheckBuyItem - 1, and a shopping trip is only considered
    /// on the tick when it is 0.
    /// </summary>
    int runTimeBuyItem;
    GameObject itemBuy;
    float goldItemBuy;

    void Start () {
        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
        } else
        {
            if (!Network.isServer)
            {
                return;
            }
        }
        chaCon = transform.GetComponent<ChaController>();
        // Non-heroes, clones carrying SkillClone, and characters whose name is not in
        // Modules.namePlay get no AI; indexHero then indexes the per-player lists in Modules.
        if (chaCon == null || !chaCon.inforCharacterNow.isHero || transform.gameObject.GetComponent<SkillClone>() != null || !Modules.namePlay.Contains(chaCon.inforCharacterNow.name))
        {
            return;
        }
        indexHero = Modules.namePlay.IndexOf(chaCon.inforCharacterNow.name);
        for (int i = 0; i < chaCon.skills.Count; i++)
        {
            statusCooldownSkill.Add(true);
        }
        statusCooldownHorse = true;
        GetLaneMain();
        aiMove = transform.gameObject.GetComponent<AICreepMove>();
        if (aiMove == null)
        {
            // A newly added AICreepMove starts with mesComeBack true, so it stays idle until
            // SetGoToLane calls CancelComeBack. Its Start runs later, so the routePoint set here
            // is the one it reads.
            aiMove = transform.gameObject.AddComponent<AICreepMove>();
            aiMove.routePoint = routeMain;
            aiMove.pointHome = pointHome;
            aiMove.timeBegin = 0;
            aiMove.timeRepeat = 1;
            aiMove.mesComeBack = true;
        }
        // The first tick comes after a random delay between timeStart.x and timeStart.y seconds,
        // which spreads out the ticks of heroes that start together.
        InvokeRepeating("HandleStatusMain", UnityEngine.Random.Range(timeStart.x, timeStart.y), timeRequest);
    }

    void HandleStatusMain()
    {
        if (Modules.gameOver)
        {
            return;
        }
        if (isPlayer && usingNow != "AFKMode")
        {
            return;
        }
        if (statusMain == "CheckLane")
        {
            // CheckLane falls straight into the WorkLane block in the same tick, because
            // statusMain is changed before the next if.
            SetGoToLane();
            aiMove.ResetPath();
            statusMain = "WorkLane";
        }
        if (statusMain == "WorkLane")
        {
            if (!isPlayer)
            {
                // Shopping needs all three: it is the counter's check tick, the build list has
                // steps left, and the next item is affordable. CheckEnoughBuyItem also caches
                // itemBuy and goldItemBuy for the purchase.
                if (runTimeBuyItem == 0 && Modules.runItemUpPlay[indexHero] < Modules.listStepItemUp[Modules.codeItemUpPlay[indexHero]].Count && CheckEnoughBuyItem())
                {
                    statusMain = "BuyItems";
                    // Setting mesComeBack stops AICreepMove's ComeNext from pulling the hero back
                    // onto the lane during the shop trip.
                    aiMove.mesComeBack = true;
                    maxTimeStan = 0;
                    chaCon.MoveObject(shopForest.transform.position, false);
                }
                runTimeBuyItem++;

                if (runTimeBuyItem >= timeCheckBuyItem)
                {
                    runTimeBuyItem = 0;
                }
            }
            if (statusMain != "BuyItems")
            {
                float dangerCheck = 0;
                float safeCheck = 0;
                bool turretAttack = false;
                Collider[] listFind = Physics.OverlapSphere(transform.position, radiusRequest);
                for (int i = 0; i < listFind.Length; i++)
                {
                    ChaController chaLoop = listFind[i].gameObject.GetComponent<ChaController>();
                    if (chaLoop != null)
                    {
                        if (chaLoop.inforCharacterNow.team != chaCon.inforCharacterNow.team)
                        {
                            // An enemy with no target adds danger only when this hero is within
                            // that enemy's fog radius on the ground plane; enemies without
                            // RegisterFogOfWar are ignored.
                            if (chaLoop.dtTruyKich == null)
                            {
                                RegisterFogOfWar findLoop = chaLoop.gameObject.GetComponent<RegisterFogOfWar>();
                                if (findLoop != null)
                                {
                                    if (Vector3.Distance(new Vector3(chaLoop.transform.position.x, 0, chaLoop.transform.position.z), new Vector3(transform.position.x, 0, transform.position.z)) <= findLoop.radiusFog)
                                    {
                                        dangerCheck += GetEvaluateDangerSafe(chaLoop);
                                    }
                                }
                            } else
                            {
                                if (chaLoop.houseType && chaLoop.dtTruyKich == chaCon.gameObject)
                                {
                                    turretAttack = true;
                                }
                                if (chaLoop.dtTruyKich != chaCon.gameObject)
                                {
                                    // An enemy chasing someone else adds danger only when that
                                    // target is below 30% of its full health. A target without a
                                    // ChaController yields (0,0) from GetDataHealth, so it counts
                                    // too.
                                    Vector2 findData = GetDataHealth(chaLoop.dtTruyKich.GetComponent<ChaController>());
                                    if (findData.y < 0.3f)
                                    {
                                        dangerCheck += GetEvaluateDangerSafe(chaLoop);
                                    }
                                } else
                                {
                                    dangerCheck += GetEvaluateDangerSafe(chaLoop);
                                }
                            }
                        } else
                        {
                            // Every non-house ally found by the sphere adds to safety, and that
                            // can include this hero's own collider.
                            if (!chaLoop.houseType)
                            {
                                safeCheck += GetEvaluateDangerSafe(chaLoop);
                            }
                        }
                    }
                }
                Vector2 hpHero = GetDataHealth(chaCon);
                int totalAttack = GetTotalAttackMe();
                // The checks run in priority order: low health sends the hero home to regenerate
                // and try a defensive skill; otherwise, when two or more attackers are marked, or
                // a turret is targeting the hero while it holds fewer than six items, the hero
                // steps back along the lane; otherwise it does the same when danger outweighs
                // safety.
                if (mesBack != "Regen" && (hpHero.x <= minHealthRegen || hpHero.y <= minPercentHealthRegen))
                {
                    mesBack = "Regen";
                    SetBackHome();
                    UsingDefensiveSkills();
                }
                else if (mesBack != "Regen" && (totalAttack > 1 || turretAttack) && chaCon.itemsGame.Count < 6)
                {
                    mesBack = "Attack";
                    SetBackHome(true);
                }
                else if (mesBack != "Regen" && dangerCheck > safeCheck)
                {
                    mesBack = "Danger";
                    SetBackHome(true);
                }
                else if (mesBack == "Regen")
                {
                    // The health needed to leave regeneration depends on distance from home: 90%
                    // of full health near home, but only 50% when more than 15 units away. For
                    // example, 60% health at 20 units sends the hero back to the lane.
                    float valueCheck = 0.9f;
                    float distancePos = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(pointHome.x, 0, pointHome.z));
                    if (distancePos > 15)
                    {
                        valueCheck = 0.5f;
                    }
                    if (hpHero.y >= valueCheck)
                    {
                        SetGoToLane();
                    }
                    else if (dangerCheck > safeCheck)
                    {
                        UsingDefensiveSkills();
                    }
                }
                else if (mesBack == "Attack" || mesBack == "Danger")
                {
                    // Attack and Danger retreats end only when safety at least equals danger; the
                    // hero returns to the lane if its health is above both minimums, and otherwise
                    // goes home to regenerate.
                    if (safeCheck >= dangerCheck)
                    {
                        if (hpHero.x > minHealthRegen && hpHero.y > minPercentHealthRegen)
                        {
                            SetGoToLane();
                        }
                        else
                        {
                            mesBack = "Regen";
                            SetBackHome();
                        }
                    }
                }
                else if(mesBack == "Skill")
                {
                    if (hpHero.y >= 0.5f)
                    {
                        SetGoToLane();
                    }
                    else
                    {
                        mesBack = "Regen";
                        SetBackHome();
                    }
                }
            }
        }
        if (statusMain == "BuyItems")
        {
            // This is the walking phase. The move is reissued whenever the hero has stopped
            // running, and arriving within rangeShop starts the wait.
            if (maxTimeStan == 0)
            {
                if (!chaCon.IsRun())
                {
                    chaCon.MoveObject(shopForest.transform.position, false);
                }
                if (Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(shopForest.transform.position.x, 0, shopForest.transform.position.z)) <= rangeShop)
                {
                    chaCon.SetIdleNow();
                    // Random.Range with floats can return values up to the maximum, so the default
                    // (1, 2) rounds to a wait of 1 or 2 ticks.
                    maxTimeStan = Mathf.RoundToInt(UnityEngine.Random.Range(timeStanBuy.x, timeStanBuy.y));
                    runTimeStan = 0;
                }
            }
            else
            {
                runTimeStan++;
                if (runTimeStan >= maxTimeStan)
                {
                    // Each pass reads the current build step again through CheckEnoughBuyItem, so
                    // several items can be bought in one visit until the list ends or the next
                    // item cannot be afforded.
                    while (Modules.runItemUpPlay[indexHero] < Modules.listStepItemUp[Modules.codeItemUpPlay[indexHero]].Count && CheckEnoughBuyItem())
                    {
                        chaCon.AddItemsGame(itemBuy, null, goldItemBuy, indexHero, false);
                        Modules.runItemUpPlay[indexHero]++;
                    }
                    SetGoToLane();
                    aiMove.ResetPath();
                    statusMain = "WorkLane";
                }
            }
        }
    }

    bool UsingDefensiveSkills()
    {
        bool result = false;
        // Skill ids are tried in this order and only the first usable one is cast; id 5 is cast as
        // a targeted skill at pointHome, and all others as active skills.
        List<int> listHasSkill = new List<int>() { 3, 6, 8, 7, 5, 13 };
        for (int i = 0; i < listHasSkill.Count; i++)
        {
            string nameBut = CheckCanUseSkill(listHasSkill[i]);
            if (nameBut != string.Empty)
            {
                List<string> dataSpell = new List<string>();
                dataSpell.Add(nameBut);
                dataSpell.Add(listHasSkill[i].ToString());
                if (listHasSkill[i] == 5)
                {
                    DataSkills.RunSkillTarget(pointHome, indexHero, chaCon.gameObject.name, nameBut, listHasSkill[i]);
                }
                else
                {
                    DataSkills.RunSkillActive(dataSpell, chaCon.gameObject, indexHero, true, 0);
                }
                // After a cast the hero steps back along the lane with mesBack "Skill"; on the
                // next tick it returns to the lane if at least at 50% health, and otherwise goes
                // home.
                mesBack = "Skill";
                SetBackHome(true);
                result = true;
                break;
            }
        }
        return result;
    }

    float GetEvaluateDangerSafe(ChaController chaConEvaluate)
    {
        float result = 0;
        // The score adds the two buffDame pairs (x with z, y with w), current health and
        // buffArmor, each pair passed through Modules.HandleNumPer; the same score is used for
        // both danger and safety totals.
        result += Modules.HandleNumPer(new Vector2(chaConEvaluate.inforCharacterUse.buffDame.x, chaConEvaluate.inforCharacterUse.buffDame.z));
        result += Modules.HandleNumPer(new Vector2(chaConEvaluate.inforCharacterUse.buffDame.y, chaConEvaluate.inforCharacterUse.buffDame.w));
        result += chaConEvaluate.inforCharacterNow.health;
        result += Modules.HandleNumPer(new Vector2(chaConEvaluate.inforCharacterUse.buffArmor.x, chaConEvaluate.inforCharacterUse.buffArmor.y));
        return result;
    }

    void GetLaneMain()
    {
        int teamHero = chaCon.inforCharacterNow.team;
        // Team 1 uses the Human routes and any other team uses the Death routes. The lane letter
        // "M" means mid, "T" means top, and any other value means bot.
        string laneHero = Modules.lanePlay[indexHero];
        routeMain = routeHumanMid;
        if (teamHero == 1)
        {
            if (laneHero == "M")
            {
                routeMain = routeHumanMid;
            }
            else if (laneHero == "T")
            {
                routeMain = routeHumanTop;
            }
            else
            {
                routeMain = routeHumanBot;
            }
        } else
        {
            if (laneHero == "M")
            {
                routeMain = routeDeathMid;
            }
            else if (laneHero == "T")
            {
                routeMain = routeDeathTop;
            }
            else
            {
                routeMain = routeDeathBot;
            }
        }
    }

    public bool UsingHorse(bool upHorse)
    {
        bool result = false;
        // This returns false without trying when the hero has no horse, when upHorse is false, or
        // when IsTun reports true.
        if (chaCon.horse == null || !upHorse || chaCon.IsTun())
        {
            return result;
        }
        if (isPlayer)
        {
            // The local player's hero is limited by the UI horse button's cooldown; other players'
            // heroes and bots use statusCooldownHorse.
            if (indexHero == Modules.indexMyPlayer)
            {
                Buttons checkButton = Modules.GetButtonClick("InGameButHorse");
                if (checkButton != null && !checkButton.IsCooldown())
                {
                    chaCon.CuoiNgua();
                    checkButton.SetButtonCooldown(chaCon.horse.GetComponent<HorseEquip>().cooldown);
                    result = true;
                }
            }
            else
            {
                if (statusCooldownHorse)
                {
                    chaCon.CuoiNgua();
                    SetCooldownHorse(chaCon.horse.GetComponent<HorseEquip>().cooldown);
                    result = true;
                }
            }
        }
        else
        {
            if (statusCooldownHorse)
            {
                chaCon.CuoiNgua();
                SetCooldownHorse(chaCon.horse.GetComponent<HorseEquip>().cooldown);
                result = true;
            }
        }
        return result;
    }

    void SetBackHome(bool onLane = false)
    {
        if (onLane)
        {
            aiMove.ComeBack();
        } else
        {
            // A full retreat drops the current target, parks AICreepMove, mounts if not already
            // mounted, and walks home unless already within 0.5 units of pointHome.
            chaCon.objectAttackMe = null;
            chaCon.CancelTarget();
            aiMove.ResetPath();
            aiMove.mesComeBack = true;
            UsingHorse(!chaCon.IsOnHorse());
            if (Vector3.Distance(pointHome, transform.position) > 0.5f)
            {
                chaCon.MoveObject(pointHome, false);
            }
        }
    }

    void SetGoToLane()
    {
        // Clearing mesBack and calling CancelComeBack lets ComeNext resume from the waypoint after
        // the nearest one; the hero only tries to mount when within 10 units of home.
        mesBack = string.Empty;
        aiMove.CancelComeBack();
        float distancePos = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(pointHome.x, 0, pointHome.z));
        if (distancePos < 10)
        {          
            UsingHorse(!chaCon.IsOnHorse());
        }
    }

    int GetTotalAttackMe()
    {
        int result = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            // This counts direct children whose names start with "DiemNgam" and are longer than 8
            // characters, so a child named exactly "DiemNgam" is not counted.
            if (transform.GetChild(i).name.Length > 8)
            {
                if (transform.GetChild(i).name.Substring(0, 8) == "DiemNgam")
                {
                    result++;
                }
            }
        }
        return result;
    }

    Vector2 GetDataHealth(ChaController chaInput)
    {
        Vector2 result = Vector2.zero;
        if (chaInput != null)
        {
            // x is current health and y is current health divided by HandleNumPer of buffHealth;
            // the callers compare y against fractions such as 0.3, 0.4, 0.5 and 0.9. A null
            // character gives (0,0).
            result = new Vector2(chaInput.inforCharacterNow.health, chaInput.inforCharacterNow.health / Modules.HandleNumPer(chaInput.inforCharacterUse.buffHealth));
        }
        return result;
    }

    bool CheckEnoughBuyItem()
    {
        bool result = false;
        itemBuy = GetItemBuyNow();
        goldItemBuy = itemBuy.GetComponent<EquipInGame>().costMe;
        if (Modules.moneyPlay[indexHero] >= goldItemBuy)
        {
            result = true;
        }
        return result;
    }

    GameObject GetItemBuyNow()
    {
        GameObject result = null;
        if (shopForest == null)
        {
            return result;
        }
        ChaController shopCon = shopForest.GetComponent<ChaController>();
        foreach (GameObject item in shopCon.itemsGame)
        {
            // The item is chosen by matching EquipInGame.id against the step runItemUpPlay of the
            // build list selected by codeItemUpPlay for this hero, searching the shop's itemsGame
            // in order.
            if (item.GetComponent<EquipInGame>().id == Modules.listStepItemUp[Modules.codeItemUpPlay[indexHero]][Modules.runItemUpPlay[indexHero]])
            {
                result = item;
                break;
            }
        }
        return result;
    }

    public string CheckCanUseSkill(int idSkill)
    {
        string result = string.Empty;
        int indexHas = -1;
        string butNameUsing = string.Empty;
        for (int i = 0; i < chaCon.skills.Count; i++)
        {
            if (chaCon.skills[i].GetComponent<SkillEquip>().idSkill == idSkill)
            {
                indexHas = i;
                // The first slot holding idSkill is used, and its button name counts slots from 1.
                butNameUsing = "InGameButSkill" + (i + 1).ToString();
                break;
            }
        }
        if (indexHas > -1)
        {
            // There are three schemes. The local player's hero returns the UI button name and is
            // gated by that button's state. Other players' heroes return "ClientAI" plus the slot,
            // and bots return "SkillAI" plus the slot; both of these are gated by
            // statusCooldownSkill. Every scheme also requires IsTun to be false and enough mana as
            // given by DataSkills. An empty string means the skill cannot be used now.
            if (isPlayer)
            {
                if (indexHero == Modules.indexMyPlayer)
                {
                    result = butNameUsing;
                    Buttons checkButton = Modules.GetButtonClick(butNameUsing);
                    if (checkButton == null || checkButton.IsUsing() || checkButton.IsCooldown() || chaCon.IsTun() || chaCon.inforCharacterNow.mana < DataSkills.GetNumberSkill(idSkill, chaCon.inforCharacterNow.experience, "Mana"))
                    {
                        result = string.Empty;
                    }
                }
                else
                {
                    result = "ClientAI" + indexHas.ToString();
                    if (!statusCooldownSkill[indexHas] || chaCon.IsTun() || chaCon.inforCharacterNow.mana < DataSkills.GetNumberSkill(idSkill, chaCon.inforCharacterNow.experience, "Mana"))
                    {
                        result = string.Empty;
                    }
                }
            }
            else
            {
                result = "SkillAI" + indexHas.ToString();
                if (!statusCooldownSkill[indexHas] || chaCon.IsTun() || chaCon.inforCharacterNow.mana < DataSkills.GetNumberSkill(idSkill, chaCon.inforCharacterNow.experience, "Mana"))
                {
                    result = string.Empty;
                }
            }
        }
        return result;
    }

    public void SetCooldownSkill(int indexSkill, int cooldown)
    {
        // The slot is marked busy at once, and UpdateCooldownSkill frees it after cooldown
        // seconds.
        statusCooldownSkill[indexSkill] = false;
        StartCoroutine(UpdateCooldownSkill(indexSkill, cooldown));
    }

    // Each skill is freed by its own timer.
    System.Collections.IEnumerator UpdateCooldownSkill(int indexSkill, int cooldown)
    {
        yield return new WaitForSeconds(cooldown);
        statusCooldownSkill[indexSkill] = true;
    }

    public void SetCooldownHorse(int cooldown)
    {
        statusCooldownHorse = false;
        // The flag is restored by UpdateCooldownHorse after cooldown seconds; CancelInvoke in
        // OnDestroy also cancels this pending call.
        Invoke("UpdateCooldownHorse", cooldown);
    }

    void UpdateCooldownHorse()
    {
        statusCooldownHorse = true;
    }

    public void SetAFKMode()
    {
        // The next tick goes through CheckLane again, which re-issues the lane command and
        // restarts the route from its first waypoint.
        statusMain = "CheckLane";
    }


    public void RemoveAFKMode()
    {
        if (aiMove != null)
        {
            // Parking AICreepMove and idling the hero stops this AI's movement before DataSkills
            // refreshes the skill status for this hero.
            aiMove.mesComeBack = true;
        }
        chaCon.SetIdleNow();
        DataSkills.UpdateStatusSkill(null, null, indexHero, false, false);
    }

    void OnDestroy()
    {
        CancelInvoke();
    }

}
