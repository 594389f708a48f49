/*
 * Talks to the platform through methods on the current Unity Android activity and uses the game
 * server's web API for login checks. LiuLianLoginSuccess takes the sid from the login JSON, and
 * SendToSever exchanges it at the current server's address for a user id. SendToSever then sets a
 * fixed platform id and logs in to the game server. QUASALIASendMsg sends role info as a JSON
 * query, QuasaliaBuyItem calls the activity's pay, and PaySuccess waits two seconds before the
 * game's SDK control runs its pay callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LiuLianSDKControl : BaseSDK {

	// Use this for initialization
	void Start () {
	
	}

    public override void SDKInit()
    {
    }

    public override void LogoutFromGame()
    {
        base.LogoutFromGame();
        // 登出
    }

    public void LiuLianLoginError(string msg)
    {
        Debug.LogError("LiuLianLoginError" + msg);
    }
    public void LiuLianLoginSuccess(string msg)
    {
        // The message must be JSON containing a "sid" key. The raw JsonData value is passed on.
        JsonData json = JsonMapper.ToObject(msg);
        JsonData sid = json["sid"];
        StartCoroutine(SendToSever(sid));
    }

    IEnumerator SendToSever(JsonData sid)
    {
        // LoginMediator.currServer must already be set, because its IP is used to build the URL.
        string strData = sid.ToString();
        string url = string.Format("{0}/api/sdk/HandleLiulianLoginCheckSid?sid={1}", LoginMediator.Instance.currServer.IP, strData);
        WWW getData = new WWW(url);
        // Yields once per frame until the request finishes.
        while (!getData.isDone)
        {
            yield return false;
        }
        StatisticsManager.Instance.Plat_Id = 1202;
        DataSource.hasQUASALIALoginBack = true;
        // The response must be JSON with a string "userid". Unlike the other controls, UserLogin
        // here does not depend on hasSelectServer.
        JsonData json = JsonMapper.ToObject(getData.text);
        string userid = (string)json["userid"];
        StatisticsManager.Instance.UserId = userid;
        Log.Garnevik("userid:" + userid);
        StatisticsManager.Instance.AccountLogin();
        PureMVC.Patterns.Facade.Instance.SendNotification("INITSEVERLIST");
        LoginMediator.Instance.UserLogin(userid, StatisticsManager.Instance.Plat_Id, string.Empty);
    }

    public override bool ShowQUASALIALogin()
    {
        // Calls doLogin on UnityPlayer.currentActivity. The using blocks dispose both JNI handles.
        using (AndroidJavaClass myUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = myUnity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("doLogin");
            }
        }
        return true;
    }

    public override void QUASALIASendMsg(string severName, string roleId, string nike, int level, string severid)
    {
        JsonData json = new JsonData();
        json["userid"] = StatisticsManager.Instance.UserId;
        json["roleId"] = roleId;
        json["serverId"] = severid;
        json["serverName"] = severName;
        json["roleName"] = nike;
        json["roleLevel"] = level.ToString();

        // The role data is serialized to JSON and placed in the query string.
        string url = string.Format("{0}/api/sdk/HandleLiulianGetRoleInfo?json={1}", LoginMediator.Instance.currServer.IP, json.ToJson());
        WWW getData = new WWW(url);
    }

    /// <summary>
    /// 此方法扔，平台处理
    /// </summary>
    /// <param name="money"></param>
    /// <param name="id"></param>
    /// <param name="productDes"></param>
    /// <param name="productName"></param>
    /// <param name="levonId"></param>
    public override void QuasaliaBuyItem(int money, string id = "", string productDes = "", string productName = "", string levonId = "")
    {
        float pay_amount = (float)money;
        string pay_roleid = UIDataManager.Instance.role._id;
        string pay_rolename = UIDataManager.Instance.role.Nick;
        string pay_rolelevel = UIDataManager.Instance.role.RoleInfo.Level.ToString();
        // This argument carries a fixed string, not a VIP level.
        string pay_roleVIP = "LiuLianChongZhi";
        string pay_serverId = LoginMediator.Instance.currServer.id;
        using (AndroidJavaClass myUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //调用pay方法
            using (AndroidJavaObject currentActivity = myUnity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The argument order must match the activity's pay method: amount, product name,
                // server id, role id, role name, then the fixed string.
                currentActivity.Call("pay", pay_amount, productName, pay_serverId, pay_roleid, pay_rolename, pay_roleVIP);
            }
        }
    }

    public void PaySuccess(string msg)
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // After a two-second wait, the pay callback runs on GameStart's sdkControl rather than
        // directly on this component.
        yield return new WaitForSeconds(2.0f);
        GameStart.Instance.sdkControl.QUASALIAPayCallBack(string.Empty);
    }

    public void PayError(string msg)
    {
        Debug.LogError("PayError:" + msg);
    }
}
