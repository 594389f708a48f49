// Stand-in for NGUI's UIPlayTween: plays the tweens on its object and below it.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public bool resetOnPlay;

    // Plays every tween forwards or backwards, from its start when resetOnPlay is set; nothing plays on an inactive object.
    public void Play(bool forward)
    {
        if (!gameObject.activeInHierarchy)
            return;
        foreach (UITweener tween in GetComponentsInChildren<UITweener>(false))
        {
            tween.Play(forward);
            if (resetOnPlay)
                tween.ResetToBeginning();
        }
    }
}
