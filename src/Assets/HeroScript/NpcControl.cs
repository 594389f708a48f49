/*
 * Switches this NPC's Spine animation off while it is offscreen and back on when it becomes
 * visible.
 */
using UnityEngine;

public class NpcControl : MonoBehaviour
{
	//动画
	public SkeletonAnimation SkeletonAnimation;
	
	
	//出视野停止计算
	void OnBecameInvisible()
	{
		SkeletonAnimation.enabled = false;
	}
 
	//进视野重启动
	void OnBecameVisible()
	{
		SkeletonAnimation.enabled = true;
	}
}
