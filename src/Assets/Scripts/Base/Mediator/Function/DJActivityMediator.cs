/*
 * Mediator for the daily charge activity panel; it handles the open and close notifications and
 * fetches the activity data. Init builds DJActivityPanel, then requests the list, stores it in
 * DataReader.RoleStartSevenConfig, and shows day 1 when the reply arrives.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class DJActivityMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "DJActivityMediator";
    public static DJActivityMediator Instance;
    public DJActivityPanel view;
    bool isLoading = false;

    public int num;


    public DJActivityMediator() : base(MEDIATOR_NAME)
    {
        this._uiLayer = UIManager.Layer.Second;
        Instance = this;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> lst = new List<string>();
        lst.Add(NotifyDef.OPEN_DJACTIVITY);
        lst.Add(NotifyDef.CLOSE_DJACTIVITY);
        return lst;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case NotifyDef.OPEN_DJACTIVITY:
                OpenView();
                // On a first open the data may still be loading, so day 1 is shown here only when
                // the config already exists. Otherwise the Init callback shows it.
                if (view != null && DataReader.RoleStartSevenConfig != null)
                {
                    view.showDJ(1);
                }
                break;
            case NotifyDef.CLOSE_DJACTIVITY:
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("DoubleJoeActivities", UITool.PanelType.Center);
        baseView = view = new DJActivityPanel(go);
        base.Init();
        Cmds1.GetStartSevenList((detail) =>
        {
            DataReader.RoleStartSevenConfig = detail;
            view.showDJ(1);
        });
    }
    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    } 
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
}
