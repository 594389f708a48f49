/*
 * Opens, closes and refreshes the national war panel in response to PureMVC notifications. The
 * constructor creates a new FengFieldData.Instance, so the shared fief state starts over whenever
 * this mediator is built. The open request is gated by the role's fief limit entry. Update
 * notifications redraw the own or the neutral territory subview from FengFieldData, but only once
 * the view exists. The set cards button switches the game and battle modes to field before
 * requesting the embattle screen.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class NationalWarMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "NationalWarMediator";

    public static NationalWarMediator Instance;

    NationalWarView view;

    public NationalWarMediator()
        : base(MEDIATOR_NAME)
    {
        FengFieldData.Instance = new FengFieldData();
        _uiLayer = UIManager.Layer.Second;
        Instance = this;
    }



    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_NATIONAL_VIEW");
        list.Add("CLOSE_NATIONAL_VIEW");
        list.Add("UPDATE_ROLEFIELDCONFIG");
        list.Add("UPDATE_COUNTRYFIELDCONFIG");
        return list;
    }


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_NATIONAL_VIEW":
                // A missing limit entry counts as -1. Values above 0 open the panel, and exactly 1
                // also reports the unlock to the server first; 0 or below shows the limit's
                // description instead.
                int limitfengdi = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.FengDiOpen) ?
                UIDataManager.Instance.role.LimitDic[LimitIdEum.FengDiOpen] : -1;
                if (limitfengdi > 0)
                {
                    if (limitfengdi == 1)
                    {
                        Cmds1.SetLimitOpen(LimitIdEum.FengDiOpen, null, null);
                    }
                    OpenView();
                }
                else
                {
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.FengDiOpen).Discribe);
                }
                break;
            case "CLOSE_NATIONAL_VIEW":
                Close();
                break;

            case "UPDATE_ROLEFIELDCONFIG":
                // Updates that arrive before the view is built are ignored.
                if (view != null)
                    view.myTerritoryView.setMyInformation(FengFieldData.Instance.myRoleFiefConfig, FengFieldData.Instance.per);
                break;
            case "UPDATE_COUNTRYFIELDCONFIG":
                if (view != null)
                    view.neutralTerritoryView.setMyInformation(FengFieldData.Instance.countyFiefConfig, FengFieldData.Instance.per);
                break;
        }
    }
    protected override void Init()
    {
        go = UITool.FindUIGameObject("NationalWar", UITool.PanelType.Center);
        baseView = view = new NationalWarView(go);
        recordLast = false;
        base.Init();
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

            case "Button_SetCards":
                {
                    // Editing the lineup needs the role fief data loaded by the view; without it
                    // the click does nothing.
                    if (FengFieldData.Instance.myRoleFiefConfig == null)
                        return;
                    GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
                    SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
                    // Marks that the defence lineup is being edited; both modes are set before the
                    // embattle screen opens.
                    FengFieldData.Instance.isChangeZhen = 1;
                    Facade.Instance.SendNotification("OPEN_EMBATTLE");
                }
                break;
        }
    }
}
