/*
 * Shows a list of data objects in an NGUI scroll panel, but creates only enough item views to fill
 * the visible lines plus two. ClipView owns three collections: the data list (itemVOList), the
 * live views (itemList) and a queue of pooled views. It shares both lists with a MyUIWrap
 * component on the item root, which moves and rebinds views as the panel scrolls. Every data
 * change ends in VOChange, which returns surplus views to the pool, recomputes the line count,
 * reapplies the scroll value and re-resolves the focused entry. Each line holds maxPerLine cells,
 * and lines extend along the scroll axis.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ClipView : BaseView
{
    
    public enum ShowCondition
    {
        /// <summary>
        /// Always show the scroll bars, even if the dragging is not possible along one of the axes (for example, the panel is vertical).
        /// </summary>

        Always,

        /// <summary>
        /// Only show the scroll bars if they are actually needed (for example, the content doesn't fit on the screen).
        /// </summary>

        OnlyIfNeeded,

        /// <summary>
        /// Only show the scroll bars while the object is being dragged.
        /// </summary>

        WhenDragging,
    }

    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;

    public BaseItem.Create createItem;

    public BaseItem.OnClick onClickItem;

    /// <summary>
    /// The focused data object. VOChange keeps it while it is still in the list (found by IndexOf);
    /// otherwise it falls back to the first entry, or to null when the list is empty.
    /// </summary>
    public object focusVO;

    /// <summary>
    /// Index of focusVO in itemVOList, or -1 when nothing is focused.
    /// </summary>
    private int focusIndex = -1;
    /// <summary>
    /// 創建的格子列表
    /// </summary>
    public List<BaseItem> itemList;
    /// <summary>
    /// 格子池列表
    /// </summary>
    protected Queue<BaseItem> itemPoolQueue;
    /// <summary>
    /// 數據列表
    /// </summary>
    protected List<object> itemVOList;
    /// <summary>
    /// 數據備份列表,當VOList的個數小於顯示時用來補齊
    /// </summary>
    protected List<object> itemVOBackList;
    /// <summary>
    /// item 父節點
    /// </summary>
    protected GameObject itemRoot;
    /// <summary>
    /// 池父節點
    /// </summary>
    protected GameObject itemPoolRoot;
    /// <summary>
    /// 操作的模板 item
    /// </summary>
    protected GameObject itemGO;

    protected GameObject focusMark;

    /// <summary>
    /// Minimum number of data slots. CountMax pads the list with backup or null entries up to this
    /// number.
    /// </summary>
    protected int countMax;

    protected int maxPerLine = 1;

    public Vector2 Padding
    {
        set
        {
            // The cell pitch is the collider size plus padding. For example, a 100x80 item with
            // padding (10,5) gives a pitch of 110x85 between neighbouring cells.
            ceilSize = itemSize + value;
            wrapCom.ceilSize = ceilSize;
            UpdateItemMax();
        }
    }

    public int MaxPerLine
    {
        set
        {
            // The number of cells across each line; itemMax scales with it.
            maxPerLine = value;
            wrapCom.maxPerLine = value;
            UpdateItemMax();
        }
    }

    public int CountMax
    {
        get
        {
            return countMax;
        }
        set
        {
            if (countMax != value)
            {
                // Raising the value appends entries until the list reaches it, taking each from
                // itemVOBackList at the same index when there is one, and null otherwise. For
                // example, with two backed-up objects and two entries, setting 5 appends three
                // nulls. Lowering the value only stores the number and removes nothing.
                if (countMax < value)
                {
                    object temp = null;
                    while (itemVOList.Count < value)
                    {
                        AddItem(itemVOBackList.Count <= itemVOList.Count ? temp : itemVOBackList[itemVOList.Count]);
                    }
                }
                countMax = value;
                VOChange();
            }
        }
    }
    /// <summary>
    /// Size of the "item" (if any). Will be the actual size or the item, or (0,0).
    /// </summary>
    protected Vector2 ceilSize;
    /// <summary>
    /// The collider size of the template, read in InitStatic; ceilSize starts equal to it.
    /// </summary>
    protected Vector2 itemSize;

    /// <summary>
    /// Caches the local position and the (column, row) cell for each data index, filled on first
    /// request.
    /// </summary>
    private Dictionary<int, Vector3> itemPosDic;
    private Dictionary<int, Vector2> itemPosIndexDic;

    private Vector3 focusStartPos;

    private bool mHorizontal;
    private UIScrollView mScrollView;
    private UIPanel mPanel;
    private MyUIWrap wrapCom;
    /// <summary>
    /// The panel corners converted into this view's local space, used by UpdateItemMax to measure
    /// the visible length.
    /// </summary>
    private Vector3[] corners;
    private Vector3 panelStartPos;
    private Vector3 panelStartClipOffset;

    public bool IsOpen
    {
        get
        {
            return mGO.activeSelf;
        }
    }

    public ClipView(GameObject go) : base(go)
    {
        itemList = new List<BaseItem>();
        itemPoolQueue = new Queue<BaseItem>();
        itemVOList = new List<object>();
        itemVOBackList = new List<object>();
        
        itemPoolRoot = new GameObject("PoolRoot");
        UITool.AddChild(itemPoolRoot, mGO);
        itemPoolRoot.SetActive(false);

        // itemRoot must already be set here, and InitStatic is what assigns it. The wrap component
        // receives the same list instances, so changes made here are seen there directly.
        wrapCom = MyUIWrap.Get(itemRoot);
        wrapCom.clipView = this;
        wrapCom.ceilSize = ceilSize;
        wrapCom.Init(itemList, itemVOList);

        itemPosDic = new Dictionary<int, Vector3>();
        itemPosIndexDic = new Dictionary<int, Vector2>();
    }

    public float ScrollValue
    {
        get
        {
            return wrapCom.scrollValue;
        }
        set
        {
            wrapCom.scrollValue = value;
        }
    }
    protected override void InitStatic()
    {
        // Expects children named Panel, Panel/ItemRoot and Item. The panel's starting position and
        // clip offset are kept as the scroll origin.
        mPanel = mTrans.Find("Panel").GetComponent<UIPanel>();
        /** 备份mPanel.clipOffset */
        panelStartClipOffset = (Vector3)mPanel.clipOffset;
        /** 备份mPanel.cachedTransform.localPosition */
        panelStartPos = mPanel.cachedTransform.localPosition;

        mScrollView = mPanel.GetComponent<UIScrollView>();
        mScrollView.momentumAmount = 40;
        mHorizontal = mScrollView.movement == UIScrollView.Movement.Horizontal;

        itemGO = mTrans.Find("Item").gameObject;
        // The template needs a BoxCollider; its size becomes the cell size until Padding changes
        // it.
        itemSize = (Vector2)((itemGO.GetComponent<Collider>() as BoxCollider).size);
        ceilSize = itemSize;
        UIDragScrollView dragScrollView = itemGO.GetComponent<UIDragScrollView>();
        if (dragScrollView != null)
        {
            dragScrollView.scrollView = mScrollView;
        }
        // The template stays hidden; only its clones are shown.
        NGUITools.SetActive(itemGO, false);

        itemRoot = mTrans.Find("Panel/ItemRoot").gameObject;
        // Placing the item root at the template's world position makes cell 0 appear where the
        // template was laid out.
        itemRoot.transform.position = itemGO.transform.position;

        corners = mPanel.worldCorners;
        for (int i = 0; i < 4; i++)
        {
            Vector3 v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }

        // If the template has a FocusMark child, it is passed to UITool.AddChild with itemRoot and
        // hidden. Its starting local position becomes the base offset that VOChange and
        // OnClickItem add to an item position.
        Transform tempTrans = itemGO.transform.Find("FocusMark");
        if (tempTrans != null)
        {
            focusMark = tempTrans.gameObject;
            focusStartPos = tempTrans.localPosition;
            UITool.AddChild(focusMark, itemRoot);
            focusMark.SetActive(false);
        }
    }

    public void ResetAllItem<T>(List<T> voList)
    {
        if (voList == null)
            voList = new List<T>();
        // Suppresses VOChange during the nested add and remove calls below, so the view updates
        // only once at the end.
        ignoreVOChange = true;
        itemVOBackList = voList.ConvertAll<object>((t) => { return t; });
        int itemCount = itemVOList.Count;
        int voCount = voList.Count;
        int min = Mathf.Min(itemCount, voCount);
        int offset = Mathf.Abs(itemCount - voCount);
        T[] voArr = voList.ToArray();
        // Entries present in both the old and new lists are overwritten in place. Then extra new
        // objects are appended, or extra old entries are handled below.
        for (int i = 0; i < min; i++)
        {
            ResetItemAt(voArr[i], i);
        }
        if (itemCount < voCount)
        {
            AddItem(voList.GetRange(itemCount, offset));
        }
        else if (itemCount > voCount)
        {
            /** 計算時剔除無效格子改動的情況 */
            if (countMax <= voCount)
            {
                RemoveRange(voCount, offset);
            } else
            if (countMax > voCount)
            {
                // When countMax exceeds the new count, countMax slots are kept. For example, 8
                // entries, 3 new objects and countMax 5 leave entries 0-2 set, 3-4 null and 5-7
                // removed.
                RemoveRange(countMax, itemCount - countMax);
                for (int i = voCount; i < countMax; i++)
                {
                    ResetItemAt(null, i);
                }
            }
        }
        ignoreVOChange = false;
        VOChange();
    }

    public void ResetItemAt(object vo, int index)
    {
        // An out-of-range index is clamped, so it overwrites the first or last entry; an empty
        // list is left unchanged.
        int length = itemVOList.Count;
        if (length > 0)
        {
            index = Mathf.Clamp(index, 0, length - 1);
            itemVOList[index] = vo;
        }
    }

    public void AddItem<T>(List<T> voList)
    {
        T[] voArr = voList.ToArray();
        for (int i = 0, len = voArr.Length; i < len; i++)
        {
            AddItem(voArr[i]);
        }
        VOChange();
    }

    public void RemoveItemAt(int index)
    {
        int len = itemVOList.Count;
        if (index >= 0 && index < len)
        {
            itemVOList.RemoveAt(index);
        }
        VOChange();
    }

    public void RemoveTheEnd()
    {
        int len = itemVOList.Count;
        if (len > 0)
        {
            itemVOList.RemoveAt(len - 1);
        }
        VOChange();
    }

    public void RemoveRange(int index, int count)
    {
        int len = itemVOList.Count;
        if (index >= 0 && index < len)
        {
            // count is trimmed to the entries left after index. An index outside the list removes
            // nothing, but the view still refreshes.
            count = Mathf.Min(count, len - index);
            itemVOList.RemoveRange(index, count);
        }
        VOChange();
    }

    public void Clear()
    {
        int len = itemVOList.Count;
        if (len > 0)
        {
            itemVOList.RemoveRange(0, len);
        }
        VOChange();
    }

    public void Refresh()
    {
        VOChange();
    }

    bool ignoreVOChange = false;
    private void VOChange()
    {
        if (ignoreVOChange)
        {
            return;
        }
        RecycleItem();

        // Lines needed, rounded up: for example, 7 entries at 3 per line give 3 lines.
        wrapCom.totalLine = Mathf.CeilToInt((float)itemVOList.Count / maxPerLine);
        // Reassigning the current value runs SetScrollValue, which repositions the panel and
        // rebinds every live view to the changed data.
        ScrollValue = wrapCom.scrollValue;

        focusIndex = -1;
        if (itemVOList.Count > 0)
        {
            if (focusVO == null)
            {
                focusVO = itemVOList[0];
                focusIndex = 0;
            }
            else
            {
                // A focus object that is no longer in the list falls back to the first entry.
                focusIndex = itemVOList.IndexOf(focusVO);
                if (focusIndex == -1)
                {
                    focusVO = itemVOList[0];
                    focusIndex = 0;
                }
            }
        }
        else
        {
            focusVO = null;
        }

        if (focusMark != null)
        {
            bool showF = focusIndex != -1;
            focusMark.SetActive(showF);
            if (showF)
            {
                focusMark.transform.localPosition = focusStartPos + GetItemPosByIndex(focusIndex);
            }
        }
    }

    private void RecycleItem()
    {
        // Views are released from the end of itemList until there are no more views than data
        // entries. Each released view goes under the inactive pool root and into the queue for
        // AddItem to reuse.
        while (itemList.Count > itemVOList.Count)
        {
            BaseItem item = itemList[itemList.Count - 1];
            UITool.AddChild(item.cachedGO, itemPoolRoot);
            item.Show(itemPoolRoot.activeSelf);
            itemPoolQueue.Enqueue(item);
            itemList.Remove(item);
        }
    }

    public void SetItemPosByIndex(BaseItem item, int index)
    {
        item.LocalPos = GetItemPosByIndex(index);
        item.posIndex = (Vector2)GetItemPosIndex(index);
    }

    private Vector3 GetItemPosByIndex(int index)
    {
        // Vector3.back gives every item a z of -1. x grows with the column and y falls with the
        // row; for example, cell (1,2) at a 110x85 pitch is (110,-170,-1).
        Vector3 pos = Vector3.back;
        if (itemPosDic.ContainsKey(index))
        {
            pos = itemPosDic[index];
        }
        else
        {
            Vector2 vec= (Vector2)GetItemPosIndex(index);
            pos.x = vec.x * ceilSize.x;
            pos.y = -vec.y * ceilSize.y;
            itemPosDic.Add(index, pos);
        }
        return pos;
    }

    private Vector3 GetItemPosIndex(int index)
    {
        Vector2 v;
        if (itemPosIndexDic.ContainsKey(index))
        {
            v = itemPosIndexDic[index];
        } else
        {
            if (index >= 0)
            {
                // For a non-negative index, vertical layout gives (index % maxPerLine, index /
                // maxPerLine) and horizontal layout swaps the two. For example, index 7 with 3 per
                // line is (1,2) vertically or (2,1) horizontally.
                v = mHorizontal ? new Vector2(Mathf.CeilToInt(index / maxPerLine), index % maxPerLine) : new Vector2(index % maxPerLine, Mathf.CeilToInt(index / maxPerLine));
            }
            else
            {
                // Negative indices, which the wrap component can pass for views before the first
                // entry, are mirrored. For example, -4 with 3 per line is (1,-2) vertically.
                v = mHorizontal ? new Vector2(-Mathf.CeilToInt((float)(-index) / maxPerLine), -index % maxPerLine) : new Vector2(-index % maxPerLine, -Mathf.CeilToInt((float)(-index) / maxPerLine));
            }
            itemPosIndexDic.Add(index, v);
        }
        return v;
    }

    private void AddItem<T>(T vo)
    {
        // The data entry is always stored. A view is created only while itemList is below itemMax,
        // and the wrap component rebinds those views to later entries.
        itemVOList.Add(vo);
        if (itemList.Count >= itemMax)
        {
            return;
        }

        BaseItem item;
        if (itemPoolQueue.Count > 0)
        {
            // A pooled view is reattached to the item root and given the new object; only an empty
            // pool leads to a fresh clone of the template.
            item = itemPoolQueue.Dequeue();
            UITool.AddChild(item.cachedGO, itemRoot);
            item.ResetItemVO(vo);
        }
        else
        {
            GameObject go = UnityEngine.Object.Instantiate(itemGO) as GameObject;
            UITool.AddChild(go, itemRoot);
            item = createItem == null ? new BaseItem(go, vo) : createItem(go, vo);
        }
        item.Show(itemRoot.activeSelf);
        item.SetClickFunc(OnClickItem);
        // voIndex starts as the view's position in itemList, which matches its data index until
        // scrolling rebinds it.
        item.voIndex = itemList.Count;
        item.cachedGO.name = "Item" + item.voIndex;
        itemList.Add(item);

        SetItemPosByIndex(item, item.voIndex);
    }

    private void OnClickItem(BaseItem source)
    {
        // A click makes the clicked view's object the focus and moves the mark onto it before the
        // user callback runs.
        focusVO = source.itemVO;
        focusIndex = source.voIndex;
        if (focusMark != null)
        {
            focusMark.transform.localPosition = focusStartPos + source.LocalPos;
        }
        if (onClickItem != null)
        {
            onClickItem(source);
        }
    }

    private void UpdateItemMax()
    {
        // Visible lines are the panel length along the scroll axis divided by the cell pitch, and
        // two extra lines are kept so views can be rebound off screen. For example, a 400-high
        // panel with 100-high cells gives 4 lines, so itemMax is 6 lines times maxPerLine.
        float lineCount = mHorizontal ? (corners[2].x - corners[0].x) / ceilSize.x : (corners[2].y - corners[0].y) / ceilSize.y;
        itemMax = Mathf.CeilToInt(lineCount + 2) * maxPerLine;
        /* MyUIWrap */
        wrapCom.itemMax = itemMax;
        wrapCom.viewLine = lineCount;
        wrapCom.totalLine = Mathf.CeilToInt((float)itemVOList.Count / maxPerLine);
    }

    /** 最多顯示的item數量 */
    protected int itemMax = 1;
}
