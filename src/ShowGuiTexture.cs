/*
 * Shows a GUITexture sized and placed from a layout rect and, when given two or more textures,
 * steps through them as an animation. UpdateTexture rebuilds the object, shows the first texture
 * and calls ChangeLocation. The other Change methods act only once that object exists. FixedUpdate
 * drives the animation with a step counter, so frame speed follows the fixed time step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowGuiTexture : MonoBehaviour  {
	
	public string guiName = "ShowGuiTexture";
	
	
	public GameObject objectHandle;
	
	public Rect locationShow = new Rect(0f, 0f, 0f, 0f);
	
	public List<Texture> textureContent = new List<Texture>();
	public int speedRun = 5;
	public Color textureColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public float zIndex = 0f;
	
	
	private GameObject objTexture;
	/// <summary>
	/// runTime counts fixed steps since the last frame change; runText indexes the texture now
	/// shown.
	/// </summary>
	private int runTime = 0;
	private int runText = 0;
	
	
	void Start (){
		this.UpdateTexture();
	}
	
	public void UpdateTexture (){
		this.RemoveTexture();
		objTexture = new GameObject();
		objTexture.name = guiName;
		objTexture.transform.position = new Vector3(0f, 0f, zIndex);
		GUITexture textureComponent = objTexture.gameObject.AddComponent<GUITexture>();
		if(textureContent.Count > 0){
			textureComponent.texture = textureContent[0];
		}
		textureComponent.color = textureColor;
		this.ChangeLocation(locationShow);
		if(objectHandle != null){
			objTexture.transform.parent = objectHandle.transform;
		}
	}
	
	void FixedUpdate (){
		if(textureContent.Count > 1){
			// Changes frame once every speedRun + 1 calls. With speedRun 5, runTime climbs from 0
			// to 5 over five calls, and the sixth call swaps the texture and wraps the index past
			// the last texture back to 0.
			if(runTime >= speedRun){
				runTime = 0;
				runText++;
				if(runText >= textureContent.Count){
					runText = 0;
				}
				this.ChangeTexture(textureContent[runText]);
			} else {
				runTime++;
			}
		}
	}
	
	public void ChangeTexture (Texture newTexture){
		if(objTexture != null){
			GUITexture textureComponent = objTexture.transform.GetComponent<GUITexture>();
			if(textureComponent != null){
				textureComponent.texture = newTexture;
			}
		}
	}
	
	public void ChangeTextureContent (List<Texture> newTexture){
		if(objTexture != null){
			GUITexture textureComponent = objTexture.transform.GetComponent<GUITexture>();
			if(textureComponent != null){
				textureContent = newTexture;
				if(textureContent.Count > 0){
					textureComponent.texture = textureContent[0];
				}
			}
		}
	}
	
	public void ChangeLocation (Rect newLocation){
		if(objTexture != null){
			GUITexture textureComponent = objTexture.transform.GetComponent<GUITexture>();
			if(textureComponent != null){
				// locationShow keeps the layout rect; the pixel inset is worked out from it.
				locationShow = newLocation;
				Rect pixelInset = newLocation;
				Vector2 basePercent = Modules.GetPercentageScenes();
				// These negative sizes shrink a full screen to the layout's share. A width of 200
				// over x 800 at 1280 pixels gives (1 - 0.25) × -1280 = -960, and 1280 - 960 = 320.
				pixelInset.width = (1f - pixelInset.width / Modules.GetKTCScenes().x) * -Screen.width;
				pixelInset.height = (1f - pixelInset.height / Modules.GetKTCScenes().y) * -Screen.height;
				pixelInset.x = Screen.width / 2f + (pixelInset.x * basePercent.x);
				pixelInset.y = Screen.height - (Screen.height / 2f) - (pixelInset.y * basePercent.y) - pixelInset.height;
				textureComponent.pixelInset = pixelInset;
			}
		}
	}
	
	public void RemoveTexture (){
		if(objTexture != null){
			Destroy(objTexture);
		}
	}
	
}
