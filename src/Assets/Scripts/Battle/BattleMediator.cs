/*
 * Drives the battle chapter screen. On OPEN_BATTLE it first makes sure the reward chapter list is
 * loaded, then opens the view. The list is requested under a one-second timer that offers a retry
 * after TotalTime ticks. While the screen is open, the main menu is slid aside and its storage
 * button changed, and Btn_Close puts both back. Guide notifications set NeedGuild and, once the
 * view exists, place a pointer whose target and position depend on the current guide step.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class BattleMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "BattleMediator";
    public static BattleMediator Instance;
    public BattleView view;
    /// <summary>
    /// Number of one-second ticks CheckNetRenect waits before offering a retry.
    /// </summary>
    private int TotalTime = 5;//关卡通关数据等待请求时间
    /// <summary>
    /// Reset to false by Btn_Close.
    /// </summary>
    public bool hasRespvpList = false;
    /// <summary>
    /// Set when the SamsungReward1 guide step places its pointer.
    /// </summary>
    public bool needBackTofirst = false;

    //帮助模块
    private bool NeedGuild = false;
    /// <summary>
    /// True once addNewGuild has placed a pointer. Open uses it to show the guide again, and
    /// Btn_Close clears it.
    /// </summary>
    public bool hasGuild = false;
    public BattleMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.First;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> result = new List<string>();
        result.Add("OPEN_BATTLE");
        result.Add("CLOSE_BATTLE");
        result.Add("UPDATE_BATTLE_LEVEL_STAR");
        result.Add("UPDATE_ROLE_INFO");
        result.Add("ADD_STRENGTH_GUILD");
        result.Add("ADD_BATTILE_GUILD");
        result.Add("ADD_EVOlE_GUILD");
        result.Add("ADD_FIGHT_GUILD");
        result.Add("ADD_START_GUILD");
        result.Add("ADD_HARDDUP_GUILD");
        result.Add("ADD_EQUIMENT_GUILD");
        return result;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_BATTLE":
                // A null list means the reward records were never fetched. GetData always stores a
                // non-null list, so later opens skip the request.
                if (UIDataManager.Instance.RewardChapterList == null)
                {
                    GetData();
                }
                else
                {
                    StartOpen();
                }
                break;
            case "CLOSE_BATTLE":
                CloseView();
                break;
            case "UPDATE_BATTLE_LEVEL_STAR":
                if (view != null)
                {
                    // The notification body must be an int; it is passed to the level view's
                    // progress update.
                    view.levelView.RecordUpdateProgress((int)notification.Body);
                }
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
            case "ADD_STRENGTH_GUILD":
            case "ADD_BATTILE_GUILD":
            case "ADD_EVOlE_GUILD":
            case "ADD_FIGHT_GUILD":
            case "ADD_START_GUILD":
            case "ADD_HARDDUP_GUILD":
            case "ADD_EQUIMENT_GUILD":
                {
                    // NeedGuild lets Init place the pointer when the view is built later; with a
                    // live view, the pointer is placed at once.
                    NeedGuild = true;
                    if (view != null)
                    {
                        addNewGuild();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Refreshes level progress with 0 when the view exists; Init also calls this right after
    /// building the view.
    /// </summary>
    private void UpdateData()
    {
        if (view != null)
            view.levelView.RecordUpdateProgress(0);
    }

    private void StartOpen()
    {
        OpenView();
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Battle", UITool.PanelType.Center);
        baseView = view = new BattleView(go);
        UpdateData();
        base.Init();
        if (NeedGuild)
        {
            addNewGuild();
        }
    }
    protected override void Open()
    {
        base.Open();
        // Shows the guide again only when a pointer was placed and the step is one for which
        // NeedCloseGuild returns false: Strength_Step1, EVOlE_Step1 or MAIN_Awards1.
        if (hasGuild && !NeedCloseGuild())
        {
            NewGuildManager.Instance.SetGuldVisibed = true;
        }

        // Moves the main menu to layer 12, slides its tween object to local X 900 over 0.5 s and
        // switches the storage button to a 37 by 37 "+" sprite; Btn_Close reverses each change.
        MainMenuMediator.Instance.isOpen = true;
        MainMenuMediator.Instance.view.SetLayer(12);
        LeanTween.moveLocalX(MainMenuMediator.Instance.view.tweenPosGameObj, 900, 0.5f);
        MainMenuMediator.Instance.view.btnStorageSprite.spriteName = "+";
        MainMenuMediator.Instance.view.btnStorageSprite.width = 37;
        MainMenuMediator.Instance.view.btnStorageSprite.height = 37;
        MainMenuMediator.Instance.view.showStorage = false;
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                // Closing also removes the guide pointer, then restores the main menu to layer 1,
                // local X -160 and a 31 by 11 "-" sprite.
                hasRespvpList = false;
                Close();
                NewGuildManager.Instance.removeGuild(view.cachedGO,true);
                hasGuild = false;
                MainMenuMediator.Instance.view.SetLayer(1);

                LeanTween.moveLocalX(MainMenuMediator.Instance.view.tweenPosGameObj, -160, 0.5f);
                MainMenuMediator.Instance.view.btnStorageSprite.spriteName = "-";
                MainMenuMediator.Instance.view.btnStorageSprite.width = 31;
                MainMenuMediator.Instance.view.btnStorageSprite.height = 11;
                MainMenuMediator.Instance.view.showStorage = true;

                break;
        }
    }

    private void addNewGuild()
    {
        // Only the first matching step places a pointer. Level-view steps attach it to
        // view.levelView.cachedGO, and the others attach it to view.cachedGO.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(360.5889f, 124.2f, 0), 4, 1.5f);
        }

        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step2)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(-178, -249, 0), 1, 1.5f);
        }

        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(360.5889f, 124.2f, 0), 4, 1.5f);
        }

        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(360.5889f, 124.2f, 0), 4, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Fighting2)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(-180, -388, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.SamsungReward1)
        {
            needBackTofirst = true;
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(196, -75, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.SamsungReward2)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(184, -135, 0), 2, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.HARDDUP_STEP1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(441, -87, 0), 1, 1.5f);
        }

        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP7)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(142, -321, 0), 1, 1.5f);
        }
    }

    private bool NeedCloseGuild()
    {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step1 ||
            NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step1 ||
            NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// 获取关卡内副本领取关卡数据
    /// </summary>
    private void GetData()
    {
        //请求通关奖励领取
        TimerMgr.Instance.AddCallBack(CheckNetRenect, TimerMgr.RepeatType.OneSecond);
        // Starts the timeout timer before sending the request. A reply stops the timer, hides the
        // loading indicator, stores the records and opens the view.
        Cmds1.GetRoleStarRewRec(data =>
        {
            TimerMgr.Instance.RemoveCallBack(CheckNetRenect, TimerMgr.RepeatType.OneSecond);
            UITool.ShowLoading(false);
            if (data == null)
            {
                // A null reply is stored as an empty list, so the field is no longer null and
                // OPEN_BATTLE won't request again.
                data = new List<int>();
            }

            UIDataManager.Instance.RewardChapterList = data;
            StartOpen();
        },
       error =>
       {
           // On error only a log entry is written; the timer keeps counting and still offers the
           // retry.
           Log.Cly("数据加载错误", string.Empty);
       });
    }
    /// <summary>
    /// Counts timer ticks toward TotalTime; reset to 0 when the timeout fires.
    /// </summary>
    private int curTime = 0;
    private void CheckNetRenect()
    {
        curTime++;
        // With TotalTime 5, the fifth tick stops the timer, hides loading and asks whether to
        // reconnect.
        if (curTime == TotalTime)
        {
            UITool.ShowLoading(false);
            curTime = 0;
            TimerMgr.Instance.RemoveCallBack(CheckNetRenect, TimerMgr.RepeatType.OneSecond);
            //获取数据超时弹出系统框
            MsgBox.Instance.Show(MsgHander, string.Empty, Localization.Get("网络连接错误,是否重新连接"), Localization.Get("确定"), Localization.Get("取消"));
        }
    }
    private void MsgHander(bool value)
    {
        // Confirming starts a new request with a new timer; cancelling leaves the screen unopened.
        if (value == true)
        {
            GetData();
        }
    }
}
