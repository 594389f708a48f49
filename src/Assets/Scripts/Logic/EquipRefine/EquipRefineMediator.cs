/*
 * Opens, closes and re-targets the equipment-refine screen for one hero. On open, the hero comes
 * from the notification body, falling back to UIDataManager's head card; close closes the view;
 * select takes a new hero from the body, hides the hero picker and shows the refine view again.
 * Init builds the view from the "EquipRefine" panel and hands it the current hero. The hero picker
 * is built on the first switch, and its buttons go to the same handler as the refine view's.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// 装备精炼：显示一名武将身上的装备，可切换武将
/// </summary>
public class EquipRefineMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "EquipRefineMediator";

    EquipRefineView view;
    /// <summary>
    /// 选择武将的面板，第一次切换武将时载入
    /// </summary>
    EquipSelectView selectView;
    HeroConfig cardConfig;

    public EquipRefineMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(NotifyDef.OPEN_EquipRefine);
        list.Add(NotifyDef.CLOSE_EquipRefine);
        list.Add(NotifyDef.SELECT_EquipRefine);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_EquipRefine:
                // The `as` cast gives null for a missing body or one that is not a HeroConfig, so
                // both fall back to the head card.
                cardConfig = notification.Body as HeroConfig ?? UIDataManager.Instance.HeadCard;
                // On the first open the view does not exist yet; Init copies cardConfig into it
                // when it builds the view.
                if (view != null)
                {
                    view.cardConfig = cardConfig;
                }
                OpenView();
                break;
            case NotifyDef.CLOSE_EquipRefine:
                CloseView();
                break;
            case NotifyDef.SELECT_EquipRefine:
                // There is no fallback here: a body that is not a HeroConfig sets cardConfig to
                // null, and the view keeps its old hero and is not shown again.
                cardConfig = notification.Body as HeroConfig;
                if (selectView != null)
                {
                    selectView.Show(false);
                }
                if (view != null && cardConfig != null)
                {
                    view.cardConfig = cardConfig;
                    view.Show(true);
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("EquipRefine", UITool.PanelType.Center);
        baseView = view = new EquipRefineView(go);
        view.cardConfig = cardConfig;
        base.Init();
    }

    protected override void Close()
    {
        // The picker is not the mediator's baseView, so it is hidden here before the base close.
        if (selectView != null)
        {
            selectView.Show(false);
        }
        base.Close();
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
            case "SwitchingGeneralsBtn":
                if (selectView == null)
                {
                    selectView = new EquipSelectView(UITool.FindUIGameObject("EquipSelect", UITool.PanelType.Center));
                    // The picker shares this handler, so its Select_Close button arrives in this
                    // same switch.
                    selectView.onClickBtn = OnClickBtn;
                }
                selectView.Show(true);
                break;
            case "Select_Close":
                selectView.Show(false);
                break;
            case "AddBiBtn":
                SendNotification(NotifyDef.OPEN_BUYGOLD_VIEW);
                break;
        }
    }
}
