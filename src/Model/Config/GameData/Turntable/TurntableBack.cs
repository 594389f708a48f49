using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 转盘界面 数据结构
/// </summary>
[ProtoContract]
public class TurntableBack
{

    /// <summary>
    /// Creates the prize list up front, so a new instance starts with an empty list rather than
    /// null.
    /// </summary>
    public TurntableBack()
    {
        TurntableList = new List<TurntableConfig>();
    }

    /// <summary>
    /// 大转盘奖品列表
    /// </summary>
    [ProtoMember(1)]
    public List<TurntableConfig> TurntableList { get; set; }

    /// <summary>
    /// 价钱
    /// </summary>
    [ProtoMember(2)]
    public int Price { get; set; }
}
