/*
 * Protobuf record of one card's HP, CD, card id, skill flag and position, numbered from 2.
 */
using DataTable;
using ProtoBuf;

[ProtoContract] //protobuf 特性
public class LiLianCardInfoConfig : ConfigBaseItem
{
    [ProtoMember(2)] public double HP { get; set; }

    [ProtoMember(3)] public double CD;

    [ProtoMember(4)] public string Card_Id;

    [ProtoMember(5)] public bool UseSKill;

    [ProtoMember(6)] public int Position;
}
