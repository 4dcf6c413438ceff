/*
 * A projectile whose flight and hit resolution run only on the authority: the Photon master client
 * in online mode, or the Unity Network server otherwise. Other peers only ease the bullet toward
 * positions passed to SetValueMove. Shoot sets the step length, the step budget and the run
 * animation. It then either resolves an immediate hit or lets FixedUpdate move the bullet one
 * fixed step at a time, raycasting ahead or homing on dtDiemNgam. A contact sets bDestroy, and the
 * next step calls HandleBulletHit. That method applies misses, damage, regen, slows, skill effects
 * and kill rewards, then DestroyBullet sends the outcome to other peers by RPC and destroys the
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a collider tag with an effect prefab; HandleBulletHit spawns the effect of the first entry
/// whose tagName equals the hit object's tag, and the attribute lets the list be edited in the
/// inspector.
/// </summary>
[System.Serializable]
public class EffectColliderTag
{
    public string tagName;
    public Transform effectRun;
    public EffectColliderTag(string tagNameInput, Transform effectRunInput)
    {
        tagName = tagNameInput;
        effectRun = effectRunInput;
    }
}

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Looked up again in Shoot and SetCodeSynAni rather than cached at startup.
    /// </summary>
    private Animation aniBullet;
    public AnimationClip aniRun;
    /// <summary>
    /// Flat amount added to the scaled base step length in Shoot.
    /// </summary>
    public float moreSpeed;
    /// <summary>
    /// World units moved per FixedUpdate step; Shoot overwrites this starting value before the
    /// bullet moves.
    /// </summary>
    public float runSpeed = 0.1f;
    public float speedMin = 0.1f;
    /// <summary>
    /// Lower bound for runSpeed, so a small tiLeSpeed cannot leave the bullet creeping or make the
    /// step count blow up.
    /// </summary>
    public float speedLimit = 0.06f;
    /// <summary>
    /// Total travel distance, turned into a step budget by dividing it by runSpeed.
    /// </summary>
    public float maxRange = 10f;
    /// <summary>
    /// Horizontal distance to dtTruyKich under which Shoot resolves the hit at once instead of
    /// flying.
    /// </summary>
    public float minRange = 1f;
    [HideInInspector]
    public Vector2 damage = new Vector2(0f, 0f);
    [HideInInspector]
    public bool truyKich = true;
    [HideInInspector]
    public float tiLeSpeed = 1f;
    /// <summary>
    /// When true, the raycast ignores characters on the shooter's team and characters that cannot
    /// be attacked.
    /// </summary>
    public bool checkTeam = true;
    public List<EffectColliderTag> effectCollider = new List<EffectColliderTag>();
    private bool canMove;
    /// <summary>
    /// Step budget from Shoot; dSoBuocDi counts the steps taken against it.
    /// </summary>
    private int soBuocDi;
    private int dSoBuocDi;
    private RaycastHit hit;
    [HideInInspector]
    public GameObject dtShoot;
    [HideInInspector]
    public GameObject dtTruyKich;
    [HideInInspector]
    public GameObject dtDiemNgam;
    private GameObject parentOldDiemNgam;
    /// <summary>
    /// Set equal to runSpeed in Shoot, and used both as the raycast length and as the arrival
    /// distance to dtDiemNgam.
    /// </summary>
    private float khoangCachDo;
    /// <summary>
    /// Marks a contact found this step, to be resolved on the next FixedUpdate.
    /// </summary>
    private bool bDestroy;
    /// <summary>
    /// Raycast contact point; the bullet is snapped there when something blocks it.
    /// </summary>
    private Vector3 viTriVaCham;
    [HideInInspector]
    public LayerMask colliderObj;
    private GameObject vtVaCham;
    [HideInInspector]
    public Vector3 pointStart;
    public AudioClip audioShoot;
    private Vector3 realPoint;
    private Quaternion realRotate;
    [HideInInspector]
    public int codeSkill = -1;
    /// <summary>
    /// Stays false until the first SetValueMove, so a non-authority bullet is not pulled toward the
    /// zero vector before data arrives.
    /// </summary>
    private bool usingSmooth;
    /// <summary>
    /// Current animation speed, sent over the network as an integer scaled by 10000.
    /// </summary>
    private float speedAniBullet = 1;

    /// <summary>
    /// Called on non-authority peers with the authority's transform; Update then eases the bullet
    /// toward these values.
    /// </summary>
    public void SetValueMove(Vector3 newPoint, Quaternion newRotate)
    {
        realPoint = newPoint;
        realRotate = newRotate;

        usingSmooth = true;
    }

    void Update()
    {
        // The authority moves the bullet in FixedUpdate, so it skips smoothing; every other peer
        // smooths.
        if (Modules.onlineMode)
        {
            if (PhotonNetwork.isMasterClient)
                return;

            UpdateTransform();
        }
        else
        {
            if (Network.isServer)
                return;

            UpdateTransform();
        }
    }

    /// <summary>
    /// Each frame closes the fraction Modules.timeSmooth of the remaining gap. For example, a
    /// fraction of 0.5 would take a 4 unit gap to 2, then to 1, approaching without overshoot.
    /// </summary>
    void UpdateTransform()
    {
        if (!usingSmooth)
            return;

        if (transform.position != realPoint)
            transform.position = Vector3.Lerp(transform.position, realPoint, Modules.timeSmooth);

        if (transform.rotation != realRotate)
            transform.rotation = Quaternion.Lerp(transform.rotation, realRotate, Modules.timeSmooth);
    }

    /// <summary>
    /// Receives the animation speed as an integer scaled by 10000, so 15000 gives 1.5. The clip
    /// restarts only when the value actually changes, so repeated syncs with the same value do not
    /// restart it.
    /// </summary>
    public void SetCodeSynAni(int speedBullet)
    {
        float tiLeTocDo = 1f;
        tiLeTocDo = (float)speedBullet / (float)10000;

        bool bChangeValue = false;
        if (speedAniBullet != tiLeTocDo)
        {
            bChangeValue = true;
            speedAniBullet = tiLeTocDo;
        }

        if (!bChangeValue)
            return;

        aniBullet = transform.GetComponent<Animation>();
        aniBullet[aniRun.name].speed = speedAniBullet;
        aniBullet.Play(aniRun.name);
    }

    /// <summary>
    /// Inverse of SetCodeSynAni: 1.5 becomes 15000, and rounding keeps four decimal places of
    /// precision.
    /// </summary>
    public int GetCodeSynAni()
    {
        return Mathf.RoundToInt(speedAniBullet * 10000);
    }

    public void Shoot()
    {
        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
                return;
        }
        else
        {
            if (!Network.isServer)
                return;
        }

        // Worked example: tiLeSpeed 1, speedMin 0.1 and moreSpeed 0 give 0.1. With tiLeSpeed 0.5
        // the result is 0.05, which is not above speedLimit 0.06, so 0.06 is used.
        runSpeed = tiLeSpeed * speedMin + moreSpeed;
        if (runSpeed <= speedLimit)
            runSpeed = speedLimit;

        // With maxRange 10 and runSpeed 0.1 this gives 100 steps; the cast truncates, so 10 / 0.06
        // gives 166.
        soBuocDi = (int)(maxRange / runSpeed);

        aniBullet = transform.GetComponent<Animation>();
        if (aniBullet != null)
        {
            speedAniBullet = tiLeSpeed;
            aniBullet[aniRun.name].speed = speedAniBullet;
            aniBullet.Play(aniRun.name);
        }

        khoangCachDo = runSpeed;
        // dtDiemNgam and its parent must be assigned before Shoot, since the parent is read here
        // without a check.
        parentOldDiemNgam = dtDiemNgam.transform.parent.gameObject;
        // With no dtTruyKich, canMove is not set here, so FixedUpdate does not move this bullet.
        if (dtTruyKich != null)
        {
            // Measures distance on the ground plane only. A target at (3, 5, 4) seen from (0, 0,
            // 0) is 5 away whatever the height, so with minRange 1 the bullet flies.
            if (Vector3.Distance(new Vector3(dtTruyKich.transform.position.x, 0f, dtTruyKich.transform.position.z),
                new Vector3(this.transform.position.x, 0f,
                this.transform.position.z)) <= minRange)
            {
                HandleBulletHit(dtTruyKich);
            }
            else
            {
                dSoBuocDi = 0;
                canMove = true;
            }
        }
    }

    void HandleBulletHit(GameObject colliderHit)
    {
        // Once the game is over, no hit is resolved and DestroyBullet is not called from here.
        if (Modules.gameOver)
            return;

        // These checks look at the intended target dtTruyKich, not the object actually struck. A
        // dead or unattackable target, or one on the shooter's team, discards the bullet with no
        // effect, and the same-team case also clears the shooter's target.
        if (dtTruyKich != null)
        {
            ChaController chaConHit = dtTruyKich.GetComponent<ChaController>();
            if (chaConHit != null)
            {
                if (chaConHit.bDeath || !chaConHit.inforCharacterNow.allowAtk)
                {
                    DestroyBullet("NULL", "NULL", 0, false, Vector3.zero, 0f, false, 0, 0, -1, -1);
                    return;
                }

                if (dtShoot != null)
                {
                    ChaController chaConShooter = dtShoot.GetComponent<ChaController>();
                    if (chaConShooter != null)
                    {
                        if (chaConShooter.inforCharacterNow.team == chaConHit.inforCharacterNow.team)
                        {
                            chaConShooter.CancelTarget();
                            DestroyBullet("NULL", "NULL", 0, false, Vector3.zero, 0f, false, 0, 0, -1, -1);
                            return;
                        }
                    }
                }
            }
        }

        // Default outcome sent through DestroyBullet: "NULL" names and -1 codes mean no target, no
        // team change and no slow-damage skill.
        string attackObj = "NULL", shooterObj = "NULL";
        int indexEffect = 0;

        bool mesMiss = false;
        Vector3 pointShowShooter = Vector3.zero;
        float totalXdame = 0;

        bool lastHit = false;
        int indexBonus = 0;
        int bonusMoney = 0;
        int changeTeam = -1;
        int codeSlowDamage = -1;

        // With no object hit, everything below is skipped and the bullet is destroyed with the
        // default outcome.
        if (colliderHit != null)
        {
            attackObj = colliderHit.name;
            ChaController chaConDamage = colliderHit.GetComponent<ChaController>();
            ChaController chaConShoot = null;
            if (dtShoot != null)
            {
                shooterObj = dtShoot.name;
                chaConShoot = dtShoot.GetComponent<ChaController>();
            }

            // If the launch point lies horizontally farther from Roshan's origin than
            // radiusMaxAround, buonMiss becomes 100. The roll below is at most 99, so that hit
            // always misses.
            float buonMiss = 0f;
            AIRoshanMove aiRoshan = colliderHit.GetComponent<AIRoshanMove>();
            if (aiRoshan != null)
            {
                float distanceAround = Vector3.Distance(new Vector3(this.pointStart.x, 0f, this.pointStart.z),
                    new Vector3(aiRoshan.positionOrigin.x, 0f, aiRoshan.positionOrigin.z));
                if (distanceAround > aiRoshan.radiusMaxAround)
                    buonMiss = 100f;
            }

            if (chaConDamage != null)
            {
                // Skill bullets ignore the target's buffMiss, but the Roshan range miss still
                // applies.
                float percentMiss = chaConDamage.inforCharacterUse.buffMiss;
                if (codeSkill != -1) percentMiss = 0f;
                // The integer overload returns 0 to 99, so a buffMiss of 25 misses on rolls 0 to
                // 24, a 25 percent chance.
                float random = Random.Range(0, 100);
                if (random < (percentMiss + buonMiss))
                {
                    if (chaConShoot != null)
                    {
                        // mesMiss is set only when the shooter is shown; it later suppresses the
                        // hit effect and tells peers to show the miss.
                        pointShowShooter = Modules.PointShowMessage(dtShoot);
                        if (chaConShoot.inforCharacterNow.show)
                        {
                            mesMiss = true;
                            ShowMessageHit.RunMessageHit(pointShowShooter,
                                AllTextLanguage.gameMessageMiss[Modules.language],
                                new Color(1f, 0f, 0f, 1f), 0.9f, true);
                        }
                    }
                }
                else
                {
                    // Regen on hit, critical damage and on-hit slows apply only to normal attacks
                    // with a known shooter.
                    float extraDame = 0;
                    if (chaConShoot != null && codeSkill == -1)
                    {
                        // Adds a flat x plus y percent of maximum health, capped at the maximum.
                        // For example, x 5, y 2 and a maximum of 500 heal 15, never past 500. Mana
                        // below works the same way.
                        float maxHealthValue = Modules.HandleNumPer(chaConShoot.inforCharacterUse.buffHealth);
                        chaConShoot.inforCharacterNow.health += chaConShoot.inforCharacterUse.buffRegenHealthHit.x +
                            chaConShoot.inforCharacterUse.buffRegenHealthHit.y * maxHealthValue / 100f;
                        if (chaConShoot.inforCharacterNow.health > maxHealthValue)
                            chaConShoot.inforCharacterNow.health = maxHealthValue;

                        float maxManaValue = Modules.HandleNumPer(chaConShoot.inforCharacterUse.buffMana);
                        chaConShoot.inforCharacterNow.mana += chaConShoot.inforCharacterUse.buffRegenManaHit.x +
                            chaConShoot.inforCharacterUse.buffRegenManaHit.y * maxManaValue / 100f;
                        if (chaConShoot.inforCharacterNow.mana > maxManaValue)
                            chaConShoot.inforCharacterNow.mana = maxManaValue;

                        // buffXdame.y is the percent chance and buffXdame.x the damage added on
                        // success; extraDame above 0 marks the hit as critical.
                        float randomCrit = Random.Range(0, 100);
                        if (randomCrit < chaConShoot.inforCharacterUse.buffXdame.y) extraDame = chaConShoot.inforCharacterUse.buffXdame.x;

                        if (chaConShoot.inforCharacterUse.buffSlowRun != Vector3.zero)
                        {//target, value
                            SetSlowRun(chaConDamage, chaConShoot.inforCharacterUse.buffSlowRun);
                        }

                        if (chaConShoot.inforCharacterUse.buffSlowAttack != Vector3.zero)
                        {//target, value
                            SetSlowAttack(chaConDamage, chaConShoot.inforCharacterUse.buffSlowAttack);
                        }
                    }

                    // Skill 1 puts the "SlowAll" table value, times 100, in y of both slows with 1
                    // in z. Skill 4 below puts 100 in y and the "TimeTun" value in z.
                    if (codeSkill == 1 && chaConShoot != null)
                    {
                        float valueSlowAll = DataSkills.GetNumberSkill(codeSkill,
                        chaConShoot.inforCharacterNow.experience, "SlowAll") * 100f;
                        SetSlowRun(chaConDamage, new Vector3(0f, valueSlowAll, 1f));
                        SetSlowAttack(chaConDamage, new Vector3(0f, valueSlowAll, 1f));
                    }

                    if (codeSkill == 4 && chaConShoot != null)
                    {
                        float timeTun = DataSkills.GetNumberSkill(codeSkill,
                        chaConShoot.inforCharacterNow.experience, "TimeTun");
                        SetSlowRun(chaConDamage, new Vector3(0f, 100f, timeTun));
                        SetSlowAttack(chaConDamage, new Vector3(0f, 100f, timeTun));
                    }

                    // Skill 12 attaches SkillSlowDamage only to non-house targets, while skill 14
                    // below attaches it to any target. codeSlowDamage tells peers which skill was
                    // applied, and IndexOf gives -1 when the shooter's name is not in namePlay.
                    if (codeSkill == 12 && chaConShoot != null)
                    {
                        if (!chaConDamage.houseType)
                        {
                            codeSlowDamage = codeSkill;

                            SkillSlowDamage skSlowDame = chaConDamage.gameObject.AddComponent<SkillSlowDamage>();
                            skSlowDame.chaConHit = chaConDamage;
                            skSlowDame.chaConShoot = chaConShoot;
                            skSlowDame.indexPlayer = Modules.namePlay.IndexOf(chaConShoot.inforCharacterNow.name);
                            skSlowDame.idSkill = codeSkill;
                            skSlowDame.effectSkill = DataSkills.GetBulletSkill(codeSkill, null)[1];
                        }
                    }

                    if (codeSkill == 14 && chaConShoot != null)
                    {
                        codeSlowDamage = codeSkill;

                        SkillSlowDamage skSlowDame = chaConDamage.gameObject.AddComponent<SkillSlowDamage>();
                        skSlowDame.chaConHit = chaConDamage;
                        skSlowDame.chaConShoot = chaConShoot;
                        skSlowDame.indexPlayer = Modules.namePlay.IndexOf(chaConShoot.inforCharacterNow.name);
                        skSlowDame.idSkill = codeSkill;
                        skSlowDame.effectSkill = DataSkills.GetBulletSkill(codeSkill, null)[1];
                    }

                    // Skill 11 does no damage at all, because the damage branch is the else of
                    // this test. It converts a non-hero, non-house, non-Roshan target that has fog
                    // registration on both sides, copying the shooter's team, name and active
                    // flag.
                    if (codeSkill == 11)
                    {
                        if (chaConShoot != null
                        && !chaConDamage.inforCharacterNow.isHero
                        && !chaConDamage.houseType
                        && chaConDamage.gameObject.GetComponent<AIRoshanMove>() == null)
                        {
                            RegisterFogOfWar rgfogDamage = chaConDamage.gameObject.GetComponent<RegisterFogOfWar>();
                            RegisterFogOfWar rgfogShoot = chaConShoot.gameObject.GetComponent<RegisterFogOfWar>();
                            if (chaConShoot != null && rgfogDamage != null && rgfogShoot != null)
                            {
                                changeTeam = chaConShoot.inforCharacterNow.team;
                                chaConDamage.inforCharacterNow.team = changeTeam;
                                chaConDamage.inforCharacterNow.name = chaConShoot.inforCharacterNow.name;
                                chaConDamage.inforCharacterNow.active = chaConShoot.inforCharacterNow.active;
                                chaConDamage.layerCopy = LayerMask.NameToLayer("MCG-Character");

                                // A shown unit goes to "MCG-Character" if it is active or not on
                                // the local player's team, and otherwise takes the shooter's
                                // layer. A hidden unit on the local team gets "MCG-Character" when
                                // active and "MCG-Select" when not, while other teams get
                                // "Default".
                                if (chaConDamage.inforCharacterNow.show)
                                {
                                    if (chaConDamage.inforCharacterNow.active ||
                                        chaConDamage.inforCharacterNow.team != Modules.teamPlay[Modules.indexMyPlayer])
                                    {
                                        chaConDamage.gameObject.layer = LayerMask.NameToLayer("MCG-Character");
                                    }
                                    else
                                    {
                                        chaConDamage.gameObject.layer = chaConShoot.gameObject.layer;
                                    }
                                }
                                else
                                {
                                    if (chaConDamage.inforCharacterNow.team == Modules.teamPlay[Modules.indexMyPlayer])
                                    {
                                        if (chaConDamage.inforCharacterNow.active)
                                        {
                                            chaConDamage.gameObject.layer = LayerMask.NameToLayer("MCG-Character");
                                        }
                                        else
                                        {
                                            chaConDamage.gameObject.layer = LayerMask.NameToLayer("MCG-Select");
                                        }
                                    }
                                    else
                                    {
                                        chaConDamage.gameObject.layer = LayerMask.NameToLayer("Default");
                                    }
                                }

                                rgfogDamage.numberTeam = changeTeam;

                                // Both sides drop their current targets so neither keeps attacking
                                // under the old team assignment.
                                chaConDamage.CancelTarget();
                                chaConShoot.CancelTarget();

                                // Existing creep AI and any earlier SkillBrainwash are removed, so
                                // only the fresh SkillBrainwash, tied to this shooter, drives the
                                // unit.
                                if (chaConDamage.GetComponent<AICreepMove>() != null)
                                    Destroy(chaConDamage.GetComponent<AICreepMove>());
                                if (chaConDamage.GetComponent<AICreepForestMove>() != null)
                                    Destroy(chaConDamage.GetComponent<AICreepForestMove>());
                                if (chaConDamage.GetComponent<SkillBrainwash>() != null)
                                    Destroy(chaConDamage.GetComponent<SkillBrainwash>());

                                SkillBrainwash skBrainwash = chaConDamage.gameObject.AddComponent<SkillBrainwash>();
                                skBrainwash.chaCon = chaConShoot;
                            }
                        }
                    }
                    else
                    {
                        // Runs for every codeSkill other than 11, including normal attacks. A
                        // target SkillClone value of 0 or below is treated as 1 so the division
                        // later is safe.
                        float percentReal = 1f;
                        if (chaConDamage.gameObject.GetComponent<SkillClone>() != null)
                            percentReal = chaConDamage.gameObject.GetComponent<SkillClone>().GetPercentReal();
                        if (percentReal <= 0) percentReal = 1f;
                        if (chaConShoot != null && dtShoot.gameObject.GetComponent<SkillClone>() != null)
                        {
                            float percentEffect = dtShoot.gameObject.GetComponent<SkillClone>().GetPercentReal();
                            // A cloned shooter scales the stored damage field itself, not just
                            // this hit.
                            damage = new Vector2(damage.x * percentEffect, damage.y * percentEffect);
                        }

                        float valueArmor = Modules.HandleNumPer(chaConDamage.inforCharacterUse.buffArmor);
                        // The integer roll spans Floor(x) to Ceil(y) inclusive, so damage (10.5,
                        // 14.2) rolls 10 to 15. The armor term reduces to valueArmor times
                        // percentReal, so a roll of 12, armor 4 and percentReal 0.5 gives 12 - 2 =
                        // 10 before the minimum floor.
                        float damageHit = Random.Range(Mathf.FloorToInt(damage.x), Mathf.CeilToInt(damage.y) + 1)
                            + extraDame - (valueArmor - valueArmor * (1 - percentReal));
                        if (damageHit < Modules.minDameAttack)
                        {
                            damageHit = Modules.minDameAttack;
                        }

                        // Skill bullets replace the computed value, including the minimum floor,
                        // with the skill's table damage at the shooter's tier; with the shooter
                        // gone, the computed value stays.
                        if (codeSkill != -1 && chaConShoot != null)
                        {
                            damageHit = DataSkills.GetNumberSkill(codeSkill,
                            chaConShoot.inforCharacterNow.experience, "Damage");
                        }

                        // Dividing by percentReal makes partial clones take more. Continuing the
                        // example, 10 / 0.5 removes 20 health.
                        chaConDamage.inforCharacterNow.health -= damageHit / percentReal;

                        // totalXdame is filled only on a critical hit and is shown with "!" when
                        // the target is visible.
                        if (extraDame > 0)
                            totalXdame = damageHit;

                        if (chaConDamage.inforCharacterNow.show)
                        {
                            if (extraDame > 0)
                            {
                                ShowMessageHit.RunMessageHit(gameObject.transform.position, totalXdame + "!",
                                        new Color(1f, 0f, 0f, 1f), 0.9f, true);
                            }
                        }

                        if (chaConShoot != null)
                        {
                            pointShowShooter = Modules.PointShowMessage(dtShoot);
                            if (chaConDamage.CheckIsDeath())
                            {
                                // Rewards go only to shooters whose name is in Modules.namePlay.
                                // They receive gold, experience if the shooter is a hero, and a
                                // trophy count, and the gold popup appears only for the local
                                // player.
                                if (Modules.namePlay.Contains(chaConShoot.inforCharacterNow.name))
                                {
                                    lastHit = true;
                                    bonusMoney = Mathf.RoundToInt(
                                        Random.Range(chaConDamage.inforCharacterNow.bonusMoney.x,
                                        chaConDamage.inforCharacterNow.bonusMoney.y)
                                        + Modules.GetExtendGoldKill(chaConDamage));
                                    int expBonus = Mathf.RoundToInt(
                                        Random.Range(chaConDamage.inforCharacterNow.bonusExp.x,
                                        chaConDamage.inforCharacterNow.bonusExp.y)
                                        + Modules.GetExtendExpKill(chaConDamage));

                                    if (chaConShoot.inforCharacterNow.isHero)
                                    {
                                        chaConShoot.inforCharacterNow.experience += expBonus;
                                    }

                                    indexBonus = Modules.namePlay.IndexOf(chaConShoot.inforCharacterNow.name);
                                    Modules.moneyPlay[indexBonus] += bonusMoney;
                                    if (indexBonus == Modules.indexMyPlayer)
                                        ShowMessageHit.RunMessageHit(pointShowShooter, "+" + bonusMoney.ToString(), new Color(1f, 1f, 0f, 1f), 0.9f, true);

                                    // Clones count as creep kills even when they copy a hero.
                                    if (chaConDamage.inforCharacterNow.isHero && chaConDamage.transform.GetComponent<SkillClone>() == null)
                                    {
                                        Modules.inforTrophy[indexBonus].killHero += 1;
                                    }
                                    else
                                    {
                                        Modules.inforTrophy[indexBonus].killCreep += 1;
                                    }
                                }

                                // The announcement fires for any non-clone hero death, rewarded or
                                // not. It is red when the victim is on the local team and yellow
                                // otherwise, and the killer is shown as a tower, Roshan or creep
                                // label unless it is a hero.
                                if (chaConDamage.inforCharacterNow.isHero && chaConDamage.transform.GetComponent<SkillClone>() == null)
                                {
                                    Color colorMes = Color.yellow;
                                    if (chaConDamage.inforCharacterNow.team == Modules.teamPlay[Modules.indexMyPlayer])
                                    {
                                        colorMes = Color.red;
                                    }

                                    string creepName = chaConShoot.inforCharacterNow.name;
                                    if (chaConShoot.houseType)
                                    {
                                        creepName = AllTextLanguage.gameNameKillTower[Modules.language];
                                    }
                                    else
                                    {
                                        if (chaConShoot.GetComponent<AIRoshanMove>() != null)
                                        {
                                            creepName = AllTextLanguage.gameNameKillRoshan[Modules.language];
                                        }
                                        else
                                        {
                                            if (!chaConShoot.inforCharacterNow.isHero)
                                            {
                                                creepName = AllTextLanguage.gameNameKillCreep[Modules.language];
                                            }
                                        }
                                    }

                                    string mesHasBeenKill = chaConDamage.inforCharacterNow.name + " " + AllTextLanguage.gameMessageHasBeen[Modules.language]
                                        + " " + creepName + " " + AllTextLanguage.gameMessageKill[Modules.language] + "!";
                                    ShowMessageButton.RunMessageButton(mesHasBeenKill, colorMes, 1.9f);

                                    // The same message is forwarded to other peers over whichever
                                    // network layer is in use.
                                    if (Modules.onlineMode)
                                    {
                                        if (Modules.networkManager != null)
                                        {
                                            Modules.networkManager.gameObject.GetComponent<PhotonView>().RPC("SendHeroHasBeenKillP",
                                                PhotonTargets.Others, new object[] { chaConDamage.inforCharacterNow.team, mesHasBeenKill });
                                        }
                                    }
                                    else
                                    {
                                        if (Modules.networkManager != null)
                                        {
                                            Modules.networkManager.GetComponent<NetworkView>().RPC("SendHeroHasBeenKill", RPCMode.Others,
                                                chaConDamage.inforCharacterNow.team, mesHasBeenKill);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Records the shooter as this unit's attacker only if none is set yet, and never
                // for skill 11.
                if (dtShoot != null && chaConDamage.objectAttackMe == null && codeSkill != 11)
                    chaConDamage.objectAttackMe = dtShoot;
            }

            // Spawns the effect of the first tag match when no miss message was shown and the
            // bullet is visible to the camera. The effect needs the target or the shooter to be
            // shown, and the loop stops at that match even when nothing is spawned.
            if (!mesMiss && Modules.InCameraCanSee(this.transform.position))
            {
                for (int i = 0; i < effectCollider.Count; i++)
                {
                    if (effectCollider[i].tagName == colliderHit.tag.ToString())
                    {
                        indexEffect = i;
                        bool canShow = false;
                        if (effectCollider[i] != null)
                        {
                            if (chaConDamage != null && chaConDamage.inforCharacterNow.show)
                            {
                                canShow = true;
                            }

                            if (!canShow && chaConShoot != null && chaConShoot.inforCharacterNow.show)
                            {
                                canShow = true;
                            }
                        }

                        if (canShow)
                        {
                            Instantiate(effectCollider[i].effectRun, this.transform.position, Quaternion.identity);
                        }

                        break;
                    }
                }
            }
        }

        // Reached on every path through this method except the early returns, which already
        // destroyed the bullet or gave up after game over.
        DestroyBullet(attackObj, shooterObj, indexEffect, mesMiss, pointShowShooter, totalXdame,
            lastHit, indexBonus, bonusMoney, changeTeam, codeSlowDamage);
    }

    /// <summary>
    /// Removes existing slows named "SlowRunHit" before adding a new one, so on-hit slows replace
    /// each other instead of stacking; slows with other names are kept.
    /// </summary>
    void SetSlowRun(ChaController chaCon, Vector3 valueSlow)
    {
        SkillSlowRun[] skillSlowRuns = chaCon.gameObject.GetComponents<SkillSlowRun>();
        foreach (SkillSlowRun eachSkillSlowRun in skillSlowRuns)
        {
            if (eachSkillSlowRun.nameSkill == "SlowRunHit")
            {
                eachSkillSlowRun.RemoveSlow();
            }
        }

        SkillSlowRun skSlowRun = chaCon.gameObject.AddComponent<SkillSlowRun>();
        skSlowRun.nameSkill = "SlowRunHit";
        skSlowRun.chaCon = chaCon;
        skSlowRun.value = valueSlow;
    }

    /// <summary>
    /// Same replacement rule as SetSlowRun, keyed on "SlowAttackHit".
    /// </summary>
    void SetSlowAttack(ChaController chaCon, Vector3 valueSlow)
    {
        SkillSlowAttack[] skillSlowAtks = chaCon.gameObject.GetComponents<SkillSlowAttack>();
        foreach (SkillSlowAttack eachSkillSlowAtk in skillSlowAtks)
        {
            if (eachSkillSlowAtk.nameSkill == "SlowAttackHit")
            {
                eachSkillSlowAtk.RemoveSlow();
            }
        }

        SkillSlowAttack skSlowAttack = chaCon.gameObject.AddComponent<SkillSlowAttack>();
        skSlowAttack.nameSkill = "SlowAttackHit";
        skSlowAttack.chaCon = chaCon;
        skSlowAttack.value = valueSlow;
    }

    /// <summary>
    /// Sends the bullet's name and the hit outcome so other peers can replay effects, messages and
    /// rewards. The argument order must match the receiving RPC. The bullet is destroyed locally
    /// even without a network manager.
    /// </summary>
    void DestroyBullet(string nameAttack, string nameShooter, int indexEffect, bool mesMiss, Vector3 pointShowShooter, float totalXdame,
        bool lastHit, int indexBonus, int bonusMoney, int changeTeam, int codeSlowDamage)
    {
        if (Modules.onlineMode)
        {
            if (Modules.networkManager != null)
            {
                Modules.networkManager.GetComponent<PhotonView>().RPC("SendDestroyBulletP",
                    PhotonTargets.Others, new object[] { this.transform.name, nameAttack, nameShooter,
                    indexEffect, this.transform.position, mesMiss, pointShowShooter, totalXdame, lastHit, indexBonus, bonusMoney,
                    changeTeam, codeSlowDamage });
            }
        }
        else
        {
            if (Modules.networkManager != null)
            {
                Modules.networkManager.GetComponent<NetworkView>().RPC("SendDestroyBullet", RPCMode.Others,
                    this.transform.name, nameAttack, nameShooter, indexEffect, this.transform.position, mesMiss, pointShowShooter,
                    totalXdame, lastHit, indexBonus, bonusMoney, changeTeam, codeSlowDamage);
            }
        }
        Destroy(this.gameObject);
    }


    /// <summary>
    /// Flight runs only on the authority; other peers get positions through SetValueMove.
    /// </summary>
    void FixedUpdate()
    {
        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
                return;
        }
        else
        {
            if (!Network.isServer)
                return;
        }

        if (canMove)
        {
            // The range is used up after soBuocDi steps, and the bullet vanishes with no hit, unless
            // a hit found on the last step is still to be resolved.
            if (dSoBuocDi >= soBuocDi && !bDestroy)
            {
                DestroyBullet("NULL", "NULL", 0, false, Vector3.zero, 0f, false, 0, 0, -1, -1);
            }
            else
            {
                // A contact found on one step is resolved on the next, after the bullet has
                // already been placed at the contact point.
                if (bDestroy)
                {
                    HandleBulletHit(vtVaCham);
                }
                else
                {
                    dSoBuocDi++;

                    // Homing stops for good when the aim point is gone or has been moved under a
                    // different parent than at Shoot time.
                    if (this.dtDiemNgam == null || (this.dtDiemNgam != null && parentOldDiemNgam != this.dtDiemNgam.transform.parent.gameObject))
                    {
                        truyKich = false;
                    }

                    if (truyKich)
                    {
                        // Homing also needs the target to still carry a BoxCollider; otherwise the
                        // bullet flies straight along its current heading.
                        if (this.dtTruyKich != null && dtTruyKich.GetComponent<BoxCollider>() != null
                            && this.dtDiemNgam != null)
                        {
                            this.transform.LookAt(dtDiemNgam.transform.position);
                        }
                        else
                        {
                            truyKich = false;
                        }
                    }

                    // The ray is one step long, so it checks exactly the stretch the bullet is
                    // about to travel.
                    GameObject objBlock = KiemTraVatCan();
                    if (objBlock == null)
                    {
                        this.transform.Translate(Vector3.forward * runSpeed);
                        if (truyKich && this.dtTruyKich != null && dtTruyKich.GetComponent<BoxCollider>() != null
                            && this.dtDiemNgam != null)
                        {
                            // Arrival counts when the aim point is within one step length; with
                            // runSpeed 0.1, a gap of 0.08 after moving snaps the bullet onto it.
                            if (Vector3.Distance(this.transform.position, dtDiemNgam.transform.position) <= khoangCachDo)
                            {
                                this.transform.position = dtDiemNgam.transform.position;
                                vtVaCham = dtTruyKich;
                                bDestroy = true;
                            }
                        }
                    }
                    else
                    {
                        // The obstacle may differ from dtTruyKich, yet HandleBulletHit still
                        // checks dtTruyKich's state before applying anything to the object struck.
                        this.transform.position = viTriVaCham;
                        vtVaCham = objBlock;
                        bDestroy = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first object hit on colliderObj layers within one step, or null. With checkTeam,
    /// a character counts only when it is an attackable enemy of a shooter that has a
    /// ChaController. Anything without that pairing, such as scenery or a hit after the shooter is
    /// gone, always blocks. viTriVaCham is updated only when an object is returned.
    /// </summary>
    GameObject KiemTraVatCan()
    {
        GameObject objBlock = null;

        if (Physics.Raycast(this.transform.position, this.transform.forward,
        out hit, this.khoangCachDo, colliderObj))
        {
            if (hit.collider.gameObject != null)
            {
                if (checkTeam)
                {
                    ChaController chaConHit = hit.collider.gameObject.GetComponent<ChaController>();
                    ChaController chaConShooter = null;
                    if (dtShoot != null)
                    {
                        chaConShooter = dtShoot.gameObject.GetComponent<ChaController>();
                    }

                    if (chaConHit != null && chaConShooter != null)
                    {
                        if (chaConHit.inforCharacterNow.team != chaConShooter.inforCharacterNow.team && chaConHit.inforCharacterNow.allowAtk)
                        {
                            viTriVaCham = hit.point;
                            objBlock = hit.collider.gameObject;
                        }
                    }
                    else
                    {
                        viTriVaCham = hit.point;
                        objBlock = hit.collider.gameObject;
                    }
                }
                else
                {
                    viTriVaCham = hit.point;
                    objBlock = hit.collider.gameObject;
                }
            }
        }

        return objBlock;
    }

    /// <summary>
    /// Cancels any Invoke calls still scheduled on this component when the bullet is destroyed.
    /// </summary>
    void OnDestroy()
    {
        CancelInvoke();
    }
}
