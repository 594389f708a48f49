/*
 * Protobuf message pairing a RewardConfig with a list of reward strings.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class GetShaoDanReward1Config
{
    [ProtoMember(2)]
    public RewardConfig Rewards;
    [ProtoMember(3)]
    public List<string> rewadlist;

}
