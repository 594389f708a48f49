/*
 * Static comparison methods order shop items, heroes, hero fragments and equipment for display
 * lists; the file also holds plain data holders for feedback questions, servers, players, guilds
 * and battle seats. SortHeroCard and SortDebrisCard pick a comparer from an enum value and then
 * write that value into each element's sortType, while SortPartEquip picks a comparer but writes
 * nothing back. Fragment comparers load base card config through UIDataManager.Instance, and the
 * EquipmentBag overloads load configs through DataReader before delegating to the EquipmentConfig
 * overloads. Most comparers return 0 when either argument is null. List.Sort is not stable, so
 * items that compare equal may swap places between sorts.
 */
using System.Collections.Generic;

public class DataSort
{
    public DataSort()
    {
    }

    /// <summary>
    /// 商城商品排序
    /// </summary>	
    public static int SortShopItemByPos(ShopItemConfig a, ShopItemConfig b)
    {
        if (a != null && b != null)
        {
            // Ascending by Position, so a lower Position is shown first.
            return a.Position.CompareTo(b.Position);
        }

        return 0;
    }

    /// <summary>
    /// 英雄列表按类型排序
    /// </summary>	
    public static void SortHeroCard(List<HeroConfig> list, HeroCardSortType type)
    {
        if (list == null)
            return;


        // CollectTime and any enum value without a case leave the list in its current order, but
        // sortType is still written below.
        switch (type)
        {
            case HeroCardSortType.Attack:
                list.Sort(SortHeroByAttack);
                break;
            case HeroCardSortType.Attack2:
                list.Sort(SortHeroByAttack2);
                break;
            case HeroCardSortType.Career:
                list.Sort(SortHeroByCareer);
                break;
            case HeroCardSortType.CollectTime:
                break;
            case HeroCardSortType.Country:
                list.Sort(SortHeroByCountry);
                break;
            case HeroCardSortType.Quality:
                list.Sort(SortHeroByQuality);
                break;
            case HeroCardSortType.Hp:
                list.Sort(SortHeroByHp);
                break;
            case HeroCardSortType.Fight:
                list.Sort(SortHeroByFifht);
                break;
            case HeroCardSortType.Level:
                list.Sort(SortHeroByLevel);
                break;
            case HeroCardSortType.Leader:
                list.Sort(SortHeroByLeader);
                break;
            case HeroCardSortType.Upload:
                list.Sort(SortHeroByUpload);
                break;
        }
		
		// Runs after every branch, including the ones that do not sort, so each hero records the
		// type last asked for.
		for (int i=0,max=list.Count; i<max; ++i)
		{
			list[i].sortType = type;
		}
    }

    /// <summary>
    /// 英雄碎片列表按类型排序
    /// </summary>	
    public static void SortDebrisCard(List<FragmentConfig> list, DebrisCardSortType type)
    {
        if (list == null)
            return;


        // Count sorts by fragment count, Fight sorts by the fight value of the hero built from
        // each fragment's base card, and enum values not listed here leave the order unchanged.
        switch (type)
        {
            case DebrisCardSortType.Career:
                list.Sort(SortHeroByCareer);
                break;

            case DebrisCardSortType.Quality:
                list.Sort(SortHeroByQuality);
                break;
            case DebrisCardSortType.Country:
                list.Sort(SortHeroByCountry);
                break;

            case DebrisCardSortType.Count:
                list.Sort(SortHeroByCount);
                break;
            case DebrisCardSortType.Fight:
                list.Sort(SortHeroByFight);
                break;

        }
		
		for (int i=0,max=list.Count; i<max; ++i)
		{
			list[i].sortType = type;
		}
    }

    /// <summary>
    /// 碎片装备列表按类型排序
    /// </summary>	
    public static void SortPartEquip(List<EquipmentConfig> list, DebrisCardSortType type)
    {
        if (list == null)
            return;

        // Only Quality and Count reorder this list, and unlike the two methods above, this one
        // does not write sortType.
        switch (type)
        {
            case DebrisCardSortType.Quality:
                list.Sort(SortPartEquipByQuality);
                break;
            case DebrisCardSortType.Count:
                list.Sort(SortPartEquipByCount);
                break;
        }
    }

