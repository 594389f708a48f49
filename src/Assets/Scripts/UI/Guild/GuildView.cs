/*
 * Runs the guild window, with left tabs that switch between the own-guild area and the guild list,
 * and sub-tabs inside the own-guild area. InitStatic finds the containers and toggles and builds
 * every sub-view. It must run before AddEvent, which reads the toggle dictionary and wires toggles
 * to ToggleTab and the left buttons to MainTabClcik. ShowTab splits tabs into two kinds. Regular
 * tabs set currTab, hide the main sub-views and show one. The other tabs open their view without
 * changing currTab or hiding anything. Show(true) reopens currTab unless NeedShowTab was cleared
 * when the window was hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildView : BasePanel
{
    /// <summary>
    /// When false, Show(true) skips ShowTab, so the window comes back without rebuilding a tab.
    /// </summary>
    public bool NeedShowTab = true;
    /// <summary>
    /// Only MyGuild and GuildList have left toggles and buttons; GuildIconSetting is reached
    /// through ShowTab(Tab.GuildIconSetting).
    /// </summary>
    public enum MainTab
    {
        MyGuild,
        GuildList,
        GuildIconSetting,
    }
    public enum Tab
    {
        MyGuild,
        GuildSkill,
        GuildStore,
        GuildActivity,
        GuildDesSetting,
        GuildList,
        Member,
        EnrollCheck,
        CreatGuild,
        SearchGuild,
        GuildIconSetting,
        Contribution,
        GuildActivityContent,
    }
    /// <summary>
    /// Changed only in ShowTab for regular tabs, or by code outside this class.
    /// </summary>
    public Tab currTab { get; set; }
    public MainTab currMainTab { get; set; }
    public VoidDelegate onClickCloseBtn;
    public MyGuildView myGuildView;
    public GuildStoreView storeView;
    public GuildSkillView skillView;
    public GuildActivityView activityView;
    public GuildDesSettingView guilDdesView;
    public GuildMemberView memberView;
    public GuildEnrollCheckView enrollCheckView;
    public GuildContributionView contributionView;
    public GuildActivityViewContent activityViewContent;
    
    public GuildListView guildListView;
    public CreatGuildView creatGuildView;
    public SearchGuildView searchGuildView;
    public GuildIconSettingView guildIconSettingView;
    
    private GameObject Myguild;
    private GameObject GuildList;
    private GameObject GuildIconSetting;
    /// <summary>
    /// Holds just five sub-tabs, so lookups by any other Tab need the ContainsKey guard used in
    /// Show.
    /// </summary>
    public Dictionary<Tab, UIToggle> tabToggle;
    public Dictionary<MainTab, UIToggle> LeftTabToggle;
    
    private GameObject closeBtn;

    public GuildView(GameObject go) 
		: base(go)
    { 

    }

	protected override void InitStatic()
	{
        Myguild = mTrans.Find("Tab/Myguild").gameObject;
        GuildList = mTrans.Find("Tab/GuildList").gameObject;
        GuildIconSetting = mTrans.Find("Tab/GuildIconSetting").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.MyGuild, mTrans.Find("Tab/Myguild/TabBtns/MyGuild").GetComponent<UIToggle>());
        tabToggle.Add(Tab.GuildStore, mTrans.Find("Tab/Myguild/TabBtns/GuildStore").GetComponent<UIToggle>());
        tabToggle.Add(Tab.GuildSkill, mTrans.Find("Tab/Myguild/TabBtns/GuildSkill").GetComponent<UIToggle>());
        tabToggle.Add(Tab.GuildActivity, mTrans.Find("Tab/Myguild/TabBtns/GuildActivity").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Member, mTrans.Find("Tab/Myguild/TabBtns/GuildMeber").GetComponent<UIToggle>());

        myGuildView = new MyGuildView(mTrans.Find("Tab/Myguild/MyGuild").gameObject);
        storeView = new GuildStoreView(mTrans.Find("Tab/Myguild/GuildStore").gameObject);
        skillView = new GuildSkillView(mTrans.Find("Tab/Myguild/GuildSkill").gameObject);
        activityView = new GuildActivityView(mTrans.Find("Tab/Myguild/GuildActivity").gameObject);
        guilDdesView = new GuildDesSettingView(mTrans.Find("Tab/Myguild/GuildDesSetting").gameObject);
        memberView = new GuildMemberView(mTrans.Find("Tab/Myguild/Member").gameObject);
        enrollCheckView = new GuildEnrollCheckView(mTrans.Find("Tab/Myguild/EnrollCheck").gameObject);
        contributionView = new GuildContributionView(mTrans.Find("Tab/Myguild/GuildContribution").gameObject);
        activityViewContent = new GuildActivityViewContent(mTrans.Find("Tab/Myguild/ActivityContent").gameObject);
        guildListView = new GuildListView(mTrans.Find("Tab/GuildList/GuildList").gameObject);
        creatGuildView = new CreatGuildView(mTrans.Find("Tab/GuildList/CreateGuild").gameObject);
        searchGuildView = new SearchGuildView(mTrans.Find("Tab/GuildList/SearchGuild").gameObject);
        guildIconSettingView = new GuildIconSettingView(mTrans.Find("Tab/GuildIconSetting").gameObject);

        LeftTabToggle = new Dictionary<MainTab, UIToggle>();
        LeftTabToggle.Add(MainTab.MyGuild, mTrans.Find("TabBtns/TabBtn1").GetComponent<UIToggle>());
        LeftTabToggle.Add(MainTab.GuildList, mTrans.Find("TabBtns/TabBtn2").GetComponent<UIToggle>());
	}

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnCloseBtnClicked;

        UIChangeEvent.Add(tabToggle[Tab.MyGuild], ToggleTab, Tab.MyGuild);
        UIChangeEvent.Add(tabToggle[Tab.GuildActivity], ToggleTab, Tab.GuildActivity);
        UIChangeEvent.Add(tabToggle[Tab.GuildSkill], ToggleTab, Tab.GuildSkill);
        UIChangeEvent.Add(tabToggle[Tab.GuildStore], ToggleTab, Tab.GuildStore);
        UIChangeEvent.Add(tabToggle[Tab.Member], ToggleTab, Tab.Member);


        MouseClickEvent.Get(mTrans.Find("TabBtns/TabBtn1").gameObject).onClick = MainTabClcik;
        MouseClickEvent.Get(mTrans.Find("TabBtns/TabBtn2").gameObject).onClick = MainTabClcik;
    }

    private void OnCloseBtnClicked(GameObject source)
    {
        if (onClickCloseBtn != null)
        {
            onClickCloseBtn();
        }
    }

    private void MainTabClcik(GameObject source)
    {
        switch (source.name)
        {
            case "TabBtn1":
                 MainToggleTab(MainTab.MyGuild);
                break;
            case "TabBtn2":
                MainToggleTab(MainTab.GuildList);
                break;
        }
    }

    private void MainToggleTab(object tab)
    {
        // The argument is a boxed MainTab, and unboxing it as int works because the enum's
        // underlying type is int.
        var tabInerged = (MainTab) (int) tab;
        // A null guild config means the player has no guild, so a message is shown and no
        // container changes.
        if (tabInerged == MainTab.MyGuild && UIDataManager.Instance.sociatyConfig == null)
        {
            UITool.ShowFloatMsg(Localization.Get("你没有公会"),2f);
            return;
        }
        // The icon setting container is turned on over whatever is already visible, so the other
        // containers are not hidden.
        if (tabInerged == MainTab.GuildIconSetting)
        {
            GuildIconSetting.SetActive(true);
            guildIconSettingView.Show(true);
            return;
        }

        // All three containers are hidden so only the chosen one stays on.
        Myguild.SetActive(false);
        GuildList.SetActive(false);
        GuildIconSetting.SetActive(false);

        switch (tabInerged)
        {
            case MainTab.MyGuild:

                LeftTabToggle[MainTab.MyGuild].value = true;
                Myguild.SetActive(true);
                // Shows the view of whichever sub-tab toggle is on; if none of these four is on,
                // no sub-view is shown.
                if (tabToggle[Tab.MyGuild].value)
                {
                    myGuildView.Show(true);
                }
                else if (tabToggle[Tab.Member].value)
                {
                    memberView.Show(true);
                }
                else if (tabToggle[Tab.GuildStore].value)
                {
                    myGuildView.Show(true);
                }
                else if (tabToggle[Tab.GuildSkill].value)
                {
                    skillView.Show(true);
                }
                
                break;
            case MainTab.GuildList:

                LeftTabToggle[MainTab.GuildList].value = true;
                GuildList.SetActive(true);
                guildListView.Show(true);
                break;
        }    
    }


    void ToggleTab(object tab)
    {
        // Same int unboxing as in MainToggleTab, here for a boxed Tab.
        Tab tabEnum = (Tab)(int) tab;
        // The change event also fires when a toggle turns off, so only the toggle turning on acts.
        // A tab that is already current is not rebuilt.
        if (tabToggle[tabEnum].value)
        {
            if (currTab == tabEnum)
                return;
            ShowTab(tabEnum);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (NeedShowTab)
            {
                // currTab may be a tab with no toggle, so the toggle is set only when one exists.
                ShowTab(currTab);
                if (tabToggle.ContainsKey(currTab))
                {
                    tabToggle[currTab].value = true;
                }
            }
        }
        else
        {
            // If currTab is one of the tabs that ShowTab opens without setting currTab, the next
            // Show(true) skips ShowTab; nothing in this class sets NeedShowTab back to true.
            if (currTab == Tab.GuildDesSetting || currTab == Tab.CreatGuild || currTab == Tab.SearchGuild||
                currTab ==Tab.GuildIconSetting || currTab == Tab.EnrollCheck || currTab == Tab.Contribution||
                currTab == Tab.GuildActivityContent)
            {
                NeedShowTab = false;

            }
        }
    }


    public void ShowTab(Tab tab)
    {
        Log.Cly("curtab"+tab);

        // Returns before currTab changes, so the store tab never becomes current here.
        if (tab == Tab.GuildStore)
        {
            UITool.ShowFloatMsg(Localization.Get("该系统暂未开放"),2f);
            return;
        }
        // These tabs open on top of the current view and leave currTab and the other views as they
        // are.
        if (tab == Tab.GuildDesSetting || tab == Tab.CreatGuild || tab == Tab.SearchGuild || tab ==Tab.GuildIconSetting
            || tab == Tab.EnrollCheck || tab == Tab.Contribution || tab == Tab.GuildActivityContent)
        {
            switch (tab)
            {
                case Tab.GuildDesSetting:
                    guilDdesView.Show(true);
                    break;
                case Tab.CreatGuild:
                    creatGuildView.Show(true);
                    break;
                case Tab.SearchGuild:
                    searchGuildView.Show(true);
                    break;
                case Tab.GuildIconSetting:
                    MainToggleTab(MainTab.GuildIconSetting);
                    break;
                case Tab.EnrollCheck:
                    enrollCheckView.Show(true);
                    break;
                case Tab.Contribution:
                    contributionView.Show(true);
                    break;
                case Tab.GuildActivityContent:
                    activityViewContent.Show(true);
                    break;

            }
        }
        else
        {
            // Set before the views are hidden, so the check in ToggleTab sees the new tab if a
            // nested call raises a toggle change.
            currTab = tab;
            // contributionView, activityViewContent and guildIconSettingView are not in this list
            // and keep their visibility.
            myGuildView.Show(false);
            storeView.Show(false);
            skillView.Show(false);
            activityView.Show(false);
            guilDdesView.Show(false);
            memberView.Show(false);
            enrollCheckView.Show(false);
            guildListView.Show(false);
            creatGuildView.Show(false);
            searchGuildView.Show(false);


            switch (tab)
            {
                case Tab.MyGuild:
                    // MyGuild and GuildList go through MainToggleTab so the matching container and
                    // left toggle switch too; for MyGuild that call may return early when there is
                    // no guild.
                    MainToggleTab(MainTab.MyGuild);
                    break;
                case Tab.GuildSkill:
                    skillView.Show(true);
                    break;
                case Tab.GuildStore:
                    storeView.Show(true);
                    break;
                case Tab.GuildActivity:
                    activityView.Show(true);
                    break;
                case Tab.Member:
                    memberView.Show(true);
                    break;
                case Tab.GuildList:
                    MainToggleTab(MainTab.GuildList);
                    break;

            }
        }
    }


}
