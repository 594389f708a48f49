/*
 * Mediator for the scrolling announcement panel on the main UI layer. OPEN_ANOTICE_VIEW opens it
 * and CLOSE_ANOTICE_VIEW hides the panel. FirstShow opens it only on its first call for this
 * mediator instance, after which IsFirst stays false.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class AnnouncementMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "AnnouncementMediator";
    public new static AnnouncementMediator Instance;
    private AnnouncementPanel view;
    private bool IsFirst = true;
    private bool isLoading = false;

    public AnnouncementMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.MainUI;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_ANOTICE_VIEW);
        list.Add(NotifyDef.CLOSE_ANOTICE_VIEW);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_ANOTICE_VIEW:
                OpenView();
                break;
            case NotifyDef.CLOSE_ANOTICE_VIEW:
                view.Show(false);
                break;
        }
    }


    protected override void Init()
    {
        go = UITool.FindUIGameObject("AnnouncementPanel");
        // Only the typed view field is set here; baseView is not assigned.
        view = new AnnouncementPanel(go);

        base.Init();
    }

    protected override void AddEvent()
    {
    }
    
    public void FirstShow()
    {
        if (IsFirst)
        {
            OpenView();
            IsFirst = false;
        }
    }

    /// <summary>
    /// Replaces the base Open: marks the mediator open, registers it with UIManager, updates the
    /// view, then shows the panel, which starts the scrolling text.
    /// </summary>
    protected override void Open()
    {
        _isOpen = true;
        UIManager.Instance.RegisterDisplay(this, recordLast);
        UpdateView();
        view.Show(true);
    }



}
