/*
 * Wraps one chat row prefab: InitStatic looks up its labels and sprites, SerVo fills them from a
 * TorredexMessage, and two click handlers either play a voice clip or offer a friend request. Text
 * rows carry the sender's role id before the first '&'. Audio rows keep no role id, so only text
 * rows can lead to a friend invite. ChatRenderView creates, stripes and destroys these rows.
 */
using UnityEngine;
using torredex;
public class ChatRenderItem : BaseView
{
    public UILabel ContentLab;
    public UISprite VoiceBg;
    public UISprite Bg;
    public UILabel TimeLab;
    public UISprite Point;
    public GameObject VoiceBgObj;
    public GameObject NameBtn;
    public UISprite NameBtnUISprite;
    public ChatRenderItem(GameObject go) : base(go)
    {

    }
    /// <summary>
    /// The message shown in this row; PlaySound replays it and AddFriend reads its sender name.
    /// </summary>
    private TorredexMessage VO;
    private string RoleId;
    protected override void InitStatic()
    {
        ContentLab = mTrans.Find("ContentLab").GetComponent<UILabel>();
        TimeLab = mTrans.Find("TimeLab").GetComponent<UILabel>();
        VoiceBgObj = mTrans.Find("VoiceBg").gameObject;
        VoiceBg = mTrans.Find("VoiceBg").GetComponent<UISprite>();
        Bg = mTrans.Find("Bg").GetComponent<UISprite>();
        Point = mTrans.Find("TimeLab/Point").GetComponent<UISprite>();
        NameBtn = mTrans.Find("ContentLab/NameBtn").gameObject;
        NameBtnUISprite = mTrans.Find("ContentLab/NameBtn").GetComponent<UISprite>();
        
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(VoiceBgObj).onClick = PlaySound;
        MouseClickEvent.Get(NameBtn).onClick = AddFriend;
    }

    void PlaySound(GameObject parame)
    {
        // Stops any clip that is already playing, so only one voice message sounds at a time.
        TorredexAPI.GetInstance().StopPlay();
        TorredexAPI.GetInstance().PlayMessage(VO);
    }

    void AddFriend(GameObject parame)
    {
        // Skips rows that have no role id, which means audio rows, and skips the player's own
        // messages.
        if (!string.IsNullOrEmpty(RoleId) && RoleId != UIDataManager.Instance.role._id)
        {
            MsgBox.Instance.Show(SureHandler,string.Empty,"确定添加"+VO.Sender.Name+"为好友",Localization.Get("确定"), Localization.Get("取消"), true);
        }
    }
     void SureHandler(bool  parame)
    {
        if(parame)
        {
            // Runs only when the confirmation box returns true; the float message appears once the
            // invite call reports back.
            Cmds1.SendInvite(RoleId, (FriendBag data) =>
            {
                UITool.ShowFloatMsg(Localization.Get("请求已经发送"), 2);
            }, null);
        }
    }
    public void SerVo(TorredexMessage message)
    {
        VO = message;
        if (message.Type == TorredexMessageType.Text)
        {
           // The split is limited to two parts: "r1&a&b" gives role id "r1" and text "a&b", so any
           // '&' inside the message survives. Text is expected in the role-id&text form that
           // ChatMediator sends.
           string[] strs= message.Text.Split(new char[] { '&' }, 2);
            RoleId = strs[0];
            ContentLab.text = message.Sender.Name +":"+ strs[1];
            // Text rows hide the voice bar, its duration label and its dot.
            VoiceBg.alpha = Point.alpha = TimeLab.alpha = 0;
            // The name button's width is 30 per character: a four-character name gives 120.
            NameBtnUISprite.width = message.Sender.Name.Length * 30;
            NameBtnUISprite.MakePixelPerfect();
        }
        else if (message.Type == TorredexMessageType.Audio)
        {
            RoleId = null;
            ContentLab.text = message.Sender.Name+":";
            VoiceBg.transform.localPosition = new Vector3(ContentLab.transform.localPosition.x + ContentLab.width + 5, 0, 0);
            // The bar width is proportional to duration against ChatServer.MaxMediaDuration: a
            // 10000 ms clip gives 0.5 and a 300-wide bar. The label uses integer seconds, so 1500
            // ms shows "1s".
            float per = (message.Media.Duration / (float)ChatServer.MaxMediaDuration);
            VoiceBg.width = (int)(600 * per);
            TimeLab.text = (message.Media.Duration / 1000) + "s";
            TimeLab.transform.localPosition = new Vector3(VoiceBg.transform.localPosition.x + VoiceBg.width + 5, TimeLab.transform.localPosition.y, 0);
            NameBtnUISprite.width = message.Sender.Name.Length * 30;
            NameBtnUISprite.MakePixelPerfect();
        }

    }

    public bool NeedShowBg
    {
        set
        {
            // ChatRenderView.Sort sets this alternately to stripe the rows.
            Bg.alpha = value ? 1 : 0;
        }
    }

    public void Remove()
    {
        Object.Destroy(cachedGO);
    }
}
