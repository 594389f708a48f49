/*
 * Keeps the main-UI player info panel in step with the role data. Init builds a PlayerInfoView
 * over the PlayerInfo object and fills it, and UPDATE_ROLE_INFO and UP_FIGHT refresh it later.
 * Clicking the head card asks PopBoxMediator to open its hero menu through OPEN_BAG_MENU. When the
 * card's item changes, the new head card is sent to the server before the local data is updated.
 */
using PureMVC.Interfaces;
using UnityEngine;

public class PlayerInfoMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "PlayerInfoMediator";
    public static PlayerInfoMediator Instance;

    private PlayerInfoView view;
    public LimitIdEum LimitIdEum;

    public PlayerInfoMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        this._uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
    }

    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        list.Add("OPEN_PLAYERINFO_VIEW");
        list.Add("CLOSE_PLAYERINFO_VIEW");
        list.Add("UPDATE_ROLE_INFO");
        list.Add("UP_FIGHT");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_PLAYERINFO_VIEW":
                OpenView();
                break;
            case "CLOSE_PLAYERINFO_VIEW":
                CloseView();
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
            case "UP_FIGHT":
                view.upFight();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("PlayerInfo", UITool.PanelType.Center);
        baseView = view = new PlayerInfoView(go);
        playUIAnimation = false;
        base.Init();
       
        // Runs after base.Init, so view already exists; UpdateData does nothing while view is
        // null.
        UpdateData();
    }

    protected void UpdateData()
    {
        if (UIDataManager.Instance.role != null)
            Log.Wsy("TutorialStep="+UIDataManager.Instance.role.RoleInfo.TutorialStep);

        if (view != null)
        {
            if (UIDataManager.Instance.role == null)
                return;
            RoleInfo rInfo = UIDataManager.Instance.role.RoleInfo;
            view.SetData(UIDataManager.Instance.role.Nick, rInfo.Exp, rInfo.LvExp, rInfo.Level, rInfo.VIP);
            // HeadCard is looked up again in the bag by the role's HeadCardId on every refresh, so
            // it follows changes to RoleInfo.
            UIDataManager.Instance.HeadCard = UIDataManager.Instance.Bag.Find(
                t => t._id == rInfo.HeadCardId);
            view.heroItem.ResetItemVO(UIDataManager.Instance.HeadCard);
        }
    }

    protected override void AddEvent()
    {
        view.heroItem.onClick = OnClickHeroItem;
        view.heroItem.onVOChange = OnHeroItemChange;
    }

    private void OnHeroItemChange(BaseItem source)
    {
        if (source == null)
            return;
        HeroConfig vo = source.itemVO as HeroConfig;
        // Only a HeroConfig that differs from the current head card triggers the server call. The
        // local head card changes only in the response callback.
        if (vo != null && UIDataManager.Instance.HeadCard != vo)
        {
            Cmds.SetHeadCard(vo._id, (roleInfo) =>
            {
                UIDataManager.Instance.role.RoleInfo = roleInfo;
                UIDataManager.Instance.HeadCard = vo;
                SendNotification("UPDATE_BAG");
                UITool.ShowFloatMsg(vo.EnglishName + Localization.Get("已设置为援助武将"));
            });
        }
    }
    private void OnClickHeroItem(BaseItem source)
    {
        if (DataSource.newguide)
        {
            return;
        }
        // The clicked item is sent as the notification body; PopBoxView.ShowTab reads it back as a
        // CardGridItem for the hero menu.
        SendNotification("OPEN_BAG_MENU", source);
    }
}
