/*
 * Adds armor from DataSkills entry 6 to the character's buffArmor.x for TimeExist seconds, with
 * both values scaled by the character's experience. While active it checks once a second and shows
 * or hides the effect to match the character's show flag. When time runs out it destroys its own
 * GameObject and removes the same armor amount.
 */
using UnityEngine;

public class SkillSphereProtection : MonoBehaviour
{
    public ChaController chaCon;
    public GameObject effectSkill;
    private GameObject effectShow;

    /// <summary>
    /// The added amount is stored so that exactly the same value is subtracted later, even if
    /// experience changes in the meantime.
    /// </summary>
    private float armorBuff;
    private float timeExist = 3f;

    void Start()
    {
        armorBuff = DataSkills.GetNumberSkill(6, chaCon.inforCharacterNow.experience, "Armor");
        chaCon.inforCharacterUse.buffArmor.x += armorBuff;
        if (effectSkill != null && chaCon.inforCharacterNow.show)
        {
            effectShow = Instantiate(effectSkill, chaCon.transform.position, Quaternion.identity) as GameObject;
            effectShow.transform.parent = transform;
        }
        InvokeRepeating("CheckShowHide", 0f, 1f);

        timeExist = DataSkills.GetNumberSkill(6, chaCon.inforCharacterNow.experience, "TimeExist");
        Invoke("DestroySkill", timeExist);
    }
    private void CheckShowHide()
    {
        if (chaCon == null)
        {
            return;
        }
        if (chaCon.inforCharacterNow.show)
        {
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

    private void DestroySkill()
    {
        CancelInvoke();
        // Unity destroys the object at the end of the frame, so the armor subtraction below still
        // runs.
        Destroy(gameObject);

        // If the character no longer exists there is nothing to restore.
        if (chaCon == null)
        {
            return;
        }
        chaCon.inforCharacterUse.buffArmor.x -= armorBuff;
    }
}
