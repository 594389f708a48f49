/*
 * Protobuf record of a spawned strong enemy with its stats, rewards, times, drops, battle config
 * and the players who attacked it. Hero and CardID look up the base card by Name through
 * UIDataManager on every read, so a base card matching Name must be available. Hero copies Quality
 * and Level from this record and attaches CardsBattle. TeamerRole holds one attacker's id, name,
 * attack counts, head id, quality index and reward string.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class StrongEnimyCreateConfig : ConfigBaseItem
{
	[ProtoMember(2)]
	public string Name;
	[ProtoMember(3)]
	public int Quality;
	[ProtoMember(4)]
	public int Level;
	[ProtoMember(5)]
	public int Coin;
	[ProtoMember(6)]
	public int Exp;
	[ProtoMember(7)]
	public  long DeadTime;
	[ProtoMember(8)]
	public double CurrHealth;
	[ProtoMember(9)] //技能击杀奖励
	public SkillKillConfig SkillKill;
	[ProtoMember(10)]
	public string FinderName;
    [ProtoMember(11)]
    public long BirthTime;
	[ProtoMember(12)]
	public string FinderId;
	[ProtoMember(13)]
	public List<DropForEnemyConfig> Drop;
	[ProtoMember(14)]
	public bool IsPlot;
	[ProtoMember(15)]
	public  CardsBattleConfig CardsBattle;
	[ProtoMember(16)]
	public  int Cycle;  //记录影响，主要是为了记录刷新首领的轮次
    [ProtoMember(17)]
    public List<TeamerRole> Teamer;

    /// <summary>
    /// Repeats the lookup and conversion on every read; nothing is cached on this object.
    /// </summary>
    public HeroConfig Hero {
		get {
            CardsConfig basecard = UIDataManager.Instance.GetHeroBaseConfigByName(Name);
			HeroSimpleConfig tempsimple = basecard.CardsToSimple();
            // Quality and Level are written onto the object from CardsToSimple before conversion,
            // so the hero uses this enemy's values rather than the base card's.
            tempsimple.Quality = Quality;
			tempsimple.Level = Level;
			var ho = tempsimple.GetHeroConfigFromSimple();
			// Set after conversion, so this record's CardsBattle replaces whatever the conversion
			// produced.
			ho.CardsBattle = CardsBattle;
            return ho;
		}
	}

   /// <summary>
   /// Same lookup by Name as Hero, returning only the base card's CardId.
   /// </summary>
   public string CardID
    {
        get
        {
            var basecard = UIDataManager.Instance.GetHeroBaseConfigByName(Name);
            return basecard.CardId;

        }
    }
}

    [ProtoContract]
    public class TeamerRole
    {
        [ProtoMember(1)]
        public string RoleId;
        [ProtoMember(2)]
        public string RoleName;
        [ProtoMember(3)]
        public int AttackNum;
        [ProtoMember(4)]
        public int AttackHp;
        [ProtoMember(5)]
        public string HeadId;
        [ProtoMember(6)]
        public int QualityIndex { get; set; }
        [ProtoMember(7)]
        public string rewardst;
    }
