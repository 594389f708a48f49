/*
 * Protobuf definitions for guild data: SociatyConfig holds a guild's settings, counters, science
 * levels and room id. SociatyMembeInfo describes one member, including a default formation of
 * simplified heroes, and SociatyDrawCoinConfig holds a coin amount. InitTeamConfig turns that
 * formation into full HeroConfig objects in teamConfigs, which is not serialized and stays null
 * until the method runs with a non-null DefaultZhen.
 */
using System.Collections.Generic;
using ProtoBuf;
/// <summary>
///  军团
/// </summary>
[ProtoContract]
public class SociatyConfig : ConfigBaseItem
{
    [ProtoMember(2)]//创建人
    public string CreaterId;
    [ProtoMember(3)]//名字
    public string Name;
    [ProtoMember(4)]//军团宣言
    public string Slogan;
    [ProtoMember(5)]//军团最大成员数量
    public int MaxMember; 
    [ProtoMember(6)]// 创建时间 
    public long CreateTime; 
    [ProtoMember(7)]//军团描述     
    public string Desc; 
    [ProtoMember(8)]// 军团Lv         
    public int Level;   
    [ProtoMember(9)]// 军团图    
    public string IcoInfo;
    [ProtoMember(10)]//created nick     
    public string CreaterNick;    
    [ProtoMember(11)]// 一天之内退出成员人数     
    public int RemovedMemberCount;    
    [ProtoMember(12)]// 上次退出人员数量获取时间     
    public long LastGetRemoveCount;   
    [ProtoMember(13)]//exp     
    public double Exp;
    [ProtoMember(14)]// 公会金币数量     
    public double DrawCoin;
    [ProtoMember(15)]//军团科技     
    public Dictionary<string, int> SociatyScience;
    [ProtoMember(16)]//排名
    public int Rank;
    [ProtoMember(17)]//当目前成员数
    public int CurCount;
    [ProtoMember(18)]//记录此工会房间号
    public string RoomId;
    [ProtoMember(19)]//记录此工会体力值
    public int  Fatigue;

}
[ProtoContract]
public class SociatyMembeInfo
{

    [ProtoMember(1)]
    public string _id;
    [ProtoMember(2)]
    public string Nick;
    [ProtoMember(3)]
    public int LastSociatyContribution;
    [ProtoMember(4)]
    public int Level;
    [ProtoMember(5)]
    public HeroSimpleConfig headCard;

    [ProtoMember(6)]
    public double Fighting;
    [ProtoMember(7)]
    public int TalentLevel;
    [ProtoMember(8)]
    public Dictionary<int, HeroSimpleConfig> DefaultZhen;
    /// <summary>
    /// protobuf-net keeps the initializer value when the field is absent from the message, so such
    /// a member shows the literal 无.
    /// </summary>
    [ProtoMember(9)]
    public string SociatyName = "无";
    /// <summary>
    /// Not a ProtoMember, so it is never serialized; only InitTeamConfig fills it.
    /// </summary>
    public List<HeroConfig> teamConfigs;

    public void InitTeamConfig()
    {
        // With no formation the method returns at once and leaves teamConfigs as it was, possibly
        // null.
        if (DefaultZhen == null) return;
        teamConfigs = new List<HeroConfig>();
        // Order follows DefaultZhen.Values enumeration, which a Dictionary does not tie to its int
        // keys, so a list index need not match a formation slot.
        foreach (var item in DefaultZhen.Values)
        {
            // Every hero is converted with the same false flag and this member's TalentLevel.
            teamConfigs.Add(item.GetHeroConfigFromSimple(false,TalentLevel));
        }
    }
}
[ProtoContract]
public class SociatyDrawCoinConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public double Coin;
}
