/*
 * Protobuf record holding one list of display strings.
 */
using System.Collections.Generic;
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class SociatyShowListConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public List<string> ShowStr;
}
