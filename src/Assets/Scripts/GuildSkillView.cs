/*
 * Shows the guild's science skills as a grid of items and lets the player level them up.
 * GuildSkillView fills a ClipView with DataReader.SociatyScienceConfigs, three items per row, and
 * builds one GuildSkillItem per config through CreateItem. It also shows the member's
 * contribution. Each item reads its current level from the shared
 * UIDataManager.Instance.sociatyConfig.SociatyScience dictionary, where an absent id means level
 * 0. An upgrade writes the level returned by the server back into that dictionary, redraws the
 * item and sends UPDATA_GUILD_INFO so other listeners can refresh.
 */
using UnityEngine;
using PureMVC.Patterns;
using SPacket;
using System;

public class GuildSkillItem : BaseItem
{
    
    GameObject buyBtn;
    UILabel nameLabel;
    public UILabel CostLabel;
    public UILabel CurLab;
    public UILabel NextLab;
    public UILabel TimeLabel;
    public UISprite Icon;
    public UILabel lvLabel;
    /// <summary>
    /// Set by UpdateItemVO from the bound item object. It is null when that object is not a
    /// SociatyScienceConfig, and then Update draws nothing.
    /// </summary>
    SociatyScienceConfig vo;

    public GuildSkillItem(GameObject go, object itemVO) : base(go, itemVO)
    {

    }

    protected override void InitStatic()
    {
        base.InitStatic();
        buyBtn = mTrans.Find("BuyBtn").gameObject;
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        CostLabel = mTrans.Find("Cost").GetComponent<UILabel>();
        CurLab = mTrans.Find("CurLab").GetComponent<UILabel>();
        NextLab = mTrans.Find("NextLab").GetComponent<UILabel>();
        TimeLabel = mTrans.Find("time").GetComponent<UILabel>();
        Icon = mTrans.Find("Icon").GetComponent<UISprite>();
        lvLabel = mTrans.Find("Lv").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Blocks the upgrade locally when the skill's level has already reached the guild level, so
    /// the client never asks to raise a skill above the guild. An id missing from the dictionary
    /// skips this check.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(vo._id))
        {
            int skillCurLv = UIDataManager.Instance.sociatyConfig.SociatyScience[vo._id];
            if (skillCurLv >= UIDataManager.Instance.sociatyConfig.Level)
            {
                UITool.ShowFloatMsg(Localization.Get("请先升级公会"), 2f);
                return;
            }
        }

        // On success the callback's data is the skill's new level. It is stored under the config
        // id, and the id is added if it was absent. The item then redraws from the dictionary.
        Cmds1.SociatyUpdateScience(vo._id, (data) =>
        {
            UITool.ShowFloatMsg(Localization.Get("升级成功"), 2f);
            if (!UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(vo._id))
            {
                UIDataManager.Instance.sociatyConfig.SociatyScience.Add(vo._id, data);
            }
            else
            {
                UIDataManager.Instance.sociatyConfig.SociatyScience[vo._id] = data;
            }
            Update();
            // Notifies the rest of the guild UI, since the shared science dictionary has just
            // changed.
            Facade.Instance.SendNotification(NotifyDef.UPDATA_GUILD_INFO);
        }, null);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // Casting with as leaves vo null for any other type. vo is set before base.UpdateItemVO,
        // so anything the base runs after binding already sees the new config.
        vo = itemVO as SociatyScienceConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            // Level 0 stands for an unlearned skill. The current line then shows the fixed 'none'
            // text, and SociatyParame is read only from level 1 upward.
            int skillCurLv = !UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(vo._id) ?
                0 : UIDataManager.Instance.sociatyConfig.SociatyScience[vo._id];
            lvLabel.text = "LV." + skillCurLv;
            nameLabel.text = vo.Name;
            if (skillCurLv == 0)
            {
                CurLab.text = Localization.Get("当前:") + "无";
            }
            else if (vo.SociatyParame[skillCurLv].Per > 1)
            {
                // Per values above 1 print as plain numbers and the others as percentages. For
                // example, Per 3 shows 3, Per 0.05 shows 5% and Per 1 shows 100%.
                CurLab.text = Localization.Get("当前:") + vo.Desc + vo.SociatyParame[skillCurLv].Per.ToString();
            }
            else
            {
                CurLab.text = Localization.Get("当前:") + vo.Desc + (vo.SociatyParame[skillCurLv].Per * 100).ToString() + "%";
            }

            Icon.spriteName = "GuildSkill" + vo.IconId;

            // SociatyParame holds one entry per level, so a level equal to its Count is the top
            // level and the next-level and cost labels are cleared. Example: with 5 entries, level
            // 5 clears them, while level 4 shows level 5's effect and cost.
            if (skillCurLv == vo.SociatyParame.Count)
            {
                NextLab.text = string.Empty;
                CostLabel.text = string.Empty;
            }
            else
            {
                if (vo.SociatyParame[skillCurLv + 1].Per > 1)
                {
                    NextLab.text = Localization.Get("下级:") + vo.Desc + vo.SociatyParame[skillCurLv + 1].Per.ToString();
                }
                else
                {
                    NextLab.text = Localization.Get("下级:") + vo.Desc + (vo.SociatyParame[skillCurLv + 1].Per * 100).ToString() + "%";
                }
                // The cost shown is the NeedContribution of the next level, which is the price of
                // going from skillCurLv to skillCurLv + 1.
                CostLabel.text = Localization.Get("消耗") + " " + vo.SociatyParame[skillCurLv + 1].NeedContribution + " " + Localization.Get("贡献值");
            }
           
        }
    }
}

