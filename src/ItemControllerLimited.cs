/*
 * Drives an InfiniteScroll list of the apps in ListAppControls.Instance.listAPP. Setup registers
 * OnUpdateItem, clamps scrolling and sizes the content to one ItemScale per app. Each recycled
 * item object is then filled or hidden according to its index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLimited : UIBehaviour, IInfiniteScrollSetup
{
    // 表示する要素数

    int max = -1;

    // このメソッドは、最初にアイテムオブジェクトを作成した直後に一度だけ呼ばれます。
    public void OnPostSetupItems()
    {
        // -1 marks that the count has not yet been read.
        if (max == -1)
        {
            max = ListAppControls.Instance.listAPP.Count;
        }

        // 各種パラメータの設定はここから可能です。
        var infiniteScroll = GetComponent<InfiniteScroll>();

        // OnUpdateItem() は、アイテムオブジェクトが更新される度に呼び出されるメソッドです
        infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);

        GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;

        //get size
        RectTransform myContent = GetComponent<RectTransform>();
        Vector2 sizeContent = myContent.sizeDelta;
        // For example, 12 apps with ItemScale 150 give a content height of 1800.
        sizeContent.y = infiniteScroll.ItemScale * max;
        myContent.sizeDelta = sizeContent;
    }

    // itemCount は、アイテムオブジェクトのインデックス値 (-INF ~ +INF) です。
    //       (0番目のアイテムの itemCount は 0、1番目のアイテムの itemCount は 1)
    // ただし、渡される gameObject は本来並んでいる元のアイテムオブジェクトの一つです。(0 <= itemCount < max)
    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        // The count is read again on every update, so indexes beyond the current list hide their
        // object even though the height was fixed at setup.
        max = ListAppControls.Instance.listAPP.Count;
        if (itemCount < 0 || itemCount >= max)
        {
            obj.SetActive(false);
            return;
        }

        obj.SetActive(true);

        var item = obj.GetComponentInChildren<ItemsControls>();

        item.UpdateItem(itemCount);
    }
}
