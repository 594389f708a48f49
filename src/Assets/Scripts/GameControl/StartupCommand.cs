using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using VersionControl;

/// <summary>
/// 游戏启动
/// </summary>
public class StartupCommand : SimpleCommand {
	public static StartupCommand Instance = new StartupCommand();

	public const string CMD_NAME = "StartupCommand";

	List<BaseMediator> registerMediatorList;
	public StartupCommand()
	{
		registerMediatorList = new List<BaseMediator>();
	}

	List<string> preResList;
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
		Facade.RegisterMediator(new LoginMediator());
		Facade.RemoveCommand(CMD_NAME);
		LoginMediator.Instance.LoadSeverListXml();

		bool isEnableUpdate = (bool)notification.Body;
		#if !OFFLINE
		if(UnityEngine.Application.internetReachability!= UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork)
			isEnableUpdate = false;
		#endif
		if(isEnableUpdate)
		{
			UnityEngine.Caching.CleanCache();
			VersionManager.Instance.CheckUpdate(OnFinishUpdate, GameStart.Instance.updateType, ResLoadingProgress.Instance, Localization.Get("正在检测资源更新..."));
		}
		else
		{
			OnFinishUpdate(false);
		}

	}

	private void OnFinishUpdate(bool result)
	{
		Log.Wsy("FinishUpdate:"+result);
		InitPreResList();
		if(preResList.Count>0)
		{
			ResTool.GetGroupRes(preResList.ToArray(), string.Empty, PreResLoaded, null);
		}
		else
		{
			PreResLoaded(true);
		}

	}
	/// <summary>
	/// 初始化预加载资源列表
	/// </summary>
	private void InitPreResList()
	{
		preResList = new List<string>();
		preResList.Add(Config.GetMusicPath("MainScene.mp3"));
		preResList.Add(Config.GetSoundPath("Ui_button.mp3"));
		//预加载服务器列表配置表
		preResList.Add(Config.ServerListXml);
		preResList.Add("Res/Xml/filter.txt");
	}
	private void PreResLoaded(bool laodAll)
	{
		if(SceneControl.Instance.currLevel != "Fight")
			AudioTool.PlayMusic("MainScene.mp3");
	}

	

	/// <summary>
	/// 注册登陆之后的Mediator
	/// </summary>
	public void RegisterOtherMediators()
	{
		RegisterMediator(new MainUIMediator());
		RegisterMediator(new MainMenuMediator());
		RegisterMediator(new SystemMediator());
		RegisterMediator(new StoreMediator());
		RegisterMediator(new BattleMediator());
		RegisterMediator(new BagSelectMediator());
		RegisterMediator(new PopBoxMediator());
		RegisterMediator(new CardDetailMediator());
		RegisterMediator(new CharactarMediator());
		RegisterMediator(new CompoundMediator());
		RegisterMediator(new EmbattleMediator());
		RegisterMediator(new ForgeMediator());
		RegisterMediator(new BossMediator());
		RegisterMediator(new NewShopMediator());
		RegisterMediator(new GuildMediator());
		RegisterMediator(new GuildDetailMediator());
		RegisterMediator(new GuildIconSettingMediator());
		RegisterMediator(new LoginAwardMediator());
		RegisterMediator(new DupMediator());
		RegisterMediator(new MapMessageMediator());
		RegisterMediator(new AidSelectMediator());
		RegisterMediator(new TaskMediator());
		RegisterMediator(new ChallengeMediator());
		RegisterMediator(new FriendMediator());
		RegisterMediator(new MailMediator());
		RegisterMediator(new AtlasMediator());
		RegisterMediator(new VipMediator());
		RegisterMediator(new NationalWarMediator());
		RegisterMediator(new ChatMediator());
		RegisterMediator(new NoteLingMediator());
		RegisterMediator(new GodAnimalMediator());
		RegisterMediator(new BuyGoldMediator());
		RegisterMediator(new NewActivityMediator());
		RegisterMediator(new PlayerInfoMediator());
		RegisterMediator(new NewValentMediator());
		RegisterMediator(new CardAttributeMediator());
		RegisterMediator(new EquipBagMediator());
		RegisterMediator(new EquipMediator());
		RegisterMediator(new BuyTiliMediator());
		RegisterMediator(new RankMediator());
		RegisterMediator(new NoticeMediator());
		RegisterMediator(new BigWheelMediator());
		RegisterMediator(new SingleMediator());
		RegisterMediator(new FlashSaleMediator());
		RegisterMediator(new ActivityNoticeMediator());
		RegisterMediator(new IntrusionMediator());
		RegisterMediator(new AnnouncementMediator());
		RegisterMediator(new LevelActivityMediator());
		RegisterMediator(new NewExperienceMediator());
		RegisterMediator(new EquipRefineMediator());
		RegisterMediator(new FundActivitiesMediator());
		RegisterMediator(new DJActivityMediator());
	}
	void RegisterMediator(BaseMediator t)
	{
		if(!registerMediatorList.Contains(t))
		{
			registerMediatorList.Add(t);
			Facade.RegisterMediator(t);
		}
	}
	public void UnRegisterAllOtherMediators()
	{
		for(int i = 0,length = registerMediatorList.Count; i < length; i++)
		{
			var mediator = registerMediatorList[i];
			Facade.RemoveMediator(mediator.MediatorName);
			mediator.Destory();
		}
		registerMediatorList.Clear();
	}
	void RegisterCommand()
	{
	}

}
