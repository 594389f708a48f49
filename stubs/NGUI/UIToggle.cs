// Stand-in for NGUI's UIToggle: a check box whose value flips on a click and runs onChange. Toggles of one group
// behave as NGUI's: one turned on turns the others off, a tap on an on toggle leaves it on. NGUI's group numbers
// are set in the prefabs, which are not shipped; the rule that stands for them (README): the toggles under one
// parent are one group; a toggle alone under its parent and a toggle on an object made by Instantiate (a list's
// item, used as a check box of a multiple choice) are no group's.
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
            if (value)
            {
                foreach (UIToggle other in Group())
                    other.value = false;
            }
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    // The other toggles of this toggle's group.
    List<UIToggle> Group()
    {
        List<UIToggle> list = new List<UIToggle>();
        Transform parent = transform.parent;
        if (parent == null || gameObject.m_Cloned)
            return list;
        foreach (Transform child in parent)
        {
            UIToggle other = child.gameObject.FindComponent(typeof(UIToggle)) as UIToggle;
            if (other != null && other != this && !child.gameObject.m_Cloned)
                list.Add(other);
        }
        return list;
    }

    void OnClick()
    {
        if (enabled && !(mValue && Group().Count > 0))
            value = !value;
    }
}
