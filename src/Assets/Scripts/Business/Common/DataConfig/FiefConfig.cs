/*
 * Holds protobuf-net types for fiefs: per-type private and neutral fief rows, a role's own fief
 * state with its defending lineup and science configs, county fief holders, upgrade requests,
 * battle records, plunder logs and harvest results. The types carry data only and nest one
 * another. RoleFiefConfig, CountyFiefInfo and FiefLogConfig each embed a FiefWaveConfig, and
 * HarvestConfig carries a RoleFiefInfo or CountyFiefInfo plus a ZhuLingStoneConfig list. The
 * ConfigBaseItem subclasses number their members from 2. A ProtoMember number is what identifies a
 * field on the wire, so renumbering or reusing one breaks reading data written earlier.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class FiefConfig : ConfigBaseItem
{
    /// <summary>
    /// Each int key maps to a list of PrivateFiefInfo rows, so one key can hold several rows,
    /// unlike NeutralFief, which holds a single NeutralFiefInfo per key.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<int, List<PrivateFiefInfo>> PrivateFief;

    [ProtoMember(3)]
    public Dictionary<int, NeutralFiefInfo> NeutralFief;
}

[ProtoContract]
public class PrivateFiefInfo
{
    [ProtoMember(1)]
    public int Type;
    [ProtoMember(2)]
    public int Production;
    [ProtoMember(3)]
    public int ProductionLimit;
    [ProtoMember(4)]
    public int UpgradeCoin;
    [ProtoMember(5)]
    public int UpgradeDiamond;
    [ProtoMember(6)]
    public int Proportion;
    [ProtoMember(7)]
    public string Name;
}

[ProtoContract]
public class NeutralFiefInfo
{
    [ProtoMember(1)]
    public int Type;
    [ProtoMember(2)]
    public int Production;
    [ProtoMember(3)]
    public int ProductionLimit;
    [ProtoMember(4)]
    public string Name;
}

[ProtoContract]
public class RoleFiefConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public DateTime LastPlunder;

    [ProtoMember(3)]
    public bool IsProtect;

    [ProtoMember(4)]
    public FiefWaveConfig DefaultZhen;

    /// <summary>
    /// Keyed by int; each RoleFiefInfo keeps its own level, harvest time and taken amounts, so
    /// these values are tracked per entry, not per role.
    /// </summary>
    [ProtoMember(5)]
    public Dictionary<int, RoleFiefInfo> RoleFiefInfoDic;

    [ProtoMember(6)]
    public int Leve; //主城等级

    [ProtoMember(7)]
    public int Num; //仇敌积分
    [ProtoMember(8)]
    public FiefScienceConfig FiefScience { get; set; }
    [ProtoMember(9)]
    public FiefScienceConfig NextFiefScience { get; set; }

    [ProtoMember(10)] public double TJFightNum { get; set; }
}

[ProtoContract]
public class RoleFiefInfo
{
    [ProtoMember(1)]
    public int Leve;
    [ProtoMember(2)]
    public DateTime HarvestTime;
    [ProtoMember(3)]
    public int RobbedCoin; //被掠夺金币
    [ProtoMember(4)]
    public int RobbedDiamond; //被掠夺钻石
    [ProtoMember(5)]
    public int RobbedAnimal; //被掠夺精力
}

[ProtoContract]
public class CountyFiefConfig : ConfigBaseItem
{
    //角色领地<领地级,角色领地信息>
    [ProtoMember(2)]
    public Dictionary<int, CountyFiefInfo> CountyFiefInfoDic;
}

[ProtoContract]
public class CountyFiefInfo
{
    [ProtoMember(1)]
    public string PlayerId;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public DateTime GetTime;
    [ProtoMember(4)]
    public DateTime HarvestTime;
    [ProtoMember(5)]
    public int Level;
    [ProtoMember(6)]
    public Role role;
    [ProtoMember(7)]
    public FiefWaveConfig DefaultZhen;
}

[ProtoContract]
public class FiefWaveConfig
{
    /// <summary>
    /// Heroes are stored as strings under int keys rather than as HeroSimpleConfig objects, unlike
    /// JjcRole.DefaultZhen, which carries full HeroSimpleConfig values.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<int, string> Heros;

    [ProtoMember(2)]
    public int LeaderPersion; //组长
}

[ProtoContract]
public class RoleFiefUpgrade
{
    [ProtoMember(1)]
    public int Which;

    [ProtoMember(2)]
    public int CoinOrDiamond;
}

[ProtoContract]
public class FiefBattleInfo
{
    [ProtoMember(1)]
    public string mRoleID;
    [ProtoMember(2)]
    public string thisRoleID;
    [ProtoMember(3)]
    public int winNum;

    [ProtoMember(4)]
    public int Revenge;

    [ProtoMember(5)]
    public int Num;

    [ProtoMember(6)]
    public double CombatEffectiveness;

    [ProtoMember(7)]
    public double DefendEffectiveness;
}

[ProtoContract]//protobuf 特性
public class FiefLogConfig : ConfigBaseItem
{
    /// <summary>
    /// FiefLogConfig mixes auto-properties with plain fields (DefaultZhen, Bag); protobuf-net
    /// serializes both alike, so turning one into the other keeps the wire format as long as its
    /// ProtoMember number stays.
    /// </summary>
    [ProtoMember(2)]
    public string FromPlayerId
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public string ToPlayerId
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public DateTime InsertDate
    {
        get;
        set;
    }

    [ProtoMember(5)]
    public int RobbedCoin
    {
        get;
        set;
    }

    [ProtoMember(6)]
    public int RobbedDiamond
    {
        get;
        set;
    }

    [ProtoMember(7)]
    public int RobbedAnimal
    {
        get;
        set;
    }

    [ProtoMember(8)]
    public string Name
    {
        get;
        set;
    }

    [ProtoMember(9)]
    public FiefWaveConfig DefaultZhen;

    [ProtoMember(10)]
    public List<HeroSimpleConfig> Bag;//卡包

    [ProtoMember(11)]
    public int TalentLevel
    {
        get;
        set;
    }
}

[ProtoContract]
public class HarvestConfig
{
    [ProtoMember(1)]
    public int HarvestCoin;
    [ProtoMember(2)]
    public int HarvestDiamond;
    [ProtoMember(3)]
    public int HarvestAnimal;
    /// <summary>
    /// CurRoleFiefInfo and CurCountyFiefInfo are independent members; nothing in this type requires
    /// either one to be set, so either can arrive as null.
    /// </summary>
    [ProtoMember(4)]
    public RoleFiefInfo CurRoleFiefInfo;
    [ProtoMember(5)]
    public CountyFiefInfo CurCountyFiefInfo;
    [ProtoMember(6)]
    public List<ZhuLingStoneConfig> ZhuLingStoneList;
}
