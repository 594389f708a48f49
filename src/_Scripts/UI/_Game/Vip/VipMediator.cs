/*
 * Opens, refreshes and closes the VIP panel in response to four notifications. OPEN_VIP_VIEW opens
 * the view and picks the tab from the notification body. It then sets the VIP level shown and the
 * max-level state, and hides the loading indicator that Init turned on. Role updates and charge
 * refreshes reach the view only while it exists, and the close and tab buttons are handled in
 * OnClickBtn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;


public class VipMediator : BaseMediator
{

    public static VipMediator Instance;

    public const string MEDIATOR_NAME = "VipMediator";
    VipView view;
    List<VIPConfig> getAllVipList;


    public VipMediator()
        : base(MEDIATOR_NAME)
    {
        // Instance holds the most recently constructed mediator.
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notes = new List<string>();
        notes.Add("OPEN_VIP_VIEW");
        notes.Add("CLOSE_VIP_VIEW");
        notes.Add("UPDATE_ROLE_INFO");
		notes.Add("REFRESH_CHARGE");
        return notes;
    }

    bool isLoading = false;


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_VIP_VIEW":
                OpenView();
                // A null body means tab 0; otherwise the body must be a boxed int, or the cast
                // throws.
                currTab = (VipView.VipType)(notification.Body == null ? 0 : (int)notification.Body);
                if (view != null)
                {

                    int VipLevel = UIDataManager.Instance.role.RoleInfo.VIP;
                    // The level shown is never below 1, so VIP 0 and VIP 1 both display level 1.
                    if (VipLevel > 1)
                    {
                        view.Variables = VipLevel;
                    }
                    else
                    {
                        view.Variables = 1;
                    }

                    // At level 15 the tips label and the alternate background appear, the progress
                    // bar is full, and the text reads Max/Max.
                    if(VipLevel==15)
                    {
                        NGUITools.SetActive(view.label_Tips, true);
                        NGUITools.SetActive(view.sprite_bb, true);
                        NGUITools.SetActive(view.spritebg, false);
                        view.labelExe.text = "Max/Max";
                        view.progressBar.value = 1;
                    }
                    else
                    {
                        NGUITools.SetActive(view.label_Tips, false);
                        NGUITools.SetActive(view.sprite_bb, false);
                        NGUITools.SetActive(view.spritebg, true);
                    }



                    // The level and the tab are applied after the max-level widgets are set.
                    view.setVO(view.Variables);
                    view.showVipTapy((int)currTab);
                }
                UITool.ShowLoading(false);
                break;
            case "CLOSE_VIP_VIEW":
                CloseView();
                break;
            case "UPDATE_ROLE_INFO":
                if (view != null)
                {
                    view.SetLordVipVO();
                }
                break;
            case "REFRESH_CHARGE":
                if (view != null)
                {
                    view.rechargeView.ChageCallBack();
                }
                break;
        }
    }

    public VipView.VipType currTab;//当前tab


    #region override methods
    protected override void Init()
    {
        go = UITool.FindUIGameObject("vip", UITool.PanelType.Center);
        baseView = view = new VipView(go);
        // Shows whatever tab currTab holds when the view is built.
        view.showVipTapy((int)currTab);
        // The recharge list is filled from the charge configs when the view is created.
        view.rechargeView.dataSource = DataReader.chargeConfigList;

        base.Init();
        // isLoading stops later Init calls from turning the loading indicator on again;
        // OPEN_VIP_VIEW turns it off.
        if (isLoading) return;
        isLoading = true;
        UITool.ShowLoading(isLoading);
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
                break;
            case "Button_Tab":
                // Button_Tab selects tab 1 and Button_Tab1 selects tab 0.
                view.showVipTapy(1);
                break;
            case "Button_Tab1":
                view.showVipTapy(0);
                break;
        }
    }



    #endregion



}
