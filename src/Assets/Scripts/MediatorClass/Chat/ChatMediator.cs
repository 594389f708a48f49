/*
 * Drives the chat panel from PureMVC notifications and button callbacks. OPEN_CHAT selects the
 * world tab and opens the view, CLOSE_CHAT slides the panel away, and Init builds a ChatView on
 * the "chat" object and hands it the selected tab. Button names forwarded by ChatView choose
 * between sending text, sliding the panel in or out, and the guild hint. The first time the panel
 * is shown, the view's ChatServer is started, and only once, because InitServer guards it.
 * Outgoing text is prefixed with the player's role id and an '&', which ChatRenderItem later
 * splits off to offer friend requests.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using torredex;
using UnityEngine;
using DordeFen;

public class ChatMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "ChatMediator";
    public static ChatMediator Instance;
    ChatView view;
    ChatView.Tab currTab;
    /// <summary>
    /// Set on the first Button_Show so that ChatServer.InitServer, which logs in and enters the
    /// rooms, runs a single time per mediator.
    /// </summary>
    bool InitServer = false;
    /// <summary>
    /// Cached in Init and prefixed to every sent text, so each chat row can tell which role sent
    /// it.
    /// </summary>
    string RoleId;

    public ChatMediator() : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notificationList = new List<string>();
        notificationList.Add("OPEN_CHAT");
        notificationList.Add("CLOSE_CHAT");
        notificationList.Add("UPDATE_CHAT");
        return notificationList;
    }


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_CHAT":
                // Each open resets to the world tab; Init copies this value into the view before
                // InitShow.
                currTab = ChatView.Tab.world;
                OpenView();
                break;
            case "CLOSE_CHAT":
                // Guarded because CLOSE_CHAT can arrive before Init has created the view.
                if (view != null)
                    showChat(false);
                break;
            case "UPDATE_CHAT":
                UpdateData();
                break;
        }
    }


    protected override void Init()
    {
        RoleId = UIDataManager.Instance.role._id;
        go = UITool.FindUIGameObject("chat", UITool.PanelType.Center);
        baseView = view = new ChatView(go);
        view.currTab = currTab;
        view.InitShow();
        base.Init();
        // Runs after base.Init and overwrites the (-217, 2, 13) position that the ChatView
        // constructor set, so this is the position that stays.
        go.transform.localPosition = new Vector3(-284, 2, 13);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
        MouseDownEvent.Get(view.Button_yuyin).onDown = OnDownClick;
        MouseDownEvent.Get(view.Button_yuyin).onUP = OnUpClick;
    }

    void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Send":
                // Empty input sends nothing and leaves the field as it is.
                if (view.inp.value == string.Empty)
                    return;
                // For role "r1" and input "hi" this sends "r1&hi"; the row is rendered later in
                // ChatServer's onSendMessage callback, not here.
                view.chatServer.SendTxtMsg(RoleId+"&"+ view.inp.value);
                view.inp.value = string.Empty;
                break;
            case "Button_Hide":
                showChat(false);
                break;
            case "Button_Show":
                showChat(true);
                // showChat(true) has just set the panel depth to 5; SetTolayer then raises it to
                // 15, so opening through this button ends at depth 15.
                SetTolayer();
                if (!InitServer)
                {
                    InitServer = true;
                    view.chatServer.InitServer();
                }
                break;
            case "Button_Occlusion":
                // The occlusion button only shows a warning when no guild config is cached; with a
                // guild it does nothing.
                if (UIDataManager.Instance.sociatyConfig == null)
                    UITool.ShowFloatMsg(Localization.Get("请先加入公会"),2);
                break;
        }
    }

    /// <summary>
    /// Pressing and releasing the voice button map to ChatServer's start and stop, which enforce a
    /// minimum recording window.
    /// </summary>
    void OnDownClick(GameObject parame)
    {
        view.chatServer.StartVoiceMsg(view.YuyinTips);
    }

    void OnUpClick(GameObject parame)
    {
        view.chatServer.StopVoiceMsg(view.YuyinTips);
    }


    void SetTolayer()
    {
        view.cachedGO.GetComponent<UIPanel>().depth = 15;
    }

    void showChat(bool value)
    {
        if (value)
        {
            NGUITools.SetActive(view.sprite_Bg, true);
            NGUITools.SetActive(view.hideBtn, true);
            NGUITools.SetActive(view.showBtn, false);
            // Slides the background to x 133 and the tab strip to x 647 over 0.5 s; hiding slides
            // them back to -844 and -330, the same off-screen spots that InitShow uses.
            LeanTween.moveLocalX(view.sprite_Bg, 133, 0.5f);
            LeanTween.moveLocalX(view.sprite, 647, 0.5f);
            // May query the server for guild membership and update the occlusion button when the
            // reply arrives.
            checkHasGuild();
            view.cachedGO.GetComponent<UIPanel>().depth = 5;
        }
        else
        {
            NGUITools.SetActive(view.hideBtn, false);
            NGUITools.SetActive(view.showBtn, true);
            LeanTween.moveLocalX(view.sprite_Bg, -844, 0.5f);
            LeanTween.moveLocalX(view.sprite, -330, 0.5f);
            // While hiding, the occlusion button reflects only the cached guild config, with no
            // server query.
            if (UIDataManager.Instance.sociatyConfig == null)
            {
                NGUITools.SetActive(view.occlusionBtn, true);
            }
            else
            {
                NGUITools.SetActive(view.occlusionBtn, false);
            }
        }
    }


    protected  void UpdateData()
    {
        if (view != null)
        {
           
        }
    }

    void LoadTextFiter()
    {
        // Touching TextFilter builds its static KeywordSearch from KeywordsFilterClass.WordArray;
        // the method then removes itself from TimerMgr's one-second callbacks.
        TextFilter.FilterForStr(string.Empty);
        TimerMgr.Instance.RemoveCallBack(LoadTextFiter, TimerMgr.RepeatType.OneSecond);
    }

    void checkHasGuild()
    {
        if (UIDataManager.Instance.sociatyConfig == null)
        {
            // Only a reply with a non-null CreaterId counts as membership and is cached, so later
            // checks skip the request; otherwise the occlusion button stays visible.
            Cmds1.GetMySociaty((SociatyConfig data) => 
            {
                if (data.CreaterId != null)
                {
                    NGUITools.SetActive(view.occlusionBtn, false);
                    UIDataManager.Instance.sociatyConfig = data;
                }
                else
                {
                    NGUITools.SetActive(view.occlusionBtn, true);
                }
            },null); 
        }
        else
        {
            NGUITools.SetActive(view.occlusionBtn, false);
        }
    }
   

}
