using ProtoBuf;

/// <summary>
/// 封地科技类
/// </summary>
[ProtoContract]
public class FiefScienceConfig : ConfigBaseItem
{
    /// <summary>
    /// 科技名称
    /// </summary>
    [ProtoMember(2)]
    public string ScienceName { get; set; }
    /// <summary>
    /// 开启封地需要  战斗力
    /// </summary>
    [ProtoMember(3)]
    public double FightNum { get; set; }

    /// <summary>
    /// 升级下一级 需要的战斗力
    /// </summary>
    [ProtoMember(4)]
    public double NextFightNum { get; set; }
    /// <summary>
    /// 解锁封地数量
    /// </summary>
    [ProtoMember(5)]
    public int FiefOpen { get; set; }
    /// <summary>
    /// 封地收入
    /// </summary>
    [ProtoMember(6)]
    public int Income { get; set; }
    /// <summary>
    /// 封地时间收入
    /// </summary>
    [ProtoMember(7)]
    public int IncomeByTime { get; set; }

    /// <summary>
    /// 加攻方收入
    /// </summary>
    [ProtoMember(8)]
    public int AddAttack { get; set; }
    /// <summary>
    /// 加守方收入
    /// </summary>
    [ProtoMember(9)]
    public int AddDefend { get; set; }
}
