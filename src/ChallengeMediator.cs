/*
 * Runs the arena challenge panel. It opens only when the role's arena limit value is positive, and
 * it shows rivals fetched through Cmds1 and cached in PvPRivalDic along with the server time they
 * arrived. The static refresh flag or a REFRESH_CHALLENGE notification forces a new fetch. Picking
 * a rival stores it in globals and sends OPEN_EMBATTLE.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ChallengeMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "ChallengeMediator";
	public static ChallengeMediator Instance;
	public ChallengeView view;
	private bool isInit;
	public DateTime dataServerTime;
	public Dictionary<int, JjcRole> PvPRivalDic;
	
	private static bool _refresh;
	public ChallengeMediator() : base( MEDIATOR_NAME )
	{
		Instance = this;
		_uiLayer = UIManager.Layer.First;
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notifications = new List<string>();
		notifications.Add( "OPEN_CHALLENGE" );
		notifications.Add( "CLOSE_CHALLENGE" );
		notifications.Add( "UPDATE_ROLE_INFO" );
		notifications.Add( "REFRESH_CHALLENGE" );
		return notifications;
	}
	
	public override void HandleNotification( INotification notification )
	{
		int limitId;
		switch( notification.Name )
		{
		case "OPEN_CHALLENGE":
			// 解锁
			limitId = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Jjc) ? UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc]:-1;
			if (limitId > 0)
			{
				// A value of exactly 1 is first reported through Cmds1.SetLimitOpen; any larger
				// positive value just opens the panel.
				if (limitId == 1)
					Cmds1.SetLimitOpen(LimitIdEum.Jjc);
				OpenView();
				view.SetMainViewInfo(UIDataManager.Instance.role.jjcRank.ToString(), UIDataManager.Instance.role.RoleInfo.LeftJJCNum.ToString());
				//新手指引处理代码
				if(MainSceneManager.Instance != null) MainSceneManager.Instance.newGuideList[0].SetActive(false);
			}
			else
			{
				UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Jjc).Discribe, 2);
			}
			break;
		case "CLOSE_CHALLENGE":
			CloseView();
			break;
		case "UPDATE_ROLE_INFO":
			if(view != null)
			view.SetMyChallengeTimeUiLabel(UIDataManager.Instance.role.RoleInfo.LeftJJCNum.ToString());
			break;
		case "REFRESH_CHALLENGE":
			GetPvPRivalList();
			break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("Challenge", UITool.PanelType.Center);
		baseView = view = new ChallengeView( go );
		base.Init();
		isInit = true;

		InitMainView();
	}
	
	protected override void AddEvent()
	{
		view.onClickBtn = OnClickBtn;
	}
	
	private void OnClickBtn( string btnName )
	{
		switch( btnName )
		{
		case "Btn_Close":
			Close();
			break;
		}
	}
	
	private void InitMainView()
	{
		// A null cache or a pending refresh always triggers a fetch, and the flag is cleared at
		// once so the next open reuses the cache.
		if(PvPRivalDic==null || refresh)
		{
			GetPvPRivalList();
			refresh = false;
		}
		else if(PvPRivalDic!=null && isInit)
		{
			view.SetChallengeRoles(PvPRivalDic);
		}
		else
		{
			// Estimates current server time by shifting local UTC ticks by the gap between the
			// stored server and local tick snapshots; the list is refetched once it is 30 or more
			// minutes old, unless BattleMediator already flags a request.
			DateTime currentTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
			TimeSpan ts = currentTime - dataServerTime;
			if(ts.TotalMinutes>=30 &&!BattleMediator.Instance.hasRespvpList)
			{
				BattleMediator.Instance.hasRespvpList=true;
				Debug.Log("开始请求对手列表........");
			GetPvPRivalList();
			}
		}

		isInit = false;
	}
	
	public static bool refresh
	{
		get
		{
			return _refresh;
		}
		set
		{
			_refresh = value;
		}
	}  
	
	private void GetPvPRivalList()
	{
		UITool.ShowLoading( true, true, string.Empty );
		Cmds1.GetPvPRivalList( delegate( Dictionary<int, JjcRole> data )
		                      {
			// The callback replaces the cache, redraws, and stamps dataServerTime with the server
			// tick snapshot that the age check in InitMainView compares against.
			PvPRivalDic = data;
			view.SetChallengeRoles( PvPRivalDic );
			dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
			UITool.ShowLoading( false, true, string.Empty );
		});
	}
	
	public void ChallengeBtn(JjcRole role)
	{

		if(role == null)    return;

		if( UIDataManager.Instance.role.RoleInfo.LeftJJCNum < 1 )
		{
			UITool.ShowFloatMsg(Localization.Get("剩余挑战次数为0"), 2);
			return;
		}
		SceneControl.Instance.battleType=SceneControl.BattleType.Challenge; //后台jjc数据
		GameManager.GAMEMODE = GameManager.GameMODE.PVP;
		// These globals carry the chosen rival and its default formation to the embattle screen
		// opened below.
		Global.ChallengeRole=role;
		
		DataSource.JjcCurrentEnemyZhen = role.DefaultZhen;
		Global.ChallengeRoleZhenConfig=role.DefaultZhen;
		
		SceneControl.Instance.battleType=SceneControl.BattleType.Challenge;
		Facade.Instance.SendNotification( "OPEN_EMBATTLE" );
		return;
		 
	}
}
