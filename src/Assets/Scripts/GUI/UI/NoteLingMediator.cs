/*
 * Runs the ZhuLing screen from PureMVC notifications. Opening takes the hero from the notification
 * body, and both update notifications redraw the view's hero while the screen is open. OnClickBtn
 * routes the view's button names to changing the hero, upgrading, moving the detail panel, or the
 * synthesis panel and its batches. ZhuLing checks the level cap and the stones held against the
 * next level's config before calling the server, then stores the returned stone list and redraws
 * the hero.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// 注灵：用灵石提升武将的注灵等级，也可把低级灵石合成为高级灵石
/// </summary>
public class NoteLingMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "NoteLingMediator";

    NoteLingView view;
    HeroConfig hero;

    public NoteLingMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(NotifyDef.OPEN_NOTELING_VIEW);
        list.Add(NotifyDef.CLOSE_NOTELING_VIEW);
        list.Add(NotifyDef.UPDATE_NOTELING_VIEW);
        list.Add(NotifyDef.UPDATE_ZHULING_BAG);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_NOTELING_VIEW:
                // A null body, or one that is not a HeroConfig, falls back to the role's HeadCard.
                hero = notification.Body as HeroConfig ?? UIDataManager.Instance.HeadCard;
                OpenView();
                ShowHero(hero);
                break;
            case NotifyDef.CLOSE_NOTELING_VIEW:
                CloseView();
                break;
            case NotifyDef.UPDATE_NOTELING_VIEW:
            case NotifyDef.UPDATE_ZHULING_BAG:
                // Updates that arrive before the view exists or while it is closed are ignored.
                if (view != null && isOpen)
                {
                    ShowHero(view.hero);
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("NoteLing", UITool.PanelType.Center);
        baseView = view = new NoteLingView(go);
        // The synthesis panel starts hidden. Only Button_Synthesis shows it, and it calls
        // upDataSingleView first.
        view.synthesisView.SetActive(false);
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    /// <summary>
    /// 显示武将，取背包中的最新数据
    /// </summary>
    void ShowHero(HeroConfig source)
    {
        if (view == null || source == null)
        {
            return;
        }
        // The hero is looked up by _id in the bag, so the view shows the bag's current copy. A
        // hero that is not in the bag is shown as passed.
        var bagHero = UIDataManager.Instance.Bag.Find(a => a._id == source._id);
        view.OnMainCardChange(bagHero ?? source);
    }

    void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Btn0":
                // 更换注灵的武将
                var filterIndex = new List<int>();
                // The current hero's bag index goes to the selection as its filter list. The
                // callback redraws with whatever card view.mainCard holds afterwards.
                filterIndex.Add(UIDataManager.Instance.GetBagIndex(view.hero));
                UITool.OpenBagSelect(filterIndex, null, view.mainCard, BagSelectMediator.Type.BagUpgradeMain,
                    () => ShowHero(view.mainCard.itemVO as HeroConfig));
                break;
            case "Button":
            case "Button_NoteLing":
                ZhuLing();
                break;
            case "MoveBtn":
                view.MoeveDetailPanel();
                break;
            case "Button_Synthesis":
                view.upDataSingleView();
                view.synthesisView.SetActive(true);
                break;
            case "BtnClose":
                view.synthesisView.SetActive(false);
                break;
            case "Btn1_SyOne":
                // Rows 1 to 3 pass 2, 3 or 4 as the first argument. The One and Ten buttons differ
                // only in the second argument, 1 or 10.
                view.sendSingle(2, 1);
                break;
            case "Btn1_SyTen":
                view.sendSingle(2, 10);
                break;
            case "Btn2_SyOne":
                view.sendSingle(3, 1);
                break;
            case "Btn2_SyTen":
                view.sendSingle(3, 10);
                break;
            case "Btn3_SyOne":
                view.sendSingle(4, 1);
                break;
            case "Btn3_SyTen":
                view.sendSingle(4, 10);
                break;
        }
    }

    /// <summary>
    /// 注灵：消耗下一等级所需的灵石
    /// </summary>
    void ZhuLing()
    {
        var source = view.hero;
        if (source == null)
        {
            return;
        }
        // A hidden upgrade button is taken to mean the level is already at its maximum.
        if (!view.showBtn)
        {
            UITool.ShowFloatMsg(Localization.Get("注灵等级已满"), 2);
            return;
        }
        // Reads the config of the next level: at ZhuLingLevel 3 this is level 4, whose Type is the
        // stone level and Count the number of stones needed.
        var config = UIDataManager.Instance.GetZhuLingUpgradeConfig(source.ZhuLingLevel + 1);
        var stones = UIDataManager.Instance.role.ZhuLingStone;
        // Stones are matched by _id against the stone level as text, so Type 2 finds _id "2". No
        // stone list, or no match, counts as not enough.
        var stone = stones == null ? null : stones.Find(a => a._id == config.Type.ToString());
        // For example, holding 4 stones when Count is 5 stops here with the shortage message.
        if (stone == null || stone.Count < config.Count)
        {
            UITool.ShowFloatMsg(string.Format(Localization.Get("{0}级灵石不足"), config.Type), 2);
            return;
        }

        // The loading screen stays up until one of the two callbacks hides it.
        UITool.ShowLoading(true, true);
        Cmds1.Zhuling(source._id, reward =>
        {
            UITool.ShowLoading(false, true);
            UIDataManager.Instance.AddRewardData(reward, true);
            if (reward.ZhuLingStoneListAfter != null)
            {
                // The server's stone list replaces the role's whole list. When it is absent, the
                // old counts stay.
                UIDataManager.Instance.role.ZhuLingStone = reward.ZhuLingStoneListAfter;
            }
            // Redraws by _id from the bag, so the view shows the bag's copy after the reward data
            // has been added.
            ShowHero(source);
            UITool.ShowFloatMsg(Localization.Get("注灵成功"), 2);
            view.buff.Go();
        }, error =>
        {
            UITool.ShowLoading(false, true);
            UITool.ShowFloatMsg(error, 2);
        });
    }
}
