/*
 * Protobuf table row tied to a hero by HeroName and CardId. It carries two reward strings stored
 * as raw text, a description, and a MinQuality to MaxQuality range; members are numbered from 2.
 */
using ProtoBuf;

[ProtoContract]//protobuf 特性
public class FirstGetNewCardConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string HeroName
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public string RewardSt
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public string RewardSt2
    {
        get;
        set;
    }

    [ProtoMember(5)]
    public string Des
    {
        get;
        set;
    }

    [ProtoMember(6)]
    public string CardId
    {
        get;
        set;
    }

    [ProtoMember(7)]
    public int MinQuality
    {
        get;
        set;
    }

    [ProtoMember(8)]
    public int MaxQuality
    {
        get;
        set;
    }
}
