/*
 * Buy dialog shared by the shop tabs. Show(ShopGoodItem) copies the clicked good into the dialog's
 * own preview item and description, then opens unless the good is already bought. The buy button
 * runs BuyShopGood, which checks three things in turn: VIP level for VIP-only goods, the balance
 * of the currency implied by the source tab, and bag space for card rewards. Any failed check
 * closes the dialog without a request. When all pass, it stores balances for statistics and sends
 * BuyAShopItem. The success callback applies the reward, marks the good bought and redraws the
 * source item. The mask only closes the dialog, and the preview grid opens a hero or fragment
 * detail.
 */
using UnityEngine;
using System;
using Games.GlobeDefine;

public class ShopBuyView : BaseView {

    private GameObject closeBtn;
    private GameObject buyBtn;

    private UILabel descLabel;
    /// <summary>
    /// Preview owned by the dialog, created without data and refilled by ResetItemVO on every Show.
    /// </summary>
    private ShopGoodItem goodItem;

	//购买源头
    private ShopGoodItem sourceItem;

    private ShopItemConfig vo;

	public ShopBuyView(GameObject go):base(go){

	}

    protected override void InitStatic()
    {
        // Mask, BuyBtn and the preview grid all use OnBtnClicked, which tells them apart by
        // GameObject name.
        closeBtn = mTrans.Find("Mask").gameObject;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;

        buyBtn = mTrans.Find("BuyBtn").gameObject;
        MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
		
		descLabel=mTrans.Find("GoodDesc").GetComponent<UILabel>();
	
        goodItem = new ShopGoodItem(mTrans.Find("Item").gameObject,null);
        // The grid's node must be named Grid, or its click matches no case and nothing happens.
        MouseClickEvent.Get(goodItem.goodGrid.cachedGO).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch(source.name)
        {
            case "Mask":
                Show(false);
                break;

            case "BuyBtn":
                BuyShopGood();
                break;
            case "Grid":
                // Hero goods open the hero detail only when Leadership is below 900. Fragment
                // goods open the fragment detail, and any other grid type just closes the dialog.
                if (goodItem.goodGrid.rewardType == RewardGrid.Type.Hero&& goodItem.heroConfig.LvData.Leadership < 900)
                {
                    UITool.ShowCardDetail(goodItem.heroConfig, CardAttributelView.Tab.Atlas);
                }
                else if (goodItem.goodGrid.rewardType == RewardGrid.Type.Fragment)
                {
                    UITool.ShowCardDetail(goodItem.fragmentConfig, CardDetailView.Tab.BagDebris);
                }
                Show(false);
                break;
        }
    }

    public void Show(ShopGoodItem sourceItem)
    {
        this.sourceItem = sourceItem;
        // sourceItem and vo stay set after the dialog closes, and BuyShopGood reads both.
        vo = sourceItem.vo;

        // A bought good opens nothing, and the dialog keeps whatever it showed before.
        if (vo.IsBuy) { return; }
        //开启UI
        goodItem.ResetItemVO(vo);
        descLabel.text = goodItem.showTips;
        Show(true);
    }


    /// <summary>
    /// 购买商店物品
    /// </summary>
    private void BuyShopGood()
    {
        Log.Wsy("购买商店商品：" + vo.ItemName);
        // First check, on the good's own ShopType. A Vip8Num good at VIP 6 shows a message and
        // closes the dialog without a request.
        switch (vo.ShopType)
        {
            case ShopItemType.Vip5Num:
                {
                    int viplv = UIDataManager.Instance.role.RoleInfo.VIP;
                    if (viplv < 5)
                    {
                        UITool.ShowFloatMsg(Localization.Get("要到vip5才能购买"), 2.0f);
                        Show(false);
                        return;
                    }
                    break;
                }
            case ShopItemType.Vip8Num:
                {
                    int viplv = UIDataManager.Instance.role.RoleInfo.VIP;
                    if (viplv < 8)
                    {
                        UITool.ShowFloatMsg(Localization.Get("要到vip8才能购买"), 2.0f);
                        Show(false);
                        return;
                    }
                    break;
                }
        }
        // Second check, on the currency of the tab the good came from (sourceItem.shopType). In
        // the diamond tab, Gold6Num goods are checked against coins instead. Types with no case
        // here skip the balance check.
        switch (sourceItem.shopType)
        {
            case ShopItemType.CoinNum:
                if (UIDataManager.Instance.role.RoleInfo.Coin < vo.Price)
                {
                    UITool.ShowFloatMsg("金币不足", 2.0f);
                    Show(false);
                    return;
                }
                break;
            case ShopItemType.DiamondNum:
                if (vo.ShopType == ShopItemType.Gold6Num)
                {
                    if (UIDataManager.Instance.role.RoleInfo.Coin < vo.Price)
                    {
                        UITool.ShowFloatMsg("金币不足", 2.0f);
                        Show(false);
                        return;
                    }
                }
                else
                {
                    if (UITool.CheckGoldLack(vo.Price, Localization.Get("元宝不足来一发")))
                    {
                        Show(false);
                        return;
                    }
                }
                break;
			case ShopItemType.LilianNum:
				if(UIDataManager.Instance.role.RoleInfo.Lilian<vo.Price){
					UITool.ShowFloatMsg(Localization.Get("历练币不足"),2.0f);
					Show(false);
					return ;
				
				}
				break;
            case ShopItemType.WinNum:
                if (UIDataManager.Instance.role.RoleInfo.WinCount < vo.Price)
                {
                    UITool.ShowFloatMsg(Localization.Get("胜点不足"), 2.0f);
                    Show(false);
                    return;
                }
                break;
            case ShopItemType.PointNum:
                if (UIDataManager.Instance.role.RoleInfo.Point < vo.Price)
                {
                    UITool.ShowFloatMsg(Localization.Get("友情点不足"), 2.0f);
                    Show(false);
                    return;
                }
                break;
            default:
                break;
        }
        // Third check: a card reward is refused when CheckBagFull reports the bag as full.
        RewardForShow rs = UIDataManager.Instance.GetRewardFromString(vo.ItemDesc);
        if (rs.RewardType == RewardType.CardDic && UITool.CheckBagFull(SelectSourceType.BAG))
        {
            Show(false);
            return;
        }
        //购买
        UITool.ShowLoading(true, true);
        // Balances are recorded before the request; LogUserGold and LogUserCoin run in the success
        // callback after the reward is applied.
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 55;
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 55;
        Cmds1.BuyAShopItem((int)sourceItem.shopType,vo._id,vo.ShopType, (RewardConfig param) =>
        {
            UITool.ShowLoading(false, true);
            UIDataManager.Instance.AddRewardData(param, false, true);
            // Once marked bought, a later click on this good makes Show return early.
            vo.IsBuy = true;
            sourceItem.Update();
            StatisticsManager.Instance.LogUserGold();
            StatisticsManager.Instance.LogUserCoin();
            UITool.ShowFloatMsg(Localization.Get("购买成功"), 2.0f);
            if (sourceItem.shopType == ShopItemType.DiamondNum)
            {
                // Cost is recorded only for purchases made from the diamond tab.
                StatisticsManager.Instance.Cost();
            }
        }, null);
        // Closes the dialog right after sending, without waiting for the server reply.
        Show(false);

    }
}
