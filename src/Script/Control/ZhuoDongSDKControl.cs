/*
 * Connects the game to an Android GameSdk Java class through AndroidJavaClass static calls.
 * SDKInit prepares files on the Java side, ShowQUASALIALogin and SwithCounter open the login and
 * account-switch views, and SendRoleInfo reports the loaded role. QuasaliaBuyItem hands a purchase
 * straight to Java. After Java calls LoginCallBack, the Test coroutine checks the gameuid and
 * session from its string against the server's HandleZuoDongCheckLoginSession endpoint. A reply
 * with state.code 0 completes the login through StatisticsManager, DataSource and LoginMediator.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using LitJson;
using System;




public class ZhuoDongSDKControl : BaseSDK
{
	public static string PackageForAndroid = "com.garnevik.GameSdk";
	//需求参数
	private int money;
	private string productName;
	private string productDes;
	private string orderNumber;
	private string accessKey;
	private string accountId;
	private string productId;
	/// <summary>
	/// Set as soon as LoginCallBack runs, before the server check, and never cleared in this class,
	/// so every later login request is skipped.
	/// </summary>
	private bool hasLoginSucess;
	private string logincallbackData;
	void Start ()
	{
		
	}
	
	public override void SDKInit()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(PackageForAndroid+".GameSdk")) {
				jc.CallStatic("InitExtFile2SpecificFolder");
			}
		}
	}
	
	//界面登陆接口
	public override bool ShowQUASALIALogin()
	{
		// Once a login callback has arrived, the login view is not shown again.
		if(hasLoginSucess)
			return false;
		
		Log.Fenritia("调用卓动登陆界面",string.Empty);
		
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(PackageForAndroid+".GameSdk")) {
				jc.CallStatic("kkkShowLoginView");
			}
		}
		return false;
		
	}
	
	//调出切换用户界面
	public override void SwithCounter()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(PackageForAndroid+".GameSdk")) {
				jc.CallStatic("SwithCounter");
			}
		}
	}
	
	//充值调用
	public override void QuasaliaBuyItem(int _money ,string id="",string _productDes="",string _productName="" ,string levonId="")
	{	
		productDes=_productDes;
		productName=_productName;
		// The purchase goes to Java at once; no order number is requested from the server first.
		productId = id;
		money=_money;
		AskBuyItem();
		
	}
	
	public IEnumerator ZhuodongTrade(string Brandstr)
	{
		WWW getData = new WWW(Brandstr);
		while(!getData.isDone)
		{
			yield return false;
		}
		Debug.Log("订单推送返回:"+getData.text);
		JsonData json = JsonMapper.ToObject(getData.text);
		
		//状态处理
		string code = (string)json["respCode"];
		// Only respCode 200 stores the order data and calls AskBuyItem; any other code ends the
		// coroutine.
		if(code == "200")
		{		
			orderNumber = (string)json["orderNumber"];
			accessKey = (string)json["accessKey"];
			AskBuyItem();
		}
	}
	
	private void  AskBuyItem()
	{
		
		using (AndroidJavaClass jc = new AndroidJavaClass(PackageForAndroid+".GameSdk")) {
			Debug.Log("开始购买");
			JsonData  JSON = new JsonData();
			JSON["productId"] = productId;
			JSON["roleId"]=UIDataManager.Instance.role._id;
			// The price is passed as given, so 6 stays 6. The level and blance fields are fixed at
			// 1 and 10000 rather than read from the role.
			JSON["price"]=money;
			JSON["roleName"]=UIDataManager.Instance.role.Nick;
			JSON["level"]=1;
			JSON["ServceName"]=LoginMediator.Instance.currServer.name;
			JSON["ServceID"]=LoginMediator.Instance.currServer.id;
		    JSON["blance"]=10000;
			jc.CallStatic("kkkBuyItem",JSON.ToJson());
		}
	}
	
	public override void SendRoleInfo()
	{
		Log.Fenritia("登陆成功发送统计给安卓",string.Empty);
		using (AndroidJavaClass jc = new AndroidJavaClass(PackageForAndroid+".GameSdk")) {
			JsonData  JSON = new JsonData();
			JSON["roleName"]=UIDataManager.Instance.role.Nick;
			JSON["ServceName"]=LoginMediator.Instance.currServer.name;
			JSON["ServceID"]=LoginMediator.Instance.currServer.id;
			jc.CallStatic("OnRoleLoaded",JSON.ToJson());
		}
	}
	
	
	public override void LoginCallBack(string data ){
		hasLoginSucess = true;
		logincallbackData = data;
		Debug.Log("登陆成功回调"+data);
		
		// With = and & as separators and empty entries dropped, gameuid=42&session=abc yields
		// gameuid, 42, session, abc, so ppt[1] is 42 and ppt[3] is abc. A string with fewer than
		// four tokens throws IndexOutOfRangeException.
		string[] ppt = logincallbackData.Split(new string[]{"="
			,"&"},StringSplitOptions.RemoveEmptyEntries);
		string url = LoginMediator.Instance.currServer.IP + "/api/sdk/HandleZuoDongCheckLoginSession?session="+ppt[3]+"&gameuid="+ppt[1];
		accountId= ppt[1];
		StartCoroutine(Test( url));
		
	}
	
	
	public IEnumerator Test(string Brandstr)//session {$session} , gameuid {$gameuid}
	{
		WWW getData = new WWW(Brandstr);
		while(!getData.isDone)
		{
			yield return false;
		}
		Debug.Log("getData.text:"+getData.text);
		JsonData json = JsonMapper.ToObject(getData.text);
		// Code 0 means the session was verified. PlatId is read from the top level of the reply,
		// while accountId comes from the callback string rather than from the server.
		if((int)json["state"]["code"] == 0)//卓动验证成功
		{
			StatisticsManager.Instance.Plat_Id = (int)json["PlatId"];
			DataSource.hasQUASALIALoginBack = true;
			 StatisticsManager.Instance.AccountLogin();
			Facade.Instance.SendNotification("INITSEVERLIST");
			StatisticsManager.Instance.UserId = accountId;
			if(DataSource.hasSelectServer)
			{
				
				LoginMediator.Instance.UserLogin(accountId,StatisticsManager.Instance.Plat_Id);
			}
		}
		else
		{
			Debug.Log("登陆验证失败");
		}
		
	}
	
}
