/*
 * Opens and closes the guild detail panel in response to the OPEN_GUILD_DETAIL and
 * CLOSE_GUILD_DETAIL notifications. The open notification's body picks the tab. The tab reaches
 * the GuildDetailView directly when the view already exists, or through Init when the view is
 * built. Both the view's close button and the close notification end in Close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildDetailMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "GuildDetailMediator";

    /// <summary>
    /// Points at the most recently constructed mediator and is set in the constructor.
    /// </summary>
    public static GuildDetailMediator Instance;

    GuildDetailView view;
    GuildDetailView.Tab currTab;
    GuildData data;

    public GuildDetailMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }


    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(NotifyDef.OPEN_GUILD_DETAIL);
        notifications.Add(NotifyDef.CLOSE_GUILD_DETAIL);
        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_GUILD_DETAIL:
                // A null body means GuildList. Any other body is unboxed as a GuildDetailView.Tab.
                currTab = notification.Body == null ? GuildDetailView.Tab.GuildList : (GuildDetailView.Tab)notification.Body;
                if (view != null)
                {
                    view.currTab = currTab;
                }
                OpenView();
                break;
            case NotifyDef.CLOSE_GUILD_DETAIL:
                Close();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("GuildDetail", UITool.PanelType.Center);
        baseView = view = new GuildDetailView(go);
        // Copies the tab chosen by the last open notification into the fresh view before
        // base.Init, since HandleNotification only sets the tab on a view that already exists.
        view.currTab = currTab;
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickCloseBtn = OnClickCloseBtn;
    }

    void OnClickCloseBtn()
    {
        Close();
    }
}
