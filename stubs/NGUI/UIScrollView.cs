// Stand-in for NGUI's UIScrollView: moves its panel by drags and by the momentum they leave, and holds its settings.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public enum DragEffect
    {
        MomentumAndSpring,
    }

    public enum ShowCondition
    {
        Always,
        OnlyIfNeeded,
        WhenDragging,
    }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public float momentumAmount = 35f;
    /// <summary>
    /// This has no effect in this stub; NGUI's scroll view springs its content back inside the
    /// panel on release.
    /// </summary>
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    Vector3 mMomentum = Vector3.zero;
    bool mPressed;
    bool mDragStarted;

    public Vector3 currentMomentum
    {
        get { return mMomentum; }
        set { mMomentum = value; }
    }

    public bool isDragging
    {
        get { return mPressed && mDragStarted; }
    }

    // Stops a SpringPanel moving the panel.
    public void DisableSpring()
    {
        SpringPanel spring = NGUITools.Existing<SpringPanel>(gameObject);
        if (spring != null)
            spring.enabled = false;
    }

    // A turn of the mouse wheel; the one caller turns it by 0, which moves nothing.
    public void Scroll(float delta)
    {
    }

    internal void Press(bool pressed)
    {
        mPressed = pressed;
        mDragStarted = false;
        if (pressed)
        {
            mMomentum = Vector3.zero;
            DisableSpring();
        }
    }

    internal void Drag(Vector2 delta)
    {
        if (!mPressed || !enabled)
            return;
        mDragStarted = true;
        // Along the movement, which no caller changes from horizontal.
        Vector3 offset = new Vector3(delta.x, 0f, 0f);
        MoveRelative(offset);
        mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
    }

    void LateUpdate()
    {
        float delta = RealTime.deltaTime;
        if (!mPressed && mMomentum.sqrMagnitude > 0.0001f)
            MoveRelative(NGUIMath.SpringDampen(ref mMomentum, 9f, delta));
        else
            NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
    }

    // Moves the panel while its view stays where it is.
    void MoveRelative(Vector3 offset)
    {
        transform.localPosition += offset;
        UIPanel panel = NGUITools.Existing<UIPanel>(gameObject);
        if (panel != null)
            panel.clipOffset -= new Vector2(offset.x, offset.y);
    }
}
