/*
 * Gives chaCon a run-speed buff from skill 8 for the skill's lifetime. Start reads the buff size
 * and the lifetime, spawns an effect while the character is shown, and checks the show flag every
 * second. Peers apply the buff in two ways: non-authority peers add speedBuff straight to
 * buffRunSpeed.x, while the authority peer passes a raised vector to UpdateSpeedRun. DestroySkill
 * reverses the same change on each side and destroys this game object.
 */
using UnityEngine;

public class SkillQuickFeet : MonoBehaviour
{
    public ChaController chaCon;
    public GameObject effectSkill;
    GameObject effectShow;
    float speedBuff = 0;
    float timeExist = 3f;

    // Use this for initialization
    void Start()
    {
        speedBuff = DataSkills.GetNumberSkill(8, chaCon.inforCharacterNow.experience, "SpeedRun");

        if (effectSkill != null && chaCon.inforCharacterNow.show)
        {
            effectShow = Instantiate(effectSkill, chaCon.transform.position, Quaternion.identity) as GameObject;
            // Parenting the effect to this object means it is destroyed together with it in
            // DestroySkill.
            effectShow.transform.parent = transform;
        }

        // The first check runs at once and then every second, so the effect follows the
        // character's show flag.
        InvokeRepeating("CheckShowHide", 0, 1);

        timeExist = DataSkills.GetNumberSkill(8, chaCon.inforCharacterNow.experience, "TimeExist");
        Invoke("DestroySkill", timeExist);

        if (Modules.onlineMode)
        {
            if (PhotonNetwork.isNonMasterClientInRoom)
            {
                // Clients that are not the master add the buff to the field directly. The master
                // skips this and uses UpdateSpeedRun below.
                chaCon.inforCharacterUse.buffRunSpeed.x += speedBuff;
            }
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
        }
        else
        {
            if (Network.isClient)
            {
                chaCon.inforCharacterUse.buffRunSpeed.x += speedBuff;
            }
            if (!Network.isServer)
            {
                return;
            }
        }
        // The authority peer builds the new value instead of writing the field. For example, x 1.0
        // with a buff of 0.5 gives (1.5, y), which goes to UpdateSpeedRun.
        Vector2 newSpeedRun = new Vector2(chaCon.inforCharacterUse.buffRunSpeed.x + speedBuff, chaCon.inforCharacterUse.buffRunSpeed.y);
        chaCon.UpdateSpeedRun(newSpeedRun);
    }

    void CheckShowHide()
    {
        if (chaCon == null)
        {
            return;
        }
        if (chaCon.inforCharacterNow.show)
        {
            // If Start skipped the effect because the character was hidden, the effect is created
            // the first time the character is shown.
            if (effectShow == null && effectSkill != null)
            {
                effectShow = Instantiate(effectSkill, chaCon.transform.position, Quaternion.identity) as GameObject;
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

    void DestroySkill()
    {
        CancelInvoke();
        // Destroy takes effect at the end of the frame, so the speed restore below still runs.
        Destroy(gameObject);
        if (chaCon == null)
        {
            return;
        }
        if (Modules.onlineMode)
        {
            if (PhotonNetwork.isNonMasterClientInRoom)
            {
                // Reverses the local addition from Start, using the same speedBuff.
                chaCon.inforCharacterUse.buffRunSpeed.x -= speedBuff;
            }
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
        }
        else
        {
            if (Network.isClient)
            {
                chaCon.inforCharacterUse.buffRunSpeed.x -= speedBuff;
            }
            if (!Network.isServer)
            {
                return;
            }
        }

        // Mirror of Start: x 1.5 with a buff of 0.5 gives 1.0, which goes to UpdateSpeedRun.
        Vector2 newSpeedRun = new Vector2(chaCon.inforCharacterUse.buffRunSpeed.x - speedBuff, chaCon.inforCharacterUse.buffRunSpeed.y);
        chaCon.UpdateSpeedRun(newSpeedRun);
    }

}
