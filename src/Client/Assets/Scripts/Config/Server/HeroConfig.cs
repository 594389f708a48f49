/*
 * Holds one hero card's state on the client and derives its battle stats from it.
 * ReFreshHeroConfig takes a HeroSimpleConfig, either supplied or built from the hero itself by
 * HeroToSimlep. It looks up the card and quality tables, copies the stored fields and matches worn
 * equipment against the role's equipment list. It then combines talent, hero-upgrade and ZhuLing
 * bonuses into CardsBattle. The fight score, skill lists and attack and life getters read LvData,
 * BaseData and CardsBattle, so they depend on a prior refresh.
 */
using System;
using PF;
using System.Collections.Generic;
using ProtoBuf;
using System.Linq;
using UnityEngine;
using DG.Tweening;

[ProtoContract]
public class HeroConfig
{
    /// <summary>
    /// card id
    /// </summary>
    public string _id { get; set; }

    public string CardId { get; set; }
    /// <summary>
    /// 等级
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// 经验
    /// </summary>
    public double Exp { get; set; }

    /// <summary>
    /// 技能,
    /// </summary>
    public int SkillKillLevel { get; set; }

    /// <summary>
    /// 是否锁定
    /// </summary>
    public bool Locked;

    /// <summary>
    /// 是否出战，武将类型，为1时为出战。
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    /// 筑灵等级,为0为未筑灵
    /// </summary>
    public int ZhuLingLevel { get; set; }

    //服务器运算结果
    /// <summary>
    /// 卡牌基础数据（服务器数据）
    /// </summary>
    public CardsBaseDataConfig BaseData { get; set; }
    /// <summary>
    /// 卡牌等级数据(服务器数据）
    /// </summary>
    public CardsQualityDataConfig LvData { get; set; }
    /// <summary>
    /// 卡牌等级的属性----客户端运算结果
    /// </summary>
    public CardsBattleConfig CardsBattle { get; set; }

    /// <summary>
    /// 浅拷贝
    /// </summary>
    public object Clone()
    {
        // Shallow copy: the clone shares BaseData, LvData, CardsBattle and the UseEquipment
        // dictionary with this instance, so changing one of those objects through the clone
        // changes this hero too.
        return this.MemberwiseClone();
    }

    /// <summary>
    /// 最大品阶
    /// </summary>
    public int MaxQuality = 0;

    /// <summary>
    /// 最小品阶
    /// </summary>
    public int MinQuality = 0;

    /// <summary>
    /// 已穿戴的装备
    /// </summary>
    public Dictionary<EquipmentType, EquipmentBag> UseEquipment;

    /// <summary>
    /// 更新装备
    /// </summary>
    public void UpdateEquipment(Dictionary<EquipmentType, EquipmentUse> param)
    {
        if (UseEquipment == null)
        {
            UseEquipment = new Dictionary<EquipmentType, EquipmentBag>();
        }
        // The map is rebuilt from scratch on each call, so any slot not listed in param is empty
        // after the update.
        UseEquipment.Clear();
        // When param is null or empty, or the role's equipment list is unavailable, the hero ends
        // up wearing nothing.
        if (param != null && param.Count > 0 && UIDataManager.Instance != null && UIDataManager.Instance.role != null && UIDataManager.Instance.role.AllEquipment != null)
        {
            foreach (var keyPair in param)
            {
                // Finds the bag item by id; an id with no match in AllEquipment is skipped rather
                // than added.
                EquipmentBag item = UIDataManager.Instance.role.AllEquipment.FirstOrDefault(o => o.Id == keyPair.Value.id);
                if (item != null)
                {
                    // Links the bag item back to this hero, so the item and the hero's slot map
                    // point at each other.
                    item.UserCard = this;
                    UseEquipment.Add(keyPair.Key, item);
                }
            }
        }
    }

