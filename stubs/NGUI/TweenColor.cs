// Stand-in for NGUI's TweenColor: tweens the colour of its object's widget.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    Color mColor = Color.white;

    public Color value
    {
        get
        {
            UIWidget widget = NGUITools.Existing<UIWidget>(gameObject);
            return widget != null ? widget.color : mColor;
        }
        set
        {
            mColor = value;
            UIWidget widget = NGUITools.Existing<UIWidget>(gameObject);
            if (widget != null)
                widget.color = value;
        }
    }

    // A new tween holds the current colour at both ends.
    protected void Awake()
    {
        from = to = value;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }
}
