/*
 * Fills one list entry's title, description, star rating and icon from the shared app list held by
 * ListAppControls, and opens the entry's link on click. Each icon is downloaded once per list item
 * and cached on that item as a sprite. The item's stateIcon field, shared by every entry that
 * reads the list, moves between empty, "loading" and "loaded". currentIndex records which item
 * this entry shows now, so a download that ends after the entry has moved to another item is only
 * cached, not displayed. UpdateItem must run before OnButtonClick, since item is unset until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ItemsControls : MonoBehaviour 
{

	//for data
	public Sprite loadingImage;
	public Image iconAPP;
	public Text titleName;   
	public Text description;   
	public GameObject starControl;
	public RotateCircle loadingRotate;
	[HideInInspector]
	private Item item;
	/// <summary>
	/// -1 means nothing is shown yet, so no download result matches it.
	/// </summary>
	private int currentIndex=-1;

	private Texture2D _texture;

	public void UpdateItem(int count)
	{
		item=ListAppControls.Instance.listAPP[count];

		titleName.text=item.Name;
		description.text=item.Description;
		starControl.GetComponent<StarControl>().UpdateData(item.Star);
		// Set before the coroutine starts, so its index checks already see the new item.
		currentIndex=count;
		StartCoroutine(LoadImage(count));
	}

	IEnumerator LoadImage(int index)
	{        
		switch(ListAppControls.Instance.listAPP [index].stateIcon) {
		case "":
			loadingRotate.enabled=true;
			iconAPP.sprite = loadingImage;
			ListAppControls.Instance.listAPP[index].stateIcon="loading";
			WWW 	download = new WWW(ListAppControls.Instance.listAPP[index].urlIcon );
			// Polls every half second, so an icon can appear up to 0.5 s after its download ends.
			while (!download.isDone) {
				yield return new WaitForSeconds(0.5f);
			}
			if (download.texture!=null) {
				_texture=download.texture;
				// The sprite covers the whole texture with a centred pivot.
				Rect rec = new Rect(0, 0, _texture.width , _texture.height );    
				Vector2 pivot = new Vector2(0.5f, 0.5f);    
				Sprite spriIcon = Sprite.Create (_texture, rec, pivot);
				ListAppControls.Instance.listAPP[index].imageIcon=spriIcon;
				ListAppControls.Instance.listAPP[index].stateIcon="loaded";
				if(index==currentIndex)
				{
					SetIcon(spriIcon);
				}
				yield break;
			}
			// A failed download leaves the loading image still, and is fetched again the next time
			// this index is shown.
			ListAppControls.Instance.listAPP[index].stateIcon="";
			if(index==currentIndex)
			{
				SetIcon(loadingImage);
			}
			break;
		case "loading":
			if(index==currentIndex)
			{
				iconAPP.sprite = loadingImage;
				loadingRotate.enabled=true;
			}

			// Stops waiting once this entry shows another index, so a stale icon never lands on
			// it, or once the download ends, loaded or failed (then it is tried again).
			while(ListAppControls.Instance.listAPP[index].stateIcon=="loading" && index==currentIndex)
			{
				yield return new WaitForSeconds(0.01f);
			}
			if(index==currentIndex)
			{
				// Running again ends at "loaded" and shows the cached sprite, or at empty and
				// downloads again.
				StartCoroutine(LoadImage(index));
			}
			yield break;
		case "loaded":
			if(index==currentIndex)
			{
				SetIcon(ListAppControls.Instance.listAPP[index].imageIcon);
			}
			yield break;
		}
	}

	void SetIcon(Sprite sprite)
	{		
		loadingRotate.enabled=false;
		// Clears any rotation or scale left on the icon image before the final sprite is shown.
		iconAPP.rectTransform.rotation = Quaternion.Euler(Vector3.zero);
		iconAPP.rectTransform.localScale = new Vector3(1,1,1);
		iconAPP.sprite = sprite;
	}

	public void OnButtonClick()
	{
		Application.OpenURL(item.Link);
	}
}
