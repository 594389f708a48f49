/*
 * Protobuf record of one guild member: level, contribution, join time, job, name, last login time
 * and the id of the guild it belongs to.
 */
using ProtoBuf;
/// <summary>
///  军团成员
/// </summary>
[ProtoContract]
public class SociatyMemberConfig : ConfigBaseItem
{
    [ProtoMember(2)]// 等级     
    public int Level; 
    [ProtoMember(3)]//贡献值     
    public int Contribution;    
    [ProtoMember(4)]// 加入时间     
    public long JoinTime; 
    [ProtoMember(5)]//职务     
    public SociatyMemberJob Job;    
    [ProtoMember(6)]//昵称     
    public string Name; 
    [ProtoMember(7)]//最近更新登陆时间     
    public long LastLoginTime;   
    [ProtoMember(8)]//军团的Id    
    public string SociatyId;
}
