using System.Linq;
using System.Collections.Generic;
using ProtoBuf;

#region  武将规则静态数据
/// <summary>
/// 武将规则静态数据
/// </summary>
[ProtoContract]
public class CardsConfig : ConfigBaseItem
{
    /// <summary>
    /// 武将基础数据
    /// </summary>
    [ProtoMember(2)]
    public CardsBaseDataConfig BaseData { get; set; }

    /// <summary>
    /// 月将品质详细数据
    /// </summary>
    [ProtoMember(3)]
    public List<CardsQualityDataConfig> LvData { get; set; }

    /// <summary>
    /// 类型转换
    /// </summary>
    /// <returns></returns>
    public HeroSimpleConfig CardsToSimple()
    {
        // Builds the summary form of this card at its lowest configured quality, at level 1 and
        // skill level 0. BaseData and LvData must both be set, or this throws.
        HeroSimpleConfig config = new HeroSimpleConfig();
        config._id = this._id;
        config.Name = this.BaseData.Name;
        // Takes the smallest Quality in LvData, so qualities 3, 5 and 4 give 3. Min throws
        // InvalidOperationException when LvData is empty.
        config.Quality = this.LvData.Min(o => o.Quality);
        config.SkillKillLevel = 0;
        config.Level = 1;
        return config;
    }

    /// <summary>
    /// 获取品级数据
    /// </summary>
    /// <param name="Quality"></param>
    /// <returns></returns>
    public CardsQualityDataConfig GetLvDataByQuality(int Quality)
    {
        // Returns null when no entry has this Quality. With duplicate qualities, the first entry
        // in list order wins.
        return this.LvData.Find(a => a.Quality == Quality);
    }

    //卡的Id
    public string CardId
    {
        get
        {
            // Read-only alias of _id. Nothing separate is stored or serialized for it.
            return this._id;
        }
    }
}
#endregion

#region  武将品级数据
/// <summary>
/// 武将品级数据
/// </summary>
[ProtoContract]
public class CardsQualityDataConfig
{
    /// <summary>
    /// Keeps a parameterless constructor, which protobuf-net uses to create instances while
    /// deserializing.
    /// </summary>
    public CardsQualityDataConfig() { }

    /// <summary>
    /// 卡牌品级
    /// </summary>
    [ProtoMember(1)]
    public int Quality { get; set; }
    /// <summary>
    /// 初始统率
    /// </summary>
    [ProtoMember(2)]
    public double AttackInit { get; set; }

    /// <summary>
    /// 初始武力
    /// </summary>
    [ProtoMember(3)]
    public double MethodInit { get; set; }

    /// <summary>
    /// 初始武力技
    /// </summary>
    [ProtoMember(4)]
    public double SkillMethodInit { get; set; }

    /// <summary>
    /// 初始智力
    /// </summary>
    [ProtoMember(5)]
    public double LifeInit { get; set; }

    /// <summary>
    /// 初始政治
    /// </summary>
    [ProtoMember(6)]
    public double DefenseInit { get; set; }

    /// <summary>
    /// 初始魅力
    /// </summary>
    [ProtoMember(7)]
    public double SunderArmorInit { get; set; }

    /// <summary>
    /// 初始暴击
    /// </summary>
    [ProtoMember(8)]
    public double CritInit { get; set; }

    /// <summary>
    /// 初始反击
    /// </summary>
    [ProtoMember(9)]
    public double AntiknockInit { get; set; }

    /// <summary>
    /// 初始命中
    /// </summary>
    [ProtoMember(10)]
    public double HitInit { get; set; }

    /// <summary>
    /// 初始闪避
    /// </summary>
    [ProtoMember(11)]
    public double DodgeInit { get; set; }

    /// <summary>
    /// 出手频率：次数/秒
    /// </summary>
    [ProtoMember(12)]
    public double AttackTime { get; set; }

    /// <summary>
    /// 每级统率提着
    /// </summary>
    [ProtoMember(13)]
    public double AttackAdd { get; set; }

    /// <summary>
    /// 每级武力提着
    /// </summary>
    [ProtoMember(14)]
    public double MethodAdd { get; set; }

    /// <summary>
    /// 每级智力提着
    /// </summary>
    [ProtoMember(15)]
    public double LifeAdd { get; set; }

