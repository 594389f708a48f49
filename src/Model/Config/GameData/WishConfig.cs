using ProtoBuf;
/// <summary>
/// 许愿池配置
/// </summary>
[ProtoContract]
public class WishConfig : ConfigBaseItem
{
    /// <summary>
    /// 物品ID
    /// Example:[物品类型]:[物品ID]:[物品意义]:[数额]
    /// </summary>
    [ProtoMember(2)]
    public string Rewards { get; set; }
}
