/*
 * Runs the Torredex voice and text chat for the panel it is attached to. InitServer creates the
 * ChatRenderView and starts ConnectServer, which a frame later registers this object as listener
 * and logs in with the role's nickname. onLogin enters the world and guild rooms, and entering the
 * world room activates its session and fetches its history. History, received messages and sent
 * messages all pass through MessageHanlder into the render view. Voice recording is wrapped by
 * LimitMinTime, so a release inside the first 1.1 s is deferred. Music is muted while recording or
 * playing and restored afterward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using torredex;

public class ChatServer : TorredexMonoBehaviour
{
    /// <summary>
    /// Room IDs; ChatRenderView matches receiver IDs against these values.
    /// </summary>
    public static int WorldKey = 750382;
    public static int GuildKey = 750386;
    public static string PackName = "com.example.chatapp";
    /// <summary>
    /// Upper bound on the history rows rendered after entering the world room.
    /// </summary>
    private int MaxInitMessageNum = 8;
    ///appId
    private const string Key = "YOUR_TORREDEX_APP_KEY";
    /// <summary>
    /// Maximum recording length in milliseconds, passed to StartTalk and used by ChatRenderItem to
    /// scale voice bars.
    /// </summary>
    public const int MaxMediaDuration = 20000;

    /// <summary>
    /// 世界聊天室
    /// </summary>
    TorredexRoom worldRoom;

    /// <summary>
    /// 工会聊天室
    /// </summary>
    TorredexRoom guidRoom;

    ///UI界面
    public GameObject ShowPanel;
    ChatRenderView chatRenderView;
    /// <summary>
    /// Room that SendTxtMsg and StartVoiceMsg target: the world room after login, then changed by
    /// setChannel.
    /// </summary>
    TorredexRoom curRoom;
    ChatView.Tab curtab;
    private TorredexAPI api;
    /// <summary>
    /// Music volume saved before muting. Recording and playback share it, so each mute overwrites
    /// the saved value.
    /// </summary>
    float curMusicVolue;
    /// <summary>
    /// True during the first 1.1 s of a recording; presses are ignored and releases are queued into
    /// StopAction.
    /// </summary>
    public bool Limit;
    public System.Action StopAction;
    void Start()
    {
        base.Start();
    }

    public void InitServer()
    {
        api = TorredexAPI.GetInstance();
        // chatRenderView is created only here, so rendering, sending and tab switching all rely on
        // InitServer having run first.
        ShowPanel = transform.Find("Sprite_Bg/Panel").gameObject;
        chatRenderView = new ChatRenderView(ShowPanel);
        StatisticsManager.carrier.StartCoroutine(ConnectServer());
    }

    /// <summary>
     /// 模拟延迟操作，防止和资源加载抢资源
     /// </summary>
    public IEnumerator ConnectServer()
    {
        yield return null;
        Log.Cly("初始化服务..:" + PackName);
        api.AddListener(this);
        // Logging out before logging in resets any earlier session on the shared API instance.
        api.Logout();
        TorredexStatusCode result = api.Login(UIDataManager.Instance.role.Nick, null);
        Log.Cly("TorredexStatusCode result:" + result);
    }
    public override void onLogin(TorredexStatusCode code, TorredexUser user)
    {
        StatisticsManager.carrier.StopCoroutine(ConnectServer());
        Log.Cly("登陆回调:" + code);
        // Both rooms are entered, but only the world room gets its session activated, in
        // onEnterRoom.
        worldRoom = new TorredexRoom(WorldKey);
        curRoom = worldRoom;
        guidRoom = new TorredexRoom(GuildKey);
        api.EnterRoom(worldRoom);
        api.EnterRoom(guidRoom);

    }
    public override void onEnterRoom(TorredexStatusCode code, TorredexRoom room)
    {
        Log.Cly("onEnterRoom:"+room.ID);
        if (room.ID == WorldKey)
        {
            api.ActiveSession(worldRoom);
            getHistoryMessage();
        }
    }
    /// <summary>
    /// 获取聊天历史记录
    /// </summary>
    public void getHistoryMessage()
    {
        Log.Cly("获取聊天历史记录:"+worldRoom.ID);
        List<TorredexMessage> messages = api.GetMessageList(worldRoom, true);
    }
    /// <summary>
    ///接受聊天历史记录
    /// </summary>
    public override void onGetMessageList(TorredexStatusCode code, List<TorredexMessage> list)
    {
        Log.Cly("获取聊天历史记录返回");
        if (list != null)
        {
            Log.Cly("聊天历史记录为" + list.Count);
            // For 12 entries, the first 8 are kept and then reversed, so entry 7 is rendered first
            // and entry 0 last.
            if (list.Count > MaxInitMessageNum)
            {
                list = list.GetRange(0, MaxInitMessageNum);
            }
            list.Reverse();
            foreach (TorredexMessage message in list)
            {
                Log.Cly(message.Text+"  text");
                MessageHanlder(message);
            }
        }
        else
        {
            Log.Cly("聊天历史记录为0");
        }
    }
    public override void onStartTalk(TorredexStatusCode code, TorredexChatTarget target, bool isRealTime)
    {
     
        Log.Cly("onStartTalk");
       
    }
    public override void onStopTalk(TorredexStatusCode code, bool isVoiceReal, TorredexMessage message)
    {
        Log.Cly("onStopTalk");
        // The recorded voice message is sent as soon as recording stops, and it renders in
        // onSendMessage.
        api.SendMessage(message);
    }
    public override void onDownloadMediaInMessage(TorredexStatusCode code, TorredexMessage message)
    {
        Log.Cly("onDownloadMessage");  
    }
    public override void onPlayStart(TorredexStatusCode code, TorredexMessage message)
    {
        Log.Cly("Playing start...");
        // Playback mutes game music; onPlayStop restores the value saved here.
        curMusicVolue = AudioTool.musicVolume;
        AudioTool.musicVolume = 0;
    }
    public override void onPlayStop()
    {
        Log.Cly("Playing end...");
        AudioTool.musicVolume = curMusicVolue;
    }
    public override void onReceiveMessage(TorredexMessage message)
    {
        MessageHanlder(message);
       
    }
    public override void onSendMessage(TorredexStatusCode code, TorredexMessage message)
    {
        Log.Cly("onSendMessage:"+code);
        MessageHanlder(message,code);
    }
    public override void onAddBlocked(TorredexStatusCode code, TorredexUser user)
    {
    }
    void MessageHanlder(TorredexMessage message, TorredexStatusCode code = TorredexStatusCode.CodeOK)
    {
        // Audio media is downloaded when the message arrives, so it can be played from its row
        // later.
        if (message.Type == TorredexMessageType.Audio)
        {
            api.DownloadMediaInMessage(message);
        }
        chatRenderView.AddMsg(message);
    }

    /// <summary>
    /// 发送文字消息
    /// </summary>
    public void SendTxtMsg(string msg)
    {
        // msg already has the role-id&text form that ChatMediator builds.
        TorredexMessage message = TorredexMessage.CreateTextMessage(curRoom, msg);
        api.SendMessage(message);
    }

    /// <summary>
    /// 开始语音
    /// </summary>
    public void StartVoiceMsg(GameObject tips)
    {
        // A new press during the minimum-time window is ignored.
        if (Limit)
        {
            return;
        }
        // Clears any stop queued by an earlier recording before starting a new one.
        StopAction = null;
        StartCoroutine(LimitMinTime(tips));
    }

    public  void StopVoiceMsg(GameObject tips)
    {

        // On a release within the window, the stop is stored and LimitMinTime runs it when the
        // window ends; otherwise recording stops at once.
        if (Limit)
        {
            StopAction = ()=>{
                api.StopTalk();
                AudioTool.musicVolume = curMusicVolue;
                tips.SetActive(false);
            };
        }
        else
        {
            api.StopTalk();
            AudioTool.musicVolume = curMusicVolue;
            tips.SetActive(false);
        }
    }

    /// <summary>
    /// 开始说话后N豪秒起作用
    /// </summary>
    public  IEnumerator LimitMinTime(GameObject tips)
    {
        Limit = true;
        tips.SetActive(true);
        curMusicVolue = AudioTool.musicVolume;
        AudioTool.musicVolume = 0;
        api.StartTalk(curRoom, TorredexWhineMode.TorredexWhineModeDefault, false, MaxMediaDuration);
        // Minimum window: a press and release 0.3 s apart still records until about 1.1 s.
        yield return new WaitForSeconds(1.1f);
        Limit = false;
        if (StopAction != null)
            StopAction();
    }

    public  void setChannel(ChatView.Tab tab)
    {
        // curRoom and the render view follow the tab only when it actually changes.
        if (curtab == tab)
        {
            return;
        }
        curtab = tab;
        chatRenderView.setChannel(tab);
        switch (tab)
        {
            case ChatView.Tab.world:
                curRoom = worldRoom;
                break;

            case ChatView.Tab.guild:
                curRoom = guidRoom;
                break;

        }
    }
}
