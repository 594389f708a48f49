/*
 * Protobuf table row of a level, its NeedExp, a member cap and a double TliChangeExp.
 */
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class SociatyLevelConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Level;

    [ProtoMember(3)]
    public int NeedExp;

    [ProtoMember(4)]
    public int MaxMermberCount;

    [ProtoMember(5)]
    public double TliChangeExp;
}
