/*
 * Protobuf pair of GuideAction and GuideNum strings, numbered from 1.
 */
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class SaveGuideNum
{
    [ProtoMember(1)]
    public string GuideAction
    {
        get;
        set;
    }

    [ProtoMember(2)]
    public string GuideNum
    {
        get;
        set;
    }
}
