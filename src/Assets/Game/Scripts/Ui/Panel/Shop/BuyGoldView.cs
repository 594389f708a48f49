/*
 * Drives the coin-purchase panel. InitStatic finds the widgets under the panel transform and loads
 * the BuyCoin shop config. setinfo fills the daily-count, price and base-amount labels. The buy
 * button runs buyGold, which checks the purchase count and gold, sends the purchase, and on
 * success adds a result row to a scrolling list and shows the crit multiplier. The close button
 * only forwards its name through onClickBtn. Show(true) destroys earlier rows and resets Index,
 * and setinfo must run before buyGold because buyGold reads currentTime and value.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class BuyGoldView : BasePanel
{
    /// <summary>
    /// Set by the owner; receives the close button's GameObject name, since the buy button is
    /// handled inside this class.
    /// </summary>
    public StringDelegate onClickBtn;

    public GameObject closeBtn;
    public GameObject btn;
    public UILabel availableCoins;
    public UILabel currentLab;
    public UILabel fornowLab;

    public ShopConfig bagGridProp;
    public UISprite critSprite;

    BuyGoldItem item;
    public GameObject itemSprite;
    /// <summary>
    /// Result rows created since the panel was last shown; Show(true) destroys and clears them.
    /// </summary>
    List<BuyGoldItem> itemList = new List<BuyGoldItem>();
    public GameObject light;
    /// <summary>
    /// Base coin amount as text, cut out of the config by setinfo and parsed as the divisor that
    /// gives the crit multiplier.
    /// </summary>
    public string value;
    public int jingbi;
    public int iNum;

    public GameObject tab;
    private bool isLoading;


    private UIScrollBar scrollBar;
    private GameObject panel;
    private UIPanel uipanel;

    public BuyGoldView(GameObject go) : base(go) { }
    /// <summary>
    /// Assigned only in setinfo; buyGold dereferences it, so setinfo has to be called first.
    /// </summary>
    private BuyTimesRecord currentTime;//当前次数
    /// <summary>
    /// Number of result rows added since the last Show(true); sets each row's height and the scroll
    /// offset.
    /// </summary>
    private int Index;
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        btn = mTrans.Find("Sprite/Button").gameObject;
        availableCoins = mTrans.Find("Sprite/availableCoins").GetComponent<UILabel>();
        currentLab = mTrans.Find("Sprite/Label_Current").GetComponent<UILabel>();
        fornowLab = mTrans.Find("Sprite/Label_Fornow").GetComponent<UILabel>();
        critSprite = mTrans.Find("Sprite/Crit").GetComponent<UISprite>();
        light = mTrans.Find("Sprite/Light").gameObject;
        itemSprite = mTrans.Find("Sprite/Sprite/Item").gameObject;
        // The template stays hidden; each successful purchase instantiates a copy of it.
        itemSprite.SetActive(false);
        tab = mTrans.Find("Sprite/Sprite/Panel/ItemRoot").gameObject;
        // The crit sprite and light stay hidden until a purchase returns a crit.
        critSprite.alpha = 0;
        NGUITools.SetActive(light, false);

        // Looked up by the enum's name string; _id, currPrice and GitSt from this config feed the
        // request and labels.
        bagGridProp = DataReader.GetShopConfig(BuyShopItemType.BuyCoin.ToString());

        scrollBar = mTrans.Find("Sprite/Sprite/ScrollBar").GetComponent<UIScrollBar>();
        panel = mTrans.Find("Sprite/Sprite/Panel").gameObject;
        uipanel = mTrans.Find("Sprite/Sprite/Panel").GetComponent<UIPanel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn).onClick = OnClickBtn;
    }
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) { onClickBtn(source.name); }
    }
    private void OnClickBtn(GameObject source)
    {
        // Only the object named "Button" starts a purchase; other names are ignored.
        switch (source.name)
        {
            case "Button":
                buyGold(bagGridProp._id.ToString());
                break;
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // Rows from the previous opening are destroyed so that Index 0 lines up with an empty
            // list.
            foreach (BuyGoldItem item in itemList)
            {
                GameObject.Destroy(item.cachedGO);
            }
            itemList.Clear();
            Index = 0;
        }
    }
    public void setinfo()
    {
        // A Dictionary indexer throws KeyNotFoundException if the role has no BuyCoin record.
        currentTime = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.BuyCoin];
        availableCoins.text = "(" + Localization.Get("今日已购") + "[82e855]" + currentTime.CurrentTime + "[-]" + "[82e855]/" + currentTime.MaxTime + "[-])";
        currentLab.text = bagGridProp.currPrice.ToString();
        // Drops the first three characters and the last one of GitSt; e.g. a string of length 8
        // keeps characters 3 to 6. int.Parse in buyGold needs the result to be digits only.
        value = bagGridProp.GitSt.Remove(0, 3);
        value = value.Remove(value.Length - 1, 1);
        fornowLab.text = value;


    }
    public void buyGold(string lad)
    {

        // Coin count before the purchase; the gain is computed later as the new total minus this
        // value.
        int cion = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 9;

        var data = new BuyData
        {
            BuyShopItemType = lad
        };
        // Each UITool check returns true when the purchase must stop, so neither the loading
        // indicator nor the request happens.
        if (UITool.CheckFrequencyLack(currentTime.CurrentTime, currentTime.MaxTime, Localization.Get("亲，购买次数不足，提高VIP等级，可获得更多购买次数！")))
        {
            return;
        }
        if (UITool.CheckGoldLack(bagGridProp.currPrice, Localization.Get("元宝不足来一发")))
        {
            return;

        }
        // Hidden again only inside the success callback.
        UITool.ShowLoading(true);
        Cmds1.BuyShopItem(data, param =>
        {
            UITool.ShowLoading(false); ;
            UITool.ShowFloatMsg(Localization.Get("购买成功"), 2f);

            item = new BuyGoldItem(GameObject.Instantiate(itemSprite) as GameObject);

            itemList.Add(item);
            UITool.AddChild(item.cachedGO, tab);
            // Rows stack 50 units apart. The panel and its clip offset move by 54 and 55 per row
            // to scroll the newest row into view; e.g. at Index 2 the row is at y 80, the panel at
            // y -102 and the clip offset at y 95.
            item.cachedGO.transform.localPosition = new Vector3(270, 50 * Index - 20, 0);

            panel.transform.localPosition = new Vector3(-22, -54 * Index + 6, 0);
            uipanel.clipOffset = new Vector2(0, 55 * Index - 15);

            item.lab1.text = bagGridProp.currPrice.ToString() + Localization.Get("获得");
           
            // Gain divided by the base amount gives the multiplier; e.g. base 100 and a gain of
            // 500 give 5, which selects the X5 branch. A quotient of 3 matches no branch, so lab2
            // and the crit visuals keep their earlier state.
            jingbi = param.roleInfo.Coin - cion;
            iNum = jingbi / int.Parse(value);
            if (iNum == 2)
            {
                item.lab2.text = jingbi.ToString() + "  [ff0000]" + Localization.Get("暴击") + "X2[-]";
                critSprite.spriteName = "暴击X2";
                critSprite.alpha = 1;
                NGUITools.SetActive(light, true);
            }
            else if (iNum == 5)
            {
                item.lab2.text = jingbi.ToString() + "  [ff00ff]" + Localization.Get("暴击") + "X5[-]";
                critSprite.spriteName = "暴击X5";
                critSprite.alpha = 1;
                NGUITools.SetActive(light, true);
            }
            else if (iNum == 10)
            {
                item.lab2.text = jingbi.ToString() + "  [99cc33]" + Localization.Get("暴击") + "X10[-]";
                critSprite.spriteName = "暴击X10";
                critSprite.alpha = 1;
                NGUITools.SetActive(light, true);
            }
            else if (iNum == 1)
            {
                // A multiplier of 1 means no crit, so the crit sprite and light are hidden again.
                item.lab2.text = jingbi.ToString();
                critSprite.alpha = 0;
                NGUITools.SetActive(light, false);
            }

            // Incremented after layout so the next row goes 50 units higher.
            Index++;
            StatisticsManager.Instance.LogUserCoin();
            UIDataManager.Instance.AddRewardData(param, false, true);
            Facade.Instance.SendNotification("UPDATE_BUYGOLD_VIEW");
        }
        , null);

    }
}
