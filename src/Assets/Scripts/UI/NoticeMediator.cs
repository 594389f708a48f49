/*
 * Opens and closes the notice panel on the OPEN_NOTICE_VIEW and CLOSE_NOTICE_VIEW notifications.
 * Init builds a NoticeView over the NewNotice object, and AddEvent routes that view's button
 * clicks here by GameObject name. FirstShow lets a caller open the panel automatically once per
 * mediator instance.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class NoticeMediator : BaseMediator
{

    public const string MEDIATOR_NAME = "NoticeMediator";

    /// <summary>
    /// Set by the constructor, so it refers to the most recently constructed mediator.
    /// </summary>
    public static NoticeMediator Instance;

    private NoticeView view;
    private bool IsFirst = true;

    public NoticeMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        this._uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("OPEN_NOTICE_VIEW");
        list.Add("CLOSE_NOTICE_VIEW");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_NOTICE_VIEW":
                OpenView();
                break;
            case "CLOSE_NOTICE_VIEW":
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("NewNotice", UITool.PanelType.Center);
        baseView = view = new NoticeView(go);
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    /// <summary>
    /// btnName is the clicked GameObject's name, forwarded by NoticeView.OnBtnClicked. The arrow
    /// buttons page the tab strip, and other names are ignored.
    /// </summary>
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                this.Close();
                break;

            case "LeftBtn":
                this.view.MoveLeft();
                break;

            case "RightBtn":
                this.view.MoveRight();
                break;
        }
    }

    public void FirstShow()
    {
        if (IsFirst)
        {
            OpenView();

            IsFirst = false;
        }
    }
}
