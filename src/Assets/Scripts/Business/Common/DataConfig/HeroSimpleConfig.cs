/*
 * Turns a serialized hero record (name, level, quality, experience, skill level, lock flag,
 * equipment) into a full HeroConfig. Both GetHeroConfigFromSimple overloads resolve the card by
 * Name through GetCards and pick the quality row through GetCardsQualityData. They then copy the
 * simple fields across and hand UseEquipment to HeroConfig.UpdateEquipment. The parameterless
 * overload stops there with an empty CardsBattleConfig. The other also computes battle stats from
 * the level table, the skill table and the summed talent, equipment and ZhuLing bonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using UnityEngine;


[ProtoContract]
public class HeroSimpleConfig : ConfigBaseItem
{
    [ProtoMember(2)] public string Name { get; set; }

    [ProtoMember(3)] public int Level { get; set; }

    [ProtoMember(4)] public double Exp { get; set; }

    [ProtoMember(5)] public int SkillKillLevel { get; set; }

    [ProtoMember(6)] public bool Locked;

    [ProtoMember(7)] public int Type { get; set; } // 0主武将 1副武将

    [ProtoMember(8)] public int ZhuLingLevel { get; set; }

    [ProtoMember(9)] public int Quality { get; set; }

    [ProtoMember(10)] public Dictionary<EquipmentType, EquipmentUse> UseEquipment;

    public HeroConfig GetHeroConfigFromSimple()
    {
        HeroConfig hc = new HeroConfig();
        CardsConfig card = GetCards();
        CardsQualityDataConfig qd = GetCardsQualityData(card);

        hc.LvData = qd;
        hc.BaseData = card.BaseData;
        hc._id = _id;
        hc.CardId = card._id;
        hc.Level = Level;
        hc.Exp = Exp;
        hc.MaxQuality = card.LvData.Max(o => o.Quality);
        hc.MinQuality = card.LvData.Min(o => o.Quality);
        hc.SkillKillLevel = SkillKillLevel;
        hc.Locked = Locked;
        hc.Type = Type;
        hc.ZhuLingLevel = ZhuLingLevel;
        // A null UseEquipment is replaced on this record itself with an empty dictionary before
        // being passed on, so later calls see the empty dictionary too.
        if (UseEquipment == null)
        {
            UseEquipment = new Dictionary<EquipmentType, EquipmentUse>();
        }

        hc.UpdateEquipment(UseEquipment);

        hc.CardsBattle = new CardsBattleConfig();
        return hc;
    }

    /// <summary>
    /// Builds a HeroConfig with battle stats. With isMine true, the TatentsLevel argument is
    /// ignored and the local role's TalentLevel is used; otherwise the passed level is used, as
    /// JjcRole does for another player's heroes.
    /// </summary>
    public HeroConfig GetHeroConfigFromSimple(bool isMine, int TatentsLevel = 0)
    {
        HeroConfig hc = new HeroConfig();
        CardsConfig card = GetCards();
        CardsQualityDataConfig qd = GetCardsQualityData(card);
        if (qd == null)
        {
            Debug.LogError(Name + Quality);
        }

        // Level and SkillKillLevel + 1 index the same table by their string form, e.g. Level 5 and
        // SkillKillLevel 0 read rows "5" and "1"; both are read with no missing-key check.
        CardsAbuteValueConfig levelAbute = DataReader.CardsAbuteValueConfigDic[Level.ToString()];
        CardsAbuteValueConfig skillAbute = DataReader.CardsAbuteValueConfigDic[(SkillKillLevel + 1).ToString()];

        hc.LvData = qd;
        hc.BaseData = card.BaseData;
        hc._id = _id;
        hc.CardId = card._id;
        hc.Level = Level;
        hc.Exp = Exp;
        hc.MaxQuality = card.LvData.Max(o => o.Quality);
        hc.MinQuality = card.LvData.Min(o => o.Quality);
        hc.SkillKillLevel = SkillKillLevel;
        hc.Locked = Locked;
        hc.Type = Type;
        hc.ZhuLingLevel = ZhuLingLevel;

        hc.UpdateEquipment(UseEquipment);

        hc.CardsBattle = new CardsBattleConfig();

        if (isMine)
        {
            TatentsLevel = UIDataManager.Instance.role.RoleInfo.TalentLevel;
        }
        //天赋加成
        AddEffectConfig talentAdd = UIDataManager.Instance.GetTalentsAllAddEffect(TatentsLevel);
        AddEffectConfig heroAdd = GetHeroAllAddEffect(); //装备加成 包括军阶装备
        // The ZhuLing bonus is read from hc, after its fields have been copied over, rather than
        // from this record.
        AddEffectConfig zhulingAdd = hc.GetHeroZhuLingAddEffect();

        // allAdd is the sum of the three bonus sets and feeds the stats below. Attack through
        // Dodge use (base × level standard + flat bonus) × ((100 + percentage terms) / 100). For
        // example, AttackInit 2, StandardAttack 50 and AddAttack 20 give 120, and percentage terms
        // summing to 100 double that to 240. Attack, Method, Life and Defense also add the quality
        // row's own percentage, and Method adds a skill-table term. AttackTime, CritHit and the
        // corrections are copied from the quality row.
        AddEffectConfig allAdd = talentAdd + heroAdd + zhulingAdd;

        //----------------------------基本属性----------------------------

        hc.CardsBattle.Attack = (qd.AttackInit * levelAbute.StandardAttack + allAdd.AddAttack) * ((100 + allAdd.AddAttackPpercentage + qd.AttackAdd) / 100); //攻击力
        hc.CardsBattle.AttackTime = qd.AttackTime; //攻击间隔
        hc.CardsBattle.Method = (qd.MethodInit * levelAbute.StandardMethod + qd.SkillMethodInit * skillAbute.StandardSkillMethod + allAdd.AddMethod) * ((100 + allAdd.AddMethodPpercentage + qd.MethodAdd) / 100); //术力
        hc.CardsBattle.Life = (qd.LifeInit * levelAbute.StandardLife + allAdd.AddLife) * ((100 + allAdd.AddLifePpercentage + qd.LifeAdd) / 100); //生命
        hc.CardsBattle.Defense = (qd.DefenseInit * levelAbute.StandardDefense + allAdd.AddDefense) * ((100 + allAdd.AddDefensePpercentage + qd.DefenseAdd) / 100); //防御
        hc.CardsBattle.SunderArmor = (qd.SunderArmorInit * levelAbute.StandardSunderArmor + allAdd.AddSunderArmor) * ((100 + allAdd.AddSunderArmorPpercentage) / 100); //破甲
        hc.CardsBattle.Crit = (qd.CritInit * levelAbute.StandardCrit + allAdd.AddCrit) * ((100 + allAdd.AddCritPpercentagePpercentage) / 100); //暴击
        hc.CardsBattle.Antiknock = (qd.AntiknockInit * levelAbute.StandardAntiknock + allAdd.AddAntiknock) * ((100 + allAdd.AddAntiknockPpercentage) / 100); //抗暴
        hc.CardsBattle.Hit = (qd.HitInit * levelAbute.StandardHit + allAdd.AddHit) * ((100 + allAdd.AddHitPpercentage) / 100); //命中
        hc.CardsBattle.Dodge = (qd.DodgeInit * levelAbute.StandardDodge + allAdd.AddDodge) * ((100 + allAdd.AddDodgePpercentage) / 100); //闪避
        hc.CardsBattle.Absorption = allAdd.AddAbsorption; //吸血
        hc.CardsBattle.PercentageAbsorption = allAdd.AddAbsorptionPpercentage + qd.PercentageAbsorption; //吸血
        //----------------------------其它公式----------------------------
        hc.CardsBattle.CritHit = qd.CritHit; //暴击伤害
        hc.CardsBattle.CritRateCorrection = qd.CritRateCorrection; //暴击修正
        hc.CardsBattle.DodgeRateCorrection = qd.DodgeRateCorrection; //闪避修正
        hc.CardsBattle.AvoidInjuryRateCorrection = qd.AvoidInjuryRateCorrection; //免伤修正
        hc.CardsBattle.RecoveryPpercentage = allAdd.AddRecoveryPpercentage + qd.RecoveryPpercentage; //生命恢复
        return hc;
    }

    public CardsConfig GetCards()
    {
        CardsConfig card = DataReader.heroBaseConfigNameDic[Name];
        return card;
    }

    public AddEffectConfig GetHeroAllAddEffect()
    {
        AddEffectConfig hc = new AddEffectConfig();
        if (UseEquipment == null)
        {
            return hc;
        }
        // Starts from an empty AddEffectConfig and adds each equipped item's effect with the +
        // operator; a null UseEquipment yields the empty effect.
        foreach (EquipmentUse equip in UseEquipment.Values)
        {
            hc += equip.GetAddEffect();
        }
        return hc;
    }

    /// <summary>
    /// Falls back to GetCards when no card is given. Returns null when no LvData row has this
    /// Quality; otherwise returns a Clone of the matching row rather than the row itself.
    /// </summary>
    public CardsQualityDataConfig GetCardsQualityData(CardsConfig Cards = null)
    {
        if (Cards == null)
        {
            Cards = GetCards();
        }
        CardsQualityDataConfig qd = Cards.LvData.FirstOrDefault(o => (o.Quality == Quality));
        if (qd == null)
        {
            return null;
        }
        return (CardsQualityDataConfig)qd.Clone();
    }

    /// <summary>
    /// True when Quality reaches or exceeds the highest quality among the card's LvData rows, e.g.
    /// rows 1 to 5 with Quality 5 give true.
    /// </summary>
    public bool IsMaxQuality()
    {
        CardsConfig card = DataReader.heroBaseConfigNameDic[Name];
        if (Quality >= card.LvData.Max(o => o.Quality))
            return true;
        return false;
    }
}
