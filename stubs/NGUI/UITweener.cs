// Stand-in for NGUI's UITweener: the base of tweens, which move a value from `from` to `to` over `duration` seconds
// of real time after `delay`, forwards or backwards, once, and run onFinished when the play ends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public bool steeperCurves;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime;
    float mFactor;
    float mDirection = 1f;

    protected virtual void Update()
    {
        float delta = RealTime.deltaTime;
        float time = RealTime.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
            return;

        mFactor += mDirection * (duration > 0f ? delta / duration : 1f);
        if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            OnUpdate(Mathf.Clamp01(mFactor), false);
        }
    }

    // Plays from where the tween is, forwards (towards `to`) or backwards (towards `from`).
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    // Goes back to the start of the current direction, and waits for the delay again.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    // Sets the tweened value for the factor (0 at `from`, 1 at `to`).
    protected abstract void OnUpdate(float factor, bool isFinished);

    // The object's tween of type T (added if it has none), set to play forwards from its start over the duration.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = NGUITools.Existing<T>(go);
        if (comp == null)
            comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }
}