    /// <summary>
    /// 可以装备的装备
    /// </summary>
    public Dictionary<EquipmentType, EquipmentUse> GetEquipmentUse()
    {
        Dictionary<EquipmentType, EquipmentUse> tmp = new Dictionary<EquipmentType, EquipmentUse>();
        // UpdateEquipment must have run first, because it is what creates UseEquipment.
        foreach (var item in UseEquipment)
        {
            EquipmentBag bag = item.Value;
            // Slots holding null are left out, so the result can have fewer entries than
            // UseEquipment.
            if (bag != null)
            {
                tmp.Add(item.Key, new EquipmentUse()
                {
                    id = bag.Id,
                    Name = bag.Name
                });
            }
        }
        return tmp;
    }


    /// <summary>
    /// 是否上阵，阵容类型，为1时为出战。
    /// </summary>
    public bool isUsed;
    public bool isSelected;
    /// <summary>
    /// 当前选择的属性类型
    /// </summary>
    public int defaultTextType;
    public HeroCardSortType sortType;

    //数据转换
    private HeroSimpleConfig Simlep;
    public int Uploaded;
    public int OnZhen = 0;
    /// <summary>
    /// Reuses one cached HeroSimpleConfig instance, so a result a caller keeps changes when this is
    /// called again. LvData must be set, since its Quality is copied.
    /// </summary>
    public HeroSimpleConfig HeroToSimlep()
    {
        if (Simlep == null)
        {
            Simlep = new HeroSimpleConfig();
        }
        Simlep._id = this._id;
        Simlep.Name = Name;
        Simlep.Level = Level;
        Simlep.Exp = Exp;
        Simlep.SkillKillLevel = SkillKillLevel;
        Simlep.Locked = Locked;
        Simlep.Type = Type;
        Simlep.ZhuLingLevel = ZhuLingLevel;
        Simlep.Quality = LvData.Quality;
        // Equipment is carried over as id/name pairs built by GetEquipmentUse.
        Simlep.UseEquipment = GetEquipmentUse();
        return Simlep;
    }

    /// <summary>
    /// 通过获得的武将重新设置
    /// </summary>
    public void ReFreshHeroConfig(bool isMine = true,int TatentsLevel = 0)
    {
        // Recomputes the derived data from the hero's own current fields by passing them through
        // the simple form.
        ReFreshHeroConfig(HeroToSimlep(),isMine, TatentsLevel);
    }

