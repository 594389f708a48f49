using System;
using ProtoBuf;

using System.Collections.Generic;


/// <summary>
/// The lists and references here have no initializer, so they stay null when absent from the
/// message. Check them before iterating.
/// </summary>
[ProtoContract]
public class RewardConfig
{

    /// <summary>
    /// 角色信息
    /// </summary>
    [ProtoMember(2)]
    public RoleInfo roleInfo;
    /// <summary>
    /// 碎片
    /// </summary>
    [ProtoMember(3)]
    public List<HeroSimpleConfig> RewardCards;
    /// <summary>
    /// 卡牌碎片
    /// </summary>
    [ProtoMember(4)]
    public List<FragmentSimpleConfig> RewardFragments;
    /// <summary>
    /// 任务进度
    /// </summary>
    [ProtoMember(5)]
    public RoleTaskConfig CurrTasks;

    /// <summary>
    /// Tags need not follow declaration order, but each number must stay unique within this
    /// contract. Tag 16 is placed among the lower tags.
    /// </summary>
    [ProtoMember(16)]
    public DateTime Time { get; set; }
    [ProtoMember(6)]
    public string Message;
    [ProtoMember(7)]
    public Dictionary<LimitIdEum, int> LimitDic;    //战斗结束时，达到此的Key，开启对应的功能
   
    /// <summary>
    /// 注灵石
    /// </summary>
    [ProtoMember(10)]
    public List<ZhuLingStoneConfig> ZhuLingStoneList;
    /// <summary>
    /// 注灵之后的. 为了客户端显示的时候好弄。不弄在RoleInfo里面
    /// </summary>
    [ProtoMember(11)]
    public List<ZhuLingStoneConfig> ZhuLingStoneListAfter;

    [ProtoMember(12)]
    public string  Win5Str;      //战斗胜利时。击杀5人获得奖励

    [ProtoMember(13)]
    public RoleSevenTask SevenTask; //七日活动

    /// <summary>
    /// 装备仓库
    /// </summary>
    [ProtoMember(14)]
    public List<EquipmentBag> EquipmentBagList;
    /// <summary>
    /// 装备碎片
    /// </summary>
    [ProtoMember(15)]
    public List<EquipmentFragment> EquipmentFragmentList;
	/// <summary>
	/// 假日活动
	/// </summary>
	[ProtoMember(17)]
	public List<RoleHolidayTask> HolidayTask;

	/// <summary>
	/// 强敌的CD
	/// </summary>
	[ProtoMember(18)]
	public StrongEnemyCDConfig StrongEnemyCDConfig;

    /// <summary>
    /// 限时卡牌信息
    /// </summary>
    [ProtoMember(19)]
    public List<FlashSale> FlashSaleList;

    /// <summary>
    /// 抽取英雄卡
    /// </summary>
    [ProtoMember(20)]
    public CardItemConfig HeroCard;
	/// <summary>
	/// 点对点幸运值
	/// </summary>
	[ProtoMember(21)]
	public int CurLuckNum;

    [ProtoMember(22)]
    public SociatyDrawCoinConfig sociatyCoin;
}
