/*
 * Battle result sent back to the player: updated role info and a text describing the drops.
 */
using ProtoBuf;
/// <summary>
///  打斗之后的结果描述数据
/// </summary>
[ProtoContract]
public class FightCallBackConfig
{
    [ProtoMember(2)]
    public RoleInfo RoleInfo;
    [ProtoMember(3)]
    public string DropMessage;//掉落信息
}