    public int Mode = 1;
    public string tips = string.Empty;
    /// <summary>
    /// 通过获得的武将重新设置
    /// </summary>
    public void ReFreshHeroConfig(HeroSimpleConfig item, bool isMine = true, int TatentsLevel = 0)
    {
        CardsConfig cardsConfig = item.GetCards();
        CardsQualityDataConfig cardsQualityData = item.GetCardsQualityData(cardsConfig);

        // A missing quality entry is only logged with the hero name and quality; the method
        // carries on.
        if (cardsQualityData == null)
        {
            Debug.LogError(Name + string.Empty + item.Quality);
        }
        // Stat scales are keyed by level as a string: the hero level for most stats, and
        // SkillKillLevel + 1 for the skill method term. A key missing from the table makes the
        // Dictionary indexer throw KeyNotFoundException.
        CardsAbuteValueConfig abuteValue = DataReader.CardsAbuteValueConfigDic[item.Level.ToString()];
        CardsAbuteValueConfig abuteValue1 = DataReader.CardsAbuteValueConfigDic[(item.SkillKillLevel + 1).ToString()];
        // LvData and BaseData are assigned before UpdateEquipment and GetHeroZhuLingAddEffect run,
        // because the ZhuLing lookup reads BaseData.Character.
        this.LvData = cardsQualityData;
        this.BaseData = cardsConfig.BaseData;
        this._id = item._id;
        this.CardId = cardsConfig._id;
        this.Level = item.Level;
        this.Exp = item.Exp;

        // The quality bounds span every LvData entry of the card, not just the hero's current
        // quality.
        this.MaxQuality = cardsConfig.LvData.Max(o => o.Quality);
        this.MinQuality = cardsConfig.LvData.Min(o => o.Quality);
        this.SkillKillLevel = item.SkillKillLevel;
        this.Locked = item.Locked;
        this.Type = item.Type;
        this.ZhuLingLevel = item.ZhuLingLevel;

        this.UpdateEquipment(item.UseEquipment);

        CardsBattle = new CardsBattleConfig();
        // For the player's own heroes the talent level argument is ignored and replaced by the
        // role's TalentLevel.
        if (isMine)
        {
            TatentsLevel = UIDataManager.Instance.role.RoleInfo.TalentLevel;
        }
        //天赋加成
        AddEffectConfig TalentsAll = UIDataManager.Instance.GetTalentsAllAddEffect(TatentsLevel);
        //武将升级的加成;
        AddEffectConfig HeroAll = item.GetHeroAllAddEffect();
        //筑灵加成
        AddEffectConfig zhulingaddeffect = TalentsAll + HeroAll + GetHeroZhuLingAddEffect();

        // Each stat is (table init × level scale + flat bonus) × (100 + bonus percentage + quality
        // percentage) / 100. For example, AttackInit 2, StandardAttack 50 and AddAttack 20 give
        // 120. With AddAttackPpercentage 10 and AttackAdd 5 the factor is 1.15, so Attack is 138.
        CardsBattle.Attack = (cardsQualityData.AttackInit * abuteValue.StandardAttack + zhulingaddeffect.AddAttack)* ((100 + zhulingaddeffect.AddAttackPpercentage + cardsQualityData.AttackAdd) / 100f);
        CardsBattle.AttackTime = cardsQualityData.AttackTime;
        // Method has a second base term, taken from the skill table row at SkillKillLevel + 1,
        // added before the flat bonus.
        CardsBattle.Method = (cardsQualityData.MethodInit * abuteValue.StandardMethod + cardsQualityData.SkillMethodInit * abuteValue1.StandardSkillMethod + zhulingaddeffect.AddMethod)* ((100 + zhulingaddeffect.AddMethodPpercentage + cardsQualityData.MethodAdd) / 100f);
        CardsBattle.Life = (cardsQualityData.LifeInit * abuteValue.StandardLife + zhulingaddeffect.AddLife)* ((100 + zhulingaddeffect.AddLifePpercentage + cardsQualityData.LifeAdd) / 100f);
        CardsBattle.Defense = (cardsQualityData.DefenseInit * abuteValue.StandardDefense + zhulingaddeffect.AddDefense)* ((100 + zhulingaddeffect.AddDefensePpercentage + cardsQualityData.DefenseAdd) / 100f);
        // From SunderArmor down to Dodge only the bonus percentage scales the value; the quality
        // table adds no percentage to these stats.
        CardsBattle.SunderArmor = (cardsQualityData.SunderArmorInit * abuteValue.StandardSunderArmor + zhulingaddeffect.AddSunderArmor) * ((100 + zhulingaddeffect.AddSunderArmorPpercentage) / 100f);
        CardsBattle.Crit = (cardsQualityData.CritInit * abuteValue.StandardCrit + zhulingaddeffect.AddCrit) * (( 100 + zhulingaddeffect.AddCritPpercentagePpercentage) / 100f);
        CardsBattle.Antiknock = (cardsQualityData.AntiknockInit * abuteValue.StandardAntiknock + zhulingaddeffect.AddAntiknock) * (( 100 + zhulingaddeffect.AddAntiknockPpercentage) / 100f);
        CardsBattle.Hit = (cardsQualityData.HitInit * abuteValue.StandardHit + zhulingaddeffect.AddHit) * (( 100 + zhulingaddeffect.AddHitPpercentage) / 100f);
        CardsBattle.Dodge = (cardsQualityData.DodgeInit * abuteValue.StandardDodge + zhulingaddeffect.AddDodge) * (( 100 + zhulingaddeffect.AddDodgePpercentage) / 100f);
        // Absorption comes from bonuses alone, while CritHit and the rate corrections are copied
        // straight from the quality table.
        CardsBattle.Absorption = zhulingaddeffect.AddAbsorption;
        CardsBattle.PercentageAbsorption = zhulingaddeffect.AddAbsorptionPpercentage + cardsQualityData.PercentageAbsorption;

        CardsBattle.CritHit = cardsQualityData.CritHit;
        CardsBattle.CritRateCorrection = cardsQualityData.CritRateCorrection;
        CardsBattle.DodgeRateCorrection = cardsQualityData.DodgeRateCorrection;
        CardsBattle.AvoidInjuryRateCorrection = cardsQualityData.AvoidInjuryRateCorrection;
        CardsBattle.RecoveryPpercentage = zhulingaddeffect.AddRecoveryPpercentage + cardsQualityData.RecoveryPpercentage;
    }

