/*
 * Connects the character panel to game notifications. It opens and closes the panel, feeds the bag
 * card view the player's cards and bag capacity, and places guide markers on the bag view during
 * certain guide steps. Init builds the view and pushes the bag list, current tab, last
 * notification body and capacity into it before base.Init. Later UPDATE_BAG and UPDATE_ROLE_INFO
 * notifications reach the view only once it exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using HighlightingSystem;
using Object = UnityEngine.Object;
using PureMVC.Interfaces;
using UnityEngine;

public class CharactarMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "CharactarMediator";
    /// <summary>
    /// Set by the constructor, so it refers to the most recently created instance.
    /// </summary>
    public static CharactarMediator Instance;

    private CharactarView view;
    private CharactarView.Tab currTab;
    /// <summary>
    /// Body of the most recent notification of any kind, handed to the view in Init.
    /// </summary>
    private object vo;

    public CharactarMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> lstr = new List<string>();
        lstr.Add("OPEN_CHARACTAR");
        lstr.Add("CLOSE_CHARACTAR");
        lstr.Add("UPDATE_BAG");
        lstr.Add("UPDATE_ROLE_INFO");
        lstr.Add("ADD_STRENGTH_GUILD");
        lstr.Add("ADD_BATTILE_GUILD");
        lstr.Add("ADD_EVOlE_GUILD");
        lstr.Add("ADD_EQUIMENT_GUILD");
        lstr.Add("UPDATE_ZHULING_BAG");
        return lstr;
    }

    public override void HandleNotification(INotification notification)
    {
        vo = notification.Body;
        switch (notification.Name)
        {
            case "OPEN_CHARACTAR":
                // A null body opens the Bag tab; otherwise the body must be a CharactarView.Tab or
                // the cast throws.
                currTab = notification.Body == null ? CharactarView.Tab.Bag : (CharactarView.Tab)notification.Body;

                if (view != null)
                {
                    view.currTab = currTab;
                }
                OpenView();
                break;
            case "CLOSE_CHARACTAR":
                CloseView();
                break;
            case "UPDATE_BAG":
                // Bag data is refreshed even while the panel is closed; the view receives it only
                // when it exists and is open.
                UIDataManager.Instance.BagDataChange();

                if (view != null && isOpen)
                {
                    view.bagView.dataSource = UIDataManager.Instance.Bag;
                }
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
            case "ADD_STRENGTH_GUILD":
            case "ADD_BATTILE_GUILD":
            case "ADD_EVOlE_GUILD":
            case "ADD_EQUIMENT_GUILD":
                if (view != null)
                {
                    // All four guide notifications go to addNewGuild, which acts only for three
                    // guide steps.
                    addNewGuild();
                }
                break;
        }
    }

    private void UpdateData()
    {
        if (view != null)
        {
            // Capacity comes from the role's MaxBag; when there is no view yet, Init applies it
            // later.
            view.bagView.bagGridCount = UIDataManager.Instance.role.RoleInfo.MaxBag;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Charactar", UITool.PanelType.Center);
        baseView = view = new CharactarView(go);
        view.bagView.dataSource = UIDataManager.Instance.Bag;
        view.currTab = currTab;
        view.vo = vo;

        UpdateData();
        base.Init();
    }

    protected override void Open()
    {
        base.Open();
        if (currTab == CharactarView.Tab.Bag)
        {
            // Reopening on the Bag tab reloads the cards, so changes made while the panel was
            // closed show up.
            view.bagView.dataSource = UIDataManager.Instance.Bag;
        }
    }

    protected override void AddEvent()
    {
        // Any button name the view reports closes the panel; the view wires only its close button.
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        Close();
    }

    private void addNewGuild()
    {
        NewGuildConfig.GuideAction action = NewGuildManager.Instance.GuideAction;
        if (action == NewGuildConfig.GuideAction.Strength_Step3)
        {
            // Each matching step puts the same marker on the bag view at the same offset;
            // BagCardView removes it when a card detail opens.
            NewGuildManager.Instance.addGuild(view.bagView.cachedGO, new Vector3(36, -15, 0), 3, 1.5f);
        }
        else if (action == NewGuildConfig.GuideAction.EVOlE_Step3)
        {
            NewGuildManager.Instance.addGuild(view.bagView.cachedGO, new Vector3(36, -15, 0), 3, 1.5f);
        }
        else if (action == NewGuildConfig.GuideAction.EQUIMENT_STEP2)
        {
            NewGuildManager.Instance.addGuild(view.bagView.cachedGO, new Vector3(36, -15, 0), 3, 1.5f);
        }
    }
}
