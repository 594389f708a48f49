/*
 * Chains Spine animations. Each start resets the skeleton to its setup pose. When "01" or "03"
 * completes, "02" or "04" is queued looping on track 1 after a 0.3-second delay.
 */
using UnityEngine;
using Spine;

public class ChouKaAniCr : MonoBehaviour {

	public SkeletonAnimation SkeletonAnimation;

    void Awake()
	{
		SkeletonAnimation = base.GetComponent<SkeletonAnimation>();
	}

	// Use this for initialization
	void Start ()
    {
        SkeletonAnimation.state.Start += ((a, b) =>
        {
            SkeletonAnimation.skeleton.SetSlotsToSetupPose();
        });

        SkeletonAnimation.state.Complete += ((a, b, c) =>
        {
            if (SkeletonAnimation.AnimationName == "01")
            {
                SkeletonAnimation.state.AddAnimation(1, "02", true, 0.3f);
            }

            if (SkeletonAnimation.AnimationName == "03")
            {
                SkeletonAnimation.state.AddAnimation(1, "04", true, 0.3f);
            }
        });
    }
}
