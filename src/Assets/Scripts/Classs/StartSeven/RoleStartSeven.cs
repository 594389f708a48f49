/*
 * Protobuf-serializable role state for the start-seven feature: a day number, a list of per-day
 * configurations, and an int-keyed map of reward pairs. Each pair holds two integers. The
 * constructor creates both collections empty.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class RoleStartSeven : ConfigBaseItem
{

    public RoleStartSeven()
    {
        StartSevenList = new List<StartSevenConfig>();
        GetStartReward = new Dictionary<int, GetStartReward>();

    }


    [ProtoMember(2)]
    public int StartDay;

    [ProtoMember(3)]
    public List<StartSevenConfig>   StartSevenList;

    [ProtoMember(4)]
    public Dictionary<int,GetStartReward>     GetStartReward;

}

[ProtoContract]
public class GetStartReward
{
    public GetStartReward() { }

    [ProtoMember(1)]
    public int RewardOne { get; set; }

    [ProtoMember(2)]
    public int RewardTwo { get; set; }
}
