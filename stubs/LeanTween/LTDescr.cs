// Stand-in for LeanTween: one tween, its timing, ease, loops and what it calls when done; the setters chain.
using System;
using UnityEngine;

public class LTDescr
{
    // Called once when the tween ends (not when it is cancelled).
    public Action onComplete;
    // Names the tween for LeanTween.cancel(gameObject, id).
    public int id;

    internal GameObject gameObject;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool started;
    internal bool done;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal AnimationCurve easeCurve;
    internal bool pingPong;
    // 0: play once; n > 0: n passes in all; -1: repeat until cancelled.
    internal int loopCount;
    internal bool reversed;
    internal Action<object> onCompleteObject;
    internal string onCompleteMessage;
    internal GameObject onCompleteTarget;

    // Called when the tween starts (after its delay): reads the start value and gives back what sets the value for an eased ratio.
    internal Func<Action<float>> begin;
    private Action<float> m_apply;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        easeCurve = null;
        return this;
    }

    public LTDescr setEase(AnimationCurve curve)
    {
        easeCurve = curve;
        return this;
    }

    public LTDescr setLoopCount(int loopCount)
    {
        this.loopCount = loopCount;
        return this;
    }

    public LTDescr setLoopType(LeanTweenType loopType)
    {
        pingPong = loopType == LeanTweenType.pingPong;
        return this;
    }

    // Back and forth until cancelled.
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        if (loopCount == 0)
        {
            loopCount = -1;
        }
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        onCompleteObject = null;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete)
    {
        onCompleteObject = onComplete;
        this.onComplete = null;
        return this;
    }

    // Moves the tween on by dt seconds; returns true when it has ended.
    internal bool Step(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            m_apply = begin == null ? null : begin();
        }
        passed += dt;
        bool passDone = passed >= time;
        float ratio = time <= 0f || passDone ? 1f : passed / time;
        if (m_apply != null)
        {
            m_apply(Eased(reversed ? 1f - ratio : ratio));
        }
        if (!passDone)
        {
            return false;
        }
        if (loopCount == 0 || loopCount == 1)
        {
            return true;
        }
        if (loopCount > 1)
        {
            loopCount--;
        }
        passed = 0f;
        if (pingPong)
        {
            reversed = !reversed;
        }
        return false;
    }

    private float Eased(float t)
    {
        if (easeCurve != null)
        {
            return easeCurve.length == 0 ? t : easeCurve.Evaluate(t);
        }
        switch (ease)
        {
            case LeanTweenType.easeOutQuad:
                return -t * (t - 2f);
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case LeanTweenType.easeOutCubic:
                t -= 1f;
                return t * t * t + 1f;
            case LeanTweenType.easeInOutQuart:
                if (t < 0.5f)
                {
                    return 8f * t * t * t * t;
                }
                t -= 1f;
                return 1f - 8f * t * t * t * t;
            case LeanTweenType.easeInOutQuint:
                if (t < 0.5f)
                {
                    return 16f * t * t * t * t * t;
                }
                t -= 1f;
                return 1f + 16f * t * t * t * t * t;
            case LeanTweenType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1f));
            case LeanTweenType.easeInCirc:
                return 1f - (float)Math.Sqrt(1f - t * t);
            case LeanTweenType.easeInBounce:
                return 1f - BounceOut(1f - t);
            // LeanTween takes punch from a fixed keyframed curve. This shrinking sine only comes
            // close to it, so the sizes and times of the swings differ.
            case LeanTweenType.punch:
                // Out towards the target and back to the start, swinging less each time.
                return (float)Math.Sin(t * Math.PI * 3.0) * (1f - t);
            // Every other LeanTween ease, such as easeInQuad or easeOutBounce, plays linear in
            // this stub, unlike in LeanTween.
            default:
                return t;
        }
    }

    private static float BounceOut(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    // What the tween calls at its end: the delegate given, or a message sent to the completion target.
    internal void Complete()
    {
        if (onComplete != null)
        {
            onComplete();
        }
        else if (onCompleteObject != null)
        {
            // The argument is always null here. LeanTween passes the value set with
            // setOnCompleteParam, which this stub cannot set.
            onCompleteObject(null);
        }
        else if (onCompleteMessage != null)
        {
            GameObject target = onCompleteTarget != null ? onCompleteTarget : gameObject;
            if (target != null)
            {
                target.SendMessage(onCompleteMessage);
            }
        }
    }
}
