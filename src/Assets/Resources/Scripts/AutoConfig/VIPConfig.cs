/*
 * Protobuf config row for one VIP level, listing its purchase counts, refresh allowances, caps and
 * bonuses such as LiLianCoinAdd and AddLeadership.
 */
using System;
using ProtoBuf;



[ProtoContract]
public class VIPConfig : ConfigBaseItem
{
    /// <summary>
    /// Tags 2 through 25 are all in use, so a new field needs an unused tag, such as one above 25,
    /// to keep existing serialized data readable.
    /// </summary>
    [ProtoMember(2)]
    public int VIP;
    [ProtoMember(3)]
    public int BuyFatigueCount;
    [ProtoMember(4)]
    public int BuyMoneyCount;
    [ProtoMember(5)]
    public int ChallengeF5;
    [ProtoMember(6)]
    public string Gift;
    [ProtoMember(7)]
    public int SaoDanCount;
    [ProtoMember(8)]
    public int StoreF5Buy;
    [ProtoMember(9)]
    public int StoreRowBuy;
    [ProtoMember(10)]
    public int TowerF5Buy;
    [ProtoMember(11)]
    public int InproveMaxFatigue;
    [ProtoMember(12)]
    public int Normal10Card;
    [ProtoMember(13)]
    public int TotalVIPExp;
    [ProtoMember(14)]
    public int EliteBuy;
    [ProtoMember(15)]
    public string VipDesc;
    //------------------以下是增加的
    [ProtoMember(16)]
    public int LiLianReset;
    /// <summary>
    /// The only double-valued setting in this class; every other numeric VIP setting is an int.
    /// </summary>
    [ProtoMember(17)]
    public double LiLianCoinAdd;
    [ProtoMember(18)]
    public int ExtraReinforcement;
    [ProtoMember(19)]
    public int GodStrengthened;
    [ProtoMember(20)]
    public int AddVipExp;
    [ProtoMember(21)]
    public int PointRefresh;
    [ProtoMember(22)]
    public int LiLianRefresh;
    [ProtoMember(23)]
    public int WinRefresh;
    [ProtoMember(24)]
    public int MaxFriends;
    [ProtoMember(25)]
    public int AddLeadership;//增加统帅值

    public BuyShopItemType GetShopItemType()
    {
        throw new Exception("未处理的vip等级");
    }
}
