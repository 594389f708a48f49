/*
 * Opens and closes the flash-sale panel in response to two notifications. Opening requests the
 * sale list from the server first and opens the panel only in the success callback, then stores
 * the list and refreshes the panel; a failed request does nothing. The static Instance is set on
 * construction, so sale items and the time manager can reach the open panel. Panel buttons report
 * their names: close closes the panel, and recharge sends OPEN_VIP_VIEW and closes all tips.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
public class FlashSaleMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "FlashSaleMediator";
    public FlashSalePanel view;
    public static FlashSaleMediator Instance;
    public FlashSaleMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        Instance = this;
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>();
        interests.Add("OPEN_FLASHSALE");
        interests.Add("CLOSE_FLASHSALE");
        return interests;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_FLASHSALE":
                Cmds1.HandleGetFlashSaleList(delegate(List<FlashSale> configs)
                {
                    OpenView();
                    if (view!=null)
                    {
                        view.FlashSaleConfig = configs;
                        view.RefreshView();
                    }
                }, delegate(string error)
                {
 
                });
                break;
            case "CLOSE_FLASHSALE":
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("FlashSale", UITool.PanelType.Center);
        // view and baseView refer to one panel, so the base class manages the same object this
        // mediator refreshes.
        baseView = view = new FlashSalePanel(go);
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Button_Close":
                Close();
                break;
            case "Btn_Recharge":
                SendNotification("OPEN_VIP_VIEW");
                MainSceneManager.Instance.CloseAllTips();
                break;
        }
    }
}
