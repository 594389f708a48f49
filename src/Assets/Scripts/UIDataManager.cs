/*
 * Holds the logged-in player's client-side state in one shared instance and answers UI questions
 * from it. The role setter fills any missing collections. InitBag then expands the role's simple
 * card list into full hero configs in Bag and reattaches the saved lineups to those Bag objects.
 * AddRewardData merges server reward replies into both the role and Bag and sends PureMVC
 * notifications so views redraw. Stage stars, stage info and the sociaty member list arrive
 * through callbacks, with waiting requests queued and results cached in dictionaries.
 * ClearAccountData resets the account-bound fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;

/// <summary>
/// 本地文件名字管理
/// </summary>
public class UIDataManager
{
	/// <summary>
	/// Mode picked on the main screen and stored in Battle_Type, which starts as Normal.
	/// </summary>
	public enum BattleType
	{
        Normal = 0,
        Hard = 1
	}
    //标记主界面选中玩法模式
    public BattleType Battle_Type = BattleType.Normal;
    public ShowCardConfig ShowCardConfig;
    /// <summary>
    /// 是否可以跳转任务界面
    /// </summary>
    public bool isTask;
    /// <summary>
    /// 直接跳转到新手任务中心
    /// </summary>
    public bool newUser;
    /// <summary>
    /// 跳转到任务章节
    /// </summary>
    public int taskChapter;
    //主界面钻石
    public int Diamond;
    //主界面金币
    public int Coin;
    //主界面经验
    public double Exp;
    
    /// <summary>
    /// 活动数据
    /// </summary>
    public List<ActivityConfig> activtyConfigList;

    /// <summary>
    /// 标记是否刚刚所在帮派发生变化
    /// </summary>
    public bool MoveToLastChapter = true;
    /// <summary>
    /// 单例
    /// </summary>
    /// <value>The instance.</value>
    public static UIDataManager Instance;

    /// <summary>
    /// Set to null by the sociatyConfig setter whenever a non-null sociaty is assigned.
    /// </summary>
    public List<SociatyApplyConfig> ApplySociatyList;
    /// <summary>
    /// 头像卡牌
    /// </summary>
    public HeroConfig HeadCard;
    /// <summary>
    /// 背包卡牌
    /// </summary>
    public List<HeroConfig> Bag;
    public long serverTicks;
    public long localTicks;
    public int LoginNum;
    public StageClearRecordConfig _stageClearRecord;
    public List<NoticeConfig> MailList;
    /// <summary>
    /// Created empty up front, unlike MailList, which starts null and is set back to null by
    /// ClearAccountData.
    /// </summary>
    public List<NoticeConfig> NoticeList = new List<NoticeConfig>();
    public Dictionary<string, object> GuideDictionary;
    public List<EvolveCardCostConfig> evolveCostList;
    public List<ZhenConfig> activityDupList;
    /// <summary>
    /// Groups of limited-time stages; reduceLimitDupTime picks a group by the ZhenType of its first
    /// entry.
    /// </summary>
    public List<List<ZhenConfig>> litmitDupList;
    /// <summary>
    /// ClearAccountData clears this dictionary instead of replacing it, so any reference held
    /// elsewhere stays the same object.
    /// </summary>
    public Dictionary<string, CardItemConfig> cardCollectConfig = new Dictionary<string, CardItemConfig>();
    public ShopItemListConfig ShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> NewShopItemConfigDictionary;
    public ShopItemListConfig WinShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> WinShopItemConfigDictionary;
    public ShopItemListConfig LilianShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> LilianShopItemConfigDictionary;
    public ShopItemListConfig FriendShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> FriendnShopItemConfigDictionary;
    /// <summary>
    /// Backing fields for the user, role, friendBag and sociatyConfig properties; ClearAccountData
    /// writes them directly, so none of those setters' side effects run.
    /// </summary>
    private User mUser;
    private Role mRole;
    private FriendBag mFriendBag;
    private SociatyConfig mSociatyConfig;
    /// <summary>
    /// This role's own member entry, filled by the member-list callback in the sociatyConfig setter
    /// and cleared when the sociaty is set to null.
    /// </summary>
    public SociatyMemberConfig mSociatyMemberConfig;
    /// <summary>
    /// Full member list from that same callback; it keeps its old value until a new reply arrives.
    /// </summary>
    public List<SociatyMemberConfig> mSociatyMembers;
    public List<int> RewardChapterList;
    public RoleGetCardRecordConfig roleGetCardRecordConfig;
    public StrongEnemyCDConfig strongEnemyCDConfig;
    public Role AidRole;
    public List<StrongEnimyCreateConfig> bossList;
    public RoleChargeRecordConfig roleChargeRecordConfig;
    public RoleDailyLoginRewRecordConfig roleDailyLoginRewRecordConfig;
    public List<FriendInfo> strangers;
    /// <summary>
    /// Recomputed from zero on each GetArenaZhenFighting call, so it only holds the last result.
    /// </summary>
    private double arenaZhenFighting;
    /// <summary>
    /// Six reusable slots built lazily by GetArenaBattleConfig; when lineups are loaded from file,
    /// this same list object is also stored as battleDic entry 2.
    /// </summary>
    private List<BattleConfig> arenaBattleConfig;
    /// <summary>
    /// Main and sub heroes of all lineups, rebuilt by BagDataChange and handed out by GetTeamCard.
    /// </summary>
    private List<HeroConfig> teamCardList;
    public int hardDouble = -1;

    /// <summary>
    /// 用户信息
    /// </summary>
    /// <value>The user.</value>
	public User user
	{
		get {
			return mUser;
		}
		set {
			// Assigning the reference already held returns early; otherwise the field is replaced
			// with no other effect.
			if(mUser==value) 
			{
				return;
			}
			mUser = value;
		}
	}

    /// <summary>
    /// 角色信息
    /// </summary>
    /// <value>The role.</value>
	public Role role
	{
		get {
			return mRole;
		}
		set {
            // The same role reference returns early, so the collection setup and the statistics
            // Init below run only when a different role is set.
            if (mRole == value)
            {
				return;
			}
			mRole = value;

            // A null role is stored but skips all setup, so code that reads role afterwards must
            // handle null.
            if (mRole == null)
            {
                return;
            }

            // Each missing collection is replaced by an empty one, which lets AddRewardData,
            // GetFragmentConut and the equipment helpers call Find, Add or AddRange on them
            // without null checks.
            if (mRole.Bag == null)
            {
                mRole.Bag = new List<HeroSimpleConfig>();
            }

            if (mRole.Fragments == null)
            {
                mRole.Fragments = new List<FragmentSimpleConfig>();
            }

            if (mRole.ZhuLingStone == null)
            {
                mRole.ZhuLingStone = new List<ZhuLingStoneConfig>();
            }
            if (mRole.AllEquipment == null) {
                mRole.AllEquipment = new List<EquipmentBag>();
            }
            if (mRole.AllEquipmentFragment == null) {
                mRole.AllEquipmentFragment = new List<EquipmentFragment>();
            }
            if (mRole.AllRewardList == null) {
                mRole.AllRewardList = new Dictionary<string, int>();
            }
			//统计相关
			Global.CurrentRole = value;
			// StatisticsManager.Init runs only after Global.CurrentRole has been pointed at the
			// new role.
			StatisticsManager.Instance.Init();
		}
	}
    public int qiRiDay = 1;
    public int DJDay = 1;
    public int singleDay = 1;
    /// <summary>
    /// 上次选择的章节
    /// </summary>
    public int chapterSelected = 1;
    /// <summary>
    /// 上次选择的地图id
    /// </summary>
    public int sectionSelected = 1;
    /// <summary>
    /// 判断是否拥有装备的列表
    /// </summary>
    public List<EquipmentConfig> hasEquip = new List<EquipmentConfig>();
    /// <summary>
    /// 好友信息
    /// </summary>
    /// <value>The friend bag.</value>
    public FriendBag friendBag
	{
		get{
			return mFriendBag;
		}
		// Unlike user and role, this setter has no same-value check, so every assignment, null
		// included, sends UPDATE_FRIEND.
		set {
			mFriendBag = value;
			Facade.Instance.SendNotification("UPDATE_FRIEND");
		}
	}

    public SociatyConfig sociatyConfig {
        get {
            return mSociatyConfig;
        }
        set {
            mSociatyConfig = value;

            // A sociaty loaded without SociatyScience gets an empty dictionary, so later lookups
            // need no null check.
            if (mSociatyConfig != null && mSociatyConfig.SociatyScience == null) {
                mSociatyConfig.SociatyScience = new Dictionary<string, int>();
            }

            // A non-null sociaty discards pending applications, and the member list is fetched
            // only when this role's member entry is not yet known; a null sociaty clears that
            // entry.
            if (value != null) {
                ApplySociatyList = null;
                if (mSociatyMemberConfig == null) {
                    // The request is asynchronous, so mSociatyMembers and mSociatyMemberConfig
                    // keep their old values until the callback runs. The role's entry is found by
                    // matching _id against role._id and is null if the role is not in the list.
                    Cmds1.HandleSociatyMemberList(mSociatyConfig._id, delegate(List<SociatyMemberConfig> data) {
                        mSociatyMembers = data;
                        mSociatyMemberConfig = data.Find(delegate (SociatyMemberConfig a) {
                            return a._id == role._id;
                        });
                    });
                }
            } else {
                mSociatyMemberConfig = null;
            }
        }
    }

    /// <summary>
    /// Scans Bag in order and stops at the first card that CardHasEquip flags or that has an evolve
    /// material from UITool.FindEvolveMaterial. An empty Bag gives false, and Bag must already be
    /// built by InitBag.
    /// </summary>
    public bool HasEvoleOrEquipCard() {
        for (int i = 0, imax = Bag.Count; i < imax; i++) {
            HeroConfig item = Bag[i];
            if (CardHasEquip(item)) {
                return true; 
            }
            // The out parameter has to be supplied, but only the returned hero decides the result.
            string materialId;
            HeroConfig hero = UITool.FindEvolveMaterial(item, out materialId);
            if (hero != null) {
                return true;
            }
        }
        return false;
    }

    #region 装备
    /// <summary>
    /// 卡牌有无可升级装备 或可进阶
    /// </summary>
    /// <returns><c>true</c> if this instance card has equip the specified hero; otherwise, <c>false</c>.</returns>
    /// <param name="hero">Hero.</param>
    public bool CardHasEquip(HeroConfig hero) {
        // 没出战，卡牌未达到橙卡，统帅值大于600 不做推荐
        if (hero.OnZhen == 0 || hero.LvData.Quality < 3 || hero.LvData.Leadership > 600) {
            return false;
        }
        // Slots are walked by index 0 to EquipmentCount-1, and each index is cast to
        // EquipmentType, so the enum order must match the slot order; a card with EquipmentCount 2
        // checks only the first two types.
        int maxCount = hero.LvData.EquipmentCount;
        if (maxCount > 0) {
            for (int i = 0; i < maxCount; i ++) {
                EquipmentType equipmentType = (EquipmentType)i;
                List<EquipmentBag> canWearList = this.GetCanWearEquipList(hero, equipmentType);
                if (canWearList.Count > 0) {
                    // Candidates are sorted with DataSort.SortEquipByForce and element 0 is
                    // compared. A hint is raised when the slot is empty or when the worn item's
                    // Force is below the Force of the first sorted candidate.
                    canWearList.Sort(DataSort.SortEquipByForce);
                    if (!hero.UseEquipment.ContainsKey(equipmentType) || hero.UseEquipment[equipmentType].GetEquipmentConfig().Force < canWearList[0].GetEquipmentConfig().Force) {
                        return true;
                    }
                }
                // Even without a better free item, the worn item still raises the hint when
                // EquipCanEvoLe finds its next tier reachable.
                if (hero.UseEquipment.ContainsKey(equipmentType) && EquipCanEvoLe(hero.UseEquipment[equipmentType])) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取可装备的装备
    /// </summary>
    /// <returns>The can wear equip list.</returns>
    public List<EquipmentBag> GetCanWearEquipList(HeroConfig hero, EquipmentType type) {
        // Keeps items of the given slot type that no card wears (UserCard null), whose Force is
        // not 1, and whose Character is 3 or equals the hero's BaseData.Character. FindAll returns
        // a new list, so sorting the result leaves role.AllEquipment in its own order.
        return role.AllEquipment.FindAll(delegate(EquipmentBag a) {
            return (a.GetEquipmentConfig().EquipmentType == type) && (a.UserCard == null) && (a.GetEquipmentConfig().Force != 1) &&
                (a.GetEquipmentConfig().Character == 3 || a.GetEquipmentConfig().Character == hero.BaseData.Character);
        });
    }
    /// <summary>
    /// 当前装备是否可装备
    /// </summary>
    /// <returns><c>true</c> if this instance equip can wear the specified eq; otherwise, <c>false</c>.</returns>
    /// <param name="eq">Eq.</param>
    public bool EquipCanWear(EquipmentBag eq) {
        // Only unworn items qualify. The result is true when some Bag card has the slot unlocked,
        // leaves it empty and matches on Character as in GetCanWearEquipList. For example, a slot
        // type whose enum value is 2 needs EquipmentCount of 3 or more.
        if (eq.UserCard == null) {
            List<HeroConfig> canEquipList = Bag.FindAll(delegate(HeroConfig a) {
                return a.LvData.EquipmentCount > (int)eq.GetEquipmentConfig().EquipmentType && !a.UseEquipment.ContainsKey(eq.GetEquipmentConfig().EquipmentType) 
                    && (eq.GetEquipmentConfig().Character == 3 || a.BaseData.Character == eq.GetEquipmentConfig().Character);
            });
            if (canEquipList.Count > 0) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 当前装备是否可进阶
    /// </summary>
    /// <returns><c>true</c> if this instance equip can evo le the specified eq; otherwise, <c>false</c>.</returns>
    /// <param name="eq">装备背包装备.</param>
    public bool EquipCanEvoLe(EquipmentBag eq) {
        // The item's table entry is looked up by name, and its Order field gives the id of the
        // next tier; an entry with no Order cannot evolve and yields false.
        EquipmentConfig sourceConfig = DataReader.GetEquipByName(eq.Name);
        if (sourceConfig != null && !string.IsNullOrEmpty(sourceConfig.Order)) {
            EquipmentConfig targerConfig = DataReader.GetEquipByID(sourceConfig.Order);
            // Fragment-built targets compare the length of the target's fragment list with
            // CombineCount, and a null list counts as zero.
            if (targerConfig.IsFragment == IsFragment.Yes) {
                int fregCount = targerConfig.fragment != null ? targerConfig.fragment.Count : 0;
                if (fregCount >= targerConfig.CombineCount) {
                    return true;
                }
            } else {
                // Material-built targets need each listed material's count to reach its required
                // Count, and the first short material returns false. An empty material list also
                // ends in false through the check after the loop.
                for (int i = 0, imax = targerConfig.SyntheticMaterialList.Count; i < imax; i++) {
                    var tmpStr = targerConfig.SyntheticMaterialList[i];
                    EquipmentConfig tmpEqClass = DataReader.GetEquipByID(tmpStr.Material);
                    if (tmpEqClass.count < tmpStr.Count) {
                        return false;
                    }
                }
                if (targerConfig.SyntheticMaterialList.Count > 0) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 当前装备是否获取到可进阶装备
    /// </summary>
    /// <returns><c>true</c> if this instance equip can get evo le material the specified eq; otherwise, <c>false</c>.</returns>
    /// <param name="eq">Eq.</param>
    public bool EquipCanGetEvoLeMaterial(EquipmentBag eq) {
        // Answers whether every missing material for the next tier can at least be farmed. The
        // item itself is skipped as a material, materials already held in enough quantity pass,
        // and a short material passes only when its earliest drop stage is cleared according to
        // UITool.IsLevelDupPass. A short material with no drop list returns false.
        EquipmentConfig sourceConfig = DataReader.GetEquipByName(eq.Name);
        if (sourceConfig != null && !string.IsNullOrEmpty(sourceConfig.Order)) {
            EquipmentConfig targerConfig = DataReader.GetEquipByID(sourceConfig.Order);
            for (int i = 0, imax = targerConfig.SyntheticMaterialList.Count; i < imax; i++) {
                var tmpStr = targerConfig.SyntheticMaterialList[i];
                EquipmentConfig tmpEqClass = DataReader.GetEquipByID(tmpStr.Material);
                if (tmpEqClass.Name == eq.Name) {
                    continue;
                }
                if (tmpEqClass.count < tmpStr.Count) {
                    if (tmpEqClass.DropFromList != null && tmpEqClass.DropFromList.Count > 0) {
                        // List.Sort reorders DropFromList in place on the config object. With
                        // SortDropFrom, element 0 becomes the drop stage with the smallest
                        // dash-stripped number.
                        tmpEqClass.DropFromList.Sort(SortDropFrom);
                        string dropChapter = tmpEqClass.DropFromList[0];
                        // Drop entries have the form chapter-section, so 3-5 gives chapter 3 and
                        // section 5; int.Parse throws on any other shape.
                        string[] chapSec = dropChapter.Split('-');
                        int chapter = int.Parse(chapSec[0]);
                        int section = int.Parse(chapSec[1]);
                        if (!UITool.IsLevelDupPass(chapter, section)) {
                            return false;
                        }
                    } else {
                        return false;
                    }
                }
            }
            // Reached when no material blocked, which includes a target with no materials listed.
            return true;
        }
        return false;
    }
    /// <summary>
    /// 对掉落名称排序
    /// </summary>
    /// <returns>The drop from.</returns>
    /// <param name="a">The alpha component.</param>
    /// <param name="b">The blue component.</param>
    private static int SortDropFrom(string a, string b) {
        // Compares two entries by removing the dashes and parsing what remains as one number. So
        // 3-5 becomes 35 and 2-12 becomes 212, which sorts after 35. A null on either side
        // compares as equal.
        if (a != null && b != null) {
            int tt1 = int.Parse((a.Replace("-", string.Empty)));//解析
            int tt2 = int.Parse((b.Replace("-", string.Empty)));//解析

            return tt1 - tt2;
        }
        return 0;
    }
    #endregion

    /**
	 * 是否吃完所有卡牌碎片
	 */
    public bool GetHasDebrisCard()
    {
        // Returns true at the first held fragment whose count reaches its table's CombineCount,
        // skipping the fragment named 万能碎片. The config is looked up with the full fragment name,
        // unlike GetFragmentConfigByName, which adds a suffix.
        foreach (var item in role.Fragments)
        {
            FragmentConfig fragment = Instance.GetFragmentConfigByFragmentName(item.Name);
            if (item.Count >= fragment.CombineCount && fragment.Name != "万能碎片")
            {
                return true;
            }
        }
        return false;
    }

    /**
		 * 是否达到最大品质
		 */
    public bool GetCardReachMaxQuailty(HeroConfig vo)
    {
        // True only when LvData.Quality equals MaxQuality exactly; a quality above the maximum
        // returns false.
        int quality = vo.LvData.Quality;
        int maxQuality = vo.MaxQuality;

        if (quality == maxQuality) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 最快通关记录
    /// </summary>
    public StageClearRecordConfig stageClearRecord
    {
        get {
            return _stageClearRecord;
        }
        set {
            // _stageClearRecord is public and GetChapterStar also assigns it directly, so this
            // setter is not the only path that changes the record.
            if (_stageClearRecord != value) {
                _stageClearRecord = value;
            }
        }
    }

    /// <summary>
    /// Stored in PlayerPrefs under a key that Config.GetDataPath builds from GuideStep_ plus the
    /// user name, so each account keeps its own step. With no user or no saved key the getter
    /// returns -1, and with no user the setter does nothing.
    /// </summary>
    public int localGuideStep
    {
        get {
            if (user != null && PlayerPrefs.HasKey(Config.GetDataPath("GuideStep_"+user.name))) {
                return PlayerPrefs.GetInt(Config.GetDataPath("GuideStep_" + user.name));
            } else {
                return -1;
            }
        }
        set {
            if (user != null) {
                PlayerPrefs.SetInt(Config.GetDataPath("GuideStep_" + user.name), value);
            }
        }
    }

    /// <summary>
    /// Resets account-bound state by writing backing fields directly, so the role setter's
    /// statistics Init and the friendBag notification do not fire. Bag, HeadCard, stageInfoDic and
    /// the arena lineup keep their values until they are replaced elsewhere.
    /// </summary>
    public void ClearAccountData()
    {
        strangers = null;
        newUser = false;
        mFriendBag = null;
        mUser = null;
        mRole = null;
        AidRole = null;

        battleDic = null;
        _stageClearRecord = null;
        MailList = null;
        roleDailyLoginRewRecordConfig = null;
        roleChargeRecordConfig = null;
        mSociatyConfig = null;
        bossList = null;
        RewardChapterList = null;
        roleGetCardRecordConfig = null;
        // starAmountDic caches stars read from the old _stageClearRecord, so it must be emptied
        // along with that record. Otherwise GetChapterStar would keep serving the previous
        // account's stars.
        starAmountDic.Clear();

        cardCollectConfig.Clear();
        NewGuildManager.Instance.Clear();
        SingleMediator.Instance.Data = null;   //单挑界面队伍处理

    }

    /// <summary>
    /// 当前玩家战斗力
    /// </summary>
    /// <returns>The my fighting.</returns>
    public double GetMyFighting() {
        // Sums HeroFightNum over the lineup stored under key 1, refreshing each hero first. Slots
        // without a hero add nothing, and a missing lineup gives 0.
        double myFighting = 0;
        var battlePlay = GetBattleConfig(1);
        if (battlePlay != null) {
            for (int i = 0; i < battlePlay.Count; i++) {
                var item = battlePlay[i];
                if (item.hero != null)
                    item.hero.ReFreshHeroConfig();
                if (item.hero == null)
                    continue;
                myFighting += item.hero.HeroFightNum();
            }
        }
        return myFighting;
    }
    /// <summary>
    /// 角色竞技场的阵容战斗力.
    /// </summary>
    /// <returns>The arena zhen fighting.</returns>
    public double GetArenaZhenFighting() {
        // Gets the arena lineup through GetArenaBattleConfig without forcing a refresh, then adds
        // up HeroFightNum of the occupied slots; the total is stored in arenaZhenFighting and also
        // returned.
        this.arenaZhenFighting = 0;
        var battlePlay = GetArenaBattleConfig();
        for (int i = 0, imax = battlePlay.Count; i < imax; i++) {
            var hero = battlePlay[i].hero;
            if (hero != null) {
                this.arenaZhenFighting += hero.HeroFightNum();
            }
        }
        return this.arenaZhenFighting;
    }

    /// <summary>
    /// One list reused by GetArenaZhen; each call clears and refills it, so a caller holding an
    /// earlier result sees it change.
    /// </summary>
    private List<HeroConfig> ArenaZhen = new List<HeroConfig>();
    public List<HeroConfig> GetArenaZhen()
    {
        ArenaZhen.Clear();
        var battlePlay = GetArenaBattleConfig();
        for (int i = 0, imax = battlePlay.Count; i < imax; i++)
        {
            var hero = battlePlay[i].hero;
            if (hero != null)
            {
                ArenaZhen.Add(hero);
            }
        }
        return ArenaZhen;
    }

    /// <summary>
    /// 获取玩家竞技场阵容.
    /// </summary>
    /// <returns>The arena battle config.</returns>
    public List<BattleConfig> GetArenaBattleConfig(bool refresh = false) {
        // The first call creates six empty slots and forces a refresh; later calls reuse the same
        // slot objects and rebuild them only when refresh is true.
        if (this.arenaBattleConfig == null) {
            refresh = true;
            this.arenaBattleConfig = new List<BattleConfig>();
            for (int j = 0; j < 6; j++) {
                BattleConfig t_battleConfig = new BattleConfig();
                this.arenaBattleConfig.Add(t_battleConfig);
            }
        }
        if (refresh) {
            int index = 0;
            // Slots are filled from role.DefaultZhen.Heros in the dictionary's enumeration order,
            // taking the seat from the key and the hero from Bag by matching _id. With no default
            // lineup, or an empty one, the slots keep whatever they held before.
            if (this.role.DefaultZhen != null && this.role.DefaultZhen.Heros != null && this.role.DefaultZhen.Heros.Count > 0) {
                foreach (var pair in this.role.DefaultZhen.Heros) {
                    var battleConfig = this.arenaBattleConfig[index];
                    battleConfig.seat = pair.Key;
                    // A hero id that is not in Bag leaves this slot's hero null while it still
                    // takes the seat.
                    battleConfig.hero = Instance.Bag.FirstOrDefault(o => o._id == pair.Value);
                    if (battleConfig.hero != null) {
                        // Arena heroes get OnZhen 2, the same number that GetBattleConfig(int)
                        // uses as the arena key.
                        battleConfig.hero.OnZhen = 2;
                    }
                    index++;
                }
                // The remaining slots are emptied with seat 0. Heros must hold at most six
                // entries, because index runs over the six slots.
                for (; index < 6; index++) {
                    var battleConfig = this.arenaBattleConfig[index];
                    battleConfig.seat = 0;
                    battleConfig.hero = null;
                }
            }
        }
        return this.arenaBattleConfig;
    }

    /// <summary>
    /// True for a null list, an empty list, or one where no slot has a hero.
    /// </summary>
    private bool CheckTeamIsNull(List<BattleConfig> battleConfigs) {
        if (battleConfigs == null) {
            return true;
        }
        foreach (var item in battleConfigs) {
            if (item.hero != null) {
                return false;
            }
        }
        return true;
    }

    //根据步骤和触发条件获取展示用的数据
    public NewbiGuideConfig GetNewGuildConfig(string GuideNum,string GuideAction) {
        
        // Find returns the first config that matches both the action and the number, or null when
        // none match.
        var tmp = DataReader.NewbiGuideConfigs.Find(a => a.GuideAction == GuideAction && a.GuideNum == GuideNum);
        return tmp;
    }

    /// <summary>
    /// Expands each simple card with GetHeroConfigFromSimple(true) and returns a new list in the
    /// same order.
    /// </summary>
    public List<HeroConfig> GetHeroConfigFromSimple(List<HeroSimpleConfig> param) {
        List<HeroConfig> heroConfigs = new List<HeroConfig>();
        for (int i = 0, imax = param.Count; i < imax; i++)
        {
            heroConfigs.Add(param[i].GetHeroConfigFromSimple(true));
        }
        return heroConfigs;
    }
    /// <summary>
    /// 获取背包中碎片数量
    /// </summary>
    /// <returns>The fragment conut.</returns>
    /// <param name="vo">碎片配置.</param>
    public int GetFragmentConut(FragmentConfig vo)
    {
        // Fragments are matched by Name, and a fragment that is not held counts as 0.
        FragmentSimpleConfig frag = role.Fragments.Find(a => a.Name == vo.Name);
        int fragCount = frag != null ? frag.Count : 0;
        return fragCount;
    }
    
    /// <summary>
    /// 初始化背包、角色卡牌数据
    /// </summary>
    public void InitBag()
    {
        // Order matters here. Bag must be rebuilt before HeadCard is found and before
        // GetBattleConfig reattaches lineup slots to Bag entries by id, and UPDATE_BAG goes last
        // so views see the finished state. With no role the method returns without touching Bag.
        if (mRole == null)
        {
            return;
        }
        Bag = this.GetHeroConfigFromSimple(mRole.Bag);
        // HeadCard is null when the head card id matches no Bag entry.
        this.HeadCard = this.Bag.Find(t => t._id == mRole.RoleInfo.HeadCardId);
        this.GetBattleConfig();
        Facade.Instance.SendNotification("UPDATE_BAG");
    }

    /// <summary>
    /// Appends to Bag only and leaves role.Bag as it is, unlike AddRewardData, which updates both
    /// lists.
    /// </summary>
    public void AddBag(List<HeroConfig> param)
    {
        Bag.AddRange(param);
        Facade.Instance.SendNotification("UPDATE_BAG");
    }

    /// <summary>
    /// 刷新背包中单张卡牌的属性,返回新卡牌配置
    /// </summary>
    /// <returns>The hero config.</returns>
    /// <param name="config">需要刷新的卡牌.</param>
    public HeroConfig RefrehHeroConfig(HeroConfig config)
    {
        // The passed config is refreshed in place first. The Bag entry with the same _id is then
        // replaced by a new object built through HeroToSimlep and GetHeroConfigFromSimple, so
        // lineup slots still point to the old object until BagDataChange matches them again.
        // Returns null when the id is not in Bag.
        config.ReFreshHeroConfig(true, 0);
        int index = Bag.FindIndex(a => a._id == config._id);
        if (index != -1)
        {
            HeroConfig heroConfig = Bag[index];
            Bag[index] = heroConfig.HeroToSimlep().GetHeroConfigFromSimple(true, 0);
            return Bag[index];
        }
        return null;
    }
    /// <summary>
    /// 获取角色每日次数限制
    /// </summary>
    /// <returns>The rol lim config.</returns>
    /// <param name="value">Value.</param>
    public LimitConfig GetRolLimitConfig(LimitIdEum value) {
        // Returns null when the table is not loaded or has no entry for the key.
        LimitConfig roleConfig = null;
        if (DataReader.RoleLimConfigDic != null && DataReader.RoleLimConfigDic.ContainsKey(value)){
            roleConfig = DataReader.RoleLimConfigDic[value];
        }
        return roleConfig;
    }

    /// <summary>
    /// Shows a confirm box with the price and effect. On confirm it checks gold again, shows
    /// loading and sends the purchase with the selected chapter and section; the reply applies the
    /// reward, hides loading and logs gold if requested. curBuyIndex and sendStatistic are read
    /// inside the reply, so they reflect whichever BuyShopItem(BuyShopItemType) call ran last.
    /// </summary>
    public void BuyShopItem(ShopConfig bagGridProp) {
        MsgBox.Instance.Show(delegate(bool result) {
            if (result) {
                // Gold is checked when the user confirms, not only before the box was shown.
                if (UITool.CheckGoldLack(bagGridProp.currPrice, Localization.Get("元宝不足来一发"))) {
                    return;
                }
                UITool.ShowLoading();
                //协议数据：只有途径为BuyHardStageNum 时使用到。挑战次数可以跨关卡购买。
                BuyData buyData = new BuyData{
                    BuyShopItemType = bagGridProp._id,
                    chapter = UIDataManager.Instance.chapterSelected,
                    stage = UIDataManager.Instance.sectionSelected,
                };

                Cmds1.BuyShopItem(buyData, delegate(RewardConfig param) {
                    if (curBuyIndex == BuyShopItemType.BuyHardStageNum) {
                        // The number of stage tries comes from GitSt: splitting on half- and
                        // full-width brackets with empty parts removed turns text like x(5) into x
                        // and 5, and tm1[1] is then 5. This requires text before the bracket.
                        var tm1 = bagGridProp.GitSt.Split(new string[] { "(", ")", "（", "）" }, StringSplitOptions.RemoveEmptyEntries);
                        AddLevelLastTimes(chapterSelected, sectionSelected, int.Parse(tm1[1]));
                        Facade.Instance.SendNotification("UPDATA_STAGERECORD_INFO");
                    }
					UITool.ShowFloatMsg("购买成功, " + bagGridProp.effect + "+" + bagGridProp.effectValue);
                    // AddRewardData applies the server's reward reply to role and Bag and sends
                    // the matching update notifications.
                    UIDataManager.Instance.AddRewardData(param);
                    UITool.ShowLoading(false);
                    if (sendStatistic) {
                        StatisticsManager.Instance.LogUserGold();
                    }
                });
            }
        }, "提 示", string.Format(Localization.Get("确定花费 [ff0000]{0} [-]元宝购买 [00ff00]{1}[-] {2}?"), bagGridProp.currPrice, bagGridProp.effectValue, bagGridProp.effect), "确 定", "取 消");
    }

    /// <summary>
    /// Set by BuyShopItem(BuyShopItemType) for the fatigue, arena count and hard stage count
    /// purchases; the purchase reply reads it to decide whether to log gold.
    /// </summary>
    bool sendStatistic;

    /// <summary>
    /// Last requested purchase type; the reply checks it before adding stage tries.
    /// </summary>
    BuyShopItemType curBuyIndex;
    //购买物品
    public void BuyShopItem(BuyShopItemType index)
    {
        curBuyIndex = index;
        
        sendStatistic = false;
		
		StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;

        if (index == BuyShopItemType.BuyFatigue) {
            sendStatistic = true;
            StatisticsManager.Instance.GoldType = 52;
        } else if (index == BuyShopItemType.JJCNum) {
            sendStatistic = true;
            StatisticsManager.Instance.GoldType = 54;
        } else if (index == BuyShopItemType.BuyHardStageNum) {
            sendStatistic = true;
            StatisticsManager.Instance.GoldType = 56;
        }
		
		StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
		
		StatisticsManager.Instance.GoldType = 5;
        // The shop entry is looked up by the enum member's name, so enum member names must match
        // the shop table's ids.
        ShopConfig bagGridProp = DataReader.GetShopConfig(index.ToString());
        if (UITool.CheckGoldLack(bagGridProp.currPrice, Localization.Get("元宝不足来一发"))) {
            return;
        }

        // Entries whose effect text equals the localized 挑战次数 pass through a second gold check
        // that shows a different message.
        if (bagGridProp.effect == Localization.Get("挑战次数")) {
            if (UITool.CheckGoldLack(bagGridProp.currPrice, "元宝有点不足，果断充值，买买买！满血状态复活，还可再战100年！！")) {
                return;
            }
        }

        BuyShopItem(bagGridProp);
    }

    /// <summary>
    /// 添加奖励协议返回数据.
    /// </summary>
    /// <param name="param">RewardConfig数据.</param>
    /// <param name="replaceCard">是否替换卡牌.</param>
    /// <param name="showFloatMsg">是否显示弹出消息.</param>
    public void AddRewardData(RewardConfig param, bool replaceCard = false, bool showFloatMsg = true) {
        // New cards are added to both role.Bag, the simple list the server sends, and Bag, the
        // expanded list, so the two stay parallel. With replaceCard, cards already held are
        // instead updated in both lists by _id, and ids not found in role.Bag are ignored.
        if (param.RewardCards != null) {
            if (replaceCard == false) {
                AudioTool.PlaySound("GetItemSound.mp3");
                role.Bag.AddRange(param.RewardCards);
                Bag.AddRange(this.GetHeroConfigFromSimple(param.RewardCards));
            } else {
                for (int i = 0, imax = param.RewardCards.Count; i < imax; i++) {
                    var tHero = param.RewardCards[i];
                    // Both indexes are looked up but only indexRole is checked, so a card present
                    // in role.Bag must also be present in Bag.
                    int indexRole = role.Bag.FindIndex(t => t._id == tHero._id);
                    int indexBag = Bag.FindIndex(t => t._id == tHero._id);
                    if (indexRole != -1) {
                        role.Bag[indexRole] = tHero;
                        Bag[indexBag].ReFreshHeroConfig(tHero);
                    }
                }
            }
            Facade.Instance.SendNotification("UPDATE_BAG");
        }

        // A fragment whose name is already held adds to the held count; a new name is appended as
        // given, so the reward's own object becomes part of role.Fragments.
        if (param.RewardFragments != null) {
            for (int i = 0, imax = param.RewardFragments.Count; i < imax; i++) {
                var fragment = param.RewardFragments[i];
                FragmentSimpleConfig frag = role.Fragments.Find(t => t.Name == fragment.Name);
                if (frag != null) {
                    frag.Count += fragment.Count;
                } else {
                    role.Fragments.Add(fragment);
                }
            }
            Facade.Instance.SendNotification("UPDATE_DEBRIS_BAG");
        }

        // Role info is replaced whole, and HeadCard is looked up again from the new head card id;
        // it becomes null if that id is not in Bag.
        if (param.roleInfo != null) {
            role.RoleInfo = param.roleInfo;
            HeadCard = Bag.Find(t => (t._id == param.roleInfo.HeadCardId));
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
            role.RoleInfo.StartSevenDiamond = param.roleInfo.StartSevenDiamond;
        }

        if (param.HolidayTask != null) {
            role.HolidayTask = param.HolidayTask;
        }

        if (param.CurrTasks != null && param.CurrTasks.CurrTaskList != null) {
            role.CurrTasks = param.CurrTasks;
            Facade.Instance.SendNotification("UPDATE_TASK");
        }

        if (param.SevenTask != null) {
            role.SevenTask = param.SevenTask;
        }

        if (param.LimitDic != null) {
            role.LimitDic = param.LimitDic;
        }

        // CD fields are copied only when a local strongEnemyCDConfig already exists; otherwise the
        // CD data in the reply is not kept.
        if (param.StrongEnemyCDConfig != null && strongEnemyCDConfig != null) {
            strongEnemyCDConfig.LastRefurbishTick = param.StrongEnemyCDConfig.LastRefurbishTick;
            strongEnemyCDConfig.CDminute = param.StrongEnemyCDConfig.CDminute;
        }

        // Holiday tasks are sorted by ascending HolidayId through SortHeroByLevel before they are
        // stored.
        if (param.HolidayTask != null) {
            param.HolidayTask.Sort(SortHeroByLevel);
            role.HolidayTask = param.HolidayTask;
        }

        // Stones merge the same way as fragments: matched by Name, counts added, unknown names
        // appended.
        if (param.ZhuLingStoneList != null) {
            for (int i = 0, imax = param.ZhuLingStoneList.Count; i < imax; i++) {
                var zhulinconfig = param.ZhuLingStoneList[i];
                ZhuLingStoneConfig zhuling = role.ZhuLingStone.Find(t => t.Name == zhulinconfig.Name);
                if (zhuling != null) {
                    zhuling.Count += zhulinconfig.Count;
                } else {
                    role.ZhuLingStone.Add(zhulinconfig);
                    Log.Cly("zhulinconfig conut:" + zhulinconfig.Count, string.Empty);
                }
            }
            Facade.Instance.SendNotification("UPDATE_ZHULING_BAG");
        }

        // Equipment items are appended as separate entries with no merge by name.
        if (param.EquipmentBagList != null) {
            role.AllEquipment.AddRange(param.EquipmentBagList);
            Facade.Instance.SendNotification("UPDATE_EquipBag");
        }

        // Equipment fragments merge by Name like card fragments, and UPDATE_PartEquip_BAG is sent
        // after the loop.
        if (param.EquipmentFragmentList != null) {
            for (int i = 0, imax = param.EquipmentFragmentList.Count; i < imax; i++) {
                var fragment = param.EquipmentFragmentList[i];
                EquipmentFragment frag = role.AllEquipmentFragment.Find(t => t.Name == fragment.Name);
                if (frag != null) {
                    frag.Count += fragment.Count;
                } else {
                    role.AllEquipmentFragment.Add(fragment);
                }
            }
            Facade.Instance.SendNotification("UPDATE_PartEquip_BAG");
        }

        // The server message appears as a float message unless showFloatMsg is false.
        if (!string.IsNullOrEmpty(param.Message)) {
            if (showFloatMsg) {
                UITool.ShowFloatMsg(param.Message);
            }
        }
    }

    /// <summary>
    /// Orders by ascending HolidayId; equal ids, or a null on either side, compare as 0.
    /// </summary>
    private static int SortHeroByLevel(RoleHolidayTask a, RoleHolidayTask b) {
        if (a != null && b != null) {
            if (a.HolidayId < b.HolidayId) {
                return -1;
            } else if (a.HolidayId > b.HolidayId) {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 减少某个地图次数
    /// </summary>
    /// <param name="chapter">Chapter.</param>
    /// <param name="section">Section.</param>
    /// <param name="times">Times.</param>
    public void ReduceLevelLastTimes(int chapter, int section, int times)
    {
        Log.Cly("reducetime:"+times, string.Empty);
        // Writes the current count minus times with no lower bound, so taking 3 from 2 stores -1.
        // _stageClearRecord must already be loaded for the write.
        int currentTimes = GetLevelLastTimes(chapter, section);
        _stageClearRecord.SetTimesByCS(chapter, section, currentTimes -= times);
    }

    /// <summary>
    /// 增加某个地图次数
    /// </summary>
    /// <param name="chapter">Chapter.</param>
    /// <param name="section">Section.</param>
    /// <param name="times">Times.</param>
    public void AddLevelLastTimes(int chapter, int section, int times)
    {
        // Writes the current count plus times, so 2 plus 5 stores 7. GetLevelLastTimes reads 0
        // when no record is loaded, but the write still needs a record.
        int currentTimes = GetLevelLastTimes(chapter, section);
        _stageClearRecord.SetTimesByCS(chapter, section, currentTimes += times);
    }

    /// <summary>
    /// 获取剩余次数
    /// </summary>
    /// <returns>The level last times.</returns>
    /// <param name="chapter">Chapter.</param>
    /// <param name="section">Section.</param>
    public int GetLevelLastTimes(int chapter, int section)
    {
        if (_stageClearRecord == null) {
            return 0;
        }
        return _stageClearRecord.GetTimesByCS(chapter, section);
    }

    /// <summary>
    /// 设置某关最快记录
    /// </summary>
    /// <param name="chapter">Chapter.</param>
    /// <param name="section">Section.</param>
    /// <param name="starCount">Star count.</param>
    public void SetLevelStar(int chapter, int section, int starCount)
    {
        // Goes through GetChapterStar so the chapter's cached list exists, then raises the star
        // count only if the new value is higher. A raise updates the cached list and the record
        // and sends UPDATE_BATTLE_LEVEL_STAR with the chapter. Sections are 1-based and clamped,
        // so in an eight-slot list section 0 maps to slot 0 and section 9 maps to slot 7.
        GetChapterStar(chapter, delegate(List<int> list) {
            if (list[Mathf.Clamp(section - 1, 0, list.Count - 1)] < starCount) {
                list[Mathf.Clamp(section - 1, 0, list.Count - 1)] = starCount;
                _stageClearRecord.SetStarByCS(chapter, section, starCount);
                Facade.Instance.SendNotification("UPDATE_BATTLE_LEVEL_STAR", chapter);
            }
        });
    }

    /// <summary>
    /// Holds callbacks from GetLevelStar while their chapter lookup is pending; each one is removed
    /// just before it runs.
    /// </summary>
    private List<Action<int>> levelStarCallback = new List<Action<int>>();
    /// <summary>
    /// 获取关卡星数
    /// </summary>
    /// <param name="chapter">Chapter.</param>
    /// <param name="section">Section.</param>
    /// <param name="callback">Callback.</param>
    public void GetLevelStar(int chapter, int section, Action<int> callback)
    {
        levelStarCallback.Add(callback);
        GetChapterStar(chapter, delegate(List<int> list) {
            levelStarCallback.Remove(callback);
            // The section is 1-based and clamped into the list, the same way as in SetLevelStar.
            callback(list[Mathf.Clamp(section - 1, 0, list.Count - 1)]);
        });
    }


    /// <summary>
    /// Per-chapter star lists of eight sections, built once from _stageClearRecord and then updated
    /// by SetLevelStar.
    /// </summary>
    private Dictionary<int, List<int>> starAmountDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Callbacks waiting for chapter stars; they are all invoked together and then cleared.
    /// </summary>
    private List<Action<List<int>>> mapStarCallback = new List<Action<List<int>>>();
    /// <summary>
    /// Queues the callback first. With no record loaded, the first caller starts one GetMapStarList
    /// request and later callers only queue. When the reply arrives, every queued callback gets the
    /// list for the chapter passed by the call that started the request. With a record loaded, the
    /// list is built if needed and the queue is flushed at once.
    /// </summary>
    public void GetChapterStar(int chapter, Action<List<int>> callback) {
        this.mapStarCallback.Add(callback);
        if (_stageClearRecord == null) {
            // While a request is in flight, further calls only add to the queue.
            if (isLoadingMapStar)
            {
                return; 
            }
            isLoadingMapStar = true;
            Cmds1.GetMapStarList(delegate (StageClearRecordConfig param) {
                isLoadingMapStar = false;
                _stageClearRecord = param;
                if (!starAmountDic.ContainsKey(chapter)) {
                    List<int> starList = new List<int>();
                    // Exactly eight sections are read for each chapter, numbered 1 to 8.
                    for (int i = 0; i < 8; i++) {
                        starList.Add(_stageClearRecord.GetStarByCS(chapter, i + 1));
                    }
                    starAmountDic.Add(chapter, starList);
                }
                // 因为异步问题可能会叠加
                for (int i = 0, imax = mapStarCallback.Count; i < imax; i++) {
                    mapStarCallback[i](starAmountDic[chapter]);
                }
                mapStarCallback.Clear();
            });
        } else {
            if (!starAmountDic.ContainsKey(chapter)) {
                List<int> starList = new List<int>();
                for (int i = 0; i < 8; i++) {
                    starList.Add(_stageClearRecord.GetStarByCS(chapter, i + 1));
                }
                starAmountDic.Add(chapter, starList);
            }
            for (int i = 0, imax = mapStarCallback.Count; i < imax; i++) {
                mapStarCallback[i](starAmountDic[chapter]);
            }
            mapStarCallback.Clear();
        }
    }

    /// <summary>
    /// True only between sending GetMapStarList and receiving its reply.
    /// </summary>
    private bool isLoadingMapStar = false;
    /// <summary>
    /// 判断背包是否满了.
    /// </summary>
    /// <returns><c>true</c>, if bag overflow was ised, <c>false</c> otherwise.</returns>
    public bool IsBagOverflow() {
        // The bag counts as full once the card count reaches MaxBag, so with MaxBag 50 a bag of 50
        // or more cards reports true.
        return this.Bag.Count >= role.RoleInfo.MaxBag;
    }

    #region 记录要打关卡信息，无需每次都从服务器获取
    /// <summary>
    /// 关卡信息是否改变，改变时需要Save一下
    /// </summary>
    private bool StageInfoChange = false;
    /// <summary>
    /// Must be set by the code that edits a lineup; SaveBattleConfig writes the file only when this
    /// is true, and resets it.
    /// </summary>
    public bool BattleConfigChange = false;

    /// <summary>
    /// Cache of stage lineups keyed chapter_section; it stays null until the first GetStageInfo
    /// loads the saved copy.
    /// </summary>
    private Dictionary<string, ZhenConfig> stageInfoDic;
    /// <summary>
    /// 保存数据到本地
    /// </summary>
    public void SaveStageInfo()
    {
        // StageInfoChange is not reset here, so once it is set, each later call saves again.
        if (StageInfoChange)
        {
            DataReader.SaveStageInfoDic(stageInfoDic);
        }

    }
    /// <summary>
    /// 根据章节和关卡获得关卡信息
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="section"></param>
    /// <param name="callback"></param>
    public void GetStageInfo(int chapter,int section, Action<ZhenConfig> callback)
    {

        // Without a callback nothing is loaded or fetched.
        if (callback == null)
        {
            return;
        }

        // Chapter 3 and section 5 give the key 3_5.
        string stageKey = chapter +"_"+ section;

        // With the cache loaded, a hit answers at once. A miss asks the server, stores the reply
        // unless the key was filled in the meantime, answers, and then saves the whole cache.
        if (stageInfoDic != null) {
            if (stageInfoDic.ContainsKey(stageKey)) {
                callback(stageInfoDic[stageKey]);
            } else {
                Cmds1.GetStageInfo(chapter,section, delegate(ZhenConfig param) {
                    StageInfoChange = true;
                    if (!stageInfoDic.ContainsKey(stageKey)) {
                        stageInfoDic.Add(stageKey, param);
                    }
                    callback(param);
                    DataReader.SaveStageInfoDic(stageInfoDic);
                });
            }
        } else {
            // On first use the saved dictionary is read before the key is looked up, and it
            // replaces stageInfoDic, so the read must hand back a non-null dictionary.
            DataReader.ReadStageInfoDic(
                data =>
                {
                    stageInfoDic = data;
                    
                    if (stageInfoDic.ContainsKey(stageKey))
                    {
                        callback(stageInfoDic[stageKey]);
                    }
                    else
                    {
                        Cmds1.GetStageInfo(chapter, section, delegate (ZhenConfig param)
                        {
                            StageInfoChange = true;
                            if (!this.stageInfoDic.ContainsKey(stageKey))
                            {
                                this.stageInfoDic.Add(stageKey, param);
                            }

                            callback(param);
                            DataReader.SaveStageInfoDic(stageInfoDic);
                        });
                    }
                }
            );
        }
    }
    #endregion

    #region 下列为读取配置文件

    /// <summary>
    /// 跟据id获取卡牌获得基础卡牌配置信息
    /// </summary>
    /// <returns>The hero base config by ID.</returns>
    /// <param name="heroId">Hero identifier.</param>
    public CardsConfig GetHeroBaseConfigByID(string heroId)
    {
        // Empty ids and ids missing from the table both give null.
        if (string.IsNullOrEmpty(heroId))
        {
            return null;
        }
        if (DataReader.heroBaseConfigIDDic.ContainsKey(heroId))
        {
            return DataReader.heroBaseConfigIDDic[heroId];
        }
        return null;
    }

    /// <summary>
    /// 跟据卡牌名字获取卡牌基础信息
    /// </summary>
    /// <returns>The hero base config by name.</returns>
    /// <param name="name">卡牌名字.</param>
    public CardsConfig GetHeroBaseConfigByName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        CardsConfig tmpHero = null;
        if (DataReader.heroBaseConfigNameDic.ContainsKey(name))
        {
            tmpHero = DataReader.heroBaseConfigNameDic[name];
        }

        return tmpHero;
    }

    /// <summary>
    /// 根据卡牌名字和品质获取卡牌配置
    /// </summary>
    /// <returns>The hero base config by name.</returns>
    /// <param name="name">Name.</param>
    /// <param name="quality">Quality.</param>
    public HeroConfig GetHeroBaseConfigByName(string name, int quality)
    {
        // Builds a display hero by turning the base card into a simple config, overriding its
        // Quality and expanding it; null when the name is unknown.
        HeroConfig heroConfig = null;
        var basehero = GetHeroBaseConfigByName(name);
        if (basehero != null)
        {
            HeroSimpleConfig simpleData = basehero.CardsToSimple();
            simpleData.Quality = quality;
            heroConfig = simpleData.GetHeroConfigFromSimple();
        }
        return heroConfig;
    }

    /// <summary>
    /// 根据碎片名字获取碎片配置
    /// </summary>
    /// <returns>The fragment config by name.</returns>
    /// <param name="name">Name.</param>
    public FragmentConfig GetFragmentConfigByName(string name)
    {
        // Appends 碎片 to the given name before the lookup, so callers pass the card name;
        // GetFragmentConfigByFragmentName takes the full fragment name instead.
        FragmentConfig tmpHero = null;
        if (DataReader.fragmentConfigNameDic.ContainsKey(name + "碎片"))
        {
            tmpHero = DataReader.fragmentConfigNameDic[name + "碎片"];
        }

        return tmpHero;
    }
    /// <summary>
    /// 根据碎片名字获取碎片配置
    /// </summary>
    /// <returns>The fragment config by fragment name.</returns>
    /// <param name="name">Name.</param>
    public FragmentConfig GetFragmentConfigByFragmentName(string name)
    {
        FragmentConfig tmpHero = null;
        if (DataReader.fragmentConfigNameDic.ContainsKey(name))
        {
            tmpHero = DataReader.fragmentConfigNameDic[name];
        }

        return tmpHero;
    }

    /// <summary>
    /// 根据灵石名字获取灵石
    /// </summary>
    /// <returns>The zhu ling config.</returns>
    /// <param name="name">Name.</param>
    public ZhuLingStoneConfig GetZhuLingConfig(string name) {
        ZhuLingStoneConfig tmpHero = null;
        if (DataReader.zhuLingConfigNameDic.ContainsKey(name)) {
            tmpHero = DataReader.zhuLingConfigNameDic[name];
        }

        return tmpHero;
    }

    /// <summary>
    /// 根据灵石等级获取灵石配置
    /// </summary>
    /// <returns>The zhu ling upgrade config.</returns>
    /// <param name="level">Level.</param>
    public ZhuLingStoneUpgradeConfig GetZhuLingUpgradeConfig(int level)
    {
        // Upgrade entries are matched on an _id equal to the level as text, so level 3 matches _id
        // 3; no match gives null.
        return DataReader.zhuLingUpgradeConfigList.FirstOrDefault(o => o._id == level.ToString());
    }

    #endregion

    /// <summary>
    /// 解析奖励字符串，获得卡牌及碎片信息
    /// </summary>
    /// <returns>The reward from string.</returns>
    /// <param name="rewardSt">Reward st.</param>
    public RewardForShow GetRewardFromString(string rewardSt)
    {
        // Entries are split on half- or full-width semicolons, and each entry is split on half- or
        // full-width parentheses into a type word and a value, so 金币(100) gives type 金币 and value
        // 100. Plain amounts overwrite each other, except 天赋点, which adds up. Cards, fragments,
        // stones and equipment accumulate in dictionaries, and an empty string returns an empty
        // result.
        RewardForShow t_Reward = new RewardForShow();
        if (string.IsNullOrEmpty(rewardSt))
        {
			return t_Reward;
        }
        string[] rewards = rewardSt.Split(new string[] { ";", "；"}, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0, imax = rewards.Length; i < imax; i++)
        {
            string rewardTip = rewards[i];
            string[] reward = rewardTip.Split(new string[] { "（", "）", "(", ")"}, StringSplitOptions.RemoveEmptyEntries);
            switch (reward[0])
            {
                case "经验":
                    t_Reward.Exp = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Exp;
                    break;
                // Grants a percentage of the daily exp for the role's level, rounded up: value 10
                // with EveryDayExp 1234 gives ceil(123.4) = 124. RewardType is left as it was.
                case "经验百分比": //10%
                    double percent = System.Convert.ToInt32(reward[1]) * 0.01;
                    int level = Instance.role.RoleInfo.Level;
                    int LevelUpExp = DataReader.GetRoleLevelConfig(level).EveryDayExp;
                    int exp = System.Convert.ToInt32(Math.Ceiling(LevelUpExp * percent));
                    t_Reward.Exp = exp;
                    break;
                case "金币":
                    t_Reward.Coin = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Coin;
                    break;
                case "天赋点":
                    t_Reward.SP += System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.SP;
                    break;
                case "元宝":
                    t_Reward.Diamond = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Diamond;
                    break;
                case "体力":
                    t_Reward.Fatigue = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Fatigue;
                    break;
                case "胜点":
                    t_Reward.WinCount = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.WinCount;
                    break;
                case "历练币":
                    t_Reward.LiLian = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.LiLian;
                    break;
                case "友情点":
                    t_Reward.Point = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Point;
                    break;
                case "卡牌":
                    // 需要移位取出品质数据
                    string[] cardNameSt = reward[1].Split(new string[] { "，", ","}, StringSplitOptions.RemoveEmptyEntries);
					// The value splits on half- or full-width commas. Fields 0, 2 and the optional
					// 3 give name, character and count, and the key joins name and character. So
					// A,b,2,3 adds 3 under A,2, and A,b,2 adds 1.
					string cardName = cardNameSt[0];
					int character = System.Convert.ToInt32(cardNameSt[2]);
					string key = cardName + "," + character;
					if(cardNameSt.Length>3){
						int number = System.Convert.ToInt32(cardNameSt[3]);
						if(t_Reward.CardDic.ContainsKey(key)){
							t_Reward.CardDic[key] = t_Reward.CardDic[key] + number;
						}
						else
							t_Reward.CardDic.Add(key, number);
					}
					else
					{
						if(t_Reward.CardDic.ContainsKey(key)){
							t_Reward.CardDic[key] = t_Reward.CardDic[key] + 1;
						}
						else
							t_Reward.CardDic.Add(key, 1);
					}
					t_Reward.RewardType = RewardType.CardDic;
                    break;
                case "碎片":
                    string[] fragNameSt = reward[1].Split(new string[] { "，", ","}, StringSplitOptions.RemoveEmptyEntries);
                    // The last two characters of the first field are dropped, and
                    // GetFragmentConfigByName appends the two-character 碎片 again, so a name ending
                    // in that suffix round-trips; a six-character field keeps its first four
                    // characters.
                    string fragName = fragNameSt[0].Substring(0, fragNameSt[0].Length - 2);
                    int fragNumber = System.Convert.ToInt32(fragNameSt[1]);
                    if (t_Reward.FragDic.ContainsKey(fragName))
                    {
                        t_Reward.FragDic[fragName] = t_Reward.FragDic[fragName] + fragNumber;
                    }
                    else
                        t_Reward.FragDic.Add(fragName, fragNumber);
                    t_Reward.RewardType = RewardType.FragDic;
                    break;
                // Entries of this type are accepted but add nothing.
                case "天赋点包":
                    break;
                case "灵石":
                    string[] zhulingNameSt = reward[1].Split(new string[] { "，", ","}, StringSplitOptions.RemoveEmptyEntries);
                    string zhulingName = zhulingNameSt[0];
                    int zhulingNumber = System.Convert.ToInt32(zhulingNameSt[1]);
                    if (t_Reward.ZhuLingStoneList.ContainsKey(zhulingName))
                    {
                        t_Reward.ZhuLingStoneList[zhulingName] = t_Reward.ZhuLingStoneList[zhulingName] + zhulingNumber;
                    }
                    else
                        t_Reward.ZhuLingStoneList.Add(zhulingName, zhulingNumber);
                    t_Reward.RewardType = RewardType.ZhuLingStone;
                    break;
                // The value is a list of name:rewards pairs separated by |. Only the pair whose
                // name equals the name of the first card in role.Bag is used; its rewards are
                // parsed recursively, and only its cards and its reward type are carried over.
                case "初始卡牌":
                    string roleName = Instance.role.Bag[0].Name;
                    string[] roleCardArray = reward[1].Split('|');
                    foreach (var item in roleCardArray)
                    {
                        string[] cardStr = item.Split(':');
                        if (cardStr[0] == roleName)
                        {
                            RewardForShow t_SubReward = GetRewardFromString(cardStr[1]);
                            foreach (var pair in t_SubReward.CardDic)
                            {
                                if (t_Reward.CardDic.ContainsKey(pair.Key))
                                    t_Reward.CardDic[pair.Key] = t_Reward.CardDic[pair.Key] + pair.Value;
                                else
                                    t_Reward.CardDic.Add(pair.Key, pair.Value);
                            }
                            t_Reward.RewardType = t_SubReward.RewardType;
                        }
                    }
                    break;
                // Equipment names missing from DataReader.equipmentNameDic are skipped without a
                // message.
                case "装备":
                    string[] equipNameArr = reward[1].Split(new string[] { "，", ","}, StringSplitOptions.RemoveEmptyEntries);
                    int t_equipNum = System.Convert.ToInt32(equipNameArr[1]);
                    if (DataReader.equipmentNameDic.ContainsKey(equipNameArr[0])) {
                        if (t_Reward.EquipDic.ContainsKey(equipNameArr[0])) {
                            t_Reward.EquipDic[equipNameArr[0]] += t_equipNum;
                        } else
                            t_Reward.EquipDic.Add(equipNameArr[0], t_equipNum);
                        t_Reward.RewardType = RewardType.Equip;
                    }
                    break;
                // Fragments are checked against the same equipment name table, so the name given
                // must be an equipment name.
                case "装备碎片":
                    string[] equipFragArr = reward[1].Split(new string[] { "，", ","}, StringSplitOptions.RemoveEmptyEntries);
                    int t_equipFragNum = System.Convert.ToInt32(equipFragArr[1]);
                    if (DataReader.equipmentNameDic.ContainsKey(equipFragArr[0])) {
                        if (t_Reward.EquipFragDic.ContainsKey(equipFragArr[0])) {
                            t_Reward.EquipFragDic[equipFragArr[0]] += t_equipFragNum;
                        } else
                            t_Reward.EquipFragDic.Add(equipFragArr[0], t_equipFragNum);
                        t_Reward.RewardType = RewardType.EquipFrag;
                    }
                    break;
                case "等级":
                    t_Reward.Level = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Level;
                    break;
                case "领导力":
                    t_Reward.Leadership = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Leadership;
                    break;
                case "角色升级需要经验":
                    t_Reward.LvExp = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.LvExp;
					break;
                case "行军令":
                    t_Reward.Shas = System.Convert.ToInt32(reward[1]);
                    t_Reward.RewardType = RewardType.Shas;
                    break;
                // Unknown type words are logged as errors and skipped.
                default:
                    Debug.LogError("奖励字段 出现未处理类型：" + reward[0]);
                    break;
            }


        }
        // More than one entry marks the result Multi, replacing the type set by the last entry; a
        // single entry keeps its own type.
        if (rewards.Length > 1) {
            t_Reward.RewardType = RewardType.Multi;
        }
        return t_Reward;
    }

    /// <summary>
    /// 获取背包容量：背包最大空间- 卡牌数量
    /// </summary>
    public int GetBagRemainNum()
    {
        // The result goes negative when Bag holds more than MaxBag cards.
        return mRole.RoleInfo.MaxBag - Bag.Count;
    }

    /// <summary>
    /// 获取卡牌所需经验
    /// </summary>
    /// <returns>The level up exp.</returns>
    /// <param name="level">Level.</param>
    /// <param name="quality">Quality.</param>
    public int GetLevelUpExp(int level, int quality)
    {
        // Falls back to 1000 without a loaded table. Level and quality are 1-based and clamped
        // into range, so level 0 reads row 0 and a level past the end reads the last row.
        if (DataReader.levelDataConfig == null) {
            return 1000;
        }
        LevelDataConfig levelData = DataReader.levelDataConfig[Mathf.Clamp(level - 1, 0, DataReader.levelDataConfig.Count - 1)];
        return (levelData.LevelUpExp[Mathf.Clamp(quality - 1, 0, levelData.LevelUpExp.Count - 1)]);
    }

    public int GetSacrificeExp(int level, int quality)
    {
        // Same lookup as GetLevelUpExp, but from SacrificeExp and with a fallback of 100.
        if (DataReader.levelDataConfig == null) {
            return 100;
        }
        LevelDataConfig levelData = DataReader.levelDataConfig[Mathf.Clamp(level - 1, 0, DataReader.levelDataConfig.Count - 1)];
        return (levelData.SacrificeExp[Mathf.Clamp(quality - 1, 0, levelData.SacrificeExp.Count - 1)]);
    }

    /// <summary>
    /// Lineups by key, each a list of slots; keys 1 to 5 come from FirstSetBattleConfig or the
    /// saved file.
    /// </summary>
    private Dictionary<int, List<BattleConfig>> battleDic;
    /// <summary>
    /// 获取挑战阵容
    /// </summary>
    public List<BattleConfig> GetBattleConfig(int key) {
        // Key 2 returns the arena lineup. Key 4 is fetched fresh from FengFieldData on each call
        // and stored into battleDic, so battleDic must exist before key 4 is requested.
        if (key == 2) {
            return this.GetArenaBattleConfig();
        }
        if (key == 4) {
            battleDic[4] = FengFieldData.Instance.GetFieldBattleConfig();
            return battleDic[4];
        }
        if (battleDic != null && battleDic.ContainsKey(key)) {
            return battleDic[key];
        }
        
        return null;
    }

    /// <summary>
    /// 获取挑战阵容，并保证队伍中卡牌数据同步
    /// </summary>
    private void GetBattleConfig()
    {
        // Called from InitBag after Bag is built; an empty Bag skips loading and leaves battleDic
        // as it was.
        if (Bag.Count <= 0)
        {
            return;
        }
        if (teamCardList == null)
        {
            teamCardList = new List<HeroConfig>();
        }
        teamCardList.Clear();
        Log.Wsy("[GetBattleConfig] Bag Count:" + Bag.Count);
        // Lineups are saved per user name, so user must be set before this runs.
        string filePath = Config.GetDataPath("BattleConfig_" + user.name + ".txt");

        byte[] btyes;
        // New users and a missing file both start from empty lineups; otherwise the file is
        // deserialized.
        if (newUser || !ResManager.Instance.ReadFromLocal(out btyes, filePath))
        {
            FirstSetBattleConfig();
        }
        else //已经配置阵容,缓存数据的HeroConfig不一定是Bag.List的HeroConfig,是序列化的，所以要重新赋值
        {
            string tm1 = "BattleConfig";
            battleDic = btyes.DeserializeFromBytes<Dictionary<int, List<BattleConfig>>>();
            if (battleDic == null)
            {
                FirstSetBattleConfig();
            }

            // Keys 1 to 5 are walked with five slots each. Key 2 is swapped for the arena list,
            // and the other slots get hero and subHero from Bag by id, with OnZhen set to the
            // lineup key; an id not in Bag leaves the slot empty.
            for (int i = 1; i < 6; i++)
            {
                if (i == 2) {
                    battleDic[i] = this.GetArenaBattleConfig();
                } else {
                    for (int j = 0; j < 5; j++)
                    {
                        var tBattle = battleDic[i][j];
                        // tm1 gathers key, slot, seat and hero id for each slot, for the log
                        // written after the loop.
                        tm1 += "\n" + string.Format("[{0}-{1}]id={2}, {3}", i, j, tBattle.seat, tBattle.heroID);
                        tBattle.hero = Bag.FirstOrDefault(o => o._id == tBattle.heroID);
                        if (tBattle.hero != null)
                        {
                            tBattle.hero.OnZhen = i;
                        }
                        tBattle.subHero = Bag.FirstOrDefault(o => o._id == tBattle.subHeroID);
                        if (tBattle.subHero != null)
                        {
                            tBattle.subHero.OnZhen = i;
                        }
                    }
                }
            }
            Log.Wsy(tm1);
        }
    }

    /// <summary>
    /// 初次打开游戏初始化战斗阵容
    /// </summary>
    private void FirstSetBattleConfig()
    {
        // Creates keys 1 to 5, each with five empty slots; when lineups load from file,
        // GetBattleConfig swaps key 2 for the six-slot arena list.
        battleDic = new Dictionary<int, List<BattleConfig>>();
        for (int i = 1; i < 6; i++)
        {
            List<BattleConfig> tList = new List<BattleConfig>();
            for (int j = 0; j < 5; j++)
            {
                BattleConfig tBattleConfig = new BattleConfig();
                tList.Add(tBattleConfig);
            }
            battleDic.Add(i, tList);
        }
    }

    /// <summary>
    /// 本地存储战斗阵容
    /// </summary>
    public void SaveBattleConfig()
    {
        // Does nothing when no change is flagged. Otherwise it resets the flag, sets OnZhen on
        // each slot's heroes to the lineup key and copies their ids into heroID and subHeroID,
        // then writes the dictionary to the user's file. GetBattleConfig reads those ids back, so
        // they must be refreshed before the write.
        if (battleDic == null || !Instance.BattleConfigChange)
        {
            return;
        }
        BattleConfigChange = false;
        string filePath = Config.GetDataPath("BattleConfig_" + user.name + ".txt");
        // teamCardList is emptied here and refilled only by BagDataChange.
        teamCardList.Clear();
        for (int i = 1; i < 6; i++)
        {
            List<BattleConfig> arr = battleDic[i];
            arr = battleDic[i];
            if (arr == null)
            {
                continue;
            }
            for (int j = 0, jmax = arr.Count; j < jmax; j++)
            {
                var item = arr[j];
                if (item.hero != null)
                {
                    item.hero.OnZhen = i;
                }
                if (item.subHero != null)
                {
                    item.subHero.OnZhen = i;
                }
                // Empty slots store an empty id, which matches no card when the file is loaded
                // again.
                item.heroID = item.hero == null ? string.Empty : item.hero._id;
                item.subHeroID = item.subHero == null ? string.Empty : item.subHero._id;
            }
        }
        ResManager.Instance.SaveToLocal(battleDic.SerializeToBytes(), filePath);
    }

    /// <summary>
    /// 数据改变后，重新取得数据
    /// </summary>
    public void BagDataChange()
    {
        // After Bag entries are replaced, points each slot's hero and subHero at the Bag object
        // with the same _id, or null if that card is gone, and rebuilds teamCardList from the
        // slots that still have cards. Does nothing before lineups exist.
        if (battleDic == null)
        {
            return;
        }
        teamCardList.Clear();
        for (int i = 1; i < 6; i++)
        {
            List<BattleConfig> arr = battleDic[i];
            if (arr == null)
            {
                continue;
            }
            for (int j = 0, jmax = arr.Count; j < jmax; j++)
            {
                var tBattle = arr[j];
                if (tBattle.hero != null)
                {
                    tBattle.hero = Instance.Bag.FirstOrDefault(o => o._id == tBattle.hero._id);
                }
                if (tBattle.subHero != null)
                {
                    tBattle.subHero = Instance.Bag.FirstOrDefault(o => o._id == tBattle.subHero._id);
                }
                if (tBattle.hero != null)
                {
                    this.teamCardList.Add(tBattle.hero);
                }
                if (tBattle.subHero != null)
                {
                    this.teamCardList.Add(tBattle.subHero);
                }
            }
        }

    }

    /// <summary>
    /// 获取挑战阵容卡牌id，主副将
    /// </summary>
    public List<HeroConfig> GetTeamCard()
    {
        // Creates the list on first use so callers never get null; BagDataChange refills this same
        // object.
        if (this.teamCardList == null)
        {
            this.teamCardList = new List<HeroConfig>();
        }
        return this.teamCardList;
    }

    /// <summary>
    /// 获得卡牌在Bag中的Index
    /// </summary>
    /// <returns>The bag index.</returns>
    /// <param name="item">卡牌.</param>
    public int GetBagIndex(HeroConfig item)
    {
        // Returns -1 when the card is not found or Bag is not built yet.
        if (Bag != null)
        {
            return Bag.IndexOf(item);
        }
        return -1;
    }

    /// <summary>
    /// 获取碎片在Fragments中的Index
    /// </summary>
    /// <returns>The debris index.</returns>
    /// <param name="item">碎片.</param>
    public int GetDebrisIndex(FragmentSimpleConfig item)
    {
        // Returns -1 when the fragment is not found or no role is set.
        if (mRole != null)
        {
            return mRole.Fragments.IndexOf(item);
        }
        return -1;
    }

    public string GetGuildJoName(SociatyMemberJob value)
    {
        SociatyMemberJob sociatyMemberJob = value;
        // Job values not listed here give an empty string.
        switch (sociatyMemberJob)
        {
            case SociatyMemberJob.Chairman:
                return Localization.Get("会长");
            case SociatyMemberJob.Vice_Chairman:
                return Localization.Get("副会长");
            case SociatyMemberJob.Eliter:
                return Localization.Get("精英");
            case SociatyMemberJob.Members:
                return Localization.Get("团员");
            case SociatyMemberJob.Normal:
                return Localization.Get("普通成员");
            default:
                return string.Empty;
        }
    }

	
    /// <summary>
    /// 减少限时活动关卡可进入次数
    /// </summary>
    public void reduceLimitDupTime()
    {
        // Finds the limited-time group whose first entry has the current enemy lineup's ZhenType
        // and lowers LastNum by one on each entry of that group, stopping at 0.
        litmitDupList.Find(aa => aa[0].ZhenType == DataSource.CurrentEnemyZhen.ZhenType).ForEach(c => { c.LastNum = c.LastNum > 0 ? --c.LastNum : 0; });
    }

    public void reducePataDupTime(int stage)
    {
        // Lowers by one the remaining count of the entry in NewPataDupView.pataAllData whose Stage
        // equals the given number.
        NewPataDupView.pataAllData.Find(aa => aa.Stage == stage).LastNum--;
    }

    /// <summary>
    /// 获取天赋累计加成
    /// </summary>
    /// <returns>The talents all add effect.</returns>
    /// <param name="TalentLevel">天赋等级.</param>
    public AddEffectConfig GetTalentsAllAddEffect(int TalentLevel)
    {
        // Adds GetAddEffect of each talent from level 1 through TalentLevel, so TalentLevel 3 sums
        // entries 1, 2 and 3, and 0 or less returns an empty effect. Each level in that range must
        // be a key in talentConfigDic.
        AddEffectConfig addEffect = new AddEffectConfig();
        for (int i = 1; i <= TalentLevel; i++)
        {
            TalentConfig talent = DataReader.talentConfigDic[i.ToString()];
            if (talent != null)
            {
                addEffect += talent.GetAddEffect();
            }
        }
        return addEffect;
    }
}
/// <summary>
/// Result of GetRewardFromString: plain amounts plus name-to-count dictionaries for stacked
/// rewards. RewardType names the last kind parsed, or Multi when the string held more than one
/// entry.
/// </summary>
public class RewardForShow
{
	public RewardType RewardType;
    public int Exp;
    public int Coin;
    public int Diamond;
	public int Fatigue;
    public int WinCount;
    public int LiLian;
    public int Point;
    /// <summary>
	/// 如有同名卡牌，卡牌信息以key:卡牌名字，value:数量，处理
	/// </summary>
    public Dictionary<string, int> CardDic = new Dictionary<string, int>();
    /// <summary>
	/// 如有同名碎片，碎片信息以key:卡牌名字，value:数量，处理
	/// </summary>
    public Dictionary<string, int> FragDic = new Dictionary<string, int>();
    /// <summary>
    /// The only plain amount that adds up across repeated entries instead of being overwritten.
    /// </summary>
    public int SP;
    /// <summary>
    /// 如有同名灵石，灵石存储累加数量
    /// </summary>
    public Dictionary<string, int> ZhuLingStoneList = new Dictionary<string, int>();
    /// <summary>
    /// 装备
    /// </summary>
    public Dictionary<string, int> EquipDic = new Dictionary<string, int>();
    /// <summary>
    /// 已获取装备碎片信息
    /// </summary>
    public Dictionary<string, int> EquipFragDic = new Dictionary<string, int>();
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 领导力
    /// </summary>
    public int Leadership;
    /// <summary>
    /// 升级经验
    /// </summary>
    public int LvExp;
    /// <summary>
    /// 行军令
    /// </summary>
    public int Shas;
}
