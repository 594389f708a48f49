/*
 * Shows the player's hero cards in a three-column scrolling grid and can switch it into a sell
 * mode, where cards are picked and priced and then passed on for sale. Setting dataSource splits
 * the cards into in-use and unused lists and sorts both. It then builds two display lists: _data,
 * with in-use cards first, and sellData, with only unused, unlocked cards. The isSell flag decides
 * which list the grid shows, whether item toggles are enabled and whether the nested SellView is
 * visible; SellView holds the picked cards and their summed price. InitStatic must run before any
 * property setter, since the setters write to the labels and sprite it looks up.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagCardView : BaseView
{
    public StringDelegate onClickBtn;

    public SellView sellDetail;
    public ClipView clipView;
    /// <summary>
    /// Full card list from dataSource; FindUsedCard rebuilds unUsedCards and usedCards from it.
    /// </summary>
    private List<HeroConfig> mData;
    private List<HeroConfig> unUsedCards;
    private List<HeroConfig> usedCards;
	/// <summary>
	/// Grid list outside sell mode: usedCards followed by unUsedCards, rebuilt by HeroCardSort.
	/// </summary>
	private List<HeroConfig> _data = new List<HeroConfig>();
    /// <summary>
    /// Cards offered in sell mode: unUsedCards minus any with Locked set, so in-use and locked
    /// cards can't be picked.
    /// </summary>
    private List<HeroConfig> sellData = new List<HeroConfig>();

    private GameObject filterBtn;
    private GameObject sellBtn;

    private GameObject cancelBtn;
    private GameObject selectBtn;
    private GameObject addGridBtn;

    private UILabel titleLabel;
    private UILabel countLabel;
    private UISprite sellBtnSp;

    private GameObject itemGO;
    private GameObject countGO;
	
	private HeroCardSortType sortType;
    /// <summary>
    /// Show reads and flips this to choose between scrolling to the top and keeping the scroll
    /// position; OnClickBagItem clears it when it opens a card detail.
    /// </summary>
    private bool scrollToTop = true;

    public BagCardView(GameObject go) : base(go)
    {
        mData = new List<HeroConfig>();
        unUsedCards = new List<HeroConfig>();
        usedCards = new List<HeroConfig>();
        sellData = new List<HeroConfig>();
    }

    private bool _isSell = false;
    public bool isSell
    {
        get { return _isSell; }
        set 
        {
            // Acts only on a change, so setting the same value again does not drop a selection in
            // progress.
            if (_isSell != value)
            {
                _isSell = value;
                sellBtnSp.spriteName = isSell ? "确定出售" : "出售卡牌";
                countGO.SetActive(!_isSell);
                sellDetail.Show(_isSell);
                // Entering or leaving sell mode drops every picked card and zeroes the count and
                // price.
                ResetSell();
                if (_isSell){
                    clipView.ResetAllItem(sellData);
                }else
                    clipView.ResetAllItem(_data);
               
            }
        }
    }

    public List<HeroConfig> dataSource
    {
        set
        {
            mData = value;
            // Shows the card count over the capacity, with color tags when the bag is overfull.
            // For example, 52 cards with CountMax 50 gives [ff0000]52[-]/50, while 40 cards gives
            // 40/50.
            countLabel.text = (mData.Count > clipView.CountMax ? "[ff0000]" + mData.Count + "[-]" : mData.Count.ToString()) + "/" + clipView.CountMax;
            // The lists are rebuilt first, and then any selection made on the old data is
            // discarded.
            UpdateData();
            ResetSell();
        }
    }

    public int bagGridCount
    {
        set
        {
            // Changing the capacity rewrites the same label, so the overfull coloring follows the
            // new limit.
            clipView.CountMax = value;
            countLabel.text = (mData.Count > clipView.CountMax ? "[ff0000]" + mData.Count + "[-]" : mData.Count.ToString()) + "/" + clipView.CountMax;
        }
    }

    protected override void InitStatic()
    {
        countGO = mTrans.Find("Count").gameObject;
        countLabel = mTrans.Find("Count/Label").GetComponent<UILabel>();
        addGridBtn = mTrans.Find("Count/Btn_Add").gameObject;

        filterBtn = mTrans.Find("Btn_Filter").gameObject;
        sellBtn = mTrans.Find("Btn_Sell").gameObject;
        sellBtnSp = sellBtn.transform.Find("Sprite").GetComponent<UISprite>();
        cancelBtn = mTrans.Find("SellDetails/Btn_Cancel").gameObject;
        selectBtn = mTrans.Find("SellDetails/Btn_Select").gameObject;

        // Grid cells are built through CreateItem, three per row.
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(15, 20);
        clipView.MaxPerLine = 3;

        sellDetail = new SellView(mTrans.Find("SellDetails").gameObject);
        itemGO = mTrans.Find("ClipView/Item").gameObject;

        // Applied directly because the isSell setter ignores a value equal to the current one, so
        // it would never draw the initial false state.
        sellBtnSp.spriteName = isSell ? "确定出售" : "出售卡牌";
        countGO.SetActive(!_isSell);
        sellDetail.Show(_isSell);
    }

    /// <summary>
    /// Factory handed to ClipView for each grid cell; every new cell starts unchecked.
    /// </summary>
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        CardGridItem item = new CardGridItem(itemGO, itemVO);
        item.toggleValue = false;
        return item;
    }

    protected override void AddEvent()
    {
        // All five buttons share one handler that dispatches on the GameObject name, so the scene
        // object names must match the case labels in OnBtnClicked.
        MouseClickEvent.Get(addGridBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(sellBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(selectBtn).onClick = OnBtnClicked;

        clipView.onClickItem = OnClickBagItem;
    
        // The template cell's toggle starts disabled; cell toggles are enabled only in sell mode,
        // through ResetSell and UpdateData.
        itemGO.GetComponent<UIToggle>().enabled = false;
    }
    
    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Add":
              UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyMaxBag);
            ShopConfig shopItemsConifg = DataReader.GetShopConfig(BuyShopItemType.BuyMaxBag.ToString());
            // The purchase goes ahead only if the player confirms this box, through
            // EnterRefrashBtn.
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, string.Format(Localization.Get("确定花费 [ff0000]{0} [-]元宝购买 [00ff00]{1}[-]个 {2}?"), shopItemsConifg.currPrice, shopItemsConifg.effectValue, shopItemsConifg.effect), Localization.Get("确定"), Localization.Get("取消"));
                break;
            case "Btn_Filter":
                // The popup starts from the current sortType and reports the chosen order back
                // through HeroCardSort.
                PopBoxMediator.Instance.OpenHeroCardSort(HeroCardSort, sortType);
                break;
            case "Btn_Sell":
                // The first press enters sell mode. A press while selling sends the SellView
                // itself with OPEN_SELLCARD, or shows a message when nothing is picked.
                if (isSell)
                {
                    if (sellDetail.selectList.Count > 0)
                        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_SELLCARD", sellDetail);
                    else
                        UITool.ShowFloatMsg("请选择要出售的卡牌", 2.0f);
                }
                else isSell = true;
                break;
            case "Btn_Cancel":
                isSell = false;
                break;
            case "Btn_Select":
                OneKeySelect();
                break;
        }
    }

    private void OneKeySelect()
    {
        // One-key pick takes every sellable card whose BaseData.ShowValue is below 3.
        List<HeroConfig> canSellHero = sellData.FindAll(delegate (HeroConfig a)
        {
            return a.BaseData.ShowValue < 3;
        });
     
        // The selection is rebuilt from scratch, so repeated presses give the same count and price
        // instead of adding twice.
        sellDetail.selectList.Clear();
        sellDetail.Price = 0;
        for (int i = 0, d = canSellHero == null ? 0 : canSellHero.Count; i < d; i++)
        {
            HeroConfig hcon = canSellHero[i];
            int quality = hcon.LvData.Quality;
            // Sale value is Worth × Level × (Quality + 1); for example, Worth 10, Level 5 and
            // Quality 2 give 10 × 5 × 3 = 150. OnClickBagItem uses the same formula, so the total
            // stays consistent when cards are then toggled by hand.
            int value = hcon.LvData.Worth * hcon.Level * (quality +1);
            hcon.isSelected = true;
            sellDetail.selectList.Add(hcon);
            sellDetail.Price += value;
        }
        // Redraws the sell grid so the newly set isSelected flags appear.
        clipView.ResetAllItem(sellData);
        sellDetail.Count = sellDetail.selectList.Count;
    }

    private void EnterRefrashBtn(bool isClick)
    {
        // Callback from the purchase confirm box; false means the player declined.
        if (isClick == false)
        {
            return;
        }
        RefreshData();
    }

    private void RefreshData()
    {
        ShopConfig shopItemsConifg = DataReader.GetShopConfig(BuyShopItemType.BuyMaxBag.ToString());
        // A true result from CheckGoldLack stops the purchase before any request is sent.
        if (UITool.CheckGoldLack(shopItemsConifg.currPrice, Localization.Get("元宝不足来一发")))
            return;
        BuyData buyData = new BuyData()
        {
            BuyShopItemType = shopItemsConifg._id,
        };
        // On success, the reward is added to the local data, the loading indicator is hidden and a
        // success message is shown.
        Cmds1.BuyShopItem(buyData, delegate (RewardConfig param) 
        {
            UIDataManager.Instance.AddRewardData(param);
            UITool.ShowLoading(false);
            UITool.ShowFloatMsg(Localization.Get("购买成功"));
        }
        , null);
    }

    private void OnClickBagItem(BaseItem source)
    {
        // Empty grid cells carry no item data; their toggle is forced back off and the click does
        // nothing else.
        if (source.itemVO == null)
        {
            source.toggleValue = false;
            return;
        }
        HeroConfig hcon = source.itemVO as HeroConfig;
		if (isSell)
        {
            int quality = hcon.LvData.Quality;
            int value = hcon.LvData.Worth * hcon.Level * (quality+ 1);
            // Clicking a picked card unpicks it and subtracts the same value it added, so toggling
            // a card twice leaves the price unchanged.
            if (sellDetail.selectList.Contains(hcon))
            {
                hcon.isSelected = false;
                sellDetail.selectList.Remove(hcon);
                sellDetail.Price -= value;
            }
            else
            {
                hcon.isSelected = true;
                sellDetail.selectList.Add(hcon);
                sellDetail.Price += value;
                if (quality >= 7)//星級7是4星卡
                    UITool.ShowFloatMsg(Localization.Get("您选择了一张品级为四星以上的卡"), 2.0f);
            }

            sellDetail.Count = sellDetail.selectList.Count;
        }
		else
		{			
            // Outside sell mode, cards below quality 3 only get a message. Among the rest, only
            // cards with Leadership under 900 open the detail view on the Equipment tab.
            if (hcon.LvData.Quality < 3)
            {
                UITool.ShowFloatMsg(Localization.Get("战斗力只有5"), 2.0f);
                return;
            }
            if (hcon.LvData.Leadership < 900)
            {
                UITool.ShowCardDetail(source.itemVO, CardAttributelView.Tab.Equipment);
                // The next Show then keeps the scroll position instead of jumping to the top.
                scrollToTop = false;
                NewGuildManager.Instance.removeGuild(cachedGO, true);
            }
		}
    }

    private void HeroCardSort(HeroCardSortType type)
    {
        sortType = type;
        // Only the ShangZhen order re-splits the cards here; other orders reuse the lists from the
        // last FindUsedCard.
        if(type == HeroCardSortType.ShangZhen)
            FindUsedCard();
        DataSort.SortHeroCard(unUsedCards, type);
        DataSort.SortHeroCard(usedCards, type);
        sellData.Clear();
        sellData.AddRange(unUsedCards);
        // Locked cards are removed in place. The i-- rechecks the index the next card has shifted
        // into, so two locked cards in a row are both dropped.
        for (int i = 0; i < sellData.Count; i++)
        {
            if (sellData[i].Locked)
            {
                sellData.RemoveAt(i);
                i--;
            }
        }
         _data.Clear();
        _data.AddRange(unUsedCards);
        // In-use cards go in front, so the grid lists them, head card first, ahead of the unused
        // ones.
        _data.InsertRange(0, usedCards);
        // Only the list for the current mode is drawn; the other stays ready for when isSell
        // changes.
        if(_isSell){
            clipView.ResetAllItem(sellData);
        }
        else{
        clipView.ResetAllItem(_data);
        }
    }

    public void SetTitle(string title)
    {
    }

    private void UpdateData()
    {
        FindUsedCard();
        HeroCardSort(sortType);
        // Cell toggles are usable only in sell mode.
        for (int i = 0, d = clipView.itemList.Count; i < d; i++)
        {
            BaseItem item = clipView.itemList[i];
            item.toggleEnabled = isSell;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Before the panel appears, clears isUsed and restores the in-use tip text on the
            // cards from the last split.
            for (int i = 0, d = usedCards.Count; i < d; i++)
            {
                HeroConfig cardvo = usedCards[i];
                cardvo.isUsed = false;
                cardvo.tips = Localization.Get("已上阵");
            }
            //重置援助卡的提示文字
            if (UIDataManager.Instance.HeadCard != null)
            {
                UIDataManager.Instance.HeadCard.tips = Localization.Get("援助");
            }
            // The flag flips on each show. True scrolls to the top and clears it; false refreshes
            // in place, keeps the position and sets the flag back to true.
            if (scrollToTop)
            {
                scrollToTop = false;
                clipView.ScrollValue = 0.0f;
            }
            else
            {
                scrollToTop = true;
                clipView.Refresh();
            }
            // Each show leaves sell mode; this changes anything only if the view was left in sell
            // mode.
            isSell = false;
        }
    }

    /// <summary>
    /// Matches every cell toggle to the mode and empties the SellView selection; it runs on every
    /// mode change and whenever new data arrives.
    /// </summary>
    public void ResetSell()
    {
        for (int i = 0, d = clipView.itemList.Count; i < d; i++)
        {
            BaseItem item = clipView.itemList[i];
            item.toggleEnabled = isSell;
        }
        sellDetail.ResetSell();
    }

    private void FindUsedCard()
    {

        unUsedCards.Clear();
        usedCards.Clear();

        // Every card is reclassified and its isUsed flag cleared. The head card goes to the front
        // of usedCards, on-team cards are appended after it, and the rest go to unUsedCards with
        // empty tips.
        for (int i = 0, d = mData.Count; i < d; i++)
        {
            HeroConfig cardvo = mData[i];
            cardvo.isUsed = false;
			if(cardvo.OnZhen != 0)
			{
				
                if (UIDataManager.Instance.HeadCard == cardvo)
                {
                    cardvo.tips = Localization.Get("援助");
                    usedCards.Insert(0, cardvo);
                }
                else
                {
                    cardvo.tips = Localization.Get("已上阵");
                    usedCards.Add(cardvo);
                }
			}
			else
			{
                // The head card counts as in use even when OnZhen is 0, which keeps it out of
                // sellData.
                if (UIDataManager.Instance.HeadCard == cardvo)
                {
                    cardvo.tips = Localization.Get("援助");
                    usedCards.Insert(0, cardvo);
                }
                else
                {
                    cardvo.tips = string.Empty;
                    unUsedCards.Add(cardvo);
                }
			}
        }
    }
    
    /// <summary>
    /// Footer panel of sell mode that holds the picked cards and shows their count and total price.
    /// BagCardView writes selectList, Price and Count directly, and the same instance is sent with
    /// OPEN_SELLCARD.
    /// </summary>
    public class SellView : BaseView
    {
        public List<HeroConfig> selectList;
        private UILabel countLabel;
        private UILabel priceLabel;
        private int _price;

        public SellView(GameObject go)
            : base(go)
        {
            selectList = new List<HeroConfig>();
        }

        /// <summary>
        /// Write-only and only updates the label, so callers must keep it in step with
        /// selectList.Count.
        /// </summary>
        public int Count
        {
            set
            {
                countLabel.text = value.ToString();
            }
        }

        public int Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                // The label is rewritten on every assignment, including the += and -= updates in
                // BagCardView.
                priceLabel.text = value + "";
            }
        }

        protected override void InitStatic()
        {
            countLabel = mTrans.Find("Count").GetComponent<UILabel>();
            priceLabel = mTrans.Find("Price").GetComponent<UILabel>();
        }

        public override void Show(bool isShow)
        {
            base.Show(isShow);
            // Showing the footer always starts it with an empty selection.
            if (isShow)
            {
                ResetSell();
            }
        }

        public void ResetSell()
        {
            this.Count = 0;
            this.Price = 0;
            // isSelected is cleared on every card before the list is emptied, so no card keeps a
            // selected flag after the list drops it.
            for (int i = 0, d = selectList.Count; i < d; i++)
            {
                selectList[i].isSelected = false;
            }
            selectList.Clear();
        }
    }
}
