/*
 * Eases a TextMesh's color back to the color it had at Start, stepping each channel by
 * speedRestore per fixed update and clamping at the original; with onlyAlpha set, only the alpha
 * channel is restored.
 */
using UnityEngine;

[RequireComponent (typeof(TextMesh))]
public class RestoreColor : MonoBehaviour
{
	private Color colorOrigin;
	private Color colorNow;
	public float speedRestore = 0.1f;
	public bool onlyAlpha = true;

	// Use this for initialization
	void Start ()
	{
		colorOrigin = transform.GetComponent<TextMesh> ().color;
		colorNow = colorOrigin;
	}
	
	void FixedUpdate ()
	{
		// Reads the current color every tick, so changes made elsewhere are picked up; for
		// example, alpha 0 returning to 1 at speed 0.1 takes ten fixed updates.
		colorNow = transform.GetComponent<TextMesh> ().color;
		if (colorNow != colorOrigin) {
			if (!onlyAlpha) {
				//Red
				if (colorNow.r > colorOrigin.r) {
					colorNow.r -= speedRestore;
					if (colorNow.r < colorOrigin.r) {
						colorNow.r = colorOrigin.r;
					}
				}
				if (colorNow.r < colorOrigin.r) {
					colorNow.r += speedRestore;
					if (colorNow.r > colorOrigin.r) {
						colorNow.r = colorOrigin.r;
					}
				}
				//Green
				if (colorNow.g > colorOrigin.g) {
					colorNow.g -= speedRestore;
					if (colorNow.g < colorOrigin.g) {
						colorNow.g = colorOrigin.g;
					}
				}
				if (colorNow.g < colorOrigin.g) {
					colorNow.g += speedRestore;
					if (colorNow.g > colorOrigin.g) {
						colorNow.g = colorOrigin.g;
					}
				}
				//Blue
				if (colorNow.b > colorOrigin.b) {
					colorNow.b -= speedRestore;
					if (colorNow.b < colorOrigin.b) {
						colorNow.b = colorOrigin.b;
					}
				}
				if (colorNow.b < colorOrigin.b) {
					colorNow.b += speedRestore;
					if (colorNow.b > colorOrigin.b) {
						colorNow.b = colorOrigin.b;
					}
				}
			}
			//Alpha
			if (colorNow.a > colorOrigin.a) {
				colorNow.a -= speedRestore;
				if (colorNow.a < colorOrigin.a) {
					colorNow.a = colorOrigin.a;
				}
			}
			if (colorNow.a < colorOrigin.a) {
				colorNow.a += speedRestore;
				if (colorNow.a > colorOrigin.a) {
					colorNow.a = colorOrigin.a;
				}
			}
			transform.GetComponent<TextMesh> ().color = colorNow;
		}
	}
}
