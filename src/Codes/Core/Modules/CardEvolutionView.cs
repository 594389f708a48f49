/*
 * Fills a hero stat sheet: InitStatic binds thirteen labels under Panel/Labels, then SetVo writes
 * each one from a HeroConfig, with combat stats from CardsBattle and the attack interval from
 * LvData.
 */
using UnityEngine;
public class CardAttributeDetailView : BaseView {
    public CardAttributeDetailView(GameObject go)
        : base(go) {
    }

    public UILabel HpLab;
    public UILabel AttackLab;
    public UILabel AttackSpeedLab;
    public UILabel MethodLab;
    public UILabel DefenseLab;
    public UILabel SunderArmorLab;
    public UILabel CritLab;
    public UILabel AntiknockLab;
    public UILabel HitLab;
    public UILabel DodgeLab;
    public UILabel RecoveryPpercentageLab;
    public UILabel AbsorptionLab;
    public UILabel AvoidInjuryRateCorrectionLab;

    /// <summary>
    /// The paths must match the prefab, because a missing child makes Find return null and the
    /// GetComponent call then throws.
    /// </summary>
    protected override void InitStatic() {
        HpLab = mTrans.Find("Panel/Labels/Hp").GetComponent<UILabel>();
        AttackLab = mTrans.Find("Panel/Labels/Attack").GetComponent<UILabel>();
        AttackSpeedLab = mTrans.Find("Panel/Labels/AttackSpeed").GetComponent<UILabel>();
        MethodLab = mTrans.Find("Panel/Labels/Method").GetComponent<UILabel>();
        DefenseLab = mTrans.Find("Panel/Labels/Defense").GetComponent<UILabel>();
        SunderArmorLab = mTrans.Find("Panel/Labels/SunderArmor").GetComponent<UILabel>();
        CritLab = mTrans.Find("Panel/Labels/Crit").GetComponent<UILabel>();
        AntiknockLab = mTrans.Find("Panel/Labels/Antiknock").GetComponent<UILabel>();
        HitLab = mTrans.Find("Panel/Labels/Hit").GetComponent<UILabel>();
        DodgeLab = mTrans.Find("Panel/Labels/Dodge").GetComponent<UILabel>();
        RecoveryPpercentageLab = mTrans.Find("Panel/Labels/RecoveryPpercentage").GetComponent<UILabel>();
        AbsorptionLab = mTrans.Find("Panel/Labels/Absorption").GetComponent<UILabel>();
        AvoidInjuryRateCorrectionLab = mTrans.Find("Panel/Labels/AvoidInjuryRateCorrection").GetComponent<UILabel>();
    }

    /// <summary>
    /// No input is wired; the view only displays values.
    /// </summary>
    protected override void AddEvent() {

    }

    /// <summary>
    /// Needs InitStatic to have bound the labels first. Most stats are truncated to int, so 12.9
    /// shows as 12; the attack interval and the damage-reduction rate are printed unrounded, the
    /// latter with a percent sign. Green [32CD32] tags colour each value and [-] closes them, with
    /// the interval's closing tag coming from its localized suffix.
    /// </summary>
    public void SetVo(HeroConfig config) {
        CardsQualityDataConfig cardQulityCongig = config.LvData;
        HpLab.text = "生命值：[32CD32]" + (int)config.CardsBattle.Life + "[-]";
        AttackLab.text = "攻击力：[32CD32]" + (int)config.CardsBattle.Attack + "[-]";
        AttackSpeedLab.text = "攻击间隔：[32CD32]" + cardQulityCongig.AttackInit + Localization.Get("秒[-]");
        MethodLab.text = "法强：[32CD32]" + (int)config.CardsBattle.Method + "[-]";
        DefenseLab.text = "防御：[32CD32]" + (int)config.CardsBattle.Defense + "[-]";
        SunderArmorLab.text = "破甲：[32CD32]" + (int)config.CardsBattle.SunderArmor + "[-]";
        CritLab.text = "暴击：[32CD32]" + (int)config.CardsBattle.Crit + "[-]";
        AntiknockLab.text = "抗暴：[32CD32]" + (int)config.CardsBattle.Antiknock + "[-]";
        HitLab.text = "命中：[32CD32]" + (int)config.CardsBattle.Hit + "[-]";
        DodgeLab.text = "闪避：[32CD32]" + (int)config.CardsBattle.Dodge + "[-]";
        RecoveryPpercentageLab.text = "回复百分比：[32CD32]" + (int)config.CardsBattle.RecoveryPpercentage + "[-]";
        AbsorptionLab.text = "吸血：[32CD32]" + (int)config.CardsBattle.Absorption + "[-]";
        AvoidInjuryRateCorrectionLab.text = "免伤率：[32CD32]" + config.CardsBattle.AvoidInjuryRateCorrection + "%[-]";
    }
}
