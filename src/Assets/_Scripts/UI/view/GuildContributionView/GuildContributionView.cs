/*
 * Runs the guild donation panel, showing the guild emblem, level, member cap, experience progress
 * and three donation offers read from the donation configs. Clicking an offer's button selects the
 * config at the same position and sends a donation, unless that config's id is already in the
 * role's SociatyDonationIdList. The callback replaces the cached guild config and adds the
 * personal contribution locally. It also records coin and diamond logs, marks the id as used, and
 * redraws both the guild info and the offer buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuildContributionView : BaseView
{
    public StringDelegate onClickBtn;
    private GameObject CloseBtn;
    private UISprite guildColor;
    private UISprite guildShade;
    private UISprite guildIcon;
    private UILabel lvLabel;
    private List<GameObject> btns;
    private List<UILabel> costLabs;
    private List<UISprite> costSprites;
    private List<UILabel> ExpLabs;
    private List<UILabel> contributonLabs;
    private UILabel curMaxNumer;
    private UILabel curGuildSkillLv;
    private UILabel nextMaxNumer;
    private UILabel nextGuildSkillLv;
    private UISprite expbar;
    private UILabel expLabel;
    private UILabel Mycontribute;
    /// <summary>
    /// The guild config currently drawn; Show compares it by reference with the shared one to
    /// decide whether to redraw.
    /// </summary>
    private SociatyConfig curSociatyConfig;
    /// <summary>
    /// Experience needed for the next guild level, set by initView only when both the current and
    /// next level configs exist. SureHander compares the member's contribution with it to choose
    /// which message to show.
    /// </summary>
    private float NextNeddExp;
    private SociatyDonationConfig selectSociatyDonationConfig;
    private int SelectIndex = 0;

    public GuildContributionView(GameObject go) : base(go)
    {
        
    }

    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find("Button_Close").gameObject;
        guildColor = mTrans.Find("GuildInfo/Icon/Color").GetComponent<UISprite>();
        guildShade= mTrans.Find("GuildInfo/Icon/Shade").GetComponent<UISprite>();
        guildIcon= mTrans.Find("GuildInfo/Icon/Icon").GetComponent<UISprite>();
        lvLabel = mTrans.Find("GuildInfo/Level").GetComponent<UILabel>();
        curMaxNumer = mTrans.Find("GuildInfo/CurLevel/Count/Value").GetComponent<UILabel>();
        curGuildSkillLv = mTrans.Find("GuildInfo/CurLevel/Skill/Value").GetComponent<UILabel>();
        nextMaxNumer = mTrans.Find("GuildInfo/NextLevel/Count/Value").GetComponent<UILabel>();
        nextGuildSkillLv = mTrans.Find("GuildInfo/NextLevel/Skill/Value").GetComponent<UILabel>();
        expbar = mTrans.Find("Exp/ProgressBar/Foreground").GetComponent<UISprite>();
        Mycontribute = mTrans.Find("Exp/Mycontribute/Value").GetComponent<UILabel>();
        expLabel = mTrans.Find("Exp/ExpLabel").GetComponent<UILabel>();
        btns = new List<GameObject>();
        costLabs = new List<UILabel>();
        ExpLabs = new List<UILabel>();
        contributonLabs = new List<UILabel>();
        costSprites = new List<UISprite>();
        // Children named Item1 to Item3 are stored at indices 0 to 2, the same positions as
        // DataReader.SociatyDonationConfigs. ExpLabs holds the ContributionLab/Value labels and
        // contributonLabs holds the ExpLab labels, which ShowDonationList fills with guild exp and
        // personal contribution respectively.
        for (var i = 1; i < 4; i++)
        {
            btns.Add(mTrans.Find("Items/Item" + i + "/BuyBtn").gameObject);
            costLabs.Add(mTrans.Find("Items/Item" + i + "/CostLab").GetComponent<UILabel>());
            ExpLabs.Add(mTrans.Find("Items/Item" + i + "/ContributionLab/Value").GetComponent<UILabel>());
            contributonLabs.Add(mTrans.Find("Items/Item" + i + "/ExpLab").GetComponent<UILabel>());
            costSprites.Add(mTrans.Find("Items/Item" + i + "/IconBg/Sprite").GetComponent<UISprite>());
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
        // All offer buttons share one handler; which button was clicked decides the config.
        foreach (var go in btns)
        {
            MouseClickEvent.Get(go).onClick = BuyHander;
        }
    }
    private void OnBtnClicked(GameObject source)
    {
        var name = source.name;
        switch (name)
        {
            case "Button_Close":
                Show(false);
                break;
        }
    }

    private void BuyHander(GameObject source)
    {
        // The clicked button's position in btns picks the config, so button order and config order
        // must match.
        var index = btns.IndexOf(source);
        SelectIndex = index;
        selectSociatyDonationConfig = DataReader.SociatyDonationConfigs[index];
        var itemType = string.Empty;
        switch (selectSociatyDonationConfig.Type)
        {
            case SociatyDonationType.Coin:
                itemType = "金币";
                break;
            case SociatyDonationType.Diamond:
                itemType = "元宝";
                break;
        }

        // True is passed straight in, so the donation is sent with no confirmation step in
        // between.
        SureHander(true);
    }

    private void SureHander(bool value)
    {
        if (value)
        {
            // An id already recorded in SociatyDonationIdList is refused locally; an id is added
            // to that list only inside the success callback.
            if (UIDataManager.Instance.role.RoleInfo.SociatyDonationIdList.Contains(selectSociatyDonationConfig._id))
            {
                UITool.ShowFloatMsg(Localization.Get("同类型每日仅限捐献一次"));
                return;
            }
            // Current coin and diamond totals and both log types are stored before the request;
            // LogUserCoin and LogUserGold are then called after the reward has been applied.
            StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
            StatisticsManager.Instance.CoinType = (int)CoinLogType.公会捐献扣除;
            StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
            StatisticsManager.Instance.GoldType = (int)GoldLogType.公会捐献扣除;
            Cmds1.SociatyDonation(selectSociatyDonationConfig._id, 
                data =>
                {
                    // data.Key is the updated guild config and data.Value is the reward; the
                    // shared config is replaced before initView redraws from it.
                    UIDataManager.Instance.sociatyConfig = data.Key;
                    curSociatyConfig = UIDataManager.Instance.sociatyConfig;
                    // Personal contribution is raised locally by the config's GetContributionExp
                    // rather than read back from the response.
                    UIDataManager.Instance.mSociatyMemberConfig.Contribution +=
                        selectSociatyDonationConfig.GetContributionExp;

                    if (UIDataManager.Instance.mSociatyMemberConfig.Contribution > NextNeddExp)
                    {
                        UITool.ShowFloatMsg(Localization.Get("公会升级成功，成员上限和公会科技上限已提升"));
                    }
                    else
                    {
                        UITool.ShowFloatMsg(string.Format(Localization.Get("捐献成功,获得{0}贡献值"),selectSociatyDonationConfig.GetContributionExp));
                    }
                    UIDataManager.Instance.AddRewardData(data.Value, false, true);
                    Facade.Instance.SendNotification("UPDATA_GUILD_INFO");
                    initView();
                    StatisticsManager.Instance.LogUserCoin();
                    StatisticsManager.Instance.LogUserGold();
                    // The id is recorded before ShowDonationList runs, so that offer's button is
                    // redrawn disabled and grey.
                    UIDataManager.Instance.role.RoleInfo.SociatyDonationIdList.Add(selectSociatyDonationConfig._id);
                    ShowDonationList();
                });
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Guild info is redrawn only when UIDataManager holds a different config object from
            // the one last drawn.
            if (curSociatyConfig!=UIDataManager.Instance.sociatyConfig)
            {
                curSociatyConfig = UIDataManager.Instance.sociatyConfig;
                initView();
            }
            if (DataReader.SociatyDonationConfigs!=null)
            {
                ShowDonationList();
            }
        }
    }
    

    /// <summary>
    /// IcoInfo is a comma list of icon number, text sprite number and color index. For 3,2,1 the
    /// sprites are gonghui_icon3 and gonghui_icontext2, and the color is Config.GetColor(1).
    /// </summary>
    private void initView()
    {
        var iconStr = curSociatyConfig.IcoInfo;
        var icoLvStr = iconStr.Split(',');
        guildIcon.spriteName = "gonghui_icon" + icoLvStr[0];
        guildShade.spriteName = "gonghui_icontext" + icoLvStr[1];
        guildColor.color = Config.GetColor(int.Parse(icoLvStr[2]));
        lvLabel.text ="Lv."+ curSociatyConfig.Level;
        curMaxNumer.text = curSociatyConfig.MaxMember.ToString();
        curGuildSkillLv.text = "Lv." + curSociatyConfig.Level;
        var mymember = UIDataManager.Instance.mSociatyMemberConfig;
        Mycontribute.text = mymember.Contribution.ToString();
        var curSociatyLv =DataReader.SociatyLevelConfigs.Find(a=>a.Level==curSociatyConfig.Level);
        
        var nextSociatyLv =DataReader.SociatyLevelConfigs.Find(a=>a.Level==curSociatyConfig.Level+1);
        // Progress, member cap and NextNeddExp change only when both level configs are found;
        // otherwise they keep their previous values.
        if (curSociatyLv!=null &&nextSociatyLv!=null)
        {
            NextNeddExp = nextSociatyLv.NeedExp;
            curMaxNumer.text = curSociatyLv.MaxMermberCount.ToString();
            // 304 is the full bar width, scaled by the guild's Exp over the next level's NeedExp.
            expbar.width= (int)(304*(curSociatyConfig.Exp/nextSociatyLv.NeedExp));
            expLabel.text = (int) curSociatyConfig.Exp + "/" + nextSociatyLv.NeedExp;
        }
        // 判断是否到顶级
        int maxLv =DataReader.SociatyLevelConfigs.Count;
        // The number of level configs is taken as the top level, so levels are expected to run
        // from 1 without gaps. At that level the GuildInfo/NextLevel and GuildInfo/Sprite objects
        // are hidden, and otherwise they are shown and filled in.
        if (curSociatyLv.Level == maxLv)
        {
            mTrans.Find("GuildInfo/NextLevel").gameObject.SetActive(false);
            mTrans.Find("GuildInfo/Sprite").gameObject.SetActive(false);
        }
        else
        {
            mTrans.Find("GuildInfo/NextLevel").gameObject.SetActive(true);
            mTrans.Find("GuildInfo/Sprite").gameObject.SetActive(true);
            var maxMemberSociatyLv =DataReader.SociatyLevelConfigs.Find(a=>a.Level==curSociatyConfig.Level+1);
            if (maxMemberSociatyLv != null)
            {
                nextMaxNumer.text = maxMemberSociatyLv.MaxMermberCount.ToString();
            }
            nextGuildSkillLv.text ="Lv."+ (curSociatyConfig.Level+1);
        }
       
    }

    /// <summary>
    /// Fills each offer from its config: cost text and currency sprite by Type, the guild exp and
    /// contribution gains, and the button state. A config whose id is in SociatyDonationIdList gets
    /// a disabled UIButton and a grey sprite; every other config gets an enabled, white one.
    /// </summary>
    private void ShowDonationList()
    {
        List<SociatyDonationConfig> donationCfgs = DataReader.SociatyDonationConfigs;
        for (int i = 0; i < donationCfgs.Count; i++)
        {
            SociatyDonationConfig config = donationCfgs[i];
            // Types other than Coin and Diamond leave the cost label and sprite as they were.
            switch (config.Type)
            {
                case SociatyDonationType.Coin:
                    costLabs[i].text = string.Format(Localization.Get("消耗{0}金币"), config.UseCount);
                    costSprites[i].spriteName = "C401403";
                    break;
                case SociatyDonationType.Diamond:
                    costLabs[i].text = string.Format(Localization.Get("消耗{0}元宝"), config.UseCount);
                    costSprites[i].spriteName = "C401424";
                    break;
            }
            ExpLabs[i].text = "+" + config.GetSociatyExp;
            contributonLabs[i].text = Localization.Get("个人贡献值") + "+"  + config.GetContributionExp;

            UIButton buyBtn = btns[i].GetComponent<UIButton>();
            buyBtn.enabled = !UIDataManager.Instance.role.RoleInfo.SociatyDonationIdList.Contains(config._id);
            btns[i].GetComponent<UISprite>().color = !UIDataManager.Instance.role.RoleInfo.SociatyDonationIdList.Contains(config._id)?Color.white:Color.gray;
        }
    }
}
