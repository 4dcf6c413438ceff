/*
 * Every timeCheck seconds, shows this object's first child when the parent is on the
 * "MCG-Character" or "MCG-Select" layer and hides it otherwise. The child stays hidden whenever
 * Modules.reduceEffect is set. Start caches the parent and the child, so the object must have
 * both.
 */
using UnityEngine;

public class ShowEffectHouse : MonoBehaviour
{
    public float timeCheck = 1.0f;

    GameObject parentCheck;
    GameObject childCheck;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("CheckEffect", 0, timeCheck);
        parentCheck = transform.parent.gameObject;
        childCheck = transform.GetChild(0).gameObject;
    }

    void CheckEffect()
    {
        if (Modules.reduceEffect)
        {
            childCheck.SetActive(false);
            return;
        }
        if (parentCheck.gameObject.layer == LayerMask.NameToLayer("MCG-Character") ||
            parentCheck.gameObject.layer == LayerMask.NameToLayer("MCG-Select"))
        {
            // The activeSelf checks skip SetActive when the child is already in the wanted state.
            if (!childCheck.activeSelf)
            {
                childCheck.SetActive(true);
            }
        }
        else
        {
            if (childCheck.activeSelf)
            {
                childCheck.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        CancelInvoke();
    }
}
