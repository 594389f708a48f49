/*
 * Routes login and payment through a static Android GameSdk class and checks the login against the
 * game's web API. LoginCallBack receives JSON holding uid, timestamp and sign, stores them in
 * fields, and starts the Test coroutine to query a check endpoint. If the response is not empty,
 * it becomes the platform id and the game server login runs with the stored uid. QuasaliaBuyItem
 * copies the request into fields, and AskBuyItem sends them with role, guild and server data as
 * JSON.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class KaiYouSDKControl : BaseSDK  {

    int money;
    string productName;
    string productDes;
    string orderNumber;
    string accessKey;
    public static string PackageForAndroid = "com.garnevik.GameSdk";
    string logincallbackData;
    void Start()
    {
        
    }

    public override void SDKInit()
    {
        // Only calls the empty base method, so no setup happens here.
        base.SDKInit();
    }

    public override bool ShowQUASALIALogin()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass myUnity = new AndroidJavaClass(PackageForAndroid + ".GameSdk"))
            {
                myUnity.CallStatic("quasaliaShowLoginView");
            }
        }
        return false;
    }


    public override void SwithCounter()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass myUnity = new AndroidJavaClass(PackageForAndroid + ".GameSdk"))
            {
                myUnity.CallStatic("SwithCounter");
            }
        }
    }


    public override void QuasaliaBuyItem(int _money, string id = "", string _productDes = "", string _productName = "", string levonId = "")
    {
        // These fields are what AskBuyItem reads. The id and levonId parameters are not sent.
        productDes = _productName;
        productName = _productName;
        money = _money;
        AskBuyItem();
    }

    private void AskBuyItem()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass myUnity = new AndroidJavaClass(PackageForAndroid + ".GameSdk"))
            {
                Debug.Log("开始购买");
                JsonData json = new JsonData();
                json["productName"] = productName;
                json["productDes"] = productDes;
                json["roleId"] = UIDataManager.Instance.role._id;
                // Price, VIP, level and balance are written as JSON numbers, while the names and
                // ids are strings.
                json["price"] = money;
                json["vip"] = UIDataManager.Instance.role.RoleInfo.VIP;
                // A null or empty guild name is replaced by a fixed placeholder, so "party" always
                // has text.
                if (string.IsNullOrEmpty(UIDataManager.Instance.role.RoleInfo.SociatyName))
                {
                    json["party"] = "没有公会";
                }
                else
                {
                    json["party"] = UIDataManager.Instance.role.RoleInfo.SociatyName;
                }
                json["roleName"] = UIDataManager.Instance.role.Nick;
                json["level"] = UIDataManager.Instance.role.RoleInfo.Level;
                json["ServceName"] = LoginMediator.Instance.currServer.name;
                json["ServceId"] = LoginMediator.Instance.currServer.id;
                json["blance"] = UIDataManager.Instance.role.RoleInfo.Diamond;
                myUnity.CallStatic("quasaliaBuyItem", json.ToJson());
            }
        }

    }

    public override void LoginCallBack(string data)
    {
        logincallbackData = data;
        // The statistics login, the login flag and the server list request all run before the
        // check, so they happen even if the check fails later.
        StatisticsManager.Instance.AccountLogin();
        DataSource.hasQUASALIALoginBack = true;
        PureMVC.Patterns.Facade.Instance.SendNotification("INITSEVERLIST");
        JsonData json = JsonMapper.ToObject(data);
        // Each value must be a JSON string, or the cast throws InvalidCastException.
        uid = (string)json["uid"];
        timestamp = (string)json["timestamp"];
        sign = (string)json["sign"];
        string ip = "http://ws.game-server.example:10001";//没有维护的时候打不开
        string url = string.Format("{0}/api/sdk/HandleKaiyouCheckLoginSession?uid={1}&timestamp={2}&sign={3}", ip, uid, timestamp,sign);
        // The check runs as a coroutine, so the game server login happens later, inside Test.
        StartCoroutine(Test(url));
    }

    public IEnumerator Test(string Brandstr)
    {
        WWW getData = new WWW(Brandstr);
        // Yields once per frame until the request finishes.
        while (!getData.isDone)
        {
            yield return false;
        }
        if (!string.IsNullOrEmpty(getData.text))
        {
            // The response must have one wrapping character on each side; "\"42\"" gives 42.
            // Anything else makes int.Parse throw.
            string famatStr = getData.text.Substring(1, getData.text.Length - 2);
            int platId =int.Parse(famatStr);
            StatisticsManager.Instance.Plat_Id = platId;
            
            StatisticsManager.Instance.UserId = uid;
            LoginMediator.Instance.UserLogin(uid, StatisticsManager.Instance.Plat_Id, string.Empty);
        }
        else
        {
            Debug.Log("开游验证失败:" + getData.text);
        }
    }
    /// <summary>
    /// LoginCallBack fills these fields and Test reads them after the request returns.
    /// </summary>
    string uid;
    string timestamp;
    string sign;

}
