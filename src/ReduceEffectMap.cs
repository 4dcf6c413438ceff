/*
 * Every timeCheck seconds, copies the global Modules.reduceEffect flag onto every listed effect
 * object: the effects are hidden while it is set and shown while it is clear. Nothing is touched
 * unless the flag changed since the last check.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReduceEffectMap : MonoBehaviour
{
    bool oldReduceEffect;
    public float timeCheck = 1.0f;
    public List<GameObject> listEffect = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("CheckEffect", 0, timeCheck);
        // Seeded as the opposite of the current flag, so the first CheckEffect call always applies
        // the flag.
        oldReduceEffect = !Modules.reduceEffect;
    }

    void CheckEffect()
    {
        if (oldReduceEffect == Modules.reduceEffect)
        {
            return;
        }
        if (Modules.reduceEffect)
        {
            foreach (GameObject eff in listEffect)
            {
                eff.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject eff in listEffect)
            {
                eff.SetActive(true);
            }
        }
        oldReduceEffect = Modules.reduceEffect;
    }
}
