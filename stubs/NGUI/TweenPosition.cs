// Stand-in for NGUI's TweenPosition: tweens its object's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    // A new tween holds the current position at both ends.
    protected void Awake()
    {
        from = to = value;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.Lerp(from, to, factor);
    }
}
