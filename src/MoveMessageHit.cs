/*
 * Moves a floating hit-text label upward on every physics step. When startWorld is set, it
 * projects a fixed world point onto the scaled canvas each step and adds an offset that keeps
 * growing, so the text stays above that point while the camera moves. Otherwise it only raises the
 * transform's world position by speed.
 */
using UnityEngine;

public class MoveMessageHit : MonoBehaviour
{
    public Vector3 point3D = Vector3.zero;
    public bool startWorld = false;
    float speed = 0.5f;
    static Vector2 tyle = new Vector2(1, 1);
    static float tyleHeight = 1;
    float totalHeight = 0;

    // Use this for initialization
    void Start()
    {
        tyle = Modules.GetPercentageScenes();
        // Vertical correction factor for the canvas. ShowMessageHit uses the same formula, so
        // texts placed there and moved here share one vertical scale.
        tyleHeight = (((float)Screen.width) / Modules.GetRatioWidthHeigh()) / ((float)Screen.height);

        speed *= tyle.y;
    }

    public Vector3 ConvertPoint3DTo2D(Vector3 point)
    {
        Vector3 pointS = Camera.main.WorldToScreenPoint(point);
        Vector3 pointToShow = new Vector3(pointS.x / tyle.x, pointS.y / tyle.y, 0);
        // Screen pixels are divided by the scene percentage, then shifted so the canvas centre
        // becomes the origin. Only y is also divided by tyleHeight.
        Vector3 pointHit = new Vector3(pointToShow.x - Modules.GetKTCScenes().x / 2, (pointToShow.y - Modules.GetKTCScenes().y / 2) / tyleHeight, 0);

        return pointHit;
    }

    private void FixedUpdate()
    {
        if (startWorld)
        {
            Vector3 newPoint = ConvertPoint3DTo2D(point3D);
            // The offset is added before it grows, so the first step uses 0, the next uses speed,
            // then 2*speed.
            newPoint.y += totalHeight;
            totalHeight += speed;
            transform.localPosition = newPoint;
        }
        else
        {
            transform.position = new Vector3(transform.position.x, (transform.position.y + speed), transform.position.z);
        }
    }
}
