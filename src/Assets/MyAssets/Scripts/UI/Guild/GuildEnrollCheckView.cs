/*
 * Drives the guild screens: browsing and searching guilds, applying to join or cancelling an
 * application, reviewing join applications, and managing members. Every view finds its child
 * objects in InitStatic and wires clicks in AddEvent. Clicks are dispatched by the clicked
 * GameObject's name. Server requests go through Cmds1 with callbacks that replace a ClipView's
 * items and reset its scroll. Shared state lives in UIDataManager.Instance (sociatyConfig,
 * ApplySociatyList, mSociatyMembers, mSociatyMemberConfig), and SearchGuildView hands its results
 * to GuildListView through a static list. Destructive actions first open a MsgBox confirmation
 * whose callback receives true only when the player confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;

#region [view]  
/// <summary>
/// Lists pending join applications for the player's guild and lets the player approve or reject the
/// focused one; each server reply replaces the whole list.
/// </summary>
public class GuildEnrollCheckView : BaseView
{
    public ClipView clipView;
    private GameObject confirmBtn;
    private GameObject refuseBtn;
    private GameObject CloseBtn;
    /// <summary>
    /// Application picked by the last item click; sendToSever re-reads it from clipView.focusVO
    /// before use and clears it once the server replies.
    /// </summary>
    private SociatyApplyConfig curSociatyMemberConfig;
    private List<SociatyApplyConfig> _data;

    public GuildEnrollCheckView(GameObject go)
        : base(go)
    {
    }
    /// <summary>
    /// The child names looked up here must match the names compared in OnBtnClicked, because button
    /// handling switches on GameObject.name.
    /// </summary>
    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find("Button_CloseEn").gameObject;
        confirmBtn = mTrans.Find("Btn_Agree").gameObject;
        refuseBtn = mTrans.Find("Btn_Refuse").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        // One row per line, so the list scrolls as a single column.
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        EnrollCheckItem item = new EnrollCheckItem(itemGO, itemVO);
        return item;
    }
    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;

        MouseClickEvent.Get(this.confirmBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(this.refuseBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(this.CloseBtn, 1).onClick = OnBtnClicked;

    }
    void OnClickItem(BaseItem item)
    {
        curSociatyMemberConfig = (SociatyApplyConfig)clipView.focusVO;
    }
    /// <summary>
    /// Close is checked first, so it works with nothing selected; the agree and refuse buttons do
    /// nothing at all until a row has focus.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (source.name == "Button_CloseEn")
        {
            Show(false);
            return;
        }



        if (clipView.focusVO == null)
        {
            return;
        }
        switch (source.name)
        {
            case "Btn_Agree":
                // The dialog calls AgreeJoin with the player's choice; cancelling passes false and
                // no request is sent.
                MsgBox.Instance.Show(AgreeJoin, "提 示", string.Format("确定同意【{0}】加入公会？", (clipView.focusVO as SociatyApplyConfig).Name), "确 定", "取 消");
                break;
            case "Btn_Refuse":
                MsgBox.Instance.Show(RefuseJoin, "提 示", string.Format("确定拒绝【{0}】加入公会？", (clipView.focusVO as SociatyApplyConfig).Name), "确 定", "取 消");
                break;
        }
    }
    void AgreeJoin(bool prarm)
    {
        if (prarm)
        {
            sendToSever(true);
        }
    }
    void RefuseJoin(bool prarm)
    {
        if (prarm)
        {
            sendToSever(false);
        }
    }
    /// <summary>
    /// true approves the application, false rejects it. The server answers with the remaining
    /// applications, which become the list, the scroll returns to the top, and
    /// "UPDATA_GUILD_MEMBER" is broadcast so the member list can reload.
    /// </summary>
    private void sendToSever(bool value)
    {
        curSociatyMemberConfig = (SociatyApplyConfig)clipView.focusVO;
        if (curSociatyMemberConfig == null)
        {
            UITool.ShowFloatMsg(Localization.Get("请选择审核的成员"), 2f);
            return;
        }
        // The loading overlay stays up until the callback below hides it.
        UITool.ShowLoading(true);
        Cmds1.AgreeAddSociaty(curSociatyMemberConfig.PlayId, value, data =>
        {
            UITool.ShowLoading(false);
            _data = data;
            curSociatyMemberConfig = null;
            clipView.ResetAllItem(_data);
            clipView.ScrollValue = 0;
            //更新数据,刷新成员公会列表界面
            Facade.Instance.SendNotification("UPDATA_GUILD_MEMBER");
        });
    }
    /// <summary>
    /// Showing fetches applications for UIDataManager.Instance.sociatyConfig._id before anything
    /// becomes visible. base.Show runs only when the reply has entries. With zero applications the
    /// view stays hidden and only a floating message appears. Hiding deactivates mGO directly
    /// instead of calling base.Show(false).
    /// </summary>
    public override void Show(bool isShow)
    {
        if (isShow)
        {

            Cmds1.GetAddSociatyList(UIDataManager.Instance.sociatyConfig._id, (data =>
            {
                _data = data;
                if (data.Count == 0)
                {
                    UITool.ShowFloatMsg(Localization.Get("无人申请入会"), 2f);
                    return;
                }
                base.Show(isShow);
                Debug.Log("返回公会审核列表..........................:" + data.Count);
                clipView.Show(true);
                clipView.ResetAllItem(data);
                clipView.ScrollValue = 0;
            }));
        }
        else
        {
            NGUITools.SetActive(mGO, isShow);
        }

    }
}
#endregion
#region [item]  
/// <summary>
/// Row for one SociatyConfig in the guild list. It shows name, level, member count, description, a
/// composed icon and a status tag.
/// </summary>
public class GuildItem : BaseItem
{
    private UILabel detailLabel;
    private UILabel countLabel;
    private UILabel timeLabel;
    private UISprite guildColor;
    private UISprite guildShade;
    private UISprite iconSprite;
    private UILabel nameLabel;
    private UILabel inviteLabel;    //已邀请标签

    private SociatyConfig vo;
    public GuildItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        detailLabel = mTrans.Find("Detail").GetComponent<UILabel>(); ;
        countLabel = mTrans.Find("Count/Label").GetComponent<UILabel>(); ;


        iconSprite = mTrans.Find("Icon/Icon").GetComponent<UISprite>();
        guildShade = mTrans.Find("Icon/Shade").GetComponent<UISprite>();
        guildColor = mTrans.Find("Icon/Color").GetComponent<UISprite>();

        inviteLabel = mTrans.Find("inviteLabel").GetComponent<UILabel>();

    }


    /// <summary>
    /// Stores the typed VO before the base call. The as-cast yields null for any other type, in
    /// which case Update leaves the row untouched.
    /// </summary>
    protected override void UpdateItemVO(object itemVO)
    {

        vo = itemVO as SociatyConfig;
        base.UpdateItemVO(itemVO);
    }


    /// <summary>
    /// The status tag starts empty, becomes "applied" when ApplySociatyList holds an entry for this
    /// guild, and is overwritten with "my guild" when the guild is the player's own. The later
    /// assignment therefore wins.
    /// </summary>
    public override void Update()
    {
        if (vo != null)
        {
            string tipStr = string.Empty;
            if (UIDataManager.Instance.ApplySociatyList != null && UIDataManager.Instance.ApplySociatyList.Find(a => a.ApplySociatyId == vo._id) != null)
            {
                Debug.Log("申请长度:" + UIDataManager.Instance.ApplySociatyList.Count);
                tipStr = Localization.Get("(已申请)");
            }
            // The guard tests mSociatyMemberConfig but compares against sociatyConfig._id.
            if (UIDataManager.Instance.mSociatyMemberConfig != null && vo._id == UIDataManager.Instance.sociatyConfig._id)
            {
                tipStr = "(" + Localization.Get("我的公会") + ")";
            }
            inviteLabel.text = tipStr;


            nameLabel.text = vo.Name + "   LV." + vo.Level.ToString();
            countLabel.text = vo.CurCount.ToString() + "/" + vo.MaxMember.ToString();

            //公会图标信息
            string iconStr = vo.IcoInfo;
            // IcoInfo holds three comma-separated fields: sprite suffix, shade suffix and colour
            // index. For example, "3,1,2" gives sprite "gonghui_icon3", shade "gonghui_icontext1"
            // and Config.GetColor(2).
            string[] iconArr = iconStr.Split(',');
            iconSprite.spriteName = "gonghui_icon" + iconArr[0];
            guildShade.spriteName = "gonghui_icontext" + iconArr[1];
            guildColor.color = Config.GetColor(int.Parse(iconArr[2]));

            detailLabel.text = vo.Desc;
        }
    }
}
#endregion
#region [view]
/// <summary>
/// Guild browser. The player can apply to the focused guild or withdraw an application. Create and
/// search switch tabs through the "OPEN_GUID" notification.
/// </summary>
public class GuildListView : BaseView
{
    public ClipView clipView;
    /// <summary>
    /// Decides what the join button does for the focused guild: Join sends an application, Cancel
    /// withdraws an existing one.
    /// </summary>
    public enum Tab
    {
        Join,
        Cancel
    }
    private GameObject joinBtn;
    private GameObject createBtn;
    private GameObject searchBtn;
    private List<SociatyConfig> _data;
    private Tab curTab;


    public GuildListView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        joinBtn = mTrans.Find("Btn_Join").gameObject;
        createBtn = mTrans.Find("Btn_Create").gameObject;
        searchBtn = mTrans.Find("Btn_Search").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        GuildItem item = new GuildItem(itemGO, itemVO);
        return item;
    }
    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;

        MouseClickEvent.Get(joinBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(createBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(searchBtn, 1).onClick = OnBtnClicked;
    }
    /// <summary>
    /// Picks Cancel when ApplySociatyList already has an entry whose ApplySociatyId equals the
    /// focused guild's _id, and Join otherwise, including when the list was never loaded.
    /// </summary>
    void OnClickItem(BaseItem item)
    {
        if (UIDataManager.Instance.ApplySociatyList != null)
        {
            curTab = UIDataManager.Instance.ApplySociatyList.Find(a => a.ApplySociatyId == (clipView.focusVO as SociatyConfig)._id) == null ? Tab.Join : Tab.Cancel;
        }
        else
        {
            curTab = Tab.Join;
        }

        showButtonState();
    }
    void showButtonState()
    {
    }
    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Join":
                if (clipView.focusVO == null)
                {
                    return;
                }
                // Applying asks for confirmation. Withdrawing skips the dialog and calls
                // JoinGuild(true) directly.
                if (curTab == Tab.Join)
                {
                    MsgBox.Instance.Show(JoinGuild, "提 示", string.Format("确定要加入【{0}】公会？", (clipView.focusVO as SociatyConfig).Name), "确 定", "取 消");
                }
                else
                {
                    JoinGuild(true);
                }
                break;
            case "Btn_Create":
                Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.CreatGuild);
                break;
            case "Btn_Search":
                Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.SearchGuild);
                break;
        }
    }
    /// <summary>
    /// Both branches store the server's new application list and then re-feed _data to the
    /// ClipView. That rebuilds every GuildItem, so the "applied" tags match the new list.
    /// </summary>
    private void JoinGuild(bool param)
    {
        if (param)
        {
            if (curTab == Tab.Join)
            {
                Cmds1.AddSociatyByScId((clipView.focusVO as SociatyConfig)._id, (data) =>
                {
                    UIDataManager.Instance.ApplySociatyList = data;
                    Debug.Log("申请加入公会返回");
                    UITool.ShowFloatMsg(Localization.Get("请求已发送"), 2f);
                    clipView.ResetAllItem(_data);
                });
            }
            else
            {
                Cmds1.CancelAddSociaty((clipView.focusVO as SociatyConfig)._id, (data) =>
                {
                    Debug.Log("取消申请加入公会返回");

                    UIDataManager.Instance.ApplySociatyList = data;
                    clipView.ResetAllItem(_data);
                    // After withdrawing, the focused guild can be applied to again.
                    curTab = Tab.Join;
                    showButtonState();
                });
            }
        }
    }
    /// <summary>
    /// Pending search results take priority and are consumed by setting the static list to null, so
    /// the next show loads the full list. Otherwise the player's applications are fetched once,
    /// while ApplySociatyList is still null, before the guild list is requested, so rows can mark
    /// guilds already applied to.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        clipView.Show(isShow);
        if (show)
        {
            if (SearchGuildView.searchResultList != null)
            {
                SearchGuildView.searchResultList.Sort(SortConfigByLevel);
                // OrderBy is a stable sort, so the shown order is by Name descending, with equal
                // names keeping the order the Sort call left them in.
                var searchList = from pet in SearchGuildView.searchResultList orderby pet.Name descending select pet;
                clipView.ResetAllItem(searchList.ToList());
                SearchGuildView.searchResultList = null;
                return;

            }
            if (UIDataManager.Instance.ApplySociatyList == null)
            {
                Cmds1.GetRoleApplyList(data =>
                {
                    UIDataManager.Instance.ApplySociatyList = data;
                    GetGuildListData();

                });
            }
            else
            {
                GetGuildListData();
            }



            // A player who already has a guild cannot join or create one. Join and create are
            // hidden and search moves to (-22,-280); otherwise search sits at (-230,-280) beside
            // them.
            searchBtn.transform.localPosition = UIDataManager.Instance.sociatyConfig != null ? new Vector3(-22, -280, 0) : new Vector3(-230, -280, 0);
            NGUITools.SetActive(joinBtn, UIDataManager.Instance.sociatyConfig == null);
            NGUITools.SetActive(createBtn, UIDataManager.Instance.sociatyConfig == null);
        }
    }

    /// <summary>
    /// The items are reset only when the reply is a different list object from the one shown, but
    /// the scroll always returns to the top.
    /// </summary>
    private void GetGuildListData()
    {
        Cmds1.GetSociatyList(data =>
        {

            Debug.Log("返回公会列表..........................:" + data.Count);
            if (_data != data)
            {
                 data.Sort(SortConfigByLevel);
                 clipView.ResetAllItem(data);
                _data = data;
            }
            clipView.ScrollValue = 0;
        });
    }
    //公会列表按等级排序
    private static int SortConfigByLevel(SociatyConfig a, SociatyConfig b)
    {
        if (a != null && b != null)
        {
            //公会数据为null不在本列
            if (UIDataManager.Instance.sociatyConfig != null)
            {
                if (a._id == UIDataManager.Instance.sociatyConfig._id)
                {
                    return -1;
                }
                if (b._id == UIDataManager.Instance.sociatyConfig._id)
                {
                    return 1;
                }
            }


            if (a.Level < b.Level)
            {
                return -1;
            }
            if (a.Level > b.Level)
            {
                return 1;
            }
        }
        return 0;
    }
}
#endregion
#region [item]  
/// <summary>
/// Row for one guild member. Its look button fetches that member's details and opens them in
/// RoleDetailView.
/// </summary>
public class GuildMemberItem : BaseItem
{
    private UILabel rankLabel;
    private UILabel levelLabel;
    private UILabel nameLabel;
    private UILabel devoteLabel;
    private UILabel jobLabel;
    private UILabel lastLoginLabel;
    private UISprite sexSprite;
    private GameObject btnLook;
    private SociatyMemberConfig vo;

    public GuildMemberItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        rankLabel = mGO.transform.Find("Rank/Label").GetComponent<UILabel>();
        levelLabel = mGO.transform.Find("Level/Label").GetComponent<UILabel>();
        nameLabel = mGO.transform.Find("Name/Label").GetComponent<UILabel>();
        devoteLabel = mGO.transform.Find("Devote/Label").GetComponent<UILabel>();
        lastLoginLabel = mGO.transform.Find("LastLogin/Label").GetComponent<UILabel>();
        btnLook = mGO.transform.Find("Button_look").gameObject;
        // The handler is wired per row and reads vo at click time, so it always targets the member
        // this row currently shows.
        MouseClickEvent.Get(btnLook, 1).onClick = OnBtnClicked;
    }
    /// <summary>
    /// 查看成员详细信息..
    /// </summary>
    /// <param name="source"></param>
    void OnBtnClicked(GameObject source)
    {
        UITool.ShowLoading(true);
        Cmds1.GetSociatyMembeInfo(vo._id, data => { UITool.ShowLoading(false); RoleDetailView.Instance.ShowGuild(data); });
    }
    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as SociatyMemberConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            // Rank is the position in UIDataManager.Instance.mSociatyMembers plus one, so index 0
            // shows "NO.1". A VO missing from that list gets IndexOf -1 and shows "NO.0".
            rankLabel.text = "NO." + (UIDataManager.Instance.mSociatyMembers.IndexOf(vo) + 1);
            levelLabel.text = "LV." + vo.Level.ToString();
            nameLabel.text = vo.Name;
            // Zero or negative contribution shows the localized "none" text instead of a number.
            devoteLabel.text = vo.Contribution <= 0 ? Localization.Get("无") : vo.Contribution.ToString();
            // LastLoginTime is passed to DateTime(long), so it is read as ticks. It is shown as
            // year/month/day without zero padding.
            DateTime dateTime = new DateTime(vo.LastLoginTime);
            lastLoginLabel.text = dateTime.Year + "/" + dateTime.Month + "/" + dateTime.Day;
        }
    }
}
#endregion
#region [view]
/// <summary>
/// Member list sorted by contribution, with actions to add a friend, kick, hand over leadership or
/// open the application review. Which actions appear depends on the player's own Job in the guild.
/// </summary>
public class GuildMemberView : BaseView
{
    public ClipView clipView;
    private GameObject friendBtn;
    private GameObject tickBtn;
    private GameObject assignLeaderBtn;
    private GameObject GuildEnrollBtn;     //公会申请按钮
    /// <summary>
    /// Member chosen by the last row click. It is the target of every confirmed action below.
    /// </summary>
    private SociatyMemberConfig curSociatyMemberConfig;
    private List<SociatyMemberConfig> _data;

    public GuildMemberView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        friendBtn = mTrans.Find("Btns/Friend").gameObject;
        tickBtn = mTrans.Find("Btns/Tick").gameObject;
        assignLeaderBtn = mTrans.Find("Btns/AssignLeader").gameObject;
        GuildEnrollBtn = mTrans.Find("Btns/GuildEnroll").gameObject;

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        GuildMemberItem item = new GuildMemberItem(itemGO, itemVO);
        return item;
    }
    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;

        MouseClickEvent.Get(friendBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(tickBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(assignLeaderBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(GuildEnrollBtn, 1).onClick = OnBtnClicked;
    }
    void OnClickItem(BaseItem item)
    {
        curSociatyMemberConfig = clipView.focusVO as SociatyMemberConfig;
        Debug.Log("curSociatyMemberConfig" + curSociatyMemberConfig.Name);
    }
    /// <summary>
    /// Application review needs no selection, so it is handled first. The other actions need a
    /// focused member, and they refuse when that member's _id is the player's own role._id.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (source.name == "GuildEnroll")
        {
            Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.EnrollCheck);
            return;
        }
        if (curSociatyMemberConfig == null)
        {
            UITool.ShowFloatMsg("请选择操作对象", 2f);
            return;
        }
       
        if (clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象", 2f);
            return;
        }
        if (curSociatyMemberConfig._id == UIDataManager.Instance.role._id)
        {
            UITool.ShowFloatMsg(Localization.Get("不能操作自己"), 2f);
            return;
        }
        switch (source.name)
        {
            case "Friend":
                MsgBox.Instance.Show(AddFriend, "提 示", string.Format("确定要将玩家【{0}】加为好友？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消");
                break;
            case "Tick":
                MsgBox.Instance.Show(TickMember, "提 示", string.Format("确定要将【{0}】踢出公会？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消");
                break;
            case "AssignLeader":
                MsgBox.Instance.Show(AssignLeader, "提 示", string.Format("确定要将会长权限移交给【{0}】？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消");
                break;
        }
    }

    /// <summary>
    /// Sends a friend invite to the selected member. The reply only hides the loading overlay and
    /// shows a "request sent" message.
    /// </summary>
    void AddFriend(bool prarm)
    {
        if (prarm)
        {
            UITool.ShowLoading(true);

            Cmds1.SendInvite(curSociatyMemberConfig._id, (data) =>
            {
                UITool.ShowLoading(false);
                UITool.ShowFloatMsg(Localization.Get("请求已发送"), 2f);
            });
        }
    }
    /// <summary>
    /// The server returns the member list after the kick. It replaces the shared and displayed
    /// lists in the order the server sent them, without the contribution sort Update applies.
    /// </summary>
    void TickMember(bool prarm)
    {
        if (prarm)
        {
            UITool.ShowLoading(true);
            Cmds1.RemoveSociatyMember(curSociatyMemberConfig._id, (data) =>
                {
                    UITool.ShowLoading(false);
                    UIDataManager.Instance.mSociatyMembers = data;

                    clipView.ResetAllItem(UIDataManager.Instance.mSociatyMembers);
                    clipView.ScrollValue = 0;


                    _data.Clear();
                   

                    _data = data;
                });
        }
    }
    /// <summary>
    /// Hands leadership to the selected member. The returned member list replaces the shared and
    /// displayed lists, the same as after a kick.
    /// </summary>
    void AssignLeader(bool prarm)
    {
        if (prarm)
        {
            UITool.ShowLoading(true);
            Cmds1.EnhanceSociatyMember(curSociatyMemberConfig._id, (data) =>
            {
                UITool.ShowLoading(false);
                UIDataManager.Instance.mSociatyMembers = data;


                _data.Clear();
                clipView.ResetAllItem(UIDataManager.Instance.mSociatyMembers);
                clipView.ScrollValue = 0;
               

                _data = data;
            });
        }
    }
    /// <summary>
    /// Every show calls Update, which reloads members from the server.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        clipView.Show(isShow);

        if (isShow)
        {
            Update();
        }
    }
    /// <summary>
    /// 更新公会成员列表
    /// </summary>
    public void Update()
    {
        UITool.ShowLoading(true);

        Cmds1.HandleSociatyMemberList(UIDataManager.Instance.sociatyConfig._id, data =>
        {
            UITool.ShowLoading(false);
            UIDataManager.Instance.mSociatyMembers = data;
            // The player's own entry, found by role._id. It is null when the player is not in the
            // returned list.
            UIDataManager.Instance.mSociatyMemberConfig = data.Find(a => a._id == UIDataManager.Instance.role._id);
            _data = data;

            _data.Sort(SortConfigByContribution);
            clipView.ResetAllItem(_data);
            clipView.ScrollValue = 0;


            initView();
        });
    }
    //排序  公会贡献
    private static int SortConfigByContribution(SociatyMemberConfig a, SociatyMemberConfig b)
    {
        if (a != null && b != null)
        {
            if (a.Contribution < b.Contribution)
            {
                return 1;
            }
            if (a.Contribution > b.Contribution)
            {
                return -1;
            }
        }
        return 0;
    }
    /// <summary>
    /// A chairman sees all four buttons and a vice chairman sees all but leader transfer. Everyone
    /// else sees only the friend button, moved to x=-34. Nothing changes when the player's own
    /// member entry was not found.
    /// </summary>
    private void initView()
    {

        if (UIDataManager.Instance.mSociatyMemberConfig != null)
        {
            var role = UIDataManager.Instance.mSociatyMemberConfig; 
            switch (role.Job)
            {
                case SociatyMemberJob.Chairman:
                    NGUITools.SetActive(tickBtn, true);
                    NGUITools.SetActive(assignLeaderBtn, true);
                    NGUITools.SetActive(GuildEnrollBtn, true);
                    friendBtn.transform.localPosition = new Vector3(-318, -10, 0);
                    tickBtn.transform.localPosition = new Vector3(-95, -10, 0);
                    assignLeaderBtn.transform.localPosition = new Vector3(129, -10, 0);
                    GuildEnrollBtn.transform.localPosition = new Vector3(353.2f, -10, 0);

                    break;
                case SociatyMemberJob.Vice_Chairman:
                    NGUITools.SetActive(tickBtn, true);
                    NGUITools.SetActive(assignLeaderBtn, false);
                    NGUITools.SetActive(GuildEnrollBtn, true);
                    friendBtn.transform.localPosition = new Vector3(-318, -10, 0);
                    tickBtn.transform.localPosition = new Vector3(2, -10, 0);
                    GuildEnrollBtn.transform.localPosition = new Vector3(353.2f, -10, 0);
                    break;
                default:
                    NGUITools.SetActive(tickBtn, false);
                    NGUITools.SetActive(assignLeaderBtn, false);
                    NGUITools.SetActive(GuildEnrollBtn, false);
                    friendBtn.transform.localPosition = new Vector3(-34, -10, 0);
                    break;
            }
        }
    }
}
#endregion
#region [view]  
/// <summary>
/// Searches guilds by name. The result is stored in the static searchResultList, and GuildListView
/// is opened, where Show displays the result and clears the list.
/// </summary>
public class SearchGuildView : BaseView
{
    public GameObject closeBtn;
    public GameObject searchBtn;
    public UILabel inputLabel;
    public static List<SociatyConfig> searchResultList;

    public SearchGuildView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Gos/Button_Close").gameObject;

        searchBtn = mTrans.Find("Button").gameObject;
        inputLabel = mTrans.Find("Input_Search/Label").GetComponent<UILabel>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(searchBtn, 1).onClick = OnBtnClicked;
    }
    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Close":
                Show(false);
                break;
            case "Button":
                // An unchanged input shows the localized placeholder text, so matching that text
                // is treated as an empty search.
                if (inputLabel.text == Localization.Get("请输入公会名称"))
                {
                    UITool.ShowFloatMsg(Localization.Get("请输入公会名称"), 2f);
                    return;
                }
                UITool.ShowLoading(true);
                Cmds1.GetSociatysByName(inputLabel.text, data =>
                {
                    UITool.ShowLoading(false);

                    // The search panel closes before the result is checked, whether or not
                    // anything was found.
                    Show(false);
                    if (data == null)
                    {
                        UITool.ShowFloatMsg(Localization.Get("没有搜索到相关公会"), 2f);
                    }
                    else
                    {
                        Debug.Log("返回公会搜索!");
                        // The reply is a single SociatyConfig, wrapped in a one-element list for
                        // GuildListView.
                        searchResultList = new List<SociatyConfig>();
                        searchResultList.Add(data);
                        Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.GuildList);
                    }
                });
                break;
        }
    }
}
#endregion
#region [vo]  
/// <summary>
/// Holds the name, description and icon strings for guild creation in one lazily created shared
/// instance. m_instance is public, so it can also be replaced or reset directly.
/// </summary>
public class CearGuildVO
{

    public string creatGuildName;
    public string creatGuilDes;
    public string creatGuilDIcon;
    public static CearGuildVO m_instance;
    public static CearGuildVO Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CearGuildVO();
            }
            return m_instance;
        }
    }

}
#endregion
#region [VO]  
/// <summary>
/// Pairs a GuildIconSettingView.OpenType with an icon string.
/// </summary>
public class SetGuildIconVO
{
    public GuildIconSettingView.OpenType type;
    public string iconStr;
}
#endregion
