/*
 * Renders one row of a single-recharge activity and claims its reward. UpdateItemVO stores the
 * ActivityConfig and parses its reward string. Update works out the required amount, the
 * server-adjusted time and the claimed or expired display. OnBtnClicked checks the role's recharge
 * amount and the claimed sprite, then calls AcitivtyReward. Its callback marks the row claimed and
 * calls Update again to redraw it.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using DragonBonesUnity;
public class NewSingViewItem : BaseItem
{
	//只存当前数据	
	private ActivityConfig vo;
	/*------缓存-----*/
	//界面组件
	public UILabel Label_level; 

	public GameObject getBtn;
	public UISprite yiSprite;
	public UISprite yiguoqiSprite;
	private RewardSlotView rewardView;
	private int getLevel;
	private RewardForShow reward; 

	//构造函数
	public NewSingViewItem (GameObject go, object itemVO) : base(go, itemVO)
	{
	}

	//初始化
	protected override void InitStatic()
	{
		Label_level = mTrans.Find( "Label").GetComponent<UILabel>();
		getBtn = mTrans.Find ("Button").gameObject;
		yiSprite = mTrans.Find ("Sprite_yijing").GetComponent<UISprite> ();
		yiguoqiSprite = mTrans.Find ("Sprite_yiguoqi").GetComponent<UISprite> ();
		rewardView = new RewardSlotView(mTrans.Find ("Rewards").gameObject);
	}
	
	//事件
	protected override void AddEvent()
	{
		MouseClickEvent.Get(getBtn).onClick=OnBtnClicked;
	}
	private void OnBtnClicked(GameObject source)
	{
		// getLevel is only assigned in Update, so it stays 0 until Update has run; the role's
		// SingleRechargeMoney must be at least getLevel.
		if (getLevel > UIDataManager.Instance.role.RoleInfo.SingleRechargeMoney) {
			UITool.ShowFloatMsg (Localization.Get ("单笔充值金额未达到要求"), 2f);
			return;
		}

		// The claimed sprite's alpha doubles as the claimed flag: Update sets it to 1 exactly when
		// IsRewardCanGet is 1.
		if(yiSprite.alpha==1){
			UITool.ShowFloatMsg(Localization.Get("奖励已领取"), 2.0f);
			return;
		}

		StatisticsManager.Instance.remain_Gold=UIDataManager.Instance.role.RoleInfo.Diamond;

		if(vo.GetTime == null)
		{
			UITool.ShowFloatMsg(Localization.Get("网络异常,请重新登录游戏"),2f);
		}


		UITool.ShowLoading(true,true, string.Empty);


		//一:发送数据表明已领取该奖励
		StatisticsManager.Instance.GoldType=6;
		Cmds1.AcitivtyReward(vo._id,
		                    (RewardConfig list) => {
			vo.IsRewardCanGet = 1;
			UITool.ShowLoading(false,true, string.Empty);
			UIDataManager.Instance.AddRewardData(list, false,true);
			UITool.ShowFloatMsg(Localization.Get("奖励领取成功"), 2.0f);
			//更新新的图标统计
			if(MainSceneManager.HasNews[33])
			{
				NewActivityMediator.Instance.view.sprite_redSingle.SetActive(true);
			}
			else
			{
				NewActivityMediator.Instance.view.sprite_redSingle.SetActive(false);
			}


			Update ();
			StatisticsManager.Instance.LogUserGold();
		},
		                    null
		                    );

	}
	protected override void UpdateItemVO(object itemVO)
	{
		vo = itemVO as ActivityConfig;
		if(vo != null)
		{
			reward = UIDataManager.Instance.GetRewardFromString(vo.Rewards);
		}
		base.UpdateItemVO(itemVO);
	}

	public override void Update ()
	{
		if (vo != null) {
			DateTime openstart = Convert.ToDateTime(vo.OpenTime);
			// Current time is UTC now shifted by serverTicks minus localTicks, then converted to
			// local time, so the expiry check follows the server clock.
			DateTime nowtime=(new DateTime((DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks))).ToLocalTime();
			TimeSpan span = nowtime - openstart;

			// Strips the label prefix and both ASCII and full-width brackets before int.Parse, so
			// "prefix(100)" yields 100; any other leftover text makes int.Parse throw.
			getLevel = int.Parse(vo.GetForStr.Replace("单笔充值(",string.Empty).Replace(")",string.Empty).Replace("单笔充值（",string.Empty).Replace("）",string.Empty));
			Label_level.text = string.Format(Localization.Get("单笔充值"),getLevel.ToString());

			if (vo.IsRewardCanGet == 1) {
				NGUITools.SetActive(getBtn, false);
				yiSprite.alpha = 1f;
				yiguoqiSprite.alpha = 0f;
				LeanTween.color(getBtn, Color.gray, 0.1f);
			} else {
				NGUITools.SetActive(getBtn, true);
				yiSprite.alpha = 0f;
				yiguoqiSprite.alpha=0f;
				LeanTween.color(getBtn, Color.white, 1f);
			}



			// Runs after the claim branch and overrides it: with EffectiveDay 7, eight whole days
			// since OpenTime hides the button and shows the expired sprite even on a claimed row.
			if (span.Days > vo.EffectiveDay) {
				NGUITools.SetActive(getBtn, false);
				yiSprite.alpha = 0f;
				yiguoqiSprite.alpha = 1f;
			}
			rewardView.SetVO(reward);
		}
	}
}
