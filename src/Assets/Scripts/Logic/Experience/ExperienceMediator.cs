/*
 * A PureMVC mediator for the Experience screen. It opens the view on "OPEN_EXPERICENCE_VIEW" only
 * when the LiLian limit allows it, closes it on "CLOSE_EXPERICENCE_VIEW", and refreshes it on
 * "UPDATE_ROLE_INFO". updataView copies the cleared stage, remaining resets and Lilian currency
 * from UIDataManager into the view. Resetting asks for confirmation, calls Cmds1.ReStartLiLian,
 * and then updates the local role data before refreshing.
 */
using UnityEngine;
using System.Collections;
using Apprentice;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class ExperienceMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "ExperienceMediator";

    /// <summary>
    /// Set to the most recently constructed mediator, so outside code can call showStageTip or Win.
    /// </summary>
    public static ExperienceMediator Instance;

    private BuyTimesRecord record;

    private ExperienceView view;

    bool isLoading = false;

    public ExperienceMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> temps = new List<string>();
        temps.Add("OPEN_EXPERICENCE_VIEW");
        temps.Add("CLOSE_EXPERICENCE_VIEW");
        temps.Add("UPDATE_ROLE_INFO");
        return temps;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_EXPERICENCE_VIEW":
                HandleOpen();
                break;
            case "CLOSE_EXPERICENCE_VIEW":
                CloseView();
                break;
            case "UPDATE_ROLE_INFO":
                // Role updates are ignored until Init has created the view.
                if (view != null)
                    updataView();
                break;
        }

    }
    void HandleOpen()
    {
        LimitIdEum limitId = LimitIdEum.LiLian;
        // A missing LiLian entry counts as -1 and shows the limit's Discribe message. Any positive
        // value opens the view, and a value of exactly 1 first calls Cmds1.SetLimitOpen.
        int isOpen = UIDataManager.Instance.role.LimitDic.ContainsKey(limitId) ? UIDataManager.Instance.role.LimitDic[limitId] : -1;
        if (isOpen > 0)
        {
            if (isOpen == 1)
            {
                Cmds1.SetLimitOpen(limitId, null, null);
            }
            OpenView();
        }
        else
        {
            LimitConfig curConfig = UIDataManager.Instance.GetRolLimitConfig(limitId);
            UITool.ShowFloatMsg(curConfig.Discribe);
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Experience", UITool.PanelType.Center);
        // The view is created before base.Init, and updataView runs after it, so the first display
        // already shows current role data.
        baseView = view = new ExperienceView(go);
        recordLast = false;
        base.Init();
        updataView();
    }

    void updataView()
    {
        view.setStage(UIDataManager.Instance.role.RoleInfo.MaxLiLian);
        record = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.LiLian];
        // The value shown is the remaining reset count: MaxTime 3 with CurrentTime 1 shows 2.
        view.setExperienceNum(record.MaxTime - record.CurrentTime);
        view.setExperienceCoin(UIDataManager.Instance.role.RoleInfo.Lilian);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;

    }


    void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Button_Close":
                view.showRule(false);
                break;
            case "Button_Rule":
                view.showRule(true);
                break;
            case "Button_Restart":
                //限制次数
                BuyTimesRecord shopTimesResetTimes = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.LiLian];
                // A reset is refused once CurrentTime has reached MaxTime. Otherwise a
                // confirmation box opens, with resetHande as its callback.
                if (shopTimesResetTimes.CurrentTime >= shopTimesResetTimes.MaxTime){
                    UITool.ShowFloatMsg(Localization.Get("历练秘境重置次数不足"));
                    return;
                }

                MsgBox.Instance.Show(resetHande, Localization.Get("提示"), Localization.Get("是否初始化当前历练进度？"), Localization.Get("确定"), Localization.Get("取消"), true);
                break;
            case "Button_Change":
                SendNotification("OPEN_NEWSHOP", NewShopView.Tab.LilianShop);
                break;
        }
    }

    void resetHande(bool value)
    {
        if (value)
        {
            Cmds1.ReStartLiLian(
                delegate(List<ZhenConfig> data)
                {
                    // Inside the server callback, the new stage list is applied and the cleared
                    // stage is set to 0. One reset is counted and the panel is scrolled back,
                    // before updataView reads these values.
                    view.setData = data;
                    UIDataManager.Instance.role.RoleInfo.MaxLiLian = 0;
                    UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.LiLian].CurrentTime++;
                    view.ResetPanelPos();
                    updataView();
                }, null
                );
        }
       
    }

    public void showStageTip(int stage)
    {
        if (view != null)
        {
            view.setTips(stage);
        }
    }

    /// <summary>
    /// Shows the tip for the stage in DataSource.CurrentEnemyZhen. Unlike showStageTip, it expects
    /// the view to exist already.
    /// </summary>
    public void Win()
    {
        view.setTips(DataSource.CurrentEnemyZhen.Stage);
    }
}
