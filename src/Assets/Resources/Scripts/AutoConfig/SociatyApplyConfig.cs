/*
 * Protobuf record of one request to join a guild: applicant level, apply time, nickname, player id
 * and the target guild id.
 */
using ProtoBuf;


[ProtoContract]
public class SociatyApplyConfig : ConfigBaseItem
{
    [ProtoMember(2)]//用户等级
    public int Level;
    [ProtoMember(3)]//申请时间
    public long ApplyTime;
    [ProtoMember(4)]//昵称
    public string Name;
    [ProtoMember(5)]//玩家id
    public string PlayId;
    [ProtoMember(6)]//申请军团的id
    public string ApplySociatyId;
}
