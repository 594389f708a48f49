/*
 * Opens the store panel and keeps it in step with notifications. On OPEN_STORE it makes sure the
 * role's card-record config is cached in UIDataManager, fetching it behind a loading indicator if
 * it is absent, then opens the view and refreshes it. The static Instance lets StoreSubView reach
 * the live view after a draw. A ZHAOMU guide request is held in needAddnewGuild, so it is applied
 * at once when the view exists, or at the end of Init otherwise.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class StoreMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "StoreMediator";

    public static StoreMediator Instance;

    public StoreView view;
	/// <summary>
	/// Set by ADD_ZHAOMU_GUILD and read by Init, so a guide request that arrives before the view is
	/// built is not lost.
	/// </summary>
	bool needAddnewGuild = false;
    public StoreMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;

        _uiLayer = UIManager.Layer.First;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>
        {
            NotifyDef.OPEN_STORE,
            NotifyDef.UPDATE_ROLE_INFO,
			NotifyDef.ADD_ZHAOMU_GUILD
        };

        return interests;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case NotifyDef.OPEN_STORE:
			

                // The record is fetched only when absent and later opens reuse the cached copy; in
                // both paths the view opens only once the data it renders is present.
                if (UIDataManager.Instance.roleGetCardRecordConfig == null)
                {
                    UITool.ShowLoading(true, true, string.Empty);
                    Cmds1.GetRoleGetCardRec(delegate(RoleGetCardRecordConfig data)
                    {
                        UITool.ShowLoading(false, true, string.Empty);

                        UIDataManager.Instance.roleGetCardRecordConfig = data;
                        OpenView();
                        view.RefreshView();
                    });

                }
                else
                {
                    OpenView();
                    view.RefreshView();
                }

                break;

            case NotifyDef.UPDATE_ROLE_INFO:
                UpdateData();
                break;
                 
			case NotifyDef.ADD_ZHAOMU_GUILD:
				needAddnewGuild = true;
				if (view != null)
				{
					addNewGuild ();
				}			
			break;
        }
    }

    public void UpdateData()
    {
        if (view != null)
        {
            
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Store", UITool.PanelType.Center);
        baseView = view = new StoreView(go);

        UpdateData();

        base.Init();
		// Runs after base.Init, once go and view have been assigned.
		if (needAddnewGuild) 
		{
			addNewGuild ();
		}
    }

    protected override void Open()
    {
        base.Open();
        view.Show(true);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }


	void addNewGuild()
	{
		// Only Step4 and Step5 attach a guide: Step4 anchors it on the store root, and Step5
		// anchors it on the sub view that holds the draw buttons.
		if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step2) 
		{
		} 
		else  if(NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step4) 
		{
			NewGuildManager.Instance.addGuild (  view.cachedGO ,new Vector3 (469, -107, 0), 2,1.5f);
			TalkingDataFunc.RecordLoss(TalkingDataFunc.LossType.Store);

		} 
		else if(NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step5) 
		{
			NewGuildManager.Instance.addGuild (  view.StoreSubView.gameObject ,new Vector3 (93, -95, 0), 2,1.5f);

		}
	}

}
