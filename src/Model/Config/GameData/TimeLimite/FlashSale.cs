/*
 * Serializable time-limited sale entry: name, reward text, original and discounted prices, stock
 * and sold counts, and open and end times. The times are plain strings, so any comparison needs
 * them parsed first.
 */
using ProtoBuf;
/// <summary>
///  限时游戏管理
/// </summary>
[ProtoContract]
public class FlashSale : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name { get; set; }

    //服务器需要发送的信息(名称)
    [ProtoMember(3)]
    public int Num { get; set; }

    //服务器需要发送的信息(奖品名称)(格式同数据库配置格式)
    [ProtoMember(4)]
    public string RewardName { get; set; }

    //游戏原价
    [ProtoMember(5)]
    public int RawPrice { get; set; }

    //折扣价格
    [ProtoMember(6)]
    public int DicPrice { get; set; }

    //库存数量
    [ProtoMember(7)]
    public int StockNum { get; set; }
    //已出售数量
    [ProtoMember(8)]
    public int StockRan { get; set; }

    //开始时间
    [ProtoMember(9)]
    public string OpenTime { get; set; }
    //结束时间
    [ProtoMember(10)]
    public string EndTime { get; set; }
}
