/*
 * Mediator for the dungeon panel. OPEN_DUP carries the tab to show and defaults to the tower tab
 * when the body is null. The tower and time-limited tabs open only when the role's limit entry
 * allows it, and the prize tab is routed onto the panel only if it already exists. Role info
 * updates refresh the tower view's label while the panel exists.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class DupMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "DupMediator";
    public static DupMediator Instance;
    DupView view;
    DupView.Tab currTab;
    int limitConfig;

    public DupMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;
        this._uiLayer = UIManager.Layer.Second;

    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> lst = new List<string>();
        lst.Add(NotifyDef.OPEN_DUP);
        lst.Add(NotifyDef.CLOSE_DUP);
        lst.Add(NotifyDef.UPDATE_ROLE_INFO);
        return lst;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case NotifyDef.OPEN_DUP:
                currTab = notification.Body == null ? DupView.Tab.PataDup : (DupView.Tab)notification.Body;
                HandleOpen();
                break;
            case NotifyDef.CLOSE_DUP:
                CloseView();
                break;
            case NotifyDef.UPDATE_ROLE_INFO:
                if (view != null)
                {
                    view.newPataDupView.UpdateLeftLab();
                }
                break;

        }
    }

    void HandleOpen()
    {
        switch (currTab)
        {
            case DupView.Tab.PataDup:
                // A missing limit entry counts as -1. Any value above 0 opens the panel, and a
                // value of exactly 1 also sends SetLimitOpen first. A value of 0 or less shows the
                // limit config's description instead.
                limitConfig = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor) ? UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] : -1;
                if (limitConfig > 0)
                {
                    if (limitConfig == 1)
                    {
                        Cmds1.SetLimitOpen(LimitIdEum.Floor);
                    }
                    OpenView();
                }
                else
                {
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Floor).Discribe, 2f);
                }
                break;
            case DupView.Tab.TimeLimitDup:
                limitConfig = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage) ? UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] : -1;
                if (limitConfig > 0)
                {
                    if (limitConfig == 1)
                    {
                        Cmds1.SetLimitOpen(LimitIdEum.LimitStage);
                        // When the time-limited tab is first unlocked, the third entry of
                        // newGuideList is hidden as well.
                        MainSceneManager.Instance.newGuideList[2].SetActive(false);
                    }
                    OpenView();
                }
                else
                {
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LimitStage).Discribe, 2f);
                }
                break;


        }
        // The prize tab never opens the panel itself; it is shown only on a view that has already
        // been created.
        if (currTab != DupView.Tab.PataDup && currTab != DupView.Tab.TimeLimitDup && view != null)
        {
            view.currTab = currTab;
            view.ShowTab(currTab);
        }

    }


    protected override void Init()
    {
        go = UITool.FindUIGameObject("Dup", UITool.PanelType.Center);
        baseView = view = new DupView(go);
        base.Init();
    }
    /// <summary>
    /// The tab is copied to the view before base.Open, so the view holds the requested tab when it
    /// opens.
    /// </summary>
    protected override void Open()
    {
        view.currTab = currTab;
        base.Open();
    }
    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
}