    /// <summary>
    /// 碎片装备列表 - 已使用装备排序方获 - 已使的排后面
    /// </summary>	
    public static int SortEquipByUsed(EquipmentBag a, EquipmentBag b)
    {


        if (a != null && b != null)
        {

            // Items whose UserCard is set sort after items without one. Two items that are both
            // set, or both unset, compare equal.
            if (a.UserCard != null && b.UserCard == null)
                return 1;
            if (b.UserCard != null && a.UserCard == null)
                return -1;
        }

        return 0;
    }


    public static int SortPartEquipByQuality(EquipmentConfig a, EquipmentConfig b)
    {

        if (a != null && b != null)
        {
            // Descending by EquipmentQuality, and on a tie, descending by fragment count, with a
            // null fragment list counted as 0. Example: with equal quality, 3 fragments against 1
            // gives a1 > a2, returns -1, so the item with 3 comes first.
            if (a.EquipmentQuality < b.EquipmentQuality)
                return 1;
            if (a.EquipmentQuality > b.EquipmentQuality)
                return -1;


            int a1 = a.fragment == null ? 0 : a.fragment.Count;
            int a2 = b.fragment == null ? 0 : b.fragment.Count;
            if (a1 < a2)
                return 1;
            if (a1 > a2)
                return -1;
        }

        return 0;
    }
    public static int SortPartEquipByCount(EquipmentConfig a, EquipmentConfig b)
    {

        if (a != null && b != null)
        {
            // Same two keys as SortPartEquipByQuality in the opposite priority: fragment count
            // descending first, then quality descending.
            int a1 = a.fragment == null ? 0 : a.fragment.Count;
            int a2 = b.fragment == null ? 0 : b.fragment.Count;
            if (a1 < a2)
                return 1;
            if (a1 > a2)
                return -1;


            if (a.EquipmentQuality < b.EquipmentQuality)
                return 1;
            if (a.EquipmentQuality > b.EquipmentQuality)
                return -1;
        }

        return 0;
    }

    /// <summary>
    /// 装备 - 排序方法 
    /// </summary>	
    /// <param name="a">背包装备</param>
    /// <param name="b">背包装备</param>
    public static int SortEquipByQuality(EquipmentBag a, EquipmentBag b)
    {
        // Resolves each bag item to its config by Name. If either lookup yields null, the config
        // overload below returns 0.
        EquipmentConfig c_a = DataReader.GetEquipByName(a.Name);
        EquipmentConfig c_b = DataReader.GetEquipByName(b.Name);

        return SortEquipByQuality(c_a, c_b);
    }

    /// <summary>
    /// 装备 - 排序方法 
    /// </summary>	
    /// <param name="a">装备</param>
    /// <param name="b">装备</param>
    public static int SortEquipByQuality(EquipmentConfig a, EquipmentConfig b)
    {

        if (a != null && b != null)
        {
            // Descending by quality, then by Name using the culture-sensitive string CompareTo, so
            // only items with the same name compare equal.
            if (a.EquipmentQuality < b.EquipmentQuality)
                return 1;

            if (a.EquipmentQuality > b.EquipmentQuality)
                return -1;

            return a.Name.CompareTo(b.Name);
        }

        return 0;
    }
    /// <summary>
    /// 装备 - 武力排序
    /// </summary>
    public static int SortEquipByForce(EquipmentBag a, EquipmentBag b)
    {
        EquipmentConfig c_a = DataReader.GetEquipByName(a.Name);
        EquipmentConfig c_b = DataReader.GetEquipByName(b.Name);
        return SortEquipByForce(c_a, c_b);
    }
    /// <summary>
    /// 装备 - 武力排序
    /// </summary>
    public static int SortEquipByForce(EquipmentConfig a, EquipmentConfig b)
    {

        if (a != null && b != null)
        {
            // Descending by Force; equal Force compares equal and has no tie-breaker.
            if (a.Force < b.Force)
                return 1;

            if (a.Force > b.Force)
                return -1;
        }

        return 0;
    }

