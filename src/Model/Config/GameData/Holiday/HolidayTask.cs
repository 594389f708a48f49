using System;
using ProtoBuf;
/// <summary>
///  节日任务配置
/// </summary>
[ProtoContract]
public class HolidayTask
{
    /// <summary>
    ///  序列值
    /// </summary>
    [ProtoMember(2)]
    public int Index;
    /// <summary>
    /// 任务名称
    /// </summary>
    [ProtoMember(3)]
    public string Title;
    /// <summary>
    /// 任务类型的条件
    /// </summary>
    [ProtoMember(4)]
    public string Premisest;
    /// <summary>
    /// 任务的奖励
    /// </summary>
    [ProtoMember(5)]
    public string rewardStr;

}
