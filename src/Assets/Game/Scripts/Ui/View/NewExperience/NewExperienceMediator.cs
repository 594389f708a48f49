/*
 * Runs the trial map screen. It opens the panel only when the role's LiLian limit entry is
 * positive, builds NewExperienceView in Init, shows the remaining resets from the LiLian buy-times
 * record, and turns the view's button names into actions. Other code reaches it through the static
 * Instance to redraw stages, to play the progress effect after a reward is taken, or to record a
 * win. A confirmed restart asks the server for fresh stage data, then sets MaxLiLian to zero and
 * counts one used reset.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections;
using KXSGCodec;
#region 历练界面

public class NewExperienceMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "NewExperienceMediator";
    /// <summary>
    /// Set by the constructor. NewExperiencePrizeView calls PlayProgressEffect through it, so a
    /// mediator must exist before that popup's button is pressed.
    /// </summary>
    public static NewExperienceMediator Instance;
    private BuyTimesRecord record;
    private NewExperienceView view;
    bool isLoading;
    public NewExperienceMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }
    public override IList<string> ListNotificationInterests()
    {
        // HandleNotification only receives the names returned here, so these strings must match
        // its switch cases exactly.
        List<string> lst = new List<string>();
        lst.Add("OPEN_EXPERICENCE_VIEW");
        lst.Add("CLOSE_EXPERICENCE_VIEW");
        lst.Add("UPDATE_ROLE_INFO");
        return lst;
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
                // Role updates can arrive before Init has built the view, and updataView would
                // fail on a null view.
                if (view != null)
                {
                    updataView();
                }
                break;
        }
    }
    void HandleOpen()
    {
        // A missing key counts as -1, so the feature stays closed. A value of 1 also sends
        // SetLimitOpen before opening, and any larger value just opens the view.
        int isFirst = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LiLian) ? UIDataManager.Instance.role.LimitDic[LimitIdEum.LiLian] : -1; //1.开启了
        if (isFirst > 0)
        {
            if (isFirst == 1)
            {
                Cmds1.SetLimitOpen(LimitIdEum.LiLian);
            }
            OpenView();
        }
        else
        {
            UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LiLian).Discribe, 2f);
        }
    }
    protected override void Init()
    {
        go = UITool.FindUIGameObject("NewExperience", UITool.PanelType.Center);
        // The view must exist before updataView runs, because updataView writes into it.
        baseView = view = new NewExperienceView(go);
        recordLast = false;
        updataView();
        base.Init();
    }
    void updataView()
    {
        // The dictionary indexer throws if no LiLian record exists. Remaining resets are MaxTime -
        // CurrentTime, so 3 - 1 shows 2.
        record = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.LiLian];
        view.setExperienceNum(record.MaxTime - record.CurrentTime);
    }
    public void UpdateStage()
    {
        view.SetMaxStage(UIDataManager.Instance.role.RoleInfo.MaxLiLian, true);
    }
    public void PlayProgressEffect()
    {
        view.ShowProgeeEffct(DataSource.CurrentEnemyZhen.Stage);
    }
    protected override void AddEvent()
    {

        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        // These cases match the GameObject names that NewExperienceView.OnBtnClicked forwards.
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
                BuyTimesRecord record = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.LiLian];
                // Resets are used up once CurrentTime reaches MaxTime. Otherwise a confirm box
                // routes the answer to resetHande.
                if (record.CurrentTime >= record.MaxTime)
                {
                    UITool.ShowFloatMsg(Localization.Get("历练秘境重置次数不足"), 2f);
                }
                else
                {
                    MsgBox.Instance.Show(resetHande, Localization.Get("提示"), Localization.Get("是否初始化当前历练进度？"), Localization.Get("确定"), Localization.Get("取消"), true);
                }
                break;

            case "Button_Change":
                SendNotification(NotifyDef.OPEN_NEWSHOP, NewShopView.Tab.LilianShop);
                break;

        }
    }
    void resetHande(bool value)
    {
        if (value)
        {
            // The setData assignment first redraws with the old MaxLiLian. UpdateStage then
            // redraws from stage 0, and updataView shows one fewer reset.
            Cmds1.ReStartLiLian((List<ZhenConfig> data) =>
          {
              view.setData = data;
              UIDataManager.Instance.role.RoleInfo.MaxLiLian = 0;
              UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.LiLian].CurrentTime++;
              updataView();
              UpdateStage();
          });

        }
    }
    public void Win()
    {
        // Stores the won stage in the view. The view's next Show uses it to open the prize popup
        // or to light the reward box.
        view.setTips(DataSource.CurrentEnemyZhen.Stage);
    }
}
#endregion
