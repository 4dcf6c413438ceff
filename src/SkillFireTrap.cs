/*
 * Lays a fire trap at pointSkill for chaCon's team. Start shows a start effect only to the local
 * player's team, schedules DestroySkill, and on the authority peer reads the damage for skill 9.
 * DestroySkill removes the start effect and this component, then plays an end effect if the local
 * team owns the trap or has a character within 7 units. On the authority peer only, it then
 * damages enemies inside radiusActive, credits gold, experience and kills to indexPlayer, shows
 * the gold text and sends it to the other peers.
 */
using UnityEngine;

public class SkillFireTrap : MonoBehaviour
{
    public ChaController chaCon;
    public GameObject effectSkillStart;
    public GameObject effectSkillEnd;
    GameObject showEffectStart;
    public Vector3 pointSkill;
    float damageSkill;
    public int indexPlayer = -1;
    float timeExist = 3f;
    float radiusActive = 1;
    /// <summary>
    /// Copied in Start so that DestroySkill still has the team even if chaCon is null by then.
    /// </summary>
    int teamSkill = 1;

    // Use this for initialization
    void Start()
    {
        teamSkill = chaCon.inforCharacterNow.team;

        // The start effect is created only for players on the trap's team, so other teams do not
        // see it placed.
        if (effectSkillStart != null && Modules.teamPlay[Modules.indexMyPlayer] == chaCon.inforCharacterNow.team)
        {
            showEffectStart = Instantiate(effectSkillStart, pointSkill, Quaternion.identity) as GameObject;
        }

        // Every peer sets this timer, so every peer runs the visual part of DestroySkill.
        // damageSkill stays 0 on other peers, but they return before it is used.
        Invoke("DestroySkill", timeExist);

        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
        }
        else
        {
            if (!Network.isServer)
            {
                return;
            }
        }

        damageSkill = DataSkills.GetNumberSkill(9, chaCon.inforCharacterNow.experience, "Damage");
    }

    void DestroySkill()
    {
        CancelInvoke();
        Destroy(showEffectStart);
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(this);

        bool sameTeamNear = false;
        if (teamSkill == Modules.teamPlay[Modules.indexMyPlayer])
        {
            sameTeamNear = true;
        }
        else
        {
            //Check all chabody around this 
            Collider[] cols = Physics.OverlapSphere(pointSkill, 7);
            for (int c = 0; c < cols.Length; c++)
            {
                ChaController cha = cols[c].gameObject.GetComponent<ChaController>();
                if (cha != null && cha.inforCharacterNow.team == Modules.teamPlay[Modules.indexMyPlayer])
                {
                    sameTeamNear = true;
                    break;
                }
            }
        }

        if (effectSkillEnd != null &&
            sameTeamNear)
        {
            Instantiate(effectSkillEnd, pointSkill, Quaternion.identity);
        }

        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
        }
        else
        {
            if (!Network.isServer)
            {
                return;
            }
        }

        Collider[] cs = Physics.OverlapSphere(pointSkill, radiusActive);
        int numMoneyGoldCatch = 0;
        for (int c = 0; c < cs.Length; c++)
        {
            ChaController cha = cs[c].gameObject.GetComponent<ChaController>();
            // Damages only characters of other teams whose allowAtk flag is set. Allies of the
            // trap are skipped.
            if (cha != null && cha.inforCharacterNow.team != teamSkill &&
                cha.inforCharacterNow.allowAtk)
            {
                cha.inforCharacterNow.health -= damageSkill;
                if (cha.CheckIsDeath())
                {
                    // Gold per kill is a random value between bonusMoney.x and bonusMoney.y plus
                    // GetExtendGoldKill, rounded. For example, a roll of 24.6 plus an extension of
                    // 5 gives 30.
                    numMoneyGoldCatch += Mathf.RoundToInt(
                        Random.Range(cha.inforCharacterNow.bonusMoney.x, cha.inforCharacterNow.bonusMoney.y) + Modules.GetExtendGoldKill(cha)
                        );
                    int expBonus = Mathf.RoundToInt(
                        Random.Range(cha.inforCharacterNow.bonusExp.x, cha.inforCharacterNow.bonusExp.y) + Modules.GetExtendExpKill(cha)
                        );
                    if (chaCon != null)
                    {
                        // Experience goes to the caster, while kill counts and gold go to
                        // indexPlayer.
                        chaCon.inforCharacterNow.experience += expBonus;
                    }

                    if (cha.inforCharacterNow.isHero)
                    {
                        Modules.inforTrophy[indexPlayer].killHero++;
                    }
                    else
                    {
                        Modules.inforTrophy[indexPlayer].killCreep++;
                    }
                }
            }
        }

        // Gold is added even when it is 0, and before the null check on chaCon.
        Modules.moneyPlay[indexPlayer] += numMoneyGoldCatch;

        // With no caster or no gold earned, neither the text nor the network update follows.
        if (chaCon == null || numMoneyGoldCatch <= 0)
        {
            return;
        }

        if (indexPlayer == Modules.indexMyPlayer)
        {
            // Only the local player who owns the trap sees the yellow "+gold" text.
            ShowMessageHit.RunMessageHit(Modules.PointShowMessage(chaCon.gameObject), "+" + numMoneyGoldCatch.ToString(), new Color(1f, 1f, 0f, 1f), 0.9f);
        }

        //Update gold
        if (Modules.onlineMode)
        {
            if (Modules.networkManager != null)
            {
                // Sends the caster's object name, the player index and the gold amount to the
                // other peers. Online mode uses a Photon RPC and offline mode a NetworkView RPC.
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendBonusGoldP", PhotonTargets.Others,
                    chaCon.gameObject.name, indexPlayer, numMoneyGoldCatch);
            }
        }
        else
        {
            if (Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendBonusGold", RPCMode.Others,
                    chaCon.gameObject.name, indexPlayer, numMoneyGoldCatch);
            }
        }
    }
}
