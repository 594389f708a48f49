/*
 * Mediator for the guild panel. OPEN_GUID first checks the Sociaty limit, then picks a tab. It
 * opens an existing view, opens directly when sociatyConfig is cached, or fetches the player's
 * guild and picks MyGuild or GuildList from the reply. Other notifications forward an icon-setting
 * object, refresh guild info or refresh members, each only when the view exists. Closing from the
 * guild list while in a guild returns to MyGuild instead of closing.
 */
using System.Collections.Generic;


public class GuildMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "GuildMediator";
	
	public static GuildMediator Instance;
	
	public GuildView view;
	private GuildView.Tab currTab;
	private GuildView.MainTab currMainTab;
	private GuildData data;
	/// <summary>
	/// Set true after the first Init. Until then, every open pushes the chosen tab into the view.
	/// </summary>
	private bool hasInit;
	private GuildView.Tab defattab;
	
	public GuildMediator()
		: base("GuildMediator")
	{
		Instance = this;
		_uiLayer = UIManager.Layer.First;
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> notiList = new List<string>();
		notiList.Add("OPEN_GUID");
		notiList.Add("OPEN_GUILD_ICON_SETTING");
		notiList.Add("UPDATA_GUILD_INFO");
		notiList.Add("UPDATA_GUILD_MEMBER");
		return notiList;
	}
	
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		switch (notification.Name)
		{
			case "OPEN_GUID":
				int rollimit;
				// A missing limit entry counts as -1, so it is treated like any value of 0 or
				// below: the limit's description is shown and nothing opens.
				rollimit = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Sociaty) ? UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty] : -1;
				if (rollimit <= 0)
				{
					UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Sociaty).Discribe, 2f);
				}else 
				{
					// A value of exactly 1 also calls Cmds1.SetLimitOpen before opening; values
					// above 1 open without it.
					if (rollimit == 1)
					{
						Cmds1.SetLimitOpen(LimitIdEum.Sociaty);
					}
					// With no body, the tab defaults to GuildList.
					currTab = notification.Body == null ? GuildView.Tab.GuildList : ((GuildView.Tab)notification.Body);
					if (view != null)
					{
						// After the first Init, the tab is only overridden when the caller names
						// one. Reopening with no body keeps the tab the view was last on.
						if (!hasInit || notification.Body != null)
						{
							
							view.currTab = currTab;
							view.NeedShowTab = true;
						}
						OpenView();
					}else
					{
						// No view and no cached guild means the guild must be fetched before the
						// tab can be chosen.
						if (UIDataManager.Instance.sociatyConfig == null)
						{

							CheckGetdata();
						}else
						{
						
							OpenView();
						}
					}
					break;
				}	
				break;
			case "OPEN_GUILD_ICON_SETTING":
				// The body must be a SetGuildIconVO, or the cast throws. Without a view, the
				// request is dropped.
				SetGuildIconVO setVO = (SetGuildIconVO)notification.Body;
				if (view != null)
				{
					Log.Cly("open guidSeting", string.Empty);
					view.currTab = GuildView.Tab.GuildIconSetting;
					view.guildIconSettingView.setVO(setVO);
					view.Show(true);
				}
				break;
			case "UPDATA_GUILD_INFO":
				if (view != null)
				{
					view.myGuildView.SetVO(UIDataManager.Instance.sociatyConfig);
				}
				break;
			case "UPDATA_GUILD_MEMBER":
				if (view != null)
				{
					view.memberView.Update();
				}
				break;
		}
	}	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("Guild", UITool.PanelType.Center);
		baseView = view = new GuildView(go);
		view.currTab = currTab;
		
		
		base.Init();
		hasInit = true;
	}
	
	protected override void AddEvent()
	{
		view.onClickCloseBtn = OnClickCloseBtn;
	}
	
	private void OnClickCloseBtn()
	{
		// On the list tab with a cached guild, this reopens on MyGuild rather than closing; from
		// any other tab, or with no guild, it closes.
		if (view.currTab == GuildView.Tab.GuildList && UIDataManager.Instance.sociatyConfig != null)
		{
			SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
		}else
		{
			Close();
		}
	}
	
	protected override void Open()
	{
		// The view is shown and updated before it is registered with UIManager and raised to the
		// top.
		_isOpen = true;
		baseView.Show(true);
		UpdateView();
		
		UIManager.Instance.RegisterDisplay(this, recordLast);
		SetToTop();
	}
	//检测数据
	private void CheckGetdata()
	{
		//有数据
		if (UIDataManager.Instance.sociatyConfig != null) 
		{		
			OpenView();
			view.myGuildView.SetVO(UIDataManager.Instance.sociatyConfig);
		}else //没数据
		{
			// The overlay blocks input until GetMySociaty answers, and it is hidden first thing in
			// the callback.
			UITool.ShowLoading(true, true, string.Empty);
			Cmds1.GetMySociaty(data => 
							   {
									UITool.ShowLoading(false, true, string.Empty);
									// A null CreaterId is taken as having no guild: the cache is
									// cleared and the list tab is opened. Otherwise the reply is
									// cached and MyGuild opens. currTab is set before OpenView so
									// that Init copies it into a newly built view.
									if (data.CreaterId == null)
									{									
										UIDataManager.Instance.sociatyConfig = null;
										currTab = GuildView.Tab.GuildList;
										OpenView();	
									}else
									{
										UIDataManager.Instance.sociatyConfig = data;
										currTab = GuildView.Tab.MyGuild;
										OpenView();	
									}			
							   });
		}
	}
}