    /// <summary>
    /// 获取筑灵加成
    /// </summary>
    public AddEffectConfig GetHeroZhuLingAddEffect()
    {
        // Starts from a new AddEffectConfig; at ZhuLing level 0 it is returned as is, with no
        // bonus set.
        AddEffectConfig Simlep = new AddEffectConfig();
        var t = Simlep.GetType();
        if(ZhuLingLevel == 0)
        {
            return Simlep;
        }
        ZhuLingStoneUpgradeConfig zhulingstoneupgradeconfig = UIDataManager.Instance.GetZhuLingUpgradeConfig(ZhuLingLevel);
        foreach(EffectAdd item in zhulingstoneupgradeconfig.EffectAddDic[BaseData.Character])
        {   
            // Sets by reflection the field named after the AddEffect value. Each AddEffect name
            // must therefore match a public field of AddEffectConfig, and item.Value must fit that
            // field's type. The bonuses come from the upgrade config's list for this hero's
            // Character.
            t.GetField(item.AddEffect.ToString()).SetValue(Simlep, item.Value);
        }
        return Simlep;
    }

    public string Name { get { return BaseData.Name; } }

    public string EnglishName { get { return BaseData.EnglishName; } }

    /// <summary>
    /// The setter writes Country into the BaseData object itself rather than into a field of this
    /// hero.
    /// </summary>
    public int Country { get { return BaseData.Country; } set 
    {
        BaseData.Country = value;
    } }

    public int Character { get { return BaseData.Character; } }

    /// <summary>
    /// 攻击力
    /// </summary>
    /// <returns></returns>
    public int GetAtkData()
    {
        return (int)CardsBattle.Attack;
    }
    /// <summary>
    /// 生命
    /// </summary>
    /// <returns></returns>
    public double GetHpData()
    {
        return (int)CardsBattle.Life;
    }

    /// <summary>
    /// Returns 1 when stats have not been computed yet.
    /// </summary>
    public double HeroFightNum()
    {
        if (CardsBattle == null)
        {
            return 1;
        }
        // Attack side: (Attack + SunderArmor) is weighted by the base attack factor and by the
        // expected crit multiplier 1 + rate/100 × (CritHit − 1). The weighted Method is then
        // added. A 20 rate with CritHit 1.5 gives a multiplier of 1.1.
        double atk = (CardsBattle.Attack + CardsBattle.SunderArmor) * BaseData.AttackInit * (1 + (CardsBattle.CritRateCorrection / 100f) * (CardsBattle.CritHit - 1)) + CardsBattle.Method * BaseData.MethodInit;
        // Defence side: life plus ten times Absorption plus weighted Defense, divided by the
        // chance of being hit, which is (1 − injury avoidance/100) × (1 − dodge/100).
        double def = (CardsBattle.Life + CardsBattle.Absorption * 10 + CardsBattle.Defense * BaseData.DefenseInit) / ((1 - CardsBattle.AvoidInjuryRateCorrection / 100f) *
                                                                                                                       (1 - CardsBattle.DodgeRateCorrection / 100f));
        // The weight is log2 of (Dodge + Crit + Hit + Antiknock) / 50: a sum of 100 gives 1, 200
        // gives 2, and 50 gives 0.
        float wet = Mathf.Log((float)(CardsBattle.Dodge + CardsBattle.Crit + CardsBattle.Hit + CardsBattle.Antiknock) / 50f, 2);
        // The score is weight × (atk × def)^0.3, truncated to an int.
        return (int)(wet * Mathf.Pow((float)(atk * def), 0.3f));
    }

