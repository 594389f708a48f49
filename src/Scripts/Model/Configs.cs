/*
 * Holds the protobuf-net data classes for stages, drops, levels, card prices, charges, talents,
 * friends, fragments, tasks, login rewards, stage records, arena saves, notices and card
 * collections, and the small amount of logic they carry. TalentConfig turns its effect list into
 * an AddEffectConfig by reflection, and AddEffectConfig's + operator sums two of those field by
 * field. TaskTableConfig parses its condition text into a TaskPermitConfig on first access and
 * caches it. StageClearRecordConfig stores stars and remaining attempts under the key
 * chapter*100+stage. RoleDailyLoginRewRecordConfig packs month, day and day count into one int.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Object = System.Object;
using System.Xml.Serialization;

/// <summary>
/// 使用卡牌
/// </summary>
[ProtoBuf.ProtoContract]
public class UseCards1
{
    /// <summary>
    /// 卡牌名字
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public string MajorCard;

    /// <summary>
    /// 卡牌名字
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<string> MaterialCards;

    [ProtoBuf.ProtoMember(3)]
    public int Type;
}


/// <summary>
/// The ProtoMember numbers are protobuf wire tags, so changing or reusing a tag on any class here
/// stops existing encoded data from being read back into the right field.
/// </summary>
[ProtoBuf.ProtoContract]
public class ZhenConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public int Chapter;

    [ProtoBuf.ProtoMember(3)]
    public int Stage;

    [ProtoBuf.ProtoMember(4)]
    public List<HeroWaveConfig> Waves;

    /// <summary>
    /// Has no ProtoMember, so protobuf-net never encodes it; it is only filled in memory.
    /// </summary>
    public List<TestHeroWaveConfig> TestWaves;

    [ProtoBuf.ProtoMember(5)]
    public int Exp;

    [ProtoBuf.ProtoMember(6)]
    public int Coin;

    [ProtoBuf.ProtoMember(7)]
    public int Fatigue;

    [ProtoBuf.ProtoMember(8)]
    public int Star;

    [ProtoBuf.ProtoMember(9)]
    public string NPCid;

    [ProtoBuf.ProtoMember(10)]
    public string Name;

    [ProtoBuf.ProtoMember(11)]
    public int QualityIndex;

    [ProtoBuf.ProtoMember(12)]
    public string Describest;

    [ProtoBuf.ProtoMember(13)]
    public string Cyclest;

    [ProtoBuf.ProtoMember(14)]
    public int Diamond;

    /// <summary>
    /// 历练点
    /// </summary>
    [ProtoBuf.ProtoMember(15)]
    public int Lilian;

    /// <summary>
    /// This field and MatCardDrop have no ProtoMember, so they are lost on an encode and decode
    /// round trip.
    /// </summary>
    public string MatCardHeardSt;

    public bool MatCardDrop;

    /// <summary>
    /// 通关时间（秒）
    /// </summary>
    [ProtoBuf.ProtoMember(16)]
    public int LastTime;

    /// <summary>
    /// 掉落配置
    /// </summary>
    [ProtoBuf.ProtoMember(17)]
    public DropConfig Drop;

    /// <summary>
    /// 剩余通关次数
    /// </summary>
    [ProtoBuf.ProtoMember(18)]
    public int LastNum;

    /// <summary>
    /// 总的通关次数
    /// </summary>
    [ProtoBuf.ProtoMember(19)]
    public int AllNum;

    /// <summary>
    /// 挑战等级限制
    /// </summary>
    [ProtoBuf.ProtoMember(20)]
    public int LevelLimit;

    /// <summary>
    /// 除去稀有卡片的掉落
    /// </summary>
    [ProtoBuf.ProtoMember(21)]
    public DropConfig AllDropStr;

    [ProtoBuf.ProtoMember(22)]
    public ZhenType ZhenType;

    /// <summary>
    /// 时间跨度
    /// </summary>
    [ProtoBuf.ProtoMember(23)]
    public int ZhenTimeSpan;

    /// <summary>
    /// 该关卡的summin信息
    /// key为位置，value为敌人的名字，对应一个hero的name和header
    /// </summary>
    [ProtoBuf.ProtoMember(24)]
    public Dictionary<int, string> MoreInfos;

    /// <summary>
    /// Builds display heroes from the enemies of the final wave only; earlier waves are ignored.
    /// </summary>
    public List<HeroConfig> GetListHero()
    {
        List<HeroConfig> list = new List<HeroConfig>();
        // Waves must be non-null and non-empty; with zero waves the index Count - 1 is -1 and the
        // list indexer throws.
        HeroWaveConfig wave = this.Waves[this.Waves.Count - 1];
        // The dictionary keys are not used, and the order of the returned list follows the
        // dictionary's enumeration order.
        foreach (EnemyConfig item in wave.Heros.Values)
        {
            HeroConfig hero = item.EnemyToHero();
            // Replaces the converted hero's ShowValue with the one from the base hero config of
            // the same name, so every enemy name must resolve through UIDataManager.
            hero.BaseData.ShowValue = UIDataManager.Instance.GetHeroBaseConfigByName(hero.Name).BaseData.ShowValue;
            list.Add(hero);
        }
        return list;
    }

}

//Drop配置
[ProtoBuf.ProtoContract]
public class DropConfig : ConfigBaseItem
{
    /// <summary>
    /// 掉落的内容
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string DropStForShow;
}
#region HeroBattle


[ProtoBuf.ProtoContract]
public class HeroWaveConfig
{
    /// <summary>
    /// 一组组敌人
    /// string 为老名字
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public Dictionary<string, EnemyConfig> Heros;

}
/// <summary>
/// Not a ProtoContract, so protobuf-net does not serialize it; it pairs with ZhenConfig.TestWaves.
/// </summary>
public class TestHeroWaveConfig
{
    /// <summary>
    /// 一组组武将
    /// </summary>
    public Dictionary<string, HeroConfig> Heros;
}
#endregion HeroBattle


#region Role
//等级信息
[ProtoBuf.ProtoContract]
public class LevelDataConfig : ConfigBaseItem
{
    /// <summary>
    /// 当前等级(包含1-20级)
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int Level;

    /// <summary>
    /// 当前等级升级需求的累计经验
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<int> LevelUpExp;

    /// <summary>
    /// 当前等级升级需求的累计经验
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public List<int> SacrificeExp;


    /// <summary>
    /// 升级需要花费的金币
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public List<int> LevelUpCost;

}
//购买卡牌的消耗价格
[ProtoBuf.ProtoContract]
public class GetNewCardPriceConfig : ConfigBaseItem
{
    /// <summary>
    /// 类型名字
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string Name;

    /// <summary>
    /// 价格
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int Price;

    [ProtoBuf.ProtoMember(4)]
    public UnitType Unit;

    /// <summary>
    /// 卡牌的名称
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public string HeroName;

    /// <summary>
    /// 获得的类型（购买的碎片或者卡牌）
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public GetNewCardType NewCardType;

}


/// <summary>
/// Tag 5 is skipped; new fields should take unused tags rather than reuse existing ones.
/// </summary>
[ProtoBuf.ProtoContract]
public class WinInfo
{
    [ProtoBuf.ProtoMember(1)]
    public int Chapter;

    [ProtoBuf.ProtoMember(2)]
    public int Stage;

    [ProtoBuf.ProtoMember(3)]
    public int Star;

    /**星级记录*/
    [ProtoBuf.ProtoMember(4)]
    public int Count;

    [ProtoBuf.ProtoMember(6)]
    public string TeamerId;
}

