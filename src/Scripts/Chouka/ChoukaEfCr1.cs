/*
 * When any Spine track completes, resets the slots to setup pose and chains an intro into a loop:
 * "01" switches to a looping "02", and "03" to a looping "04". Other names are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChoukaEfCr1 : MonoBehaviour
{
	public SkeletonAnimation MyAnimation;

	void Start()
	{
		// Subscribing in Start means a completion can be handled only after the first frame.
		MyAnimation.state.Complete += this.OnFinishAni;
	}

	private void OnFinishAni(Spine.AnimationState state, int trackindex, int loopcount)
	{
		this.MyAnimation.skeleton.SetSlotsToSetupPose();
		string animationName = this.MyAnimation.AnimationName;
		if (animationName != null)
		{
			// Built lazily on first use and then shared by all instances.
			if (ChoukaEfCr1.animationIndexMap == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(2);
				dictionary.Add("01", 0);
				dictionary.Add("03", 1);
				ChoukaEfCr1.animationIndexMap = dictionary;
			}
			int num;
			if (ChoukaEfCr1.animationIndexMap.TryGetValue(animationName, out num))
			{
				if (num != 0)
				{
					if (num == 1)
					{
						this.MyAnimation.state.SetAnimation(0, "04", true);
					}
				}
				else
				{
					this.MyAnimation.state.SetAnimation(0, "02", true);
				}
			}
		}
	}

	private static Dictionary<string, int> animationIndexMap;
}
