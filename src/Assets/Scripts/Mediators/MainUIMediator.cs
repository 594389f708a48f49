/*
 * PureMVC mediator for the main UI. Its constructor registers it with UIManager as the main UI and
 * stores it in a static Instance. OPEN_MAIN_UI opens the view, and role-info notifications push
 * coin, diamond and fatigue into it. Button names from the view are turned into notifications that
 * open other panels, sometimes after checking role limits or fetching them from the server. Other
 * code sets the red dots through ShowNewGuide and ShowNewsTips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using DG.Tweening;
using Holoville.HOTween.Plugins;

public class MainUIMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "MainUIMediator";
	
	/// <summary>
	/// Each construction overwrites this, so it points to the newest mediator.
	/// </summary>
	public static MainUIMediator Instance;
	
	public bool  isloading;
	
	private MainUIView view;
	private RoleInfo roleInfo;
	
	private int limitConfig;

	public MainUIMediator() : base(MEDIATOR_NAME)
	{
		Instance = this;
		_uiLayer = UIManager.Layer.MainUI;
		UIManager.Instance.RegisterMainUI (this);
	}

	public bool B_Qiangdi = false;
	/// <summary>
	/// The type argument is not read. Only the Boss red dot (index 2) changes: isOpen 1 shows it,
	/// any other value hides it.
	/// </summary>
	public void ShowNewGuide (LimitIdEum type, int isOpen)
	{
		if (view != null) {
			if (isOpen == 1) {
				view.tipsSprite [2].alpha = 1;
			} else {
				view.tipsSprite [2].alpha = 0;
			}
		}
	}
	
	/// <summary>
	/// 各个按钮上的红点显示文件
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowNewsTips(int index, bool isShow)
	{
		if (view != null) 
		{
			// Indexes 1 to Count-1 set that sprite directly. Any other value changes only the
			// Level sprite, index 3, and only if it equals the Rank id. Example: ShowNewsTips(2,
			// true) lights Boss.
			if(index > 0 && index < view.tipsSprite.Count){
				view.tipsSprite[index].alpha = isShow==true?1:0;
			}else if(index == (int)LimitIdEum.Rank){
				view.tipsSprite[3].alpha = isShow==true?1:0;
			}
		}
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add(NotifyDef.OPEN_MAIN_UI);
		list.Add(NotifyDef.UPDATE_ROLE_INFO);
		list.Add(NotifyDef.UPDATE_ROLE_ICON);
		list.Add(NotifyDef.SHOW_SINGLE);

		return list;
	}

	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name) 
		{
			case NotifyDef.OPEN_MAIN_UI:
				OpenView ();
				break;
			case NotifyDef.UPDATE_ROLE_INFO:
				// Labels are refreshed first, then CheckSystemOpen runs even if the view is not
				// open yet.
				UpdateData ();
				PreLoadData.Instance.CheckSystemOpen();
				break;
			case NotifyDef.UPDATE_ROLE_ICON:
				if(view !=null){
					// Hides the first-recharge button and reruns the holiday-window check for the
					// single button.
					NGUITools.SetActive(view.firstRecharge, false);
					view.updatySingle();
				}
				break;
			case NotifyDef.SHOW_SINGLE:
				if(view !=null){
					view.updatySingle();
				}
				break;
		}
	}

	protected override void Init ()
	{
		go = UITool.FindUIGameObject ("MainUI", UITool.PanelType.Center);
		// The view is created and filled with role data before base.Init, so the labels are
		// already set when the base class finishes opening. The notice panel opens only once the
		// guide step is 7 or more.
		baseView = view = new MainUIView (go);
		playUIAnimation = false;
		UpdateData ();
		base.Init ();
		if (UIDataManager.Instance.localGuideStep >= 7) {
			SendNotification (NotifyDef.OPEN_NOTICE);
		}
	}
	
	private void UpdateData(){
		Log.Fatlin("UPDATE_ROLE_INFO   UpdateData");
		if (view != null) {
			// Without a role, the labels keep their previous values.
			if(UIDataManager.Instance.role == null) return;
			roleInfo = UIDataManager.Instance.role.RoleInfo;
			
			// The view's gold parameter receives Diamond. It is the second argument, after Coin.
			view.SetData (roleInfo.Coin, roleInfo.Diamond, roleInfo.Fatigue, roleInfo.MaxFatigue);
			Log.Fatlin(string.Format("体力：{0}/{1}",roleInfo.Fatigue, roleInfo.MaxFatigue ));
		}
	}


	#region IEventListener implementation

	protected override void AddEvent ()
	{
		view.onClickBtn = OnBtnClicked;
	}
	
	#endregion

	private void OnBtnClicked(string btnName)
	{
		// These reads come before the guide check, so the role must be non-null for any click.
		int Max_Times = UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;//最大购买次数
		int Left_Times = UIDataManager.Instance.role.RoleInfo.LeftBuyFatigueNum;//剩余次数
		int Vip_Level = UIDataManager.Instance.role.RoleInfo.VIP;//等级
		int Vip_Max_Times = UIDataManager.Instance.role.RoleInfo.MaxBuyMoneyNum;
		int Vip_Lift_Times = UIDataManager.Instance.role.RoleInfo.LeftBuyMoneyNum;

		Log.Wsy ("Click Btn:" + btnName);

		// While the new-player guide is active, every main-UI button click is ignored.
		if(DataSource.newguide){
			return;
		}
		switch (btnName) 
		{
			case "ActivityNotice":
				SendNotification(NotifyDef.OPEN_ACTIVITYNOTICE); 
				MainSceneManager.Instance.CloseAllTips();
			break;
			case "Intrusion":
				// Intrusion locked: shows the limit's description for 2 seconds. Unlocked: HasNews
				// key 30 true opens the panel; false fetches the limit table and lets
				// SucessCallBack decide. If key 30 is absent, nothing happens.
				if(UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.NanMan) == false)
				{
					UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.NanMan).Discribe,2.0f);
					
					return;
				}
				if(MainSceneManager.HasNews.ContainsKey(30))
				{
					if(MainSceneManager.HasNews[30])
					{
						SendNotification(NotifyDef.OPEN_INTRUSION);
						MainSceneManager.Instance.CloseAllTips();
					}
					else
					{
						UITool.ShowLoading(true,true,string.Empty);

						Cmds1.GetLimitDic(SucessCallBack,null);
					}
				}
			break;
			case "SignIn": 
				SendNotification(NotifyDef.OPEN_LOGINAWARD);
				MainSceneManager.Instance.CloseAllTips();
			break;
			case "Coin": 
				SendNotification(NotifyDef.OPEN_BUYGOLD_VIEW);
				MainSceneManager.Instance.CloseAllTips();
			break;
			case "Gold": 
				Facade.Instance.SendNotification(NotifyDef.OPEN_VIP_VIEW);
				MainSceneManager.Instance.CloseAllTips();
			break;
			case "Strength":
				Facade.Instance.SendNotification(NotifyDef.OPEN_BUYTILI_VIEW);

			break;
			case "Recharge": 
				SendNotification(NotifyDef.OPEN_VIP_VIEW);
				MainSceneManager.Instance.CloseAllTips();
			break;
			case "Boss":
				// When unlocked, both inner branches send Open_Boss and close tips, only in a
				// different order. When locked, the limit's description is shown instead.
				if(UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.StrongeEnemy))
				{
					if(UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy] == 1)
					{
						MainSceneManager.Instance.CloseAllTips();
						SendNotification(NotifyDef.Open_Boss);
					}
					else
					{
						SendNotification(NotifyDef.Open_Boss);
						MainSceneManager.Instance.CloseAllTips();
					}
				}
				else
				{
					UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.StrongeEnemy).Discribe, 2);
				}
			break;
			case "FirstRecharge":
				SendNotification(NotifyDef.OPEN_NEWACTIVITY, null);
			break;
			case "Rank":
				SendNotification(NotifyDef.OPEN_Rank);
			break;
			case "Notice":
				SendNotification(NotifyDef.OPEN_NOTICE_VIEW);
			break;
			case "BigWheel":
				SendNotification(NotifyDef.OPEN_BIGWHEEL_VIEW);
			break;
			case "single":
				SendNotification(NotifyDef.OPEN_SINGLE);
			break;
			case "Qiri":
				// Qiri opens the new-activity panel on type FOUR; FirstRecharge sends the same
				// notification with a null body.
				SendNotification(NotifyDef.OPEN_NEWACTIVITY, NewActivityPanel.NewActivityType.FOUR);
			break;
			case "Level":
				SendNotification(NotifyDef.OPEN_LEVELACTIVITY);
			break;
			case "flashSale":
				SendNotification(NotifyDef.OPEN_FLASHSALE);
			break;
			case "fund":
				SendNotification(NotifyDef.OPEN_FUND_VIEW);
			break;
			case "doubleJoe":
				SendNotification(NotifyDef.OPEN_DJACTIVITY);
			break;
		}
	}

	private void GoToVip(bool is_Click)
	{
		if(is_Click)
			Facade.Instance.SendNotification(NotifyDef.OPEN_VIP_VIEW,VipView.VipType.TWO);
	}

	private void VipShowTips(int Vip_Level,int MaxTime)
	{
		UITool.ShowFloatMsg("VIP" + Vip_Level.ToString()+"一天只能购买" + MaxTime.ToString()+"次",2);
	}

	private void SucessCallBack(Dictionary<LimitIdEum,int> data)
	{
		// Clears the loading overlay, then records in key 30 whether the refreshed limits include
		// NanMan. Either the panel opens or a message with the opening schedule appears.
		UITool.ShowLoading(false,true,string.Empty);
		MainSceneManager.SetHasNews(30, data.ContainsKey(LimitIdEum.NanMan));

		if(MainSceneManager.HasNews[30])
		{
			SendNotification(NotifyDef.OPEN_INTRUSION);
			MainSceneManager.Instance.CloseAllTips();
		}
		else{
			UITool.ShowFloatMsg(Localization.Get("活动将在每周二、四、六晚20点开启"),2);
		}
	}
}