/// <summary>
/// Marked as a contract but none of its fields carry ProtoMember, so protobuf-net writes none of
/// them.
/// </summary>
[ProtoBuf.ProtoContract]
public class CardInfo
{
    public string Name;

    public int Quality;

    public int Level;
}

#endregion




#region Charge
/// <summary>
/// Tag 10 is skipped between ItemIco and FirstDes.
/// </summary>
[ProtoBuf.ProtoContract]
public class ChargeConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public int money;

    [ProtoBuf.ProtoMember(3)]
    public int diamond;

    [ProtoBuf.ProtoMember(4)]
    public int gift;

    /// <summary>
    /// 礼包数量
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public int GiftCount;

    [ProtoBuf.ProtoMember(6)]
    public int IsFirstGift;

    [ProtoBuf.ProtoMember(7)]
    public string Name;

    /// <summary>
    /// 内容介绍
    /// </summary>
    [ProtoBuf.ProtoMember(8)]
    public string ItemInfo;
    /// <summary>
    /// 道具图标
    /// </summary>
    [ProtoBuf.ProtoMember(9)]
    public string ItemIco;

    /// <summary>
    /// 首冲双倍活动描述
    /// </summary>
    [ProtoBuf.ProtoMember(11)]
    public string FirstDes;

    /// <summary>
    /// 商店显示
    /// </summary>
    [ProtoBuf.ProtoMember(12)]
    public int ShowType;

    /// <summary>
    /// 购买限制
    /// </summary>
    [ProtoBuf.ProtoMember(13)]
    public int BuyLimit;

    /// <summary>
    /// 联想的id
    /// </summary>
    [ProtoBuf.ProtoMember(14)]
    public int LianXiangId;

    /// <summary>
    /// 美元
    /// </summary>
    [ProtoBuf.ProtoMember(15)]
    public double Dollar;
}
#endregion Charge

