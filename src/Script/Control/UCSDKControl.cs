/*
 * Connects the game to the UCGameSdk wrapper. SDKInit configures and starts the SDK from UCConfig,
 * and ShowQUASALIALogin opens the SDK login. QUASALIASendMsg reports the entered role and zone,
 * and QuasaliaBuyItem starts a payment using role data read from UIDataManager. LoginCallBack2 is
 * a coroutine that checks a session id against the current server's HandleUcLoginCheckSid
 * endpoint. On success it stores the account in StatisticsManager, sets
 * DataSource.hasQUASALIALoginBack and requests the server list; on any failure it reopens the SDK
 * login.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using LitJson;

public class UCSDKControl : BaseSDK
{

	void Start ()
	{
	
	}
	
	/// <summary>
	/// Log level, orientation and the login UI switch are all set from UCConfig before initSDK
	/// runs. The zero defaults below are overwritten by UCConfig.cpid and UCConfig.gameid.
	/// </summary>
	public override void  SDKInit()
	{
		Log.Fenritia("初始uc的sdk",string.Empty);
		// 设置日志级别
		UCGameSdk.setLogLevel(UCConfig.logLevel);
		// 设置游戏屏幕方向
		UCGameSdk.setOrientation(UCConfig.orientation);
		// 设置是否显示用户切换按钮
		UCGameSdk.setLoginUISwitch(UCConfig.loginUISwitch);
		// 初始化sdk,调用初始化方法
		int cpId = 0;
		int gameId = 0;
		cpId = UCConfig.cpid;
		gameId = UCConfig.gameid;
		UCGameSdk.initSDK(UCConfig.debugMode,
							  UCConfig.logLevel,
							  cpId,
							  gameId,
							  UCConfig.serverid,
							  UCConfig.servername,
							  UCConfig.enablePayHistory,
							  UCConfig.enableLogout);
	}
	
	//从服务器退出游戏
	public override void  LogoutFromGame()
	{
		UCGameSdk.exitSDK();
	}
	
	/// <summary>
	/// Returns true as soon as the login is requested; it does not wait for the login to finish.
	/// </summary>
	public override bool ShowQUASALIALogin()
	{
		UCGameSdk.login( false, string.Empty);
		return true;
	}
	
	public override void QUASALIASendMsg(string severName,string roleId,string nike,int level,string severid)
	{
		// 提交扩展数据
		JsonData extraJson=new JsonData();
		// 角色ID， 必填字段， 不能为空
		extraJson["roleId"] = roleId;
		// 角色名， 必填字段， 不能为空
		extraJson["roleName"] = nike;
		// 角色等级， 必填字段， 不能为空， 如果没有等级， 设置为"1"
		extraJson["roleLevel"] = level;
		// 用户当前登录的区服ID， 必填字段， 不能为空
		extraJson["zoneId"] = severid;
		// 用户当前登录的区服名称， 必填字段， 不能为空
		extraJson["zoneName"] = severName;
		// The role JSON is submitted under the loginGameRole tag before the zone is announced with
		// the same server name, role id and nickname.
		UCGameSdk.submitExtendData("loginGameRole", extraJson.ToJson());
		UCGameSdk.notifyZone( severName,  roleId,  nike);
	}
	
	public override void QuasaliaBuyItem(int money,string id="",string productDes="",string productName="",string levonId="")
	{
		// 设置是否使用自有支付，必填字段，不能为空，设置为true则不再通过SDK进行进行支付。
		bool isUseLocalPay = false;
		// 金额，必填字段，不能为空，注意是double类型，如3.23为3元，0.1元游戏无法通过cp服务器通知。
		float amount = money;
		// 计费点，该参数预留参数，便于以后扩展使用，该字段可为空，不为空（大于0的情况下）必须设置为对应值。
		int callbackInfo = 0;
		// 角色ID， 必填字段， 不能为空
		string roleId =UIDataManager.Instance.role._id ;
		// 角色名， 必填字段， 不能为空
		string roleName =UIDataManager.Instance.role.Nick ;
		// 角色等级， 必填字段， 不能为空， 如果没有等级， 设置为"1"
		string roleLevel=UIDataManager.Instance.role.RoleInfo.Level.ToString();
		// cp透传参数，通知支付接口回传。由于参数在url中传输。为避免特殊字符导致信息存在丢失或串改的情况，建议做encode处理，接收端做decode。
		string notifyInfo =LoginMediator.Instance.currServer.id+","+ UIDataManager.Instance.role._id+","+id;
		// notify地址，该参数必传，不能为空
		string notifyUrl = "http://pay.example:10000/api/sdk/HandleAllUcPayBack";
		// The int price is widened to float, so 6 becomes 6.0. notifyInfo joins server id, role id
		// and item id with commas, so server 3, role abc and item 12 give 3,abc,12.
		UCGameSdk.pay(isUseLocalPay, amount, callbackInfo, roleId, roleName, roleLevel, notifyInfo, notifyUrl);
	}
	
	/**
	* UC登陆请求
	*/
	public override IEnumerator LoginCallBack2(string sid)
	{
		//发送UC登陆请求
		Log.Print("开协程UcLogin  sid:"+sid);
		// The current server's IP string is used as the URL prefix, and the sid is appended as the
		// only query parameter.
		string url = string.Format("{0}/api/sdk/HandleUcLoginCheckSid?sid={1}",
			 LoginMediator.Instance.currServer.IP,sid);
		WWW getData = new WWW(url);
		// Yields once per frame until the request completes.
		while(!getData.isDone)
		{
			yield return false;
		}
		JsonData json = null;
		// A network error, an empty body or unparsable JSON all leave json null, which takes the
		// retry path below.
		if(getData.error == null && !string.IsNullOrEmpty(getData.text))
		{
			try
			{
				json = JsonMapper.ToObject(getData.text);
			}
			catch(System.Exception)
			{
				json = null;
			}
		}
		if(json == null)
		{
			UCGameSdk.login(false, string.Empty);
			Log.Print("获取Id失败:" + getData.error);
			yield break;
		}
		// Only state.code 1 counts as success; any other code reopens the SDK login. A missing
		// key, or a value of another type, makes these casts throw.
		int code = (int)json["state"]["code"];
		if(code == 1)
		{
			Log.Print("code == 1");
			string accountId = (string)json["data"]["accountId"];

			StatisticsManager.Instance.Plat_Id = (int)json["data"]["PlatId"];

			Log.Print("获取ID成功:"+accountId);
			DataSource.hasQUASALIALoginBack = true;
			string userid = accountId;
		    StatisticsManager.Instance.UserId = accountId;
            Log.Garnevik("userid:" + userid);
            StatisticsManager.Instance.AccountLogin();
			// The server list is requested on every success, but UserLogin runs here only when a
			// server has already been selected.
			Facade.Instance.SendNotification("INITSEVERLIST");
			if(DataSource.hasSelectServer)
			{
				LoginMediator.Instance.UserLogin(userid,StatisticsManager.Instance.Plat_Id);
			}
		}
		else
		{
		    UCGameSdk.login( false, string.Empty);
			Log.Print("获取Id失败:" + getData.text);
		}
		
	}
	
	
	 

}
