/*
 * Shows the player's own guild: name, description, rank, icon, member count, chairman and the
 * player's job, plus a list of reward winners. Show fetches the winner list and, when
 * UIDataManager.Instance.sociatyConfig is set, calls SetVO. SetVO fills the static labels and then
 * requests the member list. That request's callback stores the members and the player's own entry
 * on UIDataManager, refreshes the guild skill view and fills the member labels. Buttons are told
 * apart by GameObject name. They either open other guild tabs through notifications or run the
 * leave and dissolve flow, a chain of message boxes ending in a server call that clears
 * sociatyConfig and returns to the guild list.
 */
using System;
using PureMVC.Patterns;
using System.Collections.Generic;
using SPacket;
using UnityEngine;

public class MyGuildView : BaseView
{
    public StringDelegate onClickBtn;

    GameObject leaveBtn;
    GameObject guildListBtn;
    GameObject memberBtn;
    GameObject ContributionBtn;
    GameObject changeBtn;

    UILabel guildName;
    UILabel guildDetail;
    UILabel guildCount;
    UILabel guildJob;
    UILabel guildLevel;
    UILabel guildContribute;
    UILabel ContributionLab;
    UILabel FightLab;
    UISprite guildColor;
    UISprite guildShade;
    UISprite guildIcon;
    UISprite myIcon;

    UILabel mainCharLab;

    GameObject TipsObj;

    /// <summary>
    /// Packs three sprite indices into one number, which SetIcon splits apart.
    /// </summary>
    int iconCode = 101205;
    SociatyConfig mySociatyConfig;


    public UILabel winersLab;
    /// <summary>
    /// Holds at most maxCount winner lines, oldest first, for the winners label.
    /// </summary>
    List<string> winsStrArr = new List<string>();
    public GameObject BtnCloseRule;
    public GameObject rulePanel;
    int maxCount = 10;

    public MyGuildView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        leaveBtn = mTrans.Find("Btns/Leave").gameObject;
        guildListBtn = mTrans.Find("Btns/GuildList").gameObject;
        ContributionBtn = mTrans.Find("Btns/Contribution").gameObject;
        changeBtn = mTrans.Find("Btns/Change").gameObject;

        guildName = mTrans.Find("GuildInfo/Name").GetComponent<UILabel>();
        guildDetail = mTrans.Find("GuildInfo/Detail").GetComponent<UILabel>();
        guildCount = mTrans.Find("GuildInfo/Count/Label").GetComponent<UILabel>();
        guildColor = mTrans.Find("GuildInfo/Icon/Color").GetComponent<UISprite>();
        guildShade = mTrans.Find("GuildInfo/Icon/Shade").GetComponent<UISprite>();
        guildIcon = mTrans.Find("GuildInfo/Icon/Icon").GetComponent<UISprite>();
        winersLab = mTrans.Find("GuildMsg/ClipView/Panel/ItemRoot/Label").GetComponent<UILabel>();
        mainCharLab = mTrans.Find("GuildInfo/MainChar").GetComponent<UILabel>();

        guildJob = mTrans.Find("MyInfo/Job").GetComponent<UILabel>();
        guildLevel = mTrans.Find("MyInfo/Level").GetComponent<UILabel>();
        myIcon = mTrans.Find("MyInfo/Icon/Sprite").GetComponent<UISprite>();

        TipsObj = mTrans.Find("MyInfo/Tips").gameObject;

        ContributionLab = mTrans.Find("GuildInfo/Contribution").GetComponent<UILabel>();
        FightLab = mTrans.Find("MyInfo/Fight").GetComponent<UILabel>();