#region Talent
[ProtoBuf.ProtoContract]
public class TalentConfig : ConfigBaseItem
{
    /// <summary>
    /// 天赋名字
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string Name;

    /// <summary>
    /// 天赋所需金币
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int Coin;

    /// <summary>
    /// 天赋所需sp
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public int SP;

    [ProtoBuf.ProtoMember(5)]
    public List<EffectAdd> EffectAddList;

    /// <summary>
    /// Keeps EffectAddList non-null for a talent created with no effects, so GetAddEffect then
    /// returns an all-zero config instead of throwing.
    /// </summary>
    public TalentConfig()
    {
        this.EffectAddList = new List<EffectAdd>();
    }


    /// <summary>
    /// 根据天赋配置获取额外的属性添加配置
    /// </summary>
    /// <returns></returns>
    public AddEffectConfig GetAddEffect()
    {
        // Each AddEffect enum value is used as a field name: its ToString text must exactly match
        // a public field of AddEffectConfig. If it does not, GetField returns null and SetValue
        // throws. An entry whose enum name is AddAttack with Value 5 sets AddAttack to 5. If two
        // entries name the same field, the later one overwrites the earlier one instead of adding
        // to it.
        AddEffectConfig addEffect = new AddEffectConfig();
        Type AddEffectConfigType = addEffect.GetType();
        foreach (EffectAdd item in this.EffectAddList)
        {
            AddEffectConfigType.GetField(item.AddEffect.ToString()).SetValue(addEffect, item.Value);
        }
        return addEffect;
    }
}
[ProtoBuf.ProtoContract]
public class EffectAdd
{
    [ProtoBuf.ProtoMember(1)]
    public AddEffect AddEffect;

    [ProtoBuf.ProtoMember(2)]
    public double Value;
}
//额外属性配置
public class AddEffectConfig
{
    /// <summary>
    /// Every field is a double, which GetAddEffect and operator + rely on. A new field added here
    /// must also be a double, or the reflection in those methods will fail.
    /// </summary>
    public double AddAttack;
    public double AddLife;
    public double AddMethod;
    public double AddDefense;
    public double AddDodge;
    public double AddCrit;
    public double AddHit;
    public double AddAntiknock;
    public double AddSunderArmor;
    public double AddAbsorption;

    public double AddAttackPpercentage;
    public double AddLifePpercentage;
    public double AddMethodPpercentage;
    public double AddDefensePpercentage;
    public double AddDodgePpercentage;
    public double AddCritPpercentagePpercentage;
    public double AddHitPpercentage;
    public double AddAntiknockPpercentage;
    public double AddSunderArmorPpercentage;
    public double AddAbsorptionPpercentage;
    public double AddRecoveryPpercentage;
    /// <summary>
    /// Because every field is a double, this shallow copy is fully independent of the original.
    /// Clone the left operand before using + when the original must stay unchanged.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }



    /// <summary>
    /// 重载加法，这样能方便的往类中添加新的字段。利用反射实现获取字段，然后进行加法
    /// </summary>
    /// <param name="OldEffect"></param>
    /// <param name="NewEffect"></param>
    /// <returns></returns>
    public static AddEffectConfig operator +(AddEffectConfig OldEffect, AddEffectConfig NewEffect)
    {
        // Mutates and returns OldEffect itself rather than a new object, so a + b changes a. Both
        // operands must be non-null. Fields are taken from OldEffect's runtime type.
        Type type1 = OldEffect.GetType();
        Type type2 = NewEffect.GetType();
        foreach (System.Reflection.FieldInfo field in type1.GetFields())
        {
            // Each boxed double is turned into text and parsed back before adding. With
            // OldEffect.AddLife = 10 and NewEffect.AddLife = 2.5, OldEffect.AddLife becomes 12.5.
            double value1 = double.Parse(field.GetValue(OldEffect).ToString());
            double value2 = double.Parse(field.GetValue(NewEffect).ToString());
            field.SetValue(OldEffect, (value1 + value2));
        }
        return OldEffect;
    }
}



[ProtoBuf.ProtoContract]
public class StarPasssConfig : ConfigBaseItem
{
    /// <summary>
    /// 章节
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int Chapter;

