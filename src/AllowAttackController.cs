/*
 * Once a second, turns on allowAtk for this character when the objects in objParernt have been
 * destroyed: any one of them when OnlyOne is true, or all of them otherwise. The flag is only ever
 * set to true here, and once it is true each later tick returns early.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllowAttackController : MonoBehaviour
{

    public List<GameObject> objParernt = new List<GameObject>();
    public bool OnlyOne = true;

    void Start()
    {
        InvokeRepeating("UpdateAllowAttack", 0, 1);
    }

    void UpdateAllowAttack()
    {
        // Without a ChaController nothing happens, but the one-second timer keeps running.
        ChaController findCha = transform.GetComponent<ChaController>();
        if (findCha != null)
        {
            if (findCha.inforCharacterNow.allowAtk)
            {
                return;
            }
            bool allowAtk = false;
            int checkDie = 0;
            foreach (GameObject item in objParernt)
            {
                // Unity's overloaded equality makes destroyed objects compare equal to null, so
                // destroyed entries are counted here.
                if (item == null)
                {
                    checkDie++;
                }
            }
            if (OnlyOne)
            {
                if (checkDie > 0)
                {
                    allowAtk = true;
                }
            }
            else
            {
                // For example, three entries with OnlyOne false need all three destroyed. An empty
                // list passes at once, because 0 >= 0, while with OnlyOne true an empty list never
                // allows attacks.
                if (checkDie >= objParernt.Count)
                {
                    allowAtk = true;
                }
            }
            if (allowAtk)
            {
                findCha.inforCharacterNow.allowAtk = true;
            }
        }
    }

    void OnDestroy()
    {
        CancelInvoke();
    }

}
