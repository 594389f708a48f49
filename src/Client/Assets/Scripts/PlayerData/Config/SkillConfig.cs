using PF;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Tags 101 and 105 identify the subtypes on the wire. They must stay stable and must not reuse a
/// member tag of this class.
/// </summary>
[ProtoContract]
[ProtoInclude(101, typeof(SkillCaptainConfig))]
[ProtoInclude(105, typeof(SkillViceConfig))]
public class SkillConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;
    /// <summary>
    /// 星级
    /// </summary>
    [ProtoMember(3)]
    public int Quality;
    /// <summary>
    /// 副作用技能ID
    /// </summary>
    [ProtoMember(4)]
    public int SkillViceId;
    /// <summary>
    /// 被动技能作用目标类型 
    /// 0-自己 
    /// 1-全体友军 
    /// 2-全体敌军  
    /// 3-随机目标 
    /// 5-横排 
    /// 8-纵排 
    /// 9-全体
    /// </summary>
    [ProtoMember(5)]
    public int SkillTargetType;
    [ProtoMember(6)]
    public string Desc;

    [ProtoMember(7)]
    public int Value1;
    [ProtoMember(8)]
    public int Value2;
}

/// <summary>
/// 技能
/// </summary>
[ProtoContract]
public class SkillKillConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;
    /// <summary>
    /// 星级
    /// </summary>
    [ProtoMember(3)]
    public int Quality;
    /// <summary>
    /// 技能名字
    /// </summary>
    [ProtoMember(4)]
    public string SkillName;
    /// <summary>
    /// 技能CD 
    /// 0      代表8回合， 
    /// 1～7   代表1~7回合
    /// </summary>
    [ProtoMember(5)]
    public int SkillCD;
    /// <summary>
    /// 0 非被动技能
    /// 1 被动技能
    /// </summary>
    [ProtoMember(6)]
    public int IsBeiDongSkill;

    /// <summary>
    /// 0为普通技能
    /// 1为必杀技
    /// </summary>
    [ProtoMember(7)]
    public int SkillType;
    /// <summary>
    /// 被动技能作用目标类型 
    /// 0-自己 
    /// 1-全体友军 
    /// 2-全体敌军  
    /// 3-随机目标 
    /// 5-横排 
    /// 8-纵排 
    /// 9-全体
    /// </summary>
    [ProtoMember(8)]
    public int SkillTargetType;

    [ProtoMember(9)]
    public string Desc;

	[ProtoMember(10)]
	public int Value1;

	[ProtoMember(11)]
	public int Value2;

    /// <summary>
    /// 攻击力计算公式中加算谋略的计数
    /// </summary>
    [ProtoMember(12)]
    public double StrongCoefficientMethod;

    [ProtoMember(13)]
    public string LevelDesc;

    [ProtoMember(14)]
    public List<string> SkillEffect;

    /// <summary>
    /// SkillEffect starts empty so it is never null, even when no effects are configured.
    /// </summary>
    public SkillKillConfig()
    {
        SkillEffect = new List<string>();
    }
}

[ProtoContract]
public class SkillCaptainConfig : SkillConfig
{
    /// <summary>
    /// Tag 9 is numbered inside the subtype's own message, separate from the base-class members.
    /// </summary>
    [ProtoMember(9)]
    public int Level;
}

[ProtoContract]
public class SkillViceConfig : SkillConfig
{
}
