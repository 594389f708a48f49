/*
 * Mediates the stamina-purchase panel. It opens and closes on two notifications, builds
 * BuyTliPanel in Init and receives its button names. The buy button sends a BuyFatigue shop
 * request after count and gold checks, and on success it applies the reward and refreshes the
 * panel labels.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
public class BuyTiliMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "BuyTiliMediator";

    public static BuyTiliMediator Instance;

    BuyTliPanel view;
    private bool isLoading = false;
    private List<VIPConfig> getAllVipList;
    public BuyTiliMediator()
        : base(MEDIATOR_NAME)
    {
        // The static Instance points to the most recently constructed mediator.
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }
    public override IList<string> ListNotificationInterests()
    {
        var tempValue = new List<string>();
        tempValue.Add("OPEN_BUYTILI_VIEW");
        tempValue.Add("CLOSE_BUYTILI_VIEW");
        return tempValue;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_BUYTILI_VIEW":
                OpenView();
                if (view != null)
                {
                    // Refreshes the labels on each opening, then hides the loading indicator that
                    // Init may have shown.
                    view.setVO();
                }
                UITool.ShowLoading(false);
                break;
            case "CLOSE_BUYTILI_VIEW":
                CloseView();

                break;
        }
    }
    protected override void Init()
    {

        go = UITool.FindUIGameObject("BuyTili", UITool.PanelType.Center);
        baseView = view = new BuyTliPanel(go);
        base.Init();
        view.setVO();
        // Only the first Init call shows the loading indicator; nothing here clears the flag.
        if (isLoading) return;
        isLoading = true;
        UITool.ShowLoading(isLoading);
    }
    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Button_close":
                Close();
                break;
            case "Button_buy":
                BuyFatigue();
                break;
        }
    }
    private void BuyFatigue()
    {
        ShopConfig bagGridProp = DataReader.GetShopConfig(BuyShopItemType.BuyFatigue.ToString());
        // The selected chapter and stage go along with the shop item id in the request.
        var data = new BuyData
        {
            BuyShopItemType = bagGridProp._id,
            chapter = UIDataManager.Instance.chapterSelected,
            stage = UIDataManager.Instance.sectionSelected,
        };
        var LeftNum = UIDataManager.Instance.role.RoleInfo.LeftBuyFatigueNum;
        var MaxNum = UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;
        // Purchases already used today; e.g. max 5 and left 2 give 3.
        var CurrNum = MaxNum - LeftNum;

        // The frequency check runs only when no purchases are left, because && skips it otherwise.
        if (LeftNum <= 0 && UITool.CheckFrequencyLack(CurrNum, MaxNum, Localization.Get("亲，购买次数不足，提高VIP等级，可获得更多购买次数！"))){
            return;
        }
        if (UITool.CheckGoldLack(bagGridProp.currPrice, Localization.Get("元宝不足来一发")))
        {
            return;
        }
        Cmds1.BuyShopItem(data, param =>
        {
         
            // On success it shows the effect and amount from the config, applies the reward data,
            // hides the loading indicator and rereads the labels through setVO.
            UITool.ShowFloatMsg("购买成功, " + bagGridProp.effect + "+" + bagGridProp.effectValue, 2f);
            UIDataManager.Instance.AddRewardData(param, false, true);
            UITool.ShowLoading(false);
            view.setVO();

        }
        , null);

    }
}
