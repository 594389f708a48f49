/*
 * Keeps one lasting controller for every scene change. The controller is created on first access
 * and survives level loads. Each change first loads the "Load" scene. OnLevelWasLoaded there
 * fetches the target's resource group, then RealLoadLevel loads the scene named in loadingLevel.
 * On arrival the main-scene or fight-scene branch runs. The first entry after login waits for two
 * Enter calls, one after the data tables are read and one after the main scene loads, before it
 * builds the main UI. Later returns go through SceneMainReady and ProgressCloseToMain, which
 * reopen the view the last battle came from.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

public class SceneControl : MonoBehaviour
{
	//普通，限时，Boss，试炼，竞技
	public enum BattleType
	{
		/// <summary>
		/// The current value picks the progress bar (Boss uses BigBossBar), picks which view
		/// ProgressCloseToMain reopens, and decides whether the Load scene purges cached assets.
		/// </summary>
		Start=0,   	//起始场景
		Level=1,    //活动副本
		Challenge=2,//悬赏令副本
		PaTaDup=3,//爬塔副本
		TimeLimitDup=4,//限时召唤副本
		WeekDup = 5,
		Boss=6,
		Experience=7,//历练洞
		FIELD = 8,//国战
		INTRUSION = 9,//入侵
		PVP = 10,
	}
	public delegate void LoadLevelCallBack();

	public const string SCENE_LOAD = "Load";
	public const string SCENE_FIGHT = "Fight";
	public const string SCENE_MAIN = "MainScene";
	public const string SCENE_GAME_START = "GameStart";

	private static SceneControl instance;
	public List<string> heroList;
	
	public BattleType battleType = BattleType.Start;
	
	/// <summary>
	/// LoadFightLevel sets this to true; after a return to the main scene, ProgressCloseToMain
	/// reads it to reopen the last chapter or mode view instead of the main menu.
	/// </summary>
	private bool _openLastView;
	/// <summary>
	/// 是否打开上次章节/竞技场。
	/// </summary>
	/// <value><c>true</c> if open last view; otherwise, <c>false</c>.</value>
	public bool openLastView
	{
		get{
			return _openLastView;
		}
		set{
			_openLastView = value;
		}
	}
	/// <summary>
	/// Updated on every level load; StartupCommand compares it with "Fight" to decide whether to
	/// start the main-scene music.
	/// </summary>
	public string currLevel = string.Empty;
	/// <summary>
	/// The scene loaded once the Load scene's resources are ready. When it is empty, RealLoadLevel
	/// does nothing.
	/// </summary>
	public string loadingLevel = string.Empty;
	/// <summary>
	/// Set only on the fight path of the Load scene; the fight branch uses it to look up the loaded
	/// scene bundle.
	/// </summary>
	string sceneRes;

	/// <summary>
	/// Chapter picks the scene bundle path in Config.GetScenePath and stage picks the prefab inside
	/// it.
	/// </summary>
	int chapter;
	int stage;
	//这里有两个要注意：1.如果创建资源列表太多次了，会导致GC很频繁，2.还有就是前一个场景的资源没有释放，需要将不用的资源释放掉
	List<string> resList = new List<string>();

	/// <summary>
	/// The music volume saved before a fight. Fights play at 80 percent of it, for example 1.0
	/// becomes 0.8, and ProgressCloseToMain restores the saved value.
	/// </summary>
	float musicVolume = 1f;

	//载入场景回调
	LoadLevelCallBack loadLevelCallBack;

	/// <summary>
	/// Builds the controller on first use on a GameObject marked DontDestroyOnLoad, so its fields
	/// persist across scene loads.
	/// </summary>
	public static SceneControl Instance{
		get{
			if(instance == null){
				GameObject obj = new GameObject("SceneController");
				GameObject.DontDestroyOnLoad(obj);
				instance = obj.AddComponent<SceneControl>();
			}
			return instance;
		}
	}

	public void SceneFightReady(){
		if(GameManager.GAMEMODE!=GameManager.GameMODE.SHOWGAME){
			AudioTool.PlayMusic("Fight.mp3");
			AudioTool.musicVolume = musicVolume * 0.8f;
		}
		if(loadLevelCallBack != null)
			loadLevelCallBack();
		if(battleType == BattleType.Boss)
			BigBossBar.Instance.Close();
		else
			ProgressBar.Instance.Close();

		// Fight resources in resList are released from ResManager after a 0.5 second delay.
		StartCoroutine(UnloadAssetBundle());
	}

	bool firstEnterMain = false;
	public void Init()
	{

	}

	public void CreatRole()
	{
		TalkingDataFunc.SetAccountLevel(1);
		// The server reply comes to SelectHero, which moves on into GameStartEnter.
		Cmds1.SelectInitCard(0, SelectHero);

		StatisticsManager.Instance.FinishCreate();
		StatisticsManager.Instance.FinishCreateRoleType();
	}
	void SelectHero(Role role)
	{
		Cmds1.SetTutorialStep(3,(step)=>{
			UIDataManager.Instance.role.RoleInfo.TutorialStep = step;
		});

		UIDataManager.Instance.localGuideStep = 3;
		UIDataManager.Instance.role = role;
		UITool.ShowLoading(false, true);
		StatisticsManager.Instance.PlayerLogin();
		//传入创角时间
		StatisticsManager.Instance.create_time = UIDataManager.Instance.localTicks.ToString();
		NewGuildManager.Instance.firstAfterWar = true;
		GameStartEnter();
	}
	
	bool hasSendGetLoginNum = false;
	/// <summary>
	/// 游戏启动进入Load场景
	/// </summary>
	public void GameStartEnter()
	{
		if(DataSource.LoginOut)
			return;
		StartupCommand.Instance.RegisterOtherMediators();
		firstEnterMain = true;
		EnterCount = 0;
		HeartChek.Instance.Init();
		musicVolume = AudioTool.musicVolume;
		ProgressBar.Instance.Show();
		// The higher of the local and server tutorial steps wins. Steps 8 to 19 jump straight to
		// 20, so local 5 with server 12 gives 12, which becomes 20.
		var step = UnityEngine.Mathf.Max(UIDataManager.Instance.localGuideStep,UIDataManager.Instance.role.RoleInfo.TutorialStep);
		UIDataManager.Instance.localGuideStep = step;
		if(step>=8 && step <20)
		{
			UIDataManager.Instance.localGuideStep =20;
			Cmds1.SetTutorialStep(20, (game_step)=>
			{
				UIDataManager.Instance.localGuideStep = game_step;
			});
			DataSource.newguide = false;
		}

		// Enter runs here, at once or after the data tables are read, and again as the main-scene
		// load callback below; only the second call goes on.
		if(!DataReader.hasRead)
		{
			StartCoroutine(DataReader.ReadDataByVersion(Enter));
		}
		else
		{
			Enter();
		}

		LoadUILevel(Enter);
	}
	/// <summary>
	/// Reset to 0 by GameStartEnter, so each new login waits for both Enter calls.
	/// </summary>
	int EnterCount=0;
	void Enter()
	{
		EnterCount++;
		if(EnterCount<2)
			return;

		firstEnterMain = false;
		if(DataSource.LoginOut && GameStart.Instance.sdkControl != null)
		{
			GameStart.Instance.sdkControl.quasaliaLogoutCallback(null);
			return;
		}
		ProgressBar.Instance.Update(0.91f);
		ProgressBar.Instance.Close();
		//初始化主场景动画
		if(MainSceneManager.Instance!=null)
			MainSceneManager.Instance.InitStart();
		// The login count is requested only once for the lifetime of this controller, even across
		// later logins.
		if(!hasSendGetLoginNum)
		{
			hasSendGetLoginNum = true;
			Cmds1.HandleGetLoginNum((data)=>{
				UIDataManager.Instance.LoginNum = data;
			});
		}

		Cmds1.HandleGetRoleHolidayTask((data)=>{
			data.Sort(SortHeroByLevel);
			UIDataManager.Instance.role.HolidayTask = data;
		});
		PreLoadData.Instance.Init();
		UIDataManager.Instance.InitBag();
		NewGuildManager.Instance.InitData();

		Facade.Instance.SendNotification("UPDATE_ROLE_INFO");

		AudioTool.PlayMusic("MainScene.mp3");

		UIManager.Instance.ShowMainUI();
		
		NewGuildManager.Instance.Init();
		
		//关闭登陆界面
		Facade.Instance.SendNotification("CLOSE_LOGIN");

		AnnouncementMediator.Instance.FirstShow();
	}
	/// <summary>
	/// 按活动Id排序
	/// </summary>
	private static int SortHeroByLevel(RoleHolidayTask a,RoleHolidayTask b)
	{
		// A null entry compares as equal to anything, and equal HolidayIds return 0.
		if(a!=null&&b!=null)
		{
			if(a.HolidayId < b.HolidayId) 
				return -1;
			else if(a.HolidayId > b.HolidayId) 
				return 1;
		}
		return 0;
	}
	public void LoadUILevel(LoadLevelCallBack callBack = null)
	{
		if(DataSource.LoginOut)
			return;
		// A fight may have changed the time scale, and this resets it before the main scene loads.
		Time.timeScale = 1; //如果是从战斗场景回来则恢复游戏速度
		AudioTool.MainScene = true;

		loadLevelCallBack = callBack;
		loadingLevel = SCENE_MAIN;
		ProgressBar.Instance.Show();

		GameStart.Instance.StartCoroutine(GameStart.Instance.WaitForLoadAgain(()=>{
		}));
		Application.LoadLevel (SCENE_LOAD);
	}
	public void LoadStartLevel()
	{
		// loadingLevel is cleared, so when the Load scene's resources finish, RealLoadLevel
		// returns and the game stays in the Load scene.
		loadLevelCallBack = null;
		loadingLevel = string.Empty;
		UIManager.Instance.UnRegisterAllDisplay(true);
		Instance.battleType =  BattleType.Start;
		if(loadingLevel==SCENE_FIGHT)
		{
			AudioTool.musicVolume = musicVolume;
			AudioTool.PlayMusic("MainScene.mp3");
		}
		if(Application.loadedLevelName!=SCENE_LOAD)
			Application.LoadLevel (SCENE_LOAD);
		// Replaces the shared UI data object, so data from the previous role is not carried over.
		UIDataManager.Instance = new UIDataManager();
	}
	public void LoadFightLevel(int chapter,int stage,LoadLevelCallBack callBack = null)
	{
		AudioTool.MainScene = false;
		musicVolume = AudioTool.musicVolume;

		openLastView = true;
		loadLevelCallBack = callBack;
		this.chapter = chapter;
		this.stage = stage;
		FrontScenceCr.Chapter = chapter;
		loadingLevel = SCENE_FIGHT;
		// The same Boss check picks the bar that the Load scene reports progress to and that
		// SceneFightReady closes.
		if(battleType == BattleType.Boss)
			BigBossBar.Instance.Show();
		else
			ProgressBar.Instance.Show();

        Application.LoadLevel (SCENE_LOAD);
	}
	void OnLevelWasLoaded(int level)
	{
		currLevel = Application.loadedLevelName;

		switch(currLevel)
		{
		case SCENE_MAIN:
			Facade.Instance.SendNotification("OPEN_ANOTICE_VIEW");
			// During the first entry after login, the stored callback (Enter) builds the UI; later
			// returns from fights go through SceneMainReady.
			if(!firstEnterMain)
			{
				SceneMainReady();
			}
			else
			{
				if(loadLevelCallBack != null)
					loadLevelCallBack();
			}
			
			// When this flag is 1, the stored callback runs again and the flag is cleared.
			if(newBattleWin.newBattleWinLab == 1)
			{
				if(loadLevelCallBack != null)
					loadLevelCallBack();
				newBattleWin.newBattleWinLab =0;
			}
			if(MainMenuMediator.Instance.view!=null&&!MainMenuMediator.Instance.view.showStorage)
			{
				//默认收起菜单
				MainMenuMediator.Instance.view.SetLayer(1);
				LeanTween.moveLocalX(MainMenuMediator.Instance.view.tweenPosGameObj, -160, 0.5f);
				MainMenuMediator.Instance.view.btnStorageSprite.spriteName = "-";
				MainMenuMediator.Instance.view.btnStorageSprite.width = 31;
				MainMenuMediator.Instance.view.btnStorageSprite.height = 11;
				MainMenuMediator.Instance.view.showStorage = true;
			}
			StatisticsManager.Instance.IntoGame();
			break;
		case SCENE_LOAD:
			//要加载的场景不是主界面，这时清除场景所有的资源，确保场景资源只有主界面资源
			if(battleType != BattleType.Start)
			{
				TextureManager.Instance.ClearCache();
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}

			ProgressBar.Instance.Update(0.2f);

			//加载下一个场景的资源
			if(loadingLevel == SCENE_FIGHT)
			{
				StatisticsManager.Instance.IntoFightLoading();
				UIManager.Instance.UnRegisterAllDisplay(true);
				
				resList.Clear();
				
				resList.Add(Config.GetMusicPath("Fight.mp3"));
				sceneRes = Config.GetScenePath(chapter);
				resList.Add(sceneRes);
				
				//下个场景的资源加载完成后开始加载主场景资源
				ResTool.GetGroupRes(resList.ToArray(), "正在努力加载场景文件...", RealLoadLevel, (battleType == BattleType.Boss)?(Progress)BigBossBar.Instance:ProgressBar.Instance);
			}
			else
			{
				resList.Clear();
				
				resList.Add(Config.GetMusicPath("MainScene.mp3"));
				
				//下个场景的资源加载完成后开始加载主场景资源
				ResTool.GetGroupRes(resList.ToArray(), "正在努力加载场景文件...", RealLoadLevel, ProgressBar.Instance);

				StatisticsManager.Instance.IntoGameLoading();
			}

			break;
		case SCENE_FIGHT:
			StatisticsManager.Instance.IntoFight();
			
			Facade.Instance.SendNotification("CLOSE_ANOTICE_VIEW");
			
			Log.Wsy("进入Fight场景");
			// When the chapter bundle did not load, a built-in default stage is used; if the
			// bundle loaded but lacks the stage prefab, no scene object is created.
			if(ResManager.Instance.ContainsRes(sceneRes))
			{
				AssetBundle abScene = ResManager.Instance.GetRes(sceneRes).assetBundle;
				if(abScene.Contains(Config.GetScenePrefab(stage)))
				{
					GameObject goScene = Instantiate(abScene.Load(Config.GetScenePrefab(stage))) as GameObject;
					if(goScene!=null)
						goScene.transform.localScale = new Vector3(1.1f,1.1f,1);
				}
			}
			else
			{
				GameObject goScene = Instantiate(Resources.Load("DefaultScene/Stage")) as GameObject;
				if(goScene!=null)
					goScene.transform.localScale = new Vector3(1.1f,1.1f,1);
			}
			break;
		case SCENE_GAME_START:
			GameStart.Instance.Init();
			break;
		default:
			break;
		}
	}

	//进入主界面的状态
	void SceneMainReady()//程序主界面加载完成后异步预加载资源
	{
		if(DataSource.LoginOut && GameStart.Instance.sdkControl != null)
		{
			GameStart.Instance.sdkControl.quasaliaLogoutCallback(null);
			return;
		}
		if(DataSource.RefreshRoleInfo)
		{
			Cmds1.GetNewRoleInfo((data)=>{
				UIDataManager.Instance.role.RoleInfo = data;
				Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
				ProgressBar.Instance.Close(ProgressCloseToMain);
			});
		}
		else
		{
			ProgressBar.Instance.Close(ProgressCloseToMain);
		}

		// Any step below 20 is forced to 20 after a return to the main scene, and the server is
		// told to match.
		if(UIDataManager.Instance.localGuideStep <20)
		{
			UIDataManager.Instance.localGuideStep =20;
			Cmds1.SetTutorialStep(20, (step)=>
			                      {
				UIDataManager.Instance.role.RoleInfo.TutorialStep = step;
			});
			DataSource.newguide = false;
		}

	}
	void ProgressCloseToMain()
	{
		AudioTool.musicVolume = musicVolume;
		AudioTool.PlayMusic("MainScene.mp3");
		UIManager.Instance.ShowMainUI();
		NewGuildManager.Instance.Init();
		//初始化主场景动画
		if(MainSceneManager.Instance!=null)
			MainSceneManager.Instance.InitStart();
		
		//重连时不再进入子场景
		if(openLastView&&NewGuildManager.Instance.needShowDup())
		{
			// Reopens the mode view for the last battle type. Start, WeekDup, Boss and PVP have no
			// case and open nothing here.
			switch(battleType)
			{
			case BattleType.Level:
				if(MapMessageMediator.Instance.lastMediator!=null)
				{
					MapMessageMediator.Instance.lastMediator.isOpen = true;
					BattleMediator.Instance.lastMediator = null;
				}
				break;
			case BattleType.Challenge:
				Facade.Instance.SendNotification("OPEN_CHALLENGE");
				break;
			case BattleType.TimeLimitDup:
				Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
				break;
			case BattleType.Experience:
				Facade.Instance.SendNotification("OPEN_EXPERICENCE_VIEW");
				break;
			case BattleType.FIELD:
				Facade.Instance.SendNotification("OPEN_NATIONAL_VIEW");
				break;
			case BattleType.PaTaDup:
				Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
				Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.DupPrize);
				break;
			case BattleType.INTRUSION:
				// The intrusion view opens only when news flag 30 is present and true; otherwise a
				// float message is shown.
				if(MainSceneManager.HasNews.ContainsKey(30) && MainSceneManager.HasNews[30])//入侵
				{
					Facade.Instance.SendNotification("OPEN_INTRUSION");
				}
				else
				{
					UITool.ShowFloatMsg(Localization.Get("本轮活动已结束，请2分钟后前往邮箱领取奖"),2);
				}
				break;
			}
		}
		else
		{
			Facade.Instance.SendNotification("OPEN_MAIN_MENU");
		}
	}
	
	IEnumerator UnloadAssetBundle(){
		yield return new WaitForSeconds(0.5f);
		ResManager.Instance.RemoveRes(resList.ToArray());
	}

	/// <summary>
	/// 加载选择好的地图
	/// </summary>
	private void RealLoadLevel(bool loadAll)
	{
		// An empty target leaves the Load scene in place.
		if(string.IsNullOrEmpty(loadingLevel))
			return;
		
        Log.Wsy("LoadLevel: "+loadingLevel);

		Application.LoadLevel(loadingLevel);
	}

	private void BoxCallback(bool result)
	{
		// Only a true result returns to the main scene.
		if(result)
		{
			LoadUILevel();
		}
	}
	
}
