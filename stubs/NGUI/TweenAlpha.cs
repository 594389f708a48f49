// Stand-in for NGUI's TweenAlpha: tweens the alpha of its object's widget, or else of its panel.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mAlpha = 1f;

    public float value
    {
        get
        {
            UIWidget widget = NGUITools.Existing<UIWidget>(gameObject);
            if (widget != null)
                return widget.alpha;
            UIPanel panel = NGUITools.Existing<UIPanel>(gameObject);
            if (panel != null)
                return panel.alpha;
            return mAlpha;
        }
        set
        {
            mAlpha = value;
            UIWidget widget = NGUITools.Existing<UIWidget>(gameObject);
            UIPanel panel = NGUITools.Existing<UIPanel>(gameObject);
            if (widget != null)
                widget.alpha = value;
            else if (panel != null)
                panel.alpha = value;
        }
    }

    // A new tween holds the current alpha at both ends.
    protected void Awake()
    {
        from = to = value;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    // Fades the object from its current alpha to the given one.
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        return comp;
    }
}
