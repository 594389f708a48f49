/*
 * Drives a shared popup that shows one of five tabs: the head-card hero menu, the hero, part and
 * part-equip sort choices, or a sell-card confirmation. Notifications and the public Open...Sort
 * methods set currTab, and notifications also set vo; Open copies both into the view before it
 * opens. Each tab's buttons report back here by name. Sort choices close the popup and call the
 * callback the opener supplied. The sell tab sends the sale to the server and updates the role and
 * bag, and the menu tab leads to other panels.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class PopBoxMediator : BaseMediator
{

    public const string MEDIATOR_NAME = "PopBoxMediator";
    public static PopBoxMediator Instance;

    private PopBoxView view;
    private PopBoxView.Tab currTab = PopBoxView.Tab.HeroMenu;
    private HeroCardSort sortCallback = null;
    private PartCardSort partSortCallback = null;
    private PartCardSort partEquipSortCallback = null;
    /// <summary>
    /// Notification body handed to the view: a CardGridItem for the hero menu, or a
    /// BagCardView.SellView for selling.
    /// </summary>
    private object vo;

    /// <summary>
    /// Reused list of bag indices passed to the bag selection opened from the hero menu.
    /// </summary>
    private List<int> filterIndex = null;

    private DebrisCardSortType sortType;

    public PopBoxMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        this._uiLayer = UIManager.Layer.Fourth;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("OPEN_BAG_MENU");
        list.Add("OPEN_SELLCARD");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        // Both notifications open the view once the tab is chosen; the body is kept here for Open
        // to pass on.
        vo = notification.Body;
        switch (notification.Name)
        {
            case "OPEN_BAG_MENU":
                currTab = PopBoxView.Tab.HeroMenu;
                break;
            case "OPEN_SELLCARD":
                currTab = PopBoxView.Tab.SellCard;
                break;
        }
        OpenView();
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("PopBox", UITool.PanelType.Center);
        baseView = view = new PopBoxView(go);
        this.recordLast = false;
        base.Init();
    }

    protected override void Open()
    {
        // Copied before base.Open, so that when the view is shown, ShowTab uses this tab and body.
        view.currTab = currTab;
        view.vo = vo;
        base.Open();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
        view.heroMenu.onClickBtn = OnClickMenuBtn;
        view.heroSort.onClickBtn = OnClickHeroSortBtn;
        view.partSort.onClickBtn = OnClickPartSortBtn;
        view.partEquipSort.onClickBtn = OnClickPartEquipSortBtn;
        view.sellCard.onClickBtn = OnClickSellCardBtn;
    }

    private void OnClickSellCardBtn(string source)
    {
        switch (source)
        {
            case "Cannel":
                this.Close();
                break;
            case "SellBtn":
                // The coin balance before the sale and the coin type are recorded for
                // StatisticsManager, which logs the coin change after the server replies.
                UITool.ShowLoading(true, true);

                StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
                StatisticsManager.Instance.CoinType = 8;
                
                // Sends the selected card ids. In the reply, the role info is replaced, and each
                // sold card returns its equipment before it is removed from the bag. The role and
                // bag views are then told to refresh, and the loading indicator is hidden.
                Cmds.SellCards(view.sellCard.sellIDs, (data) =>
                {
                    UIDataManager.Instance.role.RoleInfo = data;

                    List<HeroConfig> list = view.sellCard.sellList;
                    for (int i = 0, length = list.Count; i < length; i++)
                    {
                        UIDataManager.Instance.role.BackEquipment(list[i]);
                        UIDataManager.Instance.Bag.Remove(list[i]);
                    }
                    SendNotification("UPDATE_ROLE_INFO");
                    SendNotification("UPDATE_BAG");

                    this.Close();

                    UITool.ShowLoading(false, true);

                    StatisticsManager.Instance.LogUserCoin();
                });
                break;
        }
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Mask":
                this.Close();
                break;
        }
    }

    private void OnClickMenuBtn(string source)
    {
        // The popup closes first for every choice, including an Item0 click that the level check
        // refuses.
        Close();
        switch (source)
        {
            case "Close":
                break;
            case "Item0":
                {
                    // The head-card selection needs level 6 or above; at level 5 or below only a
                    // message is shown.
                    if (UIDataManager.Instance.role.RoleInfo.Level <= 5)
                    {
                        UITool.ShowFloatMsg(Localization.Get("该功能未开启,6级后开放！"));
                        return;
                    }


                    if (filterIndex == null)
                    {
                        filterIndex = new List<int>();
                    }
                    filterIndex.Clear();
                    // The bag index of the card currently in the clicked hero item goes into the
                    // filter. With no card, the filter stays empty.
                    if (view.heroMenu.heroItem.vo != null)
                    {
                        filterIndex.Add(UIDataManager.Instance.GetBagIndex(view.heroMenu.heroItem.vo));
                    }
                    // The clicked hero item is passed along with the HeadCard type;
                    // PlayerInfoMediator listens to that item's onVOChange.
                    UITool.OpenBagSelect(filterIndex, null, view.heroMenu.heroItem, BagSelectMediator.Type.HeadCard);

                    break;
                }
            case "Item1":
                {
                    break;
                }
            case "Item2":
                SendNotification("OPEN_SYSTEM");
                break;
            case "Item3":
                SendNotification("OPEN_ATLAS_VIEW");
                break;
        }
    }

    private HeroCardSortType lastCardSortType;
    private HeroCardSortType cardSortType;
    private void OnClickHeroSortBtn(string source)
    {
        switch (source)
        {
            case "Country":
                cardSortType = HeroCardSortType.Country;
                break;
            case "Quality":
                cardSortType = HeroCardSortType.Quality;
                break;
            case "Career":
                cardSortType = HeroCardSortType.Career;
                break;
            case "CollectTime":
                cardSortType = HeroCardSortType.CollectTime;
                break;
            case "Fight":
                cardSortType = HeroCardSortType.Fight;
                break;
            case "Attack":
                cardSortType = HeroCardSortType.Attack;
                break;
        }
        // Choosing the sort already in effect does nothing and leaves the popup open. Otherwise
        // the popup closes, the callback receives the new type, and it becomes the last type.
        if (lastCardSortType != cardSortType)
        {
            Close();
            if (sortCallback != null)
                sortCallback(cardSortType);
            lastCardSortType = cardSortType;
        }
    }

    /// <summary>
    /// Starts at Count, matching OpenPartCardSort's default.
    /// </summary>
    private DebrisCardSortType lastPartCardSortType = DebrisCardSortType.Count;
    private DebrisCardSortType partCardSortType;
    private void OnClickPartSortBtn(string source)
    {
        switch (source)
        {
            case "Country":
                partCardSortType = DebrisCardSortType.Country;
                break;
            case "Quality":
                partCardSortType = DebrisCardSortType.Quality;
                break;
            case "Career":
                partCardSortType = DebrisCardSortType.Career;
                break;
            case "Count":
                partCardSortType = DebrisCardSortType.Count;
                break;
            case "Fight":
                partCardSortType = DebrisCardSortType.Fight;
                break;
            case "Attack":
                break;
        }
        if (lastPartCardSortType != partCardSortType)
        {
            Close();
            if (partSortCallback != null)
                partSortCallback(partCardSortType);
            lastPartCardSortType = partCardSortType;
        }
    }

    private DebrisCardSortType lastPartEquipSortType = DebrisCardSortType.Count;
    private DebrisCardSortType partEquipSortType;
    private void OnClickPartEquipSortBtn(string source)
    {
        switch (source)
        {
            case "Quality":
                partEquipSortType = DebrisCardSortType.Quality;
                break;
            case "Count":
                partEquipSortType = DebrisCardSortType.Count;
                break;
        }
        if (lastPartEquipSortType != partEquipSortType)
        {
            Close();
            if (partEquipSortCallback != null)
                partEquipSortCallback(partEquipSortType);
            lastPartEquipSortType = partEquipSortType;
        }
    }

    /// <summary>
    /// Storing type as the last sort makes a click on the active sort a no-op. key is the enum
    /// name, for example CollectTime, which is the same string the sort buttons' switch uses.
    /// </summary>
    public void OpenHeroCardSort(HeroCardSort callback, HeroCardSortType type = HeroCardSortType.CollectTime)
    {
        this.sortCallback = callback;
        this.lastCardSortType = type;
        currTab = PopBoxView.Tab.HeroSort;
        OpenView();
        string key = type.ToString();
        view.heroSort.SetDefault(key);
    }

    /// <summary>
    /// Same flow as OpenHeroCardSort, for part cards, with Count as the default sort.
    /// </summary>
    public void OpenPartCardSort(PartCardSort callback, DebrisCardSortType type = DebrisCardSortType.Count)
    {
        this.sortType = type;
        this.lastPartCardSortType = type;
        this.partSortCallback = callback;
        currTab = PopBoxView.Tab.PartSort;
        OpenView();
        string key = type.ToString();
        view.partSort.SetDefault(key);
    }

    /// <summary>
    /// Same flow as OpenPartCardSort, for the part-equip tab, whose buttons offer only Quality and
    /// Count.
    /// </summary>
    public void OpenPartEquipSort(PartCardSort callback, DebrisCardSortType type = DebrisCardSortType.Count)
    {
        this.partEquipSortCallback = callback;
        this.lastPartEquipSortType = type;
        currTab = PopBoxView.Tab.PartEquipSort;
        OpenView();
        string key = type.ToString();
        view.partEquipSort.SetDefault(key);
    }

    /// <summary>
    /// Callback supplied by the opener of a hero sort tab, called with the chosen type.
    /// </summary>
    public delegate void HeroCardSort(HeroCardSortType type);

    public delegate void PartCardSort(DebrisCardSortType type);

}
