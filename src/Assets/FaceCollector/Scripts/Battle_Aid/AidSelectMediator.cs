/*
 * Mediator for the panel where the player picks either a helper player or a team leader before a
 * battle. The tab comes from the OPEN_AID_SELECT notification body and is kept in currTab. It is
 * copied to the view at once if the view exists, or in Init when the view is first built. Clicks
 * come back through OnClickBtn: confirm stores the chosen helper or leader, cancel clears the
 * helper, and close on the helper tab returns to the screen of the current battle type. Every
 * other path reopens the embattle screen.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using UnityEngine;

public class AidSelectMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "AidSelectMediator";
    public static AidSelectMediator Instance;
    AidSelectView.Tab currTab;
    AidSelectView view;
    /// <summary>
    /// Setter only. It forwards to the view's refresh flag, which makes the next helper-tab Show
    /// fetch the helper list again. It is ignored before the view exists.
    /// </summary>
    public bool refresh { set { if (view != null) view.refresh = value; } }

    public AidSelectMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_AID_SELECT);
        list.Add(NotifyDef.ADD_BATTILE_GUILD);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_AID_SELECT:
                // A null body means tab 0, the helper tab; otherwise the body must be a boxed int,
                // e.g. 1 selects LEADERSELECT.
                currTab = (AidSelectView.Tab)(notification.Body == null ? 0 : (int)notification.Body);
                // Set before OpenView so that Show, which switches on curTab, uses the new tab.
                if (view != null)
                    view.curTab = currTab;
                OpenView();
                break;
            case NotifyDef.ADD_BATTILE_GUILD:
                // Guide highlights are attached to the view's cachedGO, so this notification is
                // ignored until the view exists.
                if (view != null)
                    addNewGuild();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("AidSelect");
        baseView = view = new AidSelectView(go);
        view.curTab = currTab;
        recordLast = false;
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                // Closing the helper tab returns to the screen for the current battle type; PVP
                // and unlisted types open nothing.
                if (currTab == AidSelectView.Tab.AISSELECT)
                {
                    SceneControl.BattleType type = SceneControl.Instance.battleType;
                    switch (type)
                    {
                        case SceneControl.BattleType.Start:
                            SendNotification(NotifyDef.OPEN_BATTLE);
                            break;
                        case SceneControl.BattleType.Challenge:
                            SendNotification(NotifyDef.OPEN_CHALLENGE);
                            break;
                        case SceneControl.BattleType.PaTaDup:
                            SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.PataDup);
                            break;
                        case SceneControl.BattleType.TimeLimitDup:
                            SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
                            break;
                        case SceneControl.BattleType.PVP:
                            break;
                        case SceneControl.BattleType.Boss:
                            SendNotification(NotifyDef.Open_Boss);
                            break;
                        case SceneControl.BattleType.Experience:
                            SendNotification(NotifyDef.OPEN_EXPERICENCE_VIEW);
                            break;
                        case SceneControl.BattleType.FIELD:
                            SendNotification(NotifyDef.OPEN_NATIONAL_VIEW);
                            break;
                    }
                }
                else
                {
                    SendNotification(NotifyDef.OPEN_EMBATTLE);
                    // Closing the leader tab returns to the embattle screen and resets the tab to
                    // the helper tab for the next open.
                    currTab = view.curTab = AidSelectView.Tab.AISSELECT;
                }
                break;
            case "Btn_Confirm":
                if (currTab == AidSelectView.Tab.AISSELECT)
                {
                    // The focused row of the helper list is converted to a role and stored as the
                    // aid role.
                    var friend = view.clipView.focusVO as FriendInfo;
                    UIDataManager.Instance.AidRole = FriendInfo.FriendInfoToRole(friend);
                }
                else
                {
                    var hc = view.LeaderClipView.focusVO as HeroConfig;
                    // The leader is saved per game mode under the PlayerPrefs key TeamLeader plus
                    // a digit: STORY 2, TEST 3, FIELD 4, anything else 1. For example, in FIELD
                    // mode the card id goes to TeamLeader4.
                    var key = "1";
                    switch (GameManager.GAMEMODE)
                    {
                        case GameManager.GameMODE.STORY:
                            key = "2";
                            break;
                        case GameManager.GameMODE.FIELD:
                            key = "4";
                            break;
                        case GameManager.GameMODE.TEST:
                            key = "3";
                            break;
                        default:
                            key = "1";
                            break;
                    }
                    PlayerPrefs.SetString("TeamLeader" + key, hc.CardId);
                }
               
                SendNotification(NotifyDef.OPEN_EMBATTLE);
                // Confirming also clears any guide highlight on this panel.
                NewGuildManager.Instance.removeGuild(view.cachedGO);
                break;
            case "Btn_Cancel":
                if (currTab == AidSelectView.Tab.AISSELECT)
                    UIDataManager.Instance.AidRole = null;
                SendNotification(NotifyDef.OPEN_EMBATTLE);
                break;
        }
    }
    /// <summary>
    /// Adds a guide highlight on this panel only at guide steps BATTLE_Step9 and BATTLE_Step10,
    /// each at its own position; other steps add nothing.
    /// </summary>
    void addNewGuild()
    {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step9)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-4f, -18.24f), 3, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step10)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(561f, -388f), 3, 1.5f);
        }
    }

}
