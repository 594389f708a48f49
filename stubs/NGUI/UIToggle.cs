// Stand-in for NGUI's UIToggle: a check box whose value flips on a click, shows its active sprite when on, and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public UIWidget activeSprite;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
                return;
            mValue = value;
            if (activeSprite != null)
                activeSprite.alpha = value ? 1f : 0f;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }
}