    /// <summary>
    /// 装备 - 数量排序
    /// </summary>
    public static int SortEquipByCount(EquipmentConfig a, EquipmentConfig b)
    {

        if (a != null && b != null)
        {
            // Descending by the config's count field.
            if (a.count < b.count)
                return 1;

            if (a.count > b.count)
                return -1;
        }

        return 0;
    }

    /// <summary>
    /// 英雄 - 攻击排序
    /// </summary>
    public static int SortHeroByAttack(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            CardsQualityDataConfig aa = a.LvData;
            CardsQualityDataConfig bb = b.LvData;

            // The key is CardsBattle.Attack + Level × LvData.AttackInit, highest first. Example:
            // Attack 100, Level 5, AttackInit 10 gives 150, and 120 + 2 × 10 gives 140, so the
            // first hero returns -1 and sorts ahead.
            if (a.CardsBattle.Attack + (a.Level * aa.AttackInit) < b.CardsBattle.Attack + (b.Level * bb.AttackInit))
                return 1;

            if (a.CardsBattle.Attack + (a.Level * aa.AttackInit) > b.CardsBattle.Attack + (b.Level * bb.AttackInit))
                return -1;
        }

        return 0;
    }

    /// <summary>
    /// 英雄 - 战斗力升序排序
    /// </summary>
    public static int SortHeroByAttack2(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Ascending by HeroFightNum, the reverse of SortHeroByFifht. The value is computed
            // again for each check, so a comparison can call it up to four times.
            if (a.HeroFightNum() > b.HeroFightNum())
                return 1;

            if (a.HeroFightNum() < b.HeroFightNum())
                return -1;
        }

        return 0;
    }

    static int SortHeroByCareer(HeroConfig a, HeroConfig b)
    {

        if (a != null && b != null)
        {
            // Ascending by Character, the only sort here on the HeroConfig field itself rather
            // than on base data.
            if (a.Character < b.Character)
                return -1;
            if (a.Character > b.Character)
                return 1;
        }
        return 0;
    }
    static int SortHeroByCareer(FragmentConfig a, FragmentConfig b)
    {
        if (a != null && b != null)
        {
            // Both base configs are fetched before the special-name checks, so the lookups run
            // even when one of those checks decides the result.
            CardsConfig aa = UIDataManager.Instance.GetHeroBaseConfigByName(a.CardsName);
            CardsConfig bb = UIDataManager.Instance.GetHeroBaseConfigByName(b.CardsName);

            // A fragment whose Name equals this literal sorts before every other fragment; the
            // same check appears in every fragment comparer below.
            if (a.Name == "万能碎片")
                return -1;
            if (b.Name == "万能碎片")
                return 1;

            // Apart from that special fragment, the order is ascending by the base card's
            // Character.
            if (aa.BaseData.Character < bb.BaseData.Character)
                return -1;
            if (aa.BaseData.Character > bb.BaseData.Character)
                return 1;
        }

        return 0;
    }

    static int SortHeroByCountry(HeroConfig a, HeroConfig b)
    {

        if (a != null && b != null)
        {
            // Ascending by Country with no tie-breaker, unlike the fragment overload, which falls
            // back to ShowValue.
            if (a.Country < b.Country)
                return -1;
            if (a.Country > b.Country)
                return 1;
        }
        return 0;
    }
    static int SortHeroByCountry(FragmentConfig a, FragmentConfig b)
    {

        if (a != null && b != null)
        {
            CardsConfig aa = UIDataManager.Instance.GetHeroBaseConfigByName(a.CardsName);
            CardsConfig bb = UIDataManager.Instance.GetHeroBaseConfigByName(b.CardsName);

            // The special-name check runs before the Country comparison, so it wins regardless of
            // country.
            if (a.Name == "万能碎片")
                return -1;
            if (b.Name == "万能碎片")
                return 1;

            if (aa.BaseData.Country < bb.BaseData.Country)
                return -1;
            if (aa.BaseData.Country > bb.BaseData.Country)
                return 1;

            // Within one country, the order is ascending by the base card's ShowValue.
            if (aa.BaseData.ShowValue < bb.BaseData.ShowValue)
                return -1;
            if (aa.BaseData.ShowValue > bb.BaseData.ShowValue)
                return 1;
        }

        return 0;
    }
    static int SortHeroByCount(FragmentConfig a, FragmentConfig b)
    {

        if (a != null && b != null)
        {
            if (a.Name == "万能碎片")
                return -1;
            if (b.Name == "万能碎片")
                return 1;
            // Descending by the fragment's own count, and on a tie, ascending by the base card's
            // ShowValue, which is looked up only when the counts are equal.
            if (a.count < b.count)
                return 1;
            if (a.count > b.count)
                return -1;

            CardsConfig aa = UIDataManager.Instance.GetHeroBaseConfigByName(a.CardsName);
            CardsConfig bb = UIDataManager.Instance.GetHeroBaseConfigByName(b.CardsName);

            if (aa.BaseData.ShowValue < bb.BaseData.ShowValue)
                return -1;
            if (aa.BaseData.ShowValue > bb.BaseData.ShowValue)
                return 1;
        }

        return 0;
    }

    /// <summary>
    /// 碎片列表按战斗力排序
    /// </summary>
    static int SortHeroByFight(FragmentConfig a, FragmentConfig b)
    {
        if (a != null && b != null)
        {
            // Builds a HeroConfig from each fragment's base card through CardsToSimple and
            // GetHeroConfigFromSimple(true, 0), so the fight value comes from that built hero and
            // not from any hero the player owns.
            HeroConfig aa = UIDataManager.Instance.GetHeroBaseConfigByName(a.CardsName).CardsToSimple().GetHeroConfigFromSimple(true, 0);
            HeroConfig bb = UIDataManager.Instance.GetHeroBaseConfigByName(b.CardsName).CardsToSimple().GetHeroConfigFromSimple(true, 0);

            if (a.Name == "万能碎片")
                return -1;
            if (b.Name == "万能碎片")
                return 1;

            // Ascending by fight value here, while the HeroConfig Fight sort (SortHeroByFifht) is
            // descending. Ties fall back to ascending ShowValue.
            if (aa.HeroFightNum() < bb.HeroFightNum())
                return -1;
            if (aa.HeroFightNum() > bb.HeroFightNum())
                return 1;

            if (aa.BaseData.ShowValue < bb.BaseData.ShowValue)
                return -1;
            if (aa.BaseData.ShowValue > bb.BaseData.ShowValue)
                return 1;
        }

        return 0;
    }

    /// <summary>
    /// 英雄 - 血量排序
    /// </summary>
    static int SortHeroByHp(HeroConfig a, HeroConfig b)
    {

        if (a != null && b != null)
        {
            // Descending by GetHpData, and on a tie, ascending by ShowValue.
            if (a.GetHpData() < b.GetHpData())
                return 1;

            if (a.GetHpData() > b.GetHpData())
                return -1;

            if (a.BaseData.ShowValue < b.BaseData.ShowValue)
                return -1;
            if (a.BaseData.ShowValue > b.BaseData.ShowValue)
                return 1;

        }

        return 0;
    }

    static int SortHeroByFifht(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Descending by HeroFightNum, used for HeroCardSortType.Fight.
            if (a.HeroFightNum() < b.HeroFightNum())
                return 1;

            if (a.HeroFightNum() > b.HeroFightNum())
                return -1;
        }

        return 0;
    }

    static int SortHeroByLeader(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Descending by the Leadership of each hero's LvData.
            if (a.LvData.Leadership < b.LvData.Leadership)
                return 1;

            if (a.LvData.Leadership > b.LvData.Leadership)
                return -1;
        }

        return 0;
    }

    static int SortHeroByUpload(HeroConfig a, HeroConfig b)
    {

        if (a != null && b != null)
        {
            // Greater Uploaded values come first, and heroes with equal Uploaded are ordered by
            // HeroFightNum, highest first.
            if (a.Uploaded > b.Uploaded)
                return -1;
            else if (b.Uploaded > a.Uploaded)
                return 1;
            else if (b.Uploaded == a.Uploaded)
            {
                if (a.HeroFightNum() < b.HeroFightNum())
                    return 1;

                if (a.HeroFightNum() > b.HeroFightNum())
                    return -1;
            }
        }

        return 0;
    }

    static int SortHeroByQuality(HeroConfig a, HeroConfig b)
    {

        if (a != null && b != null)
        {
            CardsQualityDataConfig aa = a.LvData;
            CardsQualityDataConfig bb = b.LvData;

            // Descending by the quality in LvData, and on a tie, ascending by base ShowValue.
            if (aa.Quality < bb.Quality)
                return 1;

            if (aa.Quality > bb.Quality)
                return -1;

            if (a.BaseData.ShowValue < b.BaseData.ShowValue)
                return -1;
            if (a.BaseData.ShowValue > b.BaseData.ShowValue)
                return 1;

        }

        return 0;
    }
    static int SortHeroByQuality(FragmentConfig a, FragmentConfig b)
    {

        if (a != null && b != null)
        {
            if (a.Name == "万能碎片")
                return -1;
            if (b.Name == "万能碎片")
                return 1;


            CardsConfig aa = UIDataManager.Instance.GetHeroBaseConfigByName(a.CardsName);
            CardsConfig bb = UIDataManager.Instance.GetHeroBaseConfigByName(b.CardsName);

            // If either base config is missing, the pair compares equal instead of being ordered
            // by quality.
            if (aa != null && bb != null)
            {
                // The quality entry is picked by the fragment's own Quality value from its base
                // card, then compared in descending order.
                CardsQualityDataConfig cc = aa.GetLvDataByQuality(a.Quality);
                CardsQualityDataConfig dd = bb.GetLvDataByQuality(b.Quality);

                if (cc.Quality < dd.Quality)
                    return 1;

                if (cc.Quality > dd.Quality)
                    return -1;
            }
        }

        return 0;
    }

    static int SortHeroByLevel(HeroConfig a, HeroConfig b)
    {

        if (a != null && b != null)
        {
            // Descending by Level, so higher-level heroes come first.
            if (a.Level < b.Level)
                return 1;

            if (a.Level > b.Level)
                return -1;
        }

        return 0;
    }
}
/// <summary>
/// 问题反馈数据排序，外加数据结构
/// </summary>	
public class QuestionVO
{
    /// <summary>
    /// id and time are set elsewhere; time is compared as a string, not parsed as a date.
    /// </summary>
    public int id;
    public string time;
    public string question;
    public string answer;

