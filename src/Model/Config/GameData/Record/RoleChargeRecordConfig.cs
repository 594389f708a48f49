/*
 * Tracks a role's purchases of each charge package, keyed by package id. Each record counts the
 * buys and sets a reward count once the buy count reaches the package's IsFirstGift threshold, or
 * on every buy when that threshold is -1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
/// <summary>
///  充值奖励记录
/// </summary>
[ProtoContract]
public class RoleChargeRecordConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public bool IsCharge = false;

    //领取首冲奖励记录
    [ProtoMember(3)]
    public bool IsGainFirstChargeReward = false;

    /// <summary>
    /// 充值礼包购买次数
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, ChargeRecordConfig> ChargeRecordDic = new Dictionary<string, ChargeRecordConfig>();

    /// <summary>
    /// 增加充值奖励记录
    /// </summary>
    /// <param name="chargeitem"></param>
    public void AddChargeRec(ChargeConfig chargeitem)
    {
        // A package whose name contains 月卡 is refused, with a floating message, while its record
        // still has rewards left. Nothing is recorded in that case.
        if (chargeitem.Name.Contains("月卡") && this.ChargeRecordDic.ContainsKey(chargeitem._id) && this.ChargeRecordDic[chargeitem._id].RewardCounts > 0)
        {
            UITool.ShowFloatMsg(Localization.Get("尊敬的玩家，您的月卡还在有效期内哦~暂时不能再次购买月卡"), 2f);
            return;
        }
        if (!this.ChargeRecordDic.ContainsKey(chargeitem._id))
        {
            ChargeRecordConfig chargeData = new ChargeRecordConfig() { BuyCounts = 1, };
            // Example: with IsFirstGift set to 2, the first buy sets no rewards (2 > 1), and the
            // second sets RewardCounts to GiftCount.
            if (chargeitem.IsFirstGift == -1 || chargeitem.IsFirstGift <= chargeData.BuyCounts)
            {
                chargeData.RewardCounts = chargeitem.GiftCount;
            }
            this.ChargeRecordDic.Add(chargeitem._id, chargeData);
        }
        else
        {
            this.ChargeRecordDic[chargeitem._id].BuyCounts += 1;
            // RewardCounts is replaced with GiftCount, not added to, so leftover rewards from
            // earlier buys are overwritten.
            if (chargeitem.IsFirstGift == -1 || chargeitem.IsFirstGift <= this.ChargeRecordDic[chargeitem._id].BuyCounts)
            {
                this.ChargeRecordDic[chargeitem._id].RewardCounts = chargeitem.GiftCount;
            }
        }
    }
}
