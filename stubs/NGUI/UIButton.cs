// Stand-in for NGUI's UIButton: runs its onClick list when its object is clicked, and holds its colour and sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    Color mDefaultColor = Color.white;

    // The colour of the button's widget when idle.
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            UIWidget widget = NGUITools.Existing<UIWidget>(gameObject);
            if (widget != null)
                widget.color = value;
        }
    }

    // The sprite the button's sprite shows when idle.
    public string normalSprite
    {
        set
        {
            UISprite sprite = NGUITools.Existing<UISprite>(gameObject);
            if (sprite != null)
                sprite.spriteName = value;
        }
    }

    void OnClick()
    {
        if (enabled)
            EventDelegate.Execute(onClick);
    }
}
