/*
 * Friend-point shop tab. It lists friend-point goods allowed at the role's level, three per row,
 * shows the point balance and the free refresh count, and hands a clicked good to the shared buy
 * dialog. The list is cached in UIDataManager.FriendnShopItemConfigDictionary. On the first Show
 * it is drawn from that cache, or fetched with GetShopItemList while the cache is still null. The
 * refresh button asks for confirmation, free while free refreshes remain and otherwise for price
 * points; UpdateShopItemList then replaces the cache and forces a redraw. UpdateData must run
 * before the refresh button is used, since it alone sets freeTimes and price.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;

public class FriendShopView:BaseView
{
    /// <summary>
    /// Assigned by NewShopView, which gives the same ShopBuyView to all four tabs; it must be set
    /// before any good is clicked.
    /// </summary>
    public ShopBuyView buyView;

    //刷新按钮
    private GameObject refreshBtn;

    //金钱数量
    private UILabel moneyLabel;

    //免费刷新次数
    private UILabel freeLabel;

    //每个商品子项
    private ClipView clipView;

    //商品列表
    private List<ShopItemConfig> list;
    private List<int> flashtimes = new List<int>() { 7, 12, 18 };


    //buyTimes 记录
    private BuyTimesRecord buyTimes;

    //是否已经显示过
    private bool Init;

    //免费刷新次数
    private int freeTimes;

    //价格
    private int price;

    //当前刷新等级
    private int curlv=-1;

    public FriendShopView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        moneyLabel = mTrans.Find("Gold_icon/Fiend_lab").GetComponent<UILabel>();
        Transform t = mTrans.Find("Refresh");
        freeLabel = t.Find("FreeLabel").GetComponent<UILabel>();
        refreshBtn = t.Find("Refresh_Btn").gameObject;

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.onClickItem = OnShopItemClick;
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 3;
    }

    

    protected void OnShopItemClick(BaseItem source)
    {
        // The cast gives null for a non-ShopGoodItem, but every item here comes from CreateItem,
        // which builds ShopGoodItem.
        buyView.Show(source as ShopGoodItem);
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        ShopGoodItem item = new ShopGoodItem(itemGO, itemVO);
        // Tags the good as a friend-point good, so ShopBuyView checks the role's Point balance
        // against its price.
        item.shopType = ShopItemType.PointNum;
        return item;
    }

    private void OnClickRefreshBtn(GameObject ob)
    {

        // freeTimes is the value from the last UpdateData; at 0 or below, the refresh costs price
        // points.
        if (freeTimes > 0)
        {
            MsgBox.Instance.Show(EnterRefresh, string.Empty, Localization.Get("确定免费刷新吗？"), Localization.Get("确定"), Localization.Get("取消"), true);
        }
        else
        {
            // The balance is checked before any dialog opens, so a short balance shows only a
            // two-second float message.
            if(price> UIDataManager.Instance.role.RoleInfo.Point){
				UITool.ShowFloatMsg(Localization.Get("友情点不足"),2.0f);
				return ;
			}
			MsgBox.Instance.Show(EnterRefresh, string.Empty, Localization.Get("确定花费") + price + Localization.Get("友情点刷新吗？"), Localization.Get("确定"), Localization.Get("取消"), true);
		}
    }

    private void EnterRefresh(bool isClick)
    {

        // Only a confirmed dialog sends the refresh request.
        if (isClick)
        {
            UITool.ShowLoading(true, true);
            Cmds1.UpdateShopItemList(ShopItemType.PointNum, (ShopItemListConfig param) =>
            {
                // Stores the new list and applies param.Reward, then passes true so GoodShow
                // rebuilds even though the level is unchanged.
                UIDataManager.Instance.FriendnShopItemConfigDictionary = param.ShopItemList[ShopItemType.PointNum];
                UIDataManager.Instance.AddRewardData(param.Reward, false, true);
                GoodShow(true);
                UITool.ShowLoading(false, true);
            }, null);
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(refreshBtn).onClick = OnClickRefreshBtn;
        base.AddEvent();
    }

    /// <summary>
    /// 刷新界面数据
    /// </summary>
    public void UpdateData()
    {
        // Free refreshes left are max minus used: MaxTime 3 and CurrentTime 1 give 2. Price is the
        // configured cost of a paid refresh.
        buyTimes = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.FreeShopRefleshCostByPoint];
        price = DataReader.GetShopConfig(BuyShopItemType.ShopRefleshCostByPoint.ToString()).currPrice;
        freeTimes = buyTimes.MaxTime - buyTimes.CurrentTime;
        freeLabel.text = Localization.Get("免费刷新：  ") + freeTimes.ToString();
        moneyLabel.text = UIDataManager.Instance.role.RoleInfo.Point.ToString();
    }
    /// <summary>
    /// 显示商品
    /// </summary>
    public void GoodShow(bool refresh = false)
    {
        // Returns quietly until the list has been fetched, so callers need not check first.
        if (UIDataManager.Instance.FriendnShopItemConfigDictionary == null) { return; }

        int lv = UIDataManager.Instance.role.RoleInfo.Level;
        // Skips the rebuild when the level is unchanged and no refresh was asked for. curlv starts
        // at -1, so the first call still draws even with refresh false.
        if (lv == curlv && refresh == false) { return; }
        curlv = lv;
        moneyLabel.text = UIDataManager.Instance.role.RoleInfo.Point.ToString();
        // The list is copied into a new List, so the filter and sort below leave the cached data
        // untouched.
        list = new List<ShopItemConfig>(UIDataManager.Instance.FriendnShopItemConfigDictionary[ShopItemType.PointNum].ToArray());
        // Keeps goods whose MinLevel is at or below the role level; at level 10, a good with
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
            // Only the first Show draws or fetches; later Shows keep the grid as it was, and new
            // data arrives through the mediator's calls.
            if (!Init)
            {
                if (UIDataManager.Instance.FriendnShopItemConfigDictionary != null)
                {
                    GoodShow(true);
                }
                else if (UIDataManager.Instance.FriendnShopItemConfigDictionary == null)
                {
                    GetFriendShopDic();
                }
            }
            // Set even while a fetch is in flight, so repeated Shows send no duplicate request;
            // the error callback clears it so the next Show retries.
            Init = true;
        }
    }

    /// <summary>
    /// 获取商店数据
    /// </summary>
    public void GetFriendShopDic()
    {
        UITool.ShowLoading(true, true);
        Cmds1.GetShopItemList(ShopItemType.PointNum, (ShopItemListConfig param) =>
        {
            // Caches both the whole response and this shop's list before drawing, since GoodShow
            // reads the list from UIDataManager.
            UIDataManager.Instance.FriendShopItemListConfig = param;
            UIDataManager.Instance.FriendnShopItemConfigDictionary = param.ShopItemList[ShopItemType.PointNum];
            UITool.ShowLoading(false, true);
            GoodShow(true);
        }, (string error) =>
        {
            // On failure the overlay is still removed and Init is reset, so the next Show fetches
            // again.
            UITool.ShowLoading(false, true);
            Init = false;
        });
    }
}
