// Stand-in for NGUI's UIPlayTween: plays the tweens on a target object (its own by default) and below it.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren = true;
    public bool resetOnPlay;

    // Plays every tween forwards or backwards, from its start when resetOnPlay is set; nothing plays on an inactive target.
    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy)
            return;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        foreach (UITweener tween in tweens)
        {
            tween.Play(forward);
            if (resetOnPlay)
                tween.ResetToBeginning();
        }
    }
}
