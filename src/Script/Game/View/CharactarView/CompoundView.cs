/*
 * Panel with three tabs (card fragments, zhuling stones and equipment fragments), each backed by a
 * sub-view, plus a close button whose click is passed up by name. Each tab's toggle calls
 * ToggleTab. ShowTab hides every sub-view before showing the chosen one, so only one is visible
 * after a switch.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Object = UnityEngine.Object;
using UnityEngine;

public class CompoundView : BasePanel
{
    public StringDelegate onClickBtn;
    public enum Tab
    {
        Debris,
        Zhuling,
        PartEquip
    }

    /// <summary>
    /// One toggle per tab, filled in InitStatic; Show checks the current tab's toggle.
    /// </summary>
    public Dictionary<Tab, UIToggle> tabToggle;
    public Tab currTab { get; set; }
    public object vo;

    public PartCardView partCardView;

    public ZhuLingCardView zhuLingCardView;
    public PartEquipView partEquipView;

    private GameObject closeBtn;

    public CompoundView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Debris, mTrans.Find("TabBtns/PartCard").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Zhuling, mTrans.Find("TabBtns/Zhuling").GetComponent<UIToggle>());
        tabToggle.Add(Tab.PartEquip, mTrans.Find("TabBtns/PartEquip").GetComponent<UIToggle>());
        partCardView = new PartCardView(mTrans.Find("Tab/PartCard").gameObject);
		zhuLingCardView = new ZhuLingCardView(mTrans.Find("Tab/Zhuling").gameObject);
        partEquipView = new PartEquipView(mTrans.Find("Tab/PartEquip").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    
        UIChangeEvent.Add(tabToggle[Tab.Debris], ToggleTab, Tab.Debris);
        UIChangeEvent.Add(tabToggle[Tab.Zhuling], ToggleTab, Tab.Zhuling);
        UIChangeEvent.Add(tabToggle[Tab.PartEquip], ToggleTab, Tab.PartEquip);
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void ToggleTab(object tab)
    {
        Tab tempTab = (Tab)tab;
        // Acts only when a toggle turns on for a tab that is not already current.
        if (tabToggle[tempTab].value && currTab != tempTab)
        {
            ShowTab(tempTab);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // ShowTab runs before the toggle is set, so a change event raised by checking the
            // toggle finds currTab already equal and does not run ShowTab again.
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        // All three are hidden first, so a switch never leaves two tab views shown.
        partCardView.Show(false);
        zhuLingCardView.Show(false);
        partEquipView.Show(false);

        // A Tab value outside the three cases leaves every view hidden.
        switch (tab)
        {
            case Tab.Debris:
                partCardView.Show(true);
                break;
            case Tab.Zhuling:
                zhuLingCardView.Show(true);
                break;
            case Tab.PartEquip:
                partEquipView.Show(true);
                break;
        }
    }
}
