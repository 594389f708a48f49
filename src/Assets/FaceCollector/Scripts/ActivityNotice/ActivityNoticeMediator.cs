/*
 * Mediator for the activity notice panel. It opens the panel when OPEN_ACTIVITYNOTICE arrives and
 * closes it when the view reports a click on its close button. Init binds the view to the scene
 * object, and AddEvent then wires the view's click callback back to this mediator.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ActivityNoticeMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "ActivityNoticeMediator";
    public static ActivityNoticeMediator Instance;
    ActivityNoticeView view;

    public ActivityNoticeMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_ACTIVITYNOTICE);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_ACTIVITYNOTICE:
                OpenView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("ActivityNotice");
        // baseView and view refer to the same panel: the base class works through baseView, while
        // AddEvent needs the typed view to reach onClickBtn.
        baseView = view = new ActivityNoticeView(go);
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
            // Only the close button's name is handled; any other name the view reports is ignored.
            case "Btn_Close":
                Close();
                break;
        }
    }

}
