/*
 * Shows a line of text as a GUIText whose font size and position scale with the factors from
 * Modules.GetPercentageScenes(). UpdateText rebuilds the text object, then calls ChangeLocation,
 * which needs the new font size because it offsets by it. ChangeText and ChangeLocation do nothing
 * until that object exists.
 */
using UnityEngine;

public class ShowGuiText : MonoBehaviour  {
	
	public string guiName = "ShowGuiText";
	
	
	public GameObject objectHandle;
	
	public Vector2 pointShow = Vector2.zero;
	
	public string textContent = string.Empty;
	public Font fontText;
	public TextAnchor anchorText = TextAnchor.LowerLeft;
	public int sizeText = 14;
	public FontStyle styleText = FontStyle.Normal;
	public Color colorText = Color.white;
	public float zIndex = 0f;
	
	
	private GameObject objText;
	
	
	void Start (){
		this.UpdateText();
	}
	
	public void UpdateText (){
		Vector2 basePercent = Modules.GetPercentageScenes();
		// Uses the smaller of the two factors so the text keeps its shape: sizeText 14 with
		// factors (1.5, 1.2) becomes 14 × 1.2 = 16.8, rounded to 17.
		float changeSize = basePercent.x;
		if(basePercent.y < basePercent.x){
				changeSize = basePercent.y;
		}
		int newSizeText = Mathf.RoundToInt(sizeText * changeSize);
		
		this.RemoveText();
		objText = new GameObject();
		objText.name = guiName;
		objText.transform.position = new Vector3(0f, 0f, zIndex);
		GUIText textComponent = objText.gameObject.AddComponent<GUIText>();
		textComponent.text = textContent;
		textComponent.anchor = anchorText;
		textComponent.font = fontText;
		textComponent.fontSize = newSizeText;
		textComponent.fontStyle = styleText;
		textComponent.color = colorText;
		this.ChangeLocation(pointShow);
		if(objectHandle != null){
			objText.transform.parent = objectHandle.transform;
		}
	}
	
	public void ChangeText (string newText){
		if(objText != null){
			GUIText textComponent = objText.transform.GetComponent<GUIText>();
			if(textComponent != null){
				textContent = newText;
				textComponent.text = textContent;
			}
		}
	}
	
	public void ChangeLocation (Vector2 newPoint){
		if(objText != null){
			GUIText textComponent = objText.gameObject.GetComponent<GUIText>();
			if(textComponent != null){
				// pointShow keeps the layout point; the pixel offset is worked out from it.
				pointShow = newPoint;
				Vector2 pixelOffset = newPoint;
				Vector2 basePercent = Modules.GetPercentageScenes();
				pixelOffset.x = pixelOffset.x * basePercent.x;
				// Flips y from the top of the screen and subtracts the font size so the point
				// marks the top of the text. At screen height 720 with point (100, 50), factors
				// (1.5, 1.2) and size 17, the offset is (150, 643).
				pixelOffset.y = Screen.height - (pixelOffset.y * basePercent.y) - textComponent.fontSize;
				textComponent.pixelOffset = pixelOffset;
			}
		}
	}
	
	public void RemoveText (){
		if(objText != null){
			Destroy(objText);
		}
	}
	
}
