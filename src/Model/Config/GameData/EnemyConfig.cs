/*
 * Turns an enemy record into a HeroConfig for battle. Identity, base data and the quality tier
 * come from the hero card found by the enemy's Name. The battle stats are copied field by field
 * from the enemy's own CardsBattle.
 */
using System.Linq;

using ProtoBuf;
/// <summary>
///  敌将配置
/// </summary>
[ProtoContract]
public class EnemyConfig:ConfigBaseItem
{
    //名称
    [ProtoMember(2)]
    public string Name { get; set; }
    //品质
    [ProtoMember(3)]
    public int Quality { get; set; }
    //等级
    [ProtoMember(4)]
    public int Level;
    //战斗数据
    [ProtoMember(5)]
    public CardsBattleConfig CardsBattle { get; set; }
    /// <summary>
    /// 敌将转为英雄
    /// </summary>
    /// <returns></returns>
    public HeroConfig EnemyToHero()
    {
        // The enemy's Name is the key into the name-keyed hero card table, so it must match a hero
        // card's name.
        CardsConfig HeroCard = DataReader.heroBaseConfigNameDic[Name];
        HeroConfig hero = new HeroConfig();
        hero._id = this._id;
        hero.CardId = HeroCard._id;
        hero.Level = Level;
        hero.BaseData = HeroCard.BaseData;
        // Picks the card's tier whose Quality equals the enemy's Quality; if no tier matches,
        // LvData is left null.
        hero.LvData = HeroCard.LvData.FirstOrDefault(o => o.Quality == Quality);
        // A fresh CardsBattleConfig is built instead of reusing the enemy's object, so later
        // changes to the hero's stats do not alter this enemy record.
        hero.CardsBattle = new CardsBattleConfig();
        hero.CardsBattle.Attack = this.CardsBattle.Attack;
        hero.CardsBattle.AttackTime = this.CardsBattle.AttackTime;
        hero.CardsBattle.Method = this.CardsBattle.Method;
        hero.CardsBattle.Life = this.CardsBattle.Life;
        hero.CardsBattle.Defense = this.CardsBattle.Defense;
        hero.CardsBattle.SunderArmor = this.CardsBattle.SunderArmor;
        hero.CardsBattle.Crit = this.CardsBattle.Crit;
        hero.CardsBattle.Antiknock = this.CardsBattle.Antiknock;
        hero.CardsBattle.Hit = this.CardsBattle.Hit;
        hero.CardsBattle.Dodge = this.CardsBattle.Dodge;
        hero.CardsBattle.Absorption = this.CardsBattle.Absorption;
        hero.CardsBattle.PercentageAbsorption = this.CardsBattle.PercentageAbsorption;
        hero.CardsBattle.CritHit = this.CardsBattle.CritHit;
        hero.CardsBattle.CritRateCorrection = this.CardsBattle.CritRateCorrection;
        hero.CardsBattle.DodgeRateCorrection = this.CardsBattle.DodgeRateCorrection;
        hero.CardsBattle.AvoidInjuryRateCorrection = this.CardsBattle.AvoidInjuryRateCorrection;
        // Recovery is set to 0 instead of copied, so the enemy's own RecoveryPpercentage value is
        // ignored.
        hero.CardsBattle.RecoveryPpercentage = 0;
        return hero;
    }
}
