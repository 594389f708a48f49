 using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Base for channel adapters. Defaults either do nothing or, on Android only, call the GameSdk Java
/// class. Subclasses override what their channel supports.
/// </summary>
public abstract class BaseSDK : MonoBehaviour
{
    public static string PackageForAndroid = "com.garnevik.GameSdk";

    private bool _needCheckVersion;

    /// <summary>
    /// Sdks the init.sdk初始化
    /// </summary>
    public virtual void SDKInit()
    { }

    /// <summary>
    ///  logout from game.准备重新登陆账号<br/>
    /// </summary>
    public virtual void LogoutFromGame()
    { }
    /// <summary>
    /// Sets the notice tip.设置是否显示图标到手机通知中心<br/>
    /// </summary>
    /// <param name="isAble">If set to <c>true</c> is able 是否显示.</param>
    /// <param name="IsUpdate">If set to <c>true</c> is update 是否显示红点赏.</param>
    public virtual void SetNoticeTip(bool isAble, bool IsUpdate)
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // This uses Global.PackageForAndroid, not this class's field like ShowUpdatePackage
            // does.
            using(AndroidJavaClass myUnity = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk"))
            {
                myUnity.CallStatic("SetNoticeTip", isAble, IsUpdate);
            }
        }
    }

    /// <summary>
    /// Shows the quasalia login dialog.调用平台登陆界面<br/>
    /// </summary>
    /// <returns><c>true</c>, if quasalia login was showned, <c>false</c> otherwise.</returns>
    public virtual bool ShowQUASALIALogin()
    {
        // The default reports that no platform login was shown.
        return false;
    }

    /// <summary>
    /// Kkks the send message.发送玩家进入游戏数据，非登录
    /// </summary>
    /// <param name="severName">Sever name.服务器名称</param>
    /// <param name="roleId">role identifier.角色ID</param>
    /// <param name="nike">role name.角色名称</param>
    /// <param name="level">role level.角色等级</param>
    /// <param name="severid">sever identifier 服务器ID</param>
    public virtual void QUASALIASendMsg(string severName, string roleId, string nike, int level, string severid)
    {}

    /// <summary>
    /// 购买道具<br/>
    /// 调用平台支付功能<br/>
    /// </summary>
    /// <param name="money">money.价钱</param>
    /// <param name="id">identifier.道具ID</param>
    /// <param name="productDes">product description.道具描述</param>
    /// <param name="productName">product name. 道具名称</param>
    /// <param name="levonId">永久月卡ID</param>
    public virtual void QuasaliaBuyItem(int money, string id = "", string productDes = "", string productName = "", string levonId = "")
    {
    }
    /// <summary>
    /// 切换账号<br/>
    /// 弹出切换账户界面<br/>
    /// 根据回调执行相应的操作<br/>
    /// </summary>
    public virtual void SwithCounter()
    {

    }
    /// <summary>
    /// Sends the role info.发送角色进入游戏时的数据
    /// </summary>
    public virtual void SendRoleInfo()
    {

    }

    /// <summary>
    /// 弹出Android平台下更新礼包界面<br/>
    /// 根据回调执行相应的操作<br/>
    /// </summary>
    public virtual void ShowUpdatePackage()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass myUnity = new AndroidJavaClass(PackageForAndroid + ".GameSdk"))
            {
                myUnity.CallStatic("ShowUpdatePackage");
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="BaseSDK"/> is need check version.是否需要检测版本<br/>
    /// </summary>
    public bool NeedCheckVersion
    {
        get
        {
            return _needCheckVersion;
        }
        set
        {
            _needCheckVersion = value;
        }
    }

    /// <summary>
    /// logins the call back.登陆成功回调<br/>
    /// 如果还需要SDK层做一些操作，可以定义一个对应此回调的成员函数，然后实现<br/>
    /// eg:QUASALIAPayCallBack<br/>
    /// </summary>
    /// <param name="data">Data.返回的数据</param>
    public virtual void LoginCallBack(string data)
    {
    }

    /// <summary>
    /// Logins the call back2.
    /// </summary>
    /// <returns>The call back2.</returns>
    /// <param name="sid">Sid.</param>
    public virtual IEnumerator LoginCallBack2(string sid)
    {
        return null;
    }

    /// <summary>
    /// 弹出退出游戏确认窗口<br/>
    /// </summary>
    /// <param name="data">Data.
    /// data数据为回调<br/>
    /// eg:data为"1"确定退出游戏<br/>
    /// </param>
    public virtual void QUASALIAShowExitGameWindow(string data)
    {
        // The data argument is ignored. The game quits only when the player confirms.
        MsgBox.Instance.Show(delegate(bool exit)
        {
            if (exit)
            {
                Application.Quit();
            }
        },"提 示", "确定退出游戏？", "确 定", "取 消", true);
    }

    /// <summary>
    /// 获取移动设备的信息回调：<br/>
    /// MessageMobile:mobile message
    /// </summary>
    /// <param name="data">Data.</param>
    public virtual void MobileMsgHandler(string data)
    {
        Log.Cly("返回的安卓信息:" + data, string.Empty);
        // The JSON must hold "Mtype", "IMEi", "NetType", "operators" and "Mac", with that exact
        // casing. LitJson throws on a missing key.
        JsonData jsonData = JsonMapper.ToObject(data);

        StatisticsManager.Instance.model = jsonData["Mtype"].ToString();
        StatisticsManager.Instance.IMEI = jsonData["IMEi"].ToString();
        StatisticsManager.Instance.net = jsonData["NetType"].ToString();
        StatisticsManager.Instance.operators = jsonData["operators"].ToString();

        // The id is an MD5 of IMEi, Mtype and Mac joined with no separator, in that order.
        // Changing the order changes every stored id.
        StatisticsManager.Instance.utma = VersionControl.MD5Bulider.MDString(jsonData["IMEi"].ToString() + jsonData["Mtype"].ToString() + jsonData["Mac"].ToString());
    }

    /// <summary>
    /// 切换账号回调
    /// </summary>
    public virtual void quasaliaLogoutCallback(string data = null)
    {
        // The loading overlay is hidden and logout flagged before the login view opens.
        UITool.ShowLoading(false, true, string.Empty);
        DataSource.LoginOut = true;
        LoginMediator.Instance.logout = true;

          //登出，或退出游戏
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_LOGIN", LoginView.Tab.LoginStart);
        // Clearing these last lets a fresh login start from the reopened view.
        DataSource.hasQUASALIALoginBack = false;
        LoginMediator.Instance.isLogining = false;

        ProgressBar.Instance.Close();
    }

    /// <summary>
    /// Kkks the payment callback.支付成功回调<br/>
    /// 例如:11001充充<br/>
    /// </summary>
    /// <param name="data">Data.返回数据<br/></param>
    public virtual void QUASALIAPayCallBack(string data = "")
    {
		Log.Cly("QUASALIAPayCallBack........", string.Empty);
        // The data argument is ignored. Only a charge refresh is broadcast.
        PureMVC.Patterns.Facade.Instance.SendNotification("REFRESH_CHARGE");

    }
    /// <summary>
    /// 报名回调。获取当前游戏应用的SDK初始化参数中包含的应用程序包名
    /// </summary>
    public virtual void PackName(string data = "")
    {
        // The value is stored as given, even when empty.
        ChatServer.PackName = data;
        Log.Cly("返回的报名是........" + data + ",chatserver packageName:" + ChatServer.PackName, string.Empty);
    }

    /// <summary>
    /// 是否需检测版本，后台返回的判断
    /// </summary>
    public virtual void VersionCallback(string data = "")
    {
        // Only the exact string "1" turns the check on. Empty or any other value turns it off.
        NeedCheckVersion = data == "1";
        Log.Cly("是否需要版本控制:" + data, string.Empty);
    }
}