    /// <summary>
    /// 通关奖励
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<StarRewardWithVip> Rewards;

    /// <summary>
    /// 条件
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public int Condition;

}


/// <summary>
/// The tags start at 2; tag 1 is not used by this class.
/// </summary>
[ProtoBuf.ProtoContract]
public class StarRewardWithVip
{
    [ProtoBuf.ProtoMember(2)]
    public string Rewardst;

    [ProtoBuf.ProtoMember(3)]
    public int VipLevel;
}

#endregion

#region Friend
[ProtoBuf.ProtoContract]
public class FriendConfig : ConfigBaseItem
{
    /// <summary>
    /// 好友
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<string> Friends;

    /// <summary>
    /// 邀请
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<string> Invites;
    /// <summary>
    /// Both lists start empty, so callers can add names without a null check when the object is
    /// built in code.
    /// </summary>
    public FriendConfig()
    {
        Friends = new List<string>();
        Invites = new List<string>();
    }
}

[ProtoBuf.ProtoContract]
public class FriendBag
{

    [ProtoBuf.ProtoMember(1)]
    public List<FriendInfo> Friends;

    [ProtoBuf.ProtoMember(2)]
    public List<FriendInfo> Invites;

    public FriendBag()
    {
        Friends = new List<FriendInfo>();
        Invites = new List<FriendInfo>();
    }
}

[ProtoBuf.ProtoContract]
public class FriendInfo
{
    /// <summary>
    /// 昵称
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public string Nick;

    /// <summary>
    /// 头部武将
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public HeroSimpleConfig HeadHero;

    /// <summary>
    /// 等级
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int Level;

    /// <summary>
    /// 玩家id
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string PlayID;

    /// <summary>
    /// 竞技场排名
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public int JjcRank;

    //关系（0，自己。1，好友。2，申请好友）

    public int relation;


    /// <summary>
    /// Builds a minimal Role for display: nick, id, level and head card id. The bag holds only the
    /// head hero. HeadHero must be non-null, since its _id is read.
    /// </summary>
    public static Role FriendInfoToRole(FriendInfo friendInfo)
    {
        Role role = new Role();
        role.Nick = friendInfo.Nick;
        role._id = friendInfo.PlayID;
        role.RoleInfo = new RoleInfo();
        role.RoleInfo.Level = friendInfo.Level;
        role.RoleInfo.HeadCardId = friendInfo.HeadHero._id;
        role.Bag = new List<HeroSimpleConfig>();
        role.Bag.Add(friendInfo.HeadHero);
        return role;
    }
}

#endregion

#region 碎片/秘籍
/// <summary>
/// Fields marked with ProtoMember are serialized, whether they are properties or fields. sortType
/// and the lowercase count have no tag, so they exist only in memory.
/// </summary>
[ProtoBuf.ProtoContract]
public class FragmentConfig : ConfigBaseItem
{
    /// <summary>
    /// 碎片名称
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string Name { get; set; }

    /// <summary>
    /// 经验生成武将碎片所需经验
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int Exp { get; set; }

    /// <summary>
    /// 合成数量
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public int CombineCount { get; set; }

    /// <summary>
    /// 需要合成的对象
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public string TargetHeroName { get; set; }

    [ProtoBuf.ProtoMember(6)]
    public string CardsName;

    [ProtoBuf.ProtoMember(7)]
    public int Quality;

    [ProtoBuf.ProtoMember(8)]
    public int Count { get; set; }

    /// <summary>
    /// 战斗结束获取碎片排序类型
    /// </summary>
    public DebrisCardSortType sortType;

    [ProtoBuf.ProtoMember(9)]
    public string ShowTips;

    /// <summary>
    /// 来源
    /// </summary>
    [ProtoBuf.ProtoMember(10)]
    public List<string> DropFromList = new List<string>();

    [ProtoBuf.ProtoMember(11)]
    public string ForeignName { get; set; }

    /// <summary>
    /// MemberwiseClone is shallow, so the clone and the original share the same DropFromList
    /// instance. Adding a source to one also shows up in the other.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Separate from the tagged Count property despite the similar name. Having no ProtoMember, it
    /// is not encoded, though Clone copies it.
    /// </summary>
    public int count;
}

[ProtoBuf.ProtoContract]
public class SkillLevelConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public int Level;

    [ProtoBuf.ProtoMember(3)]
    public int Coin;
}
#endregion

#region Task!


