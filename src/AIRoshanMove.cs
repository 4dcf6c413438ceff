/*
 * Leashes a monster to its spawn point and attaches or removes an AIAutoAttack component, on the
 * authoritative peer only. CheckEnemy runs every timeCheckEnemy seconds: it adds AIAutoAttack
 * while objectAttackMe is set and removes it once that is cleared. CheckAround runs every
 * timeCheckAround seconds: when the monster has strayed radiusMaxAround or more from its start, it
 * clears the attacker, walks back and removes AIAutoAttack. Because the leash clears
 * objectAttackMe, the next CheckEnemy does not add the attack component again until someone
 * attacks once more.
 */
using UnityEngine;

public class AIRoshanMove : MonoBehaviour
{

    public float timeCheckAround = 3;
    public float timeCheckEnemy = 1;
    public float timeRequestAtk = 1;
    public float radiusMaxAround = 2;
    public float distanceAttack = 5;
    ChaController chaCon;
    [HideInInspector]
    public Vector3 positionOrigin = Vector3.zero;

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
        positionOrigin = this.transform.position;
        chaCon = transform.gameObject.GetComponent<ChaController>();
        InvokeRepeating("CheckAround", timeCheckAround, timeCheckAround);
        InvokeRepeating("CheckEnemy", timeCheckEnemy, timeCheckEnemy);
    }

    void CheckAround()
    {
        if (Modules.gameOver)
        {
            return;
        }
        // Distance is measured on the ground plane only; with the default radius of 2, straying 2
        // units horizontally triggers the return.
        if (Vector3.Distance(new Vector3(this.transform.position.x, 0, this.transform.position.z), new Vector3(positionOrigin.x, 0, positionOrigin.z)) >= radiusMaxAround)
        {
            if (chaCon.objectAttackMe != null)
            {
                chaCon.objectAttackMe = null;
            }
            chaCon.MoveObject(positionOrigin, false);
            if (transform.GetComponent<AIAutoAttack>() != null)
            {
                // Destroy takes effect at the end of the frame, so the component is still present
                // for the rest of this frame.
                Destroy(transform.GetComponent<AIAutoAttack>());
            }
        }
    }

    void CheckEnemy()
    {
        if (Modules.gameOver)
        {
            return;
        }
        if (chaCon.objectAttackMe != null)
        {
            if (transform.GetComponent<AIAutoAttack>() == null)
            {
                AIAutoAttack getAuto = transform.gameObject.AddComponent<AIAutoAttack>();
                // timeRequest is set right after AddComponent, so the new component reads the
                // configured interval rather than its own default.
                getAuto.timeRequest = timeRequestAtk;
            }
        }
        else
        {
            if (transform.GetComponent<AIAutoAttack>() != null)
            {
                Destroy(transform.GetComponent<AIAutoAttack>());
            }
        }
    }

    void OnDestroy()
    {
        CancelInvoke();
    }

}
