/*
 * Holds equipment static data and the protobuf message shapes for equipping, evolving,
 * synthesizing and selling gear. EquipmentConfig builds an AddEffectConfig from its EffectAddList
 * by reflection. EquipmentUse finds its EquipmentConfig by Name through DataReader and hands the
 * work to it. The request classes carry hero and equipment ids. The Back classes return the hero's
 * equipped items keyed by EquipmentType, along with the old and new bag entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
[ProtoContract]
public class EquipmentConfig : ConfigBaseItem
{
    /// <summary>
    /// Both lists start empty, so GetAddEffect can loop over EffectAddList even when an item has no
    /// effects.
    /// </summary>
    public EquipmentConfig()
    {
        SyntheticMaterialList = new List<SyntheticMaterial>();
        EffectAddList = new List<EffectAdd>();
    }

    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public int EquipmentQuality;
    [ProtoMember(4)]
    public EquipmentType EquipmentType;
    [ProtoMember(5)]
    public List<SyntheticMaterial> SyntheticMaterialList;//合成材料0 一样装备 1 碎片（通用属性）装备
    [ProtoMember(16)]
    public string ForeignName { get; set; }//英文名称
    [ProtoMember(6)]
    public List<EffectAdd> EffectAddList;
    [ProtoMember(7)]
    public string Desc;//描述
    [ProtoMember(8)]
    public int Coin;//出售所得金币
    [ProtoMember(9)]
    public int Character;//个性
    [ProtoMember(10)]
    public string Order;//顺序
    [ProtoMember(11)]
    public List<string> DropFromList = new List<string>();//产出途径
    [ProtoMember(12)]
    public IsFragment IsFragment;//是否为碎片	
    [ProtoMember(14)]
    public List<string> FragmentDropFromList = new List<string>();//碎片产出途径	
    [ProtoMember(13)]
    public int CombineCount;//合并所需个数
    [ProtoMember(15)]
    public int Force;//增加战斗力
    /// <summary>
    /// These three fields have no ProtoMember, so protobuf-net does not serialize them; they hold
    /// runtime working state only.
    /// </summary>
    public int count = 0;
    public EquipmentFragment fragment = null;//是装备所对应的碎片
    public List<EquipmentBag> bagList = null;//处理装备数据
    public AddEffectConfig GetAddEffect()
    {
        AddEffectConfig addChange = new AddEffectConfig();
        Type changeType = addChange.GetType();
        // Each entry's AddEffect, as text, must be the name of a public field of AddEffectConfig.
        // If it is not, GetField returns null and SetValue throws. Value must also be assignable
        // to that field. Example: an entry with AddEffect X and Value 5 sets addChange.X to 5.
        // Effects that are not listed keep their defaults. If the same effect appears twice, the
        // later entry overwrites the earlier one.
        foreach (var item in EffectAddList)
        {
            changeType.GetField(item.AddEffect.ToString()).SetValue(addChange, item.Value);
        }
        return addChange;
    }
}
/// <summary>
/// 合成材料
/// </summary>

[ProtoContract]
public class SyntheticMaterial
{
    [ProtoMember(1)]
    public string Material;

    [ProtoMember(2)]
    public int Count;
}

[ProtoContract]
public class EquipmentUse
{

    [ProtoMember(1)]
    public string id;//身上装备id
    [ProtoMember(2)]
    public string Name;//装备名称
    public AddEffectConfig GetAddEffect()
    {
        AddEffectConfig addChange = new AddEffectConfig();
        Type changeType = addChange.GetType();
        // The result depends only on Name: the equipment config matched by that name supplies the
        // effects, and id plays no part.
        EquipmentConfig eq = GetEquipmentConfig();
        return eq.GetAddEffect();
    }
    public EquipmentConfig GetEquipmentConfig()
    {
        return DataReader.GetEquipByName(Name);
    }
}

[ProtoContract]
public class EquipmentChange
{
    [ProtoMember(1)]
    public string HeroId;//英雄id
    [ProtoMember(2)]
    public string EquipmentId;//装备id
}
[ProtoContract]
public class EquipmentChangeS
{
    [ProtoMember(1)]
    public string HeroId;//英雄id
    [ProtoMember(2)]
    public List<string> EquipmentIds;//装备id
}

[ProtoContract]
public class EquipmentChangeBack
{
    /// <summary>
    /// Keyed by slot type, so each EquipmentType holds at most one equipped item in the returned
    /// map.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<EquipmentType, EquipmentUse> UseEquipment;
    [ProtoMember(2)]
    public EquipmentBag OldEquipment;
    [ProtoMember(3)]
    public EquipmentBag NewEquipment;
    [ProtoMember(4)]
    public string HeadId;
}
[ProtoContract]
public class EquipmentChangeSBack
{
    [ProtoMember(1)]
    public Dictionary<EquipmentType, EquipmentUse> UseEquipment;
    [ProtoMember(2)]
    public List<EquipmentBag> OldEquipment;
    [ProtoMember(3)]
    public List<EquipmentBag> NewEquipment;
    [ProtoMember(4)]
    public string HeadId;
}

[ProtoContract]
public class EquipmentEvolve
{
    [ProtoMember(1)]
    public string Name;//装备名称
    [ProtoMember(2)]
    public string HeadId;//英雄id
    /// <summary>
    /// The ids of the equipment consumed as evolution material.
    /// </summary>
    [ProtoMember(4)]
    public List<string> EquipmentIds;//材料装备
}
[ProtoContract]
public class EquipmentEvolveBack
{
    [ProtoMember(1)]
    public Dictionary<EquipmentType, EquipmentUse> UseEquipment;
    [ProtoMember(3)]
    public EquipmentBag NewEquipment;
    [ProtoMember(4)]
    public string HeadId;
}
[ProtoContract]
public class EquipmentSynthesis
{
    [ProtoMember(1)]
    public string Name;//装备名称
    [ProtoMember(2)]
    public List<string> EquipmentId;//装备id
}

[ProtoContract]
public class EquipmentSell
{
    [ProtoMember(1)]
    public string EquipmentId;//装备id
}
