/*
 * Protobuf config for shop contents: item lists nested under two levels of ShopItemType keys, a
 * long value per shop type in LastGetNewItemTime, and an attached RewardConfig. ShopItemConfig
 * describes one item with its name, level bounds, shop type, position, price, quality and bought
 * flag.
 */
using System.Collections.Generic;
using ProtoBuf;


[ProtoContract]
public class ShopItemListConfig : ConfigBaseItem
{
    /// <summary>
    /// The outer and inner keys are both ShopItemType, so reaching a list of items takes two
    /// lookups.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<ShopItemType, Dictionary<ShopItemType, List<ShopItemConfig>>> ShopItemList;
    [ProtoMember(3)]
    public Dictionary<ShopItemType, long> LastGetNewItemTime;
    [ProtoMember(4)]
    public RewardConfig Reward;
}


/// <summary>
/// MinLevel and MaxLevel are separate fields, with MaxLevel added under a later tag.
/// </summary>
[ProtoContract]
public class ShopItemConfig : ConfigBaseItem
{
    [ProtoMember(2)]//品名
    public string ItemName;
    [ProtoMember(3)]//最小等级
    public int MinLevel;
    [ProtoMember(4)]//商城类型
    public ShopItemType ShopType;
    [ProtoMember(5)]//位置
    public int Position;
    [ProtoMember(6)]//商品描述
    public string ItemDesc;
    [ProtoMember(7)]//价格
    public int Price;
    [ProtoMember(8)]//什么类型的描述
    public string ShowTips;
    [ProtoMember(9)]
    public bool IsBuy;
    [ProtoMember(10)]
    public int Quality;
    /// <summary>
    /// 用在神秘商店，表示抽到的是第几个
    /// </summary>
    [ProtoMember(11)]
    public int TNumber;
    /// <summary>
    /// 最大等级
    /// </summary>
    [ProtoMember(12)]
    public int MaxLevel;
}
