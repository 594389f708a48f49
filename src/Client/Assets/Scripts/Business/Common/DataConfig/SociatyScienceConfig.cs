/*
 * Protobuf entry with name, description and icon, whose SociatyParame maps an int key to a
 * SociatyObject pairing a double Per with a NeedContribution amount.
 */
using System.Collections.Generic;
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class SociatyScienceConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;

    [ProtoMember(3)]
    public string Desc;

    [ProtoMember(4)]
    public Dictionary<int, SociatyObject> SociatyParame;

    [ProtoMember(5)]
    public string IconId;

}

[ProtoContract]
public class SociatyObject
{
    [ProtoMember(2)]
    public double Per;

    [ProtoMember(3)]
    public int NeedContribution;
}
