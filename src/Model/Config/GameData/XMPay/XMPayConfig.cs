using ProtoBuf;
/// <summary>
/// 360支付安全签名
/// </summary>
[ProtoContract]
public class XMPayConfig : ConfigBaseItem
{
    /// <summary>
    /// Money is a whole int amount, and PayTime is kept as a string, not DateTime.
    /// </summary>
    [ProtoMember(2)]
    public string RoleId;//玩家id
    [ProtoMember(3)]
    public int Money;//金额
    [ProtoMember(4)]
    public string PayTime;//支付时间
    [ProtoMember(5)]
    public bool IsUse;//IsUse

}