/// <summary>
/// Tags are sparse (2–5, 8, 10, 16); the gaps must not be filled with different meanings while old
/// data exists.
/// </summary>
[ProtoBuf.ProtoContract]
public class TaskTableConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public string Name { get; set; }

    [ProtoBuf.ProtoMember(3)]
    public string Describe { get; set; }

    [ProtoBuf.ProtoMember(4)]
    public string Premisest { get; set; }

    [ProtoBuf.ProtoMember(5)]
    public string Reward { get; set; }

    [ProtoBuf.ProtoMember(8)]
    public string TypeSt { get; set; }

    [ProtoBuf.ProtoMember(10)]
    public string CycleSt;

    [ProtoBuf.ProtoMember(16)]
    public int RewardIcon;

    /// <summary>
    /// Cache for Taskpermit. It is filled once and never cleared, so a later change to Premisest is
    /// not reflected in it.
    /// </summary>
    private TaskPermitConfig taskPermt;
    /// <summary>
    /// Parses Premisest on first read. If Premisest is null, the TaskPermitConfig constructor
    /// throws here, on every read, because nothing gets cached.
    /// </summary>
    public TaskPermitConfig Taskpermit 
    {
        get 
        {
            if (taskPermt == null)
            {
                taskPermt = new TaskPermitConfig(Premisest);
            }

            return taskPermt;
        }
    }

    /// <summary>
    /// Maps the category text to a number. The two cases "主线任务" and "支线任务" both give 0. Any other
    /// text, including a null TypeSt (which falls to default), throws.
    /// </summary>
    public int Type
    {
        get 
        {

            switch (TypeSt)
            {
                case "主线任务":
                    return 0;
                case "每日任务":
                    return 1;
                case "成就任务":
                    return 2;
                case "活动任务":
                    return 3;
                case "支线任务":
                    return 0;

                default:
                    throw new Exception("出现未处理的任务类型");
            }
        }
    }


    /// <summary>
    /// 深拷贝
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
        // Shallow copy: the clone shares the cached TaskPermitConfig with the original.
        return this.MemberwiseClone();
    }

}



/// <summary>
/// 任务完成条件实例
/// </summary>
public class TaskPermitConfig
{

    /// <summary>
    /// PermitType and TargetNum are set together by SerializeTarget. The parameterless constructor
    /// leaves them at their defaults.
    /// </summary>
    public PermitType PermitType;

    /// <summary>
    /// 可能是等级要求，可能是卡牌的数量要求，任务中配置
    /// </summary>
    public int TargetNum;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="permitSt"></param>
    public TaskPermitConfig(string permitSt)
    {

        // A null condition is logged and rejected before parsing, since Split would otherwise fail
        // on null.
        if (permitSt == null)
        {
            Log.Fatlin("任务完成条件为空");
            throw new Exception("任务完成条件为空");
        }
        SerializeTarget(permitSt);
    }

    public TaskPermitConfig()
    { }

