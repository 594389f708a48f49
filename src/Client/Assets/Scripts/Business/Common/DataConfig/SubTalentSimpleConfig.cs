/*
 * Protobuf list of SP values; the constructor creates Effects empty, so it is not null after
 * construction.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class SubTalentSimpleConfig
{
    [ProtoMember(1)]
    public List<SubTalentSimpleEffect> Effects;

    public SubTalentSimpleConfig()
    {
        Effects = new List<SubTalentSimpleEffect>();
    }
}

[ProtoContract]//protobuf 特性
public class SubTalentSimpleEffect
{
    [ProtoMember(1)]
    public int SP;
}