    /// <summary>
    /// 每级政治提着
    /// </summary>
    [ProtoMember(16)]
    public double DefenseAdd { get; set; }

    /// <summary>
    /// 一次恢复血量百分比
    /// </summary>
    [ProtoMember(17)]
    public double RecoveryPpercentage { get; set; }

    /// <summary>
    /// 根据总血量百分比 反击
    /// </summary>
    [ProtoMember(18)]
    public double PercentageAbsorption { get; set; }

    /// <summary>
    /// 根据总血量百分比 攻击
    /// </summary>
    [ProtoMember(19)]
    public double CritHit { get; set; }

    /// <summary>
    /// 修改 暴击几率
    /// </summary>
    [ProtoMember(20)]
    public double CritRateCorrection { get; set; }

    /// <summary>
    /// 修改 闪避几率
    /// </summary>
    [ProtoMember(21)]
    public double DodgeRateCorrection { get; set; }

    /// <summary>
    /// 修改 免伤几率
    /// </summary>
    [ProtoMember(22)]
    public double AvoidInjuryRateCorrection { get; set; }

    /// <summary>
    /// 统率（招募队伍携带的兵力上限）
    /// </summary>
    [ProtoMember(23)]
    public int Leadership { get; set; }

    /// <summary>
    /// 身价(将领出售、增加体力值）
    /// </summary>
    [ProtoMember(24)]
    public int Worth { get; set; }

    /// <summary>
    /// 技能Lv初始等级(士兵/队长上限)
    /// </summary>
    [ProtoMember(25)]
    public int SkillCaptainLevel { get; set; }

    /// <summary>
    /// 当前卡牌品级基础经验
    /// </summary>
    [ProtoMember(26)]
    public int BaseExp { get; set; }

    /// <summary>
    /// 当前卡牌品级最大等级
    /// </summary>
    [ProtoMember(27)]
    public int MaxLv { get; set; }

    /// <summary>
    /// 技能士兵配置
    /// </summary>
    [ProtoMember(28)]
    public SkillKillConfig SkillKill { get; set; }

    /// <summary>
    /// 技能队长配置
    /// </summary>
    [ProtoMember(29)]
    public SkillCaptainConfig SkillCaptain { get; set; }

    /// <summary>
    /// 技能配副将配置
    /// </summary>
    [ProtoMember(30)]
    public SkillViceConfig SkillVice;

    /// <summary>
    /// 最大装备数
    /// </summary>
    [ProtoMember(31)]
    public int EquipmentCount { get; set; }

    /// <summary>
    /// 可解封最大装备数
    /// </summary>
    [ProtoMember(32)]
    public int MaxEquipmentCount { get; set; }

    //返回原型
    public object Clone()
    {
        // This is a shallow copy. SkillKill, SkillCaptain and SkillVice stay shared with the
        // original, so changing their contents through the clone also changes the original.
        return MemberwiseClone();
    }
}
#endregion

#region  武将静态数据
/// <summary>
/// 武将静态数据
/// </summary>
[ProtoContract]
public class CardsBaseDataConfig
{
    /// <summary>
    /// 武将名称
    /// </summary>
    [ProtoMember(1)]
    public string Name { get; set; }

    /// <summary>
    /// 武将援助编号
    /// </summary>
    [ProtoMember(2)]
    public int AssistSkill = 0;

    //卡牌英文名
    [ProtoMember(15)]
    public string EnglishName { get; set; }

    /// <summary>
    /// 所属国家
    /// </summary>
    [ProtoMember(3)]
    public int Country { get; set; }

    /// <summary>
    /// 武将类型
    /// </summary>
    [ProtoMember(4)]
    public int HeroType;

    /// <summary>
    /// 开放提示
    /// </summary>

    [ProtoMember(5)]
    public string ShowTips = null;

    /// <summary>
    /// 是否显示在武将图鉴界面
    /// </summary>
    [ProtoMember(6)]
    public int IsShow { get; set; }

    /// <summary>
    /// 武将台词
    /// </summary>
    [ProtoMember(7)]
    public string HeroQuotations { get; set; }