    /// <summary>
    /// Splits on both ASCII and full-width parentheses and commas, dropping empty pieces. The first
    /// token chooses the condition type, and each type reads TargetNum from a fixed token position.
    /// For "主角(10)" the tokens are ["主角","10"], giving Level with TargetNum 10. An empty string
    /// leaves no tokens, so tempstr[0] throws. Too few tokens throws IndexOutOfRangeException, and
    /// a non-numeric target throws FormatException.
    /// </summary>
    public void SerializeTarget(string permitst)
    {

        //tempstr【0】为文本条件类型
        var tempstr = permitst.Split(new string[] { "(", ")", ",", "（", "）", "，" }, StringSplitOptions.RemoveEmptyEntries);


        //初始化条件类型

        switch (tempstr[0])
        {
            // Reads the fifth token, so this condition needs at least five pieces after splitting.
            case "强化":
                this.PermitType = PermitType.UpgradeCard;
                this.TargetNum = Convert.ToInt32(tempstr[4]);
                break;

            case "进化":
                this.PermitType = PermitType.Evolve;
                this.TargetNum = Convert.ToInt32(tempstr[3]);
                break;

            case "主角":
                this.PermitType = PermitType.Level;
                this.TargetNum = Convert.ToInt32(tempstr[1]);
                break;

            case "武将":
                this.PermitType = PermitType.GetHero;
                this.TargetNum = Convert.ToInt32(tempstr[3]);
                break;

            case "通关":
                this.PermitType = PermitType.Win;
                this.TargetNum = Convert.ToInt32(tempstr[3]);
                break;

            case "注灵":
                this.PermitType = PermitType.zhuling;
                TargetNum = Convert.ToInt32(tempstr[2]);
                break;

            // Matching is on the whole first token, so "通关副本数" never falls into the "通关" case
            // above.
            case "通关副本数":
                this.PermitType = PermitType.AllWin;
                this.TargetNum = Convert.ToInt32(tempstr[3]);
                break;

            case "天赋":
                this.PermitType = PermitType.Talent;
                TargetNum = Convert.ToInt32(tempstr[2]);
                break;

            case "抽卡":
                this.PermitType = PermitType.GetNewCard;
                TargetNum = Convert.ToInt32(tempstr[2]);
                break;

            // The token count picks the variant. Exactly three tokens, such as "竞技场(X,5)", gives
            // Jjc with target 5. Any other count, such as "竞技场(100)", gives JjcRank with target
            // 100.
            case "竞技场":
                if (tempstr.Count() == 3)
                {
                    this.PermitType = PermitType.Jjc;
                    TargetNum = Convert.ToInt32(tempstr[2]);
                }
                else
                {
                    this.PermitType = PermitType.JjcRank;
                    TargetNum = Convert.ToInt32(tempstr[1]);
                }
                break;

            case "爬塔":
                this.PermitType = PermitType.WinToFloor;
                this.TargetNum = Convert.ToInt32(tempstr[1]);
                break;
            case "公会":
                this.PermitType = PermitType.Sociaty;
                this.TargetNum = Convert.ToInt32(tempstr[1]);
                break;
            case "好友":
                this.PermitType = PermitType.Friend;
                this.TargetNum = Convert.ToInt32(tempstr[1]);
                break;
            case "购买体力":
                PermitType = PermitType.Fatigue;
                TargetNum = Convert.ToInt32(tempstr[1]);
                break;
            case "参与强敌":
                PermitType = PermitType.WinEnemy;
                TargetNum = Convert.ToInt32(tempstr[2]);
                break;
            case "参与限时":
                PermitType = PermitType.WinCycle;
                TargetNum = Convert.ToInt32(tempstr[1]);
                break;

            case "技能强化":
                PermitType = PermitType.SkillUpdateTimes;
                TargetNum = Convert.ToInt32(tempstr[1]);
                break;

            case "合成":
                PermitType = PermitType.Combin;
                TargetNum = Convert.ToInt32(tempstr[2]);
                break;

            case "技能":
                PermitType = PermitType.SkillUpdate;
                TargetNum = Convert.ToInt32(tempstr[2]);
                break;

            case "历练":
                PermitType = PermitType.Lilian;
                TargetNum = Convert.ToInt32(tempstr[1]);
                break;

            // A condition type with no case here makes the whole task config fail to load through
            // Taskpermit, so new condition texts need a case.
            default:
                throw new Exception("出现未处理任务类型");
        }



    }
}
#endregion


#region RoleTask

/// <summary>
/// task是常规的提交，点击领取后就会被删除
/// </summary>
[ProtoBuf.ProtoContract]
public class RoleTaskConfig
{

    [ProtoBuf.ProtoMember(3)]
    public Dictionary<int, List<TaskSimpleConfig>> CurrTaskList;

}

/// <summary>
/// 这个task是在taskplus上有过简化的
/// </summary>
[ProtoBuf.ProtoContract]
public class TaskSimpleConfig : ConfigBaseItem
{
    /// <summary>
    /// Progress toward the task's TaskPermitConfig.TargetNum; IsFinish holds its state.
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int CurrentCount;

    [ProtoBuf.ProtoMember(3)]
    public TaskTypeEnuem IsFinish;
}



#endregion

#region 登录奖励 Config


[ProtoBuf.ProtoContract]
public class DailyLoginRewardsConfig : ConfigBaseItem
{
    /// <summary>
    /// 奖励信息
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string RewardSt;

    /// <summary>
    /// 是否VIP可双倍领取
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int VipLevel;

    /// <summary>
    /// Has no ProtoMember, so it is not encoded and is set only in memory.
    /// </summary>
    public int day;

}

[ProtoBuf.ProtoContract]
public class RoleDailyLoginRewRecordConfig : ConfigBaseItem
{

    /// <summary>
    /// 领取每天的奖励记录
    /// key 为天数
    /// value 为这天领取的类型 
    /// 特别注意，连续登陆奖励中天数表示配置中谁使用
    ///           签到/全勤奖励中表示配置信息的该月份具体哪一天
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public Dictionary<int, DailyRewardType> DailiyRewRecordsDic = new Dictionary<int, DailyRewardType>();

