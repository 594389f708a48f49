/*
 * Connects the game's login and payment flow to the AnySDK plugin. SDKInit registers this
 * component as the listener for user and IAP events, and the results come back as key-value
 * message strings in UserExternalCall and IAPExternalCall. A login success or a real-name
 * registration goes through AnyLogin, which records the user id, asks for the server list and logs
 * in to the game server. Logout and account-switch results return to the login screen through the
 * base class's quasaliaLogoutCallback. QuasaliaBuyItem builds a product and role map, adjusts it
 * for a few channel ids and passes it to payForProduct, and a pay success refreshes the charge
 * view.
 */
using System;
using System.Collections.Generic;
using anysdk;
using UnityEngine;
using LitJson;


public class AnySDKControl : BaseSDK
{
	/// <summary>
	/// 充充渠道的productid对应表
	/// </summary>
	public Dictionary<string,string> ChongChongDic;
	/// <summary>
	/// Unity calls Start once when the component starts. It fills the table that maps the game's
	/// item ids "1" to "11" to the ids one channel expects, and QuasaliaBuyItem reads that table.
	/// </summary>
	void Start()
    {
        ChongChongDic = new Dictionary<string, string>();
        ChongChongDic["1"] = "102919";
        ChongChongDic["2"] = "102920";
        ChongChongDic["3"] = "102921";
        ChongChongDic["4"] = "102922";
        ChongChongDic["5"] = "102923";
        ChongChongDic["6"] = "102924";
        ChongChongDic["7"] = "102939";
        ChongChongDic["8"] = "102940";
        ChongChongDic["9"] = "102941";
        ChongChongDic["10"] = "102942";
        ChongChongDic["11"] = "102943";
    }

    public override void SDKInit()
    {
        // This is called before setListener. The second argument of each setListener call is the
        // name of the method on this component that receives that listener's messages.
        AnyInit.getInstance();
        AnySDKUser.getInstance().setListener(this, "UserExternalCall");
        AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
    }

    /// <summary>
    /// 注销账号
    /// </summary>
    public override void LogoutFromGame()
    {
        base.LogoutFromGame();
        // If the plugin provides an exit function, exiting is left to the plugin. Otherwise the
        // game shows its own confirm box and quits only when the player confirms.
        if (AnySDKUser.getInstance().isFunctionSupported("exit"))
        {
            AnySDKUser.getInstance().callFuncWithParam("exit", (List<AnySDKParam>)null);
        }
        else
        {
            MsgBox.Instance.Show(delegate(bool exit)
            {
                if (exit)
                {
                    Application.Quit();
                }
            }, "提 示", "确定退出游戏？", "确 定", "取 消", true);
        }
    }


    public override bool ShowQUASALIALogin()
    {
        // Returns true right after starting the plugin login. The result arrives later as a code
        // in UserExternalCall.
        AnySDKUser.getInstance().login();
        return true;
    }

    void UserExternalCall(string msg)
    {
        Debug.Log("UserExternalCall(" + msg + ")");

        // The message must contain both "code" and "msg". A missing key throws
        // KeyNotFoundException, and a non-numeric code makes Convert.ToInt32 throw.
        Dictionary<string, string> result = AnySDKUtil.stringToDictionary(msg);
        int resCode = Convert.ToInt32(result["code"]);
        string resMsg = result["msg"];
        Log.Print("UserExternalCall  收到回调:" + resCode);
        switch (resCode)
        {
            case (int)UserActionResultCode.kInitSuccess:{
                    // Announcement info is requested only on channels that support that function.
                    if (AnySDKUser.getInstance().isFunctionSupported("getAnnouncementInfo")) {
                        AnySDKUser.getInstance().callFuncWithParam("getAnnouncementInfo", (List<AnySDKParam>)null);
                    }
                    Log.Print("初始化SDK成功回调");
                    break;
                }
            case (int)UserActionResultCode.kInitFail: {
                    Log.Print("初始化SDK失败回调");
                    break;
                }
            case (int)UserActionResultCode.kLoginSuccess: {
					Log.Print("登陆成功回调");
                    AnyLogin();
					//显示悬浮工具条
					this.ShowToolBar(anysdk.ToolBarPlace.kToolBarBottomLeft);
                    break;
                }
            case (int)UserActionResultCode.kLoginFail:
            case (int)UserActionResultCode.kLoginCancel:
            case (int)UserActionResultCode.kLoginNetworkError: {
					Log.Print("登陆失败回调------------code:"+resCode+"----result:"+resMsg);
					// Only a kLoginFail whose msg is "SESSION_INVALID" retries the login at once.
					// Cancel and network-error codes are only logged.
					if(resCode == (int)UserActionResultCode.kLoginFail && resMsg == "SESSION_INVALID")//重复创建用户
					{
						//重新登陆
						AnySDKUser.getInstance().login();
					}
                    break;
                }
            // Logout and account-switch codes all reset to the login view, whether they report
            // success or failure. quasaliaLogoutCallback opens the login start tab and clears the
            // login flags.
            case (int)UserActionResultCode.kLogoutSuccess: {
                    quasaliaLogoutCallback(null);
                    break;
                }
            case (int)UserActionResultCode.kLogoutFail: {
                    quasaliaLogoutCallback(null);
                    break;
                }
            case (int)UserActionResultCode.kPlatformEnter: {
                    break;
                }
            case (int)UserActionResultCode.kPlatformBack: {
                    break;
                }
            case (int)UserActionResultCode.kPausePage: {
                    break;
                }
            case (int)UserActionResultCode.kExitPage: {
					Log.Print("退出游戏回调------------code:" + resCode + "----result:" + resMsg);
					// The application is quit first, and the SDK is released after that.
					Application.Quit();
                    //退出SDK
                    AnySDK.getInstance().release();
                    break;
                }
            case (int)UserActionResultCode.kAntiAddictionQuery: {
                    break;
                }
            case (int)UserActionResultCode.kRealNameRegister: {
					// A real-name registration result is handled the same way as a login success.
					AnyLogin();
                    break;
                }
            case (int)UserActionResultCode.kAccountSwitchSuccess: {
                    quasaliaLogoutCallback(null);
                    break;
                }
            case (int)UserActionResultCode.kAccountSwitchFail: {
                    quasaliaLogoutCallback(null);
                    break;
                }
            case (int)UserActionResultCode.kOpenShop:
                {
                    break;
                }
            default:
                break;
        }
    }

