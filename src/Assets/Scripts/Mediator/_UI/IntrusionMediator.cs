/*
 * Runs the invasion event screen. On open it loads the stage list and the event data from the
 * server, each only once per mediator, then fills IntrusionView and its rank sub-view. CheckDate,
 * GetIntrusdata and setMydata form one chain, and the loading overlay raised at its start is
 * cleared only in setMydata, after both sources are in hand. Click handlers also toggle the rule
 * panel and buy Shas through a confirm box; the purchase reply updates both the role data and the
 * shown count.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class IntrusionMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "IntrusionMediator";
    public static IntrusionMediator Instance;

    private IntrusionView view;

    /// <summary>
    /// Cached stage list. Null means it has not been loaded yet, which makes CheckDate request it.
    /// </summary>
    public List<ZhenConfig> zhengconfigs;
    private List<NanManRoleConfig> NanManRoleConfigs;
    /// <summary>
    /// Cached event payload. Once set, later opens reuse it instead of calling GetNanManData again.
    /// </summary>
    public NanManCallBackConfig Mydata;
    private ShopConfig bagGridProp;

    public IntrusionMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        /*  界面层级 */
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notifications = new List<string>();
        notifications.Add("OPEN_INTRUSION");

        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_INTRUSION":
                // The first open goes through Init, which calls CheckDate itself. Later opens
                // refresh here before showing.
                if (view != null)
                {
                    CheckDate();
                }
                OpenView();
                break;
        }
    }

    protected override void Init()
    {

        go = UITool.FindUIGameObject("Intrusion", UITool.PanelType.Center);
        baseView = view = new IntrusionView(go);
        recordLast = false;
        base.Init();
        CheckDate();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
        view.onIntClickBtn = OnItemClickHander;
        view.rankView.onClickBtn = OnClickBtn;

        //购买行军令的DATA
        bagGridProp = DataReader.GetShopConfig(BuyShopItemType.Shas.ToString());
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Button_Rule":
                view.OpenRule(true);
                break;
            case "RuleBtn_Close":
                view.OpenRule(false);
                break;
            case "Btn_Add":
                AddxingjunLing();
                break;

        }
    }

    private void OnItemClickHander(int value)
    {
        Log.Cly("click index is " + value, "");

        /* 点击挑战的时候 如果次数不足行军令 需要点击按钮补足行军 */
        int xingNums = UIDataManager.Instance.role.RoleInfo.Shas;
        // With fewer than 10 Shas the challenge does not start and the player is asked to buy
        // instead. Enemy data is set only when the count is 10 or more.
        if (xingNums < 10)
        {
            MsgBox.Instance.Show(BuyHander, "", string.Format(Localization.Get("确定花费{0}元宝补满行军令"), bagGridProp.currPrice), Localization.Get("确定"), Localization.Get("取消"));
            return;
        }
        view.SetEnemyData();
    }

    /* 购买行军令 */
    private void AddxingjunLing()
    {
        MsgBox.Instance.Show(BuyHander, "", string.Format(Localization.Get("确定花费{0}购买行军令"), bagGridProp.currPrice), Localization.Get("确定"), Localization.Get("取消"));
    }

    /// <summary>
    /// Confirm-box callback, where true means the player accepted. The reply's Shas replaces the
    /// role's count, so later checks in OnItemClickHander see the new amount.
    /// </summary>
    private void BuyHander(bool value)
    {
        if (value)
        {
            BuyData buyVO = new BuyData();
            buyVO.BuyShopItemType = bagGridProp._id;
            UITool.ShowLoading(true, true, "");
            Cmds1.BuyShopItem(buyVO, (param) =>
            {
                UIDataManager.Instance.AddRewardData(param, false);
                UIDataManager.Instance.role.RoleInfo.Shas = param.roleInfo.Shas;
                view.SetJunlingNum(param.roleInfo.Shas, 150);
                UITool.ShowLoading(false, true, "");
            }, null);
        }
    }

    /// <summary>
    /// Starts the load chain. Each step either uses its cached field or fetches the data, then
    /// moves on to the next step.
    /// </summary>
    private void CheckDate()
    {
        UITool.ShowLoading(true, true, "");
        if (zhengconfigs == null)
        {
            DataReader.ReadIntrusionStageInfoList((data) =>
            {
                zhengconfigs = data;
                GetIntrusdata();
            });
        }
        else
        {
            GetIntrusdata();
        }
    }

    private void GetIntrusdata()
    {
        if (Mydata == null)
        {
            Cmds1.GetNanManData((data) =>
            {
                Mydata = data;

                // The event reply carries a reward, which is merged into the shared UI data before
                // the view is filled.
                UIDataManager.Instance.AddRewardData(data.Reward, false); ;
                setMydata();
            }, null);
        }
        else
        {
            setMydata();
        }
    }

    private void setMydata()
    {
        UITool.ShowLoading(false, true, "");

        NanManRoleConfigs = Mydata.NanManRakeList;
        view.SetItemsData(Mydata);
        view.SetTime(Mydata.NanManEndTick);
        view.SetJunlingNum(UIDataManager.Instance.role.RoleInfo.Shas, 150);
        view.SetFightvalue(Mydata.AllFightNum);
        view.rankView.SetRank(NanManRoleConfigs);

        view.rankView.SetMyinfo(UIDataManager.Instance.HeadCard,Mydata.FeatsRank,Mydata.mFeats);

        view.rankView.SetTotalGognxu(Mydata.AllFeats);

    }
}
