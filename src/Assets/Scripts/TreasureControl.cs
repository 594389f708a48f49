/*
 * Opens a chest: plays Spine animation "B" on track 0, queues a looping "C" after it with a delay
 * of 1, disables the collider so it cannot be clicked again, and shows Guangquan one second later
 * if it is assigned.
 */
using UnityEngine;

public class TreasureControl : MonoBehaviour 
{
    public BoxCollider BoxCollider;

    public GameObject Guangquan;

    public SkeletonAnimation SekleSkeletonAnimation;

	public void OpenTreasure()
	{
        SekleSkeletonAnimation.skeleton.SetSlotsToSetupPose();
        SekleSkeletonAnimation.state.SetAnimation(0, "B", false);
        SekleSkeletonAnimation.state.AddAnimation(0, "C", true, 1);

        BoxCollider.enabled = false;

		if (Guangquan != null)
		{
			Invoke("ShowGuangquan",1);
		}
	}
	
	void ShowGuangquan()
	{
		Guangquan.SetActive(true);
	}
}
