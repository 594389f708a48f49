/*
 * Holds the flash-sale panel's buttons, its time label and a two-column scroll list whose items
 * are FlashSaleItem objects built from FlashSaleConfig. Button clicks are passed on by GameObject
 * name through onClickBtn. RefreshView must run after FlashSaleConfig is set: it updates the time
 * label, scrolls back to the top and rebuilds every item.
 */
using UnityEngine;
using System.Collections.Generic;
public class FlashSalePanel : BasePanel
{
    public StringDelegate onClickBtn;
    public GameObject BtnClose;
    public GameObject BtnRecharge;
    public UILabel DesTime;
    public List<FlashSale> FlashSaleConfig;
    public ClipView ClipView;
    public FlashSaleManager FlashSaleManager;
    
    public FlashSalePanel(GameObject go)
        : base(go)
    {

    }
    protected override void InitStatic()
    {
        BtnClose = mTrans.Find("Button_Close").gameObject;
        BtnRecharge = mTrans.Find("Btn_Recharge").gameObject;
        DesTime = mTrans.Find("Time/DesTime").GetComponent<UILabel>();
        FlashSaleManager = mTrans.Find("FlashSaleManager").GetComponent<FlashSaleManager>();
        this.ClipView = new ClipView(mTrans.Find("ClipView").gameObject);
        // createItem is the factory the scroll list uses to wrap each item GameObject with its
        // FlashSale data.
        this.ClipView.createItem = this.CreateItem;
        ClipView.Padding = new Vector2(18f, 5f);
        this.ClipView.MaxPerLine = 2;
    }
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        var item = new FlashSaleItem(itemGO, itemVO);
        return item;
    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(BtnClose).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        MouseClickEvent.Get(BtnRecharge).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }


    public void RefreshView() {
        this.FlashSaleManager.ShowActiveTime();
        this.ClipView.ScrollValue = 0;
        if (this.FlashSaleConfig == null)
        {
            // A null list becomes empty, so the scroll view is reset with no items.
            this.FlashSaleConfig = new List<FlashSale>();
        }
        this.ClipView.ResetAllItem<FlashSale>(this.FlashSaleConfig);
    }

}
