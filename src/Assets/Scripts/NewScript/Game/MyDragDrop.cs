using UnityEngine;

/// <summary>
/// Put this script on an object you want to be able to drag and drop onto droppable containers.
/// </summary>

public class MyDragDrop : MonoBehaviour
{
    public enum MyRestriction
    {
        /// <summary>
        /// No restriction -- can be moved in any direction.
        /// </summary>

        None,

        /// <summary>
        /// Movement restricted to be horizontal only.
        /// </summary>

        Horizontal,

        /// <summary>
        /// Movement restricted to be vertical only.
        /// </summary>

        Vertical,

        /// <summary>
        /// Move only if the press-and-hold action has been active for 1 second or more.
        /// </summary>

        PressAndHold,
    }

    public MyRestriction Restriction = MyRestriction.None;

    private CardItem _cardItem;

    public Transform Bag;

    private UiEmbattle _uiEmbattle;

    protected Transform mTrans;
    public Transform mParent;
    public bool OutRow = false;
    protected Collider mCollider;
    protected UIRoot mRoot;
    protected MyUiGrid mGrid;

    protected float mPressTime = 0f;
    protected UIDragScrollView mDragScrollView;
    /// <summary>
    /// int.MinValue means no touch currently owns a drag.
    /// </summary>
    protected int mTouchID = int.MinValue;

    /// <summary>
    /// Find all needed components.
    /// </summary>

    protected virtual void Start()
    {
        _cardItem = GetComponent<CardItem>();

        _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);

        // Requires an object tagged "Bag" in the scene; otherwise this line throws.
        Bag = GameObject.FindGameObjectWithTag("Bag").transform;

        mTrans = transform;
        mCollider = GetComponent<Collider>();

