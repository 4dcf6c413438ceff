/*
 * Spins the object about z by speedRotate degrees per frame and wraps to 0 at 360. ResetValue
 * clears the rotation and disables the component, which stops the spin.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RotateCircle : MonoBehaviour 
{
	float nowAngles = 0;	// now angles
	public float speedRotate = 0.5f; // default	speedRotate value
	
	void Update () 
	{
		// speedRotate
		nowAngles += speedRotate;
		if (nowAngles >= 360)
		{
			nowAngles = 0;
		}
		
		transform.eulerAngles = new Vector3(0, 0, nowAngles);
	}
	
	public void ResetValue()
	{
		transform.eulerAngles = Vector3.zero;
		enabled = false;
	}
}
