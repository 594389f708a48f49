/// <summary>
/// 免费招将记录 (只针对免费招将)
/// 金币、钻石、高技能钻石
/// </summary>
using ProtoBuf;

/// <summary>
/// The free-draw intervals use mixed units. Both diamond intervals are in hours and the coin
/// interval is in minutes, so convert before comparing them with the Last*Tick values.
/// </summary>
[ProtoContract]
public class RoleGetCardRecordConfig : ConfigBaseItem
{
    /// <summary>
    /// 钻石最后抽卡的时间
    /// </summary>
    [ProtoMember(1)]
    public long LastGetDiamondCardTick;

    /// <summary>
    /// 高级技能的钻石
    /// </summary>
    [ProtoMember(2)]
    public long LastGetProbDiamodCardTick;

    /// <summary>
    /// 金币最后抽卡的时间
    /// </summary>
    [ProtoMember(3)]
    public long LastGetCoinCardTick;

    /// <summary>
    /// 累计抽卡次数，超过10次则必然获得金卡
    /// </summary>
    [ProtoMember(4)]
    public int CurLuckNum;

    /// <summary>
    /// 免费钻石抽将间隔时间 单位：小时
    /// </summary>
    [ProtoMember(11)]
    public int GetDiamondCardFreeHour;

    /// <summary>
    /// 高级钻石抽将间隔时间 单位：小时
    /// </summary>
    [ProtoMember(12)]
    public int GetProbDiamondCardFreeHour;
    /// <summary>
    /// 金币抽将间隔时间 单位：分钟
    /// </summary>
    [ProtoMember(13)]
    public int GetCoinCardFreeMin;

    /// <summary>
    /// 金币抽将每日限制次数
    /// </summary>
    [ProtoMember(15)]
    public int MaxFreeDailyCoinCount;
    /// <summary>
    /// 金币当前每天抽将的记录
    /// </summary>
    [ProtoMember(16)]
    public int CurFreeDailyCoinCount;
}
