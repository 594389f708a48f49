/*
 * Runs the bottom-right main menu through PureMVC notifications. The constructor stores the
 * mediator as Instance and registers it on the main-UI layer. HandleNotification opens or closes
 * the view, refreshes bag and fragment badges, and records guide requests in needGuild. Guide
 * requests can arrive before the view exists, so needGuild is reapplied in Init and on
 * OPEN_MAIN_MENU, and cleared when the guided button is pressed. OnBtnClicked sends a notification
 * per Item0 to Item6 press, holding most back while a guide runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 主菜单界面代码
/// </summary>
public class MainMenuMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "MainMenuMediator";

    /// <summary>
    /// Set by the constructor, so it refers to the most recently constructed mediator.
    /// </summary>
    public static MainMenuMediator Instance;

    public MainMenuView view;

    public MainMenuMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
    }

    public void ShowNewsTips(int index,bool isShow)
    { 
        // Only indexes 1 to Count-1 are changed, and nothing happens before the view exists.
        if (view!=null&&index>0&&index< view.tipsSprite.Count)
        {
            view.tipsSprite[index].alpha = (isShow == true) ? 1 : 0;
        }
    }

    /// <summary>
    /// PureMVC delivers only these names to HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_MAIN_MENU);
        list.Add(NotifyDef.CLOSE_MAIN_MENU);
        list.Add(NotifyDef.ADD_STRENGTH_GUILD);
        list.Add(NotifyDef.ADD_EVOlE_GUILD);
        list.Add(NotifyDef.ADD_MAINREWARD_GUILD);
        list.Add(NotifyDef.ADD_EQUIMENT_GUILD);
        list.Add(NotifyDef.UPDATE_BAG);
        list.Add(NotifyDef.UPDATE_DEBRIS_BAG);
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_MAIN_MENU:
                OpenView();


				// Reapplies a guide marker requested while the menu was closed or not yet built.
				if (view!=null&&needGuild)
                {
                    addNewGuild();
                }

				break;
            case NotifyDef.CLOSE_MAIN_MENU:
                CloseView();
                break;
            case NotifyDef.ADD_STRENGTH_GUILD:
                // The flag is kept even without a view, so Init or a later OPEN_MAIN_MENU can add
                // the marker.
                needGuild = true;
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_EVOlE_GUILD:
                needGuild = true;
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_MAINREWARD_GUILD:
                needGuild = true;
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_EQUIMENT_GUILD:
                needGuild = true;
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.UPDATE_BAG:
                if (view!=null)
                {
                    // Both bag notifications only refresh badges; UPDATE_BAG is also sent by this
                    // mediator after the head card changes.
                    view.ChangeTips();
                }
                break;
            case NotifyDef.UPDATE_DEBRIS_BAG:
                if (view != null)
                {
                    view.ChangeDebrisTips();
                }
                break;
            default:

                break;

        }
    }

    /// <summary>
    /// Set by any ADD_*_GUILD notification; cleared only by the guided Item0 or Item1 press.
    /// </summary>
    bool needGuild;

    protected override void Init()
    {
        go = UITool.FindUIGameObject("MainMenu", UITool.PanelType.BottomRight);
        baseView = view = new MainMenuView(go);
        playUIAnimation = false;
        base.Init();
        // Handles guide requests that arrived before the view was built.
        if (needGuild)
        {
            addNewGuild();
        }
    }

    protected override void AddEvent()
    {     
        view.onClickBtn = OnBtnClicked;
       
    }
    void OnHeroItemChange(BaseItem source)
    {
        if (source == null)
        {
            return;
        }
        HeroConfig vo = source.itemVO as HeroConfig;
        // Skips items that are not heroes or that are already the head card, compared by
        // reference.
        if (vo != null && UIDataManager.Instance.HeadCard != vo)
        {
            // Local state changes only in the callback: role info and HeadCard are replaced, then
            // UPDATE_BAG refreshes this menu's badges.
            Cmds1.SetHeadCard(vo._id, delegate (RoleInfo roleInfo)
            {
                UIDataManager.Instance.role.RoleInfo = roleInfo;
                UIDataManager.Instance.HeadCard = vo;
                SendNotification(NotifyDef.UPDATE_BAG);
                UITool.ShowFloatMsg(vo.EnglishName + Localization.Get("已设置为援助武将"));
            });
        }
    }
    void OnClickHeroItem(BaseItem source)
    {
        if (DataSource.newguide)
        {
            return;
        }
        SendNotification(NotifyDef.OPEN_HERO_MENU, source);
    }
    void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Item0":
                // While a guide runs, Item0 reacts only at the steps that point at it; other
                // presses are ignored.
                if (NewGuildManager.isGuilding)
                {
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step2
                        || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step2
                        || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP1)
                    {
                        // Cleared before the next screen opens so a later OPEN_MAIN_MENU does not
                        // put the marker back.
                        needGuild = false;
                        SendNotification(NotifyDef.OPEN_CHARACTAR);
                        NewGuildManager.Instance.removeGuild(view.cachedGO, true);
                        MainSceneManager.Instance.CloseAllTips();
                    }
                }
                else
                {
                    SendNotification(NotifyDef.OPEN_CHARACTAR);
                    MainSceneManager.Instance.CloseAllTips();
                }
                break;
            case "Item1":
                if (NewGuildManager.isGuilding)
                {
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards2)
                    {
                        needGuild = false;
                        SendNotification(NotifyDef.OPEN_TASK);
                        NewGuildManager.Instance.removeGuild(view.cachedGO, true);
                        MainSceneManager.Instance.CloseAllTips();
                    }
                }
                else
                {
                    SendNotification(NotifyDef.OPEN_TASK);
                    MainSceneManager.Instance.CloseAllTips();
                }
                break;
            case "Item2"://福利
                // Items 2 to 5 do nothing while DataSource.newguide is set.
                if (!DataSource.newguide)
                {
                    SendNotification(NotifyDef.OPEN_NEWACTIVITY);
                    MainSceneManager.Instance.CloseAllTips();
                }
                break;
            case "Item3"://好友
                if (!DataSource.newguide)
                {
                    // With no Friend limit entry the screen opens; an entry of zero or less shows
                    // the limit's description instead.
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Friend))
                       
                    {
                        int v = UIDataManager.Instance.role.LimitDic[LimitIdEum.Friend];
                        if (v > 0)
                        {
                            SendNotification(NotifyDef.OPEN_FRIEND);
                            MainSceneManager.Instance.CloseAllTips();
                        }
                        else
                        {
                            UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Friend).Discribe);
                        }
                    }
                    else
                    {
                        SendNotification(NotifyDef.OPEN_FRIEND);
                        MainSceneManager.Instance.CloseAllTips();
                    }
                } 
                break;
            case "Item4"://装备 
                if (!DataSource.newguide)
                {
                    SendNotification(NotifyDef.OPEN_EquipBag);
                    MainSceneManager.Instance.CloseAllTips();
                }
                break;
            case "Item5"://打造
                if (!DataSource.newguide)
                {
                    SendNotification(NotifyDef.OPEN_Compound);
                    MainSceneManager.Instance.CloseAllTips();
                }
                break;
            case "Item6"://阵法

                // Item6 only shows a message.
                UITool.ShowFloatMsg("该功能暂未开启");

                break;
        }
    }

    void addNewGuild()
    {
        // Markers go only on an open menu; the request stays in needGuild for later.
        if (!isOpen)
        {
            return;
        }
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step2
                        || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step2
                        || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP1)
        {
            // The steps that lead to Item0 and the step that leads to Item1 place the marker at
            // different x offsets.
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-755, 150), 2, 1.5f);
        }
        else if(NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards2)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-632.6f, 150), 2, 1.5f);
        }
    }
}