        BtnCloseRule = mTrans.Find("Rule/Btn_CloseRule").gameObject;
        rulePanel = mTrans.Find("Rule").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(mTrans.Find("GuildInfo/Icon").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(leaveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(guildListBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(ContributionBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(TipsObj).onClick = OnBtnClicked;
        MouseClickEvent.Get(changeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(BtnCloseRule).onClick = OnBtnClicked;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            showGainRewadMenbers();

            if (UIDataManager.Instance.sociatyConfig != null)
            {
                SetVO(UIDataManager.Instance.sociatyConfig);
            }
        }
    }

    /// <summary>
    /// Keys are GameObject names. The GuildInfo/Icon click therefore arrives as Icon and opens the
    /// icon editor, while Change opens the description editor.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        string key = source.name;

        switch (key)
        {
            case "Icon":
                ChoiceSettingGuildHander(false);
                break;
            case "Leave":
                string msg;
                // A player whose job is Member gets a two-step choice between dissolving and
                // leaving. Every other job goes straight to a confirmation box that calls
                // LeaveGuild.
                if (UIDataManager.Instance.mSociatyMemberConfig.Job == SociatyMemberJob.Member)
                {
                    dismissGuild();
                }
                else
                {
                    msg = UIDataManager.Instance.mSociatyMemberConfig.Job != SociatyMemberJob.Member ?
                      "确定要离开公会？" : "确定要解散公会？";
                    MsgBox.Instance.Show(LeaveGuild, "提 示", msg, "确 定", "取 消");
                }
                break;
            case "GuildList":
                Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD, GuildView.Tab.GuildList);
                break;
            case "Member":
                break;
            case "Contribution":
                Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD, GuildView.Tab.Contribution);
                break;
            case "Tips":
                rulePanel.SetActive(true);
                break;
            case "Change":
                ChoiceSettingGuildHander(true);
                break;
            case "Btn_CloseRule":
                rulePanel.SetActive(false);
                break;
        }
    }


    //保留此接口暂时没有用到
    void settingGuild()
    {
        string msg = "请你选择设置描述或者图标？";
        MsgBox.Instance.Show(ChoiceSettingGuildHander, "提 示", msg, "设置描述", "设置图标", false);
    }

