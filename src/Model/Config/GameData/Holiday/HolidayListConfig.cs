using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 节日配置，需要配置记录
/// </summary>
[ProtoContract]
public class HolidayListConfig : ConfigBaseItem
{
    /// <summary>
    /// 节日名称
    /// </summary>
    [ProtoMember(2)]
    public string Name { get; set; }

    /// <summary>
    /// 节日描述
    /// </summary>
    [ProtoMember(3)]
    public string Desc { get; set; }

    /// <summary>
    /// 开始时间
    /// </summary>
    [ProtoMember(4)]
    public string OpenTime { get; set; }
    /// <summary>
    /// 结束时间
    /// </summary>
    [ProtoMember(5)]
    public string EndTime { get; set; }

    /// <summary>
    /// 活动列表
    /// </summary>
    [ProtoMember(6)]
    public List<HolidayTask> ActivityList = new List<HolidayTask>();
}
