/*
 * Connects the game to the mobile SDKs: UcInit configures and starts UCGameSdk, and the other
 * methods open login, report the role, log out and react to SDK callbacks. Each successful login
 * path runs the same steps, whether it is the session check in Test, the AnySDK callback in
 * AnyLogin or the sid check in LoginCallBack2. Those steps are: set
 * DataSource.hasQUASALIALoginBack, record the account login, send "INITSEVERLIST", and call
 * LoginMediator.UserLogin only if a server is already selected. Failed checks reopen the SDK
 * login. kkkLogoutCallback clears both DataSource login flags, so a later login starts over with
 * server selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using anysdk;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using socket;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using VersionControl;
using torredex;

public class SDKControl : MonoBehaviour
{
    void Start () {

	}

    public void SDKInit()
    {
        UcInit();
    }

    public void AnySDKInit()
    {
    }

    /// <summary>
    /// Applies the log level, orientation and login UI switch from UCConfig first, then starts the
    /// SDK with the remaining UCConfig values; SDKInit reaches this path.
    /// </summary>
    public void UcInit()
    {
        UCGameSdk.setLogLevel(UCConfig.logLevel);
        UCGameSdk.setOrientation(UCConfig.orientation);
        UCGameSdk.setLoginUISwitch(UCConfig.loginUISwitch);
        UCGameSdk.initSDK(UCConfig.debugMode, UCConfig.logLevel, UCConfig.cpid, UCConfig.gameid, UCConfig.serverid, UCConfig.servername, UCConfig.enablePayHistory, UCConfig.enableLogout);
    }
    public void LogoutFromGame()
    {
        UCGameSdk.exitSDK();
    }

    /// <summary>
    /// Calls the static Java method SetNoticeTip on the class named Global.PackageForAndroid plus
    /// ".GameSdk"; the using block releases the Java class reference afterwards.
    /// </summary>
    public void SetNoticeTip(bool isAble,bool IsUpdate)
    {
        using (AndroidJavaClass jo_1 = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk"))
        {
            jo_1.CallStatic("SetNoticeTip", isAble, IsUpdate);
        }
    }

    /// <summary>
    /// Opens the SDK login and returns true at once, so the result only says the request was
    /// issued; the login outcome arrives later.
    /// </summary>
    public bool ShowKKKLogin()
    {
        UCGameSdk.login(false, string.Empty);
        return true;
    }

    /// <summary>
    /// Reports the entered role: the fields go as one JSON object under "loginGameRole", and the
    /// server name, role id and nickname go to notifyZone.
    /// </summary>
    public void KKKSendMsg(string severName,string roleId,string nike,int level,string severid)
    {
        JsonData userData = new JsonData();
        userData["roleId"] = roleId;
        userData["roleName"] = nike;
        userData["roleLevel"] = level;
        userData["zoneId"] = severid;
        userData["zoneName"] = severName;
        UCGameSdk.submitExtendData("loginGameRole",  userData.ToJson());
        UCGameSdk.notifyZone( severName, roleId, nike);
	}
    /// <summary>
    /// Handles an AnySDK user callback string that must decode to a dictionary with "code" and
    /// "msg" keys; a missing key throws KeyNotFoundException and a non-numeric code makes
    /// Convert.ToInt32 throw. Only the init, login, failed-login and exit codes log or act; the
    /// other listed codes do nothing.
    /// </summary>
    private void UserExternalCall(string msg)
    {
        Debug.Log("UserExternalCall(" + msg + ")");
        Dictionary<string, string> dic = AnySDKUtil.stringToDictionary(msg);
        int code = Convert.ToInt32(dic["code"]);
        string result = dic["msg"];
        Log.Print("UserExternalCall  收到回调:" + code);
        switch (code)
        {
            //初始化SDK成功回调
            case (int)UserActionResultCode.kInitSuccess:
                Log.Print("初始化SDK成功回调");
                break;
            //初始化SDK失败回调
            case (int)UserActionResultCode.kInitFail:
                Log.Print("初始化SDK失败回调");
                break;
            //登陆成功回调
            case (int)UserActionResultCode.kLoginSuccess:
                Log.Print("登陆成功回调");
                // Success hands off to AnyLogin, which reads the user id from AnySDK.
                AnyLogin();
                break;
            //登陆失败回调
            case (int)UserActionResultCode.kLoginNetworkError:
            case (int)UserActionResultCode.kLoginFail:
            case (int)UserActionResultCode.kLoginCancel:
                Log.Print("登陆失败回调------------code:" + code + "----result:" + result);
                break;
            //登出成功回调
            case (int)UserActionResultCode.kLogoutSuccess:
                {
                    break;
                }
            //登出失败回调
            case (int)UserActionResultCode.kLogoutFail:
                {
                    break;
                }
            case (int)UserActionResultCode.kPlatformEnter:
                {
                    break;
                }
            case (int)UserActionResultCode.kPlatformBack:
                {
                    break;
                }
            case (int)UserActionResultCode.kPausePage:
                {
                    break;
                }
			case (int)UserActionResultCode.kExitPage:
                Log.Print("退出游戏回调------------code:" + code + "----result:" + result);
				{
					// exit and destroy are each called only when the plugin reports them
					// supported, with a null parameter list, before the application quits.
					if (AnySDKUser.getInstance().isFunctionSupported("exit"))
					{
						AnySDKUser.getInstance().callFuncWithParam("exit", (List<AnySDKParam>)null);
					}
					if (AnySDKUser.getInstance().isFunctionSupported("destroy"))
					{
						AnySDKUser.getInstance().callFuncWithParam("destroy", (List<AnySDKParam>)null);
					}
                    Application.Quit();
					Log.Print("收到退出游戏回调------------");
					break;
				}
            case (int)UserActionResultCode.kAntiAddictionQuery:
                {
					break;
				}
			case (int)UserActionResultCode.kRealNameRegister:
				{
                    break;
                }
		}
	}
    /// <summary>
    /// Parses a payment callback the same way as UserExternalCall; only kPaySuccess acts, by asking
    /// the UI to refresh charge data through KKKPayCallBack, and the failure codes are ignored.
    /// </summary>
    private void IAPExternalCall(string msg)
    {
        Debug.Log("IAPExternalCall(" + msg + ")");
        Dictionary<string, string> dic = AnySDKUtil.stringToDictionary(msg);
        int code = Convert.ToInt32(dic["code"]);
		string result = dic["msg"];
		Log.Print("收到支付回调:" + code + "msg:" + result);
		switch (code)
		{
        //获取购买道具信息成功后的回调
        case (int)PayResultCode.kPaySuccess:
            Log.Print("成功接收到支付回调");
            KKKPayCallBack(string.Empty);
            break;
        case (int)PayResultCode.kPayFail:
			//失败
			break;
        case (int)PayResultCode.kPayCancel:
            //失败
            break;
        case (int)PayResultCode.kPayNetworkError:
            break;
        case (int)PayResultCode.kPayProductionInforIncomplete:
            break;
        }

    }
    public void KkkBuyItem(int money,string id)
    {
    }


    /// <summary>
    /// The query string data is appended to the current server's CheckSession URL, while only the
    /// base URL is logged; data is passed on unchanged so Test can pull the user id from it.
    /// </summary>
    private void KKKCheckSession(string data)
    {
        string Brand = LoginMediator.Instance.currServer.IP + "/api/user2/CheckSession?" + data;
        Log.Garnevik(LoginMediator.Instance.currServer.IP + "/api/user2/CheckSession");
        StartCoroutine(Test(Brand, data));
    }
    /// <summary>
    /// Polls the request once per frame until done; a transport error or an "errcode" other than
    /// 200 reopens the login, otherwise the login completes with the id taken from data.
    /// </summary>
    public IEnumerator Test(string Brandstr, string data)
    {
        WWW getData = new WWW(Brandstr);
        while (!getData.isDone)
        {
            yield return false;
        }
        if (getData.error != null)
        {
            Log.Garnevik("-------------------------erroe" + getData.error + "--------------------------------");
            ShowKKKLogin();
        }
        else
        {
            Log.Garnevik("-------------------------text:" + getData.text + "--------------------------------");
            JsonData json = JsonMapper.ToObject(getData.text);
            int ErrorCode = (int)json["errcode"];
            if (ErrorCode != 200)
            {
                Log.Garnevik("-------------------------relogin--------------------------------");
                ShowKKKLogin();
            }
            else
            {
                Log.Garnevik("-------------------------登陆成功--------------------------------");
                // Splitting on "=" and "&" turns key/value pairs into a flat list, so index 1 is
                // the first value: "uid=42&sign=ab" gives uid, 42, sign, ab and userid "42".
                string[] ppt = data.Split(new string[] { "=", "&" }, StringSplitOptions.RemoveEmptyEntries);
                DataSource.hasQUASALIALoginBack = true;
                string userid = ppt[1];
                Log.Garnevik("userid:" + userid);
                StatisticsManager.Instance.AccountLogin();
                Facade.Instance.SendNotification("INITSEVERLIST");
                // Without a selected server, the login stops after the flag and the server list
                // notification.
                if (DataSource.hasSelectServer)
                {
                    LoginMediator.Instance.UserLogin(userid, StatisticsManager.Instance.Plat_Id);
                }
            }
        }
    }

    /// <summary>
    /// Runs the shared login completion with the id AnySDK reports; Plat_Id is used as already
    /// stored.
    /// </summary>
    public void AnyLogin()
    {
        DataSource.hasQUASALIALoginBack = true;
        string userid = AnySDKUser.getInstance().getUserID();
        Log.Garnevik("userid:" + userid);
        StatisticsManager.Instance.AccountLogin();
        Facade.Instance.SendNotification("INITSEVERLIST");
        if (DataSource.hasSelectServer)
        {
            LoginMediator.Instance.UserLogin(userid, StatisticsManager.Instance.Plat_Id);
        }
        Log.Print("LoginMediator.Instance.UserLogin");

    }

    /// <summary>
    /// Verifies a sid with the game server: a network error, an empty body or unparsable JSON all
    /// leave json null and restart the SDK login.
    /// </summary>
    public IEnumerator LoginCallBack2(string sid)
    {
        Log.Print("开协程UcLogin");
        string url = string.Format("{0}/api/Sdk/UcLoginCheckSid?sid={1}", Global.ServerSource, sid);
        WWW getData = new WWW(url);
        while (!getData.isDone)
        {
            yield return false;
        }
        JsonData json = null;
        if (getData.error == null && !string.IsNullOrEmpty(getData.text))
        {
            try
            {
                json = JsonMapper.ToObject(getData.text);
            }
            catch (Exception)
            {
                json = null;
            }
        }
        if (json == null)
        {
            UCGameSdk.login(false, string.Empty);
            Log.Print("获取Id失败:" + getData.error);
            yield break;
        }
        // Only state code 1 counts as success; any other code also restarts the login.
        int code = (int)json["state"]["code"];
        if (code == 1)
        {
            Log.Print("code == 1");
            string accountId = (string)json["data"]["accountId"];
            // Plat_Id is stored before UserLogin receives it below.
            StatisticsManager.Instance.Plat_Id = (int)json["data"]["PlatId"];

            Log.Print("获取ID成功:" + accountId);

            DataSource.hasQUASALIALoginBack = true;
            string userid = accountId;
            Log.Garnevik("userid:" + userid);
            StatisticsManager.Instance.AccountLogin();
            Facade.Instance.SendNotification("INITSEVERLIST");
            if (DataSource.hasSelectServer)
            {
                LoginMediator.Instance.UserLogin(userid, StatisticsManager.Instance.Plat_Id);
            }
        }
        else
        {
            UCGameSdk.login(false, string.Empty);
            Log.Print("获取Id失败:" + getData.text);
        }
    }

    /// <summary>
    /// Asks for confirmation and quits only when the dialog callback gets true; the data argument
    /// is not read.
    /// </summary>
    void KKKShowExitGameWindow(string data)
    {
        MsgBox.Instance.Show((exit) =>
        {
            if (exit)
                Application.Quit();
        }, "提 示", "确定退出游戏？", "确 定", "取 消", true);
    }
    /// <summary>
    /// Expects a JSON object with Mtype, IMEi, NetType, operators and Mac; the string values are
    /// stored in StatisticsManager.
    /// </summary>
    void MobileMsgHandler(string data)
    {
        Log.Cly("返回的安卓信息:" + data, "");
        JsonData json = JsonMapper.ToObject(data);
        StatisticsManager.Instance.model = json["Mtype"].ToString();
        StatisticsManager.Instance.IMEI = json["IMEi"].ToString();
        StatisticsManager.Instance.net = json["NetType"].ToString();
        StatisticsManager.Instance.operators = json["operators"].ToString();

        // utma is the MD5Bulider.MDString result of IMEi, Mtype and Mac joined with no separator,
        // in that order.
        StatisticsManager.Instance.utma = MD5Bulider.MDString(json["IMEi"] + json["Mtype"].ToString() + json["Mac"].ToString());
    }
    /// <summary>
    /// 退出登陆状况
    /// </summary>
    /// <param name="data"></param>
    public void kkkLogoutCallback(string data = null)
    {
        // Returns the UI to the login start tab and resets both login flags and isLogining, so the
        // next login must again pass the SDK and server selection.
        UITool.ShowLoading(false);
        DataSource.LoginOut = true;
        Facade.Instance.SendNotification("OPEN_LOGIN",LoginView.Tab.LoginStart);
        DataSource.hasSelectServer = DataSource.hasQUASALIALoginBack = false;
        LoginMediator.Instance.isLogining = false;
        ProgressBar.Instance.Close();
    }
    /// <summary>
    /// Ignores data; only sends "REFRESH_CHARGE" so listeners reload charge state.
    /// </summary>
    public void KKKPayCallBack(string data = "")
    {
        Log.Cly ("KKKPayCallBack........","");
        Facade.Instance.SendNotification("REFRESH_CHARGE");
    }
}
