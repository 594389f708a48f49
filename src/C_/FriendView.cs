/*
 * Builds a friends window from four tab panels that share one toggle strip. FriendView finds each
 * toggle and each tab child under its transform. A toggle turning on goes through ToggleTab to
 * ShowTab, which hides all four tabs and shows only the matching one. Each tab and the find panel
 * pass a button click on as the clicked GameObject's name through an onClickBtn delegate, so the
 * listener decides what each button means. The friend, stranger and request tabs list
 * FriendMemberItem rows in a one-column ClipView. The friend and stranger tabs fetch data through
 * Cmds1 callbacks and cache it in UIDataManager.Instance, and the stranger tab also fills its list
 * from that reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendView : BasePanel
{
    public GameObject CloseBtn;

	/// <summary>
	/// Receives the clicked button's GameObject name, here "Btn_Close"; while it is null, clicks
	/// are ignored.
	/// </summary>
	public StringDelegate onClickBtn;

    public FriendTabView friendTab;

    public StrangerTabView strangerTab;

    public FriendReqTabView friendReqTab;

    public FriendFindView friendFindTab;

    /// <summary>
    /// Maps each Tab value to its toggle; InitStatic fills it with all four tabs, and AddEvent and
    /// Show look toggles up by Tab.
    /// </summary>
    public Dictionary<Tab, UIToggle> tabToggle;

    /// <summary>
    /// Holds the tab from the last ShowTab call; an enum property starts at Tab.Friend (0), so the
    /// first Show opens the friend tab unless a caller sets this first.
    /// </summary>
    public Tab currTab { get; set; }

    private UILabel countLabel;

    public FriendView(GameObject go):base(go){}

    /// <summary>
    /// Resolves every child by path under mTrans; if a path is missing, Find returns null and the
    /// following GetComponent or gameObject access throws.
    /// </summary>
    protected override void InitStatic()
    {
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Friend, mTrans.Find("TabBtns/Friend").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Stranger, mTrans.Find("TabBtns/Stranger").GetComponent<UIToggle>());
        tabToggle.Add(Tab.FriendReq, mTrans.Find("TabBtns/FriendReq").GetComponent<UIToggle>());
        tabToggle.Add(Tab.FriendFind, mTrans.Find("TabBtns/FriendFind").GetComponent<UIToggle>());

        countLabel = mTrans.Find("Label_Count").GetComponent<UILabel>();
        // Stays blank until SetCount supplies numbers.
        countLabel.text = string.Empty;

        CloseBtn = mTrans.Find("Btn_Close").gameObject;

        var go = mTrans.Find("Tab/Friend").gameObject;
        friendTab = new FriendTabView(go);

        go = mTrans.Find("Tab/Stranger").gameObject;
        strangerTab = new StrangerTabView(go);

        go = mTrans.Find("Tab/FriendReq").gameObject;
        friendReqTab = new FriendReqTabView(go);

        go = mTrans.Find("Tab/FriendFind").gameObject;
        friendFindTab = new FriendFindView(go);
    }

    protected override void AddEvent()
    { 
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;

        // Each toggle passes its own Tab as the event argument, and ToggleTab casts it back.
        UIChangeEvent.Add(tabToggle[Tab.Friend], ToggleTab, Tab.Friend);
        UIChangeEvent.Add(tabToggle[Tab.Stranger], ToggleTab, Tab.Stranger);
        UIChangeEvent.Add(tabToggle[Tab.FriendReq], ToggleTab, Tab.FriendReq);
        UIChangeEvent.Add(tabToggle[Tab.FriendFind], ToggleTab, Tab.FriendFind);

    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void ToggleTab(object tab)
    {
        Tab tb = (Tab)((int)tab);
        // Only a toggle whose value is now true calls ShowTab, so a toggle switching off changes
        // nothing.
        if (tabToggle[tb].value)
        {
            ShowTab(tb);
        }
    }

    public void SetCount(int count, int countMax)
    {
        // For example, SetCount(3, 50) shows "3/50".
        countLabel.text = string.Format("{0}/{1}", count, countMax);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // Restores the last shown tab, then turns its toggle on so the toggle strip matches
            // the visible tab.
            ShowTab(currTab);

            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }
    }

    /// <summary>
    /// Hides all four tabs before showing one, so at most one is visible; a Tab value outside the
    /// four cases leaves all of them hidden while currTab still records it.
    /// </summary>
    public void ShowTab(Tab tab)
    {
        currTab = tab;

        friendTab.Show(false);
        strangerTab.Show(false); 
        friendReqTab.Show(false);
        friendFindTab.Show(false);

        switch (tab)
        {
            case Tab.Friend:
                {
                    friendTab.Show(true);
                    break;
                }
            case Tab.Stranger:
                {
                    strangerTab.Show(true);
                    break;
                }
            case Tab.FriendReq:
                {
                    friendReqTab.Show(true);
                    break;
                }
            case Tab.FriendFind:
                {
                    friendFindTab.Show(true);
                    break;
                }
        }
    }

    public enum Tab
    {
		Friend = 0,
        Stranger = 1,
        FriendReq = 2,
        FriendFind = 3
    }

}

/// <summary>
/// Find-player panel with a name input and a confirm button; the button reports "Btn_Comfirm"
/// through onClickBtn, and the listener can read the typed text from InputName.
/// </summary>
public class FriendFindView : BaseView
{
    private GameObject comfirmBtn;

    public UIInput InputName;

    public StringDelegate onClickBtn;

    public FriendFindView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        comfirmBtn = mTrans.Find("Btn_Comfirm").gameObject;
        InputName = mTrans.Find("InputName").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(comfirmBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

}


/// <summary>
/// One list row that shows a FriendInfo's arena rank, level, nickname and head hero card.
/// </summary>
public class FriendMemberItem : BaseItem
{
    private UILabel nameLabel;
    private UILabel guildlLabel;
    private UILabel levelLabel;
    private UILabel rankLabel;
    private CardGridItem cardGrid;

    public FriendInfo vo;

    public FriendMemberItem(GameObject go, object itemVO) : base(go, itemVO) { }

    protected override void InitStatic()
    {
        base.InitStatic();

        nameLabel = mTrans.Find("Name/Label").GetComponent<UILabel>();
        guildlLabel = mTrans.Find("Guild/Label").GetComponent<UILabel>();  // 公会
        levelLabel = mTrans.Find("Level/Label").GetComponent<UILabel>();
        rankLabel = mTrans.Find("Rank/Label").GetComponent<UILabel>();

        cardGrid = new CardGridItem(mTrans.Find("Icon").gameObject);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The as cast gives null for any object that is not a FriendInfo, and Update then leaves
        // the labels as they were.
        vo = itemVO as FriendInfo;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            rankLabel.text = vo.JjcRank.ToString();
            // For example, level 12 shows as "LV.12".
            levelLabel.text = "LV." + vo.Level;
            nameLabel.text = vo.Nick;
            // The guild label is cleared on every update, whatever the info holds.
            guildlLabel.text = string.Empty;

            // Turns the head hero into a hero config and hands it to the card grid for the icon.
            var heroConfig = vo.HeadHero.GetHeroConfigFromSimple();
            cardGrid.ResetItemVO(heroConfig);
        }
    }
 
}

/// <summary>
/// Friend request tab; its confirm and refuse buttons report "Btn_Confirm" or "Btn_Refuse" through
/// onClickBtn.
/// </summary>
public class FriendReqTabView : BaseView
{
    public ClipView clipView;
    private GameObject confirmBtn;
    private GameObject refuseBtn;
    public StringDelegate onClickBtn;
    public FriendReqTabView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        refuseBtn = mTrans.Find("Btn_Refuse").gameObject;

        clipView = new ClipView(mGO);
        clipView.createItem = CreateItem;
        // Puts one item on each row, with 5 by 5 padding.
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        var item = new FriendMemberItem(itemGO, itemVO);

        return item;
    }

    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(refuseBtn).onClick = OnBtnClicked;
    }

    private void OnClickItem(BaseItem source)
    {
        
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);
            // Every visible Show resets the list to the top.
            clipView.ScrollValue = 0;
        }
    }
}

public class FriendTabView : BaseView
{
    public ClipView clipView;
    private GameObject deleteBtn;
    private GameObject connectBtn;
    private GameObject detailBtn;

    public StringDelegate onClickBtn;

    /// <summary>
    /// Flips on each visible Show. When it is true, the scroll resets and the flag becomes false,
    /// so the next Show keeps the position: shows 1, 3 and 5 reset, while shows 2 and 4 keep the
    /// position.
    /// </summary>
    public bool scrollToTop = true;

    public FriendTabView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        deleteBtn = mTrans.Find("Btn/Delete").gameObject;
        connectBtn = mTrans.Find("Btn/Connect").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;

        clipView = new ClipView(mGO);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1; 
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        var item = new FriendMemberItem(itemGO, itemVO);

        return item;
    }

    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;
        MouseClickEvent.Get(deleteBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(connectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
    }

    private void OnClickItem(BaseItem source)
    {

    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Requests the friend list when none is cached or when key 14 in
            // MainSceneManager.HasNews is set to true; the ContainsKey check avoids a missing-key
            // exception, and clearing the flag means the next Show relies on the cache.
            if (UIDataManager.Instance.friendBag == null || (MainSceneManager.HasNews.ContainsKey(14) && MainSceneManager.HasNews[14]))
            {
                GetFriendList();
                //更新 红点显示
                MainSceneManager.SetHasNews(14, false);
            }

            clipView.Show(isShow);

            if (scrollToTop)
            {
                scrollToTop = false;
                clipView.ScrollValue = 0;
            }
            else
            {
                scrollToTop = true;
            }
        }
    }


    private void GetFriendList()
    {   
        // The reply goes into UIDataManager.Instance.friendBag, where the null check in Show finds
        // it on later opens.
        Cmds1.GetFriendList((FriendBag data) =>
        {
            UIDataManager.Instance.friendBag = data;
        });
    }
}


/// <summary>
/// Suggested-players tab; its buttons report "Add", "Connect" or "Detail" through onClickBtn.
/// </summary>
public class StrangerTabView : BaseView
{
    public ClipView clipView;
    private GameObject addBtn;
    private GameObject connectBtn;
    private GameObject detailBtn;
    public StringDelegate onClickBtn;
    /// <summary>
    /// Resets the scroll on every other visible Show, the same way as FriendTabView.scrollToTop.
    /// </summary>
    public bool scrollToTop = true;

    public StrangerTabView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        addBtn = mTrans.Find("Btn/Add").gameObject;
        connectBtn = mTrans.Find("Btn/Connect").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;

        clipView = new ClipView(mGO);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        var item = new FriendMemberItem(itemGO, itemVO);

        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(addBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(connectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);

            if (scrollToTop)
            {
                scrollToTop = false;
                clipView.ScrollValue = 0;
            }
            else
            {
                scrollToTop = true;
            } 
  
            //获取推荐玩家
            if (UIDataManager.Instance.strangers == null)
            {
                // Runs only while no stranger list is cached; the loading overlay goes up here and
                // comes down in the callback, which caches the reply and loads it into the list,
                // so later opens skip the request.
                UITool.ShowLoading(true, true);
                Cmds1.RandomHelpRoles((List<FriendInfo> roleList) =>
                {
                    UITool.ShowLoading(false, true);
                    UIDataManager.Instance.strangers = roleList;    
                    clipView.ResetAllItem(roleList);
                });
            }         
        }
    }

}
