/*
 * Snaps a DragRotationObject to the nearest of a list of page angles when a drag ends, by starting
 * a SpringRotation towards that angle. The object comes from dragRotationTarget or is searched for
 * in parents on first use. Either way its onDragFinished is pointed at this component, so each
 * release runs Recenter. A drag past nextPageThreshold that ends on the already centred page moves
 * one page instead.
 */
using System.Collections.Generic;
using UnityEngine;
public class DragCenterOn : MonoBehaviour
{
    public delegate void OnCenterCallback();

    public List<Vector3> pageAngles;

    public float nextPageThreshold;

    public float springStrength = 8f;

    public SpringRotation.OnFinished onFinished;

    public OnCenterCallback onCenter;

    private DragRotationObject dragRotationObj;

    /// <summary>
    /// The target of the last CenterOn, which lets Recenter tell whether the drag stayed on the
    /// current page.
    /// </summary>
    private Vector3 mCenteredPage;

    public DragRotationObject dragRotationTarget
    {
        set
        {
            if(value != null)
            {
                dragRotationObj = value;
                dragRotationObj.onDragFinished = OnDragFinished;
            }
        }
    }

    private void OnEnable()
    {
        Recenter();
    }

    public void OnDragFinished()
    {
        if (!enabled)
            return;
        Recenter();
    }

    private void OnValidate()
    {
        // Negative thresholds are made positive.
        nextPageThreshold = Mathf.Abs(nextPageThreshold);
    }

    void FindDragRotationObj()
    {
        dragRotationObj = NGUITools.FindInParents<DragRotationObject>(gameObject);
        if (dragRotationObj == null)
        {
            Debug.LogWarning(GetType() + " requires " + typeof(DragRotationObject) + " on a parent object in order to work", this);
            enabled = false;
        }
        else
        {
            dragRotationObj.onDragFinished = OnDragFinished;
        }
    }

    static public DragCenterOn Get(GameObject go)
    {
        DragCenterOn comp = go.GetComponent<DragCenterOn>();
        if (comp == null) comp = go.AddComponent<DragCenterOn>();
        return comp;
    }

    [ContextMenu("Execute")]
    public void Recenter()
    {
        if (pageAngles == null || pageAngles.Count == 0)
            return;

        if (dragRotationObj == null)
            FindDragRotationObj();

        // The predicted resting angle subtracts the pending momentum, scaled by a tenth of
        // momentumAmount, along the movement axis. Angles under 90 get 360 added (for example, 10
        // becomes 370) before being compared with the z of each page angle.
        Vector3 mom = dragRotationObj.currentMomentum * (dragRotationObj.momentumAmount * 0.1f);
        float currentAngle = dragRotationObj.cachedTrans.localEulerAngles.z - (dragRotationObj.movement != DragRotationObject.Movement.Horizontal ? mom.y : mom.x);

        currentAngle = currentAngle < 90 ? currentAngle + 360 : currentAngle;
        // Momentum is cleared so that only the spring moves the object from here on.
        dragRotationObj.currentMomentum = Vector3.zero;

        float min = float.MaxValue;
        Vector3 targetAngle = pageAngles[0];
        int targetIndex = 0;
        Vector3 tPageAngle;
        float value;
        for (int i = 0, len = pageAngles.Count; i < len; i++)
        {
            tPageAngle = pageAngles[i];
            // The page whose z is closest wins, and ties keep the earlier page.
            value = Mathf.Abs(tPageAngle.z - currentAngle);
            if (value < min)
            {
                min = value;
                targetIndex = i;
                targetAngle = pageAngles[i];
            }
        }

        if (nextPageThreshold > 0 && UICamera.currentTouch != null && mCenteredPage == pageAngles[targetIndex])
        {
            Vector2 tDelta = UICamera.currentTouch.totalDelta;
            float delta = 0;
            switch (dragRotationObj.movement)
            {
                case DragRotationObject.Movement.Horizontal:
                    delta = tDelta.x;
                    break;
                case DragRotationObject.Movement.Vertical:
                    delta = tDelta.y;
                    break;
                default:
                    delta = tDelta.magnitude;
                    break;
            }
            // A positive drag delta past the threshold picks the previous page and a negative one
            // the next, staying within the list. For example, with threshold 50, a horizontal drag
            // of 80 from page 2 targets page 1.
            if (delta > nextPageThreshold)
            {
                if (targetIndex > 0)
                    targetAngle = pageAngles[targetIndex - 1];
            }else if (delta < -nextPageThreshold)
            {
                if (targetIndex < pageAngles.Count - 1)
                    targetAngle = pageAngles[targetIndex + 1];
            }
        }
        CenterOn(targetAngle);
    }

    public void CenterOn(Vector3 targetEulerAngles)
    {
        if (dragRotationObj != null)
        {
            mCenteredPage = targetEulerAngles;
            // The spring uses strength 13 and ignores the time scale; onCenter runs even when
            // there is no rotation object.
            SpringRotation sp = SpringRotation.Begin(dragRotationObj.cachedGO, targetEulerAngles, 13f, null);
            sp.ignoreTimeScale = true;
            sp.onFinished = onFinished;
        }
        if (onCenter != null)
        {
            onCenter();
        }
    }
}
