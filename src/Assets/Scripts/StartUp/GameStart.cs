using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using VersionControl;
using torredex;
using static LandeliaBuildSetting;

public class GameStart : MonoBehaviour
{
	public static GameStart Instance;
	public delegate void DelegateUpdate(float time, float deltaTime);
	protected static List<DelegateUpdate> updateList = new List<DelegateUpdate>();
	public static GameObject container;
	public static float curTime;
	public bool debug = true;
	public bool needActive = true;
	private bool autoUpdate = true;
	public bool isSaveRes = true;
    [HideInInspector]
	public UpdateType updateType;
    [Header("此处改SDK已失效")]
    [Header("请从菜单栏'VesionsSwitchEditor/版本切换'进入切换")]
    public SDKTab SdkTab;
    public GameObject LoginPrefabNormal;//普通的界面
    public GameObject LoginPrefabForSuger;//另一客户端的界面（与默认不一样的地方是默认的有服务端按钮，该界面无服务端按钮）
    public bool isSendError;

	void Awake()
	{
		Instance = this;
		autoUpdate = true;

		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
		container = gameObject;
		DontDestroyOnLoad (container);
		Localization.language = "Simple";
		Init ();
	}
	
	public void Init()
	{
		GameObject objUIRoot = GameObject.Find("UI_Root");
		DontDestroyOnLoad(objUIRoot);
		UITool.Init(objUIRoot);
		AudioTool.Init(container.GetComponent<AudioSource>(),objUIRoot.GetComponent<AudioSource>());
		
		InitResManager();
        if (debug)
        {
            UITool.panel = GUIDebug.Get(container);
            Application.RegisterLogCallback(
                new Application.LogCallback(ProcessExceptionReport));
        }
        MyFacade.Init();
        updateType = UpdateType.OnlyByNeed;
        Facade.Instance.SendNotification("StartupCommand", autoUpdate);
        Facade.Instance.SendNotification("OPEN_LOGIN");

        ExchangeBase.errorCallBack = ErrorCallBack;
		ExchangeBase.carrier = this;
		StatisticsManager.carrier = this;
		h = GetUIRootHeight();
		if(UITool.uiRoot.manualHeight != h)
		{
			UITool.uiRoot.manualHeight = h;
			UITool.uiRoot.maximumHeight = h;
			UITool.uiRoot.minimumHeight = h;
		}
		UICamera.onScreenResize += ScreenResize;
#if !UNITY_EDITOR
		if(aux == null)
			aux = delegate
		{
			Debug.Log("有人作弊！");
		};
		ObscuredCheatingDetector.StartDetection(aux);
#endif
        Log.Cly("当前的sdktab是：" + SdkTab,"");
        TalkingDataFunc.StartRun ();
        Log.Cly("当前的sdktab是：" + SdkTab,"");
        sdkControl = gameObject.AddComponent<AnySDKControl>();

        Log.Cly("初始化YunZhong","");
        if (sdkControl != null)
        {
            sdkControl.SDKInit();
        }
    }

    int h;
    private static Action aux;
    public BaseSDK sdkControl;
    private string errorMsg;

	void fileCopyComplete(bool result)
	{
		LoginMediator.Instance.LoadSeverListXml();
	}
	public void LogCallback(string condition, string stackTrace, LogType type)
	{
		if(type == LogType.Exception || type == LogType.Error)
		{
			string debug = condition + "\n" + stackTrace;
			Log.Print(debug);
		}
		else
		{
			Log.Print(condition);
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(-20, -20, 50, 50), ".");
	}

	void Update()
	{
		for(int i = 0;i < updateList.Count;i ++)
		{
			try
			{
				DelegateUpdate temp = updateList[i];
				temp(Time.time,Time.deltaTime);
			}catch(Exception e){ Debug.LogException(e); }
		}
		curTime = Time.time;

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(MsgBox.Instance.show)
			{
				MsgBox.Instance.Show(false);
			}
			else if(!UIManager.Instance.UnRegisterLastDisplay()){
                if (sdkControl != null)
                {
                    sdkControl.LogoutFromGame();
                }
                else
                {
                    MsgBox.Instance.Show((exit) =>
                    {
                        if (exit)
                            Application.Quit();
                    }, "提 示", "确定退出游戏？", "确 定", "取 消", true);
                }
			}
		}
    }

    private void OnApplicationQuit()
    {
        TalkingDataFunc.EndRun();
        AudioTool.SaveVolumeSetting();
        torredex.TorredexAPI.GetInstance().Logout();
    }
    private void OnDestory()
    {
        TalkingDataFunc.EndRun();
    }

    public IEnumerator WaitForLoadAgain(Action go)
	{
		yield return new WaitForSeconds(5);
		if(go != null)
		{
			go();
		}
	}

	private void ProcessExceptionReport(string condition, string stackTrace, LogType type)
	{
		if(type == LogType.Exception || type == LogType.Error)
		{
			Log.Print("ExceptionReport:" + condition);
			Log.Print("Exception stackTrace:" + stackTrace);
		}
		else
		{
			Log.Print(condition);
		}
	}

    private void ErrorCallBack(string error, ExchangeResult result, ExchangeMethod method)
    {
        UITool.ShowLoading(false);
        if (!string.IsNullOrEmpty(error))
        {
            if (result == ExchangeResult.ConnectError)
            {
                Log.Wsy("ConnectError:" + method);
                UITool.ShowFloatMsg(error, 2);
            }
            else if (SceneControl.Instance.currLevel != "Fight")
            {
                UITool.ShowMsgBox(error);
            }
        }
    }

    private void ScreenResize()
    {
        h = GetUIRootHeight();
        UITool.uiRoot.manualHeight = h;
        UITool.uiRoot.maximumHeight = h;
        UITool.uiRoot.minimumHeight = h;
    }

    private int GetUIRootHeight()
    {
        return (int)((float)1280 * Screen.height / Screen.width);
    }

    private void InitResManager()
    {
        string ResPath = string.Empty;
        string webPath = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                ResPath = Application.dataPath + "/../ResControl/";
                webPath = "http://resource.example:8080/ResControl/";
                break;
            case RuntimePlatform.IPhonePlayer:
                ResPath = Application.persistentDataPath + "/";
                webPath = "http://resource.example:8080/ResControl/";
                break;
            case RuntimePlatform.Android:
                ResPath = Application.persistentDataPath;
                if (string.IsNullOrEmpty(ResPath))
                    ResPath = "/mnt/sdcard/commhyjlianxu/Android";
                ResPath += "/";
                webPath = "http://resource.example:8080/ResControl/";
                break;
            default:
                break;
        }
        ResManager.Instance.InitPath(ResPath, webPath);
        VersionControl.VersionManager.Instance.InitPath(ResPath, webPath);
    }

	public static void RegisterUpdateCallback(DelegateUpdate callback)
	{
		if(updateList.Contains(callback))
		{
			Debug.LogWarning("Main.cs, RegisterUpdateCallback: Sorry, Main's updatelist has contains this item:" + callback);
			return;
		}
		
		updateList.Add(callback);
	}
    
	
	public static void UnRegisterUpdateCallback(DelegateUpdate callback)
	{
		if(!updateList.Contains(callback))
		{
			Debug.LogWarning("Main.cs, UnRegisterUpdateCallback: Sorry, Main's updatelist has not contains this item:" + callback);
			return;
		}
		
		updateList.Remove(callback);
	}
}   