    void ChoiceSettingGuildHander(bool param)
    {
        //param true: 设置公会描述 false:图标描述
        if (param)
        {
            Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD, GuildView.Tab.GuildDesSetting);
        }
        else
        {
            // The icon editor opens in Setting mode, seeded with the guild's current IcoInfo
            // string.
            SetGuildIconVO vo = new SetGuildIconVO();
            vo.type = GuildIconSettingView.OpenType.Setting;
            vo.iconStr = UIDataManager.Instance.sociatyConfig.IcoInfo;
            Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD_ICON_SETTING, vo);
        }
    }

    void dismissGuild()
    {
        string msg = "请你选择解散或者离开帮会？";
        MsgBox.Instance.Show(dissMissGuidhander, "提 示", msg, "解散帮会", "离开帮会", false);
    }

    /// <summary>
    /// Remembers which button of the dismissGuild box was chosen, true for the first (dissolve).
    /// LeaveGuild, called later by the confirmation box, uses it to pick the request to send.
    /// </summary>
    bool isDimiss;
    void dissMissGuidhander(bool param)
    {
        isDimiss = param;
        string msg = param ? "确定要解散公会？" : "确定要离开公会？";
        MsgBox.Instance.Show(LeaveGuild, "提 示", msg, "确 定", "取 消");
    }

    /// <summary>
    /// Acts only when the confirmation returns true. The dissolve request is sent only for the
    /// Member job with isDimiss set, and every other case sends a leave request. Both paths show a
    /// loading overlay first. The dissolve path clears sociatyConfig and reopens the guild list
    /// only when its result is true, while the leave path does so for any reply.
    /// </summary>
    void LeaveGuild(bool param)
    {
        if (param)
        {
            if (UIDataManager.Instance.mSociatyMemberConfig.Job == SociatyMemberJob.Member && isDimiss)
            {
                UITool.ShowLoading(true, true, string.Empty);
                Cmds1.DissolveSociaty(data =>
                {
                    Debug.Log("请求解散我的公会..........................");
                    UITool.ShowLoading(false);
                    if (data)
                    {
                        UIDataManager.Instance.sociatyConfig = null;
                        Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD, GuildView.Tab.GuildList);
                    }
                }, null);
            }
            else
            {
                UITool.ShowLoading(true, true, string.Empty);
                Cmds1.LeaveSociaty(data =>
                {
                    UIDataManager.Instance.sociatyConfig = null;
                    Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD, GuildView.Tab.GuildList);
                    UITool.ShowLoading(false);
                }, null);
            }
        }
    }

    public void SetIcon(int code)
    {
        // Splits a packed code into three sprite suffixes. With 101205, the icon uses code % 100 =
        // 5, the shade uses code / 100 % 100 = 12 and the color uses code % 10000 = 1205.
        iconCode = code;
        guildIcon.spriteName = "gonghui_icon" + code % 100;
        guildShade.spriteName = "gonghui_icontext" + code / 100 % 100;
        guildColor.spriteName = "gonghui_icon_texture" + code % 10000;
    }

    public void SetVO(SociatyConfig config)
    {
        mySociatyConfig = config;
        guildName.text = Localization.Get("公会名称:") + config.Name;
        guildDetail.text = config.Desc;
        guildLevel.text = "Lv." + config.Level;
        ContributionLab.text = Localization.Get("公会排名:") + config.Rank;
        FightLab.text = Localization.Get("公会总战力:");

        HeroConfig heroConfig = UIDataManager.Instance.HeadCard;
        UITool.SetCardIcon(myIcon, null, heroConfig.Name, heroConfig.LvData.Quality);

        // IcoInfo is read from the shared UIDataManager config, not from the config argument. It
        // must hold at least three comma-separated parts: the icon suffix, the shade suffix and an
        // integer color index for Config.GetColor, as in the 0,0,0 that CreatGuildView sends. A
        // non-integer third part makes Int32.Parse throw.
        string iconStr = UIDataManager.Instance.sociatyConfig.IcoInfo;
        string[] strs = iconStr.Split(',');
        guildIcon.spriteName = "gonghui_icon" + strs[0];
        guildShade.spriteName = "gonghui_icontext" + strs[1];
        guildColor.color = Config.GetColor(Int32.Parse(strs[2]));

        // The member list arrives asynchronously. Its callback finds the player's own entry by
        // role id and refreshes the guild skill view through GuildMediator.Instance, which reads
        // that entry. Only then does it fill the member labels.
        Cmds1.HandleSociatyMemberList(config._id, data =>
        {
            UIDataManager.Instance.mSociatyMembers = data;
            UIDataManager.Instance.mSociatyMemberConfig = data.Find(a => a._id == UIDataManager.Instance.role._id);
            GuildMediator.Instance.view.skillView.Update();
            ShowMyMemberConfig();
        }, null);
    }

    /// <summary>
    /// Needs mySociatyConfig from SetVO and the member list and own entry stored by SetVO's
    /// callback. The count shows as, for example, 30 /50, and the chairman is the first member
    /// whose Job is Chairman.
    /// </summary>
    void ShowMyMemberConfig()
    {
        SociatyMemberConfig tempMemberConfig = UIDataManager.Instance.mSociatyMemberConfig;
        guildCount.text = UIDataManager.Instance.mSociatyMembers.Count + " /" + mySociatyConfig.MaxMember;
        guildJob.text = Localization.Get("职位:") + UIDataManager.Instance.GetGuildJoName(tempMemberConfig.Job);
        SociatyMemberConfig mainConfig = UIDataManager.Instance.mSociatyMembers.Find(a => a.Job == SociatyMemberJob.Chairman);
        mainCharLab.text = Localization.Get("会长:") + mainConfig.Name;
    }

    /// <summary>
    /// A null ShowStr empties the label and leaves winsStrArr untouched. Otherwise the list is
    /// cleared and refilled, so repeated shows do not pile up lines.
    /// </summary>
    void showGainRewadMenbers()
    {
        Cmds1.GetSociatyShowList(data =>
        {
            if (data.ShowStr == null)
            {
                winersLab.text = string.Empty;
                return;
            }
            winsStrArr.Clear();

            foreach (string value in data.ShowStr)
            {
                addTxt(value);
            }
        }, null);
    }

    /// <summary>
    /// Appends one line, drops the oldest once more than maxCount are held, then rebuilds the label
    /// with a newline after each line. With maxCount 10, the eleventh value removes the first,
    /// leaving values 2 through 11.
    /// </summary>
    void addTxt(string value)
    {
        winsStrArr.Add(value);
        if (winsStrArr.Count > maxCount) winsStrArr.RemoveAt(0);
        string txt = string.Empty;
        foreach (string str in winsStrArr)
        {
            txt += str + "\n";
        }
        winersLab.text = txt;
    }


}
