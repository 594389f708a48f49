/*
 * Calls onLongPress(param) once a press by the same touch has lasted MIN_Time, which is 0.5
 * seconds of real time. The component is enabled only while pressed, so Update runs only then. It
 * disables itself after firing or on release, so one press gives at most one call.
 */
using UnityEngine;

public class LongPressEvent : MonoBehaviour
{
    public const float MIN_Time = 0.5f;
    public delegate void LongPress(object param);
    public LongPress onLongPress;
    public object param;
    private bool mPressed;
    private int mTouchID;
    private float startTime;
    public static LongPressEvent Get(GameObject go,object param=null)
    {
        LongPressEvent script = go.GetComponent<LongPressEvent>();
        if (script == null) script = go.AddComponent<LongPressEvent>();
        // param is overwritten on every Get, with null when none is passed.
        script.param = param;
        return script;
    }
	// Use this for initialization
	void Awake () {
        enabled = false;
        mPressed = false;
	}
	
	// Update is called once per frame
	void Update () {
	    // Real time is used so that a changed time scale does not alter the half-second threshold.
	    if (mPressed&&Time.realtimeSinceStartup-startTime>=MIN_Time)
        {
            enabled = false;
            if (onLongPress != null)
                onLongPress(param);
        }
	}
    void OnPress(bool pressed)
    {
        if(NGUITools.GetActive(gameObject))
        {
            if (pressed)
            {
                if (!mPressed)
                {
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                    startTime = Time.realtimeSinceStartup;
                    enabled = true;
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed = false;
                enabled = false;
            }
        }
    }
}
