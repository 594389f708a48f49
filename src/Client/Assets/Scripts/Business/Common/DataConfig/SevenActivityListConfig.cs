/*
 * Holds protobuf types for a day-based activity list, arena logs and rankings, and a role's task
 * list. Beyond plain data, JjcRole expands its DefaultZhen of HeroSimpleConfig records into
 * HeroConfig objects with computed battle stats. RoleSevenTask gives bounds-checked access to its
 * task list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class SevenActivityListConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public string Desc
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public int CreateDay
    {
        get;
        set;
    }

    /// <summary>
    /// Starts as an empty list so it is not null even when the message carries no activities.
    /// </summary>
    [ProtoMember(5)]
    public List<SevenActivity> ActivityList = new List<SevenActivity>();
}

[ProtoContract]
public class SevenActivity
{
    [ProtoMember(2)]
    public int Index;
    [ProtoMember(3)]
    public string Title;
    [ProtoMember(4)]
    public string Target;
    [ProtoMember(5)]
    public string rewardStr;
}

[ProtoContract]//protobuf 特性
public class JjcLogConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string FromPlayerId;

    [ProtoMember(3)]
    public string ToPlayerId;

    [ProtoMember(4)]
    public DateTime InsertDate;

    [ProtoMember(5)]
    public int winNum;

    [ProtoMember(6)]
    public string Nick;

    [ProtoMember(7)]
    public HeroSimpleConfig HeadCard;

    [ProtoMember(8)]
    public string ToNick;

    [ProtoMember(9)]
    public HeroSimpleConfig ToHeadCard;
}
[ProtoContract]//protobuf 特性
public class JjcRole
{
    [ProtoMember(1)]
    public string _id;

    [ProtoMember(2)]
    public string Nick;

    [ProtoMember(3)]
    public int jjcRank;

    [ProtoMember(4)]
    public int jjcScore;

    [ProtoMember(5)]
    public int Level;

    [ProtoMember(6)]
    public HeroSimpleConfig headCard;

    [ProtoMember(7)]
    public double Fighting;

    [ProtoMember(8)]
    public int TalentLevel;

    [ProtoMember(9)]
    public Dictionary<int, HeroSimpleConfig> DefaultZhen;

    [ProtoMember(10)]
    public string SociatyName;

    /// <summary>
    /// Not serialized; it is filled by InitTeamConfig and is null until something sets it.
    /// </summary>
    public List<HeroConfig> teamConfigs;

    /// <summary>
    /// Rebuilds teamConfigs from scratch on each call, one HeroConfig per DefaultZhen value in
    /// dictionary order, rated with this role's TalentLevel instead of the local player's. A null
    /// DefaultZhen returns early and leaves teamConfigs as it was.
    /// </summary>
    public void InitTeamConfig()
    {
        if (DefaultZhen == null) return;
        teamConfigs = new List<HeroConfig>();
        foreach (var heroSimpleConfig in DefaultZhen.Values)
        {
            teamConfigs.Add(heroSimpleConfig.GetHeroConfigFromSimple(false, TalentLevel));
        }
    }
}

[ProtoContract]//protobuf 特性
public class JjcRoleAndRank
{
    //角色<名次,角色信息>
    [ProtoMember(1)]
    public Dictionary<int, JjcRole> RoleAndRank;

    [ProtoMember(2)]
    public int OwnLevelRank;

    [ProtoMember(3)]
    public int OwnFightingRank;
}
[ProtoContract]//protobuf 特性
public class RoleSevenTask
{
    [ProtoMember(3)]
    public List<TaskSimpleConfig> SevenTaskList;

    [ProtoMember(4)]
    public int TaskDay;

    /// <summary>
    /// Returns null for a null list or an index outside 0..Count-1, e.g. three tasks and index 3
    /// give null.
    /// </summary>
    public TaskSimpleConfig GetTaskByIndex(int index)
    {
        if (SevenTaskList != null && index >= 0 && index < SevenTaskList.Count)
        {
            return SevenTaskList[index];
        }
        return null;
    }
}
