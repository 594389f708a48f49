/*
 * Lists the equipment configs of the selected type in a grid, keeps one of them focused in the
 * info pane, and opens the compound screen for it. Turning on a tab toggle sets currTab, whose
 * setter redraws through ShowTab only while the panel is active, and Show(true) redraws on
 * opening, so a tab set while the panel is hidden appears when it next opens. ShowTab focuses the
 * first item of each list and a grid click moves the focus; focusVO is shared by the grid, the
 * info pane and the compound button.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 装备背包：按装备类型分页列出所有装备，点击显示信息，可前往合成
/// </summary>
public class EquipBagView : BasePanel
{
    /// <summary>
    /// 分页，按 EquipmentType 的顺序
    /// </summary>
    public enum Tab
    {
        /// <summary>
        /// ShowTab casts Tab values to EquipmentType by number, so their order must follow
        /// EquipmentType.
        /// </summary>
        Weapon,
    }

    /// <summary>
    /// Number of tab toggles, found as TabBtns/Tab0 through TabBtns/Tab5; each index is cast to
    /// Tab.
    /// </summary>
    private const int TabNum = 6;

    public StringDelegate onClickBtn;

    private Tab _currTab = Tab.Weapon;
    private List<UIToggle> tabToggles;
    private ClipView clipView;
    private EquipInfoView infoView;
    private GameObject closeBtn;
    private GameObject compoundBtn;
    private EquipmentConfig focusVO;

    public EquipBagView(GameObject go) : base(go)
    {
    }

    public Tab currTab
    {
        set
        {
            _currTab = value;
            if (mGO.activeSelf)
            {
                ShowTab();
            }
        }
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        compoundBtn = mTrans.Find("Info/Btn_Compound").gameObject;
        infoView = new EquipInfoView(mTrans.Find("Info").gameObject);

        tabToggles = new List<UIToggle>();
        for (int i = 0; i < TabNum; i++)
        {
            tabToggles.Add(mTrans.Find("TabBtns/Tab" + i).GetComponent<UIToggle>());
        }

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 4;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(compoundBtn).onClick = OnCompoundBtnClicked;
        for (int i = 0; i < TabNum; i++)
        {
            // Each toggle passes its own index to ToggleTab as a Tab.
            UIChangeEvent.Add(tabToggles[i], ToggleTab, (Tab)i);
        }
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        return new EquipGridItem(itemGO, itemVO);
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnClickItem(BaseItem source)
    {
        focusVO = (source as EquipGridItem).configVO;
        clipView.focusVO = focusVO;
        infoView.Show(true);
        infoView.SetVO(focusVO);
    }

    /// <summary>
    /// 打开所选装备的合成界面
    /// </summary>
    private void OnCompoundBtnClicked(GameObject source)
    {
        if (focusVO != null)
        {
            Facade.Instance.SendNotification("OPEN_Equip", focusVO);
        }
    }

    private void ToggleTab(object tab)
    {
        Tab tempTab = (Tab)tab;
        // Only a toggle that is on and belongs to a different tab switches tabs; a toggle turning
        // off, and ShowTab turning on the current tab, change nothing here.
        if (tabToggles[(int)tempTab].value && _currTab != tempTab)
        {
            currTab = tempTab;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab();
        }
    }

    /// <summary>
    /// 某一类型的装备数据变化后刷新，只刷新当前分页
    /// </summary>
    public void UpdateData(int type)
    {
        // type is an EquipmentType number, compared with the index of the current tab.
        if (type == (int)_currTab && mGO.activeSelf)
        {
            ShowTab();
        }
    }

    private void ShowTab()
    {
        // Turns on the matching toggle, so the tab bar agrees with _currTab when the tab was set
        // in code.
        tabToggles[(int)_currTab].value = true;
        var list = DataReader.GetAllEquipByType((EquipmentType)(int)_currTab);
        // A null list is drawn as an empty grid.
        clipView.ResetAllItem(list ?? new List<EquipmentConfig>());

        // Focus goes to the first config; a type with no configs hides the info pane.
        focusVO = list != null && list.Count > 0 ? list[0] : null;
        clipView.focusVO = focusVO;
        infoView.Show(focusVO != null);
        infoView.SetVO(focusVO);
    }
}
