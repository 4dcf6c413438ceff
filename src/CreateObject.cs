/*
 * Repeatedly spawns copies of doiTuong as children of this object at random world positions.
 * Spawning stops while the child count is at limitObject. When onGround is set, each spawn can be
 * snapped down onto a ground surface.
 */
using UnityEngine;
using System;

public class CreateObject : MonoBehaviour
{
    public float timeCreate = 30;
    public int limitObject = 5;
    public GameObject doiTuong;

    public bool onGround;
    public LayerMask groundCollider;
    private RaycastHit hit;

    public Vector2 rangeX = new Vector2(-1, 1);
    public Vector2 rangeY = new Vector2(-1, 1);
    public Vector2 rangeZ = new Vector2(-1, 1);

    void Start()
    {
        // The first spawn comes after timeCreate seconds, then one every timeCreate seconds.
        InvokeRepeating("ObjectCreate", timeCreate, timeCreate);
    }

    void ObjectCreate()
    {
        // Destroyed children free up slots, so spawning resumes on the next tick.
        if (this.transform.childCount < limitObject)
        {
            Vector3 random = new Vector3(UnityEngine.Random.Range(rangeX.x, rangeX.y), UnityEngine.Random.Range(rangeY.x, rangeY.y), UnityEngine.Random.Range(rangeZ.x, rangeZ.y));
            if (onGround)
            {
                // If the ray hits nothing in groundCollider, the random height is kept.
                if (Physics.Raycast(random, Vector3.down, out hit, Mathf.Infinity, groundCollider))
                    if (hit.collider.gameObject != null)
                    {
                        random.y = hit.point.y;
                    }
            }
            GameObject obj = Instantiate(doiTuong, random, Quaternion.identity) as GameObject;
            obj.transform.parent = this.transform;
        }
    }

    void OnDestroy()
    {
        CancelInvoke();
    }
}
