/*
 * Shop panel with four tabs, each a sub-view with its own toggle, and one buy dialog shared by all
 * the tab views. InitStatic finds the toggles and tab roots by fixed paths and gives the shared
 * ShopBuyView to each tab; AddEvent then hooks the close button and the toggle changes. Both Show
 * and the toggles go through ShowTab, which hides every tab, shows the one requested and records
 * it in currTab.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;
using System;

public class NewShopView : BasePanel
{
    private DateTime dataServerTime;
    /// <summary>
    /// Declaration order sets the int values; the mediator casts its notification body to this enum
    /// and uses 0, GoldShop, when the body is null.
    /// </summary>
    public enum Tab
    {
        GoldShop, LilianShop, WinShop, Friend
    };

    private GameObject closeBtn;
    public Dictionary<Tab,UIToggle> TabToggles;
    /// <summary>
    /// Set by the mediator and called with the clicked object's name.
    /// </summary>
    public StringDelegate OnClickBtn;
    public GoldShopView GoldShop;
    public LilianShopView LilianShop;
    public WinShopView WinShop;
    public FriendShopView FriendShop;
    /// <summary>
    /// One dialog instance shared by all four tabs, so only one good can be on offer at a time.
    /// </summary>
    private ShopBuyView buyView;
    public Tab currTab
    {
        get;
        set;
    }


	public NewShopView (GameObject go):base(go)
	{
	}

    protected override void InitStatic(){
        closeBtn = mTrans.Find("Close_btn").gameObject;
        
        TabToggles = new Dictionary<Tab, UIToggle>();

        TabToggles.Add(Tab.GoldShop,mTrans.Find("TabBtn/GoldShop").GetComponent<UIToggle>());
        TabToggles.Add(Tab.LilianShop, mTrans.Find("TabBtn/LilianShop").GetComponent<UIToggle>());
        TabToggles.Add(Tab.WinShop, mTrans.Find("TabBtn/WinShop").GetComponent<UIToggle>());
        TabToggles.Add(Tab.Friend, mTrans.Find("TabBtn/FriendShop").GetComponent<UIToggle>());
        buyView = new ShopBuyView(mTrans.Find("BuyBox").gameObject);


        GameObject obj = mTrans.Find("Tab/GoldShop").gameObject;
        GoldShop = new GoldShopView(obj);
        GoldShop.buyView = buyView;

        obj = mTrans.Find("Tab/LilianShop").gameObject;
        LilianShop = new LilianShopView(obj);
        LilianShop.buyView = buyView;

        obj = mTrans.Find("Tab/WinShop").gameObject;
        WinShop = new WinShopView(obj);
        WinShop.buyView = buyView;

        obj = mTrans.Find("Tab/FriendShop").gameObject;
        FriendShop = new FriendShopView(obj);
        FriendShop.buyView = buyView;
        base.InitStatic();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClick;
		
		base.AddEvent();
        // Each toggle passes its own Tab value, which ToggleTab casts back.
        UIChangeEvent.Add(TabToggles[Tab.GoldShop], ToggleTab, Tab.GoldShop);
        UIChangeEvent.Add(TabToggles[Tab.LilianShop], ToggleTab, Tab.LilianShop);
        UIChangeEvent.Add(TabToggles[Tab.WinShop], ToggleTab, Tab.WinShop);
        UIChangeEvent.Add(TabToggles[Tab.Friend], ToggleTab, Tab.Friend);
    }
    protected void OnBtnClick(GameObject ob){
        if (OnClickBtn != null)
        {
            OnClickBtn(ob.name);
        }
    }

    private void ToggleTab(object tab)
    {
        Tab t = (Tab)(int)tab;
        // Acts only when the toggle turned on for a tab other than the current one, so a toggle
        // turning off, or re-selecting the tab already shown, causes no redraw.
        if (TabToggles[t].value && currTab!=t)
        {
            ShowTab(t);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // ShowTab updates currTab before the toggle is set, so ToggleTab's currTab check
            // ignores a change for this same tab.
            ShowTab(currTab);
            // If the mediator passed a value outside the four tabs, no toggle is touched and
            // ShowTab leaves every tab hidden.
            if (TabToggles.ContainsKey(currTab))
            {
                TabToggles[currTab].value = true;
            }
        }
    }

    /// <summary>
    /// 显示响应tab，同时改变对应的数据
    /// </summary>
    public void ShowTab(Tab tab)
    {
        // Every tab is hidden first so that only the chosen one is visible.
        currTab = tab;
        GoldShop.Show(false);
        LilianShop.Show(false);
        WinShop.Show(false);
        FriendShop.Show(false);
        switch (tab)
        {
            case Tab.GoldShop:
                GoldShop.Show(true);
                break;

            case Tab.LilianShop:
                LilianShop.Show(true);
                break;

            case Tab.WinShop:
                WinShop.Show(true);
                break;

            case Tab.Friend:
                FriendShop.Show(true);
                break;
        }
    }
}
