/*
 * Lilian-coin shop tab. It lists Lilian goods in a three-per-row grid, shows the Lilian balance
 * and the free refresh count, and opens the shared buy dialog for a clicked good. The list is
 * cached in UIDataManager.LilianShopItemConfigDictionary. The first Show draws from that cache, or
 * calls GetShopItemList while it is null. A refresh needs confirmation, costs nothing while free
 * refreshes remain and otherwise costs price Lilian coins, and swaps the cache through
 * UpdateShopItemList. UpdateData has to run before a refresh click, as it sets freeTimes and
 * price.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;

public class LilianShopView:BaseView
{
    /// <summary>
    /// Set by NewShopView to the one dialog shared by all tabs.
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


    //buyTimes 记录
    private BuyTimesRecord buyTimes;

    //是否已经显示过
    private bool Init;

    //免费刷新次数
    private int freeTimes;

    //价格
    private int price;


    public LilianShopView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        moneyLabel = mTrans.Find("Gold_icon/Shengdian_lab").GetComponent<UILabel>();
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
        // The cast succeeds for every item, since CreateItem only makes ShopGoodItem.
        buyView.Show(source as ShopGoodItem);
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        ShopGoodItem item = new ShopGoodItem(itemGO, itemVO);
        // Makes ShopBuyView compare the role's Lilian balance with the good's price.
        item.shopType = ShopItemType.LilianNum;
        return item;
    }

    private void OnClickRefreshBtn(GameObject ob)
    {

        // A free refresh skips the balance check entirely.
        if (freeTimes > 0)
        {
            MsgBox.Instance.Show(EnterRefresh, string.Empty, Localization.Get("确定免费刷新吗？"), Localization.Get("确定"), Localization.Get("取消"), true);
        }
        else
        {
            // A paid refresh with too few coins shows a two-second message and opens no dialog; an
            // equal balance is enough.
            if(price> UIDataManager.Instance.role.RoleInfo.Lilian){
				UITool.ShowFloatMsg(Localization.Get("历练币不足"),2.0f);
				return ;
			}
			MsgBox.Instance.Show(EnterRefresh, string.Empty, Localization.Get("确定花费") + price + Localization.Get("历练币刷新吗？"), Localization.Get("确定"), Localization.Get("取消"), true);
		}
    }

    private void EnterRefresh(bool isClick)
    {

        // A cancelled dialog sends nothing.
        if (isClick)
        {
            UITool.ShowLoading(true, true);
            Cmds1.UpdateShopItemList(ShopItemType.LilianNum, (ShopItemListConfig param) =>
            {
                // The new list and the returned reward are stored before GoodShow, so the redraw
                // uses fresh data.
                UIDataManager.Instance.LilianShopItemConfigDictionary = param.ShopItemList[ShopItemType.LilianNum];
                UIDataManager.Instance.AddRewardData(param.Reward, false, true);
                GoodShow();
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
        buyTimes = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.FreeShopRefleshCostByLiLian];
        price = DataReader.GetShopConfig(BuyShopItemType.ShopRefleshCostByLiLian.ToString()).currPrice;
        // Free refreshes left are max minus used: MaxTime 2 and CurrentTime 0 give 2.
        freeTimes = buyTimes.MaxTime - buyTimes.CurrentTime;
        freeLabel.text = Localization.Get("免费刷新：  ") + freeTimes.ToString();
        moneyLabel.text = UIDataManager.Instance.role.RoleInfo.Lilian.ToString();
    }
    /// <summary>
    /// 显示商品
    /// </summary>
    public void GoodShow()
    {
        // Reads the cache without a null check, so it must be set before the call. The copy keeps
        // the sort off the cached list, and no level filter is applied.
        List<ShopItemConfig> list = new List<ShopItemConfig>(UIDataManager.Instance.LilianShopItemConfigDictionary[ShopItemType.LilianNum].ToArray());
        list.Sort(DataSort.SortShopItemByPos);
        clipView.ResetAllItem(list);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Drawing or fetching happens only on the first Show; later Shows reuse the grid.
            if (!Init)
            {
                if (UIDataManager.Instance.LilianShopItemConfigDictionary != null)
                {
                    GoodShow();
                }
                else if (UIDataManager.Instance.LilianShopItemConfigDictionary == null)
                {
                    GetLilianShopDic();
                }
            }
            // Marked even while a fetch is pending, which blocks a second request; the error
            // callback undoes it.
            Init = true;
        }
    }

    /// <summary>
    /// 获取商店数据
    /// </summary>
    public void GetLilianShopDic()
    {
        UITool.ShowLoading(true, true);
        Cmds1.GetShopItemList(ShopItemType.LilianNum, (ShopItemListConfig param) =>
        {
            // Stores the full response and this tab's list; GoodShow then reads the list back from
            // UIDataManager.
            UIDataManager.Instance.LilianShopItemListConfig = param;
            UIDataManager.Instance.LilianShopItemConfigDictionary = param.ShopItemList[ShopItemType.LilianNum];
            UITool.ShowLoading(false, true);
            GoodShow();
        }, (string error) =>
        {
            // On error the overlay goes away and Init is cleared, so the next Show fetches again.
            UITool.ShowLoading(false, true);
            Init = false;
        });
    }
}
