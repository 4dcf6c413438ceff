/*
 * Sets the main camera to a fixed aspect ratio on Awake, whatever the screen's own ratio is.
 */
using UnityEngine;

public class ResetAspect : MonoBehaviour {

	// Use this for initialization
	void Awake()
    {
        Camera.main.aspect = 1.6666666f;
    }
}
