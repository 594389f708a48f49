/*
 * Routes PureMVC notifications to the shop panel. An open request records the tab to show and
 * opens the panel. A role-info update refreshes each tab's balance label and refresh counters.
 * Each per-shop update name re-fetches that shop's list from the server. Init builds the
 * NewShopView around the "NewShop" center panel and fills its labels, Open copies the requested
 * tab into the view, and the view's close callback is wired to Close.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using PureMVC.Patterns;
using Games.GlobeDefine;

public class NewShopMediator: BaseMediator {
	
	private NewShopView view;
	/// <summary>
	/// Tab asked for by the last OPEN_NEWSHOP; kept here because the view may not exist yet, and it
	/// is only applied in Open.
	/// </summary>
	private NewShopView.Tab curTanView;
	
	public  const string MEDIATOR_NAME = "NewShopMediator";
	/// <summary>
	/// Set by the constructor, so it refers to the most recently constructed mediator.
	/// </summary>
	public static NewShopMediator Instance;
	
	public NewShopMediator():base(MEDIATOR_NAME) {
		Instance = this;
		this._uiLayer = UIManager.Layer.First;
	}

    public override IList<string> ListNotificationInterests() {
		List<string> res = new List<string>();
		res.Add("OPEN_NEWSHOP");
        res.Add("UPDATE_ROLE_INFO");
        res.Add("UPDATE_NEWSHOP_Gold");
        res.Add("UPDATE_NEWSHOP_LiLian");
        res.Add("UPDATE_NEWSHOP_Friend");
        res.Add("UPDATE_NEWSHOP_Win");
        res.Add("UPDATE_NEWSHOP");
    

		return res;
	}
	
	public override void HandleNotification (INotification notification)
	{
		switch(notification.Name){
            case "OPEN_NEWSHOP":
                // A null body falls back to 0, the first Tab member, GoldShop; any other body is
                // unboxed, so it must be a boxed int or Tab.
                curTanView = (NewShopView.Tab)(notification.Body ?? 0);
                OpenView();
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;

            case "UPDATE_NEWSHOP_Gold":
                // Every update case checks view for null, so notifications that arrive before the
                // panel was first built are ignored.
                if (view != null)
                {
                    view.GoldShop.GetGoldShopDic();
                }
                break;

            case "UPDATE_NEWSHOP_LiLian":
                if (view != null)
                {
                    view.LilianShop.GetLilianShopDic();
                }
                break;

            case "UPDATE_NEWSHOP_Friend":
                if (view != null)
                {
                    view.FriendShop.GetFriendShopDic();
                }
                break;

            case "UPDATE_NEWSHOP_Win":
                if (view != null)
                {
                    view.WinShop.GetWinShopDic();
                }
                break;

            case "UPDATE_NEWSHOP":
                if (view != null)
                {
                    // Redraws all four lists from cached data; Friend passes true so its level
                    // check cannot skip the rebuild.
                    view.WinShop.GoodShow(true);
                    view.GoldShop.GoodShow();
                    view.LilianShop.GoodShow();
                    view.FriendShop.GoodShow(true);
                }
                break;
		}
	}

    /// <summary>
    /// Does nothing until Init has created the view.
    /// </summary>
    public void UpdateData()
    {
        if (view != null)
        {
            RoleInfo roleInfo = UIDataManager.Instance.role.RoleInfo;
            view.FriendShop.UpdateData();
            view.WinShop.UpdateData();
            view.GoldShop.UpdateData();
            view.LilianShop.UpdateData();
        }
    }
	
	protected override void Init ()
	{
		go = UITool.FindUIGameObject("NewShop",UITool.PanelType.Center);
		// The view must exist before UpdateData, which skips all work while view is null.
		baseView = view = new NewShopView(go);
        UpdateData();
		base.Init ();
	}
	
	protected override void Open ()
	{
		// NewShopView.Show reads currTab to pick the visible tab, so the requested tab is copied
		// in before base.Open.
		view.currTab = curTanView;
		base.Open ();
	}
	
	protected override void AddEvent ()
	{
		view.OnClickBtn = OnBtnClick;
		base.AddEvent ();
	}
	/// <summary>
	/// Any button routed here closes the panel; the name passed in is not used.
	/// </summary>
	private void OnBtnClick(string str){
		Close();
	}
}
