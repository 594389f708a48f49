/*
 * Fills a hero detail panel for a card built from fragments: level, name, job and country signs,
 * combat stats, skill descriptions, fragment progress, and the count of the fragment named "万能碎片".
 * InitStatic resolves every widget by fixed path, and Set(HeroConfig) writes the values. Set also
 * updates the static Compound_Num from the fragment config. The debrisCount setter formats its
 * label with the current Compound_Num, so the denominator is only right after Set has run for that
 * hero.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebrisCardDetailView : BaseView
{
    /// <summary>
    /// ZhuLingBuff component on the "ZhuLing" child.
    /// </summary>
    public  ZhuLingBuff buff;

    private UILabel nameLabel;

    private UILabel jobLabel2;

    private UILabel lvLabel;

    private UILabel jobLabel;

    private UILabel attackLabel;

    private UILabel critLabel;

    private UILabel attackSpeedLabel;

    private UILabel hpLabel;

    private UILabel debrisLabel;

    private UILabel skillNameLabel;

    private UILabel skillDetailLabel0;

    private UILabel skillDetailLabel1;

    private UILabel skillDetailLabel2;

    private UILabel skillDetailLabel3;
    public UILabel suipianLab;
    public UILabel MethodLab;
    public UILabel DefenseLab;

    /// <summary>
    /// Static, so it is shared by every instance and overwritten by each Set call. It is 15 until
    /// the first Set.
    /// </summary>
    public static int Compound_Num = 15;
    public int debrisCount
    {
        get { return _debrisCount; }
        set
        {
            _debrisCount = value;
            // [32CD32]…[-] is NGUI color markup around the count. For example, 7 with Compound_Num
            // 15 shows "7/15" in that color after the localized prefix.
            debrisLabel.text = string.Format(Localization.Get("碎片：") + "[32CD32]{0}/{1}[-]", _debrisCount,Compound_Num);
        }
    }

    public  SkeletonAnimation CardSke;//动画
  public FragmentConfig fragConfig;
    public FragmentSimpleConfig wannengConig;
  public void SetWannengCount()
  {
      // A missing config counts as 0.
      wannengSuipanCount = wannengConig==null?0:wannengConig.Count;
      suipianLab.text = Localization.Get("万能碎片:")+wannengSuipanCount.ToString();
  }
    private int _debrisCount;
    public int wannengSuipanCount;
    public DebrisCardDetailView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {


        buff = mTrans.Find("ZhuLing").GetComponent<ZhuLingBuff>();//主灵
        CardSke = mTrans.Find("HeChengSke").GetComponent<SkeletonAnimation>();

        // All the detail labels sit under ClipView/Panel; each path below must exist in the
        // prefab.
        Transform trans = mTrans.Find("ClipView/Panel");
        jobLabel2 = trans.Find("Hero/Name/Job").GetComponent<UILabel>();
        lvLabel = trans.Find("Hero/Name/Lv").GetComponent<UILabel>();
        nameLabel = trans.Find("Hero/Name/Name").GetComponent<UILabel>();
        jobLabel = trans.Find("Hero/Job/Label").GetComponent<UILabel>();
        attackLabel = trans.Find("Hero/Attack/Label").GetComponent<UILabel>();
        attackSpeedLabel = trans.Find("Hero/AttackSpeed/Label").GetComponent<UILabel>();
        hpLabel = trans.Find("Hero/HP/Label").GetComponent<UILabel>();
        debrisLabel = trans.Find("Hero/Debris/Label").GetComponent<UILabel>();
        DefenseLab = trans.Find("Hero/Defense/Label").GetComponent<UILabel>();
        MethodLab = trans.Find("Hero/Method/Label").GetComponent<UILabel>();
        skillDetailLabel0 = trans.Find("Skill/MajorSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel1 = trans.Find("Skill/LeaderSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel2 = trans.Find("Skill/AssistSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel3 = trans.Find("Skill/TeamSkill/Detail/Label").GetComponent<UILabel>();

        suipianLab = trans.Find("Hero/All-purposeDebris/Label").GetComponent<UILabel>();
    }

    public void Set(HeroConfig vo)
    {
        // A null hero leaves whatever the panel showed before.
        if (vo == null)
        {
            return;
        }

        //卡片数据
        CardsQualityDataConfig quaData = vo.LvData;
        // Level 0 is shown as 1.
        string level = vo.Level != 0 ? vo.Level.ToString() : "1";
        lvLabel.text = "Lv."+level;
        nameLabel.text = vo.EnglishName;
        // The indices are clamped into each array. Country is 1-based, so Country 1 maps to index
        // 0. For example, Character 9 with a 5-entry JobSign shows entry 4.
        jobLabel2.text = Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
        jobLabel.text = Language.CountrySign[Mathf.Clamp(vo.Country - 1, 0, Language.CountrySign.Length - 1)];

        attackLabel.text = "攻击：" + vo.GetAtkData();
        attackSpeedLabel.text = "攻速：" + (int)vo.CardsBattle.AttackTime + "秒";
        // Health is base Life plus Level times LifeInit, truncated. For example, Life 500, Level 3
        // and LifeInit 20 give 560.
        hpLabel.text = "生命：" + (int)(vo.CardsBattle.Life + vo.Level * quaData.LifeInit);
        MethodLab.text = "法强：" + ((int) vo.CardsBattle.Method).ToString();
        DefenseLab.text = "防御：" + ((int) vo.CardsBattle.Defense).ToString();
        fragConfig = UIDataManager.Instance.GetFragmentConfigByName(vo.Name);

        // Sets the shared combine target used by the debrisCount setter.
        Compound_Num = fragConfig.CombineCount;
        if (vo.LvData.SkillKill != null)
        {
            List<int> skillData0 = vo.GetSkillKillData();
            if (skillData0 == null)
            {
                skillData0 = new List<int>();
            }
            // The description can take up to three placeholders, and missing values are filled
            // with 0. For example, the list [30] formats as 30, 0, 0.
            skillDetailLabel0.text = string.Format(vo.LvData.SkillKill.Desc, skillData0.Count <= 0 ? 0 : skillData0[0],
                                                   skillData0.Count <= 1 ? 0 : skillData0[1],
                                                   skillData0.Count <= 2 ? 0 : skillData0[2]);
        }
        else
        {
            skillDetailLabel0.text = string.Empty;
        }
        if (vo.LvData.SkillCaptain != null)
        {
            List<int> skillData1 = vo.GetSkillCaptionData();
            if (skillData1 == null)
            {
                skillData1 = new List<int>();
            }
            // Unlike the first skill, the description text comes from UITool by hero name;
            // SkillCaptain only decides whether a text is shown.
            skillDetailLabel1.text = string.Format(UITool.GetSkillCaptainDesc(vo.Name), skillData1.Count <= 0 ? 0 : skillData1[0],
                                                   skillData1.Count <= 1 ? 0 : skillData1[1],
                                                   skillData1.Count <= 2 ? 0 : skillData1[2]);
        }
        else
        {
            skillDetailLabel1.text = string.Empty;
        }
        if (vo.LvData.SkillVice != null)
        {
            List<int> skillData2 = vo.GetSkillViceData();
            if (skillData2 == null)
            {
                skillData2 = new List<int>();
            }
            skillDetailLabel2.text = string.Format(UITool.GetSkillViceDesc(vo.Name), skillData2.Count <= 0 ? 0 : skillData2[0],
                                                   skillData2.Count <= 1 ? 0 : skillData2[1],
                                                   skillData2.Count <= 2 ? 0 : skillData2[2]);
        }
        else
        {
            skillDetailLabel2.text = string.Empty;
        }
        // List.Find returns null when the role has no fragment with that name, which
        // SetWannengCount shows as 0.
        wannengConig = UIDataManager.Instance.role.Fragments.Find(a => a.Name == "万能碎片");
        SetWannengCount();
    }
}
