/*
 * Runs the login flow behind the login panel. It loads the server list from XML, picks and
 * remembers the current server, and routes button callbacks from the LoginView subviews into
 * account login, optional activation, role fetch, name registration and game entry. Control passes
 * UserLogin → LoginSuccess (via Cmds1.LoginByDevice) → CheckRoleInfo → GetRoleInfoSuccess, then to
 * the RegisterName tab or GameEnter. Each asynchronous step sets isLogining, which also toggles
 * the loading indicator, and most click handlers ignore input while it is set. PureMVC
 * notifications open and close the panel, switch it to the card-select tab and track role-level
 * changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

public class LoginMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "LoginMediator";

    /// <summary>
    /// Set in the constructor, so it points to the most recently constructed mediator.
    /// </summary>
    public static LoginMediator Instance;

    /// <summary>
    /// True when no server id was stored for the current userName at the time the server list
    /// arrived. In that case the recommended server is selected instead of the remembered one.
    /// </summary>
    public bool firstLogin;

    /// <summary>
    /// Tab asked for by the last OPEN_LOGIN or SHOWSELECT. Init copies it into the view, because
    /// the view may not exist yet when the notification arrives.
    /// </summary>
    private LoginView.Tab currTab;

    private string userName;
    private string passWord;
    public bool sex;
    /// <summary>
    /// Last recorded role level; 0 means not recorded yet. The first UPDATE_ROLE_INFO only stores
    /// the level, and later ones report a level-up when it differs.
    /// </summary>
    private int Lv = 0;
    public bool logout;

    private ServerVO _currServer;
    public ServerVO currServer
    {
        get { return _currServer; }
        // A non-null server also pushes its name to the start view (if built), its IP to
        // Global.ServerSource, its id to statistics and its resource URL to ResManager. Assigning
        // null only clears the field.
        set
        {
            _currServer = value;
            if (_currServer != null)
            {
                if (view != null)
                {
                    view.loginStartView.currServerName = _currServer.name;
                }
                Global.ServerSource = _currServer.IP;
                StatisticsManager.Instance.serverId = _currServer.id;
                ResManager.Instance.netDataPath = value.ResURL;
            }
        }
    }

    private LoginView view;
    /// <summary>
    /// Servers keyed by Server_id as delivered by XmlManager. GetServerList looks up the remembered
    /// id here.
    /// </summary>
    private Dictionary<string, ServerVO> serverConfig;
    private List<ServerVO> serverList;
    private bool _isLogining;
    /// <summary>
    /// PlayerPrefs key of the form "Server_" + userName that holds the id of the server last logged
    /// into. For example, user "abc" gives "Server_abc", and a null userName gives "Server_".
    /// </summary>
    private string cacheServerKey;

    public bool isLogining
    {
        get { return _isLogining; }
        // Every assignment also shows or hides the loading indicator, so the flag and the
        // indicator stay in step.
        set
        {
            _isLogining = value;
            UITool.ShowLoading(_isLogining);
        }
    }

    /// <summary>
    /// Set at the end of GetServerList. It gates the Server and GameEnter buttons and ends the
    /// retry loop in LoadSeverListXml.
    /// </summary>
    private bool HasGetServeList;

    public LoginMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Fourth;

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> pNotes = new List<string>();
        pNotes.Add(NotifyDef.OPEN_LOGIN);
        pNotes.Add(NotifyDef.SHOWSELECT);
        pNotes.Add(NotifyDef.CLOSE_LOGIN);
        pNotes.Add(NotifyDef.UPDATE_ROLE_INFO);
        pNotes.Add(NotifyDef.INITSEVERLIST);
        return pNotes;
    }
    /// <summary>
    /// Registers the ServerVO parser for the server-list XML, keyed by Server_id, then requests the
    /// data with GetServerList as the callback. serverList is created here, before the request, so
    /// GetServerList has a list to fill. Whenever GameStart's WaitForLoadAgain coroutine fires its
    /// callback and no list has arrived yet, the whole load starts again.
    /// </summary>
    public void LoadSeverListXml()
    {
        XmlManager.Instance.Regsiter<ServerVO>(Config.ServerListXml, "Server_id", AnalysisXmlNode);
        serverList = new List<ServerVO>();
        XmlManager.Instance.GetXmlData<ServerVO>(Config.ServerListXml, GetServerList);
        GameStart.Instance.StartCoroutine(GameStart.Instance.WaitForLoadAgain(() =>
        {
            if (!HasGetServeList)
            {
                LoadSeverListXml();
            }
        }));
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_LOGIN:
                if (view != null) view.xuanzheBG.alpha = 0;
                AudioTool.MainScene = true;
                // Body may carry a LoginView.Tab; null means LoginStart.
                currTab = notification.Body == null ? LoginView.Tab.LoginStart : (LoginView.Tab)notification.Body;
                if (view != null) view.currTab = currTab;
                // Opening at LoginStart first unregisters the other mediators and loads the start
                // level, and only then opens the panel.
                if (currTab == LoginView.Tab.LoginStart)
                {
                    StartupCommand.Instance.UnRegisterAllOtherMediators();
                    SceneControl.Instance.LoadStartLevel();
                }
                OpenView();

                break;
            case NotifyDef.SHOWSELECT:
                // The view is used before OpenView, so the panel must already have been built.
                // Body is cast to List<FirstGetNewCardConfig>, the type GameEnter sends.
                currTab = LoginView.Tab.Select;
                view.currTab = currTab;
                view.xuanzheBG.alpha = 1;
                view.textBG.alpha = 0;
                OpenView();
                view.loginselectView.showByIndex((List<FirstGetNewCardConfig>)notification.Body);

                break;
            case NotifyDef.CLOSE_LOGIN:
                CloseView();
                break;
            case NotifyDef.UPDATE_ROLE_INFO:
                // Example: with Lv 0 and role level 5, Lv becomes 5. A later notice at level 6
                // reports LevelUpdate and stores 6, while one at level 5 does nothing.
                if (Lv == 0)
                {
                    Lv = UIDataManager.Instance.role.RoleInfo.Level;
                }
                else
                {
                    if (UIDataManager.Instance.role == null) return;
                    if (Lv != UIDataManager.Instance.role.RoleInfo.Level)
                    {
                        StatisticsManager.Instance.LevelUpdate();
                        Lv = UIDataManager.Instance.role.RoleInfo.Level;
                    }
                }
                break;
            case NotifyDef.INITSEVERLIST:
                // Only logs the platform id, and only while the server list hasn't arrived.
                if (HasGetServeList) return;
                Log.Print("Plat_Id:" + StatisticsManager.Instance.Plat_Id);
                break;
        }

    }
    protected override void Init()
    {
        // Instantiates the login prefab under the center panel and wraps it in a LoginView.
        // currTab is copied in so that LoginView.Show opens the tab an earlier notification chose.
        go = UnityEngine.Object.Instantiate(GameStart.Instance.LoginPrefabNormal) as GameObject;
        UITool.AddChild(go, UITool.PanelType.Center);
        baseView = view = new LoginView(go);
        view.currTab = currTab;
        recordLast = false;
        playUIAnimation = false;
        if (Localization.language == "English" && this.go != null)
        {
            LandeliaBuildSetting.ChangeWords(this.go);
        }
        base.Init();
        // Runs after base.Init because the current server may have been picked before the view
        // existed.
        view.loginStartView.currServerName = _currServer == null ? string.Empty : _currServer.name;
    }
    ServerVO AnalysisXmlNode(Dictionary<string, string> dicBody)
    {
        return new ServerVO(dicBody);
    }
    /// <summary>
    /// Copies the servers into serverList and sorts them with ServerVO.Sort. The default is the
    /// first server with Recommend == 1, or else serverList[0], so the data must hold at least one
    /// server or that index throws. On a first login the default is selected. Otherwise the stored
    /// id is looked up, falling back to the default when that server is no longer listed.
    /// </summary>
    private void GetServerList(Dictionary<string, ServerVO> data)
    {
        serverConfig = data;
        serverList.Clear();
        foreach (ServerVO item in serverConfig.Values)
        {
            serverList.Add(item);
        }
        serverList.Sort(ServerVO.Sort);
        cacheServerKey = "Server_" + userName;
        firstLogin = !PlayerPrefs.HasKey(cacheServerKey);
        ServerVO defaultServer = serverList.Find(a => { return a.Recommend == 1; });
        defaultServer = defaultServer == null ? serverList[0] : defaultServer;
        if (firstLogin) //第一次
        {
            currServer = defaultServer;
            if (view != null)
            {
                // On a first login nothing is remembered, so null goes in the first slot with the
                // chosen server second. Otherwise the remembered server comes first and the
                // default second.
                view.serverListView.SetData(null, currServer, serverList);
            }
        }
        else
        {
            string key = PlayerPrefs.GetString(cacheServerKey);
            currServer = !serverConfig.ContainsKey(key) ? defaultServer : serverConfig[key];
            if (view != null)
            {
                view.serverListView.SetData(currServer, defaultServer, serverList);
            }

        }
        HasGetServeList = true;
    }
    /// <summary>
    /// Connects each subview's click callback to its handler in this mediator.
    /// </summary>
    protected override void AddEvent()
    {
        view.accountLoginView.onClickBtn = OnAccountLoginBtnClicked;
        view.loginStartView.onClickBtn = OnLoginStartBtnClicked;
        view.serverListView.SetOnClickBtn(OnServerListBtnClicked);
        view.registerNameView.onClickBtn = OnRegisterNameBtnClicked;
        view.activationCodeView.onClickBtn = OnActiveiCodeBtnClicked;
    }

    //登录界面
    private void OnLoginStartBtnClicked(string btnName)
    {
        if (isLogining) return;
        switch (btnName)
        {
            // Before the list has loaded, the XML is requested again with the same callback. This
            // path schedules no further retry.
            case "Server":

                if (HasGetServeList)
                {
                    view.ShowTab(LoginView.Tab.ServerList);
                }
                else
                {
                    UITool.ShowFloatMsg(Localization.Get("加载服务器配置中..."), 2);
                    XmlManager.Instance.GetXmlData<ServerVO>(Config.ServerListXml, GetServerList);
                }
                break;
            // With an SDK control, the first press opens the SDK login until
            // DataSource.hasQUASALIALoginBack is set. Later presses log in with the statistics
            // UserId and Plat_Id, and an empty UserId stops with a message. Without an SDK
            // control, the account login tab is shown.
            case "GameEnter":
                if (!HasGetServeList)
                {
                    UITool.ShowFloatMsg(Localization.Get("加载服务器配置中..."), 2);
                    return;
                }
                DataSource.hasSelectServer = true;
                if (GameStart.Instance.sdkControl != null)
                {
                   
                    if (!DataSource.hasQUASALIALoginBack)
                    {
                        GameStart.Instance.sdkControl.ShowQUASALIALogin();
                    }
                    else
                    {
                        if (StatisticsManager.Instance.UserId == string.Empty)
                        {
                            UITool.ShowFloatMsg("登陆异常!", 2);
                            return;
                        }
                        UserLogin(StatisticsManager.Instance.UserId, StatisticsManager.Instance.Plat_Id);
                    }
                }
                else
                {
                    view.ShowTab(LoginView.Tab.AccountLogin);
                }
                break;
        }
    }
    private void OnServerListBtnClicked(object info)
    {
        // Any info that is not a ServerVO turns into null through the as cast, and the currServer
        // setter then only clears the field.
        ServerVO server = info as ServerVO;
        currServer = server;
        view.ShowTab(LoginView.Tab.LoginStart);
    }

    private void OnAccountLoginBtnClicked(string btnName)
    {
        if (isLogining) return;
        switch (btnName)
        {
            // An empty account is rejected, while an empty password is passed on as it is.
            // "Register" does nothing.
            case "Login":
                if (string.IsNullOrEmpty(view.accountLoginView.account.value))
                {
                    UITool.ShowFloatMsg("请输入账号", 2);
                    return;
                }
                UserLogin(view.accountLoginView.account.value, StatisticsManager.Instance.Plat_Id, view.accountLoginView.password.value);
                break;
            case "Register":
                break;
        }
    }


    /// <summary>
    /// Callback from the version-check dialog in UserLogin: true quits the application, false asks
    /// the SDK control to show the update package.
    /// </summary>
    private void UpdateChoiceHander(bool parame)
    {
        if (parame)
        {
            Application.Quit();
        }
        else
        {
            GameStart.Instance.sdkControl.ShowUpdatePackage();
        }
    }


    private void OnRegisterNameBtnClicked(string btnName)
    {
        if (isLogining) return;
        switch (btnName)
        {
            case "Login":
                // A true result from the filter means the name contains a forbidden word. That
                // check runs before the empty check.
                if (view.registerNameView.filter.filter(view.registerNameView.name.value))
                {
                    UITool.ShowFloatMsg("包含非法字，请重新输入", 2);
                    return;
                }

                if (string.IsNullOrEmpty(view.registerNameView.name.value))
                {
                    UITool.ShowFloatMsg("请输入名称", 2);
                    return;
                }
                else if (Localization.language != "English" && view.registerNameView.name.value.Length > 4)
                {
                    UITool.ShowFloatMsg(string.Format(Localization.Get("名字长度不能超过"), "4"), 2);
                    return;
                }
                else if (Localization.language == "English" && view.registerNameView.name.value.Length > 20)
                {
                    UITool.ShowFloatMsg(string.Format(Localization.Get("名字长度不能超过"), "20"), 2);
                    return;
                }
                isLogining = true;
                // Sex goes to the server as "1" for true (Man) and "0" for false (Female). On
                // success the nick and sex are stored on the role, the new user is recorded and
                // the game is entered. On failure only the busy flag is cleared.
                Cmds1.MakeNick(view.registerNameView.name.value, !sex ? "0" : "1", (nick) =>
                {
                    UIDataManager.Instance.role.Nick = nick;
                    UIDataManager.Instance.role.Sex = sex;
                    isLogining = false;
                    UIDataManager.Instance.role.Nick = nick;
                    StatisticsManager.Instance.AddUser();
                    GameEnter();
                }
                , (error) =>
                {
                    isLogining = false;
                });
                break;
            case "RandomName":

                break;
            case "Man":
                sex = true;
                break;
            case "Female":
                sex = false;
                break;
        }
    }
    private void OnActiveiCodeBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "ActivationCodBtn":
                // The code is checked against the raw label text, so whitespace alone counts as
                // input.
                if (view.activationCodeView.inputLab.text == string.Empty)
                {
                    UITool.ShowFloatMsg(Localization.Get("请输入激活码"), 2);
                    return;
                }
                UserCode code = new UserCode();
                code.UserId = UIDataManager.Instance.user._id;
                code.Code = view.activationCodeView.inputLab.text;
                isLogining = true;
                // On success CheckRoleInfo continues the login chain and takes over the busy flag.
                // On failure the error is shown and the flag is cleared.
                Cmds1.UseLoginActivationCode(code, (bool callback) =>
                {
                    CheckRoleInfo();
                    StatisticsManager.Instance.LogActive();
                }, (error) =>
                {
                    UITool.ShowFloatMsg(error, 2f);
                    isLogining = false;
                });
                break;
        }
    }

    /// <summary>
    /// Asks the current server whether the game is open. The response has its quotes stripped and
    /// is split on commas; the first field is parsed as a bool and the second is the message shown
    /// when it is false. For example, "false,msg" gives ["false","msg"] and shows msg. When the
    /// game is open, the SDK login or the account tab follows.
    /// </summary>
    private IEnumerator CheckServer()
    {
        Log.Wsy("serverlist:" + Global.ServerSource);
        WWW www = new WWW(Global.ServerSource + ("/api/user/IsGameStart"));
        yield return www;

        isLogining = false;
        if (www.error != null)
        {
            UITool.ShowFloatMsg(Localization.Get("请求失败"), 2f);
        }
        else
        {
            string strr = www.text.Replace("\"", string.Empty);
            Log.Wsy("CheckServer:" + strr);
            string[] strArr = strr.Split(new char[] { ',' });
            bool state = bool.Parse(strArr[0]);
            if (state)
            {

                if (GameStart.Instance.sdkControl != null)
                {
                    GameStart.Instance.sdkControl.ShowQUASALIALogin();
                }
                else
                {
                    view.ShowTab(LoginView.Tab.AccountLogin);
                }
            }
            else
            {
                UITool.ShowFloatMsg(strArr[1], 2f);
            }
        }

    }

    public void UserLogin(string userName, int num, string password = "")
    {
        // On Android, an SDK control that reports NeedCheckVersion blocks the login with the
        // update dialog.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GameStart.Instance.sdkControl != null && GameStart.Instance.sdkControl.NeedCheckVersion)
            {
                MsgBox.Instance.Show(UpdateChoiceHander, "提 示", "你的游戏版本过低，请下载最新的客户端！", "平台下载", "开始更新", true);
                return;
            }
        }
        // Clearing LoginOut lets CheckRoleInfo and GetRoleInfoSuccess go on for this attempt.
        DataSource.LoginOut = false;
        this.userName = userName;
        passWord = password;

        if (isLogining) return;

        // Without a cached user, the login goes to the server, and a failure clears both the flag
        // and the user. With a user already cached, the login skips straight to the role check
        // once activation is done or not required, and otherwise to the activation tab.
        if (UIDataManager.Instance.user == null)
        {
            isLogining = true;
            Cmds1.LoginByDevice(userName, password, num, LoginSuccess, (error) =>
            {
                UITool.ShowFloatMsg(error, 2f);
                isLogining = false;
                UIDataManager.Instance.user = null;
            });
        }
        else if (UIDataManager.Instance.user.IsActivation || !GameStart.Instance.needActive)
        {
            CheckRoleInfo();
        }
        else
        {//需要激活
            isLogining = false;
            view.ShowTab(LoginView.Tab.ActiveCode);
        }
    }

    /// <summary>
    /// Stores the returned user, then makes the same activation decision as UserLogin.
    /// </summary>
    private void LoginSuccess(User user)
    {
        Log.Cly("返回登陆成功", string.Empty);
        UIDataManager.Instance.user = user;
        if (user.IsActivation || !GameStart.Instance.needActive)
        {
            isLogining = false;
            CheckRoleInfo();
        }
        else
        {//需要激活
            isLogining = false;
            view.ShowTab(LoginView.Tab.ActiveCode);
        }
    }
    /// <summary>
    /// Returns at once when a logout has set LoginOut during an asynchronous step. A cached role is
    /// reused. A failed fetch clears the user, so the next UserLogin logs in to the server again.
    /// </summary>
    private void CheckRoleInfo()
    {
        if (DataSource.LoginOut) return;
        if (UIDataManager.Instance.role == null)
        {
            isLogining = true;
            Cmds1.GetRoleInfo(UIDataManager.Instance.user._id, GetRoleInfoSuccess, (string error) =>
            {
                isLogining = false;

                UIDataManager.Instance.user = null;
            });
        }
        else
        {
            GetRoleInfoSuccess(UIDataManager.Instance.role);
        }


    }
    /// <summary>
    /// Saves the server id under cacheServerKey and the account name, and removes any saved
    /// password. currServer must be set by this point. A role still carrying the default nick "未命名"
    /// goes to the RegisterName tab and is marked as a new user; any other role enters the game.
    /// </summary>
    private void GetRoleInfoSuccess(Role role)
    {
        if (DataSource.LoginOut) return;
        PlayerPrefs.SetString(cacheServerKey, currServer.id);
        PlayerPrefs.SetString("Account", userName);
        PlayerPrefs.DeleteKey("Password");
        UIDataManager.Instance.role = role;
        StatisticsManager.Instance.PlayerLogin();

        Log.Wsy(string.Format("GetRoleInfo: Role id= {0}, Name={1} TutorialStep={2}", role._id, role.Nick, role.RoleInfo.TutorialStep));
        if (UIDataManager.Instance.localGuideStep > 6) DataSource.newguide = false;

        TalkingDataFunc.InitAccount(role._id, role.RoleInfo.Level, currServer.name);

        if (role.Nick == "未命名")
        {
            isLogining = false;
            view.ShowTab(LoginView.Tab.RegisterName);
            UIDataManager.Instance.newUser = true;
        }
        else
        {
            GameEnter();
        }
    }

    /// <summary>
    /// Sends the server and role to the SDK control when there is one, and starts reading data
    /// once. It then routes by TutorialStep. A step of 0 or less plays the first fight in SHOWGAME
    /// mode. Steps 1–2 fetch the first-card list and send SHOWSELECT, so step 2 opens the select
    /// tab. Step 3 and above use the normal game start.
    /// </summary>
    private void GameEnter()
    {
        Role role = UIDataManager.Instance.role;
        if (GameStart.Instance.sdkControl != null)
        {
            string serverName = currServer == null ? string.Empty : currServer.name;
            string serverId = currServer == null ? string.Empty : currServer.id;
            GameStart.Instance.sdkControl.QUASALIASendMsg(serverName, role._id, role.Nick, role.RoleInfo.Level, serverId);
        }
        if (!DataReader.hasRead) SceneControl.Instance.StartCoroutine(DataReader.ReadDataByVersion());
        isLogining = false;
        int step = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        if (step <= 0)
        {
            GameManager.GAMEMODE = GameManager.GameMODE.SHOWGAME;
            SceneControl.Instance.LoadFightLevel(SetShowGame.Chapter, SetShowGame.Stage);
            TalkingDataFunc.RecordLoss(TalkingDataFunc.LossType.FirstFight);
        }
        else if (step < 3)
        {
            //进入宠物pk页之前 特殊处理
            Cmds1.GetFirstGetNewCardList((list) =>
            {
                Facade.Instance.SendNotification(NotifyDef.SHOWSELECT, list);
            }, null);
        }
        else
        {
            SceneControl.Instance.GameStartEnter();
        }
    }
}
