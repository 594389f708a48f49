using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class NanManCallBackConfig: ConfigBaseItem
{
    /// <summary>
    /// 结束时间
    /// </summary>
    [ProtoMember(2)]
    public long NanManEndTick;

    /// <summary>
    /// 战功排名
    /// </summary>
    [ProtoMember(3)]
    public int AllFeats;

    /// <summary>
    /// 南蛮押阵
    /// </summary>
    [ProtoMember(4)]
    public string NanManZhenId;

    /// <summary>
    /// 杀人数
    /// </summary>
    [ProtoMember(5)]
    public int Shas;

    /// <summary>
    /// 玩家战斗力
    /// </summary>
    [ProtoMember(6)]
    public double AllFightNum;

    /// <summary>
    /// 战功
    /// </summary>
    [ProtoMember(7)]
    public int mFeats;
    /// <summary>
    /// 战功排名
    /// </summary>
    [ProtoMember(8)]
    public int FeatsRank;

    /// <summary>
    /// Tag 9 is not assigned in this contract. The ranking list uses tag 10.
    /// </summary>
    [ProtoMember(10)]
    public List<NanManRoleConfig> NanManRakeList;
    /// <summary>
    /// 战报
    /// </summary>
    [ProtoMember(11)]
    public RewardConfig Reward;

    /// <summary>
    /// Starts the ranking list empty, so callers see an empty list rather than null when no ranking
    /// is sent.
    /// </summary>
    public NanManCallBackConfig()
    {
        NanManRakeList = new List<NanManRoleConfig>();
    }
}

/// <summary>
/// 排名表
/// </summary>
[ProtoContract]
public class NanManRoleConfig : ConfigBaseItem
{
    /// <summary>
    /// 昵称
    /// </summary>
    [ProtoMember(2)]
    public string Nick;

    /// <summary>
    /// 战功排名
    /// </summary>
    [ProtoMember(3)]
    public int FeatsRank;

    /// <summary>
    /// 战功
    /// </summary>
    [ProtoMember(4)]
    public int mFeats;
}
