/*
 * Shows the first-recharge gift panel. SetVO stores the ActivityConfig, fills the reward slots and
 * calls upData. upData shows sprite when the role has not recharged and sprite1 when it has, and
 * it hides the button and shows sprite2 once the reward is claimed. A click opens the VIP view
 * while sprite is showing; otherwise it claims the reward and sends UPDATE_ROLE_ICON.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Utilities;
using PureMVC.Patterns;

public class NewfirstPunch : BaseView {
	public StringDelegate onClickBtn;
	public GameObject btnReceive;
	private List<UISprite> dropFrameList;
	private List<UISprite> awardList;
	private List<UILabel> frameLabelList;
	private List<GameObject> dropFrameGO;
	private ActivityConfig config;

	private UISprite sprite;
	private UISprite sprite1;
	private UISprite sprite2;
	RewardSlotView rewardView = null; 

	//构造函数
	public NewfirstPunch (GameObject go) : base(go)
	{
	}

	protected override void InitStatic ()
	{

		btnReceive = mTrans.Find("Button_firstPunch").gameObject;
		sprite = mTrans.Find ("Button_firstPunch/Sprite").GetComponent<UISprite> ();
		sprite1 = mTrans.Find ("Button_firstPunch/Sprite1").GetComponent<UISprite> ();
		sprite2 = mTrans.Find ("Sprite2").GetComponent<UISprite> ();
		rewardView =new RewardSlotView(mTrans.Find("Rewards").gameObject);
	}
	public void  upData(){
		if(UIDataManager.Instance.roleChargeRecordConfig.IsCharge){
			sprite .alpha=0f;
			sprite1.alpha=1f;
		}else{
			sprite .alpha=1f;
			sprite1.alpha=0f;
		}
		// config must already be set by SetVO; this only ever hides the button, it never shows it
		// again.
		if(config.IsRewardCanGet==1){
			NGUITools.SetActive(btnReceive,false);
		sprite2.alpha=1f;
		}
	}
	protected override void AddEvent ()
	{
		MouseClickEvent.Get(btnReceive).onClick=OnBtnClicked;
	}
	private void OnBtnClicked(GameObject source)
	{
		// sprite's alpha, set by upData, stands in for the not-recharged state, so SetVO must have
		// run before clicks.
		if (sprite.alpha == 1f) {
			Facade.Instance.SendNotification("OPEN_VIP_VIEW");
			return;
		}	
		Cmds1.AcitivtyReward(config._id,
		                     (RewardConfig list) => {
			UITool.ShowLoading(false,true, string.Empty);
			UIDataManager.Instance.AddRewardData(list, false,true);
			UITool.ShowFloatMsg(Localization.Get("首充礼包领取成功"), 2.0f);
			//更新新的图标统计
			if(MainSceneManager.HasNews[36])
			{
				NewActivityMediator.Instance.view.sprite_redShouChong.SetActive(true);
			}
			else
			{
				NewActivityMediator.Instance.view.sprite_redShouChong.SetActive(false);
			}
			
			
			
			
			upData();
			// The callback does not change config.IsRewardCanGet, so upData alone would not hide
			// the button; it is hidden and sprite2 shown here directly.
			NGUITools.SetActive(btnReceive, false);
			Facade.Instance.SendNotification("UPDATE_ROLE_ICON");
			sprite2.alpha=1f;
		},
		                     null
		                     );
	}
	public void SetVO(ActivityConfig vo)
	{
		config=vo;
		rewardView.SetVO(vo.Rewards);
		upData();
	}
}
