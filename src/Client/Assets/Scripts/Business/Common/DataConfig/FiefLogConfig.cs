/*
 * Protobuf record pairing a ZhenType with chapter and stage numbers.
 */
using DataTable;
using ProtoBuf;

[ProtoContract]
public class WhereDropType
{
    [ProtoMember(1)]
    public ZhenType ZhenType;
    [ProtoMember(2)]
    public int Chapter { get; set; }

    [ProtoMember(3)]
    public int Stage { get; set; }
}
