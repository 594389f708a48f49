/*
 * Switches an NPC between two Spine skeleton objects. Each click flips a flag and shows either
 * Normal, reset to setup pose with a random animation, or Angry playing go.
 */
using UnityEngine;

public class NpcManager : MonoBehaviour {
    public GameObject Normal;
    public GameObject Angry;
    bool b;
    public void PlayNormal()
    {
        Angry.SetActive(false);
        Normal.SetActive(true);
        Normal.GetComponent<SkeletonAnimation>().skeleton.SetSlotsToSetupPose();
        // Integer Random.Range excludes the upper bound, so a is 0 or 1 and go1 and go2 are
        // equally likely.
        int a = Random.Range(0,2);
        switch (a)
        {
            case 0:
                Normal.GetComponent<SkeletonAnimation>().AnimationName = "go1";
                break;
            case 1:
                Normal.GetComponent<SkeletonAnimation>().AnimationName = "go2";
                break;
        }
    }
    public void PlayAngry()
    {
        Normal.SetActive(false);
        Angry.SetActive(true);
        Angry.GetComponent<SkeletonAnimation>().AnimationName="go";
    }
    void OnClick()
    {
        // b starts false, so the first click plays Normal.
        b = !b;
        if (b)
        {
            PlayNormal();
        }
        else
        {
            PlayAngry();
        }
    }
}
