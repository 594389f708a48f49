/*
 * Mediates the ranking panel. It builds RankView from the Rank object on Init and opens it on
 * OPEN_Rank only when the fight-ranking limit allows. OPEN_ArenaRank opens it without that check,
 * and the view's Btn_Close closes it.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

#pragma warning disable 618

public class RankMediator : BaseMediator
{
	public new const string MEDIATOR_NAME = "RankMediator";
	
	public static RankMediator Instance;
	
	RankView view;
	
	int limitConfig;
	bool isLoading = false;
	
	public RankMediator() : base(MEDIATOR_NAME)
	{
		Instance = this;
		
		_uiLayer = UIManager.Layer.First;
	}
	
	public override IList<string> ListNotificationInterests()
	{
		var list = new List<string>();
		list.Add(NotifyDef.OPEN_Rank);
		list.Add(NotifyDef.OPEN_ArenaRank);
		list.Add(NotifyDef.UPDATE_Rank);
		
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case NotifyDef.OPEN_Rank:
			// A missing FightRanking entry counts as -1. Values above 0 open the view, with 1
			// first reported through SetLimitOpen, while 0 or less shows the limit's description
			// as a floating message instead.
			limitConfig = UIDataManager.Instance.role.LimitDic.ContainsKey (LimitIdEum.FightRanking) == false ? -1 : UIDataManager.Instance.role.LimitDic[LimitIdEum.FightRanking];
			if (limitConfig > 0) {
				if (limitConfig == 1) {
					Cmds1.SetLimitOpen(LimitIdEum.FightRanking);
				}
				OpenView();
			}else{
				UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.FightRanking).Discribe,2);
			}
			break;
		case NotifyDef.OPEN_ArenaRank:
			OpenView();
			break;
		case NotifyDef.UPDATE_Rank:
			break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("Rank", UITool.PanelType.Center);
		
		// The same RankView is stored in both fields, so this class keeps the typed view while the
		// base class works through baseView.
		baseView = view = new RankView(go);
		
		base.Init();
	}
	
	void GetRankList(ObjectDelegate callback = null, object param = null)
	{
	}

	protected override void AddEvent()
	{
		view.onClickBtn = OnCilckBtn;
	}
	
	void OnCilckBtn(string btnName)
	{
		switch (btnName)
		{
		case "Btn_Close":
			Close();
			break;
		}
	}
}
