/*
 * Opens the panel for the talent limit after checking the role's limit entry, and redraws it when
 * role info changes. On "OPEN_NEWVALENT" it reads the role's limit value. A positive value opens
 * the panel, and a value of exactly 1 first calls Cmds1.SetLimitOpen. A missing or non-positive
 * value shows the configured description as a floating message. Button clicks from the panel
 * either close it or ask for the dungeon view on its PataDup tab.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class NewValentMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "NewValentMediator";
    public static NewValentMediator Instance;
    NewValentPanel view;
    bool isLoading;
    private int limitConfig;
    
	public NewValentMediator() : base(MEDIATOR_NAME) 
	{
		// Each construction overwrites the static Instance, so it always points at the most
		// recently created mediator.
		Instance = this;
		_uiLayer = UIManager.Layer.Second;
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string>list = new List<string>();
        list.Add("OPEN_NEWVALENT");
        list.Add("UPDATE_ROLE_INFO");
		return list;
	}
	public override void HandleNotification(INotification notification) 
	{
		switch (notification.Name) 
		{
            case "OPEN_NEWVALENT":
                // A missing key becomes -1 and is handled the same way as 0. For example, 1 calls
                // SetLimitOpen and then opens the panel, 5 only opens it, and -1 only shows the
                // message.
                limitConfig = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Talent) ? UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent] : -1;
                if (limitConfig > 0)
                {
                    if (limitConfig == 1)
                    {
                        Cmds1.SetLimitOpen(LimitIdEum.Talent, null, null);
                    }
                    OpenView();
                }
                else { UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Talent).Discribe); }
                
                break;
            case "UPDATE_ROLE_INFO":
                // view stays null until Init has run, so role updates that arrive before the panel
                // first opens are ignored.
                if (view!=null)
                {
                    view.showInfo();
                }
                break;
       	}
	}
	
	protected override void Init()
	{
        go = UITool.FindUIGameObject("NewValent", UITool.PanelType.Center);
		// The same panel object is stored both as the base view and as the typed view used by the
		// notification handler and AddEvent.
		baseView = view = new NewValentPanel(go);
        view.Variable = 1;
        view.showInfo();
        base.Init();
		UITool.ShowLoading(isLoading);			//是否显示加载文字
	}

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }
    
    void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "getThePath":
                SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                break;
        }
    }
}
