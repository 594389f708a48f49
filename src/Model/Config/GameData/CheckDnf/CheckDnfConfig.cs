using ProtoBuf;


/// <summary>
/// 准备打斗页面接收的数据
/// </summary>
[ProtoContract]
public class CheckDnfConfig
{
    //解锁的武将id
    [ProtoMember(2)]
    public string HeroId;
    //战斗力
    [ProtoMember(3)]
    public double FightNum;
}
