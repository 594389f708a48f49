/*
 * Lets the player pick heroes from the bag for one of five purposes given by sourceType. The pick
 * fills either one target item or, in multi-select mode, a list of target items. A caller sets
 * sourceType and the target fields, then calls SetFilter, which copies the bag, drops heroes that
 * may not appear for that purpose and tags the heroes matching the filter as used. The
 * OPEN_BAG_SELECT notification then shows the view, and Open sorts the list and seeds the
 * multi-selection from the current targets. Card and button clicks come back through OnClickItem
 * and OnBtnClicked, which write choices into the targets and close; Close clears the tags left on
 * the shared HeroConfig objects and runs selectCallback.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包，选择武将界面
/// </summary>
public class BagSelectMediator : BaseMediator
{
    public enum Type
    {
        HeadCard,       // 队长
        BagEvolve,      // 背包，进化
        BagUpgradeMain, // 背包，强化，主卡
        BagUpgradeMaterial, // 背包，强化，材料卡
        SelectMajor //出战武将
    }

    /// <summary>
    /// Points at the most recently constructed instance.
    /// </summary>
    public static BagSelectMediator Instance;
    public const string MEDIATOR_NAME = "BagSelectMediator";

    /// <summary>
    /// Read by SetFilter, Open, Close and OnClickItem to choose filtering, sort order, title and
    /// click rules, so it must be set before SetFilter is called.
    /// </summary>
    public Type sourceType;
    /// <summary>
    /// Target slots for multi-select. Its Count sets the selection limit, and Btn_Confirm writes
    /// the chosen heroes into it in order. It is also searched in single mode when an already-used
    /// material card is clicked.
    /// </summary>
    public List<BaseItem> targetItemList; // 多选模式
    /// <summary>
    /// Slot that receives the one hero picked in single mode; when the panel is dismissed, null is
    /// passed to its onVOChange instead.
    /// </summary>
    public BaseItem targetItem; // 单选模式
    /// <summary>
    /// Invoked from Close, if set, whether the panel was confirmed or dismissed.
    /// </summary>
    public VoidDelegate selectCallback;  
    /// <summary>
    /// Scratch list reused by OnClickItem to test a trial material selection against the upgrade
    /// level cap.
    /// </summary>
    private List<HeroConfig> lastSelectList = new List<HeroConfig>();

    //= = = = = = = = = = = = = = = = = = = = 

    private BagSelectView view;
    /// <summary>
    /// Copy of the bag with the heroes excluded for the current sourceType removed.
    /// </summary>
    private List<HeroConfig> data;
    /// <summary>
    /// Sorted copy of data handed to the view, so sorting never reorders data itself.
    /// </summary>
    private List<HeroConfig> _data; // 排序

    /// <summary>
    /// Heroes currently held by targetItemList, given to the view as the starting multi-selection.
    /// </summary>
    private List<HeroConfig> selectList;    // 非空时，直接加载选中
    /// <summary>
    /// Heroes that SetFilter tagged as used, kept so Close can clear their tips and flags.
    /// </summary>
    private List<HeroConfig> filterList;

    /// <summary>
    /// Bag indices to tag as used. For the two upgrade source types, its first element also names a
    /// bag index to hide, with -1 meaning none in the material case.
    /// </summary>
    private List<int> filterIndex;
    /// <summary>
    /// Card ids to tag as used, matched against HeroConfig.CardId.
    /// </summary>
    private List<string> filterCardId;

    /// <summary>
    /// Read by Open, Close and the click handlers; set only through SetFilter.
    /// </summary>
    private bool isMulti = false; // 是否开启批量模式
    
    //= = = = = = = = = = = = = = = = = = = = 

    public BagSelectMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Fourth;

        data = new List<HeroConfig>();
        _data = new List<HeroConfig>();

        selectList = new List<HeroConfig>();
        filterList = new List<HeroConfig>();
    }

    // 设置来源，加载过滤列表
    public void SetFilter(List<int> filterIndex, List<string> filterCardId, bool isMulti = false)
    {
        // Stores the filter for FilterFun and Open. data is then rebuilt from the bag on every
        // call, so removals from an earlier call don't carry over.
        this.filterIndex = filterIndex;
        this.filterCardId = filterCardId;
        this.isMulti = isMulti;

        filterList.Clear();

        data.Clear();
        data.AddRange(UIDataManager.Instance.Bag);
        HeroConfig o;
        // Each case walks data by index. Removing an entry shifts the next one into slot i, so i
        // is stepped back to look at that slot again.
        switch (sourceType)
        {
            case Type.HeadCard: // 援助
                for (int i = 0; i < data.Count; i++)
                {
                    o = data[i];

                    if(o.LvData.Leadership>900) //神将不显示
                    {
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // Matching heroes are tagged as used and recorded in filterList. All others
                    // get their tags cleared, because these HeroConfig objects come from the
                    // shared bag list and other pick flows also set tags on them.
                    if (FilterFun(o))
                    {
                        o.tips = Localization.Get("援助");
                        o.isUsed = true;
                        filterList.Add(o);
                    }
                    else
                    {
                        o.tips = string.Empty;
                        o.isUsed = false;
                    }
                }
                break;
            case Type.BagUpgradeMaterial: // 强化
                for (int i = 0; i < data.Count; i++)
                {
                    o = data[i];

                    // Hides locked heroes, heroes with a non-zero OnZhen, the hero at bag index
                    // filterIndex[0] unless that value is -1, and the current head card. && binds
                    // tighter than ||, so the -1 test guards only the index comparison.
                    if (o.Locked || o.OnZhen != 0 || (filterIndex[0] != (-1) && UIDataManager.Instance.GetBagIndex(o) == filterIndex[0] || o == UIDataManager.Instance.HeadCard))
                    {
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    if (FilterFun(o))
                    {
                        o.tips = "已选";
                        o.isUsed = true;
                        filterList.Add(o);
                    }
                    else
                    {
                        o.tips = string.Empty;
                        o.isUsed = false;
                    }
                }
                break;
            case Type.BagUpgradeMain:   // 强化，批量模式
                for (int i = 0; i < data.Count; i++)
                {
                    o = data[i];

                    // Hides the hero at bag index filterIndex[0].
                    if (UIDataManager.Instance.GetBagIndex(o) == filterIndex[0])
                    {
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    if (FilterFun(o))
                    {
                        o.tips = "已选";
                        o.isUsed = true;
                        filterList.Add(o);
                    }
                    else
                    {
                        o.tips = string.Empty;
                        o.isUsed = false;
                    }
                }
                break;
            case Type.SelectMajor: //选择上阵出战武将
                for (int i = 0; i < data.Count; i++)
                {
                    o = data[i];

                    if (o.LvData.Leadership > 900) //神将不显示
                    {
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // Set to 1 here and reset to 0 in Close for every hero left in data.
                    o.defaultTextType = 1;
                    if (FilterFun(o))
                    {
                        o.tips = Localization.Get("已上阵");
                        o.isUsed = true;
                        filterList.Add(o);
                    }
                    else
                    {
                        o.tips = string.Empty;
                        o.isUsed = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// True when the hero's bag index is in filterIndex or its CardId is in filterCardId; a null
    /// list is skipped. For example, filterIndex {2, 5} matches the heroes at bag indices 2 and 5.
    /// </summary>
    private bool FilterFun(HeroConfig o)
    {
        // 位置
        if (filterIndex != null)
        {
            for (int i = 0; i < filterIndex.Count; i++)
            {
                if (filterIndex[i] == UIDataManager.Instance.GetBagIndex(o))
                {
                    return true;
                }
            }
        }
        // cardId
        if (filterCardId != null)
        {
            for (int i = 0; i < filterCardId.Count; i++)
            {
                if (o.CardId == filterCardId[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Besides opening and closing, listens for the battle guide notification so it can place a
    /// pointer while the view exists.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> result = new List<string>();
        result.Add("OPEN_BAG_SELECT");
        result.Add("CLOSE_BAG_SELECT");
        result.Add("ADD_BATTILE_GUILD");
        return result;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_BAG_SELECT":
                OpenView();
                break;
            case "CLOSE_BAG_SELECT":
                {
                    CloseView();
                    break;
                }
            case "ADD_BATTILE_GUILD":
                {
                    // Ignored until the view exists, because the pointer is attached to
                    // view.cachedGO.
                    if (view != null)
                    {
                        addNewGuild();
                    }
                    break;
                }
        }
    }

    //= = = = = = = = = = = = = = = = = = = = 

    protected override void Init()
    {
        go = UITool.FindUIGameObject("BagSelect", UITool.PanelType.Center);
        baseView = view = new BagSelectView(go);
        recordLast = false;
        base.Init();
    }

    protected override void Open()
    {
        // Picks the initial sort: leadership for the lineup, Attack2 for upgrade materials and
        // Attack otherwise. Each sort rebuilds the view's items.
        if (sourceType == Type.SelectMajor)
        {
            HeroCardSort(HeroCardSortType.Leader);
        }
        else if (sourceType == Type.BagUpgradeMaterial)  //强化默认选中力量品质倒序
        {
            HeroCardSort(HeroCardSortType.Attack2);
        }
        else
        {
            HeroCardSort(HeroCardSortType.Attack);
        }
        
        view.titleLabel.text = sourceType == Type.HeadCard ? "援助武将" : "选择武将";

        // 多选模式
        view.isMulti = isMulti;
        // In multi-select the limit equals the number of target slots, and heroes already in those
        // slots start selected; for example, 5 slots with 2 filled open as 2/5.
        if (isMulti)
        {
            view.multiModeView.countMax = targetItemList.Count;
            GetSelectList();
            view.multiModeView.ResetMulti(selectList);
        }

        base.Open();
    }

    protected override void Close()
    {
        if (sourceType == Type.SelectMajor)
        {
            // Undoes the defaultTextType of 1 that SetFilter gave each lineup hero.
            for (int i=0,len=data.Count;i<len; i++)
            {
                data[i].defaultTextType = 0;
            }
        }

        // 多选模式
        if (isMulti)
        {
            // Clears tags on the heroes still selected in the view. This also runs after
            // Btn_Confirm, which has already cleared the tags on the heroes it stored.
            view.multiModeView.ClearSelect();
        }

        // Clears the tags SetFilter placed, since these HeroConfig objects stay in the shared bag
        // after the panel closes.
        for (int i = 0, len = filterList.Count; i < len; i++)
        {
            HeroConfig o = filterList[i];
            o.tips = string.Empty;
            o.isUsed = false;
            o.isSelected = false;
        }

        if(selectCallback!=null)
        {
            selectCallback();
        }

        base.Close();
    }
    

    //　将已选武将从过滤列表中取出
    private void GetSelectList()
    {
        // Marks every hero held by a target slot as selected and collects it. Slots whose itemVO
        // is not a HeroConfig, including empty ones, are skipped.
        selectList.Clear();
        for (int i = 0, len = targetItemList.Count; i < len; i++)
        {
            HeroConfig o = targetItemList[i].itemVO as HeroConfig;
            if (o != null)
            {
                o.tips = "已选";
                o.isUsed = true;
                o.isSelected = true;
                selectList.Add(o);
            }
        }
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
        view.clipView.onClickItem = OnClickItem;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
            case "Mask":
                // In single mode, dismissing passes null to the target item's onVOChange callback,
                // if one is set; multi mode leaves the targets as they were.
                if (!isMulti)
                {
                    if (targetItem.onVOChange != null)
                    {
                        targetItem.onVOChange(null);
                    }
                }
                Close();
                break;
            case "Btn_Filter":
                // Opens the sort popup with CollectTime as its default and HeroCardSort as the
                // callback that re-sorts the list.
                PopBoxMediator.Instance.OpenHeroCardSort(HeroCardSort, HeroCardSortType.CollectTime);
                break;
            case "Btn_Confirm":
                // 刷新目标数据
                int count = view.multiModeView.selectList.Count;
                for (int i = 0, len = targetItemList.Count; i < len; i++)
                {
                    HeroConfig o = null;
                    if (i < count)
                    {
                        o = view.multiModeView.selectList[i];
                        o.tips = string.Empty;
                        o.isSelected = false;
                        o.isUsed = false;
                    }
                    targetItemList[i].ResetItemVO(o);
                }
                Close();
                break;
        }
    }

    private void OnClickItem(BaseItem source)
    {
        // 选中，未选中
        HeroConfig o = source.itemVO as HeroConfig;
        AudioTool.PlaySound("SelectCard.mp3");
        if (isMulti)
        {
            // Clicking a selected card deselects it; otherwise the card is added only while the
            // count is under countMax.
            if (view.multiModeView.selectList.Contains(o))
            {
                o.isSelected = false;
                o.tips = string.Empty;
                o.isUsed = false;
                source.ResetItemVO(o);
                view.multiModeView.selectList.Remove(o);
            }
            else if (view.multiModeView.selectList.Count < view.multiModeView.countMax)
            {
                // For upgrade materials, the current picks plus this card are passed to the
                // upgrade view's level check. A failed check rejects the card with a message. The
                // trial list is rebuilt on each check.
                if (sourceType == Type.BagUpgradeMaterial && !o.isSelected)  // 在强化模式下，强化等级不能达到上限
                {
                    lastSelectList.Clear();
                    lastSelectList.AddRange(view.multiModeView.selectList);
                    lastSelectList.Add(o);
                    if (!CardAttributeMediator.Instance.view.cardUpgradeView.checkReachMaxLv(lastSelectList))
                    {
                        UITool.ShowFloatMsg(Localization.Get("强化等级达到上限"), 2);
                        return;
                    }
                    lastSelectList.Remove(o);
                }
                o.isSelected = true;
                o.tips = "已选";
                o.isUsed = true;
                source.ResetItemVO(o);
                view.multiModeView.selectList.Add(o);

                // Quality of 7 or more only adds a warning; the card stays selected.
                int quality = o.LvData.Quality;
                if (quality >= 7)
                {
                    UITool.ShowFloatMsg(Localization.Get("您选择了一张品级为四星以上的卡"), 2);
                }
            }
            else
            {
                // At the limit, the card's toggle is switched back off and the click returns
                // early, skipping the count update and the guide removal below.
                source.toggleValue = false;
                UITool.ShowFloatMsg(Localization.Get("已达多选上限"), 2);
                return;
            }
            view.multiModeView.UpdateCount();
        }
        else
        {
            // 单选模式
            if (o != null && o.isUsed)
            {
                // A used card can't be picked in single mode, except an upgrade material. Clicking
                // a used material frees the target slot that holds it and leaves the panel open.
                if (sourceType != Type.BagUpgradeMaterial)
                {
                    return;
                }

                for (int i = 0, len = targetItemList.Count; i < len; i++)
                {
                    if (o == (targetItemList[i].itemVO as HeroConfig))
                    {
                        targetItemList[i].ResetItemVO(null);
                        break;
                    }
                }
            }
            else
            {
                //===========================   低于20级的不能选择 

                if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
                {
                    // In EXPERIENCE mode, a hero whose record in the first LilianCardInfoConfig
                    // list has HP 0 or less is refused; a hero with no record passes this check.
                    if (DataSource.LilianCardInfoConfig.Count > 0)
                    {
                        List<LiLianCardInfoConfig> list = DataSource.LilianCardInfoConfig[0];
                        LiLianCardInfoConfig lcardInfoConfig = list.Find(a => a._id == o._id);
                        if (lcardInfoConfig != null)
                        {
                            if (lcardInfoConfig.HP <= 0)
                            {
                                UITool.ShowFloatMsg(Localization.Get("已阵亡武将不能选择"), 2);
                                return;
                            }
                        }
                    }

                    // Level 20 itself is allowed.
                    if (o.Level < 20)
                    {
                        UITool.ShowFloatMsg(Localization.Get("武将等级不足20级不能选择"), 2);
                        return;
                    }
                    targetItem.ResetItemVO(o);
                }
                else
                {
                    //领导力不足
                    if (sourceType == Type.SelectMajor)
                    {
                        // Refuses the pick when the card's leadership plus
                        // DataSource.LeaderValueCurrent exceeds the role's limit. For example,
                        // with limit 100 and current 80, a card of 25 gives 105 and is refused,
                        // while a card of 20 gives exactly 100 and passes.
                        if (o.LvData.Leadership + DataSource.LeaderValueCurrent > UIDataManager.Instance.role.RoleInfo.Leadership)
                        {
                            UITool.ShowFloatMsg(Localization.Get("领导力不足"), 2);
                            return;
                        }
                    }
                    targetItem.ResetItemVO(o);
                }


                // Reached only after a pick has been stored in targetItem.
                Close();
            }
          
        }

        // Removes the guide pointer after every handled click that doesn't return early.
        NewGuildManager.Instance.removeGuild(view.cachedGO, true);
    }

    private void HeroCardSort(HeroCardSortType type)
    {
        // Sorts a fresh copy of data and hands it to the view, which rebuilds its items; also used
        // as the callback of the sort popup.
        _data.Clear();
        _data.AddRange(data);
        DataSort.SortHeroCard(_data, type);
        view.dataSource = _data;
    }

    private void addNewGuild()
    {
        // Places a pointer on the panel at fixed local positions for BATTLE_Step5 and
        // BATTLE_Step8; other steps add nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step5)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(648, -94, 0), 3, 1.5f);
        }
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step8)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(322, -94, 0), 3, 1.5f);
        }
    }
}
