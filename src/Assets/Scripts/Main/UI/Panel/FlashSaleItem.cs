/*
 * Shows one flash-sale offer in a scroll list and handles buying it. UpdateItemVO takes a
 * FlashSale and turns its reward string into a typed reward. Update then fills the stock, old
 * price, current price and name labels and sets the reward grid according to the reward type. The
 * buy button checks diamonds and, for card rewards, bag space before sending a purchase request by
 * the offer's id. On success the reward is added to the player's data, and the whole panel is
 * refreshed when the response carries a new sale list and the panel is open.
 */
using UnityEngine;
using System.Linq;
using System;
public class FlashSaleItem:BaseItem
{
    public GameObject BtnBuy;
    public UILabel DesCount;
    public UILabel DesOldCost;
    public UILabel DesCurrentCost;
    public UILabel DesName;
    public RewardGrid goodGrid;
    public FragmentConfig fragmentConfig;
    public HeroConfig heroConfig;
    private FlashSale vo;
    private RewardForShow reward;
    public FlashSaleItem( GameObject go, object itemVO )
        : base(go,itemVO)
    {

    }
    protected override void InitStatic()
    {
        DesCount = mTrans.Find("DesCount").GetComponent<UILabel>();
        BtnBuy = mTrans.Find("Btn_Buy").gameObject;
        DesOldCost = mTrans.Find("DesOldCost").GetComponent<UILabel>();
        DesCurrentCost = mTrans.Find("DesCurrentCost").GetComponent<UILabel>();
        DesName = mTrans.Find("DesName").GetComponent<UILabel>();
        goodGrid = new RewardGrid(mTrans.Find("Grid").gameObject);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // reward is resolved from vo.RewardName before the base update, since Update switches on
        // it.
        vo = itemVO as FlashSale;
        if (vo != null)
        {
            reward = UIDataManager.Instance.GetRewardFromString(vo.RewardName);
        }
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        DesCount.text = vo.StockNum.ToString();
        DesOldCost.text = vo.RawPrice.ToString();
        DesCurrentCost.text = vo.DicPrice.ToString();
        DesName.text = vo.Name;
        string RewardName;
        string[] typearray;
        int cost;
        // Each dictionary-based reward shows only its first key; reward types with no case leave
        // the grid as it was.
        switch (reward.RewardType)
        {
            case RewardType.FragDic:
                RewardName = reward.FragDic.Keys.ToList()[0];
                fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(RewardName);
                if (fragmentConfig != null) {
                    this.goodGrid.SetInfo(fragmentConfig, vo.Num, true);
                }
                break;
            case RewardType.CardDic:
                // Card keys hold a name and a cost separated by an ASCII or full-width comma; e.g.
                // "Name,3" gives name Name and cost 3. Convert.ToInt32 throws FormatException if
                // the second part is not a number.
                typearray = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }
                , StringSplitOptions.RemoveEmptyEntries);
                RewardName = typearray[0];
                cost = Convert.ToInt32(typearray[1]);
                heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(RewardName,cost);
                if (heroConfig != null) {
                    this.goodGrid.SetInfo(heroConfig, vo.Num, true);
                }
                break;
            case RewardType.ZhuLingStone:
                RewardName = (reward.ZhuLingStoneList.Keys.ToList())[0];
                ZhuLingStoneConfig zhuling = UIDataManager.Instance.GetZhuLingConfig(RewardName);
                if (zhuling != null)
                {
                    this.goodGrid.SetInfo(zhuling, vo.Num, true);
                }
                break;
            case RewardType.Equip:
                RewardName = (reward.EquipDic.Keys.ToList())[0];
                EquipmentConfig equip = DataReader.GetEquipByName(RewardName);
                if (equip != null)
                {
                    this.goodGrid.SetInfo(equip, false, vo.Num, true);
                }
                break;
            // Uses the same equipment lookup as Equip and differs only by passing true as the
            // second argument.
            case RewardType.EquipFrag:
                RewardName = (reward.EquipFragDic.Keys.ToList())[0];
                EquipmentConfig equipfrag = DataReader.GetEquipByName(RewardName);
                if (equipfrag != null)
                {
                    this.goodGrid.SetInfo(equipfrag, true, vo.Num, true);
                }
                break;
            // Currency-like rewards show only the count with a fixed icon sprite.
            case RewardType.WinCount:
                this.goodGrid.SetInfo(vo.Num, string.Empty);
                UITool.SetItemIcon(goodGrid.iconSprite, "shengdian", goodGrid.iconBg);
                break;
            case RewardType.Coin:
                this.goodGrid.SetInfo(vo.Num, string.Empty);
                UITool.SetItemIcon(goodGrid.iconSprite, "new_coin", goodGrid.iconBg);
                break;
            case RewardType.LiLian:
                this.goodGrid.SetInfo(vo.Num, string.Empty);
                UITool.SetItemIcon(goodGrid.iconSprite, "lilianbi", goodGrid.iconBg);
                break;
            case RewardType.Fatigue:
                this.goodGrid.SetInfo(vo.Num, string.Empty);
                UITool.SetItemIcon(goodGrid.iconSprite, "tili", goodGrid.iconBg);
                break;
            case RewardType.Diamond:
                this.goodGrid.SetInfo(vo.Num, string.Empty);
                UITool.SetItemIcon(goodGrid.iconSprite, "new_yuanbao", goodGrid.iconBg);
                break;
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(BtnBuy).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
    }
    private void OnBtnClicked(GameObject source)
    {
        //click event
        if (UIDataManager.Instance.role.RoleInfo.Diamond < vo.DicPrice)
        {
            UITool.ShowFloatMsg("元宝不足", 2F);
            return;
        }
        // Only card rewards need a free bag slot, and they need one.
        if (reward.RewardType == RewardType.CardDic && UITool.CheckBagFull(1))
        {
            UITool.ShowFloatMsg("背包格不足", 2F);
            return;
        }
        UITool.ShowLoading(true, true);
        // The loading overlay stays on until either callback hides it.
        Cmds1.HandleBuyFlashSaleById(vo._id, delegate(RewardConfig param)
        {
            UITool.ShowLoading(false, true);
            //购买道具
            UIDataManager.Instance.AddRewardData(param);
            // The response may carry an updated sale list; it replaces the panel's list and
            // rebuilds the items only when the panel exists.
            if ((param.FlashSaleList!=null)&&(FlashSaleMediator.Instance.view!=null))
            {
                FlashSaleMediator.Instance.view.FlashSaleConfig = param.FlashSaleList;
                FlashSaleMediator.Instance.view.RefreshView();
            }
            UITool.ShowFloatMsg(Localization.Get("购买成功"), 2F);
        }, delegate(string error)
        {
            UITool.ShowLoading(false, true);
            // Failures show the server's error text in a message box whose callback does nothing.
            MsgBox.Instance.Show(delegate(bool b) { 
            
            }, "", error, Localization.Get("确定"));
        });
    }
}
