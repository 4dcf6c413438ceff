/*
 * Damage over time: each peer shows the effect prefab while the hit character is visible, checking
 * once a second. Only the authority applies damage: the Photon master client when online, or the
 * Unity server when offline. It applies damagePerSeconds every second, awards gold, experience and
 * trophy counts on a kill, and sends the gold to the other peers by RPC. After timeExist seconds
 * everything stops.
 */
using UnityEngine;

public class SkillSlowDamage : MonoBehaviour
{
    /// <summary>
    /// indexPlayer must be set to a valid index into Modules.inforTrophy and Modules.moneyPlay
    /// before damage ticks begin.
    /// </summary>
    public int indexPlayer = -1;
    public int idSkill = -1;

    public ChaController chaConHit;
    public ChaController chaConShoot;

    public GameObject effectSkill;
    private GameObject effectShow;

    private float damagePerSeconds;
    private float timeExist = 3f;

	void Start ()
    {
        if (effectSkill != null && chaConHit.inforCharacterNow.show)
        {
            effectShow = Instantiate(effectSkill, chaConHit.transform.position, Quaternion.identity) as GameObject;
            effectShow.transform.parent = transform;
        }

        InvokeRepeating("CheckShowHide", 0f, 1f);

        // Both numbers come from DataSkills for idSkill and are scaled by the shooter's experience
        // at the moment the skill starts.
        damagePerSeconds = DataSkills.GetNumberSkill(idSkill, chaConShoot.inforCharacterNow.experience, "Damage");
        timeExist = DataSkills.GetNumberSkill(idSkill, chaConShoot.inforCharacterNow.experience, "TimeExist");
        // DestroySkill cancels every invoke on this component, including the repeating damage.
        Invoke("DestroySkill", timeExist);

        // Peers that are not the authority return here and only run CheckShowHide.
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
        // The first damage tick lands one second after the start, not immediately.
        InvokeRepeating("UpdateSlowDamage", 1f, 1f);
	}

   
    private void CheckShowHide()
    {
        if (chaConHit == null)
        {
            return;
        }
        if (chaConHit.inforCharacterNow.show)
        {
            if (effectShow == null && effectSkill != null)
            {
                effectShow = Instantiate(effectSkill, chaConHit.transform.position, Quaternion.identity) as GameObject;
                effectShow.transform.parent = transform;
            }
            if (effectShow != null && !effectShow.activeSelf)
            {
                effectShow.SetActive(true);
            }
        }
        else
        {
            if (effectShow != null && effectShow.activeSelf)
            {
                effectShow.SetActive(false);
            }
        }
    }

    void UpdateSlowDamage()
    {
        if (chaConHit == null)
        {
            return;
        }
        if (chaConHit.bDeath)
        {
            return;
        }

        // Health is reduced without clamping; CheckIsDeath decides whether this tick killed the
        // character.
        chaConHit.inforCharacterNow.health -= damagePerSeconds;
        int bonusMoneyP = 0;
        if (chaConHit.CheckIsDeath())
        {
            // Gold is a random value between bonusMoney.x and bonusMoney.y plus GetExtendGoldKill,
            // rounded to an int. Experience is worked out the same way.
            bonusMoneyP = Mathf.RoundToInt(Random.Range(chaConHit.inforCharacterNow.bonusMoney.x, chaConHit.inforCharacterNow.bonusMoney.y) + Modules.GetExtendGoldKill(chaConHit));
            int bonusExp = Mathf.RoundToInt(Random.Range(chaConHit.inforCharacterNow.bonusExp.x, chaConHit.inforCharacterNow.bonusExp.y) + Modules.GetExtendExpKill(chaConHit));
            if (chaConShoot != null)
            {
                chaConShoot.inforCharacterNow.experience += bonusExp;
            }

            if (chaConHit.inforCharacterNow.isHero)
            {
                Modules.inforTrophy[indexPlayer].killHero += 1;
            }
            else
            {
                Modules.inforTrophy[indexPlayer].killCreep += 1;
            }
        }
        // On a tick that does not kill, bonusMoneyP is still 0, so this adds nothing.
        Modules.moneyPlay[indexPlayer] += bonusMoneyP;

        // Nothing is shown or sent when the shooter is gone or no gold was earned.
        if (chaConShoot == null || bonusMoneyP <= 0)
        {
            return;
        }
        if (indexPlayer == Modules.indexMyPlayer)
        {
            // The floating "+gold" text is shown only when the kill belongs to the local player.
            ShowMessageHit.RunMessageHit(Modules.PointShowMessage(chaConShoot.gameObject), "+" + bonusMoneyP.ToString(), new Color(1f, 1f, 0f, 1f), 0.9f, true);
        }
        if (Modules.onlineMode)
        {
            if (Modules.networkManager != null)
            {
                // The RPC targets others only, because this peer has already added the gold to
                // moneyPlay.
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendBonusGoldP", PhotonTargets.Others, chaConShoot.gameObject.name, indexPlayer, bonusMoneyP);
            }
        }
        else
        {
            if (Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendBonusGold", RPCMode.Others, chaConShoot.gameObject.name, indexPlayer, bonusMoneyP);
            }
        }
    }

    private void DestroySkill()
    {
        CancelInvoke();
        // Only the effect and this component are destroyed; the GameObject carrying them remains.
        Destroy(effectShow);
        Destroy(this);
    }
}
