// Stand-in for NGUI's UIProgressBar: a bar holding a value from 0 to 1 that runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public Transform thumb;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;
    float mAlpha = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v)
                return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }

    // The alpha of the bar's widgets.
    public float alpha
    {
        get { return mAlpha; }
        set
        {
            mAlpha = Mathf.Clamp01(value);
            foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
                widget.alpha = mAlpha;
        }
    }
}
