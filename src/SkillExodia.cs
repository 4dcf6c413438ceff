/*
 * On the master client when online, or on the server when offline, kills the ChaController on this
 * object after the lifetime that skill 13 gives for the caster's experience. Other peers never
 * start the timer.
 */
using UnityEngine;

public class SkillExodia : MonoBehaviour
{
    public ChaController chaCon;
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

        timeExist = DataSkills.GetNumberSkill(13, chaCon.inforCharacterNow.experience, "TimeExist");
        Invoke("DestroySkill", timeExist);
    }

    void DestroySkill()
    {
        CancelInvoke();
        ChaController cha = this.transform.gameObject.GetComponent<ChaController>();
        if (cha == null)
        {
            return;
        }

        // Health is forced to zero and CheckIsDeath then handles the death.
        cha.inforCharacterNow.health = 0;
        cha.CheckIsDeath();
    }
}
