// Stand-in for the InfiniteScroll uGUI plugin (outside code, not in this repository): a vertical list that
// makes instantiateItemCount copies of itemBase under this object, ItemScale apart, and has the
// IInfiniteScrollSetup scripts on this object fill each one (OnUpdateItem), then OnPostSetupItems.
// The copies are not recycled while scrolling (nothing scrolls here).
using UnityEngine;
using UnityEngine.Events;

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems ();
	void OnUpdateItem (int itemCount, GameObject obj);
}

[RequireComponent (typeof (RectTransform))]
public class InfiniteScroll : MonoBehaviour
{
	public class OnItemPositionChange : UnityEvent<int, GameObject> { }

	public RectTransform itemBase;
	public int instantiateItemCount = 9;
	// Each list (clones too) starts with its own listeners.
	[System.NonSerialized] public OnItemPositionChange onUpdateItem = new OnItemPositionChange ();

	// The height of one item.
	public float ItemScale { get { return itemBase.sizeDelta.y; } }

	void Start ()
	{
		IInfiniteScrollSetup[] setups = GetComponents<IInfiniteScrollSetup> ();
		itemBase.gameObject.SetActive (false);
		for (int i = 0; i < instantiateItemCount; i++) {
			GameObject item = (GameObject)Instantiate (itemBase.gameObject);
			item.transform.SetParent (transform, false);
			item.name = i.ToString ();
			item.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -ItemScale * i);
			item.SetActive (true);
			foreach (IInfiniteScrollSetup s in setups) s.OnUpdateItem (i, item);
		}
		foreach (IInfiniteScrollSetup s in setups) s.OnPostSetupItems ();
	}
}
