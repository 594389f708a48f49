/*
 * Protobuf record of a MaxItemRole string and a list of display strings.
 */
using System.Collections.Generic;
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class SociatyDrawShowListConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string MaxItemRole;

    [ProtoMember(3)]
    public List<string> DrawShowStr;
}
