/*
 * Holds the stamina-purchase panel widgets. Both buttons forward their GameObject names through
 * onClickBtn to the mediator, and setVO fills the used/max count, gold price and stamina amount
 * from the role info and the BuyFatigue shop config.
 */
using UnityEngine;

public class BuyTliPanel : BasePanel
{
    public StringDelegate onClickBtn;

    public GameObject closeBtn;
    public GameObject buyBtn;
    private UILabel label_Num;
    private UILabel label_tili;
    private UILabel Label_gold;
    public BuyTliPanel(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Button_close").gameObject;
        buyBtn = mTrans.Find("Button_buy").gameObject;
        label_Num = mTrans.Find("Label_Num").GetComponent<UILabel>();
        Label_gold = mTrans.Find("Label_gold").GetComponent<UILabel>();
        label_tili = mTrans.Find("Label_tili").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        // The close and buy buttons share one handler, and the mediator tells them apart by the
        // names "Button_close" and "Button_buy", so those object names must match.
        MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
    }
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) { onClickBtn(source.name); }
    }
    public void setVO()
    {
        var LeftNum = UIDataManager.Instance.role.RoleInfo.LeftBuyFatigueNum;
        var MaxNum = UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;
        var CurrNum = MaxNum - LeftNum;
        ShopConfig bagGridProp = DataReader.GetShopConfig(BuyShopItemType.BuyFatigue.ToString());
        // The localized format receives used purchases as {0} and the maximum as {1}; e.g. max 5
        // and left 2 give 3 and 5.
        label_Num.text = string.Format(Localization.Get("今日购买次数"), CurrNum, MaxNum);
        Label_gold.text = bagGridProp.currPrice.ToString();
        label_tili.text = bagGridProp.effectValue.ToString();
    }
}