    public int CompareTo(QuestionVO target)
    {
        // A string comparison, so the result follows the text of time and not any parsed date
        // value.
        return this.time.CompareTo(target.time);
    }

    public static void Sort(List<object> list)
    {
        if (list == null)
            return;

        // Exchange sort in O(n²): each later element that compares greater than position i is
        // swapped into i, leaving the list in descending order of time. Each element is cast with
        // as, so every entry needs to be a QuestionVO.
        for (int i = 0; i < list.Count - 1; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if ((list[i] as QuestionVO).CompareTo(list[j] as QuestionVO) < 0)
                {
                    object o = new object();
                    o = list[i];
                    list[i] = list[j];
                    list[j] = o;
                }
            }
        }
    }
}

/// <summary>
/// 服务器列表数据排序，外加数据结构
/// </summary>	
public class ServerVO
{
    public string id;
    public string name;
    public string IP;
    public string type;
    public string ResURL;
    public string Plat_Id;
    public int Recommend;

    /// <summary>
    /// Builds a server entry from a string dictionary. Every key read here except Plat_Id has to be
    /// present, since the indexer throws KeyNotFoundException when one is missing.
    /// </summary>
    public ServerVO(Dictionary<string, string> dicBody)
    {
        this.id = dicBody["Server_id"];
        this.name = dicBody["Server_Name"];
        this.IP = dicBody["IP_Address"];
        this.type = dicBody["New_Server"];
        this.ResURL = dicBody["Res_Address"];
        // int.Parse throws FormatException if Recommend is not an integer string, so the entry is
        // then never built.
        this.Recommend = int.Parse(dicBody["Recommend"]);
        // Plat_Id is optional and stays null when the key is absent.
        if (dicBody.ContainsKey("Plat_Id"))
        {
            this.Plat_Id = dicBody["Plat_Id"];
        }
    }
    public static int Sort(ServerVO a, ServerVO b)
    {
        if (a != null && b != null)
        {
            // Compares ids as numbers, so "9" comes before "10". A plain string compare would put
            // "10" first, and a non-numeric id makes int.Parse throw.
            int c_a = int.Parse(a.id);
            int c_b = int.Parse(b.id);

            if (c_a < c_b)
                return -1;

            if (c_a > c_b)
                return 1;
        }

        return 0;
    }
}

