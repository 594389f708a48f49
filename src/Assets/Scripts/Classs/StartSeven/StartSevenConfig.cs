/*
 * Protobuf-serializable day configuration holding a day number and a list of target rewards. Each
 * target reward carries an id, an integer target and a reward string. The list starts empty.
 */
using ProtoBuf;
using System.Collections.Generic;


[ProtoContract]
public class StartSevenConfig : ConfigBaseItem
{
    public StartSevenConfig()
    {
        TargetReward = new List<TargetReward>();
    }

    [ProtoMember(2)]
    public int StartDay { get; set; }

    [ProtoMember(3)]
    public List<TargetReward> TargetReward { get; set; }
}

[ProtoContract]
public class TargetReward
{
    public TargetReward() { }

    [ProtoMember(1)]
    public int Id { get; set; }
    [ProtoMember(2)]
    public int Target { get; set; }
    [ProtoMember(3)]
    public string Reward { get; set; }
}
