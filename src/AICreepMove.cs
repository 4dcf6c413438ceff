/*
 * Walks a character through the children of routePoint in order, on the authoritative peer only.
 * ComeNext runs every timeRepeat seconds and moves toward the current waypoint; it advances once
 * the character is within radiusPoint of that waypoint and holds at the last one. ComeBack and
 * CancelComeBack flip mesComeBack, which pauses ComeNext, and pick a waypoint relative to the
 * nearest one: one behind when retreating, one ahead when resuming. AIHeroController uses these
 * calls and ResetPath to steer heroes along a lane.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICreepMove : MonoBehaviour {

    public Transform routePoint;
    public float timeBegin = 1;
    public float timeRepeat = 1;
    public float radiusPoint = 2;
    public Vector3 pointHome;
    public bool mesComeBack;
    List<Vector3> listPointRoute = new List<Vector3>();
    int pointRouteNow = 0;
    ChaController chaCon;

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
        foreach (Transform item in routePoint)
        {
            // Waypoints are the children's local positions, in child order, and they are passed to
            // MoveObject unchanged.
            listPointRoute.Add(item.localPosition);
        }
        chaCon = transform.GetComponent<ChaController>();
        InvokeRepeating("ComeNext", timeBegin, timeRepeat);
    }

    void ComeNext()
    {
        if (Modules.gameOver || mesComeBack)
        {
            return;
        }
        // Route walking pauses while the character is attacking or bDuoiTheo is set, so it does
        // not override that movement.
        if (chaCon.IsAttack() || chaCon.bDuoiTheo)
        {
            return;
        }
        // GetRadiusPointRoute returns the first waypoint within radiusPoint, so the route advances
        // only when that waypoint is the current one. With three waypoints and the character at
        // index 2, the index becomes 3 and is clamped back to 2, so the last point stays the
        // target.
        if (GetRadiusPointRoute() == pointRouteNow)
        {
            pointRouteNow++;
            if (pointRouteNow >= listPointRoute.Count)
            {
                pointRouteNow = listPointRoute.Count - 1;
            }
        }
        // At least one waypoint is needed, because the index is read without checking that the
        // list has items.
        chaCon.MoveObject(listPointRoute[pointRouteNow], true);
    }

    public void ComeBack()
    {
        if (Modules.gameOver)
        {
            return;
        }
        mesComeBack = true;
        // This steps back one waypoint from the nearest one. If the nearest is 3, the target is 2;
        // if the nearest is 0, the index becomes -1, so the character heads to pointHome instead.
        pointRouteNow = GetNearPointRoute() - 1;
        Vector3 posNow = pointHome;
        bool isGo = true;
        if (pointRouteNow < 0)
        {
            pointRouteNow = 0;
            isGo = false;
        }
        if (isGo)
        {
            posNow = listPointRoute[pointRouteNow];
        }
        chaCon.MoveObject(posNow, false);
    }

    public void CancelComeBack()
    {
        if (Modules.gameOver || !mesComeBack)
        {
            return;
        }
        mesComeBack = false;
        // Walking resumes one waypoint past the nearest one. With five waypoints and the nearest
        // at index 4, the index becomes 5 and is clamped to 4.
        pointRouteNow = GetNearPointRoute() + 1;
        if (pointRouteNow >= listPointRoute.Count)
        {
            pointRouteNow = listPointRoute.Count - 1;
        }
    }

    public void ResetPath()
    {
        pointRouteNow = 0;
    }

    int GetNearPointRoute()
    {
        int result = 0;
        Vector3 posInput = new Vector3(this.transform.position.x, 0, this.transform.position.z);
        // Distances are measured on the ground plane only, and the strict < comparison keeps the
        // lower index when two waypoints are equally near.
        float disHasPoint = Vector3.Distance(posInput, new Vector3(listPointRoute[result].x, 0, listPointRoute[result].z));
        for (int i = 1; i < listPointRoute.Count; i++)
        {
            float disLoop = Vector3.Distance(posInput, new Vector3(listPointRoute[i].x, 0, listPointRoute[i].z));
            if (disLoop < disHasPoint)
            {
                disHasPoint = disLoop;
                result = i;
            }
        }
        return result;
    }

    int GetRadiusPointRoute()
    {
        // -1 means no waypoint is within radiusPoint; it never equals pointRouteNow, which stays
        // at 0 or above, so ComeNext then keeps its current target.
        int result = -1;
        Vector3 posInput = new Vector3(this.transform.position.x, 0, this.transform.position.z);
        for (int i = 0; i < listPointRoute.Count; i++)
        {
            float disLoop = Vector3.Distance(posInput, new Vector3(listPointRoute[i].x, 0, listPointRoute[i].z));
            if (disLoop <= radiusPoint)
            {
                result = i;
                break;
            }
        }
        return result;
    }

    void OnDestroy()
    {
        CancelInvoke();
    }
}
