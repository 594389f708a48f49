/*
 * Shows, for one focused equipment slot of a hero, the bag items that can go in that slot, or a
 * default item when there are none, and sends equip and unequip requests. SetVO stores the hero
 * and the slot, then builds the list. Clicking an item records it in equipItem and moves the
 * action buttons over it. Those buttons equip or unequip the item, or open the compound and
 * upgrade screens through facade notifications. Server replies pass through EquipmentChangeBack,
 * which updates item ownership and the hero's equipped set. UpdateInfo then refreshes the parent
 * view and rebuilds the list for the same slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CardEquipBagView : BaseView
{
    /// <summary>
    /// Default item IDs for each slot, indexed by the integer value of EquipmentType. The weapon
    /// entry holds several IDs separated by semicolons, and SetEquipBag picks one of them using the
    /// hero's BaseData.Character.
    /// </summary>
    private string[] defaultEquipID = { "1;25;44", "63", "135", "111", "87", "159" };  //默认装备
    /// <summary>
    /// Owning equipment view. UpdateInfo reaches its partentView, so it must be assigned before any
    /// equip or unequip reply arrives.
    /// </summary>
    public CardEquipemtView partent;
    GameObject upgradeBtn;
    GameObject unwieldBtn; //卸下
    GameObject currTag;
    GameObject equipBtn;
    GameObject equipBtnBg;
    GameObject equipUpgradeBtn;
    GameObject equipBtnGO;
    UISprite currTips;
    UISprite betterTips;
    ClipView equipCanUsed;
    EquipInfoView defaultEquipInfo;
    /// <summary>
    /// Slot currently shown, set by SetVO and reused by UpdateInfo. Its vo is the item now worn in
    /// that slot, or null when the slot is empty.
    /// </summary>
    CardEquipemtView.CardEquipGrid focusEquipGrid;
    HeroConfig vo;
    /// <summary>
    /// Bag item last clicked in the list. Equip and the compound button act on it.
    /// </summary>
    EquipGridItem equipItem;
    public CardEquipBagView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        defaultEquipInfo = new EquipInfoView(mTrans.Find("DefaultEquip").gameObject);
        equipCanUsed = new ClipView(mTrans.Find("ClipView").gameObject);
        // The list builds an EquipGridItem for each EquipmentBag it is given and routes clicks to
        // OnClickEquipItem.
        equipCanUsed.createItem = CreateItem;
        equipCanUsed.onClickItem = OnClickEquipItem;
        equipCanUsed.Padding = new Vector2(5, 5);
        equipCanUsed.MaxPerLine = 1;

        // The current-item tag holds the unequip and upgrade buttons for the worn item. Both tips
        // start fully transparent, and SetEquipBag fades them in.
        currTag = equipCanUsed.cachedTrans.Find("Panel/CurrTag").gameObject;

        unwieldBtn = currTag.transform.Find("Btn_Unwield").gameObject;
        MouseClickEvent.Get(unwieldBtn).onClick = OnUnwieldBtnClicked;     //卸下

        currTips = equipCanUsed.cachedTrans.Find("Panel/CurTipSp").GetComponent<UISprite>();
        currTips.alpha = 0;
        betterTips = equipCanUsed.cachedTrans.Find("Panel/BetterTipSp").GetComponent<UISprite>();
        betterTips.alpha = 0;

        upgradeBtn = currTag.transform.Find("CurrUpgrade").gameObject;
        MouseClickEvent.Get(upgradeBtn).onClick = OnClickEquipBagBtn; // 品阶进化

        // Floating button group that appears over a clicked item. Its Equip, Bg and Upgrade
        // children share OnClickEquipBagBtn, which dispatches on the GameObject name.
        equipBtnGO = equipCanUsed.cachedTrans.Find("Panel/Btn").gameObject;

        equipBtn = equipBtnGO.transform.Find("Equip").gameObject;
        MouseClickEvent.Get(equipBtn).onClick = OnClickEquipBagBtn; // 装备

        equipBtnBg = equipBtnGO.transform.Find("Bg").gameObject;
        MouseClickEvent.Get(equipBtnBg).onClick = OnClickEquipBagBtn;

        equipUpgradeBtn = equipBtnGO.transform.Find("Upgrade").gameObject;
        MouseClickEvent.Get(equipUpgradeBtn).onClick = OnClickEquipBagBtn;    // 品阶进化


        // The English layout needs wider buttons, so their sizes and positions are overridden
        // after lookup.
        if (Localization.language == "English")
        {
            upgradeBtn.GetComponent<UISprite>().width = 125;
            upgradeBtn.GetComponent<UISprite>().height = 57;
            upgradeBtn.transform.localPosition = new Vector3(221.5f, -3, 0);

            equipUpgradeBtn.GetComponent<UISprite>().width = 145;

            unwieldBtn.GetComponent<UISprite>().width = 125;
            unwieldBtn.GetComponent<UISprite>().height = 57;
            unwieldBtn.transform.localPosition = new Vector3(221.5f, -60, 0);
            unwieldBtn.transform.GetChild(0).transform.localPosition = Vector3.zero;
        }
    }

    void OnUnwieldBtnClicked(GameObject source)
    {
        // Nothing is worn in the focused slot, so only a message is shown and no request is sent.
        if (focusEquipGrid.vo == null)
        {
            UITool.ShowFloatMsg(Localization.Get("没有可卸下的装备"), 2);
            return;
        }

        // The down request takes a list, but only one change is built, for this hero and the item
        // in the focused slot.
        List<EquipmentChange> tmpList = new List<EquipmentChange>();
        EquipmentChange tmpChange = new EquipmentChange();
        tmpChange.HeroId = vo._id;
        tmpChange.EquipmentId = focusEquipGrid.vo.Id;
        tmpList.Add(tmpChange);

        // The loading overlay stays until the callback runs. Each returned change is applied, then
        // the view is refreshed once.
        UITool.ShowLoading(true, true, string.Empty);
        Cmds1.HandleEquipmentDown(tmpList, (List<EquipmentChangeBack> data) =>
         {
             UITool.ShowLoading(false, true, string.Empty);
             for (int i = 0, max = data.Count; i < max; ++i)
             {
                 EquipmentChangeBack(data[i]);
             }
             UpdateInfo();
         });
    }

    void EquipmentChangeBack(EquipmentChangeBack data)
    {
        // The item taken off loses its owner, and the item put on is marked as used by this hero.
        // Items not found in the role's AllEquipment are skipped. The hero's equipped set is then
        // replaced from the reply.
        if (data.OldEquipment != null)
        {
            EquipmentBag item = UIDataManager.Instance.role.AllEquipment.Find((EquipmentBag a) => { return a.Id == data.OldEquipment.Id; });
            if (item != null)
            {
                item.UserCard = null;
            }
        }

        if (data.NewEquipment != null)
        {
            EquipmentBag item = UIDataManager.Instance.role.AllEquipment.Find((EquipmentBag a) => { return a.Id == data.NewEquipment.Id; });
            if (item != null)
            {
                item.UserCard = vo;
            }
        }
        vo.UpdateEquipment(data.UseEquipment);
    }

    #region EquipmentCanUsed ScrollView

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        EquipGridItem item = new EquipGridItem(itemGO, itemVO);

        return item;
    }

    void OnClickEquipBagBtn(GameObject source)
    {
        // Equip equips the clicked item, Upgrade opens compound for that item's config, and
        // CurrUpgrade opens upgrade for the worn item. Bg matches no case. The floating group is
        // hidden in every case.
        switch (source.name)
        {
            case "Equip":
                Equip();
                break;
            case "Upgrade":
                //  open compound
                ToCompound(equipItem.configVO);
                break;
            case "CurrUpgrade":
                //  open upgrade
                ToUpgrade(focusEquipGrid.vo);
                break;
        }
        equipBtnGO.SetActive(false);
    }

    /// <summary>
    /// 装备合成
    /// </summary>
    /// <param name="t"></param>
    private void ToCompound(EquipmentConfig t)
    {
        // Only configs with an Order can evolve. The Order config is sent if it is found; when the
        // lookup returns null, the item's own config is sent instead.
        if (!string.IsNullOrEmpty(t.Order))
        {
            var config = DataReader.GetEquipByID(t.Order);
            ((Facade)Facade.Instance).SendNotification("OPEN_Equip", config ?? t);
        }
        else
        {
            UITool.ShowFloatMsg(Localization.Get("该装备无法进化"), 2);
        }
    }

    // 装备升品
    void ToUpgrade(EquipmentBag t)
    {
        // Same Order check as ToCompound, but made on the worn bag item, which is passed to the
        // evolve screen unchanged.
        if (!string.IsNullOrEmpty(t.GetEquipmentConfig().Order))
        {
            ((Facade)Facade.Instance).SendNotification("OPEN_EquipEvole", t);
        }
        else
        {
            UITool.ShowFloatMsg(Localization.Get("该装备无法进化"), 2);
        }
    }

    void Equip()
    {
        // Uses the hero in vo and the item last clicked. The reply is applied, the view is
        // refreshed, and the guide on the parent object is removed.
        EquipmentChange tmpEquipmentChange = new EquipmentChange();
        tmpEquipmentChange.HeroId = vo._id;
        tmpEquipmentChange.EquipmentId = equipItem.vo.Id;

        UITool.ShowLoading(true, true, string.Empty);
        Cmds1.HandleEquipmentChange(tmpEquipmentChange, (EquipmentChangeBack data) =>
        {
            UITool.ShowLoading(false, true, string.Empty);
            EquipmentChangeBack(data);
            UpdateInfo();
            NewGuildManager.Instance.removeGuild(cachedGO.transform.parent.gameObject);
        });
    }

    void OnClickEquipItem(BaseItem source)
    {
        equipItem = source as EquipGridItem;
        // If the clicked item is already worn in the focused slot, the buttons are hidden because
        // there is nothing to change. Otherwise the group moves to the item's world position.
        if (vo.UseEquipment != null
            && vo.UseEquipment.ContainsKey(focusEquipGrid.type)
            && vo.UseEquipment[focusEquipGrid.type].Id == equipItem.vo.Id
            )
        {
            equipBtnGO.SetActive(false);
            return;
        }

        equipBtnGO.SetActive(true);
        equipBtnGO.transform.position = source.cachedGO.transform.position;

        // 武将上阵引导
        NewGuildManager.Instance.removeGuild(cachedGO.transform.parent.gameObject);
    }

    #endregion
    #region Show functions

    void SetEquipBag(CardEquipemtView.CardEquipGrid focusEquipGrid)
    {
        // A null slot leaves the view unchanged.
        if (focusEquipGrid == null)
        {
            return;
        }

        // Tips are set only for heroes whose OnZhen is above zero; otherwise they keep their
        // previous alpha. Example: tipsType 3 shows currTips and hides betterTips.
        if (focusEquipGrid.hero.OnZhen > 0)
        {
            currTips.alpha = focusEquipGrid.tipsType == 1 || focusEquipGrid.tipsType == 3 ? 1 : 0;
            betterTips.alpha = focusEquipGrid.tipsType == 2 ? 1 : 0;
        }

        // When there are candidates, the list is scrolled to the top and refilled, leaving out
        // items whose config Force equals 1. The unequip and upgrade tag shows only when something
        // is worn.
        if (focusEquipGrid.canUseList.Count > 0)
        {
            currTag.SetActive(focusEquipGrid.vo != null);
            equipBtnGO.SetActive(false);
            equipCanUsed.Show(true);
            equipCanUsed.ScrollValue = 0;
            equipCanUsed.ResetAllItem<EquipmentBag>(focusEquipGrid.canUseList.FindAll(a => { return a.GetEquipmentConfig().Force != 1; }));
            defaultEquipInfo.Show(false);
        }
        else
        {
            equipCanUsed.Show(false);

            EquipmentConfig data;
            switch (focusEquipGrid.type)
            {
                case EquipmentType.Weapon:
                    // Example: a Character of 2 takes the third ID of the weapon entry, while
                    // other slots use their single entry. If no config is found, the default panel
                    // is left as it was.
                    string[] ss = defaultEquipID[(int)focusEquipGrid.type].Split(';');
                    data = DataReader.GetEquipByID(ss[vo.BaseData.Character]);
                    break;
                default:
                    data = DataReader.GetEquipByID(defaultEquipID[(int)focusEquipGrid.type]);
                    break;
            }
            if (data != null)
            {
                defaultEquipInfo.Show(true);
                defaultEquipInfo.SetVO(data);
            }
        }

    }

    #endregion
    public void SetVO(HeroConfig vo, CardEquipemtView.CardEquipGrid focusEquipGrid)
    {
        // Both values are stored before building, because the click handlers and UpdateInfo read
        // them.
        this.vo = vo;
        this.focusEquipGrid = focusEquipGrid;
        SetEquipBag(focusEquipGrid);
    }
    public void UpdateInfo()
    {
        // Refreshes the owning view first, then rebuilds this list with the same stored slot
        // object.
        partent.partentView.UpdateVo();
        SetEquipBag(focusEquipGrid);
    }
}