    /// <summary>
    /// 领取奖励日期 年月日月日 idea : 签到日期大于月日说明跨年，使用年月日月日比较大小
    ///                         相等，未领那么领取  ， 相等，已领那么，去VIP
    ///                         小于，可领
    /// </summary>
    [ProtoBuf.ProtoMember(19)]
    public int RecordRewardDays { get; set; }

    /// <summary>
    /// Packs three numbers as month*10000 + day*100 + totalday. Month 3, day 15 and total 7 give
    /// 31507. day and totalday must each stay within 0–99, or they spill into the neighbouring
    /// part.
    /// </summary>
    public void SetRecordRewardDays(int month, int day, int totalday)
    {
        RecordRewardDays = month * (10000) + day * 100 + totalday;
    }

    public int GetRewardMonth()
    {
        // 31507 / 10000 = 3.
        return RecordRewardDays / 10000;
    }

    public int GetRewardDay()
    {
        // 31507 / 100 = 315, and 315 % 100 = 15.
        return RecordRewardDays / 100 % 100;
    }

    public int GetRewardTotalDay()
    {
        // 31507 % 100 = 7. A never-set value of 0 decodes as month 0, day 0, total 0.
        return RecordRewardDays % 100;
    }
}




#endregion

#region StageClearRecordConfig


[ProtoBuf.ProtoContract]
public class StageClearRecordConfig : ConfigBaseItem
{
    /// <summary>
    /// 战场通关记录(chapter*1000+stage#)（star#）
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public Dictionary<int, int> Records;

    ///<summary>
    ///剩余挑战记录次数(章节*1000 + 关卡#)(剩余挑战次数#)
    ///</summary>
    [ProtoBuf.ProtoMember(3)]
    public Dictionary<int, int> TimeRecords;

    /// <summary>
    /// Starts both dictionaries empty, so the lookups below work before any record is stored.
    /// </summary>
    public StageClearRecordConfig()
    {
        this.Records = new Dictionary<int, int>();
        this.TimeRecords = new Dictionary<int, int>();
    }

    /// <summary>
    /// Selects the stages of chapter 30 (keys 3000–3099) that have a star entry in Records, then
    /// adds num to their remaining attempts in TimeRecords. Key 3005 gives chapter 30, stage 5. A
    /// stage with attempts but no star record is skipped.
    /// </summary>
    public void AddFloorTimes(int num)
    {
        IEnumerable<int> temp = Records.Where(c => c.Key / 100 == 30).Select(c => c.Key);
        foreach (var item in temp.ToList())
        {
            int chapter = item / 100;
            int Stage = item % 100;
            int SaveTome = GetTimesByCS(chapter, Stage);
            // A negative num can drive the total below zero, which SetTimesByCS clamps to 0.
            SetTimesByCS(chapter, Stage, SaveTome + num);
        }
    }

    /// <summary>
    /// 获取某个星级
    /// </summary>
    /// <param name="chapter">章</param>
    /// <param name="stage">关</param>
    public int GetStarByCS(int chapter, int stage)
    {
        // The key is chapter*100+stage, so chapter 2, stage 7 maps to 207. stage must stay within
        // 0–99, or two different stages share a key. A missing stage reads as 0 stars.
        if (this.Records.ContainsKey(chapter*100+stage))
        {
            return this.Records[chapter * 100 + stage];
        }
        return 0;
    }

    /// <summary>
    /// 设置某一个关卡的星级
    /// </summary>
    /// <param name="chapter">章</param>
    /// <param name="stage">关</param>
    public void SetStarByCS(int chapter, int stage, int star)
    {
        // Always replaces the stored star value, even with a lower one; the caller decides whether
        // a new result is better.
        if (this.Records.ContainsKey(chapter * 100 + stage))
        {
            this.Records[chapter * 100 + stage] = star;
        }
        else 
        {
            this.Records.Add(chapter * 100 + stage, star);
        }
    }

    /// <summary>
    /// 获取剩余通关记录次数
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <returns></returns>
    public int GetTimesByCS(int chapter, int stage)
    {
        if (this.TimeRecords.ContainsKey(chapter * 100 + stage))
        {
            return this.TimeRecords[chapter * 100 + stage];
        }
        return 0;
    }

    /// <summary>
    /// 记录某个关卡的剩余挑战次数
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    public void SetTimesByCS(int chapter, int stage, int time)
    {
        // Clamps negatives to 0, so subtracting more attempts than remain leaves 0.
        if(time < 0)
        {
            time = 0;
        }
        if (this.TimeRecords.ContainsKey(chapter * 100 + stage))
        {
            this.TimeRecords[chapter * 100 + stage] = time;
        }
        else
        {
            this.TimeRecords.Add(chapter * 100 + stage, time);
        }
    }

