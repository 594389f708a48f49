/*
 * Keeps the rendered chat rows for each tab and lays out the visible ones inside a scroll view.
 * RenderMsg clones a row from the hidden Item template and files it under the tab derived from the
 * message's receiver ID. It then caps that tab at MaxCount rows and re-sorts the current tab.
 * setChannel hides the old tab's rows, stacks the new tab's rows and resets the scroll.
 * ScrollToBottom tweens the panel and its clip offset together when new rows overflow.
 */
using UnityEngine;
using torredex;
using System.Collections.Generic;
public class ChatRenderView : BaseView
{
    public GameObject Itemprefap;
    public GameObject Parent;
    /// <summary>
    /// Limit per tab; adding the 51st row destroys the oldest one.
    /// </summary>
    private const int MaxCount = 50;
    /// <summary>
    /// Receiver ID whose new rows start active; it begins as the world room.
    /// </summary>
    private  int CurKey;
    /// <summary>
    /// Vertical spacing between rows, used both for stacking and for the scroll distance.
    /// </summary>
    private const int moveDis = 53;
    public Dictionary<ChatView.Tab, List<ChatRenderItem>> GameObjDic;
    ChatView.Tab curtab;
    Dictionary<ChatView.Tab, List<TorredexMessage>> MessageDic;
    /// <summary>
    /// Tab of the last rendered message. It persists between calls, so a receiver ID that matches
    /// neither case below reuses the previous tab.
    /// </summary>
    ChatView.Tab recTab;
    UIScrollView srollView;
    public ChatRenderView(GameObject go) : base(go)
    {
        GameObjDic = new Dictionary<ChatView.Tab, List<ChatRenderItem>>();
        MessageDic = new Dictionary<ChatView.Tab, List<TorredexMessage>>();
        CurKey = ChatServer.WorldKey;
    }

    protected override void InitStatic()
    {
        Itemprefap = mTrans.Find("Item").gameObject;
        // The template stays inactive; Sort activates the clones made from it for each tab.
        Itemprefap.SetActive(false);
        Parent = mTrans.Find("ItemRoot").gameObject;
        srollView = mTrans.GetComponent<UIScrollView>();
    }

    protected override void AddEvent()
    {
       
    }
    public  void AddMsg(TorredexMessage message)
    {
        RenderMsg(message);
    }

    void RenderMsg(TorredexMessage message)
    {
       
        Log.Cly("收到聊天消息:" + message.Text+" "+message.Receiver.ID);
   
        ChatRenderItem g = new ChatRenderItem(Object.Instantiate(Itemprefap) as GameObject);
        g.SerVo(message);
        UITool.AddChild(g.cachedGO, Parent);
        // Rows for a channel other than CurKey start hidden.
        bool active = (int)message.Receiver.ID == CurKey;
        g.cachedGO.SetActive(active);
        switch ((int)message.Receiver.ID)
        {
            // These case values equal ChatServer.WorldKey and ChatServer.GuildKey.
            case 750382:
                recTab = ChatView.Tab.world;
                break;
            case 750386:
                recTab = ChatView.Tab.guild;
                break;
        }
        List<ChatRenderItem> list;
        if (!GameObjDic.ContainsKey(recTab))
        {
            list = new List<ChatRenderItem>();
            list.Add(g);
            GameObjDic.Add(recTab, list);
        }
        else
        {
            list = GameObjDic[recTab];
            list.Add(g);
            if (list.Count > MaxCount)
            {
                ChatRenderItem chatBar = list[0];
                list.RemoveAt(0);
                chatBar.Remove();
            }
            GameObjDic[recTab] = list;
        }
        // Sort re-activates and re-positions every row of the current tab, including the new one.
        Sort();
        // Auto-scrolls only for the visible tab, only while the user is not dragging, and only
        // once there are more than six rows.
        if (recTab == curtab && !srollView.isDragging&&list.Count>6)
            ScrollToBottom();
    }
    //防止遮罩丢帧，做特殊处理
    void ScrollToBottom()
    {
        List<ChatRenderItem> list = GameObjDic[curtab];
        // With 10 rows, targetY is (10-6)*53 = 212, the panel tweens to y 4 and the clip offset
        // tweens to 150.7-212 = -61.3, both over 0.4 s.
        float targetY= (list.Count - 6) * moveDis;
        float targetY2 = -208 + targetY;
        LeanTween.moveLocalY(mTrans.gameObject, targetY2, 0.4f);
        float from = 150.7f;
        float curPanelPos = mTrans.GetComponent<UIPanel>().clipOffset.y;
        LeanTween.value(mTrans.gameObject, value, curPanelPos, from - targetY, 0.4f);
    }
    /// <summary>
    /// Tween callback that writes each interpolated value into the panel's clip offset.
    /// </summary>
    void value(float val)
    {
        mTrans.GetComponent<UIPanel>().clipOffset=new Vector2(0,val);
    }
    void Sort()
    {
        if (!GameObjDic.ContainsKey(curtab))
            return;
        List<ChatRenderItem> list = GameObjDic[curtab];
        // Rows are laid top-down from y 366, 53 apart: row 0 at 366 and row 1 at 313. bg
        // alternates, so every other row shows its background.
        int id = 0;
        bool bg = true;
        foreach (ChatRenderItem ID in list)
        {
            ID.cachedGO.SetActive(true);
            ID.NeedShowBg = bg;
            bg = !bg;
            ID.cachedGO.transform.localPosition = new Vector3(0, 366 - id * moveDis, 0);
            id++;
        }
    }
    
    public void setChannel(ChatView.Tab tab)
    {
        // curtab defaults to world, so a first call with the world tab returns here and changes
        // nothing.
        if (curtab == tab)
        {
            return;
        }
        switch (tab)
        {
            case ChatView.Tab.world:
                CurKey = ChatServer.WorldKey;
                break;
            case ChatView.Tab.guild:
                CurKey = ChatServer.GuildKey;
                break;
        }
        if (GameObjDic.ContainsKey(curtab))
        {
            List<ChatRenderItem> list = GameObjDic[curtab];
            if (list != null)
            {
                foreach (ChatRenderItem bar in list)
                {
                    bar.cachedGO.SetActive(false);
                }
            }
        }
        curtab = tab;
        Sort();
        srollView.Scroll(0);
    }
}
