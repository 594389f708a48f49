/*
 * Protobuf-serialized player profile. The currency and experience setters mirror each new value
 * into UIDataManager, and they play a pickup sound when coins or diamonds rise. Several caps
 * (fatigue, leadership, friends) keep a base value and add the bonus from the current VIP level's
 * config when read. Purchase limits live in BuyTimesRecordsDic, which ShopConfig also reads to
 * price repeat purchases. The Left and Max count properties derive their values from it.
 */
using System.Collections.Generic;
using UnityEngine;
using PF;
using ProtoBuf;
using DG.Tweening;

/// <summary>
/// ProtoMember numbers identify fields in the serialized data rather than their order. They need
/// not be sequential, but changing one stops older data from mapping onto that member.
/// </summary>
[ProtoContract]
public class RoleInfo
{
    private int _coin;
    /// <summary>
    /// 银币
    /// </summary>
    [ProtoMember(1)]
    public int Coin
    {
        get {return _coin;}
        set
        {
            // The sound plays only when the mirrored value was non-zero and the new one is higher,
            // so loading from zero and spending stay silent.
            if (UIDataManager.Instance.Coin != 0 && UIDataManager.Instance.Coin < value)
            {
                AudioTool.PlaySound("GetItemSound.mp3");
            }
            _coin = value;
            // Each assignment pushes the value to UIDataManager, whose copy is what the check
            // above compares against.
            UIDataManager.Instance.Coin = value;
        }
    }

    private int _diamond;
    /// <summary>
    /// 金币
    /// </summary>
    [ProtoMember(2)]
    public int Diamond
    {
        get { return _diamond; }
        set
        {
            if (UIDataManager.Instance.Diamond != 0 && UIDataManager.Instance.Diamond < value)
            {
                AudioTool.PlaySound("GetItemSound.mp3");
            }
            _diamond = value;
            // Diamonds follow the same mirror-and-sound rule as coins.
            UIDataManager.Instance.Diamond = _diamond;
        }
    }
    /// <summary>
    /// 体力
    /// </summary>
    [ProtoMember(3)]
    public int Fatigue { get; set; }

    /// <summary>
    /// The serialized field holds only the base cap; the VIP bonus is added on read. A base of 100
    /// with a VIP bonus of 20 therefore reads as 120, even right after setting 100.
    /// </summary>
    [ProtoMember(4)]
    private int _MaxFatigue;
    /// <summary>
    /// 体力上限
    /// </summary>
    public int MaxFatigue
    {
        get
        {
            // A VIP level with no config adds nothing.
            int Fatigue = DataReader.GetVipConfig(VIP) != null ? DataReader.GetVipConfig(VIP).InproveMaxFatigue : 0;
            return _MaxFatigue + Fatigue;
        }
        set { _MaxFatigue = value; }
    }

    private double _exp;
    /// <summary>
    /// 剩余经验
    /// </summary>
    [ProtoMember(5)]
    public double Exp
    {
        get { return _exp; }
        set 
        {
            _exp = value;
            // Experience is mirrored into UIDataManager on every set, with no sound.
            UIDataManager.Instance.Exp = _exp;
        }
    }

    /// <summary>
    /// 升级所需经验
    /// </summary>
    [ProtoMember(6)]
    public double LvExp { get; set; }

    /// <summary>
    /// 等级
    /// </summary>
    [ProtoMember(7)]
    public int Level { get; set; }

    /// <summary>
    /// 背包
    /// </summary>
    [ProtoMember(8)]
    public int MaxBag{get;set;}

    /// <summary>
    /// 上次进度章节
    /// </summary>
    [ProtoMember(9)]
    public int LastChapter { get; set; }

    /// <summary>
    /// 上次进度关卡
    /// </summary>
    [ProtoMember(10)]
    public int LastStage { get; set; }

    /// <summary>
    /// 剩余属性点
    /// </summary>
    [ProtoMember(11)]
    public int Point { get; set; }

    /// <summary>
    /// 头像
    /// </summary>
    [ProtoMember(12)]
    public string HeadCardId { get; set; }

    /// <summary>
    /// 当前新手引导步骤
    /// </summary>
    [ProtoMember(13)]
    public int TutorialStep { get; set; }

