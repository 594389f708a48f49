/*
 * Drives the lucky-wheel panel through PureMVC notifications: the open notification builds and
 * shows a BigWheelPanel and then hides the loading indicator, and the close notification closes
 * it. Init looks up the "BigWheel" UI object, wraps it in the panel and shows a loading indicator.
 * AddEvent routes the panel's close-button name back here, where "Btn_Close" closes the mediator.
 */
using PureMVC.Interfaces;
using SimpleFramework;
using System.Collections.Generic;
using UnityEngine;

public class BigWheelMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "BigWheelMediator";
    /// <summary>
    /// Set in the constructor, so it refers to the most recently constructed mediator.
    /// </summary>
    public static BigWheelMediator Instance;
    private BigWheelPanel view;
    /// <summary>
    /// Set true in Init and never reset here, so only the first Init shows the loading indicator.
    /// </summary>
    private bool isLoading = false;                                //是否正在刷新

    public BigWheelMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Third;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> result = new List<string>();

        result.Add(NotifyDef.OPEN_BIGWHEEL_VIEW);
        result.Add(NotifyDef.CLOSE_BIGWHEEL_VIEW);
        result.Add(NotifyDef.UPDATA_BIGWHEEL_VIEW);
        return result;
    }

    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {
            case NotifyDef.OPEN_BIGWHEEL_VIEW:
                OpenView();
                // Runs after OpenView, so it hides the loading indicator that Init showed.
                UITool.ShowLoading(false, true, string.Empty);
                break;

            case NotifyDef.CLOSE_BIGWHEEL_VIEW :
                CloseView();
                break;

            case NotifyDef.UPDATA_BIGWHEEL_VIEW:
                if (view != null)
                {
                }
                break;

            default:
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("BigWheel", UITool.PanelType.Center);
        baseView = view = new BigWheelPanel(go);
        base.Init();
        if (isLoading) return;
        isLoading = true;
        UITool.ShowLoading(isLoading, true, string.Empty);
    }

    protected override void AddEvent()
    {
        // The panel passes only the clicked GameObject's name, which OnClickBtn switches on.
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                this.Close();                               //关闭
                break;
        }
    }
}
