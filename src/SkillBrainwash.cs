/*
 * After the lifetime that skill 11 gives for the caster's experience, sets the health of the
 * ChaController on this object to zero and runs its death check. The timer is started only on the
 * master client when online, or on the server when offline.
 */
using UnityEngine;

public class SkillBrainwash : MonoBehaviour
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
        timeExist = DataSkills.GetNumberSkill(11, chaCon.inforCharacterNow.experience, "TimeExist");
        // Other peers never set this timer, so this component does not kill the character there.
        Invoke("DestroySkill", timeExist);
    }

    void DestroySkill()
    {
        CancelInvoke();
        // The character killed is the one on this object. chaCon is only used to read experience.
        ChaController cha = this.transform.gameObject.GetComponent<ChaController>();
        if (cha == null)
        {
            return;
        }

        cha.inforCharacterNow.health = 0;
        cha.CheckIsDeath();
    }

}
