/*
 * Opens, refreshes and closes the gold purchase panel in response to four notifications, with the
 * view's setinfo repainting its contents. Init builds the BuyGoldView, and the first Init also
 * fills it and shows the loading indicator. Closing through the button may first reopen the card
 * evolve screen.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

#region Mediator

public class BuyGoldMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "BuyGoldMediator";
    public static BuyGoldMediator Instance;
    private BuyGoldView view;
    
    /// <summary>
    /// Set by the first Init and not cleared anywhere in this class, so later Init calls skip
    /// setinfo and the loading indicator.
    /// </summary>
    private bool isLoading;

    public BuyGoldMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Third;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_BUYGOLD_VIEW);
        list.Add(NotifyDef.CLOSE_BUYGOLD_VIEW);
        list.Add(NotifyDef.UPDATE_BUYGOLD_VIEW);
        list.Add(NotifyDef.REFRESH_CHARGE);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_BUYGOLD_VIEW:
                OpenView();
                UITool.ShowLoading(false);
                break;
            case NotifyDef.CLOSE_BUYGOLD_VIEW:
                view.critSprite.alpha = 0;
                CloseView();
                break;
            case NotifyDef.UPDATE_BUYGOLD_VIEW:
                // Unlike REFRESH_CHARGE, this case uses view without a null check, so it needs the
                // panel to have been built.
                view.setinfo();
                break;
            case NotifyDef.REFRESH_CHARGE:
                if (view != null)
                {
                    view.setinfo();
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("BuyGold", UITool.PanelType.Center);
        baseView = view = new BuyGoldView(go);
        base.Init();
        if (isLoading)
        {
            return;
        }
        isLoading = true;
        view.setinfo();
        UITool.ShowLoading(isLoading);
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
                view.critSprite.alpha = 0;
                // A pending evolve count of 1 reopens the evolve screen for
                // CardAttributeMediator.cardEvolve and resets the count, so this happens once per
                // request.
                if (CardEvolveView.CardEvolveCount == 1)
                {
                    Facade.Instance.SendNotification(NotifyDef.OPEN_EVOLVE,CardAttributeMediator.cardEvolve);
                    CardEvolveView.CardEvolveCount = 0;
                }
                Close();
                break;
        }
    }
}
#endregion
