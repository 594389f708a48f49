/*
 * Drag-and-drop for grid cells. A press records the touch, builds a camera-facing plane through
 * the hit point and disables this cell's collider. On the first drag movement, a separate target
 * sprite copies the source sprite, is raised above the Second layer and follows the pointer while
 * the source is hidden. On release, Drop looks for a GridDropEvent on the collider in
 * UICamera.lastHit and lets its callback decide success. The source is shown again on failure,
 * stopDrag reports the outcome and the target sprite is hidden.
 */
using UnityEngine;

public class GridDragEvent : MonoBehaviour
{

    public delegate void GridStartDrag(MonoBehaviour source);
    public delegate void GridStopDrag(MonoBehaviour source, bool isDone);

    public GridStartDrag startDrag;
    public GridStopDrag stopDrag;
    public BaseItem item;
    /// <summary>
    /// 所处的拖拽层级
    /// </summary>
    public GridType type;
    /// <summary>
    /// 拖拽时生成的物体，拖动完毕后会隐藏
    /// </summary>
    public UISprite target;
    /// <summary>
    /// 被拖拽的物体
    /// </summary>
    public UISprite source;
    /// <summary>
    /// Disabled for the length of a press, so this cell's own collider is not the one Drop finds in
    /// UICamera.lastHit.
    /// </summary>
    private Collider mCollider;
    /// <summary>
    /// Plane that will be used to drag the panel.
    /// </summary>
    private Plane mPlane;
    /// <summary>
    /// Last touch or mouse position.
    /// </summary>
    private Vector3 mLastPos;
    private bool mPressed;
    /// <summary>
    /// ID of the touch or mouse operations.
    /// </summary>
    private int mTouchID;
    /// <summary>
    /// Whether the drag operation actually started.
    /// </summary>
    private bool mStarted;
    /// <summary>
    /// Returns the existing component or adds one, so repeated calls share the same fields.
    /// </summary>
    public static GridDragEvent Get(GameObject go)
    {
        GridDragEvent script = go.GetComponent<GridDragEvent>();
        if (script == null) script = go.AddComponent<GridDragEvent>();
        return script;
    }
    void Start()
    {
        mCollider = GetComponent<Collider>();
        // target must be assigned before Start; it stays hidden until a drag actually begins.
        target.cachedGameObject.SetActive(false);
    }
    Vector3 pos;
    void OnDrag(Vector2 delta)
    {
        if (mPressed && mTouchID == UICamera.currentTouchID && enabled && target != null)
        {
            // ClickNotification.None stops the drag from also producing a click on release.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;
            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                // The first movement zeroes the offset because mLastPos is from an earlier press,
                // then sets up the floating copy.
                if (!mStarted)
                {
                    mStarted = true;
                    offset = Vector3.zero;
                    pos = target.transform.localPosition;

                    target.cachedGameObject.SetActive(true);
                    source.enabled = false;
                    target.atlas = source.atlas;
                    target.spriteName = source.spriteName;
                    target.transform.position = source.transform.position;
                    // One above the Second layer's top depth, so the dragged copy draws over that
                    // layer.
                    target.panel.depth = UIManager.Instance.GetLayerTopDepth(UIManager.Layer.Second) + 1;
                    if (startDrag != null)
                        startDrag(this);
                }
                // The offset is in world space on the drag plane, so the copy tracks the pointer
                // one-to-one.
                target.transform.position += offset;
            }
        }
    }
    void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && target != null)
        {
            if (pressed)
            {
                if (!mPressed)
                {
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                    mStarted = false;

                    Transform trans = UICamera.currentCamera.transform;
                    mPlane = new Plane(trans.rotation * Vector3.back, UICamera.lastHit.point);
                    mCollider.enabled = false;
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed = false;
                mCollider.enabled = true;
                // A press that never moved only re-enables the collider; no drop is attempted and
                // stopDrag is not called.
                if (mStarted)
                    Drop();
            }
        }
    }

    private void Drop()
    {
        Collider collider = UICamera.lastHit.collider;
        GridDropEvent other = null;
        if (collider != null)
            other = collider.gameObject.GetComponent<GridDropEvent>();
        bool success = false;
        if (other != null && other.callback != null)
        {
            // The callback receives the dragged item and the cell's item; its result decides
            // whether the source sprite stays hidden.
            success = other.callback(item, other.item);
        }
        if (!success)
            source.enabled = true;
        if (stopDrag != null)
            stopDrag(this, success);
        target.cachedGameObject.SetActive(false);
    }
}
