/*
 * Shows the shop that costs win points as a scrolling grid of goods cells. WinShopView reads the
 * goods list from UIDataManager, fetching it from the server on the first show if it is absent. It
 * keeps only goods allowed at the role's level, sorts them, and hands them to a ClipView that
 * builds a ShopGoodItem for each one through CreateItem. Clicking a cell passes it to buyView. The
 * refresh button asks for confirmation, requests a new list, and rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One shop cell: UpdateItemVO stores the config and parses its reward string, and Update draws the
/// price, tags and reward icon from both.
/// </summary>
public class ShopGoodItem:BaseItem
{
	public ShopItemType shopType;
    public ShopItemConfig vo;
    public RewardGrid goodGrid;
    /// <summary>
    /// These three fields are filled by Update from the reward type. They keep their previous
    /// values when a config lookup returns null.
    /// </summary>
    public FragmentConfig fragmentConfig;
	public HeroConfig heroConfig;
    public string showTips;

    UILabel name;
    UILabel costNum;
    UISprite costIcon;
    UISprite selledTag;
    UISprite hotTag;
    RewardForShow reward;

    public ShopGoodItem(GameObject go, object itemVO) : base(go, itemVO) { }

    /// <summary>
    /// Child components are found by fixed paths under the cell, so renaming a child in the prefab
    /// breaks these lookups.
    /// </summary>
    protected override void InitStatic()
    {
        base.InitStatic();

        goodGrid = new RewardGrid(mTrans.Find("Grid").gameObject);
        name = mTrans.Find("Name").GetComponent<UILabel>();
        costNum = mTrans.Find("Cost_icon/Num").GetComponent<UILabel>();
        costIcon = mTrans.Find("Cost_icon").GetComponent<UISprite>();
        selledTag = mTrans.Find("SelledTag").GetComponent<UISprite>();
        hotTag = mTrans.Find("HotTag").GetComponent<UISprite>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // With the `as` cast, a config of another type leaves vo null and keeps any earlier
        // reward, and Update then draws nothing.
        vo = itemVO as ShopItemConfig;
        if (vo != null)
        {
            reward = UIDataManager.Instance.GetRewardFromString(vo.ItemDesc);
        }
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            // TNumber 0 clears the tag and 1 to 3 pick a sprite. Any other value leaves the
            // previous sprite in place.
            switch (vo.TNumber)
            {
                case 0:
                    hotTag.spriteName = string.Empty;
                    break;
                case 1:
                    hotTag.spriteName = "1折";
                    break;
                case 2:
                    hotTag.spriteName = "5折";
                    break;
                case 3:
                    hotTag.spriteName = "8折";
                    break;
            }

            costNum.text = vo.Price.ToString();
            selledTag.alpha = vo.IsBuy ? 1 : 0;
            // Bought goods are dimmed: Color.gray * 0.7f gives (0.35, 0.35, 0.35, 0.7), so the
            // alpha is scaled too.
            goodGrid.iconSprite.color = vo.IsBuy ? Color.gray * 0.7f : Color.white;
            // The ShopType enum value is used as an index into Language.ShopTypeIcon, so the enum
            // order and the array order must match.
            costIcon.spriteName = Language.ShopTypeIcon[(int)vo.ShopType];
            name.text = vo.ItemName;

            string key;
            int num;

            // Each case draws only the first entry of its reward collection. An empty collection
            // makes ToList()[0] throw.
            switch (reward.RewardType)
            {
                case RewardType.FragDic:
                    key = reward.FragDic.Keys.ToList()[0];
                    num = reward.FragDic.Values.ToList()[0];
                    fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(key);
                    if (fragmentConfig != null)
                    {
                        showTips = fragmentConfig.ShowTips;
                        goodGrid.SetInfo(fragmentConfig, 0, false);
                    }
                    break;
                case RewardType.CardDic:
                    // The card key has the form name plus face, split on either an ASCII or a
                    // full-width comma. For example, "Name,3" gives key "Name" and face 3. A
                    // missing face part throws IndexOutOfRange, and a non-numeric one throws
                    // FormatException.
                    string[] fkey = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                    key = fkey[0];
                    int face = Convert.ToInt32(fkey[1]);
                    heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(key, face);
                    if (heroConfig != null)
                    {
                        showTips = heroConfig.BaseData.ShowTips;
                        goodGrid.SetInfo(heroConfig, 0, false);
                    }
                    break;
                case RewardType.ZhuLingStone:
                    key = reward.ZhuLingStoneList.Keys.ToList()[0];
                    num = reward.ZhuLingStoneList.Values.ToList()[0];
                    ZhuLingStoneConfig zhulingStone = UIDataManager.Instance.GetZhuLingConfig(key);
                    if (zhulingStone != null)
                    {
                        showTips = zhulingStone.ShowTips;
                        goodGrid.SetInfo(zhulingStone, 0, false);
                    }
                    break;
                case RewardType.Equip:
                    key = reward.EquipDic.Keys.ToList()[0];
                    num = reward.EquipDic.Values.ToList()[0];
                    EquipmentConfig equip = DataReader.GetEquipByName(key);
                    if (equip != null)
                    {
                        // In equipment descriptions, semicolons become line breaks for the tip.
                        // Fragment descriptions below are used as they are.
                        showTips = equip.Desc.Replace(";", "\n");
                        goodGrid.SetInfo(equip, false, 0, false);
                    }
                    break;
                case RewardType.EquipFrag:
                    key = reward.EquipFragDic.Keys.ToList()[0];
                    num = reward.EquipFragDic.Values.ToList()[0];
                    EquipmentConfig equipFrag = DataReader.GetEquipByName(key);
                    if (equipFrag != null)
                    {
                        showTips = equipFrag.Desc;
                        goodGrid.SetInfo(equipFrag, true, 0, false);
                    }
                    break;
                case RewardType.Fatigue:
                    // Fatigue and diamond rewards have no config of their own, so the item name
                    // serves as the tip and the amount comes straight from the reward.
                    showTips = vo.ItemName;
                    goodGrid.SetInfo(RewardType.Fatigue, reward.Fatigue);
                    break;
                case RewardType.Diamond:
                    showTips = vo.ItemName;
                    goodGrid.SetInfo(RewardType.Diamond, reward.Diamond);
                    break;
            }
        }
    }
}

/// <summary>
/// Panel for the win-point shop. Its data lives in UIDataManager, and this view only caches what it
/// needs for display.
/// </summary>
public class WinShopView:BaseView
{
    GameObject refreshBtn;                              //刷新按钮
	public ShopBuyView buyView;                             //购物窗口

    UILabel moneyLabel;                                 //胜点数量
    UILabel freeLabel;                                  //免费刷新次数
    ClipView clipView;                                  //剪裁容器

    List<ShopItemConfig> list;                          //商品列表
    BuyTimesRecord buyTimes;                            //免费刷新记录
    /// <summary>
    /// Makes sure the first Show loads data only once. It is reset when the fetch fails, so the
    /// next Show tries again.
    /// </summary>
    bool Init = false;
    /// <summary>
    /// Starts at -1 so that the first rebuild never matches a real level.
    /// </summary>
    int curlv = -1;
    /// <summary>
    /// freeTimes and price are set only by UpdateData and stay 0 until it runs.
    /// </summary>
    int freeTimes = 0;                                  //免费刷新次数
    int price = 0;                                      //刷新价格

    public WinShopView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        moneyLabel = mTrans.Find("Gold_icon/Shengdian_lab").GetComponent<UILabel>();
        Transform trans = mTrans.Find("Refresh");
        freeLabel = trans.Find("FreeLabel").GetComponent<UILabel>();
        refreshBtn = trans.Find("Refresh_Btn").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.onClickItem = OnShopItemClick;
        clipView.createItem = CreateItem;

        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 3;
    }
    protected void OnShopItemClick(BaseItem source)
    {
        // Every cell comes from CreateItem, so the cast always gives a ShopGoodItem.
        buyView.Show(source as ShopGoodItem);
    }
    /// <summary>
    /// 创建克隆
    /// </summary>
    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        ShopGoodItem item = new ShopGoodItem(itemGO, itemVO);
        item.shopType = ShopItemType.WinNum;
        return item;
    }

    static System.Action<string> DoAfterUnityNoUIThread_action;
    void OnClickRefreshBtn(GameObject ob)
    {
        // A free refresh only needs confirmation. A paid refresh first compares the price with the
        // win points: with price 50 and 30 points, only the "not enough" message shows and no
        // dialog opens.
        if (freeTimes > 0)
        {
            MsgBox.Instance.Show(EnterRefresh, string.Empty, Localization.Get("确定免费刷新吗？"), Localization.Get("确定"), Localization.Get("取消"));
        }
        else
        {
            if (price > UIDataManager.Instance.role.RoleInfo.WinCount)
            {
                UITool.ShowFloatMsg(Localization.Get("胜点不足")); 
                return;
            }
            MsgBox.Instance.Show(EnterRefresh, string.Empty, Localization.Get("确定花费") + price + Localization.Get("胜点刷新吗？"), Localization.Get("确定"), Localization.Get("取消"));
        }
    }
    void EnterRefresh(bool isClick)
    {
        // isClick is true when the player confirms the dialog. Cancelling does nothing.
        if (isClick)
        {
            UITool.ShowLoading(true);
            Cmds1.UpdateShopItemList(ShopItemType.WinNum, (ShopItemListConfig param) =>
            {
                // The refreshed list replaces the stored one, and GoodShow(true) then rebuilds the
                // grid even when the level has not changed.
                UIDataManager.Instance.WinShopItemConfigDictionary = param.ShopItemList[ShopItemType.WinNum];
                UIDataManager.Instance.AddRewardData(param.Reward, false, true);
                GoodShow(true);     //刷新所有
                UITool.ShowLoading(false);
            }, null);
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(refreshBtn, 1).onClick = OnClickRefreshBtn;
        base.AddEvent();
    }

    public void UpdateData()
    {
        // The dictionary indexer throws if the role has no record for free refreshes. For example,
        // MaxTime 3 and CurrentTime 1 leave 2 free refreshes.
        buyTimes = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.FreeShopRefleshCostByWin];
        price = DataReader.GetShopConfig(BuyShopItemType.ShopRefleshCostByWin.ToString()).currPrice;
        freeTimes = buyTimes.MaxTime - buyTimes.CurrentTime;
        freeLabel.text = Localization.Get("免费刷新：  ") + freeTimes.ToString();
        moneyLabel.text = UIDataManager.Instance.role.RoleInfo.WinCount.ToString();
    }

    public void GoodShow(bool refresh = false)
    {
        // With no cached goods there is nothing to draw. GetWinShopDic fills the cache and calls
        // this method again.
        if (UIDataManager.Instance.WinShopItemConfigDictionary == null)
        {
            return;
        }
        // The point label is updated before the level check, so it stays current even when the
        // grid is not rebuilt.
        moneyLabel.text = UIDataManager.Instance.role.RoleInfo.WinCount.ToString();
        // The goods are copied into a new list, so the filtering and sorting below never change
        // the list stored in UIDataManager.
        list = new List<ShopItemConfig>(UIDataManager.Instance.WinShopItemConfigDictionary[ShopItemType.WinNum].ToArray());
        int lv = UIDataManager.Instance.role.RoleInfo.Level;
        // For example, with the role still at level 10, curlv 10 and refresh false, the method
        // returns without rebuilding the grid.
        if (lv == curlv && !refresh)
        {
            return;
        }
        curlv = lv;
        // A good appears only once the role reaches its MinLevel: at level 10, an item with
        // MinLevel 12 is hidden.
        list = list.FindAll(a => a.MinLevel <= lv);
        list.Sort(DataSort.SortShopItemByPos);
        clipView.ResetAllItem(list);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Data is loaded only on the first show. Later shows rely on GoodShow and UpdateData
            // being called elsewhere.
            if (!Init)
            {
                if (UIDataManager.Instance.WinShopItemConfigDictionary != null)
                {
                    GoodShow(true);
                }
                else if (UIDataManager.Instance.WinShopItemConfigDictionary == null)
                {
                    GetWinShopDic();
                }
                Init = true;
            }
        }
    }

    public void GetWinShopDic()
    {
        // The loading indicator stays up until the request either succeeds or fails.
        UITool.ShowLoading(true);
        Cmds1.GetShopItemList(ShopItemType.WinNum, (ShopItemListConfig param) =>
        {
            // The whole response and the WinNum goods list are stored, so later GoodShow calls can
            // read from the cache without another request.
            UIDataManager.Instance.WinShopItemListConfig = param;
            UIDataManager.Instance.WinShopItemConfigDictionary = param.ShopItemList[ShopItemType.WinNum];
            UITool.ShowLoading(false);
            GoodShow(true);
        }, (error) =>
        {
            UITool.ShowLoading(false);
            Init = false;
        });
    }
}