    /// <summary>
    /// Same pattern as MaxFatigue: the base value is serialized, and the VIP AddLeadership is added
    /// when read.
    /// </summary>
    [ProtoMember(14)]
    private int _Leadership;
    /// <summary>
    /// 统御力
    /// </summary>
    public int Leadership 
    {
        get 
        {
            if (DataReader.GetVipConfig(VIP) != null)
            {
                return _Leadership + DataReader.GetVipConfig(VIP).AddLeadership;
            }
            return _Leadership;

        }
        set { _Leadership = value; }
    }

    /// <summary>
    /// 最后体力体力时间点
    /// </summary>
    [ProtoMember(15)]
    public long RecordFatigueTime { get; set; }

    /// <summary>
    /// vip积分
    /// </summary>
    [ProtoMember(16)]
    public int SP { get; set; }

    /// <summary>
    /// vip等级；
    /// </summary>
    [ProtoMember(17)]
    public int VIP { get; set; }

    /// <summary>
    /// 总消耗的vip积分；
    /// </summary>
    [ProtoMember(18)]
    public int TotalVIPExp { get; set; }

    /// <summary>
    /// vip礼包领取状态；
    /// </summary>
    [ProtoMember(31)]
    public List<bool> VipGitList;

    /// <summary>
    /// 购买记录字典
    /// </summary>
    [ProtoMember(40)]
    public Dictionary<BuyShopItemType, BuyTimesRecord> BuyTimesRecordsDic;

    /// <summary>
    /// 签到时间
    /// </summary>
    [ProtoMember(20)]
    public long LastSiginTimeSpam { get; set; }


    /// <summary>
    /// 好友上线
    /// </summary>
    private int _MaxFriend;
    /// <summary>
    /// 最多好友人数
    /// </summary>
    [ProtoMember(21)]
    public int MaxFriend
    {

        get
        {
            // The friend cap adds the VIP MaxFriends on read. Its ProtoMember sits on the
            // property, so serialization goes through this getter and setter.
            int AddMaxFriend = DataReader.GetVipConfig(VIP) != null ? DataReader.GetVipConfig(VIP).MaxFriends : 0;
            return _MaxFriend + AddMaxFriend;
        }
        set { _MaxFriend = value; }
    }

    [ProtoMember(41)]
    public int AnimalMaterial;

    /// <summary>
    /// 历练值
    /// </summary>
    [ProtoMember(22)]
    public int Lilian { get; set; }

    [ProtoMember(23)]
    public int WinCount { get; set; }

    [ProtoMember(29)]
    public int ServerNum { get; set; }

    /// <summary>
    /// 玩家一出生默认<0,0> 相当于已通关<0,0>
    /// 打第一次时玩家进度还是0,1
    /// 因为 doend="AddPlayerLastChapterStage" 所以这时会向服务器请求添加一下进度，这时进度 1
    /// </summary>
    [ProtoMember(32)]
    public int HardLastChapter { get; set; }

    [ProtoMember(33)]
    public int HardLastStage { get; set; }

    /// <summary>
    /// 爬塔
    /// </summary>
    [ProtoMember(34)]
    public int MaxFloorNum { get; set; }

    /// <summary>
    /// Initialized to an empty map, so a new instance holds no entries rather than null.
    /// </summary>
    [ProtoMember(36)]
    public Dictionary<ZhenType, long> FightZhenTiks = new Dictionary<ZhenType, long>();

    /// <summary>
    /// 排行榜排名
    /// </summary>
    [ProtoMember(37)]
    public int MaxPosition { get; set; }

    /// <summary>
    /// 抽卡的时候，自己的体力最大值
    /// </summary>
    [ProtoMember(38)]
    public int MaxLiLian { get; set; }

    /// <summary>
    /// 社团捐赠
    /// </summary>
    [ProtoMember(42)]
    public List<string> SociatyDonationIdList = new List<string>()
        {
         };


    /// <summary>
    /// 充值累计
    /// </summary>
    [ProtoMember(43)]
    public int TotalCharge { get; set; }

    /// <summary>
    /// 查看是否保存过新手指引
    /// </summary>
    [ProtoMember(44)]
    public Dictionary<string, string> SaveNewBiGuide { get; set; }

