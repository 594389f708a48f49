using ProtoBuf;
/// <summary>
/// 用户转出奖品的记录
/// </summary>
[ProtoContract]
public class TurntableUserConfig : ConfigBaseItem
{
    /// <summary>
    /// 角色名称
    /// </summary>
    [ProtoMember(2)]
    public string RoleName { get; set; }

    /// <summary>
    /// 转盘奖品名
    /// </summary>
    [ProtoMember(3)]
    public string TurntableName { get; set; }
}