    /// <summary>
    /// 为副本增加次数
    /// </summary>
    public void AddTimesForFloor(int Num)
    {
        // Unlike AddFloorTimes, this walks TimeRecords itself, so only chapter 30 stages that
        // already have an attempt entry are raised.
        IEnumerable<int> list = TimeRecords.Where(c => c.Key / 100 == 30).Select(c => c.Key);
        // ToList takes a snapshot first. SetTimesByCS writes into TimeRecords, and enumerating
        // that dictionary while changing it would throw.
        foreach (int item in list.ToList())
        {
            int time = this.GetTimesByCS(item / 100, item % 100) + Convert.ToInt32(Num);
            this.SetTimesByCS(item / 100, item % 100, time);
        }
    }

    /// <summary>
    /// 获取某一章的总星级
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public int GetStarsByChapter(int chapter)
    {
        // Sums the stars of every key whose chapter part matches. With Records {101:3, 102:2,
        // 201:1}, chapter 1 gives 3 + 2 = 5. An unplayed chapter gives 0.
        List<int> list = this.Records.Keys.ToList().FindAll(c => c / 100 == chapter);
        int allStars = 0;
        foreach (int item in list)
        {
            allStars += this.Records[item];
        }
        return allStars;

    }

}


#endregion


#region JjcSave


[ProtoBuf.ProtoContract]
public class JjcSaveConfig
{

    [ProtoBuf.ProtoMember(1)]
    public string mRoleID;

    [ProtoBuf.ProtoMember(2)]
    public string thisRoleID;

    [ProtoBuf.ProtoMember(3)]
    public int winNum;

    [ProtoBuf.ProtoMember(4)]
    public int Revenge;

    /// <summary>
    /// 昵称
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public string Nick;

    /// <summary>
    /// 加入时间
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public DateTime BeginTime;

    [ProtoBuf.ProtoMember(7)]
    public int jjcScore;
}


#endregion

#region 公告


[ProtoBuf.ProtoContract]
public class NoticeConfig : ConfigBaseItem
{
    /// <summary>
    /// 标题
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string Title { get; set; }

    /// <summary>
    /// 内容
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public string Content { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string Name { get; set; }

    /// <summary>
    /// 日期
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public string GitSt { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public int Type { get; set; }

    /// <summary>
    /// 展示时间
    /// </summary>
    [ProtoBuf.ProtoMember(7)]
    public string ShowDay { get; set; }

    /// <summary>
    /// Has no ProtoMember, so it is computed or set in memory and not encoded.
    /// </summary>
    public int LastDay { get; set; }

    /// <summary>
    /// 阅读状态
    /// </summary>
    [ProtoBuf.ProtoMember(8)]
    public bool IsRead { get; set; }

    /// <summary>
    /// 是否指定
    /// </summary>
    [ProtoBuf.ProtoMember(9)]
    public int IsOwnType { get; set; }

    /// <summary>
    /// 是否指定几个
    /// </summary>
    [ProtoBuf.ProtoMember(10)]
    public int IsNum { get; set; }

    /// <summary>
    /// 并列人员
    /// </summary>
    [ProtoBuf.ProtoMember(11)]
    public List<string> roleid;

    /// <summary>
    /// 删除标记
    /// </summary>
    [ProtoBuf.ProtoMember(12)]
    public bool IsDel { get; set; }
}


#endregion 公告


#region 武将界面Config

[ProtoBuf.ProtoContract]
public class CardCollectionConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public List<CardItemConfig> Cards;

    /// <summary>
    /// Stored separately from the per-card FightNum values; nothing here keeps it equal to their
    /// sum.
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public double TotalFightNum;
}

[ProtoBuf.ProtoContract]
public class CardItemConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public string Name;

    [ProtoBuf.ProtoMember(3)]
    public int Quality;

    [ProtoBuf.ProtoMember(4)]
    public int CardSeen;

    [ProtoBuf.ProtoMember(5)]
    public int Order;

    [ProtoBuf.ProtoMember(6)]
    public int IsShow;

    [ProtoBuf.ProtoMember(7)]
    public int IsCallBack;

    [ProtoBuf.ProtoMember(8)]
    public double FightNum;

    [ProtoBuf.ProtoMember(9)]
    public int Level;

    [ProtoBuf.ProtoMember(10)]
    public int SkillKillLevel;

    /// <summary>
    /// 注灵值等级
    /// </summary>
    [ProtoBuf.ProtoMember(11)]
    public int ZhuLingLevel;

}
#endregion
