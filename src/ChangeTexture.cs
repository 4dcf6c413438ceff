using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cycles a material texture property through a list, one texture every timeNext+1 physics ticks.
/// </summary>
public class ChangeTexture : MonoBehaviour {
	// Use this for initialization
	public List<Texture2D> textureList = new List<Texture2D> ();
	public Material mater; // Source material
	public string propetyName = "_MainTex"; // Property material change
	public int timeNext = 5;
	// Biến dùng để private
	private int runTime = 0;
	/// <summary>
	/// Index into textureList; it wraps to 0 after the last texture.
	/// </summary>
	private int runTexture = 0;

	// Update is called once per frame
	void FixedUpdate () {
		// Nếu như có list 1 hình ảnh
		if (textureList.Count > 0) {
			// Kiểm tra time
			if(runTime == timeNext){
				runTime = 0; // reset
				// Set new color
				mater.SetTexture(propetyName, textureList[runTexture]);
				runTexture++;
				if(runTexture == textureList.Count)
					runTexture = 0; // reset
			} else
				runTime++; // increment
		}
	}
}
