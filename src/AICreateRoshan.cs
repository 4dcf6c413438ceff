/*
 * Spawns a single creature named "Roshan" on a timer, but only on the authoritative peer: the
 * Photon master client when online, or the Unity Network server otherwise. Start schedules
 * CreepRoshan, which skips spawning while a child named "Roshan" still exists under tranParent.
 * Each spawn can be snapped to the ground, gets a random yaw, and is announced to the other peers
 * by RPC. OnDestroy cancels the timer.
 */
using UnityEngine;

public class AICreateRoshan : MonoBehaviour
{

    public GameObject creepObject;
    public Transform tranParent;
    public float timeBegin;
    public float timeRepeat = 300;
    public bool onGround;
    public LayerMask groundCollider;
    public Vector3 pointCreate = Vector3.zero;
    private RaycastHit hit;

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
        if (tranParent == null)
        {
            tranParent = this.transform;
        }
        // The first spawn comes after timeBegin seconds and the next ones every timeRepeat seconds
        // (300 by default); peers that returned above never schedule a spawn.
        InvokeRepeating("CreepRoshan", timeBegin, timeRepeat);
    }

    void CreepRoshan()
    {
        if (Modules.gameOver)
        {
            return;
        }
        // Transform.Find with a plain name only looks at direct children, so a new one is spawned
        // only after the previous "Roshan" child is gone; the name assigned below is what this
        // check depends on.
        Transform obHas = tranParent.Find("Roshan");
        if (obHas != null)
        {
            return;
        }
        if (onGround)
        {
            // The ray is cast downward from pointCreate, so it only finds ground below that point;
            // on a hit only y changes, and the snapped height stays in pointCreate for every later
            // spawn.
            if (Physics.Raycast(pointCreate, Vector3.down, out hit, Mathf.Infinity, groundCollider) && hit.collider.gameObject != null)
            {
                pointCreate.y = hit.point.y;
            }
        }
        GameObject miniMe = (GameObject)Object.Instantiate(creepObject, pointCreate, Quaternion.identity);
        miniMe.tag = Modules.tagRoshan;
        miniMe.name = "Roshan";
        // The integer overload of Random.Range excludes its maximum, so the yaw is a whole number
        // from 0 to 359.
        miniMe.transform.eulerAngles = new Vector3(miniMe.transform.eulerAngles.x, Random.Range(0, 360), miniMe.transform.eulerAngles.z);
        miniMe.transform.parent = tranParent;
        if (Modules.onlineMode)
        {
            if (Modules.networkManager != null)
            {
                // The other peers receive the final position and rotation, after snapping and the
                // random yaw.
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendCreateRoshanP", PhotonTargets.Others, miniMe.transform.position, miniMe.transform.rotation);
            }
        }
        else
        {
            if (Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendCreateRoshan", RPCMode.Others, miniMe.transform.position, miniMe.transform.rotation);
            }
        }
    }

    void OnDestroy()
    {
        CancelInvoke();
    }

}
