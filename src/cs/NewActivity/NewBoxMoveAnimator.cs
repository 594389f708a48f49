/*
 * Plays a box-opening animation once per trigger and then opens the prize view. startRatoion sets
 * isMoveing and calls moveRoation. moveRoation hides the icon, shows the MoveBox child and Mask,
 * queues the animations and starts a 3-second coroutine. That coroutine hides MoveBox and calls
 * endMoveY, which restores the icon, the y recorded in Awake and the flags.
 */
using UnityEngine;
using System.Collections;
using DragonBones;
using DragonBonesUnity;

public class NewBoxMoveAnimator : MonoBehaviour {
	
	
	
	
	
	// Use this for initialization
	void Awake () {
		startY = transform.localPosition.y;

	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	public int moveTotal = 10;
	
	private int curMove;
	
	private int raotionIndex = -1;
	
	private float startY;
	
	public int isGoldBox = 0;
	
	private bool isMoveing = false;
	public UISprite icon;
	public void startRatoion()
	{
		if(isMoveing)
			return;//防止动画没播完再次播放自己

		isMoveing = true;
		
		moveRoation();
	}

	public 	GameObject Mask;
	
	private void moveRoation()
	{
		icon.alpha=0;
		transform.Find ("MoveBox").gameObject.SetActive(true);
		Mask.SetActive(true);
		SkeletonAnimation sa=transform.Find("MoveBox").GetComponent<SkeletonAnimation>();
		sa.skeleton.SetSlotsToSetupPose();
		Log.Fenritia("is goldbix:"+isGoldBox,string.Empty);
		// Track 0 plays A once and queues B and C behind it; the coroutine hides the box after 3
		// seconds wherever the queue has got to.
		sa.state.SetAnimation(0, "A", false);
		sa.state.AddAnimation(0, "B", true, 1f);
		sa.state.AddAnimation(0, "C", true, 1); 
		StartCoroutine(WaitAndPrint(3f));
		
	}
	//动画播放三秒后显示领取奖励页面
	IEnumerator WaitAndPrint(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		print ("WaitAndPrint "+Time.time);
		transform.Find ("MoveBox").gameObject.SetActive(false);
		endMoveY();
		
	}
	
	
	
	private void endMoveY()
	{
		icon.alpha=1;
		icon.spriteName = "1_0002_gold3";
		transform.localPosition = new Vector3(transform.localPosition.x,startY,transform.localPosition.z);
		// Clearing the flag here is what lets startRatoion run again, so nothing replays until the
		// full 3 seconds have passed.
		isMoveing = false;
		Mask.SetActive(false);
		NewExperiencePrizeView.Instace.Show (true);
	}
	
}