/// <summary>
/// Hosts the skill grid, the member contribution label and a rule popup that QuestionBtn opens and
/// its Btn_Close child closes.
/// </summary>
public class GuildSkillView : BaseView
{

    public ClipView clipView;

    GameObject QuestionBtn;
    GameObject SkillRule;
    GameObject SkillRuleCloseBtn;
    UILabel Contribute;

    public GuildSkillView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        // CreateItem is assigned before any reset so that every row the ClipView builds is a
        // GuildSkillItem. Items are spaced 5 by 5.
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 3;
        QuestionBtn = mTrans.Find("QuestionBtn").gameObject;
        SkillRule = mTrans.Find("SkillRule").gameObject;
        SkillRuleCloseBtn = mTrans.Find("SkillRule/Btn_Close").gameObject;
        Contribute = mTrans.Find("Contribute").gameObject.GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(QuestionBtn).onClick = ClickHander;
        MouseClickEvent.Get(SkillRuleCloseBtn).onClick = ClickHander;

    }

    /// <summary>
    /// Both buttons share this handler and are told apart by GameObject name, so renaming either
    /// object in the scene stops its case from matching.
    /// </summary>
    void ClickHander(GameObject obj)
    {
        switch (obj.name)
        {
            case "QuestionBtn":
                SkillRule.SetActive(true);
                break;
            case "Btn_Close":
                SkillRule.SetActive(false);
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        clipView.Show(isShow);
        // Every Show call, opening or closing, hides the rule popup and the question button.
        SkillRule.SetActive(false);
        QuestionBtn.SetActive(false);
        if (isShow)
        {
            // The grid is rebuilt only when the config table has been loaded. With a null table,
            // the items from the previous show stay as they were.
            if (DataReader.SociatyScienceConfigs != null)
            {
                clipView.ResetAllItem(DataReader.SociatyScienceConfigs);
            }
            Update();
        }
    }

    /// <summary>
    /// Reads Contribution from UIDataManager.Instance.mSociatyMemberConfig, which must already be
    /// set. MyGuildView.SetVO fills it after the member list arrives and then calls this method
    /// again. The number is wrapped in an NGUI color tag that [-] closes.
    /// </summary>
    public void Update()
    {
        var config = UIDataManager.Instance.mSociatyMemberConfig;
        Contribute.text = Localization.Get("我的贡献值") + ":[32CD32]" + config.Contribution + "[-]";
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        GuildSkillItem baseItem = new GuildSkillItem(itemGO, itemVO);
        return baseItem;
    }
}
