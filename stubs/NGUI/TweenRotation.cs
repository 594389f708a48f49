// Stand-in for NGUI's TweenRotation: tweens its object's local rotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    // A new tween holds the current rotation at both ends.
    protected void Awake()
    {
        from = to = value.eulerAngles;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}
