/*
 * Protobuf row whose EffectAddDic maps an int key to a list of EffectAdd entries, plus type, count
 * and description.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class ZhuLingStoneUpgradeConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public Dictionary<int, List<EffectAdd>> EffectAddDic;

    [ProtoMember(3)]
    public int Type;

    [ProtoMember(4)]
    public int Count;

    [ProtoMember(5)]
    public string Desc;
}
