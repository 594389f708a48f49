// Stand-in for NGUI's UIToggle: a check box whose value flips on a click and runs onChange.
using System.Collections.Generic;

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
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }
}