    /// <summary>
    /// 人物天赋等级
    /// </summary>
    [ProtoMember(45)]
    public int TalentLevel { get; set; }

    /// <summary>
    /// 人物社团名称
    /// </summary>
    [ProtoMember(47)]
    public string SociatyName { get; set; }

    /// <summary>
    /// 单笔消费钻石数
    /// </summary>
    [ProtoMember(48)]
    public int ConsumeDiamond { get; set; }

    /// <summary>
    /// 单笔消费钻石数达标次数
    /// </summary>
    [ProtoMember(49)]
    public int ConsumeDiamondCount { get; set; }

    /// <summary>
    /// 单笔充值钻石
    /// </summary>
    [ProtoMember(50)]
    public int SingleRechargeMoney { get; set; }

    /// <summary>
    /// 累计消费钻石
    /// </summary>
    [ProtoMember(51)]
    public int TotalUseDiamond { get; set; }

    /// <summary>
    /// 领悟点
    /// </summary>
    [ProtoMember(52)]
    public int Feats { get; set; }

    /// <summary>
    /// 杀气
    /// </summary>
    [ProtoMember(53)]
    public int Shas { get; set; }

    /// <summary>
    /// 开服领钻石
    /// </summary>
    [ProtoMember(54)]
    public int StartSevenDiamond { get; set; }


    /// <summary>
    /// 浅拷贝
    /// </summary>
    public object Clone()
    {
        // Shallow copy: lists and dictionaries such as BuyTimesRecordsDic are shared with the
        // clone.
        return this.MemberwiseClone();
    }

    /// <summary>
    /// 加入竞技场次数
    /// </summary>
    public int LeftJJCNum
    {
        // Remaining equals MaxTime − CurrentTime of the matching record, so MaxTime 5 with
        // CurrentTime 2 leaves 3. The indexer throws KeyNotFoundException when the record is
        // missing.
        get { return BuyTimesRecordsDic[BuyShopItemType.JJCNum].MaxTime - BuyTimesRecordsDic[BuyShopItemType.JJCNum].CurrentTime; }
    }

    /// <summary>
    /// 购买体力的最大次数
    /// </summary>
    public int MaxBuyFatigueNum
    {
        get { return BuyTimesRecordsDic[BuyShopItemType.BuyFatigue].MaxTime; }
    }

    /// <summary>
    /// 购买体力剩余次数
    /// </summary>
    public int LeftBuyFatigueNum
    {
        // Same remaining-count rule, applied to fatigue purchases.
        get { return BuyTimesRecordsDic[BuyShopItemType.BuyFatigue].MaxTime - BuyTimesRecordsDic[BuyShopItemType.BuyFatigue].CurrentTime; }
    }

    /// <summary>
    /// 购买银币最大次数
    /// </summary>
    public int MaxBuyMoneyNum
    {
        get { return BuyTimesRecordsDic[BuyShopItemType.BuyCoin].MaxTime; }
    }

    /// <summary>
    /// 剩余购买银币次数
    /// </summary>
    public int LeftBuyMoneyNum
    {
        // Same remaining-count rule, applied to coin purchases.
        get { return BuyTimesRecordsDic[BuyShopItemType.BuyCoin].MaxTime - BuyTimesRecordsDic[BuyShopItemType.BuyCoin].CurrentTime; }
    }

    /// <summary>
    /// 剩余单抽次数
    /// </summary>
    public int LeftDateTime
    {
        // Same remaining-count rule, applied to the ShaoDanNum record.
        get { return BuyTimesRecordsDic[BuyShopItemType.ShaoDanNum].MaxTime - BuyTimesRecordsDic[BuyShopItemType.ShaoDanNum].CurrentTime; }
    }

    /// <summary>
    /// 当前最大抽卡次数
    /// </summary>
    public int MaxLeftDateTime
    {
        get { return BuyTimesRecordsDic[BuyShopItemType.ShaoDanNum].MaxTime; }
    }
}

/// <summary>
/// CurrentTime counts uses so far and MaxTime is the cap; ShopConfig.currPrice prices the next
/// purchase from CurrentTime.
/// </summary>
[ProtoContract]
public class BuyTimesRecord
{
    [ProtoMember(1)]
    public int CurrentTime;

    [ProtoMember(2)]
    public int MaxTime;

}
