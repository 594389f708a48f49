/*
 * The guild detail panel holds five sub-views, one per Tab value, and shows the one matching
 * currTab whenever it opens. ShowTab treats the create and search views as overlays: both are
 * hidden on every call, and the chosen one is shown without touching the list, member and
 * enrollment views. Choosing any of those three hides the other two first. The close button only
 * forwards to onClickCloseBtn, leaving the actual closing to whoever assigned it.
 */
using SPacket;
using UnityEngine;

public class GuildDetailView : BasePanel
{
    public enum Tab
    {
       
        GuildList,
        Member,
        EnrollCheck,
        CreatGuild,
        SearchGuild
    }

    public VoidDelegate onClickCloseBtn;

    public GuildListView guildListView;
    public GuildMemberView memberView;
    public GuildEnrollCheckView enrollCheckView;
    public CreatGuildView creatGuildView;
    public SearchGuildView searchGuildView;

    GameObject closeBtn;

    public GuildDetailView(UnityEngine.GameObject go)
        : base(go)
    {

    }

    /// <summary>
    /// Set by the mediator before Show and by ShowTab.
    /// </summary>
    public Tab currTab { get; set; }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        guildListView = new GuildListView(mTrans.Find("Tab/GuildList").gameObject);
        memberView = new GuildMemberView(mTrans.Find("Tab/Member").gameObject);
        enrollCheckView = new GuildEnrollCheckView(mTrans.Find("Tab/EnrollCheck").gameObject);
        creatGuildView = new CreatGuildView(mTrans.Find("Tab/CreateGuild").gameObject);
        searchGuildView = new SearchGuildView(mTrans.Find("Tab/SearchGuild").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnCloseBtnClicked;
    }

    void OnCloseBtnClicked(GameObject source)
    {
        if (onClickCloseBtn != null)
        {
            onClickCloseBtn();
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }
    /// <summary>
    /// Example: switching from Member to CreatGuild leaves the member view visible under the create
    /// view. Switching back to GuildList then hides the member view and shows the list.
    /// </summary>
    public void ShowTab(GuildDetailView.Tab tab)
    {
        currTab = tab;
        creatGuildView.Show(false);
        searchGuildView.Show(false);
        if (currTab == Tab.CreatGuild)
        {
            creatGuildView.Show(true);
            return;
        }
        if (currTab == Tab.SearchGuild)
        {
            searchGuildView.Show(true);
            return;
        }

        guildListView.Show(false);
        memberView.Show(false);
        enrollCheckView.Show(false);
        switch (tab)
        {
            case Tab.GuildList:
                guildListView.Show(true);
                break;
            case Tab.Member:
                memberView.Show(true);
                break;
            case Tab.EnrollCheck:
                enrollCheckView.Show(true);
                break;
        }
    }
}
