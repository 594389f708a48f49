/*
 * Turns pointer drags into rotation about the object's local z axis. Press and Drag are called
 * from outside with the current UICamera touch. They project the pointer onto a plane and scale
 * the horizontal or vertical offset into degrees, which Move subtracts from mTargetPos.z. After
 * release, LateUpdate keeps the object turning with damped momentum. When restrictFrom and
 * restrictTo differ, the angle is held inside that range, either by snapping or through the
 * attached SpringRotation. Every rotation change goes through OnMove, which turns each subTarget
 * by a share of the same delta, and with more than one page a DragCenterOn receives evenly spaced
 * page angles.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragRotationObject : MonoBehaviour
{
    /// <summary>
    /// What happens when dragging the scroll view will be determined by this value.
    /// </summary>

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnDragNotification();

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    /// <summary>
    /// Effect to apply when dragging.
    /// </summary>
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;

    /// <summary>
    /// How much momentum gets applied when the press is released after dragging.
    /// </summary>
    public float momentumAmount = 35f;
    /// <summary>
    /// Strength of the spring.
    /// </summary>
    public float springStrength = 13f;
    /// <summary>
    /// Converts the plane-space pointer offset into degrees: at 50, a 0.2 unit drag turns the
    /// object by 10 degrees.
    /// </summary>
    public float moveScale = 50f;
    public Movement movement;
    public Transform RotationPoint;

    /// <summary>
    /// Lower z limit in degrees; if it equals restrictTo, no range is applied. Awake wraps it into
    /// [0, 360) and keeps the span, so -30..30 becomes 330..390.
    /// </summary>
    public float restrictFrom;

    public float restrictTo;

    /// <summary>
    /// Only passed on to DragCenterOn, and only when totalPage is above 1.
    /// </summary>
    public float nextPageThreshold;

    /// <summary>
    /// Must be assigned, since OnMove reads its Length on every rotation change, including
    /// spring-driven ones.
    /// </summary>
    public Transform[] subTarget;

    /// <summary>
    /// When set, the first Drag stores the touch's total delta and later pointer positions are
    /// shifted back by it.
    /// </summary>
    public bool smoothDragStart = true;

    protected Transform target;

    protected Transform mTrans;

    protected GameObject mGO;

    protected Plane mPlane;

    /// <summary>
    /// Target's parent panel, if any.
    /// </summary>
    protected UIPanel mPanel;

    /// <summary>
    /// Euler angles that drags and momentum write to; Move changes only z. It is re-read from the
    /// actual rotation while pressed and by CancelMovement, so a drag continues from where a spring
    /// or snap left the object.
    /// </summary>
    protected Vector3 mTargetPos;
    /// <summary>
    /// How much momentum is left on the object.
    /// </summary>

    protected Vector3 mMomentum = Vector3.zero;

    protected Vector3 mLastPos;

    protected bool mDragStarted;
    /// <summary>
    /// Whether the dragging operation is active.
    /// </summary>

    public bool isDragging { get { return mPressed && mDragStarted; } }

    protected Vector2 mDragStartOffset = Vector2.zero;

    /// <summary>
    /// Number of pages; a value above 1 only matters when a restriction range is set.
    /// </summary>
    public int totalPage = 1;

    public Vector3 localEulerAngles
    {
        get
        {
            return localRotation.eulerAngles;
        }
        set
        {
            localRotation = Quaternion.Euler(value);
        }
    }

    /// <summary>
    /// The setter passes the difference of the normalized Euler angles to OnMove before applying
    /// the new value. For example, turning from 350 to 10 degrees reports 10 - (-10) = 20 rather
    /// than -340.
    /// </summary>
    protected Quaternion localRotation
    {
        get
        {
            return mTrans.localRotation;
        }
        set
        {
            OnMove(SpringRotation.NormalizeEulerAngles(value.eulerAngles) - SpringRotation.NormalizeEulerAngles(localRotation.eulerAngles));
            mTrans.localRotation = value;
        }
    }

    public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

    /// <summary>
    /// subTarget i turns by delta times transRate to the power i+1; at 0.6 the first turns 0.6 of
    /// the delta and the second 0.36.
    /// </summary>
    public float transRate = 0.6f;

    private bool restrictWithin;

    private bool mStarted;

    private bool mPressed;

    private int mTouchID;

    private SpringRotation springR;

    /// <summary>
    /// Returns the panel responsible for this draggable object.
    /// </summary>

    public UIPanel panel { get { return mPanel; } }
    public GameObject cachedGO
    {
        get
        {
            return mGO;
        }
    }
    public Transform cachedTrans
    {
        get
        {
            return mTrans;
        }
    }
    private void Awake()
    {
        mTrans = transform;
        target = mTrans;
        mGO = gameObject;
        mPanel = NGUITools.FindInParents<UIPanel>(mTrans);
        // Spring moves also call OnMove, so sub-targets follow them. The spring stays disabled
        // until ConstrainTargetToBounds or RotationTo starts it.
        springR = SpringRotation.Get(mGO);
        springR.onFinished = null;
        springR.strength = springStrength;
        springR.ignoreTimeScale = true;
        springR.enabled = false;
        springR.onMove = OnMove;
        restrictWithin = restrictTo != restrictFrom;
        if (restrictWithin)
        {
            float length = restrictTo - restrictFrom;
            // The span is measured before wrapping and then re-added, so restrictTo may come out
            // above 360.
            restrictFrom = restrictFrom % 360;
            while (restrictFrom < 0)
                restrictFrom += 360;
            restrictTo = restrictFrom + length;
            if (totalPage > 1)
            {
                DragCenterOn centerOn = DragCenterOn.Get(mGO);
                centerOn.dragRotationTarget = this;
                centerOn.pageAngles = new List<Vector3>();
                centerOn.nextPageThreshold = nextPageThreshold;
                Vector3 angles = localEulerAngles;
                for (int i = 0, imax = totalPage; i < imax; i++)
                {
                    // Pages are spread evenly from restrictFrom to restrictTo, so 3 pages over
                    // 330..390 give z = 330, 360 and 390. totalPage > 1 keeps imax - 1 from being
                    // zero.
                    centerOn.pageAngles.Add(new Vector3(angles.x, angles.y, Mathf.Lerp(restrictFrom, restrictTo, (float)i / (imax - 1))));
                }
            }
        }
    }

    private void OnDisable()
    {
        // Makes the first Drag after re-enabling treat its offset as zero instead of measuring
        // from an old mLastPos.
        mStarted = false;
    }
    private void OnMove(Vector3 delta)
    {
        for (int i = 0, imax = subTarget.Length; i < imax; i++)
        {
            Transform current = subTarget[i];
            Vector3 angles = current.localEulerAngles + delta * Mathf.Pow(transRate, i + 1);
            angles = SpringRotation.NormalizeEulerAngles(angles);
            current.localRotation = Quaternion.Euler(angles);
        }
    }
    /// <summary>
    /// Only the touch that started the press can end it. A press cancels momentum and any running
    /// spring. A release eases an out-of-range angle back with the spring, dropping momentum if it
    /// does, and raises onDragFinished.
    /// </summary>
    public void Press(bool pressed)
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
                    mDragStarted = false;
                    CancelMovement();
                    CancelSpring();

                    // Create the plane to drag along
                    Transform trans = UICamera.currentCamera.transform;
                    // The drag plane faces along the panel's back vector, or the camera's when
                    // there is no panel, and passes through the last world position UICamera hit.
                    mPlane = new Plane((mPanel != null ? mPanel.cachedTransform.rotation : trans.rotation) * Vector3.back, UICamera.lastWorldPosition);
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed = false;

                if (restrictWithin)
                {
                    if (dragEffect == DragEffect.MomentumAndSpring)
                    {
                        if (ConstrainTargetToBounds(restrictFrom, restrictTo, false))
                        {
                            CancelMovement();
                        }
                    }
                    else
                    {
                        if (ConstrainTargetToBounds(restrictFrom, restrictTo, false))
                            CancelMovement();
                    }
                }
                if (onDragFinished != null)
                    onDragFinished();
            }
        }
    }

    /// <summary>
    /// Drag the object along the plane.
    /// </summary>

    public void Drag()
    {
        if (mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject) && target != null)
        {
            // BasedOnDelta lets UICamera drop the click once the touch has moved far enough.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

            if (smoothDragStart && !mDragStarted)
            {
                mDragStarted = true;
                mDragStartOffset = UICamera.currentTouch.totalDelta;
                if (onDragStarted != null)
                    onDragStarted();

            }

            // Subtracting the stored offset keeps the object from jumping by the distance the
            // pointer covered before the drag was recognised.
            Ray ray = smoothDragStart ? UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos - mDragStartOffset) :
                UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);

            float dist = 0f;

            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                // On the first hit after a press, mLastPos is left from an earlier drag, so the
                // offset is discarded.
                if (!mStarted)
                {
                    mStarted = true;
                    offset = Vector3.zero;
                }

                // The offset is scaled into degrees, and the line below blends 67% of offset *
                // 0.01 * momentumAmount into the momentum: with 35, a 10 degree step adds about
                // 2.35.
                if (offset.x != 0f || offset.y != 0f)
                {
                    offset *= moveScale;
                }

                // Adjust the momentum
                if (dragEffect != DragEffect.None)
                    mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
                Move(movement == Movement.Horizontal ? offset.x : offset.y);

                if (restrictWithin)
                {
                    // With MomentumAndSpring, the first check starts a spring to the bound and
                    // reports true, which disables the spring before it runs. The rotation is
                    // therefore still out of range for the second check, which snaps it at once
                    // and clears momentum.
                    if (dragEffect == DragEffect.MomentumAndSpring)
                    {
                        if (ConstrainTargetToBounds(restrictFrom, restrictTo, false))
                        {
                            CancelSpring();
                        }
                        if (ConstrainTargetToBounds(restrictFrom, restrictTo, true))
                        {
                            CancelMovement();
                        }
                    }
                    else
                    {
                        if (ConstrainTargetToBounds(restrictFrom, restrictTo, true))
                        {
                            CancelMovement();
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Subtracting means a positive pointer offset lowers z. Writing through localEulerAngles also
    /// moves the sub-targets.
    /// </summary>
    private void Move(float delta)
    {
        mTargetPos.z = mTargetPos.z - delta;
        localEulerAngles = mTargetPos;
    }
    /// <summary>
    /// Apply the dragging momentum.
    /// </summary>

    void LateUpdate()
    {
        // No rotation or damping happens without a target.
        if (target == null)
        {
            return;
        }

        float delta = RealTime.deltaTime;

        // After release, while momentum on the active axis exceeds 0.0001, SpringDampen with
        // strength 9 yields this frame's step. While pressed, mTargetPos is instead re-synced from
        // the rotation and the momentum is only damped.
        if (!mPressed)
        {
            // Apply momentum
            if (Mathf.Abs(movement == Movement.Horizontal ? mMomentum.x : mMomentum.y) > 0.0001f)
            {
                Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
                Move(movement == Movement.Horizontal ? offset.x : offset.y);

                if (restrictWithin)
                {
                    // Snaps when dragEffect is None and springs to the bound otherwise, dropping
                    // momentum; while in range, a running spring is cancelled.
                    if (ConstrainTargetToBounds(restrictFrom, restrictTo, dragEffect == DragEffect.None))
                        CancelMovement();
                    else
                        CancelSpring();
                }

                // Fires once the momentum drops under the threshold, in addition to the call made
                // on release in Press.
                if (Mathf.Abs(movement == Movement.Horizontal ? mMomentum.x : mMomentum.y) < 0.0001f && onDragFinished != null)
                    onDragFinished();
                return;
            }
        }
        else mTargetPos = target == null ? Vector3.zero : localEulerAngles;

        // Dampen the momentum
        NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
    }

    /// <summary>
    /// Immediately cancel all movement and restrictions.
    /// </summary>
    public void CancelMovement()
    {
        // Setting mTargetPos to the current angles keeps the next Move from jumping back to an
        // older target.
        mTargetPos = target == null ? Vector3.zero : localEulerAngles;
        mMomentum = Vector3.zero;
    }

    /// <summary>
    /// Cancel the spring used fo support restrictions, if it's still in effect.
    /// </summary>

    public void CancelSpring()
    {
        if (springR != null)
            springR.enabled = false;
    }

    /// <summary>
    /// Constrain the target's scroll view to be within bounds.
    /// </summary>

    public bool ConstrainTargetToBounds(float from, float to, bool immediate)
    {
        // eulerAngles.z is read in [0, 360). A value below the range that still fits when raised
        // by 360 is raised: over 330..390, z = 20 becomes 380 and is in range. z = 40 would become
        // 400, so it stays at 40 and is clamped to 330.
        Vector3 angles = localEulerAngles;
        float value = angles.z;
        value = value < Mathf.Min(from, to) && value + 360 <= Mathf.Max(from, to) ? value + 360 : value;
        float minValue = Mathf.Min(from, to);
        float maxValue = Mathf.Max(from, to);
        float clampValue = Mathf.Clamp(value, minValue, maxValue);
        if (value < minValue || value > maxValue)
        {
            angles.z = clampValue;
            if (immediate)
            {
                localEulerAngles = angles;
                springR.enabled = false;
                return true;
            }
            else
            {
                // Returns true even though the spring has only been started and the rotation has
                // not changed yet.
                RotationTo(angles);
                return true;
            }
        }
        return false;
    }

    public void RotationTo(Vector3 targetEulerAngles, SpringRotation.OnFinished onFinished = null)
    {
        // Begin normalizes the target and enables the spring if it is idle; any earlier onFinished
        // is replaced, or cleared when none is given.
        SpringRotation.Begin(springR, targetEulerAngles, onFinished);
    }
}
