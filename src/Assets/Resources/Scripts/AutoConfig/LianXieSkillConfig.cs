/*
 * Protobuf definitions for a card's linked-skill entry: card and skill names, a target hero
 * string, an effect type, a description and integer values.
 */
using System.Collections.Generic;

using ProtoBuf;


/// <summary>
/// 卡牌联协技提升
/// </summary>
[ProtoContract]
public class LianXieSkillConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string CardName { get; set; }
    [ProtoMember(3)]
    public string SkillName { get; set; }
    [ProtoMember(4)]
    public string TargetHeroNameSt;
    [ProtoMember(5)]
    public LianXieEffectType EffectType;
    [ProtoMember(6)]
    public string Desc;
    [ProtoMember(7)]
    public List<int> Values { get; set; }

}

/// <summary>
/// Declares no members, so it serializes as an empty message.
/// </summary>
[ProtoContract]
public class LianXieSkillItemConfig
{
}
