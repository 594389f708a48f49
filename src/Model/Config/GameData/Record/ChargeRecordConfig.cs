using ProtoBuf;
/// <summary>
/// 充值记录
/// </summary>
[ProtoContract]
public class ChargeRecordConfig
{
    /// <summary>
    /// 购买次数
    /// </summary>
    [ProtoMember(1)]
    public int BuyCounts;
    /// <summary>
    /// 获得奖励的次数
    /// </summary>
    [ProtoMember(2)]
    public int RewardCounts;
}
