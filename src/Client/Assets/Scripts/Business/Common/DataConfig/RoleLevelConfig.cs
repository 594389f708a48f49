/*
 * Protobuf table row of per-level int values (Level, Leadership, InPosition, EveryDayExp),
 * numbered from 2 after the ConfigBaseItem base.
 */
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class RoleLevelConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Level
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public int Leadership
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public int InPosition
    {
        get;
        set;
    }

    [ProtoMember(5)]
    public int EveryDayExp
    {
        get;
        set;
    }
}
