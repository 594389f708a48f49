/*
 * Handles login and payment for another build. Login opens a view through a static Android GameSdk
 * class, and LoginCallBack parses the returned query-style string for the user id, sets a fixed
 * platform id and logs in to the game server. Payments go through AnySDK IAP in QuasaliaBuyItem,
 * which also stores the product data in static fields. On a pay success, IAPExternalCall refreshes
 * the charge view and Purchase then reports those stored fields to the Android main activity.
 * Level_achieved, Complete_registration and Login forward events to the same activity.
 */
using System.Collections.Generic;
using UnityEngine;
using anysdk;
using LitJson;

public class OverseasSDKControl : BaseSDK  {
    /// <summary>
    /// QuasaliaBuyItem sets this field, and productprice holds its string form.
    /// </summary>
    int money;
    string orderNumber;
    string accessKey;
    string logincallbackData;

    public static string PackageForAndroid = "com.garnevik.GameSdk";
    public static string MainActivityName = "com.fenririo.mobi.mhyj.andriod.google.MainActivity";
    /// <summary>
    /// QuasaliaBuyItem writes these fields and Purchase reads them later. A second purchase request
    /// made before the success callback arrives overwrites them.
    /// </summary>
    public static string productId;
    public static string productprice;
    public static string productName;
    public static string productDes;

    public Dictionary<string, string> Overseas;
	
	void Start () {
        // Maps the game's item ids "1" to "7" to the product ids this build sends to
        // payForProduct.
        Overseas = new Dictionary<string, string>();
        Overseas["1"] = "fenririo_mhyj_01";
        Overseas["2"] = "fenririo_mhyj_02";
        Overseas["3"] = "fenririo_mhyj_03";
        Overseas["4"] = "fenririo_mhyj_04";
        Overseas["5"] = "fenririo_mhyj_05";
        Overseas["6"] = "fenririo_mhyj_06";
        Overseas["7"] = "fenririo_mhyj_07";
	}

    public override void SDKInit()
    {
        Debug.Log("SDKInit");
        AnyInit.getInstance();
        // Only the IAP listener is registered. Login here does not go through AnySDK.
        AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
    }

