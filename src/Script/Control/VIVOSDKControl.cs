/*
 * Drives an Android GameSdk Java class through AndroidJavaClass static calls and checks the
 * results against the current game server. A purchase takes two steps. QuasaliaBuyItem caches the
 * price and product text and starts VivoTrade, which asks the server's HandleVivoTrade endpoint
 * for an order. Only when that reply carries respCode 200 are orderNumber and accessKey stored and
 * AskBuyItem sends the order to Java. For login, Java calls LoginCallBack with a query-like
 * string; the Test coroutine sends its token to HandleVivoLogin and treats a reply without the
 * text stat as success.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using LitJson;
using System;
 


public class VIVOSDKControl : BaseSDK
{
	public static string PackageForAndroid = "com.garnevik.GameSdk";
	//需求参数
	private int money;
	/// <summary>
	/// These fields hold purchase state shared by QuasaliaBuyItem, VivoTrade and AskBuyItem. A
	/// second purchase started before the first completes overwrites it.
	/// </summary>
	private string productName;
	private string productDes;
	private string orderNumber;
	private string accessKey;
	private string logincallbackData;
	void Start ()
	{
		
	}
	
	//界面登陆接口
	public override bool ShowQUASALIALogin()
	{
		
		Log.Fenritia("调用vovo登陆界面",string.Empty);
		
		// Java is called only on Android; on other platforms the method just returns false.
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
		//请求订单号，完成后调用AskBuyItem进行购买
		money=_money;
		// Amounts go to the server in hundredths of the price unit, so 6 becomes 600. extInfo is
		// serverId,roleId,itemId, and the product text is appended without URL encoding.
		string url =LoginMediator.Instance.currServer.IP +"/api/sdk/HandleVivoTrade?" + "orderAmount=" + money*100 + "&orderTitle="
		 + productName + "&orderDesc=" + productDes + "&extInfo=" + LoginMediator.Instance.currServer.id +"," + UIDataManager.Instance.role._id +"," + id;
		Debug.Log("请求购买"+url);
		StartCoroutine(VivoTrade(url));
		
	}
	
	public IEnumerator VivoTrade(string Brandstr)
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
		// Any code other than 200 ends the purchase here, with no call to Java.
		if(code == "200")
		{	
			orderNumber = (string)json["orderNumber"];
			Log.Fenritia("orderNumber:"+orderNumber,string.Empty);
			accessKey = (string)json["accessKey"];
			AskBuyItem();
		}
	}
	
	/// <summary>
	/// Reads productName, productDes and money set by QuasaliaBuyItem and orderNumber and accessKey
	/// set by VivoTrade, so it must run after both.
	/// </summary>
	private void  AskBuyItem()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass(PackageForAndroid+".GameSdk")) {
			Debug.Log("开始购买");
			JsonData  JSON = new JsonData();
			JSON["productName"] = productName;
			JSON["productDes"]=productDes;
			JSON["roleId"]=UIDataManager.Instance.role._id;
			// Uses the same hundredths scaling as the order request, so a price of 6 is sent as
			// 600 in both places.
			JSON["price"]=money*100;
		    JSON["vip"]=UIDataManager.Instance.role.RoleInfo.VIP;
		    // A role with no guild name gets a fixed placeholder instead of an empty party field.
		    if (String.IsNullOrEmpty(UIDataManager.Instance.role.RoleInfo.SociatyName)) {
		        JSON["party"] = "没有公会";
            }
		    else {
		        JSON["party"] = UIDataManager.Instance.role.RoleInfo.SociatyName;
            }
		    JSON["roleName"]=UIDataManager.Instance.role.Nick;
		    JSON["level"]=UIDataManager.Instance.role.RoleInfo.Level;
		    JSON["ServceName"]=LoginMediator.Instance.currServer.name;
		    JSON["blance"]=UIDataManager.Instance.role.RoleInfo.Diamond;
			JSON["transNo"]=orderNumber;
			JSON["accessKey"]=accessKey;
			jc.CallStatic("kkkBuyItem",JSON.ToJson());
		}
	}
	
	
	
	public override void LoginCallBack(string data ){
		logincallbackData = data;
		Debug.Log("登陆成功回调");
		
		// Splitting on = and & with empty entries removed turns a=1&access_token=xyz into a, 1,
		// access_token, xyz, so ppt[3] is the fourth token, xyz. A string with fewer than four
		// tokens throws IndexOutOfRangeException.
		string[] ppt = logincallbackData.Split(new string[]{"="
			,"&"},StringSplitOptions.RemoveEmptyEntries);
		string url = LoginMediator.Instance.currServer.IP + "/api/sdk/HandleVivoLogin?access_token="+ppt[3] ;
		StartCoroutine(Test( url));
		
	}
	
	
	public IEnumerator Test(string Brandstr)//access_token={$access_token}
	{
		WWW getData = new WWW(Brandstr);
		while(!getData.isDone)
		{
			yield return false;
		}
		Log.Fenritia("getData.text:"+getData.text,string.Empty);
		JsonData json = JsonMapper.ToObject(getData.text);
		// Success is judged by the absence of the substring stat in the raw body. The body is
		// parsed as JSON before this check, so a non-JSON reply throws first.
		if(!getData.text.Contains("stat"))
		{
			string[] ppt = logincallbackData.Split(new string[]{"="
			,"&"},StringSplitOptions.RemoveEmptyEntries);
		    string accountId = (string)json["uid"];
			StatisticsManager.Instance.Plat_Id = (int)json["PlatId"];
			DataSource.hasQUASALIALoginBack = true;
			string userid = accountId;
		    Log.Garnevik("userid:" + userid);
		    StatisticsManager.Instance.AccountLogin();
		    StatisticsManager.Instance.UserId = accountId;
			Facade.Instance.SendNotification("INITSEVERLIST");
			if(DataSource.hasSelectServer)
			{
				
				LoginMediator.Instance.UserLogin(userid,StatisticsManager.Instance.Plat_Id);
			}
		}
		else
		{
			Debug.Log("获取Id失败:"+getData.text);
		}
		
	}
	
}
