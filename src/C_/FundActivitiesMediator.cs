/*
 * Drives the fund panel from notifications: open and close notifications open or close it,
 * role-info and level-up notifications call the panel's uplevel, and a charge refresh reloads the
 * fund config for players at VIP 4 or above. Init builds FundActivitiesPanel. At VIP 4 or above it
 * first fetches RoleFundConfig through Cmds1 into DataReader and then calls initView; below VIP 4
 * it calls initView directly. Button names from the panel choose between closing and buying. A
 * successful purchase deducts 1000 diamonds locally, sends UPDATE_ROLE_INFO and reloads the
 * config.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class FundActivitiesMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "FundActivitiesMediator";

    /// <summary>
    /// The constructor sets this to the most recently created instance.
    /// </summary>
    public static FundActivitiesMediator Instance;

    private FundActivitiesPanel view;

    /// <summary>
    /// Guards the loading overlay in Init: once it is true, Init returns before showing the overlay
    /// again.
    /// </summary>
    private bool isLoading = false;

    public FundActivitiesMediator() :base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Third;
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> {
            NotifyDef.OPEN_FUND_VIEW,
            NotifyDef.CLOSE_FUND_VIEW,
            NotifyDef.UPDATE_FUND_VIEW,
            NotifyDef.UPDATE_ROLE_INFO,
            NotifyDef.LEVEL_UP,
            NotifyDef.REFRESH_CHARGE
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_FUND_VIEW:
                {
                    OpenView();
                    // Hides the loading overlay after OpenView returns.
                    UITool.ShowLoading(false, true);
                    break;
                }
            case NotifyDef.CLOSE_FUND_VIEW:
                {
                    CloseView();
                    break;
                }
            case NotifyDef.UPDATE_FUND_VIEW:
                {
                    break;
                }
			case NotifyDef.UPDATE_ROLE_INFO:
				{
                    // view is null until Init runs, so updates that arrive before the panel exists
                    // are dropped.
                    if (view != null)
                    {
                        view.uplevel();
                    }
					
					break;
				}
			case NotifyDef.LEVEL_UP:
			{
					if (view != null)
					{
						view.uplevel();
					}
					break;
				}
           case NotifyDef.REFRESH_CHARGE:
                {
                    // Below VIP 4 no request is sent and the panel keeps its current data.
                    if (UIDataManager.Instance.role.RoleInfo.VIP >= 4)
                    {
                        Cmds1.GetRoleFund((RoleFundConfig data) =>
                        {
                            //更新数据存储
                            DataReader.RoleFundConfig = data;
                            if (view != null)
                            {
                                view.initView();
                            }
                        });
                    }
                    break;
                }
        }
    }
    
    protected override void Init()
    {
        go = UITool.FindUIGameObject("FundActivities", UITool.PanelType.Center);
        baseView = view = new FundActivitiesPanel(go);
        base.Init();
        // At VIP 4 or above, initView waits for the fund config reply; otherwise it runs at once
        // with whatever DataReader already holds.
        if (UIDataManager.Instance.role.RoleInfo.VIP >= 4)
        {
            Cmds1.GetRoleFund((RoleFundConfig data) =>
            {
                //更新数据存储
                DataReader.RoleFundConfig = data;
                view.initView();
            });
        }
        else
        {
            view.initView();
        }

        if (isLoading)
        {
            return;
        }

        isLoading = true;
        UITool.ShowLoading(isLoading, true);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            // Button names come from the panel's onClickBtn; names other than these two do
            // nothing.
            case "Btn_Close":
                {
                    Close();
                    break;
                }
            case "FundBtn":
                {
                    BuyFund();
                }
                break;
        }
    }

    private void BuyFund()
    {
        int diamond = UIDataManager.Instance.role.RoleInfo.Diamond;
        // A gray buy button counts as the VIP-too-low state and stops the purchase before any
        // diamond check.
        if (view.buyColor.defaultColor == Color.gray)
        {
            UITool.ShowFloatMsg(Localization.Get("VIP等级不足"));
            return;
        }

        // For example, with 1500 diamonds the request is sent and success leaves 1500 - 1000 = 500
        // locally; with 999, only the not-enough message appears.
        if (diamond >= 1000)
        {
            UITool.ShowLoading(true, true);
            Cmds1.BuyFund((data) =>
            {
                UITool.ShowLoading(false, true);
                if (data)
                {
                    UITool.ShowFloatMsg(Localization.Get("购买成功"));
                    // The deduction is made locally and then announced with UPDATE_ROLE_INFO,
                    // which also reaches this mediator's own uplevel call.
                    UIDataManager.Instance.role.RoleInfo.Diamond -= 1000;
                    //发送扣除钻石更新header的通知
                    Facade.Instance.SendNotification(NotifyDef.UPDATE_ROLE_INFO);
                    //修改该玩家为购买状态
                    UIDataManager.Instance.role.IsBuyFund = true;

                    // Fetches the fund config again so that initView rebuilds the panel from the
                    // data after the purchase.
                    Cmds1.GetRoleFund((RoleFundConfig Funddata) =>
                    {
                        //更新数据存储
                        DataReader.RoleFundConfig = Funddata;
                        view.initView();
                    });
                }
            });
        }
        else
        {
            UITool.ShowFloatMsg(Localization.Get("元宝不足,购买失败")); 
        }
    }

}
