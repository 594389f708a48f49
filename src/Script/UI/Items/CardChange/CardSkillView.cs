/*
 * Fills the hero skill panel with the active skill's level, cooldown, upgrade coin cost and
 * description. It also shows the leader and assist skills for the current quality, each beside the
 * text for the next quality. The only button forwards its name through onClickBtn, leaving the
 * upgrade itself to whoever set the delegate. When the hero is below max quality, SetVO builds a
 * next-quality hero config, which the leader and assist sections read for their next-level lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CardSkillView : BaseView
{
    public StringDelegate onClickBtn;

    public GameObject upgradeSkillBtn;

    public UILabel skillLevelLabel;         //主动技能等级
    public UILabel skillCdlabel;            //主动技能cd
    public UILabel skillCoinLabel;          //升级主动技能所需金币

    public UILabel skillDetailLabel1;

    public UILabel skillDetailLabel2;

    public UILabel nextSkillTongShuailabel;

    public UILabel skillTexinglabe;
    public UILabel nextSkillTexinglabe;

    public CardSkillView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        skillLevelLabel = mTrans.Find("Skill/HeroSkill/Level").GetComponent<UILabel>();
        skillCdlabel = mTrans.Find("Skill/HeroSkill/CD").GetComponent<UILabel>();
        skillCoinLabel = mTrans.Find("Skill/HeroSkill/Coin").GetComponent<UILabel>();

        skillDetailLabel1 = mTrans.Find("Skill/HeroSkill/Texing").GetComponent<UILabel>();

        upgradeSkillBtn = mTrans.Find("Skill/HeroSkill/Btn/UpgradeSkill").gameObject;


        skillTexinglabe = mTrans.Find("Skill/AssistSkill/Detail/Lab").GetComponent<UILabel>();
        nextSkillTexinglabe = mTrans.Find("Skill/AssistSkill/Detail/NextLabel").GetComponent<UILabel>();

        skillDetailLabel2 = mTrans.Find("Skill/LeaderSkill/Detail/Label").GetComponent<UILabel>();

        nextSkillTongShuailabel = mTrans.Find("Skill/LeaderSkill/Detail/NextLabel").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(upgradeSkillBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(upgradeSkillBtn).needCheckTime = false;
    }

    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "UpgradeSkill":
                // Nothing happens unless onClickBtn has been set.
                if (onClickBtn != null)
                {
                    onClickBtn(source.name);
                }
                break;
        }
    }

    /// <summary>
    /// Next-quality data, recomputed by SetVO only when the hero is below max quality, and read
    /// only in those branches.
    /// </summary>
    HeroSimpleConfig simpleconfig;
    HeroConfig nextVo;

    /// <summary>
    /// 更新英雄武将界面信息
    /// </summary>
    /// <param name="vo"></param>
    public void SetVO(HeroConfig vo)
    {
        if (DataReader.skillLevelConfigList != null)
        {
            // The cost is looked up for SkillKillLevel + 2, while the level label shows
            // SkillKillLevel + 1. For example, SkillKillLevel 0 shows "1/" plus the hero level and
            // the cost for level 2.
            skillCoinLabel.text = DataReader.GetSkillLevelUpCoin(vo.SkillKillLevel + 2).ToString();
        }
        else
        {
            // 没有技能等级数据时显示空
            skillCoinLabel.text = string.Empty;
        }
        skillLevelLabel.text = (vo.SkillKillLevel + 1) + "/" + vo.Level;
        skillCdlabel.text = vo.LvData.SkillKill != null ? vo.LvData.SkillKill.SkillCD + "s" : string.Empty;

        if (vo.LvData.SkillKill != null)
        {
            List<int> skillKillValue = vo.GetSkillKillData();
            string str = vo.LvData.SkillKill.Desc;
            int j = 0;
            // A null value list is replaced by an empty one, so Desc is shown with no placeholders
            // filled.
            if (skillKillValue == null)
            {
                skillKillValue = new List<int>();
            }
            // Same substitution of {j} with a green value as in the linked-skill text.
            foreach (var skillValue in skillKillValue)
            {
                str = str.Replace("{" + j + "}", "[32CD32]" + skillKillValue[j] + "[-]");
                j++;
            }
            skillDetailLabel1.text = str;
        }
        else
        {
            skillDetailLabel1.text = string.Empty;
        }

        bool isMaxQuality = false;

        // Below max, the hero is turned into a simple config with Quality + 1 and rebuilt, which
        // gives the next-quality values used below.
        if (vo.LvData.Quality == vo.MaxQuality)
        {
            isMaxQuality = true;
        }
        else
        {
            // 下一品阶
            isMaxQuality = false;
            simpleconfig = vo.HeroToSimlep();
            simpleconfig.Quality = vo.LvData.Quality + 1;
            nextVo = simpleconfig.GetHeroConfigFromSimple(true, 0);
        }

        // 主角带队
        if (vo.LvData.SkillCaptain != null)
        {
            List<int> skillCaptionValue = vo.GetSkillCaptionData();

            if (skillCaptionValue == null)
            {
                skillCaptionValue = new List<int>();
            }
            var val1 = vo.LvData.SkillCaptain.Value1;
            var val2 = vo.LvData.SkillCaptain.Value2;
            // 有二个值的 取第一个
            var val = val1 == 0 ? val2 : vo.LvData.SkillCaptain.Value1;
            var s = UITool.GetSkillCaptainDesc(vo.Name);
            if (val1 != 0 && val2 != 0)
            {
                skillDetailLabel2.text = string.Format(s, val1, val2);
            }
            else
            {
                skillDetailLabel2.text = string.Format(s, val);
            }

            if (isMaxQuality)
            {
                nextSkillTongShuailabel.text = "[32CD32]" + Localization.Get("已升到最高级") + "[-]";
            }
            else
            {
                // This branch reads nextVo's SkillCaptain directly, expecting the next quality to
                // have one too, and repeats the same choice between one and two values.
                skillCaptionValue = nextVo.GetSkillCaptionData();
                  val1 = nextVo.LvData.SkillCaptain.Value1;
                  val2 = nextVo.LvData.SkillCaptain.Value2;
                 val = val1 == 0 ? val2 : nextVo.LvData.SkillCaptain.Value1;
                 s = UITool.GetSkillCaptainDesc(nextVo.Name);
                if (skillCaptionValue == null)
                {
                    skillCaptionValue = new List<int>();
                }
                if (val1 != 0 && val2 != 0)
                {
                    nextSkillTongShuailabel.text = "[9966FF]" + Localization.Get("下一等级 :") + "[-][32CD32]" + string.Format(s, val1, val2) + "[-]";
                }
                else
                {
                    nextSkillTongShuailabel.text = "[9966FF]" + Localization.Get("下一等级 :") + "[-][32CD32]" + string.Format(s, val) + "[-]";
                }
            }
        }
        else
        {
            skillDetailLabel2.text = string.Empty;
            nextSkillTongShuailabel.text = string.Empty;
        }

        // 副角带队
        if (vo.LvData.SkillVice != null)
        {
            List<int> skillViceValue = vo.GetSkillViceData();

            if (skillViceValue == null)
            {
                skillViceValue = new List<int>();
            }


            // Desc is formatted with the first three values, and any missing ones become 0. For
            // example, values [5] give 5, 0, 0.
            skillTexinglabe.text = string.Format(vo.LvData.SkillVice.Desc, skillViceValue.Count <= 0 ? 0 : skillViceValue[0], skillViceValue.Count <= 1 ? 0 : skillViceValue[1], skillViceValue.Count <= 2 ? 0 : skillViceValue[2]);

            if (isMaxQuality)
            {
                nextSkillTexinglabe.text = "[32CD32]" + Localization.Get("已升到最高级") + "[-]";
            }
            else
            {
                // The next-quality text uses nextVo's own SkillVice Desc and values, with the same
                // zero defaults.
                skillViceValue = nextVo.GetSkillViceData();
                if (skillViceValue == null)
                {
                    skillViceValue = new List<int>();
                }
                nextSkillTexinglabe.text = "[9966FF]" + Localization.Get("下一等级 :") + "[-][32CD32]" + string.Format(nextVo.LvData.SkillVice.Desc, skillViceValue.Count <= 0 ? 0 : skillViceValue[0], skillViceValue.Count <= 1 ? 0 : skillViceValue[1], skillViceValue.Count <= 2 ? 0 : skillViceValue[2]) + "[-]";
            }
        }
        else
        {
            skillTexinglabe.text = string.Empty;
            nextSkillTexinglabe.text = string.Empty;
        }
    }
}
