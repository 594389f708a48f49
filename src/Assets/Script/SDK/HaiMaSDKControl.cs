/*
 * Binds the game to an Android payment plugin class. SDKInit sets up the plugin and passes it this
 * GameObject's name, and the callbacks below receive its results as fields joined by the "$|."
 * separator, which SplitWithString breaks apart. A login success records the user id and goes on
 * to the game server login; the pay and logout callbacks only update the message text.
 * QuasaliaBuyItem builds an order code from the clock and the role id, plus a sign string, and
 * calls the plugin's pay.
 */
using System.Collections.Generic;
using UnityEngine;

public class HaiMaSDKControl : BaseSDK {
    /// <summary>
    /// This is created only in SDKInit on Android. ShowQUASALIALogin and QuasaliaBuyItem use it, so
    /// SDKInit must run before either of them.
    /// </summary>
    AndroidJavaClass jc;
    /// <summary>
    /// Holds the latest status text, and each callback overwrites it.
    /// </summary>
    private string message = "欢迎使用海马支付sdk";

    void Start()
    {
       
    }

    public override void SDKInit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJNIHelper.debug = false;
            jc = new AndroidJavaClass("com.haima.plugin.unity3d.HMPay");
            jc.CallStatic("initUnity", this.gameObject.name, true, 3);

            jc.CallStatic("registerLoginCancelListener", this.gameObject.name);

            jc.CallStatic("registerPayCancelListener", this.gameObject.name);

            jc.CallStatic("registerRegistCancelListener", this.gameObject.name);
        }
    }

    /// <summary>
    ///  logout from game.准备重新登陆账号<br/>
    /// </summary>
    public override void LogoutFromGame()
    {
    }


    public override bool ShowQUASALIALogin()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            jc.CallStatic("login", this.gameObject.name);
        }
        return false;
    }

    //登录成功的回调请处理该方法
    private void onLoginSuccess(string result)
    {
        //根据result的格式 解析出用户uid 用户名 和token分别保存起来
        List<string> resultParams = SplitWithString(result, "$|.");
        // Expects at least three fields in the order uid, name, token. Fewer fields throw
        // ArgumentOutOfRangeException.
        string uid = resultParams[0];
        string uname = resultParams[1];
        string token = resultParams[2];
        message = "登录成功，用户名：" + uname + ",用户id" + uid + ",token" + token;

        string userid = uid;
        // Plat_Id is set to 1 before UserLogin, which is passed this value.
        StatisticsManager.Instance.Plat_Id = 1;
        Debug.Log("获取ID成功:" + userid);
        DataSource.hasQUASALIALoginBack = true;
        string uid_ = userid;
        StatisticsManager.Instance.UserId = userid;
        Log.Garnevik("userid:" + uid_);
        StatisticsManager.Instance.AccountLogin();
        PureMVC.Patterns.Facade.Instance.SendNotification("INITSEVERLIST");
        // The game server login runs only if a server has already been chosen.
        if (DataSource.hasSelectServer)//没选定服务器，不能产生uid
        {
            LoginMediator.Instance.UserLogin(uid_, StatisticsManager.Instance.Plat_Id, string.Empty);
        }

    }

    //登录失败的回调方法
    private void onLoginFailed(string result)
    {
        List<string> resultParams = SplitWithString(result, "$|.");
        string error = resultParams[0];
        string errorMsg = resultParams[1];
        message = "登录失败，error：" + error + ",errorMsg：" + errorMsg + "";
        Debug.LogError(message);
    }

    //游戏内支付成功的回调请在该方法中处理
    private void onPaySuccess(string result)
    {
        //订单支付成功如果游戏内需要记录订单需要将获得的参数保存 方便后续查询
        List<string> resultParams = SplitWithString(result, "$|.");
        string gameOrderId = resultParams[0];
        string productName = resultParams[1];
        string productDes = resultParams[2];
        // The fourth field must be numeric, or float.Parse throws.
        float price = float.Parse(resultParams[3]);
        string payCardType = resultParams[4];
        message = "购买 " + productName + " 成功";
    }

    //游戏内支付失败的回调请在该方法中处理
    private void onPayFailed(string result)
    {
        //订单支付失败如果游戏内需要记录订单需要将获得的参数保存 方便后续查询
        List<string> resultParams = SplitWithString(result, "$|.");
        string gameOrderId = resultParams[0];
        string productName = resultParams[1];
        string productDes = resultParams[2];
        float price = float.Parse(resultParams[3]);
        string payCardType = resultParams[4];
        // A failure result carries seven fields: the five pay fields, then the error code and the
        // error message.
        string error = resultParams[5];
        string errorMsg = resultParams[6];
        message = "购买 " + productName + " 失败！errorCode：" + error + ",errorMsg：" + errorMsg;
    }

    private void onLogOut(string errMsg)
    {
        message = "注销成功";
    }

    /// <summary>
    /// Cuts the source at each occurrence of the whole separator string, not at its single
    /// characters, and always adds the remainder last. "a$|.b$|.c" gives [a, b, c], a string
    /// without the separator gives one item, and a trailing separator gives a final empty item.
    /// </summary>
    public List<string> SplitWithString(string sourceString, string splitString)
    {

        List<string> splitStrings = new List<string>();
        string tempString = "";

        while ((sourceString.IndexOf(splitString) > -1))
        {
            tempString = sourceString.Substring(0, sourceString.IndexOf(splitString));
            sourceString = sourceString.Substring(sourceString.IndexOf(splitString) + splitString.Length);
            splitStrings.Add(tempString);
        }
        splitStrings.Add(sourceString);

        return splitStrings;
    }

    
    public override void QUASALIASendMsg(string severName, string roleId, string nike, int level, string severid)
    {

    }

    public override void QuasaliaBuyItem(int money, string id = "", string productDes = "", string productName = "", string levonId = "")
    {
        string RoleId = UIDataManager.Instance.role._id;
        string nike = UIDataManager.Instance.role.Nick;
        int level = UIDataManager.Instance.role.RoleInfo.Level;

        string strlevel = level.ToString();

        // The sign joins a fixed tag, the server id and the role id with colons.
        string sign = string.Format("{0}:{1}:{2}", "haimaAndroid", LoginMediator.Instance.currServer.id, RoleId);
        // The order code is the local year, month, day, hour, minute and second written one after
        // another, followed by the role id.
        string uniqueIdentificationCode = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() +　System.DateTime.Now.Day.ToString()
            +　System.DateTime.Now.Hour.ToString()　+　System.DateTime.Now.Minute.ToString()　+　System.DateTime.Now.Second.ToString() + RoleId;
        // The price is passed to the plugin as a float.
        jc.CallStatic("pay", this.gameObject.name,uniqueIdentificationCode,productName, "萌萌战姬", (float)money, sign);
    }
}
