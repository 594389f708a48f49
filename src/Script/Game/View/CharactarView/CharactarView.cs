/*
 * Panel with a single Bag tab and a close button. The close click is passed up by name through
 * onClickBtn, and showing the panel shows the bag view and checks the Bag toggle.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Object = UnityEngine.Object;
using UnityEngine;

public class CharactarView : BasePanel
{
    public StringDelegate onClickBtn;
    public enum Tab
    {
        Bag
    }

    public Dictionary<Tab, UIToggle> tabToggle;
    public Tab currTab { get; set; }
    public object vo;
	
    public BagCardView bagView;
    private GameObject closeBtn;
    

    public CharactarView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Bag, mTrans.Find("TabBtns/Bag").GetComponent<UIToggle>());

        bagView = new BagCardView(mTrans.Find("Tab/Bag").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
          UIChangeEvent.Add(tabToggle[Tab.Bag], ToggleTab, Tab.Bag);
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
        // Reacts only when a toggle is turned on for a tab other than the current one, so turning
        // a toggle off or rechecking the current tab does nothing.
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
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab))
            {
                // ShowTab has already set currTab, so if checking this toggle raises ToggleTab,
                // its check fails and the tab is not shown twice.
                tabToggle[currTab].value = true;
            }
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        // With only one tab, the bag view is shown whatever tab is passed.
        bagView.Show(true);
    }
}
