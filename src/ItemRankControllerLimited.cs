/*
 * Same infinite-scroll driver as for the app list, but for the ranking entries in
 * RankControl.getTop.listItemTop, filling each visible row through its TopItems component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(InfiniteScroll))]
public class ItemRankControllerLimited : UIBehaviour, IInfiniteScrollSetup
{
    // 表示する要素数

    int max = -1;

    // After creating all the items at the first time, this method is called.
    // 初回アイテムオブジェクト作成時に一度だけ呼ばれるメソッド
    public void OnPostSetupItems()
    {
        // -1 marks that the count has not yet been read; it is fixed here only for the content
        // sizing below.
        if (max == -1)
        {
            max = RankControl.getTop.listItemTop.Count;
        }

        // You can customize various parameters here.
        // 各種パラメータの設定はここから可能です。

        var infiniteScroll = GetComponent<InfiniteScroll>();



        // OnUpdateItem() is a method that calls every time the items update
        // OnUpdateItem() は、アイテムオブジェクトが更新される度に呼び出されるメソッドです

        infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);
        
        // Clamped movement stops the scroll view from overshooting the sized content.
        GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;

        //get size
        RectTransform myContent = GetComponent<RectTransform>();
        Vector2 sizeContent = myContent.sizeDelta;
        // Height is ItemScale times the entry count at setup; later changes in the count do not
        // resize it.
        sizeContent.y = infiniteScroll.ItemScale * max;
        myContent.sizeDelta = sizeContent;
    }

    // itemCount is the index of items (-INF ~ +INF)
    // But, gameObject is one of the original items. (It means 0 <= itemCount < max)
    // itemCount は、アイテムオブジェクトのインデックス値 (-INF ~ +INF) です。
    //       (0番目のアイテムの itemCount は 0、1番目のアイテムの itemCount は 1)
    // ただし、渡される gameObject は本来並んでいる元のアイテムオブジェクトの一つです。(0 <= itemCount < max)
    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        max = RankControl.getTop.listItemTop.Count;
        // Indexes outside the current ranking list, including negative ones from scrolling past
        // either end, hide the row.
        if (itemCount < 0 || itemCount >= max)
        {
            obj.SetActive(false);
            return;
        }

        obj.SetActive(true);

        var item = obj.GetComponentInChildren<TopItems>();

        item.UpdateItem(itemCount, false);
    }
}