/// <summary>
/// 玩家数据结构
/// </summary>	
public class PlayerVO
{
    /// <summary>
    /// Data holder for one player entry, filled elsewhere.
    /// </summary>
    public int id;
	public int rank;
    public int level;
    public int sex;
    public int guildDevote;
    public int guildJob;
    public string name;
    public string guild;
}

/// <summary>
/// 帮会数据结构
/// </summary>
public class GuildVO
{
    /// <summary>
    /// Data holder for one guild entry; foundedTime is kept as text.
    /// </summary>
    public int id;
    public int memberCount;
    public int LeaderLevel;
    public string name;
    public string Leader;
    public string foundedTime;
    public string icon;
    public string sign;
}
public class EnrollCheckVO
{
    /// <summary>
    /// Data holder for one request to join a guild.
    /// </summary>
    public int id;
    public string time;
    public string detail;
    public string name;
    public int sex;
    public int level;
}
public class GuildSkillVO
{
    /// <summary>
    /// Data holder for one guild skill entry.
    /// </summary>
    public int id;
    public string name;
    public string detail;
    public int useState;
}
/// <summary>
/// 公会数据
/// </summary>
public class GuildData
{
    public int id;
    public GuildVO myGuild;
    public List<GuildVO> guildList;
    public List<PlayerVO> memberList;
    public List<EnrollCheckVO> enrollRequestList;
    public List<GuildSkillVO> guildSkillList;

    /// <summary>
    /// Every list is created up front, so after construction callers can add to them without
    /// checking for null.
    /// </summary>
    public GuildData()
    {
        this.guildList = new List<GuildVO>();
        this.memberList = new List<PlayerVO>();
        this.enrollRequestList = new List<EnrollCheckVO>();
        this.guildSkillList = new List<GuildSkillVO>();
    }
}

public class QuestionData
{
    public int id;
    public List<QuestionVO> questionList;

    public QuestionData()
    {
        // Starts with an empty list, so questionList is never null after construction.
        this.questionList = new List<QuestionVO>();
    }
}

[ProtoBuf.ProtoContract]
public class BattleConfig
{
    /// <summary>
    /// Each ProtoMember number is the field's tag in the protobuf encoding. Changing a number
    /// breaks the reading of data encoded with the old one.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int seat;

    [ProtoBuf.ProtoMember(2)]
    public string heroID;
    
    [ProtoBuf.ProtoMember(3)]
    public string subHeroID;

    //布阵用
    public HeroConfig hero;
    /// <summary>
    /// hero and subHero have no ProtoMember attribute, so they are not serialized and have to be
    /// filled in again from heroID and subHeroID after deserialization.
    /// </summary>
    public HeroConfig subHero;
}
