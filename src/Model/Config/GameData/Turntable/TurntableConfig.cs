using ProtoBuf;
/// <summary>
/// Chance is an int, so any probability has to be written in whole units. OpenTime and EndTime are
/// strings rather than DateTime.
/// </summary>
[ProtoContract]
public class TurntableConfig : ConfigBaseItem
{
    /// <summary>
    /// 大转盘奖品名称
    /// </summary>
    [ProtoMember(2)]
    public string Name { get; set; }

    /// <summary>
    /// 概率
    /// </summary>
    [ProtoMember(3)]
    public int Chance { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    [ProtoMember(4)]
    public string ItemDesc { get; set; }

    /// <summary>
    /// 开始时间
    /// </summary>
    [ProtoMember(5)]
    public string OpenTime { get; set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    [ProtoMember(6)]
    public string EndTime { get; set; }

    /// <summary>
    /// 是否展示
    /// </summary>
    [ProtoMember(7)]
    public int IsShow { get; set; }
    /// <summary>
    /// 描述样式
    /// </summary>
    [ProtoMember(8)]
    public int style { get; set; }
}
