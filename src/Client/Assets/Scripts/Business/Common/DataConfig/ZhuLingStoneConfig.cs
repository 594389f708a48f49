/*
 * Protobuf row with name, tip text, Count and ChangeRate; properties and fields serialize alike
 * here.
 */
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class ZhuLingStoneConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public string ShowTips;

    [ProtoMember(4)]
    public int Count;

    [ProtoMember(5)]
    public int ChangeRate
    {
        get;
        set;
    }

}
