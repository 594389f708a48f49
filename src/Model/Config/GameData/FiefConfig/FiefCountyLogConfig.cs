using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class FiefCountyLogConfig : ConfigBaseItem
{
    /// <summary>
    /// 攻方
    /// </summary>
    [ProtoMember(2)]
    public string AttackID;
    /// <summary>
    /// 守方
    /// </summary>
    [ProtoMember(3)]
    public string DefendID;
    /// <summary>
    /// 胜利方 攻方id
    /// </summary>
    [ProtoMember(4)]
    public int winNum;
    /// <summary>
    /// 封地 冲hou  普通
    /// </summary>
    [ProtoMember(5)]
    public int Num;
    /// <summary>
    /// 收成情况
    /// </summary>
    [ProtoMember(6)]
    public Dictionary<FiefHarvestType, int> FiefHarvest;
    /// <summary>
    /// 时间
    /// </summary>
    [ProtoMember(7)]
    public DateTime CreateTime;
    /// <summary>
    /// 攻方
    /// </summary>
    [ProtoMember(8)]
    public FiefRoleInfo AttackPlay;
    /// <summary>
    /// 守方
    /// </summary>
    [ProtoMember(9)]
    public FiefRoleInfo DefendPlay;
    /// <summary>
    /// Pre-creates the harvest map and both role records, so readers get empty objects rather than
    /// null when the message leaves them out.
    /// </summary>
    public FiefCountyLogConfig()
    {
        FiefHarvest = new Dictionary<FiefHarvestType, int>();
        AttackPlay = new FiefRoleInfo();
        DefendPlay = new FiefRoleInfo();
    }

}

[ProtoContract]
public class FiefRoleInfo
{
    /// <summary>
    /// 玩家名字
    /// </summary>
    [ProtoMember(1)]
    public string Name;
    /// <summary>
    /// 玩家阵容
    /// </summary>
    [ProtoMember(2)]
    public FiefWaveConfig DefaultZhen;
    /// <summary>
    /// 玩家卡牌
    ///  简版配置
    /// </summary>
    [ProtoMember(3)]
    public List<HeroSimpleConfig> Bag;
    /// <summary>
    /// 总战斗力
    /// </summary>
    [ProtoMember(4)]
    public double CombatEffectiveness;
    /// <summary>
    /// 主将新编号
    /// </summary>
    [ProtoMember(5)]
    public string HeadCardId;
    /// <summary>
    /// 玩家等级
    /// </summary>
    [ProtoMember(6)]
    public int Level;

    /// <summary>
    /// 主将配置
    /// </summary>
    private HeroConfig HeadCard;
    /// <summary>
    /// Starts the lineup and Bag as non-null, so GetHeadCard can search Bag even before any data is
    /// loaded.
    /// </summary>
    public FiefRoleInfo()
    {
        DefaultZhen = new FiefWaveConfig();
        Bag = new List<HeroSimpleConfig>();
    }
    //返回主将配置
    public HeroConfig GetHeadCard()
    {
        // HeadCard is private and has no ProtoMember, so it is built lazily once per instance. A
        // lookup that finds nothing leaves it null and is retried on the next call. Later changes
        // to HeadCardId or Bag do not refresh a cached value.
        if (this.HeadCard == null)
        {
            HeroSimpleConfig temp = Bag.Find(a => a._id == HeadCardId);

            if (temp!= null)
            {
                this.HeadCard = temp.GetHeroConfigFromSimple(false, 1);
            }
        }

        return this.HeadCard;
    }
}