	//悬浮工具条
	private void ShowToolBar(anysdk.ToolBarPlace align)
	{
		// The toolbar is shown only if the channel supports showToolBar. The placement enum is
		// passed as its int value.
		if (AnySDKUser.getInstance().isFunctionSupported("showToolBar")) {
			AnySDKParam oneParam = new AnySDKParam((int)align);
			AnySDKUser.getInstance().callFuncWithParam("showToolBar", oneParam);
		}
	}


    void IAPExternalCall(string msg)
    {
        Debug.Log("IAPExternalCall(" + msg + ")");
        Dictionary<string, string> result = AnySDKUtil.stringToDictionary(msg);
        int resCode = Convert.ToInt32(result["code"]);
        string resMsg = result["msg"];
        Log.Print("收到支付回调:"+resCode+"msg:"+resMsg);
        switch (resCode) {
            // Only kPaySuccess reaches QUASALIAPayCallBack, which sends REFRESH_CHARGE. Every
            // failure code is ignored.
            case (int)PayResultCode.kPaySuccess: {
					Log.Print("成功接收到支付回调");
					QUASALIAPayCallBack(string.Empty);
                    break;
                }
            case (int)PayResultCode.kPayFail: 
            case (int)PayResultCode.kPayCancel: 
            case (int)PayResultCode.kPayNetworkError: 
            case (int)PayResultCode.kPayProductionInforIncomplete:
            case (int)PayResultCode.kPayNowPaying: {
                    break;
                }
            default:
                break;
        }
    }

    public override void QuasaliaBuyItem(int money, string id = "", string productDes = "", string productName = "", string levonId = "")
    {
        // Price is sent as a decimal string and count is fixed at "1". The role and server fields
        // come from the current role and server, so a role must be loaded and a server chosen
        // first.
        Dictionary<string, string> userinfo = new Dictionary<string, string>();
        userinfo["Product_Price"] = money.ToString();
        userinfo["Product_Id"] = id;
        userinfo["Product_Name"] = productName;
        userinfo["Server_Id"] = LoginMediator.Instance.currServer.id;
        userinfo["Product_Count"] = "1";
        userinfo["Role_Id"] = UIDataManager.Instance.role._id;
        userinfo["Role_Name"] = UIDataManager.Instance.role.Nick;
        userinfo["Role_Grade"] = UIDataManager.Instance.role.RoleInfo.Level.ToString();
        userinfo["Role_Balance"]= UIDataManager.Instance.role.RoleInfo.Diamond.ToString();
        userinfo["EXT"]         = "yzzj";

        string channelId = AnySDK.getInstance().getChannelId();
        // This channel receives levonId in place of the item id.
        if (channelId == "000016")
        {
            userinfo["Product_Id"] = levonId;
        }

        // For this channel, a known item id is swapped through the table, so "3" is sent as
        // "102921". An id missing from the table keeps its own value.
        if (channelId == "111226" && ChongChongDic.ContainsKey(id))
        {
            userinfo["Product_Id"] = ChongChongDic[id];
        }

        if (channelId == "000020")
        {
            // This channel gets a prefix added to the product name.
            userinfo["Product_Name"] = "份" + productName;
        }

        AnySDKIAP.getInstance().payForProduct(userinfo, string.Empty);
    }

    public void AnyLogin ()
    {
        // The login is marked as returned and INITSEVERLIST is sent before the game server login.
        // channelId must parse as an int, or int.Parse throws.
        DataSource.hasQUASALIALoginBack = true;
        string uid = AnySDKUser.getInstance().getUserID();
        string channelId = AnySDK.getInstance().getChannelId();
        Log.Garnevik("userid:" + uid);
        StatisticsManager.Instance.AccountLogin();
        PureMVC.Patterns.Facade.Instance.SendNotification("INITSEVERLIST");
        StatisticsManager.Instance.UserId = uid;
        if (DataSource.hasSelectServer)//没选定服务器，不能产生uid
        {
            LoginMediator.Instance.UserLogin(uid, int.Parse(channelId), string.Empty);
        }
        Log.Print("LoginMediator.Instance.UserLogin");
    }
}
