/*
 * Holds a character near its starting spot on the authoritative peer only. Each timeCheckAround
 * seconds, if the character has moved radiusMaxAround or more on the ground plane from where it
 * stood at Start, it is sent back there through ChaController.MoveObject.
 */
using UnityEngine;

public class AICreepForestMove : MonoBehaviour {

    public float timeCheckAround = 1;
    public float radiusMaxAround = 3;
    ChaController chaCon;
    [HideInInspector]
    public Vector3 positionOrigin = Vector3.zero;
    
	void Start () {
        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
        } else
        {
            if (!Network.isServer)
            {
                return;
            }
        }
        positionOrigin = this.transform.position;
        chaCon = transform.gameObject.GetComponent <ChaController>();
        InvokeRepeating("CheckAround", timeCheckAround, timeCheckAround);
	}
        
    void CheckAround()
    {
        if (Modules.gameOver)
        {
            return;
        }
        // Both points have y set to 0, so height is ignored; for example, origin (0,0,0) and
        // position (2,5,2) give a distance of 2.83, which is under 3, so the character is not sent
        // back.
        if (Vector3.Distance(new Vector3(this.transform.position.x, 0, this.transform.position.z), new Vector3(positionOrigin.x, 0, positionOrigin.z)) >= radiusMaxAround)
        {
            chaCon.MoveObject(positionOrigin, false);
        }
    }

    void OnDestroy()
    {
        CancelInvoke();
    }

}
