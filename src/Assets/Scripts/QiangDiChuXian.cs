/*
 * Plays a one-shot Spine animation and then a looping follow-up: AnimationGo starts "feima"
 * without looping, and the Complete handler registered in Start switches to a looping "feima2"
 * once "feima" finishes.
 */
using Spine;

using UnityEngine;

public class QiangDiChuXian : MonoBehaviour {
    public SkeletonAnimation SkeletonAnimation;            //动画骨骼

    void Start ()
    {
        SkeletonAnimation.state.Complete += Complete;
	    
    }

    public void AnimationGo()
    {
        SkeletonAnimation.loop = false;
        SkeletonAnimation.AnimationName = "feima";
    }

    public void Complete(Spine.AnimationState state, int trackindex, int loopcount)
    {
        if (SkeletonAnimation.AnimationName == "feima")
        {
            SkeletonAnimation.AnimationName = "feima2";
            SkeletonAnimation.loop = true;
        }
    }

}
