/*
 * Connects the compound panel to notifications. It opens the panel on one of three tabs, hides a
 * static get-from popup on open, and refreshes the card-fragment, zhuling stone and
 * equipment-fragment lists. Fragment data lives on the shared config lists from DataReader. Each
 * update walks the configs, looks up the player's fragment with the same Name, writes the result
 * onto the config and then hands the whole list to the view. Init builds the view and fills all
 * three tabs before base.Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using HighlightingSystem;
using Object = UnityEngine.Object;
using PureMVC.Interfaces;
using UnityEngine;

public class CompoundMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "CompoundMediator";
    public static CompoundMediator Instance;

    private CompoundView view;
    private CompoundView.Tab currTab;
    /// <summary>
    /// Body of the latest notification of any kind, passed to the view in Init.
    /// </summary>
    private object vo;

    public CompoundMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> lstr = new List<string>();
        lstr.Add("OPEN_DEBRIS_BAG");
        lstr.Add("OPEN_PartEquip_BAG");
        lstr.Add("OPEN_Compound");
        lstr.Add("CLOSE_Compound");
        lstr.Add("UPDATE_DEBRIS_BAG");
        lstr.Add("UPDATE_ZHULING_BAG");
        lstr.Add("UPDATE_PartEquip_BAG");
        return lstr;
    }

    public override void HandleNotification(INotification notification)
    {
        vo = notification.Body;
        switch (notification.Name)
        {
            case "OPEN_Compound":
                // A null body opens the Debris tab; a non-null body is cast to CompoundView.Tab.
                currTab = notification.Body == null ? CompoundView.Tab.Debris : (CompoundView.Tab)notification.Body;

                if (view != null)
                {
                    view.currTab = currTab;
                }
                OpenView();
                // PartCardView.partGetFrom is static and is hidden on each open of this panel.
                PartCardView.partGetFrom.Show(false);
                break;
            case "CLOSE_Compound":
                CloseView();
                break;
            case "OPEN_DEBRIS_BAG":
                currTab = CompoundView.Tab.Debris;
                OpenView();
                PartCardView.partGetFrom.Show(false);
                break;
            case "UPDATE_DEBRIS_BAG":
                UpdatePartCard();
                break;
            case "OPEN_PartEquip_BAG":
                currTab = CompoundView.Tab.PartEquip;
                OpenView();
                // The equipment tab has its own static popup, hidden the same way.
                PartEquipView.partGetFrom.Show(false);
                break;
            case "UPDATE_PartEquip_BAG":
                UpdatePartEquip();
                break;
            case "UPDATE_ZHULING_BAG":
                // Zhuling stones are pushed only while the panel is open on the Zhuling tab.
                if (view != null && view.currTab == CompoundView.Tab.Zhuling && isOpen)
                {
                    Log.Cly("zhulingstron:" + UIDataManager.Instance.role.ZhuLingStone.Count);
                    view.zhuLingCardView.dataSource = UIDataManager.Instance.role.ZhuLingStone;
                }
                break;
        }
    }

    private void UpdatePartEquip()
    {
		List<EquipmentConfig> configs = DataReader.equipPartConfigList;
        // With no config list loaded there is nothing to update, and the view is left as it is.
        if (configs == null)
            return;
        for (int i = 0, d = configs.Count; i < d; i++)
        {
            EquipmentConfig fC = configs[i];
            // Each equipment config gets the player's fragment with the same Name, or null when
            // none matches, because List.Find returns the default for no match.
            fC.fragment = UIDataManager.Instance.role.AllEquipmentFragment.Find(delegate (EquipmentFragment f) { return f.Name == fC.Name; });
        }
        if (view != null)
        {
            view.partEquipView.dataSource = DataReader.equipPartConfigList;
        }

    }

    private void UpdatePartCard()
    {
        List<FragmentConfig> configs = DataReader.fragmentConfigList;
        if (configs == null)
            return;

        for (int i = 0, d = configs.Count; i < d; i++)
        {
            FragmentConfig fC = configs[i];
            FragmentSimpleConfig ff = UIDataManager.Instance.role.Fragments.Find(delegate (FragmentSimpleConfig f) { return f.Name == fC.Name; });
            // Owned count per config, 0 when absent; for example, a config whose name matches no
            // owned fragment shows 0.
            fC.count = ff != null ? ff.Count : 0;
        }
       
        if (view != null)
        {
            // The configs themselves are changed, so the view receives the same list object with
            // the counts filled in.
            view.partCardView.dataSource = DataReader.fragmentConfigList;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Compound", UITool.PanelType.Center);
        baseView = view = new CompoundView(go);
        view.zhuLingCardView.dataSource = UIDataManager.Instance.role.ZhuLingStone;
        view.currTab = currTab;
        view.partCardView.dataSource = DataReader.fragmentConfigList;
        // Runs after view is assigned, so the equipment tab is filled during Init.
        UpdatePartEquip();
        view.vo = vo;
        base.Init();
    }

    protected override void Open()
    {
        base.Open();
    }

    protected override void AddEvent()
    {
        // Any reported button closes the panel.
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        Close();
    }
}
