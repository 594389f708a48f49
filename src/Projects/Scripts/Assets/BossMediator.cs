/*
 * Drives the boss panel. Opening checks the role's GoToEnemy limit and loads the boss list from
 * the server, and the view opens only from that callback; the detail and close notifications
 * switch tabs or shut the panel. The constructor sets Instance, which BossItem, BossView and
 * BossDetailView read to gate fights on tspan and to run GetLastTime on a one-second timer.
 * GetLastTime turns the stored strong-enemy cooldown config into tspan and the countdown label,
 * and the time button sells the rest of the cooldown for diamonds.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using ProtoBuf;
using System;
using Other;

#region Mediator

public class BossMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "BossMediator";
    public static BossMediator Instance;
    private BossView view;
    private BossView.Tab currTab;
    /// <summary>
    /// Time left until the challenge cooldown ends; negative means fights are allowed. It keeps its
    /// default of zero until a cooldown config is available, and the fight checks treat zero as
    /// still cooling down.
    /// </summary>
    public TimeSpan tspan;

    public BossMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Third;
    }

    public bool refresh
    {
        set
        {
            if (view != null)
            {
                view.refresh = value;
            }
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(NotifyDef.Open_Boss);
        list.Add(NotifyDef.OPEN_BossDetail);
        list.Add(NotifyDef.Close_Boss);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.Open_Boss:
                // A missing limit entry counts as -1, so it is refused the same way as 0 or below.
                int limiLv = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.GoToEnemy)
                    ? UIDataManager.Instance.role.LimitDic[LimitIdEum.GoToEnemy]
                    : -1;
                if (limiLv <= 0)
                {
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.GoToEnemy).Discribe, 2);
                    break;
                }
                if (limiLv == 1)
                {
                    Cmds1.SetLimitOpen(LimitIdEum.GoToEnemy, null, null);
                }
                currTab = BossView.Tab.BossList;
                // The view opens from the list callback rather than here, so an empty list shows a
                // message without opening the panel.
                GetBossList();
                if (UIDataManager.Instance.strongEnemyCDConfig == null)
                {
                    Cmds1.HandleGetStrongEnemyCDById(data =>
                    {
                        UITool.ShowLoading(false);
                        UIDataManager.Instance.strongEnemyCDConfig = data;
                    });
                }
                break;
            case NotifyDef.OPEN_BossDetail:
                currTab = BossView.Tab.BossDetail;
                // With no view yet, only currTab changes, and Open later copies it into the view.
                if (view != null)
                {
                    view.ShowTab(currTab);
                    view.bossDetail.SetVO(notification.Body as StrongEnimyCreateConfig);
                }
                break;
            case NotifyDef.Close_Boss:
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Boss", UITool.PanelType.Center);
        view = new BossView(go);
        baseView = view;
        if (UIDataManager.Instance.strongEnemyCDConfig == null)
        {
            Cmds1.HandleGetStrongEnemyCDById(data =>
            {
                UITool.ShowLoading(false);
                UIDataManager.Instance.strongEnemyCDConfig = data;
            });
        }
        base.Init();
    }

    protected override void Open()
    {
        view.currTab = currTab;
        base.Open();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = new StringDelegate(OnClickBtn);
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                // Closing from the detail tab returns to the list; only the list tab closes the
                // panel.
                if (currTab == BossView.Tab.BossList)
                {
                    Close();
                }
                else
                {
                    currTab = BossView.Tab.BossList;
                    view.ShowTab(currTab);
                }
                break;
            case "Button_time":
                if (tspan.Ticks >= 0)
                {
                    // The price is the Minutes component (0–59) of tspan plus one, times CDPrice:
                    // 4 min 30 s left at a CDPrice of 10 costs 50. EnterRefrashBtn checks the same
                    // formula again.
                    MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, string.Format(Localization.Get("确定花费 [ff0000]{0}[-]元宝消除BOSS挑战CD吗？"), (tspan.Minutes + 1) * UIDataManager.Instance.strongEnemyCDConfig.CDPrice), Localization.Get("确定"), Localization.Get("取消"), true);
                }
                else
                {
                    UITool.ShowFloatMsg(Localization.Get("无需购买,冷却完毕！"), 2);
                }
                break;
        }
    }

    private void EnterRefrashBtn(bool isClick)
    {
        if (isClick)
        {
            // Diamonds are compared locally before the purchase command. The callback applies the
            // returned reward data and recomputes the cooldown.
            if (UIDataManager.Instance.role.RoleInfo.Diamond >= (tspan.Minutes + 1) * UIDataManager.Instance.strongEnemyCDConfig.CDPrice)
            {
                Cmds1.BuyStrongEnemyCD(param =>
                {
                    UITool.ShowLoading(false);
                    UITool.ShowFloatMsg(Localization.Get("购买成功"), 2);
                    UIDataManager.Instance.AddRewardData(param);
                    GetLastTime();
                });
            }
            else
            {
                UITool.ShowFloatMsg(Localization.Get("元宝不足"), 2);
            }
        }
    }

    private void GetBossList()
    {
        UITool.ShowLoading(true);
        Cmds1.GetEnemyList(list =>
        {
            UITool.ShowLoading(false);
            if (list != null && list.Count > 0)
            {
                UIDataManager.Instance.bossList = list;
                OpenView();
                view.ShowBossList(true);
            }
            else
            {
                UITool.ShowFloatMsg(Localization.Get("尚未发现强敌"), 2);
                MainSceneManager.SetHasNews(18, false);
            }
        });
    }

    public void GetLastTime()
    {
        // Server-adjusted UTC now, converted to local time before it is subtracted from the
        // cooldown end built from raw LastRefurbishTick ticks.
        var nowTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        var localTime = nowTime.ToLocalTime();
        // Without a config, tspan and the label keep their previous values.
        if (UIDataManager.Instance.strongEnemyCDConfig != null)
        {
            var vo = new DateTime(UIDataManager.Instance.strongEnemyCDConfig.LastRefurbishTick);
            // A refresh at 14:00 with CDminute 30 ends at 14:30. At 14:10, tspan is 20 minutes and
            // the label reads 00:20:00 followed by the localized suffix.
            var cdTime = vo.AddMinutes(UIDataManager.Instance.strongEnemyCDConfig.CDminute);
            tspan = cdTime - localTime;
            if (tspan.Ticks < 0)
            {
                view.labtime.text = Localization.Get("挑战CD");
            }
            else
            {
                view.labtime.text = string.Format("{0:00}:{1:00}:{2:00}", tspan.Hours, tspan.Minutes, tspan.Seconds) + Localization.Get("后刷新");
            }
        }
    }
}
#endregion
