/*
 * Restores health and mana to characters near this object whose team is in teamRegen, once every
 * perTimeRegen seconds. Each pulse finds colliders within radiusRegen and skips this object. For
 * each matching ChaController, it adds a flat amount plus a percentage, clamped between 0 and the
 * character's maximum. The values change only on the master client online or the server offline,
 * but every peer spawns the regen effects on characters that are shown. If timeDestroy is
 * positive, the component removes itself after that many seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillRegenAround : MonoBehaviour
{
    public GameObject effectRegenHealth;
    public GameObject effectRegenMana;
    /// <summary>
    /// Zero or less means the regen lasts until the component or its object is destroyed.
    /// </summary>
    public float timeDestroy;

    public string nameSkill = "RegenFull";
    public List<int> teamRegen = new List<int>();
    public float radiusRegen = 3;

    /// <summary>
    /// x is a flat amount per pulse and y is a percentage of the target's maximum. A value of (0,
    /// 0) turns that kind of regen off entirely, including its effect.
    /// </summary>
    public Vector2 valueRegenHealth = Vector2.zero;
    public Vector2 valueRegenMana = Vector2.zero;
    public float perTimeRegen = 1;

    // Use this for initialization
    void Start()
    {
        // The first pulse comes after one perTimeRegen interval, not at once.
        InvokeRepeating("RegenAround", perTimeRegen, perTimeRegen);
        if (timeDestroy > 0)
        {
            Invoke("RemoveRegen", timeDestroy);
        }
    }

    void RegenAround()
    {
        // Every peer scans so that the effects show everywhere. Only the value changes are limited
        // to the authority peer.
        bool canRegen = true;
        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                canRegen = false;
            }
        }
        else
        {
            if (!Network.isServer)
            {
                canRegen = false;
            }
        }
        Collider[] cols = Physics.OverlapSphere(transform.position, radiusRegen);
        for (int i = 0; i < cols.Length; i++)
        {
            // Skips this object's own collider, so the source is not restored by its own aura.
            if (cols[i].gameObject == transform.gameObject)
            {
                continue;
            }
            ChaController chaOther = cols[i].gameObject.GetComponent<ChaController>();
            if (chaOther != null && teamRegen.Contains(chaOther.inforCharacterNow.team))
            {
                if (valueRegenHealth != Vector2.zero)
                {
                    if (canRegen)
                    {

                        // The value from HandleNumPer is both the base of the percentage and the
                        // upper clamp.
                        float realHealth = Modules.HandleNumPer(chaOther.inforCharacterUse.buffHealth);
                        // For example, valueRegenHealth (10, 5) on a maximum of 400 gives 10 +
                        // 5/100*400 = 30 per pulse.
                        float valRegen = valueRegenHealth.x + (valueRegenHealth.y / 100*realHealth);

                        chaOther.inforCharacterNow.health += valRegen;
                        // The lower clamp matters when the regen values are negative, which drains
                        // health instead.
                        if (chaOther.inforCharacterNow.health < 0)
                        {
                            chaOther.inforCharacterNow.health = 0;
                        }
                        else if (chaOther.inforCharacterNow.health > realHealth)
                        {
                            chaOther.inforCharacterNow.health = realHealth;
                        }
                    }
                    if (effectRegenHealth != null &&
                        chaOther.inforCharacterNow.show)
                    {
                        GameObject showEffectSkillHealth = Instantiate(effectRegenHealth, cols[i].transform.position, Quaternion.identity) as GameObject;
                        // The effect is parented to the target so it moves with it. A new one is
                        // spawned on every pulse.
                        showEffectSkillHealth.transform.parent = cols[i].transform;
                    }
                }
                if (valueRegenMana != Vector2.zero)
                {
                    if (canRegen)
                    {
                        float realMana = Modules.HandleNumPer(chaOther.inforCharacterUse.buffMana);
                        // For example, valueRegenMana (0, 10) with a maximum mana of 250 gives 25
                        // per pulse.
                        float valRegen = valueRegenMana.x + (valueRegenMana.y / 100 * realMana);

                        chaOther.inforCharacterNow.mana += valRegen;
                        if (chaOther.inforCharacterNow.mana < 0)
                        {
                            chaOther.inforCharacterNow.mana = 0;
                        }
                        else if (chaOther.inforCharacterNow.mana > realMana)
                        {
                            chaOther.inforCharacterNow.mana = realMana;
                        }
                    }

                    if (effectRegenMana != null &&
                        chaOther.inforCharacterNow.show)
                    {
                        GameObject showEffectSkillMana = Instantiate(effectRegenMana, cols[i].transform.position, Quaternion.identity) as GameObject;
                        showEffectSkillMana.transform.parent = cols[i].transform;
                    }
                }
            }
        }
    }

    void RemoveRegen()
    {
        // Removes only this component. Its OnDestroy then cancels the pulses while the game object
        // stays.
        Destroy(this);
    }

    void OnDestroy()
    {
        // Cancels both the repeating pulse and the pending RemoveRegen call.
        CancelInvoke();
    }
}
