/*
 * Protobuf table row with a name, an int type, a raw reward string, an icon type and id, and a
 * description.
 */
using System;
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class SociatyDrawConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;

    [ProtoMember(3)]
    public int Type;

    [ProtoMember(4)]
    public string RewardStr;

    [ProtoMember(5)]
    public int IcoType;

    [ProtoMember(6)]
    public string Desc;

    [ProtoMember(7)]
    public string IconId;
}
