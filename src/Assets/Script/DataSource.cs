/*
 * Holds the game's shared run state in static fields, together with fixed battle tuning values,
 * and turns server reward data into the drop list that the drop display classes read.
 * GetFightReward builds DropFightCard entries from each reward dictionary and counter and passes
 * each one to AddDropFight, which merges entries by strName. GetTempRoleInfo fills TempRoleInfo,
 * LvUpCount, GetExp and UseExp from CurrentEnemyZhen, BossExp and the role held by UIDataManager.
 * Every member is static, so values carry over between battles until code resets them, as
 * ClearDropFightCards does for the drop list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 本类作用:存放游戏内的各项运行数据
/// </summary>
public static class DataSource
{
    /// <summary>
    /// boss战金币奖励的数量
    /// </summary>
    public static int BossCoin = 0;
    /// <summary>
    /// boss战经验奖励
    /// </summary>
    public static int BossExp = 0;
    /// <summary>
    /// 副本移动武将动画速度
    /// </summary>
    public static Vector3 GoFightSpeed = new Vector3(13, 0, 0);
    /// <summary>
    /// 卡牌技能放提高大小
    /// </summary>
    public static float SkillScale = 1.2f;
    /// <summary>
    /// 卡牌放技能前走速度
    /// </summary>
    public static float GoFillSpeed = 17;
    /// <summary>
    /// 卡牌攻击结束后跟着场景移动速度 
    /// </summary>
    public static float TeamMoveSpeed = 20;
    /// <summary>
    /// 战斗中人物动画的最大的速度
    /// </summary>
    public static float MaxAnimationSpeed = 2.2f;
    /// <summary>
    /// 副本最后结算升级的经验值
    /// </summary>
    public static double GetExp = 0;
    /// <summary>
    /// 副本最后结算升级的经验值
    /// </summary>
    public static double UseExp = 0;
    /// <summary>
    /// 职业克制系数10%
    /// </summary>
    public static int ProfessionOverValue = 10;
    /// <summary>
    /// 战斗中的随机种子
    /// </summary>
    public static System.Random RandomValue = new System.Random(0);
    /// <summary>
    /// 战斗伤害的初始概率
    /// </summary>
    public static readonly int HurtRate_Fighter = 50;
    public static readonly int HurtRate_Ancher = 40;
    public static readonly int HurtRate_Wizard = 40;
    /// <summary>
    /// 基本状态效果持续时间都是8回合(BOSS战不生效)
    /// </summary>
    public static readonly int SkillBuffDuration = 8;
    /// <summary>
    /// 冰冻状态下移速-20%
    /// </summary>
    public static readonly float WalkSpeedAdd = 1.2f;
    /// <summary>
    /// 灼烧伤害：4%
    /// </summary>
    public static readonly int FireValue = 4;
    /// <summary>
    /// 麻痹伤害：40%
    /// </summary>
    public static readonly int ThunderValue = 40;
    /// <summary>
    /// 中毒伤害：30%
    /// </summary>
    public static readonly int PoisonValue = 30;
    /// <summary>
    /// 冰冻 4 回合
    /// </summary>
    public static readonly int IceDuration = 4;
    /// <summary>
    /// 灼烧 8 回合
    /// </summary>
    public static readonly int FireDuration = 8;
    /// <summary>
    /// 麻痹 8 回合
    /// </summary>
    public static readonly int ThunderDaration = 8;
    /// <summary>
    /// 中毒 8 回合
    /// </summary>
    public static readonly int PosionDuration = 8;
    /// <summary>
    /// boss模式的不同技能持续时间
    /// </summary>
    public static readonly int SkillDurationTime = 7;

    /// <summary>
    /// 是否爬塔赢了
    /// </summary>
    public static bool PataWin = false;
    /// <summary>
    /// 宝箱的开启数量
    /// </summary>
    public static int OpenTreasureNum = 0;
    /// <summary>
    /// 是否要等待开启宝箱再进行战斗
    /// </summary>
    public static bool BWaitToOpenTreasure = false;
    /// <summary>
    /// 爬塔模式副本时间
    /// </summary>
    public static float TimeValue = 0;
    /// <summary>
    /// 是否自动战斗
    /// </summary>
    public static bool BAutoFight = false;
    /// <summary>
    /// 重新拉取角色信息，例如爬塔，战斗奖励
    /// </summary>
    public static bool RefreshRoleInfo = false;
    /// <summary>
    /// 注销账号
    /// </summary>
    public static bool LoginOut = false;
    /// <summary>
    /// 根据品质获取图片名
    /// </summary>
    public static string GetImageInfo(int quality)
    {
        string imageName;
        // Qualities map to image names in pairs: 0 to 2 give "1", 3 and 4 give "2", 5 and 6 give
        // "3", 7 and 8 give "4", and 9 gives "5". Any other value, negatives included, returns
        // null, so callers must handle null. Unlike GetlvQuality, quality 0 gives an image here.
        switch (quality)
        {
            case 0:
                imageName = "1";
                break;
            case 1:
                imageName = "1";
                break;
            case 2:
                imageName = "1";
                break;
            case 3:
                imageName = "2";
                break;
            case 4:
                imageName = "2";
                break;
            case 5:
                imageName = "3";
                break;
            case 6:
                imageName = "3";
                break;
            case 7:
                imageName = "4";
                break;
            case 8:
                imageName = "4";
                break;
            case 9:
                imageName = "5";
                break;
            default:
                imageName = null;
                break;
        }
        return imageName;
    }

    /// <summary>
    /// 暂停副本
    /// </summary>
    public static void PauseGame()
    {
        // Nothing happens unless the GameManager field is set and its MyGameStart flag is true, so
        // a call made with no battle running returns without effect.
        if (GameManager != null && GameManager.MyGameStart)
        {
            GameManager.PauseTime();
        }
    }

    //当前敌人阵型
    public static ZhenConfig CurrentEnemyZhen = new ZhenConfig();
    //玩家当前阵容
    public static List<BattleConfig> CurrentPlyaerTeam = new List<BattleConfig>();
    //爬塔阵型
    public static List<ZhenConfig> PaTaZhenConfigs;
    /// <summary>
    /// 竞技场NPC阵营
    /// </summary>
    public  static Dictionary<int, HeroSimpleConfig> JjcCurrentEnemyZhen;
    /// <summary>
    /// 所有掉落的卡牌
    /// </summary>
    public static List<DropFightCard> DropFightCards = new List<DropFightCard>();
    /// <summary>
    /// 伤害BOSS的实际值
    /// </summary>
    public static double MakeDamageBoss = 0;
    /// <summary>
    /// BOSS战情况下的星级
    /// </summary>
    public static int Win_star = 0;
    /// <summary>
    /// 主将个人属性加成
    /// </summary>
    public static int LeaderValueCurrent = 0;

    /// <summary>
    /// 当前的BOSS
    /// </summary>
    public static HeroManager Boss;
    /// <summary>
    /// 是否显示宝箱
    /// </summary>
    public static bool Map_isShowCenter = false;
    /// <summary>
    /// 最后上一关的id
    /// </summary>
    public static int LastChapter = 0;
    /// <summary>
    /// 背水一战时需要特殊记录的物体
    /// </summary>
    public static GameObject SaveScence;
    public static GameObject Selector;
    /// <summary>
    /// 副本时的magager管理器
    /// </summary>
    public static GameManager GameManager;
    /// <summary>
    /// 预加载的父节点
    /// </summary>
    public static Transform PoolTransform;
    /// <summary>
    /// 活动战场结束界面显示的物品
    /// </summary>
    public static RewardForShow RewardForShow = new RewardForShow();
    /// <summary>
    /// 对话信息收纳
    /// </summary>
    public static Dictionary<string, NpcDialogConfig> DiaList = new Dictionary<string, NpcDialogConfig>();
    /// <summary>
    /// 活动战斗碎片掉落
    /// </summary>
    public static List<HeroConfig> DropFragment = new List<HeroConfig>();
    /// <summary>
    /// 阵型试炼种子关的士气
    /// </summary>
    public static int HpRecover_WinStep = 10;
    /// <summary>
    ///选人界面给其他界面留下的数据
    /// </summary>
    public static List<ZhenConfig> SelectLitmitDup = new List<ZhenConfig>();    
 

    public static Dictionary<int, List<LiLianCardInfoConfig>> LilianCardInfoConfig;   // 布阵练习

    /// <summary>
    /// 战场战斗用的数据
    /// </summary>
    public static Dictionary<int, HeroSimpleConfig> MyFieldEnemys;
    /// <summary>
    /// 战场的数字
    /// </summary>
    public static int Step;

    public static bool hasSelectServer = false;
    public static bool hasQUASALIALoginBack = false;

    public static float GetAttackRate(int i)
    {
        // Profession index 0, 1 and 2 select the fighter, archer and wizard attack rates, and any
        // other index falls back to the archer rate. All three rates are 3, so every index yields
        // 3.
        switch (i)
        {
            case 0:
                return AttackRate_Fighter;
            case 1:
                return AttackRate_Ancher;
            case 2:
                return AttackRate_Wizard;
        }

        return AttackRate_Ancher;
    }

    /// <summary>
    /// Merges a drop into DropFightCards by strName. Without bSingle the counts add up: an entry
    /// with count 3 plus a drop with count 2 gives 5. With bSingle, the matched entry's Singlecount
    /// is overwritten with the new count and its count is left alone. When a match is found, the
    /// incoming object is not stored, so its config references never reach the list.
    /// </summary>
    private static void AddDropFight(DropFightCard data, bool bSingle = false)
    {
        var bFind = false;
        // The scan goes on after the first match, so when several entries share a name, every one
        // of them is updated.
        for (int i = 0; i < DropFightCards.Count; i++)
        {
            if (DropFightCards[i].strName == data.strName)
            {
                if (bSingle)
                {
                    DropFightCards[i].Singlecount = data.count;

                }
                else
                {
                    DropFightCards[i].count += data.count;
                }
                bFind = true;
            }
        }
        if (!bFind)
        {
            // A new drop is stored by reference. For bSingle, the loop below finds that same
            // object and copies count into Singlecount, so a first talent-point drop of 5 gets
            // count 5 and Singlecount 5.
            DropFightCards.Add(data);
            if (bSingle)
                for (int i = 0; i < DropFightCards.Count; i++)
                {
                    if (DropFightCards[i] == data)
                        DropFightCards[i].Singlecount = data.count;
                }
        }
    }

    /// <summary>
    /// 新手引导判断
    /// </summary>
    public static bool XinShouStep1Finish = true;
    public static bool XinShouStep2Finish = true;
    public static bool XinShouStep3Finish = true;
    public static bool newguide = false;

    public static int newstep = 0;

    /// <summary>
    /// One line of the battle drop list. Type decides which of MyHeroConfig, zhuLingStoneConfig or
    /// MyEquipmentConfig GetFightReward fills; talent points, lilianbi, diamonds and Shas carry
    /// none of them. strName serves both as the icon or resource name and as the merge key in
    /// AddDropFight.
    /// </summary>
    public class DropFightCard
    {
        public enum RewaedType
        {
            None = 0,
            Card = 1, //卡牌
            Frag = 2,//碎片
            Soul = 3,//魂石
            TalentBook = 4,//天赋书
            FriendShip = 5,//羁绊
            TalentPoint = 6,//天赋点
            Stone = 7,//将印石
            LiLianbi = 8, //历练币
            Diamond = 9, //宝石
            Equip = 10,//装备
            EquipFrag = 11,//装备碎片
            Shas = 12, //星君令
        }


        public RewaedType Type;
        public string strName;

        public int count; //重复次数
        /// <summary>
        /// Set only for entries added with bSingle (talent points, diamonds, Shas), and it holds
        /// the latest single amount rather than a running total.
        /// </summary>
        public int Singlecount;
        /// <summary>
        /// GetFightReward sets this to 0 for every soul stone.
        /// </summary>
        public int County;  //魂石的等阶
        public HeroConfig MyHeroConfig;//卡牌数据
        public ZhuLingStoneConfig zhuLingStoneConfig;//灵魂石数据
        public EquipmentConfig MyEquipmentConfig;//装备

    }

    /// <summary>
    /// 武将前后位置，
    /// </summary>
    public static readonly float Dis_Front = 10;
    public static readonly float Dis_Middle = 21;
    public static readonly float Dis_Back = 33;

    /// <summary>
    /// 战斗中模型放大缩小值，完全待定值
    /// </summary>
    public static readonly float ModleDes = 0.9f, ModleAdd = 1.3f;

    //战场数据初始攻击速度
    public static readonly float AttackRate_Fighter = 3;
    public static readonly float AttackRate_Ancher = 3;
    public static readonly float AttackRate_Wizard = 3;

    public static bool AnimationTimeNor = true;

    public static void GetTempRoleInfo( RoleInfo info)
    {
        // Compares the post-battle role info with the role UIDataManager still holds. If info is
        // null or its level is lower, the level-up data is dropped: TempRoleInfo becomes null and
        // GetExp becomes 0, while UseExp and LvUpCount keep their previous values.
        if(info == null || info.Level < UIDataManager.Instance.role.RoleInfo.Level)
        {
            TempRoleInfo = null;
            GetExp = 0;
        }
        else
        {
            TempRoleInfo = info;
            // Levels gained: going from 10 to 12 gives 2, and equal levels give 0.
            LvUpCount = TempRoleInfo.Level - UIDataManager.Instance.role.RoleInfo.Level;
            // Experience comes from the enemy formation, or 0 when it is null. The next line
            // clamps negative values to 0, and its cast to float rounds very large doubles to
            // float precision.
            GetExp = CurrentEnemyZhen == null ? 0 : CurrentEnemyZhen.Exp;
            GetExp = Mathf.Max(0, (float)GetExp);
            // These values come from the UIDataManager role, not from info, so newBattleWin
            // receives the level and leadership held before that role is replaced.
            newBattleWin.Instance.CurLevel = UIDataManager.Instance.role.RoleInfo.Level;
            newBattleWin.Instance.Curleader = UIDataManager.Instance.role.RoleInfo.Leadership;
            // In BOSS mode BossExp replaces the formation experience after the clamp, so BossExp
            // is used as it is, without clamping.
            if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
                GetExp = BossExp;
            if (LvUpCount > 0)
            {
                // After a level-up, UseExp is the experience still missing from the current level:
                // LvExp 500 and Exp 420 give 80. Without a level-up, the whole GetExp is used.
                UseExp = (UIDataManager.Instance.role.RoleInfo.LvExp - UIDataManager.Instance.role.RoleInfo.Exp);
            }
            else
            {
                UseExp = GetExp;
            }
        }    
    }

    /// <summary>
    /// 透出升级数据
    /// </summary>
    public static RoleInfo TempRoleInfo;
    /// <summary>
    /// 升级的级数
    /// </summary>
    public static int LvUpCount;


    /// <summary>
    /// 爬塔的天赋点数
    /// </summary>
    public static  int PaTaTianFuCount = 0;
    /// <summary>
    /// 是否有援军进入战场
    /// </summary>
    public static bool HasAidHero = false;
    /// <summary>
    /// 是否有友军进入战场
    /// </summary>
    public static bool HasFriendHero = false;
    /// <summary>
    /// 战场结束得到的羁绊
    /// </summary>
    public static int AddFriendShip = 0;
    /// <summary>
    /// 援军的roleID
    /// </summary>
    public static string AidHeroRoleId = "-1";
    /// <summary>
    /// 获取副本胜利奖励卡牌碎片等物品
    /// </summary>
    /// <param name="reward"></param>
    public static void GetFightReward(RewardForShow reward, bool btianfudian = false)
    {
        // Outside INFINITI mode the list starts empty, so it holds one battle's rewards. In
        // INFINITI mode drops from successive calls accumulate and merge by name.
        if (GameManager.GAMEMODE != GameManager.GameMODE.INFINITI)
        {
            DropFightCards.Clear();
        }
        if (reward.CardDic != null)
        foreach (var i in reward.CardDic)
        {
            // Card keys have the form name,quality with a single-digit quality. "X,4" passes; keys
            // with no comma, with a quality such as "10", or with a non-digit such as "a" are
            // skipped.
            if (string.IsNullOrEmpty(i.Key)) continue;
            string [] name = i.Key.Split(',');
            if (name.Length < 2) continue;
            if (name[1].Length > 1) continue;
            if (!Char.IsDigit(name[1][0])) continue;

            var info = UIDataManager.Instance.GetHeroBaseConfigByName(name[0]);
            // The checks above leave exactly one digit, so quality is 0 to 9 here.
            short quality = System.Convert.ToInt16(name[1]);

            // Cards that Config.GetIsFirstCardName accepts are raised from quality 4 to 5, which
            // moves their icon tier from 2 to 3.
            if (Config.GetIsFirstCardName(info.BaseData.Name) && quality == 4)
            {
                quality = 5;
            }
          
            // The name joins "C", the hero config's _id and the GetlvQuality tier. For a hero
            // whose _id is 7 at quality 5 the tier is 3, giving "C73". Because tiers group
            // qualities in pairs, qualities 3 and 4 of one hero share a name and merge in
            // AddDropFight.
            string iconName = "C"+ info._id + GetlvQuality(quality);
            //设置掉落的基本卡牌属性

            HeroSimpleConfig d = info.CardsToSimple();
            // The dropped quality replaces the base quality before the HeroConfig is built, so the
            // stored config shows the dropped quality.
            d.Quality = quality;
            var dataManager = new DropFightCard();
            dataManager.count = i.Value;
            dataManager.strName = iconName;
            dataManager.Type = DropFightCard.RewaedType.Card;
            dataManager.MyHeroConfig = d.GetHeroConfigFromSimple(true);
            AddDropFight(dataManager, false);
        }

        if (reward.FragDic != null)
        foreach (var i in reward.FragDic)
        {
            if (string.IsNullOrEmpty(i.Key)) continue;
            var info = UIDataManager.Instance.GetHeroBaseConfigByName(i.Key);
            // Fragment names with no hero config are skipped.
            if (info == null) continue;

            HeroSimpleConfig d = info.CardsToSimple();
            // Fragment keys carry no quality, so the icon tier comes from the hero's base quality.
            int quality = d.Quality;
            //英雄碎片的名称
            string iconName = "C" + info._id + GetlvQuality(quality);

            var dataManager = new DropFightCard();
            dataManager.count = i.Value;
            dataManager.strName = iconName;
            dataManager.Type = DropFightCard.RewaedType.Frag;
            dataManager.MyHeroConfig = d.GetHeroConfigFromSimple(true);
            AddDropFight(dataManager, false);
        }

        //装备
        if (reward.EquipDic != null)
        foreach (var i in reward.EquipDic)
        {
            if (string.IsNullOrEmpty(i.Key)) continue;
            var dataManager = new DropFightCard();
            dataManager.count = i.Value;
            dataManager.strName = i.Key;
            dataManager.Type = DropFightCard.RewaedType.Equip;
            // The equipment key serves as the entry's strName and also as the lookup key into
            // DataReader.equipmentNameDic.
            dataManager.MyEquipmentConfig = DataReader.equipmentNameDic[i.Key];
            AddDropFight(dataManager, false);
        }

        if (reward.EquipFragDic != null)
        foreach (KeyValuePair<string, int> i in reward.EquipFragDic)
        {
            if (string.IsNullOrEmpty(i.Key)) continue;

            var dataManager = new DropFightCard();
            dataManager.count = i.Value;
            dataManager.strName = i.Key;
            dataManager.Type = DropFightCard.RewaedType.EquipFrag;
            // Equipment fragments are looked up in the same dictionary as whole equipment, using
            // their key.
            dataManager.MyEquipmentConfig = DataReader.equipmentNameDic[i.Key];
            AddDropFight(dataManager, false);
        }
        if (reward.ZhuLingStoneList != null)
        foreach (var i in reward.ZhuLingStoneList)
        {
            if (string.IsNullOrEmpty(i.Key)) continue;
            var c = UIDataManager.Instance.GetZhuLingConfig(i.Key);

            string iconName = string.Empty;
            int county = 0;
            // Soul stone entries are named "NoteLingSprite" followed by the config _id, and their
            // County stays 0.
            iconName = "NoteLingSprite" + c._id;

            var dataManager = new DropFightCard();
            dataManager.count = i.Value;
            dataManager.strName = iconName;
            dataManager.Type = DropFightCard.RewaedType.Soul;
            dataManager.County = county;
            dataManager.zhuLingStoneConfig = c;
            DropFightCard at = dataManager;
            AddDropFight(at, false);
            Debug.Log("[dbg:g]灵魂石" + at.strName + "         count:" + at.count);
        }
        // Talent points are added only when SP is non-zero and btianfudian is false. They use
        // bSingle, and each amount is also added to PaTaTianFuCount, so two calls with SP 3 raise
        // that counter by 6.
        if (reward.SP != 0 && !btianfudian)
        {
            var dataManager = new DropFightCard();
            dataManager.strName = "tianfudian";
            dataManager.Type = DropFightCard.RewaedType.TalentPoint;
            dataManager.count = reward.SP;
            DropFightCard at = dataManager;

            AddDropFight(at, true);
            PaTaTianFuCount += at.count;
        }


        // Lilianbi come from the current enemy formation, not from reward, so they are added
        // whenever that formation has a non-zero Lilian value.
        if (CurrentEnemyZhen != null && CurrentEnemyZhen.Lilian != 0)  //历练币掉落
        {
            var dataManager = new DropFightCard();
            dataManager.count = CurrentEnemyZhen.Lilian;
            dataManager.strName = "lilianbi";
            dataManager.Type = DropFightCard.RewaedType.LiLianbi;
            DropFightCard at = dataManager;
            AddDropFight(at, false);
        }

        //需要展示的物品
        if (reward.Diamond > 0 && !btianfudian)
        {
            // Like talent points, diamonds are left out when btianfudian is true, and only
            // positive amounts count.
            var dataManager = new DropFightCard();
            dataManager.count = reward.Diamond;
            dataManager.Type = DropFightCard.RewaedType.Diamond;
            dataManager.strName = "new_yuanbao";
            DropFightCard at = dataManager;
            AddDropFight(at, true);
        }

        // Shas ignore btianfudian and use bSingle, so their entry's Singlecount holds the latest
        // amount.
        if (reward.Shas > 0)
        {
            var dataManager = new DropFightCard();
            dataManager.count = reward.Shas;
            dataManager.Type = DropFightCard.RewaedType.Shas;
            dataManager.strName = "xingjunling";
            DropFightCard at = dataManager;
            AddDropFight(at, true);
        }
    }

    public static int GetlvQuality(int quality)
    {
        // Groups qualities in pairs into icon tiers: 1 and 2 give 1, 3 and 4 give 2, 5 and 6 give
        // 3, 7 and 8 give 4, and 9 gives 5. Any other value, 0 included, returns 0.
        switch (quality)
        {
            case 1:
                return 1;
            case 2:
                return 1;
            case 3:
                return 2;
            case 4:
                return 2;
            case 5:
                return 3;
            case 6:
                return 3;
            case 7:
                return 4;
            case 8:
                return 4;
            case 9:
                return 5;
        }
        return 0;
    }

    //释放掉落的卡数据
    public static void ClearDropFightCards()
    {
        // Empties the shared list that DropCardsManager and DropBigCardsManager read.
        DropFightCards.Clear();
    }

}
