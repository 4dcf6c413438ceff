/*
 * Gives a cloned character a limited lifetime on the authority peer, which is the master client
 * online or the server offline. Start reads the real percentage and the lifetime for skill 10 from
 * the caster's experience. When the time runs out, the ChaController on this object gets zero
 * health and its death check runs.
 */
using UnityEngine;

public class SkillClone : MonoBehaviour
{
    public ChaController chaCon;
    float percentReal = 0;
    float timeExist = 3f;

    // Use this for initialization
    void Start()
    {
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

        percentReal = DataSkills.GetNumberSkill(10, chaCon.inforCharacterNow.experience, "Real");
        timeExist = DataSkills.GetNumberSkill(10, chaCon.inforCharacterNow.experience, "TimeExist");
        Invoke("DestroySkill", timeExist);
    }

    void DestroySkill()
    {
        CancelInvoke();
        ChaController cha = this.transform.gameObject.GetComponent<ChaController>();
        if(cha == null)
        {
            return;
        }

        cha.inforCharacterNow.health = 0;
        cha.CheckIsDeath();
    }

    /// <summary>
    /// Returns 0 on other peers, because percentReal is only read from skill data after Start
    /// passes the network checks.
    /// </summary>
    public float GetPercentReal()
    {
        return percentReal;
    }
}