    /// <summary>
    /// 队长技
    /// </summary>
    public List<int> GetSkillCaptionData()
    {
        // When both captain values are 0 the result is three zeros; otherwise only non-negative
        // values are kept, so the list may hold one or two entries.
        if (LvData.SkillCaptain.Value1 == 0 && LvData.SkillCaptain.Value2 == 0)
        {
            List<int> tmp = new List<int>();
            tmp.Add(0);
            tmp.Add(0);
            tmp.Add(0);
            return tmp;
        }
        List<int> SkillCaptionData = new List<int>();
        if (LvData.SkillCaptain.Value1 >= 0)
        {
            SkillCaptionData.Add(LvData.SkillCaptain.Value1);
        }

        if (LvData.SkillCaptain.Value2 >= 0)
        {
            SkillCaptionData.Add(LvData.SkillCaptain.Value2);
        }
        return SkillCaptionData;
    }
    /// <summary>
    /// 统御力
    /// </summary>
    public int GetLeadership()
    {
        return LvData.Leadership;
    }

    /// <summary>
    /// 敌方技能
    /// </summary>
    /// <returns></returns>
    public List<int> GetEnemySkillKillData()
    {
        // Without a SkillKill entry the result is three zeros, the same shape as a filled list.
        if (LvData.SkillKill == null)
        {
            List<int> tmp = new List<int>();
            tmp.Add(0);
            tmp.Add(0);
            tmp.Add(0);
            return tmp;
        }
        List<int> SkillKillData = new List<int>();
        SkillKillData.Add(LvData.SkillKill.Value1);
        SkillKillData.Add(LvData.SkillKill.Value2);
        // The third entry is StrongCoefficientMethod × Method, rounded: a coefficient of 1.5 with
        // Method 200 gives 300.
        SkillKillData.Add(Mathf.RoundToInt((float)LvData.SkillKill.StrongCoefficientMethod * (float)CardsBattle.Method));
        return SkillKillData;
    }

    /// <summary>
    /// 必杀技排布
    /// </summary>
    public List<int> GetSkillKillData()
    {
        // Builds the same three-entry list as GetEnemySkillKillData.
        if (LvData.SkillKill == null)
        {
            List<int> tmp = new List<int>();
            tmp.Add(0);
            tmp.Add(0);
            tmp.Add(0);
            return tmp;
        }
        List<int> SkillKillData = new List<int>();
        SkillKillData.Add(LvData.SkillKill.Value1);
        SkillKillData.Add(LvData.SkillKill.Value2);
        SkillKillData.Add(Mathf.RoundToInt((float)LvData.SkillKill.StrongCoefficientMethod * (float)CardsBattle.Method));
        return SkillKillData;
    }

    /// <summary>
    /// 副将排布
    /// </summary>
    public List<int> GetSkillViceData()
    {
        // Same shape rules as the captain list, but a null SkillVice also yields three zeros.
        if (LvData.SkillVice == null || (LvData.SkillVice.Value1 == 0 && LvData.SkillVice.Value2 == 0))
        {
            List<int> tmp = new List<int>();
            tmp.Add(0);
            tmp.Add(0);
            tmp.Add(0);
            return tmp;
        }
        List<int> SkillViceData = new List<int>();

        if (LvData.SkillVice.Value1 >= 0)
        {
            SkillViceData.Add(LvData.SkillVice.Value1);
        }

        if (LvData.SkillVice.Value2 >= 0)
        {
            SkillViceData.Add(LvData.SkillVice.Value2);
        }

        return SkillViceData;
    }
    public int GetMaterialCardScar() //消耗这张卡能得到得经验;
    {
        int Quality = LvData.Quality;
        // Starts from the quality's BaseExp plus the sacrifice exp for this level and quality.
        int Scar = LvData.BaseExp + UIDataManager.Instance.GetSacrificeExp(Level, Quality);

        if (DataReader.SociatyScienceConfigs != null && UIDataManager.Instance.sociatyConfig != null)
        {
            // If the role's guild science holds the entry with _id "4", that entry's level indexes
            // SociatyParame and the exp grows by the Per fraction, truncated. For example, 100 exp
            // with Per 0.2 becomes 120.
            SociatyScienceConfig temp = DataReader.SociatyScienceConfigs.Find(a => a._id == "4");
            if (UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(temp._id))
            {
                int ss = UIDataManager.Instance.sociatyConfig.SociatyScience[temp._id];
                Scar += (int)(Scar * temp.SociatyParame[ss].Per);
            }
        }
        return Scar;
    }
}