    /// <summary>
    /// 图鉴排序值
    /// </summary>
    [ProtoMember(8)]
    public int ShowValue { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    [ProtoMember(9)]
    public int Sex { get; set; }

    /// <summary>
    /// 性格
    /// </summary>
    [ProtoMember(10)]
    public int Character { get; set; }

    /// <summary>
    /// 是否显示在主将背包界面
    /// </summary>
    [ProtoMember(11)]
    public int ZhuLingShow { get; set; }

    /// <summary>
    /// 基础统率
    /// </summary>
    [ProtoMember(12)]
    public double AttackInit { get; set; }

    /// <summary>
    /// 基础武力
    /// </summary>
    [ProtoMember(13)]
    public double MethodInit { get; set; }

    /// <summary>
    /// 基础政治
    /// </summary>
    [ProtoMember(14)]
    public double DefenseInit { get; set; }
}
#endregion


#region  武将战斗数据
/// <summary>
/// 武将战斗数据
/// </summary>
[ProtoContract]
public class CardsBattleConfig
{
    /// <summary>
    /// The tag numbers, not member order, identify each value on the wire. Renumbering a member
    /// makes existing data load into the wrong member or be dropped.
    /// </summary>
    [ProtoMember(1)]
    public double Attack { get; set; }

    /// <summary>
    /// 出手频率：次数/秒
    /// </summary>
    [ProtoMember(2)]
    public double AttackTime { get; set; }

    [ProtoMember(3)]
    public double Method { get; set; }

    [ProtoMember(4)]
    public double Life { get; set; }

    [ProtoMember(5)]
    public double Defense { get; set; }

    [ProtoMember(6)]
    public double SunderArmor { get; set; }

    [ProtoMember(7)]
    public double Crit { get; set; }

    [ProtoMember(8)]
    public double Antiknock { get; set; }

    [ProtoMember(9)]
    public double Hit { get; set; }

    [ProtoMember(10)]
    public double Dodge { get; set; }

    /// <summary>
    /// Absorption is the one value here with no Init counterpart in CardsQualityDataConfig.
    /// </summary>
    [ProtoMember(11)]
    public double Absorption { get; set; }

    /// <summary>
    /// 根据总血量百分比 反击
    /// </summary>
    [ProtoMember(12)]
    public double PercentageAbsorption { get; set; }

    /// <summary>
    /// 根据总血量百分比 攻击
    /// </summary>
    [ProtoMember(13)]
    public double CritHit { get; set; }

    /// <summary>
    /// 修改 暴击几率
    /// </summary>
    [ProtoMember(14)]
    public double CritRateCorrection { get; set; }

    /// <summary>
    /// 修改 闪避几率
    /// </summary>
    [ProtoMember(15)]
    public double DodgeRateCorrection { get; set; }

    /// <summary>
    /// 修改 免伤几率
    /// </summary>
    [ProtoMember(16)]
    public double AvoidInjuryRateCorrection { get; set; }


    /// <summary>
    /// 一次恢复血量百分比
    /// </summary>
    [ProtoMember(17)]
    public double RecoveryPpercentage { get; set; }
}
#endregion

#region  武将附属数值7个基础数值配置

/// <summary>
/// 武将附属数值7个基础数值配置
/// </summary>
[ProtoContract]
public class CardsAbuteValueConfig : ConfigBaseItem
{
    /// <summary>
    /// Tags 2 to 11 hold the same attributes, in the same order, as the Init fields under tags 2 to
    /// 11 of CardsQualityDataConfig.
    /// </summary>
    [ProtoMember(2)]
    public int StandardAttack { get; set; }

    [ProtoMember(3)]
    public int StandardMethod { get; set; }

    [ProtoMember(4)]
    public int StandardSkillMethod { get; set; }

    [ProtoMember(5)]
    public int StandardLife { get; set; }

    [ProtoMember(6)]
    public int StandardDefense { get; set; }

    [ProtoMember(7)]
    public int StandardSunderArmor { get; set; }

    [ProtoMember(8)]
    public int StandardCrit { get; set; }

    [ProtoMember(9)]
    public int StandardAntiknock { get; set; }

    [ProtoMember(10)]
    public int StandardHit { get; set; }

    [ProtoMember(11)]
    public int StandardDodge { get; set; }
}
#endregion
