/*
 * Mediator that opens the login award panel when the OPEN_LOGINAWARD notification arrives, and
 * closes it when the view reports a click on the button named Btn_Close. The constructor publishes
 * itself as the static Instance and puts the panel on the First UI layer. Init finds the panel
 * object and wraps it in a LoginAwardView before the base Init runs.
 */
using System;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class LoginAwardMediator : BaseMediator
{
    public static new LoginAwardMediator Instance;

	public const string MEDIATOR_NAME  = "LoginAwardMediator";

	LoginAwardView view;
	public LoginAwardMediator()
		:base(MEDIATOR_NAME){
        Instance = this;
		_uiLayer = UIManager.Layer.First;
	}
	
	public override IList<string> ListNotificationInterests(){
		List<string> list = new List<string> ();
		list.Add (NotifyDef.OPEN_LOGINAWARD);
		return list;
	}

	public override void HandleNotification(INotification notification){
		string name = notification.Name;
		switch(name){
		case NotifyDef.OPEN_LOGINAWARD:
			OpenView();
			break;
		}
	}


    protected override void Init()
    {
        int i;
        DateTime t = DateTime.Now;
        i = System.DateTime.DaysInMonth(t.Year, DateTime.Now.Month);

        go = UITool.FindUIGameObject("LoginAward", UITool.PanelType.Center);
        // The view goes into both fields: the base class works through baseView, and this class
        // keeps the typed reference that AddEvent uses.
        baseView = view = new LoginAwardView(go);
        base.Init();
    }

    protected override void AddEvent()
    {
        // This assigns the view's callback rather than adding to it, so this mediator is the only
        // listener for the view's button names.
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
}