    public override bool ShowQUASALIALogin()
    {
        Log.Cly("调用登陆界面", string.Empty);
        // The login view opens only on Android. The method returns false on every platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass myUnity = new AndroidJavaClass(PackageForAndroid + ".GameSdk"))
            {
                myUnity.CallStatic("quasaliaShowLoginView");
            }
        }
        return false;
    }

    void IAPExternalCall(string msg)
    {
        Debug.Log("IAPExternalCall(" + msg + ")");
        Dictionary<string, string> result = AnySDKUtil.stringToDictionary(msg);
        int resCode = System.Convert.ToInt32(result["code"]);
        string resMsg = result["msg"];
        Log.Print("收到支付回调:" + resCode + "msg:" + resMsg);
        switch (resCode)
        {
            case (int)PayResultCode.kPaySuccess:
                {
                    Log.Print("成功接收到支付回调");
                    // The charge view is refreshed first, then the purchase is reported to the
                    // main activity using the stored product fields.
                    QUASALIAPayCallBack();
                    Purchase();
                    break;
                }
            case (int)PayResultCode.kPayFail:
            case (int)PayResultCode.kPayCancel:
            case (int)PayResultCode.kPayNetworkError:
            case (int)PayResultCode.kPayProductionInforIncomplete:
            case (int)PayResultCode.kPayNowPaying:
                {
                    break;
                }
            default:
                break;
        }
    }

    public override void QuasaliaBuyItem(int _money, string id = "", string _productDes = "", string _productName = "", string levonId = "")
    {
        // The request is copied into the static fields before the map is built, so that Purchase
        // can read it after the payment succeeds.
        money = _money;
        productprice = money.ToString();
        productId = id;
        productDes = _productDes;
        productName = _productName;
        Dictionary<string, string> userinfo = new Dictionary<string, string>();
        userinfo["Product_Price"] = money.ToString();
        userinfo["Product_Id"] = id;
        userinfo["Product_Name"] = productName;
        userinfo["Server_Id"] = LoginMediator.Instance.currServer.id;
        userinfo["Product_Count"] = "1";
        userinfo["Role_Id"] = UIDataManager.Instance.role._id;
        userinfo["Role_Name"] = UIDataManager.Instance.role.Nick;
        userinfo["Role_Grade"] = UIDataManager.Instance.role.RoleInfo.Level.ToString();
        userinfo["Role_Balance"] = UIDataManager.Instance.role.RoleInfo.Diamond.ToString();

        // A known item id is replaced by its table entry. An unknown id is sent unchanged.
        if (Overseas.ContainsKey(id))
        {
            userinfo["Product_Id"] = Overseas[id];
        }
        AnySDKIAP.getInstance().payForProduct(userinfo, string.Empty);
    }

    /// <summary>
    /// 达到需要关联事件的等级时
    /// </summary>
    public static void Level_achieved()
    {
        using (AndroidJavaClass myUnity = new AndroidJavaClass(MainActivityName))
        {
            // Sends the current role level as JSON with a single "level" key.
            JsonData data = new JsonData();
            data["level"] = UIDataManager.Instance.role.RoleInfo.Level;
            myUnity.CallStatic("Level_achieved",data.ToJson());
        }
    }
    /// <summary>
    /// 购买道具
    /// </summary>
    public static void Purchase()
    {
        using (AndroidJavaClass myUnity = new AndroidJavaClass(MainActivityName))
        {
            Debug.Log("开始购买");
            JsonData json = new JsonData();
            json["productId"] = productId;
            json["productDes"] = productDes;
            json["roleId"] = UIDataManager.Instance.role._id;
            json["price"] = productprice;
            json["roleName"] = UIDataManager.Instance.role.Nick;
            json["ServceName"] = LoginMediator.Instance.currServer.name;
            myUnity.CallStatic("Purchase", json.ToJson());
        }
    }
    /// <summary>
    /// 完成新账户注册
    /// </summary>
    public static void Complete_registration()
    {
        using (AndroidJavaClass myUnity = new AndroidJavaClass(MainActivityName))
        {
            myUnity.CallStatic("Complete_registration");
        }
    }
    /// <summary>
    /// 登录
    /// </summary>
    public static void Login()
    {
        using (AndroidJavaClass myUnity = new AndroidJavaClass(MainActivityName))
        {
            myUnity.CallStatic("Login");
        }
    }
    public override void LoginCallBack(string data)
    {

        logincallbackData = data;
        Debug.Log("登陆成功回调:" + data);
        // Splitting on both "=" and "&" with empty entries removed flattens the key=value pairs
        // into one array, so index 1 holds the first value. For example, "uid=123&token=x" gives
        // uid "123". A string with fewer than two parts throws IndexOutOfRangeException.
        string[] tmpArray = logincallbackData.Split(new string[] { "=", "&" }, System.StringSplitOptions.RemoveEmptyEntries); 
        string uid = tmpArray[1];
        DataSource.hasQUASALIALoginBack = true;
        string userid = uid;
        Log.Cly("userid:" + userid, string.Empty);
        // The fixed platform id is set before UserLogin, because UserLogin below is passed
        // Plat_Id.
        StatisticsManager.Instance.Plat_Id = 200002;
        Login();
        StatisticsManager.Instance.AccountLogin();
        StatisticsManager.Instance.UserId = uid;
        PureMVC.Patterns.Facade.Instance.SendNotification("INITSEVERLIST");
        // The game server login runs here only if a server has already been chosen.
        if (DataSource.hasSelectServer)//没选定服务器，不能产生uid
        {
            LoginMediator.Instance.UserLogin(userid, StatisticsManager.Instance.Plat_Id, string.Empty);
        }
    }
}
