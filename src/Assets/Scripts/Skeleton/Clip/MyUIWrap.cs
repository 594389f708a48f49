/*
 * Drives scrolling for a ClipView through a normalized scroll value from 0 to 1, which maps to a
 * panel offset of up to (totalLine - viewLine) cells. The component sits on the item root, finds
 * the parent UIPanel and UIScrollView in Awake, and takes over the scroll view's bar. Setting
 * scrollValue or moving the bar moves the panel and rebinds every live view. Dragging the panel
 * runs OnMove, which derives the value back from the panel position and then recycles views across
 * the edges of the visible area. The view and data lists are the ClipView's own instances, and
 * item positions come from ClipView.SetItemPosByIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyUIWrap : MonoBehaviour
{
    public ClipView clipView;

    public int maxPerLine;
    /** 最多顯示的item數量 */
    public int itemMax;
    /// <summary>
    /// 總行數
    /// </summary>
    protected int _totalLine;
    /// <summary>
    /// Just a faster way to do "1f / _totalLine".
    /// </summary>
    protected float lineDelta;
    /// <summary>
    /// How many lines are actually visible. If set, used to determine how to adjust the scroll bar size.
    /// </summary>
    public float viewLine;
    /// <summary>
    /// Size of the "item" (if any). Will be the actual size or the item, or (0,0).
    /// </summary>
    public Vector2 ceilSize;

    /// <summary>
    /// Current scroll value.
    /// </summary>
    protected float _scrollValue;

    /// <summary>
    /// Cached copy of world corners.
    /// </summary>
    protected Vector3[] corners;
    /// <summary>
    /// 備份panel start localposition
    /// </summary>
    protected Vector3 panelStartPos;
    /// <summary>
    /// The clip offset at startup. ScrollValueChange offsets both the position and the clip offset
    /// from these origins.
    /// </summary>
    protected Vector3 panelStartClipOffset;
    /// <summary>
    /// Size of the "item" (if any). Will be the actual size or the item, or (0,0).
    /// </summary>
    protected Vector2 itemSize;
    protected Transform mTrans;
    protected GameObject mGO;

    protected UIPanel mPanel;
    protected UIScrollView mScroll;
    protected UIScrollBar mScrollBar;
    
    /// <summary>
    /// True once CacheScrollView has found a usable scroll view; most callbacks return early while
    /// it is false.
    /// </summary>
    protected bool findScroll;
    
    protected bool mFirstTime = true;
    
    //from UIWrapContent , in this class to get poolItem then show
    protected List<BaseItem> itemList = new List<BaseItem>();
    //with itemList to update item
    protected List<object> itemVOList = new List<object>();

    protected bool mHorizontal;
    /// <summary>
    /// Whether the scroll value is outside the valid range.
    /// </summary>
    private bool outOfRange = false;

    /// <summary>
    /// Set while this class writes mScrollBar.value, so the resulting call into OnScrollBar does
    /// nothing and no feedback loop forms.
    /// </summary>
    private bool mIgnoreCallbacks = false;

    public int totalLine
    {
        get
        {
            return _totalLine;
        }
        set
        {
            _totalLine = value;
            // A zero line count gives lineDelta 1 instead of dividing by zero; for example, 10
            // lines give 0.1.
            lineDelta = _totalLine == 0 ? 1 : 1f / _totalLine;
        }
    }
    /// <summary>
    /// True if the content is currently able to move.
    /// </summary>

    public virtual bool shouldMove
    {
        get
        {
            // For example, 10 lines with 4 visible can move, but 4 lines with 4.5 visible cannot.
            return _totalLine > viewLine;
        }
    }

    /// <summary>
    /// Current scroll value.
    /// </summary>

    public float scrollValue
    {
        get
        {
            return _scrollValue;
        }
        set
        {
            SetScrollValue(value);
        }
    }

    public static MyUIWrap Get(GameObject go)
    {
        MyUIWrap comp = go.GetComponent<MyUIWrap>();
        if (comp == null)
        {
            comp = go.AddComponent<MyUIWrap>();
        }
        return comp;
    }

    public void Init(List<BaseItem> items,List<object> itemVOs)
    {
        // Keeps references, not copies, so ClipView's later changes to these lists are visible
        // here.
        itemList = items;
        itemVOList = itemVOs;
    }
    /// <summary>
    /// 備份panel的localPostion 和offset
    /// 找到目標的UIScrollView和UIScrollBar
    /// </summary>
    protected virtual void Awake()
    {
        findScroll = CacheScrollView();
    }

    private void Start()
    {
        if (Application.isPlaying)
        {
            if (!findScroll)
            {
                // Without a scroll view, the component disables itself and never subscribes to the
                // panel.
                enabled = false;
                return;
            }
            WrapContent();
            // From now on, every clip move of the panel, such as during a drag, runs OnMove.
            mPanel.onClipMove = OnMove;
            // A line count of zero or less is raised to 1, so the bar size below never divides by
            // zero.
            _totalLine = _totalLine <= 0 ? 1 : _totalLine;
            if (mScrollBar != null)
            {
                // Existing listeners are cleared so that only OnScrollBar reacts. At start the bar
                // is visible only under the Always condition or when there is something to scroll.
                // Its size is the visible share; for example, 4 of 10 lines gives 0.4.
                mScrollBar.onChange.Clear();
                EventDelegate.Add(mScrollBar.onChange, OnScrollBar);
                mScrollBar.alpha = ((mScroll.showScrollBars == UIScrollView.ShowCondition.Always) || shouldMove) ? 1f : 0f;
                mScrollBar.barSize = viewLine / _totalLine;
            }
        }
    }
    private void OnDisable()
    {
        if (!findScroll)
        {
            return;
        }
        // Stops any coasting or spring-back when the component is disabled.
        mScroll.currentMomentum = Vector3.zero;
        mScroll.DisableSpring();
    }

    private void LateUpdate()
    {        
        if (!findScroll)
        {
            return;
        }

        // Fades the bar in at 6 alpha per second while scrolling is possible and out at 3 per
        // second otherwise, so it takes about 1/6 s to appear and 1/3 s to vanish. Under
        // WhenDragging, scrolling counts as possible only while dragging or while momentum exceeds
        // 0.01.
        if (mScroll.showScrollBars != UIScrollView.ShowCondition.Always && (bool)mScrollBar)
        {
            float delta = RealTime.deltaTime;

            bool b = false;
            if (mScroll.showScrollBars != UIScrollView.ShowCondition.WhenDragging || mScroll.isDragging || mScroll.currentMomentum.magnitude > 0.01f)
            {
                b = shouldMove;
            }

            float alpha = mScrollBar.alpha;
            alpha += b ? delta * 6f : -delta * 3f;
            alpha = Mathf.Clamp01(alpha);
            if (mScrollBar.alpha != alpha)
            {
                mScrollBar.alpha = alpha;
            }            
        }        
    }

    protected bool CacheScrollView()
    {
        if (findScroll)
        {
            return true;
        }
        mTrans = transform;
        mGO = gameObject;
        // The panel is searched for on this object and its parents, and its starting position and
        // clip offset become the scroll origin.
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        /** 備份localPosition*/
        panelStartPos = mPanel.cachedTransform.localPosition;
        /** 備份clipOffset */
        panelStartClipOffset = (Vector3)mPanel.clipOffset;
        mScroll = mPanel.GetComponent<UIScrollView>();
        if (mScroll == null)
        {
            return false;
        }
        // disableDragIfFits stops dragging when the content fits, and MomentumAndSpring lets a
        // drag coast and spring back.
        mScroll.disableDragIfFits = true;
        mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
            // The bar is taken from the scroll view and cleared there, so only this class sets its
            // value and size. Movement that is neither horizontal nor vertical makes the lookup
            // fail.
            mScrollBar = mScroll.horizontalScrollBar as UIScrollBar;
            mScroll.horizontalScrollBar = null; // hide the scroll bar and use this script's instead
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
            mScrollBar = mScroll.verticalScrollBar as UIScrollBar;
            mScroll.verticalScrollBar = null; // hide the scroll bar and use this script's instead
        }
        else
        {
            return false;
        }
        return true;
    }

    protected virtual void OnMove(UIPanel panel)
    {
        /** 拖動UI面板時會調用 需要UIDragView 組件 */
        UpdateScrollBar();
        /** 當超出滑動位置 會有彈簧效果 進入else 因為彈簧效果會產生袖動感 */
        if (!outOfRange)
        {
            WrapContent();
        }
    }

    protected void SetScrollValue(float tValue)
    {
        // The value is clamped to 0..1 and stored even when no scroll view was found; only after
        // that does the method return.
        _scrollValue = Mathf.Clamp01(tValue);
        if (!findScroll)
        {
            return;
        }
        mScroll.currentMomentum = Vector3.zero;
        /** 禁止彈簧 彈簧功能會在拖曳過程中震動 */
        mScroll.DisableSpring();
        // The bar update below fires onChange, and the flag keeps OnScrollBar from reapplying the
        // value.
        mIgnoreCallbacks = true;
        /** onScrollBar事件也會觸發此方法 */
        ScrollValueChange();
        if (mScrollBar != null && mScrollBar.enabled)
        {
            mScrollBar.value = _scrollValue;
        }
        mIgnoreCallbacks = false;
    }

    protected void ScrollValueChange()
    {
        if (shouldMove)
        {
            // Offset = value x (totalLine - viewLine) x cell size; for example, 0.5 with 10 lines,
            // 4 visible and 100-high cells gives 300. Vertically, the panel moves up by that
            // amount while its clip offset moves down by the same amount, so the window stays
            // fixed on screen and the content scrolls under it.
            Vector2 scrollV = _scrollValue * (_totalLine - viewLine) * ceilSize;
            Vector3 lp = mPanel.cachedTransform.localPosition;
            Vector3 co = (Vector3)mPanel.clipOffset;
            if (mHorizontal) {
                lp.x = panelStartPos.x - scrollV.x;
                co.x = panelStartClipOffset.x + scrollV.x;
            } else
            {
                lp.y = panelStartPos.y + scrollV.y;
                co.y = panelStartClipOffset.y - scrollV.y;
            }
            mPanel.cachedTransform.localPosition = lp;
            mPanel.clipOffset = (Vector2)co;
        }
        else
        {
            // Content that fits is pinned at the origin.
            mPanel.cachedTransform.localPosition = panelStartPos;
            mPanel.clipOffset = (Vector2)panelStartClipOffset;
        }
        UpdateAllItem();
    }

    protected void OnScrollBar()
    {
        if (!mIgnoreCallbacks)
        {
            mIgnoreCallbacks = true;
            // Reached when the user moves the bar itself; the bar's value becomes the scroll
            // value.
            _scrollValue = mScrollBar.value;
            ScrollValueChange();
            mIgnoreCallbacks = false;
        }        
    }

    /// <summary>
    /// 進入這方法會調用 mPanel.onClipMove(base) => onMove => UpdateScrollBar() 
    /// 拖動是瘋狂調用mPanel.onClipMove
    /// </summary>
    protected virtual void UpdateScrollBar()
    {
        if (shouldMove)
        {
            Vector3 offset = mPanel.cachedTransform.localPosition - panelStartPos;
            if (mHorizontal)
            {
                // The inverse of ScrollValueChange: for example, a vertical panel offset of 300
                // with 10 lines, 4 visible and 100-high cells gives 300 / 600 = 0.5. Horizontally
                // the sign flips, because the panel moves left as the value grows.
                _scrollValue = -offset.x / ((_totalLine - viewLine) * ceilSize.x);
            }else
            {
                _scrollValue = offset.y / ((_totalLine - viewLine) * ceilSize.y);
            }

            if (mScrollBar != null)
            {
                mIgnoreCallbacks = true;
                mScrollBar.value = _scrollValue;
                mScrollBar.barSize = viewLine * lineDelta;
                mIgnoreCallbacks = false;
            }
            // Values below lineDelta or above 1 count as out of range (for example, below 0.1 with
            // 10 lines). In that case the scroll view restricts content to the panel and OnMove
            // skips WrapContent.
            outOfRange = !(_scrollValue >= lineDelta && _scrollValue <= 1f);
            mScroll.restrictWithinPanel = outOfRange;
        }
    }

    protected virtual void UpdateAllItem()
    {
        // The first bound data index is one line before the line the value points at. For example,
        // 10 lines, 4 visible and value 0.5 give floor(0.5 x 5) = 2, one line less gives 1, and
        // times 3 per line gives index 3, so view i shows entry 3 + i. Line results of 0 and 1
        // both start at 0.
        float indexF = _totalLine - viewLine - 1;
        indexF = indexF <= 0 ? 0 : indexF;
        int index =  Mathf.FloorToInt(_scrollValue * indexF);
        index = index <= 1 ? 0 : index - 1;
        index = index * maxPerLine;
        for (int i = 0, len = itemList.Count; i < len; ++i)
        {
            BaseItem item = itemList[i];
            int itemVOIndex = index + i;
            UpdateItem(item, itemVOIndex);
        }
    }

    protected virtual void WrapContent()
    {
        /** 逐個檢測 只有超過父物體scrollView[4個角]的區域才調用*/
        if (itemList.Count < itemMax)
        {
            // Wrapping runs only once the pool is full, since it shifts each view by exactly
            // itemMax entries.
            return;
        }

        Vector3[] fourCorners = mPanel.worldCorners;

        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = fourCorners[i];
            v = mTrans.InverseTransformPoint(v);
            fourCorners[i] = v;
        }

        // The panel centre is taken in this object's local space, the same space as the item
        // positions.
        Vector3 center = Vector3.Lerp(fourCorners[0], fourCorners[2], 0.5f);
        int itemVOCount = itemVOList.Count;
        for (int i = 0; i < itemMax; ++i)
        {
            BaseItem item = itemList[i];
            Vector3 itemPos = item.LocalPos;
            int itemVOIndex = item.voIndex;
            if (mHorizontal)
            {
                // A view more than half of ceil(viewLine + 2) cells from the centre has left the
                // window and jumps itemMax entries the other way; for example, 4 visible lines of
                // 100 give a limit of 300. Horizontally, a view left of the limit moves forward in
                // the data. Vertically, a view below the limit moves back and one above moves
                // forward.
                float moveSize = ceilSize.x * Mathf.CeilToInt(viewLine + 2) * 0.5f;
                float dis = itemPos.x - center.x;
                if (dis < -moveSize)
                {
                    itemVOIndex += itemMax;
                    UpdateItem(item, itemVOIndex);
                }
                else if (dis > moveSize)
                {
                    itemVOIndex -= itemMax;
                    UpdateItem(item, itemVOIndex);
                }  else
                {
                    // Views inside the limit keep their entry and are only shown or hidden
                    // depending on whether that entry exists.
                    NGUITools.SetActive(item.cachedGO, itemVOIndex < itemVOCount && itemVOIndex >= 0);
                }
            }
            else
            {
                float moveSize = ceilSize.y * Mathf.CeilToInt(viewLine + 2) * 0.5f;
                float dis = itemPos.y - center.y;
                if (dis < -moveSize)
                {
                    itemVOIndex -= itemMax;
                    UpdateItem(item, itemVOIndex);
                }
                else if (dis > moveSize)
                {
                    itemVOIndex += itemMax;
                    UpdateItem(item, itemVOIndex);
                } else
                {
                    NGUITools.SetActive(item.cachedGO, itemVOIndex < itemVOCount && itemVOIndex >= 0);
                }
            }
        }
    }

    protected virtual void UpdateItem(BaseItem item, int voIndex)
    {
        // Out-of-range views are hidden but still take the index and position, so they can wrap
        // back later; only in-range views are rebound to data.
        bool inRange = voIndex >= 0 && voIndex < itemVOList.Count;
        NGUITools.SetActive(item.cachedGO, inRange);
        item.voIndex = voIndex;
        clipView.SetItemPosByIndex(item, voIndex);
        if (inRange)
            item.ResetItemVO(itemVOList[voIndex]);
    }
}