        mDragScrollView = GetComponent<UIDragScrollView>();
    }

    /// <summary>
    /// Record the time the item was pressed on.
    /// </summary>

    void OnPress(bool isPressed)
    {
        if (isPressed) mPressTime = RealTime.time;
    }

    /// <summary>
    /// Start the drag event and perform the drag.
    /// </summary>

    void OnDragStart()
    {
        // Ignores a second touch while one drag is active.
        if (!enabled || mTouchID != int.MinValue) return;
        if (Restriction != MyRestriction.None)
        {
            if (Restriction == MyRestriction.Horizontal)
            {
                var delta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y)) return;
            }
            else if (Restriction == MyRestriction.Vertical)
            {
                var delta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) return;
            }
            else if (Restriction == MyRestriction.PressAndHold)
            {
                // Example: pressed at 3.2 s, a drag can start only from 4.2 s.
                if (mPressTime + 1f > RealTime.time) return;
            }
        }

        // Disable the drag scroll view
        if (mDragScrollView != null) mDragScrollView.enabled = false;
        // With the collider off, the hovered object at release is what lies under the card, not
        // the card itself.
        if (mCollider != null) mCollider.enabled = false;

        // Remember the touch
        mTouchID = UICamera.currentTouchID;
        // The original parent and grid are captured before reparenting to the drag root.
        mParent = mTrans.parent;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<MyUiGrid>(mParent);
        // Reparent under the drag and drop root if there is one.
        if (UIDragDropRoot.root != null)
            mTrans.parent = UIDragDropRoot.root;

        var pos = mTrans.localPosition;
        pos.z = 0f;
        mTrans.localPosition = pos;

        NGUITools.MarkParentAsChanged(gameObject);

        OnDragDropStart();
    }

    /// <summary>
    /// Drag the object along the plane.
    /// </summary>

    void OnDrag(Vector2 delta)
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;
        // Screen delta is scaled into UIRoot units; mRoot comes from OnDragStart.
        OnDragDropMove(delta * mRoot.pixelSizeAdjustment);
    }

    /// <summary>
    /// Drop the object.
    /// </summary>

    void OnDragEnd()
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;

        // The touch is released before the drop logic runs, so a new drag can begin afterwards.
        mTouchID = int.MinValue;
        if (mCollider != null) mCollider.enabled = true;

        // Drop the object
        OnDragDropRelease(UICamera.hoveredObject);
        // Parent and grid are re-read after release so DoInRow sorts the grid the card was dropped
        // into.
        mParent = mTrans.parent;
        mGrid = NGUITools.FindInParents<MyUiGrid>(mParent);
        // Re-enable the drag scroll view
        if (mDragScrollView != null) mDragScrollView.enabled = true;

        NGUITools.MarkParentAsChanged(gameObject);
        OnDragDropEnd();
    }

    /// <summary>
    /// Mark the card as being dragged and take it out of its grid.
    /// </summary>

    protected virtual void OnDragDropStart()
    {
        // Marks the embattle view as dragging, selects this card, then removes it from its grid
        // and repacks the grid.
        CardItem.SetOff();

        _uiEmbattle.Draging = true;

        _uiEmbattle.DragObj = gameObject;

        _uiEmbattle.SelectCard(gameObject.GetComponent<CardItem>(), true);

        if (mGrid != null) 
        {
            mGrid.ItemRemove(gameObject);
            mGrid.ReSort_Null(false);
		}
    }

    /// <summary>
    /// Adjust the dragged object's position.
    /// </summary>

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        mTrans.localPosition += delta;
    }

    /// <summary>
    /// Drop the draggable object.
    /// </summary>

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        // The `!surface` check uses Unity's null test, which also treats destroyed objects as
        // null.
        var container = !surface ? null : NGUITools.FindInParents<UIDragDropContainer>(surface);

        if (container != null)
        {
            mTrans.parent = container.reparentTarget;
            OutRow = false;
        }
        else
        {
            mTrans.parent = mParent;
            OutRow = false;
        }
    }

    /// <summary>
    /// Finish with the drag event.
    /// </summary>

    protected virtual void OnDragDropEnd()
    {
        // In guide step 7, or local step 4, the card always goes into Row1 wherever it was
        // dropped. All cards' dragging is re-enabled only when newguide is off.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step7 ||
            UIDataManager.Instance.localGuideStep==4)
        {
            NewGuildManager.Instance.removeGuild(_uiEmbattle.gameObject, true);
            mGrid = _uiEmbattle.Row1;
            mGrid.ReSort_Auto(gameObject, false);
            _uiEmbattle.SetSeatsEffect();
            _uiEmbattle.Guide8.SetActive(false);
            if (!DataSource.newguide)
            {
                foreach (var card in CardItem.CList)
                {
                    card.GetComponent<MyDragDrop>().enabled = true;
                }
            }
        }
        else
        {
            if (_uiEmbattle.Guide8.activeSelf)
            {
                _uiEmbattle.Guide8.SetActive(false); 
            }
            if (!DataSource.XinShouStep1Finish)
            {
                DataSource.XinShouStep1Finish = true;
            }
            if (OutRow)
            {
                DoOutRow();
            }
            else
            {
                DoInRow();
            }
        }
    }

    private void DoOutRow()
    {
        
    }

    /// <summary>
    /// Does nothing without a grid. Otherwise it clears the drag state and places the card by base
    /// position.
    /// </summary>
    private void DoInRow()
    {
        if (mGrid == null)
        {
            return;
        }
        _uiEmbattle.Draging = false;
        _uiEmbattle.DragObj = null;
        mGrid.ReSort_BasePos(gameObject, false);
        _uiEmbattle.SetSeatsEffect();
        _uiEmbattle.CheckWarningTips();
        // Pins the parent at its current local position for 0.3 s while the grid settles.
        StartCoroutine(Reset(mParent,mParent.transform.localPosition));
        
    }
    /// <summary>
    /// Loops every frame with no exit; CloseIE stops it by stopping every coroutine on this
    /// component.
    /// </summary>
    System.Collections.IEnumerator Reset(Transform owner,Vector3 position)
    {
        Invoke("CloseIE", 0.3f);
        while (true)
        {
            owner.localPosition = position;
            yield return null;
        }
    }

    void CloseIE()
    {
        StopAllCoroutines();
    }
}
