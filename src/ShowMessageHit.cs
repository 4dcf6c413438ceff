/*
 * Spawns floating hit texts on a canvas. Start copies the prefab, this object as parent, the show
 * range and the screen scale factors into static fields. RunMessageHit then places a clone at the
 * computed canvas position, sets its text and colour, attaches MoveMessageHit to make it drift
 * upward, and destroys it after timeDestroy seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMessageHit : MonoBehaviour
{
    public GameObject prefabsContent;
    static GameObject objContent;
    static GameObject objParent;
    static float rangeShow;
    public float rangeHandle = 5;
    static Vector2 tyle = new Vector2(1, 1);
    static float tyleHeight = 1;

    // Use this for initialization
    void Start()
    {
        objContent = prefabsContent;
        objParent = this.gameObject;
        rangeShow = rangeHandle;
        tyle = Modules.GetPercentageScenes();
        tyleHeight = (((float)Screen.width) / Modules.GetRatioWidthHeigh()) / ((float)Screen.height);
    }

    public static void RunMessageHit(Vector3 point, string content, Color color, float timeDestroy, bool point3D = true)
    {
        Vector3 pointToShow = Vector3.zero;
        if (point3D)
        {
            // World points that the camera controller reports as outside rangeShow are dropped,
            // and no text is created.
            if (!CameraController.CheckInRangeCamera(point, rangeShow))
            {
                return;
            }

            Vector3 pointS = Camera.main.WorldToScreenPoint(point);
            pointToShow = new Vector3(pointS.x / tyle.x, pointS.y / tyle.y, 0);
        }
        else
        {
            // Screen-space points have y mirrored against the canvas height. For example, with a
            // height of 720, y 100 becomes 620.
            pointToShow = new Vector3(point.x, Modules.GetKTCScenes().y - point.y, 0);
        }

        // Converts to centre-origin canvas coordinates, as MoveMessageHit.ConvertPoint3DTo2D does.
        // For example, with a canvas width of 1280, x 640 becomes 0.
        Vector3 pointHit = new Vector3(pointToShow.x - Modules.GetKTCScenes().x / 2, (pointToShow.y - Modules.GetKTCScenes().y / 2) / tyleHeight, 0);

        GameObject msg = Instantiate(objContent, pointHit, Quaternion.identity) as GameObject;
        msg.transform.GetComponent<Text>().text = content;
        msg.transform.GetComponent<Text>().color = color;
        MoveMessageHit mv = msg.AddComponent<MoveMessageHit>();
        mv.point3D = point;
        // Tells MoveMessageHit whether to keep re-projecting the world point or simply rise in
        // place.
        mv.startWorld = point3D;
        // Passing false for worldPositionStays keeps pointHit as the local position under the
        // canvas parent.
        msg.transform.SetParent(objParent.transform, false);
        Destroy(msg, timeDestroy);
    }
}
