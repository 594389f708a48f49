/*
 * Protobuf-serialized assist skill record: name, description and an integer value list that starts
 * empty.
 */
using System.Collections.Generic;
using PF;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class AssistSkillConfig : ConfigBaseItem {

    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public string Desc;

    [ProtoMember(4)]
    public List<int> Values;

    public AssistSkillConfig()
    {
        Values = new List<int>();
    }
}
