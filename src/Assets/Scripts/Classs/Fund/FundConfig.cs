/*
 * Protobuf-serializable record holding a fund entry's reward level and reward as strings.
 */
using ProtoBuf;

[ProtoContract]
public class FundConfig : ConfigBaseItem
{
    public FundConfig() { }

    [ProtoMember(2)]
    public string RewardLevel { get; set; }

    [ProtoMember(3)]
    public string Reward { get; set; }
}
