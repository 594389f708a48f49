/*
 * Loads the game's configuration tables into static fields and caches them as files for later
 * starts. ReadDataByVersion compares the server's data version string with the one saved in
 * PlayerPrefs and sets refresh. It then calls PreReadData, which clears the cached files when
 * refresh is set and starts each Read* method. Each reader either deserializes its local file or,
 * when refresh is set or the file cannot be read, requests the table from the server, saves it and
 * fills its field, often through an Init* method that builds lookup dictionaries. The
 * CheckEnterData coroutine polls CheckData until a core set of tables is non-null, re-requesting
 * missing ones through LoadAgain, and then runs the stored callback.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using IntEnum;

/// <summary>
/// Tables read at startup are kept in these static fields, so one shared set exists for the whole
/// process. The stage and evolve-cost readers instead hand their data to a callback without storing
/// it.
/// </summary>
public class DataReader
{
    /// <summary>
    /// Set by ReadDataByVersion before PreReadData runs. While it is true, the Read* methods skip
    /// the local file: most of them request fresh data from the server, and ReadStageInfoDic yields
    /// an empty dictionary. deleteDataFloder also clears the cache folder.
    /// </summary>
    public static bool refresh = false;
    /// <summary>
    /// Becomes true when CheckData finds every core table loaded; nothing in this class sets it
    /// back to false.
    /// </summary>
    public static bool hasRead = false;
    /// <summary>
    /// Task configs keyed by _id and filled by InitTaskConfigDic. GetTaskTableConfig reads it and
    /// CheckData requires it to be non-null.
    /// </summary>
    static Dictionary<string, TaskTableConfig> taskConfigDic;
    #region 碎片相关
    /// <summary>
    /// Name-keyed index over fragmentConfigList. It is never cleared, so on a reload the first
    /// object stored for a name stays.
    /// </summary>
    static public Dictionary<string, FragmentConfig> fragmentConfigNameDic;
    /// <summary>
    /// Name-keyed index over zhuLingStoneConfig, with the same keep-first, never-cleared rule as
    /// the fragment index.
    /// </summary>
    static public Dictionary<string, ZhuLingStoneConfig> zhuLingConfigNameDic;
    #endregion
    static public List<ZhuLingStoneUpgradeConfig> zhuLingUpgradeConfigList;
    public static List<FragmentConfig> fragmentConfigList;
    /// <summary>
    /// Talent configs keyed by _id. InitTalentConfigDic replaces the whole dictionary on each load.
    /// </summary>
    public static Dictionary<string, TalentConfig> talentConfigDic ;
    static public List<ChargeConfig> chargeConfigList;
    /// <summary>
    /// VIP configs keyed by each row's VIP field, which GetVipConfig matches against a level
    /// number.
    /// </summary>
    static public Dictionary<int, VIPConfig> VIPConfigDic;
    /// <summary>
    /// Gift configs keyed by their string _id. GetVipGiftConfig looks them up with the VIP level
    /// converted to text.
    /// </summary>
    static public Dictionary<string, VIPGiftConfig> VIPGiftConfigDic;
    static public Dictionary<string, ChargeRecordConfig> ChargeRecordConfigDic;
    /// <summary>
    /// Raw hero card list. The two dictionaries below index the same CardsConfig objects by _id and
    /// by BaseData.Name.
    /// </summary>
    static public List<CardsConfig> baseCards;
    static public Dictionary<string, CardsConfig> heroBaseConfigIDDic;
    static public Dictionary<string, CardsConfig> heroBaseConfigNameDic;
    static public Dictionary<string, CardsAbuteValueConfig> CardsAbuteValueConfigDic;
    /// <summary>
    /// Role level rows keyed by Level. The field is private and read only through
    /// GetRoleLevelConfig.
    /// </summary>
    static Dictionary<int, RoleLevelConfig> RoleLevelConfigDic;
    /// <summary>
    /// Limit configs keyed by the LimitIdEum that each row returns from GetLimitId; the first row
    /// for an id is kept.
    /// </summary>
    static public Dictionary<LimitIdEum, LimitConfig> RoleLimConfigDic;
    static public List<NewbiGuideConfig> NewbiGuideConfigs;
    static public FiefConfig fiefConfig;
    public static List<SkillLevelConfig> skillLevelConfigList;
    /// <summary>
    /// Maps a skill level to that level row's Coin value. GetSkillLevelUpCoin reads it.
    /// </summary>
    static Dictionary<int, int> skillLevelUpExpDic;
    /// <summary>
    /// Holds the same list instance that ReadTips assigns to ProgressBar.Instance.tips.
    /// </summary>
    public static List<string> ProgressTips;
    public static List<HolidayListConfig> holidayListConfig;
    public static List<ZhuLingStoneConfig> zhuLingStoneConfig;    
    public static  List<StarPasssConfig> StarPasssConfigs;
    /// <summary>
    /// Held as a list; the two GetLianXieSkillConfig methods scan it with FindAll on every call.
    /// </summary>
    static  List<LianXieSkillConfig> lianXieSkillDic;
    public static List<LevelDataConfig> levelDataConfig;    
    /// <summary>
    /// Price configs keyed by NewCardType, keeping the first row per type. The cached file stores
    /// this dictionary, not the server's list.
    /// </summary>
    public static Dictionary<GetNewCardType, GetNewCardPriceConfig> cardPricesConfig;    
    static public List<DailyLoginRewardsConfig> DaiyLoginRewardList;    
    public static  Dictionary<string, ShopConfig> shopConfigDic;
    /// <summary>
    /// Equipment rows whose IsFragment is Yes, each with its matching player fragment attached.
    /// </summary>
    public static List<EquipmentConfig> equipPartConfigList;
    public static Dictionary<string, EquipmentConfig> equipmentNameDic;
    private static Dictionary<string, EquipmentConfig> equipmentIdDic;
    /// <summary>
    /// Equipment grouped by EquipmentType. It is cleared and refilled on each InitEquipConfigDic
    /// call.
    /// </summary>
    private static Dictionary<EquipmentType, List<EquipmentConfig>> equipConfigTypeDic;
    /// <summary>
    /// Equipment grouped by quality. Bucket 0 holds every item, and qualities above 4 are stored
    /// one lower; see InitEquipConfigDic.
    /// </summary>
    public static Dictionary<int, List<EquipmentConfig>> equipConfigQualityDic;
    public static List<SociatyLevelConfig> SociatyLevelConfigs;
    public static List<SociatyDonationConfig> SociatyDonationConfigs;
    public static List<SociatyDrawConfig> SociatyDrawConfigs;
    public static List<SociatyScienceConfig> SociatyScienceConfigs;
    public static Dictionary<string, string> SkillUpDesDic;
    public static RoleFundConfig RoleFundConfig;
    public static RoleStartSeven RoleStartSevenConfig;

    /// <summary>
    /// Returns null when the shop table is not loaded yet or the id is unknown.
    /// </summary>
    public static ShopConfig GetShopConfig(string id)
    {
        ShopConfig result = null;
        if (shopConfigDic != null&&shopConfigDic.ContainsKey(id))
        {
            result = shopConfigDic[id];
        }
        return result;
    }

    /// <summary>
    /// Returns 0 both when the table is not loaded and when the level has no row. For example, with
    /// a row (Level 3, Coin 500), level 3 gives 500 and level 99 gives 0, so callers cannot tell a
    /// missing level from a free one.
    /// </summary>
    public static int GetSkillLevelUpCoin(int level)
    {
        if (skillLevelUpExpDic != null && skillLevelUpExpDic.ContainsKey(level))
        {
            return skillLevelUpExpDic[level];
        }
        return 0;
    }

    /// <summary>
    /// Returns null when the table is not loaded or the level is absent.
    /// </summary>
    public static RoleLevelConfig GetRoleLevelConfig(int level)
    {
        RoleLevelConfig result = null;
        if (RoleLevelConfigDic!=null&&RoleLevelConfigDic.ContainsKey(level))
        {
            result = RoleLevelConfigDic[level];
        }
        return result;
    }

    /// <summary>
    /// Returns null when the name is empty or the list is not loaded. Otherwise it returns a new
    /// list, possibly empty, of the rows whose CardName equals heroName exactly.
    /// </summary>
    public static List<LianXieSkillConfig> GetLianXieSkillConfig(string heroName)
    {
        if (string.IsNullOrEmpty(heroName)||lianXieSkillDic == null)
        {
            return null;
        }
        List<LianXieSkillConfig> result = lianXieSkillDic.FindAll(a =>
       {
           return a.CardName == heroName;
       });
        return result;
    }

    /// <summary>
    /// Same contract as GetLianXieSkillConfig, but it matches the TargetHeroNameSt field instead of
    /// CardName.
    /// </summary>
    public static List<LianXieSkillConfig> GetLianXieSkillConfigByTarget(string tragetName)
    {
        if (string.IsNullOrEmpty(tragetName) ||lianXieSkillDic==null)
        {
            return null;
        }
        List<LianXieSkillConfig> result = lianXieSkillDic.FindAll(a=>
        {
            return a.TargetHeroNameSt == tragetName;
        });
        return result;
    }
    /// <summary>
    /// Returns the list stored in the index itself, not a copy. Adding or removing items changes
    /// what every later caller and the type index see.
    /// </summary>
    public static List<EquipmentConfig> GetAllEquipByType(EquipmentType type)
    {
        if (equipConfigTypeDic != null && equipConfigTypeDic.ContainsKey(type))
        {
            return equipConfigTypeDic[type];
        }
        return null;
    }

    /// <summary>
    /// Quality 0 returns every equipment item. Because InitEquipConfigDic stores quality 5 under 4
    /// and quality 6 under 5, asking for 4 returns items of both quality 4 and quality 5. Returns
    /// null for a key with no bucket.
    /// </summary>
    public static List<EquipmentConfig> GetAllEquipByQuality(int quality)
    {
        if (equipConfigQualityDic != null && equipConfigQualityDic.ContainsKey(quality))
        {
            return equipConfigQualityDic[quality];
        }
        return null;
    }
    /// <summary>
    /// On a miss this returns a fresh default EquipmentConfig, never null. Callers therefore need
    /// no null check but must recognise an empty object.
    /// </summary>
    public static EquipmentConfig GetEquipByName(string name)
    {
        if (equipmentNameDic!=null&&equipmentNameDic.ContainsKey(name))
        {
            return equipmentNameDic[name];
        }
        return new EquipmentConfig();
    }

    /// <summary>
    /// Same miss behaviour as GetEquipByName, looked up by _id instead of name.
    /// </summary>
    public static EquipmentConfig GetEquipByID(string key)
    {
        if (equipmentIdDic != null && equipmentIdDic.ContainsKey(key))
        {
            return equipmentIdDic[key];
        }
        return new EquipmentConfig();
    }

    /// <summary>
    /// Matches on param._id and returns null when the id has no task row.
    /// </summary>
    public static TaskTableConfig GetTaskTableConfig(TaskSimpleConfig param)
    {
        TaskTableConfig result = null;
        if (taskConfigDic.ContainsKey(param._id))
        {
            result = taskConfigDic[param._id];
        }
        return result;
    }

    #region Public Method
    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine. The callback is stored before the
    /// isReading check: a repeat call during a read replaces the pending callback and exits, and
    /// only the latest callback runs when CheckData succeeds.
    /// </summary>
    public static IEnumerator ReadDataByVersion(System.Action callback = null)
    {
        dataReadCallback = callback;
        if (isReading)
        {
            yield break;
        }
        isReading = true;
        string url = Global.ServerSource + "/api/user2/Version";
        WWW www = new WWW(url);
        yield return www;
        // The response text is used as is, and versions are compared by exact string equality
        // below.
        string serverVersion = www.text;
        // The key includes the server source, so each server keeps its own saved version.
        string versionKey = "DataVersion_" + Global.ServerSource;
        string versionStr = string.Empty;
        // On the first run there is no saved version, so the server version is stored and every
        // table is fetched fresh.
        if (!PlayerPrefs.HasKey(versionKey))
        {
            Log.Fenmetro("NO DataVersion");
            PlayerPrefs.SetString(versionKey, serverVersion);
            refresh = true;
            PreReadData();
        }
        else
        {
            versionStr = PlayerPrefs.GetString(versionKey);
            // Any difference triggers a refresh, not only a newer version. A saved "12" against a
            // server "11" still refetches everything.
            if (versionStr != serverVersion)
            {
                Log.Fenmetro("DataVersion Out:" + versionStr + "," + serverVersion);
                PlayerPrefs.SetString(versionKey, serverVersion);
                refresh = true;
            }
            else
            {
                refresh = false;
            }
            // PreReadData runs in both branches; only refresh decides whether the cache is deleted
            // and bypassed.
            PreReadData();
        }
        // A missing key defaults to 1, so tips are enabled unless a stored value other than 1
        // exists.
        bool  isEnbaleTip = PlayerPrefs.GetInt("isEnbaleTip", 1) == 1;
        // Tells the SDK layer whether data was refreshed, but only when an sdkControl instance
        // exists.
        if (GameStart.Instance.sdkControl != null)
        {
            GameStart.Instance.sdkControl.SetNoticeTip(isEnbaleTip, refresh);
        }

    }

    /// <summary>
    /// Returns false at the first of eleven core tables that is still null. When all eleven are
    /// present it sets hasRead, clears isReading so ReadDataByVersion can run again, and invokes
    /// the callback. Other tables, such as VIP, shop or fragments, are not tested and may still be
    /// null when the callback fires. Each successful call runs the callback again.
    /// </summary>
    public static bool CheckData()
    {
        if (taskConfigDic == null)
        {
            return  false;
        }
        if (baseCards == null)
        {
            return false;
        }
        if (heroBaseConfigIDDic == null)
        {
            return false;
        }
        if (heroBaseConfigNameDic == null)
        {
            return  false;
        }
        if (CardsAbuteValueConfigDic == null)
        {
            return false;
        }                     
        if (RoleLevelConfigDic == null)
        {
            return false;
        }        
        if (RoleLimConfigDic == null)
        {
            return false;
        }        
        if (NewbiGuideConfigs == null)
        {
            return false;
        }
        if (skillLevelConfigList == null)
        {
            return false;
        }
        if (ProgressTips == null)
        {
            return false;
        }
        if (equipConfigTypeDic == null)
        {
            return false;
        }
        hasRead = true;
        isReading = false;
        if (dataReadCallback != null)
            dataReadCallback();
        return true;
    }
    /// <summary>
    /// Re-issues reads for exactly the tables CheckData tests, skipping those already loaded.
    /// refresh is unchanged, so each read uses the same source rule as before. ReadHeroBaseConfig
    /// fills baseCards and both hero dictionaries at once.
    /// </summary>
    public static void LoadAgain()
    {
        Debug.LogError("重复下载");


        if (taskConfigDic == null)
        {
            ReadTaskConfig();
        }
        if (baseCards == null)
        {
            ReadHeroBaseConfig();
        }
        if (heroBaseConfigIDDic == null)
        {
            ReadHeroBaseConfig();
        }
        if (heroBaseConfigNameDic == null)
        {
            ReadHeroBaseConfig();
        }
        if (CardsAbuteValueConfigDic == null)
        {
            ReadCardsAbuteValueConfig();
        }
     
     
        if (RoleLevelConfigDic == null)
        {
            ReadRoleLevelList();
        }
        if (RoleLimConfigDic == null)
        {
            ReadRoleLimitConfigList();
        }
        if (NewbiGuideConfigs == null)
        {
            ReadAllGetNewbiGuideList();
        }
        if (skillLevelConfigList == null)
        {
            ReadAllSkillLevel();
        }
        if (ProgressTips == null)
        {
            ReadTips();
        }
        if (equipConfigTypeDic == null)
        {
            ReadEquipConfig();
        }
    }
    #endregion

    #region GetConfig

    static public void ReadPataStageInfoList(System.Action<List<ZhenConfig>> callback)
    {
        // Each cached table uses its own file under Config.GetDataPath, and the same name is used
        // to read and to save.
        string fileName = Config.GetDataPath("PataZhenConfigList.txt");
        byte[] result;
        // Pattern shared by the readers below. refresh forces a server request; otherwise a failed
        // local read also falls back to the server, whose result is saved so the next start can
        // read it from disk. The callback runs from whichever path produced the data.
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetStageList(100, data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback(data);
            });
        }
        else
        {
            List<ZhenConfig> data = ConvertHelper1.DeserializeFromBytes<List<ZhenConfig>>(result);
            callback(data);
        }
    }

    /// <summary>
    /// Same flow as ReadPataStageInfoList, with a different argument to GetStageList and a separate
    /// cache file.
    /// </summary>
    static public void ReadIntrusionStageInfoList(System.Action<List<ZhenConfig>> callback)
    {
        string fileName = Config.GetDataPath("IntrusionStageList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetStageList(301, data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback(data);
            });
        }
        else
        {
            List<ZhenConfig> data = ConvertHelper1.DeserializeFromBytes<List<ZhenConfig>>(result);
            callback(data);
        }
    }

    /// <summary>
    /// The raw server list is what gets saved, and SortActivityDup is applied after loading on both
    /// paths. Cached and fresh data are therefore treated alike.
    /// </summary>
    static public void ReadActivityStageInfoList(System.Action<List<ZhenConfig>> callback)
    {
        string fileName = Config.GetDataPath("ActivityZhenConfigList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetActivityChapterList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback(SortActivityDup(data));
            });
        }
        else
        {
            List<ZhenConfig> data = ConvertHelper1.DeserializeFromBytes<List<ZhenConfig>>(result);
            callback(SortActivityDup(data));
        }
    }

    /// <summary>
    /// Returns the same list instance unchanged. Any ordering added here reaches both callback
    /// paths, because the saved file holds the unprocessed list.
    /// </summary>
    static List<ZhenConfig> SortActivityDup(List<ZhenConfig> data)
    {
        List<ZhenConfig> result = data;
        return result;
    }

    /// <summary>
    /// This reader makes no server request. A refresh or an unreadable file yields a new empty
    /// dictionary, and the file's contents come only from SaveStageInfoDic. Because
    /// deleteDataFloder removes this file on refresh, saved stage info is discarded whenever the
    /// data version changes.
    /// </summary>
    static public void ReadStageInfoDic(System.Action<Dictionary<string, ZhenConfig>> callback)
    {
        string fileName = Config.GetDataPath("StageInfoDic.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            callback(new Dictionary<string, ZhenConfig>());
        }
        else
        {
            Dictionary<string, ZhenConfig> data = ConvertHelper1.DeserializeFromBytes<Dictionary<string, ZhenConfig>>(result);
            callback(data);
        }
    }

    /// <summary>
    /// Overwrites the file with the whole dictionary each time, so callers must pass the complete
    /// set of entries.
    /// </summary>
    static public void SaveStageInfoDic(Dictionary<string, ZhenConfig> data)
    {
        string fileName = Config.GetDataPath("StageInfoDic.txt");
        ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
    }



    /// <summary>
    /// Evolve costs are not kept in a field; each call hands the list to the callback only.
    /// </summary>
    static public void ReadEvolvCostList(System.Action<List<EvolveCardCostConfig>> callback)
    {
        string fileName = Config.GetDataPath("EvolvCostList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetEvolvCostList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback(data);
            });
        }
        else
        {
            List<EvolveCardCostConfig> data = ConvertHelper1.DeserializeFromBytes<List<EvolveCardCostConfig>>(result);
            callback(data);
        }
    }


    /// <summary>
    /// The callback is optional; PreReadData passes none. levelDataConfig is assigned before the
    /// callback runs, so the callback can read either source.
    /// </summary>
    static public void ReadLevelData(System.Action<List<LevelDataConfig>> callback = null)
    {
        string fileName = Config.GetDataPath("LevelData.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetLevelData(data =>
            {
                levelDataConfig = data;
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                if (callback != null)
                {
                    callback(data);
                }
                // Progress is reported only on the server path, as in the other readers. Cached
                // loads leave the bar where it was.
                ProgressBar.Instance.Update(0.85f);
            });
        }
        else
        {
            List<LevelDataConfig> data = ConvertHelper1.DeserializeFromBytes<List<LevelDataConfig>>(result);
            levelDataConfig = data;
            if (callback != null)
            {
                callback(data);
            }
        }
    }

    public static void ReadAllSkillLevel()
    {
        string fileName = Config.GetDataPath("AllSkillLevel.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllSkillLevel(data =>
             {
                 ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                 // skillLevelConfigList is assigned before the coin map is built. Both come from
                 // the same data, so GetSkillLevelUpCoin and the list stay in step.
                 skillLevelConfigList = data;
                 ProgressBar.Instance.Update(0.83f);
                 InitSkillLevelUpExpDic(data);
             });
        }
        else
        {
            skillLevelConfigList = ConvertHelper1.DeserializeFromBytes<List<SkillLevelConfig>>(result);
            InitSkillLevelUpExpDic( ConvertHelper1.DeserializeFromBytes<List<SkillLevelConfig>>(result));
        }
    }

    /// <summary>
    /// Clears the map and rebuilds it, keeping the first row for each level. Rows (Level 2, Coin
    /// 100) then (Level 2, Coin 300) give level 2 a cost of 100.
    /// </summary>
    static void InitSkillLevelUpExpDic(List<SkillLevelConfig> data)
    {
        if (skillLevelUpExpDic == null)
        {
            skillLevelUpExpDic = new Dictionary<int, int>();
        }
        skillLevelUpExpDic.Clear();
        for (int a = 0, b = data.Count; a < b; a++)
        {
            SkillLevelConfig skillLevel = data[a];
            if (!skillLevelUpExpDic.ContainsKey(skillLevel.Level))
            {
                skillLevelUpExpDic.Add(skillLevel.Level, skillLevel.Coin);
            }
        }
    }
    #region Private Method

    /// <summary>
    /// Polls CheckData every 0.5 seconds and exits only once it returns true. After ten failed
    /// checks, about five seconds, it calls LoadAgain and resets the count. Missing core tables are
    /// therefore re-requested roughly every five seconds for as long as they stay null.
    /// </summary>
    static IEnumerator CheckEnterData()
    {
        int timeCount = 0;
        while (true)
        {
            // The wait comes before the first check, so even a fully cached load takes at least
            // 0.5 seconds to reach the callback.
            yield return new WaitForSeconds(0.5f);
            timeCount++;
            bool result = CheckData();
            if (result)
            {
                break;
            }
            if (timeCount == 10)
            {
                timeCount = 0;
                LoadAgain();
            }
        }
    }

    /// <summary>
    /// Deletion runs before any read. With refresh set, each reader then fetches from the server
    /// and rewrites its file; otherwise the readers load the existing files.
    /// InitFragmentConfigNameDic and InitEquipConfigDic dereference UIDataManager.Instance.role, so
    /// the role data must already be set when this runs.
    /// </summary>
    static void PreReadData()
    {
        //更新配置文件，先删掉原有的文件
        deleteDataFloder();
        // Moves the bar to a starting point before any reader reports. Server callbacks later set
        // their own fixed fractions.
        ProgressBar.Instance.Update(0.07f);
      
        ReadHeroBaseConfig();
        
        ReadTips();
        ReadSkillUpDesc();
        ReadCardPricesConfig();
        ReadShopConfigList();
        ReadLianXieSkillList();
        ReadAllVIPList();        
        ReadPassRewardList();
        ReadAllVIPGiftList();
        ReadRoleLevelList();
        ReadRoleLimitConfigList();
     
        ReadFiefList();
        ReadAllSociatyLevelList();
        ReadAllSociatyDonationList();
        ReadAllSociatyDrawList();
        ReadAllTurntableBack();
        ReadAllSingleList();
        ReadFund();
        ReadAllSociatyScienceList();
        ReadAllGetNewbiGuideList();
        ReadFragmentConfig();
        ReadZhulingConfig();
        ReadZhulingUpgradeConfig();
        ReadTaskConfig();
        ReadAllTalentList();
        ReadCardsAbuteValueConfig();
        ReadChargeList();
        ReadDaiyLoginReward();
        ReadAllSkillLevel();
        ReadLevelData();

        ReadNPCDialog();
        ReadEquipConfig();

        // The class is static and cannot own a coroutine, so polling is started on the GameStart
        // instance after all reads have been issued.
        GameStart.Instance.StartCoroutine(CheckEnterData());
    }

    /// <summary>
    /// Does nothing unless refresh is set. It deletes only files directly in the folder, since
    /// GetFiles without a search option does not descend into subfolders. Files whose names contain
    /// "BattleConfig" are kept across version changes.
    /// </summary>
    static void deleteDataFloder()
    {
        if (refresh==false)
        {
            return;
        }
        string floderPath = ResManager.Instance.dataPath+Config.GetDataFloderPath();
        DirectoryInfo floder = new DirectoryInfo(floderPath);
        if (floder.Exists)
        {
            FileInfo[] files = floder.GetFiles();
            foreach (FileInfo f in files)
            {
                if (!f.Name.Contains("BattleConfig"))
                {
                    f.Delete();
                }
            }
        }
    }

    static void ReadNPCDialog()
    {
        // Returns early once DataSource.DiaList holds more than 10 entries, so a list of 11 or
        // more is kept as is.
        if (DataSource.DiaList.Count > 10)
        {
            return;
        }
        string fileName = Config.GetDataPath("ReadNPCDialog.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            // On the server path the result is stored only in DataSource.DiaList. Unlike the other
            // readers, nothing is written to the cache file.
            var c = new System.Action<Dictionary<string, NpcDialogConfig>>(data =>
            {
                ProgressBar.Instance.Update(0.86f);
                DataSource.DiaList = data;
            });
                

            Cmds1.GetNpcDialogList(c, null);
            
        }
        else
        {
            DataSource.DiaList = ConvertHelper1.DeserializeFromBytes<Dictionary<string, NpcDialogConfig>>(result);
        }
    }

    static void ReadEquipConfig()
    {
        string fileName = Config.GetDataPath("EquipConfig.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.HandleEquipmentList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitEquipConfigDic(data);
            });
        }
        else
        {
            List<EquipmentConfig> data = ConvertHelper1.DeserializeFromBytes<List<EquipmentConfig>>(result);
            InitEquipConfigDic(data);
        }
    }

    /// <summary>
    /// The name and id dictionaries are created once and never cleared. After a reload they still
    /// point to the objects from the first load for any name or id seen before. The type dictionary
    /// is cleared, and the quality dictionary is replaced on every call.
    /// </summary>
    static void InitEquipConfigDic(List<EquipmentConfig> data)
    {
        ProgressBar.Instance.Update(0.89f);
        if (equipmentNameDic == null)
        {
            equipmentNameDic = new Dictionary<string, EquipmentConfig>();
        }
        if (equipmentIdDic == null)
        {
            equipmentIdDic = new Dictionary<string, EquipmentConfig>();
        }
        if (equipConfigTypeDic == null)
        {
            equipConfigTypeDic = new Dictionary<EquipmentType, List<EquipmentConfig>>();
        }
        equipConfigTypeDic.Clear();
        equipConfigQualityDic = new Dictionary<int, List<EquipmentConfig>>();
        // Collects the fragment-type rows and attaches to each the player's fragment with the same
        // Name, or null if the player has none.
        equipPartConfigList = data.FindAll(a => a.IsFragment == IsFragment.Yes);
        if (equipPartConfigList != null)
        {
            for (int a=0,b=equipPartConfigList.Count; a < b; a++)
            {
                EquipmentConfig equip = equipPartConfigList[a];
                equip.fragment = UIDataManager.Instance.role.AllEquipmentFragment.Find(aa =>
                {
                    return aa.Name == equip.Name;
                });
            }
        }
        // Bucket 0 is created up front and receives every item at the end of the loop. It serves
        // as the all-equipment list for GetAllEquipByQuality(0).
        equipConfigQualityDic[0] = new List<EquipmentConfig>();
        for (int a=0,b=data.Count; a < b; a++)
        {
            EquipmentConfig eq = data[a];
            // bagList holds the player's owned items with this Name; it is sorted by
            // DataSort.SortEquipByUsed when there are two or more. count is the number owned, so a
            // player holding three copies gives count 3.
            eq.bagList = UIDataManager.Instance.role.AllEquipment.FindAll((na)=>
            {
                return na.Name == eq.Name;
            });
            if (eq.bagList!=null&&eq.bagList.Count>1)
            {
                eq.bagList.Sort(DataSort.SortEquipByUsed);
            }
            eq.count = eq.bagList == null ? 0 : eq.bagList.Count;
            // First row for a name wins; later duplicates are still indexed by id, type and
            // quality.
            if (!equipmentNameDic.ContainsKey(eq.Name))
            {
                 equipmentNameDic.Add(eq.Name, eq);
            }
            if (!equipmentIdDic.ContainsKey(eq._id))
            {
                equipmentIdDic.Add(eq._id, eq);
            }
            // Creates a type bucket the first time a type appears, then appends every item of that
            // type, duplicates included.
            if (!equipConfigTypeDic.ContainsKey(eq.EquipmentType))
            {
                List<EquipmentConfig> eqList = new List<EquipmentConfig>();
                equipConfigTypeDic.Add(eq.EquipmentType, eqList);
            }
            equipConfigTypeDic[eq.EquipmentType].Add(eq);

            // Qualities above 4 are stored one step lower. Quality 5 goes to bucket 4 alongside
            // real quality-4 items, and quality 6 goes to bucket 5.
            if (eq.EquipmentQuality>4)
            {
                if (!equipConfigQualityDic.ContainsKey(eq.EquipmentQuality - 1))
                {
                    equipConfigQualityDic[eq.EquipmentQuality - 1] = new List<EquipmentConfig>();
                }
                equipConfigQualityDic[eq.EquipmentQuality-1].Add(eq);
            }
            else
            {
                if (!equipConfigQualityDic.ContainsKey(eq.EquipmentQuality))
                {
                    List<EquipmentConfig> eqList = new List<EquipmentConfig>();
                    equipConfigQualityDic.Add(eq.EquipmentQuality, eqList);
                }
                equipConfigQualityDic[eq.EquipmentQuality].Add(eq);
            }
            equipConfigQualityDic[0].Add(eq);
        }
    }

    /// <summary>
    /// Stores the list, then builds the name index from the same objects on both paths.
    /// </summary>
    static void ReadZhulingConfig()
    {
        string fileName = Config.GetDataPath("ZhulingConfig.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllZhulingList(data =>
            {
                ProgressBar.Instance.Update(0.65f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                zhuLingStoneConfig = data;
                InitZhuLingConfigNameDic(data);
            });
        }
        else
        {
            zhuLingStoneConfig = ConvertHelper1.DeserializeFromBytes<List<ZhuLingStoneConfig>>(result);
            InitZhuLingConfigNameDic(zhuLingStoneConfig);
        }
    }
 
    /// <summary>
    /// The index is not cleared and keeps the first object per Name. A reload adds new names but
    /// leaves existing entries pointing at the earlier objects.
    /// </summary>
    static void InitZhuLingConfigNameDic(List<ZhuLingStoneConfig> data)
    {
        if (zhuLingConfigNameDic==null)
        {
            zhuLingConfigNameDic = new Dictionary<string, ZhuLingStoneConfig>();
        }
        for (int a=0,b=data.Count; a <b; a++)
        {
            ZhuLingStoneConfig zhu = data[a];
            if(!zhuLingConfigNameDic.ContainsKey(zhu.Name))
            {
                zhuLingConfigNameDic.Add(zhu.Name,zhu);
            }
        }
    }

    static void ReadZhulingUpgradeConfig()
    {
        string fileName = Config.GetDataPath("ZhulingUpgradeConfig.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllZhulingUpgradeList(data =>
            {
                ProgressBar.Instance.Update(0.67f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                // The upgrade list is replaced wholesale; there is no index for it.
                zhuLingUpgradeConfigList = data;
            });

        }
        else
        {
            List<ZhuLingStoneUpgradeConfig> data = ConvertHelper1.DeserializeFromBytes<List<ZhuLingStoneUpgradeConfig>>(result);
            zhuLingUpgradeConfigList = data;
        }
    }

    /// <summary>
    /// Fills taskConfigDic, which both CheckData and LoadAgain depend on.
    /// </summary>
    static void ReadTaskConfig()
    {
        string fileName = Config.GetDataPath("TaskConfigList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetTaskTableList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitTaskConfigDic(data);
                ProgressBar.Instance.Update(0.69f);
            });
        }
        else
        {
            List<TaskTableConfig> data = ConvertHelper1.DeserializeFromBytes<List<TaskTableConfig>>(result);
            InitTaskConfigDic(data);
        }
    }
    /// <summary>
    /// Keeps the first row per _id and is never cleared, so a reload cannot replace an entry that
    /// is already present.
    /// </summary>
    static void InitTaskConfigDic(List<TaskTableConfig> data)
    {
        if (taskConfigDic == null)
        {
            taskConfigDic = new Dictionary<string, TaskTableConfig>();
        }
        for (int a = 0, b = data.Count; a < b; a++)
        {
            TaskTableConfig taskConfig = data[a];
            if (!taskConfigDic.ContainsKey(taskConfig._id))
            {
                taskConfigDic.Add(taskConfig._id, taskConfig);
            }
        }
    }
    static void ReadFragmentConfig()
    {
        string fileName = Config.GetDataPath("FragmentConfig.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllFragmentConfigs(data =>
            {
                ProgressBar.Instance.Update(0.62f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitFragmentConfigNameDic(data);
            });
        }
        else
        {
            List<FragmentConfig> data = ConvertHelper1.DeserializeFromBytes<List<FragmentConfig>>(result);
            InitFragmentConfigNameDic(data);
        }
    }
    /// <summary>
    /// Each fragment's count is taken from the player's fragment with the same Name, or 0 when the
    /// player has none. A held fragment with Count 7 gives count 7. Name indexing then keeps the
    /// first object per name.
    /// </summary>
    static void InitFragmentConfigNameDic(List<FragmentConfig> data)
    {
        fragmentConfigList = data;
        for (int a=0,b= fragmentConfigList.Count; a < b; a++)
        {
            FragmentConfig fragment = fragmentConfigList[a];
            FragmentSimpleConfig fragConfig = UIDataManager.Instance.role.Fragments.Find(f=>
            {
                return f.Name == fragment.Name;
            });
            fragment.count = fragConfig!=null?fragConfig.Count:0;
        }
        if(fragmentConfigNameDic==null)
        {
            fragmentConfigNameDic = new Dictionary<string,FragmentConfig>();
        }
        for (int a=0,b=data.Count; a < b; a++)
        {
            FragmentConfig fragment = data[a];
            if (!fragmentConfigNameDic.ContainsKey(fragment.Name))
            {
                fragmentConfigNameDic.Add(fragment.Name, fragment);
            }
        }
    }

    static void ReadAllVIPGiftList()
    {
        string fileName = Config.GetDataPath("AllVIPGiftList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetGiftList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitVipGiftDic(data);
                ProgressBar.Instance.Update(0.35f);
            });
        }
        else
        {
            InitVipGiftDic(ConvertHelper1.DeserializeFromBytes<List<VIPGiftConfig>>(result));
        }
    }

    /// <summary>
    /// Cleared and rebuilt on each load. Dictionary.Add throws on a repeated key, so gift _ids must
    /// be unique; an exception here leaves the dictionary partly filled.
    /// </summary>
    static void InitVipGiftDic(List<VIPGiftConfig> data)
    {
        if (VIPGiftConfigDic==null)
        {
            VIPGiftConfigDic = new Dictionary<string, VIPGiftConfig>();
        }
        VIPGiftConfigDic.Clear();
        foreach (VIPGiftConfig vipGift in data)
        {
            VIPGiftConfigDic.Add(vipGift._id, vipGift);           
        }   
    }

    /// <summary>
    /// Converts the level to text for the lookup, so level 3 matches the gift whose _id is "3".
    /// Returns null when absent.
    /// </summary>
    static public VIPGiftConfig GetVipGiftConfig(int vipLevel)
    {
        VIPGiftConfig result = null;
        if(VIPGiftConfigDic!=null&&VIPGiftConfigDic.ContainsKey(vipLevel.ToString()))
        {
            result = VIPGiftConfigDic[vipLevel.ToString()];
        }
        return result;
    }

    static void ReadAllVIPList()
    {
        string fileName = Config.GetDataPath("AllVIPList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllVIPList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitVipDic(data);
                ProgressBar.Instance.Update(0.29f);
            });
        }
        else
        {
            InitVipDic(ConvertHelper1.DeserializeFromBytes<List<VIPConfig>>(result));
        }

    }

    /// <summary>
    /// Cleared and rebuilt, keyed by each row's VIP value. A repeated VIP value makes
    /// Dictionary.Add throw.
    /// </summary>
    static void InitVipDic(List<VIPConfig> data)
    {
        if (VIPConfigDic == null)
        {
            VIPConfigDic = new Dictionary<int, VIPConfig>();
        }
        VIPConfigDic.Clear();
        foreach(VIPConfig vip in data)
        {
            VIPConfigDic.Add(vip.VIP, vip);
        }
    }

    /// <summary>
    /// Returns null when the VIP table is not loaded or the level is absent.
    /// </summary>
    static public VIPConfig GetVipConfig(int vipLevel)
    {
        VIPConfig result = null;
        if(VIPConfigDic!=null&&VIPConfigDic.ContainsKey(vipLevel))
        {
            result = VIPConfigDic[vipLevel];
        }
        return result;
    }

 
    /// <summary>
    /// The charge list is replaced wholesale and is not among the tables CheckData waits for.
    /// </summary>
    static void ReadChargeList()
    {
        string fileName = Config.GetDataPath("ChargeVIPList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetChargeList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                chargeConfigList = data;
                ProgressBar.Instance.Update(0.77f);
            });
        }
        else
        {         
           chargeConfigList = ConvertHelper1.DeserializeFromBytes<List<ChargeConfig>>(result);
        }
    }

    /// <summary>
    /// The daily login reward list is replaced wholesale on each load.
    /// </summary>
    static void ReadDaiyLoginReward()
    {
        string fileName = Config.GetDataPath("DaiyLoginReward.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetDailyLoginRewardsList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                DaiyLoginRewardList = data;
                ProgressBar.Instance.Update(0.78f);
            });
        }
        else
        {
            DaiyLoginRewardList = ConvertHelper1.DeserializeFromBytes<List<DailyLoginRewardsConfig>>(result);
        }
    }
    static void ReadAllTalentList()
    {
        string fileName = Config.GetDataPath("AllTalentList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllTalents(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data),fileName);
                InitTalentConfigDic(data);
                ProgressBar.Instance.Update(0.71f);
            });
        }
        else
        {
            InitTalentConfigDic(ConvertHelper1.DeserializeFromBytes<List<TalentConfig>>(result));
        }
    }

    /// <summary>
    /// Builds a new dictionary each time. A repeated talent _id makes Add throw and leaves the new
    /// dictionary partly filled.
    /// </summary>
    static void InitTalentConfigDic(List<TalentConfig> data)
    {

        talentConfigDic = new Dictionary<string, TalentConfig>();
        foreach (TalentConfig talent in data)
        {
            talentConfigDic.Add(talent._id, talent);
        }
    }

    static void ReadRoleLevelList()
    {
        // Reading and saving both use this one fileName, so the cache stays consistent whatever
        // the name.
        string fileName = Config.GetDataPath("ROeLevelList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetRoleLevelList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitRoleLevelDic(data);
                ProgressBar.Instance.Update(0.38f);
            });
        }
        else
        {
            InitRoleLevelDic(ConvertHelper1.DeserializeFromBytes<List<RoleLevelConfig>>(result));
        }
    }
    /// <summary>
    /// Cleared and rebuilt keyed by Level. A repeated Level makes Add throw.
    /// </summary>
    static void InitRoleLevelDic(List<RoleLevelConfig> data)
    {
        if (RoleLevelConfigDic == null)
        {
            RoleLevelConfigDic = new Dictionary<int, RoleLevelConfig>();
        }
        RoleLevelConfigDic.Clear();
        for (int a = 0, b = data.Count; a < b; a++)
        {
            RoleLevelConfig conf = data[a];
            RoleLevelConfigDic.Add(conf.Level, conf);
        }
    }
    static void ReadRoleLimitConfigList()
    {
        string fileName = Config.GetDataPath("RoleLimitConfigList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetLimitConfigList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitRoleLimmitDic(data);
                ProgressBar.Instance.Update(0.41f);
            });
        }
        else
        {
            InitRoleLimmitDic(ConvertHelper1.DeserializeFromBytes<List<LimitConfig>>(result));
        }
    }

    /// <summary>
    /// Cleared and rebuilt. The key is whatever GetLimitId returns for each row, and the first row
    /// per id is kept.
    /// </summary>
    static void InitRoleLimmitDic(List<LimitConfig> data)
    {
        if (RoleLimConfigDic == null)
        {
            RoleLimConfigDic = new Dictionary<LimitIdEum, LimitConfig>();
        }
        RoleLimConfigDic.Clear();
        foreach (LimitConfig conf in data)
        {
            LimitIdEum limitId = conf.GetLimitId();
            if (!RoleLimConfigDic.ContainsKey(limitId))
            {
                RoleLimConfigDic.Add(limitId, conf);
            }
        }

    }
    /// <summary>
    /// The fief data is a single FiefConfig object, not a list.
    /// </summary>
    static void ReadFiefList()
    {
        string fileName = Config.GetDataPath("FengFList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.HandleFiefList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                fiefConfig = data;
                ProgressBar.Instance.Update(0.44f);
            });
        }
        else
        {
            fiefConfig = ConvertHelper1.DeserializeFromBytes<FiefConfig>(result);
        }
    }

    /// <summary>
    /// This and the two readers that follow replace their list fields wholesale and have no index.
    /// </summary>
    static void ReadAllSociatyLevelList()
    {
        string fileName = Config.GetDataPath("AllSociatyLevelList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllSociatyLevelList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                SociatyLevelConfigs = data;
                ProgressBar.Instance.Update(0.47f);
            });
        }
        else
        {
            SociatyLevelConfigs = ConvertHelper1.DeserializeFromBytes<List<SociatyLevelConfig>>(result);
        }
    }

    static void ReadAllSociatyDonationList()
    {
        string fileName = Config.GetDataPath("AllSociatyDonationList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllSociatyDonationList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                SociatyDonationConfigs = data;
                ProgressBar.Instance.Update(0.5f);
            });
        }
        else
        {
            SociatyDonationConfigs = ConvertHelper1.DeserializeFromBytes<List<SociatyDonationConfig>>(result);
        }

    }

    static void ReadAllSociatyDrawList()
    {
        string fileName = Config.GetDataPath("AllSociatyDrawList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllSociatyDrawList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                SociatyDrawConfigs = data;
                ProgressBar.Instance.Update(0.53f);
            });
        }
        else
        {
            SociatyDrawConfigs = ConvertHelper1.DeserializeFromBytes<List<SociatyDrawConfig>>(result);
        }
    }

    /// <summary>
    /// Turntable data as a single object, filled by ReadAllTurntableBack.
    /// </summary>
    public static TurntableBack tTurntableBacks;
    static void ReadAllTurntableBack()
    {
        string fileName = Config.GetDataPath("HandleGetTurntableList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.HandleGetTurntableList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                tTurntableBacks = data;
                ProgressBar.Instance.Update(0.53f);
            });
        }
        else
        {
            tTurntableBacks = ConvertHelper1.DeserializeFromBytes<TurntableBack>(result);
        }
    }
    /// <summary>
    /// The fund config is a single object, replaced on each load.
    /// </summary>
    static void ReadFund()
    {
        string fileName = Config.GetDataPath("FundList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetRoleFund(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                RoleFundConfig = data;
                ProgressBar.Instance.Update(0.32f);
            });
        }
        else
        {
            RoleFundConfig = ConvertHelper1.DeserializeFromBytes<RoleFundConfig>(result);
        }
    }
    /// <summary>
    /// On both paths holidayListConfig is assigned before the PureMVC "SHOW_SINGLE" notification is
    /// sent, so listeners can read the new list.
    /// </summary>
    static void ReadAllSingleList()
    {
        string fileName = Config.GetDataPath("AllSingleList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.HandleGetHolidayList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                holidayListConfig = data;
                ProgressBar.Instance.Update(0.53f);
                Facade.Instance.SendNotification("SHOW_SINGLE");
            });

        }
        else
        {
            holidayListConfig = ConvertHelper1.DeserializeFromBytes<List<HolidayListConfig>>(result);
            Facade.Instance.SendNotification("SHOW_SINGLE");
        }

    }
    static void ReadAllSociatyScienceList()
    {
        string fileName = Config.GetDataPath("AllSociatyScienceList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllSociatyScienceList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                SociatyScienceConfigs = data;
                ProgressBar.Instance.Update(0.56f);
            });
        }
        else
        {
            SociatyScienceConfigs = ConvertHelper1.DeserializeFromBytes<List<SociatyScienceConfig>>(result);
        }
    }

    /// <summary>
    /// NewbiGuideConfigs is one of the core tables CheckData waits for.
    /// </summary>
    static void ReadAllGetNewbiGuideList()
    {
        string fileName = Config.GetDataPath("AllGetNewbiGuideList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetNewbiGuideList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                NewbiGuideConfigs = data;
                ProgressBar.Instance.Update(0.59f);
            });
        }
        else
        {
            NewbiGuideConfigs = ConvertHelper1.DeserializeFromBytes<List<NewbiGuideConfig>>(result);
        }
    }

    /// <summary>
    /// Fills the list that both GetLianXieSkillConfig lookups scan.
    /// </summary>
    static void ReadLianXieSkillList()
    {
        string fileName = Config.GetDataPath("LianXieSkillList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetLianXieSkillList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                lianXieSkillDic = data;
                ProgressBar.Instance.Update(0.27f);
            });
        }
        else
        {
            lianXieSkillDic = ConvertHelper1.DeserializeFromBytes<List<LianXieSkillConfig>>(result);
        }
    }

    static void ReadPassRewardList()
    {
        string fileName = Config.GetDataPath("PassRewardList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetStarPassRewardList(list =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(list), fileName);
                StarPasssConfigs = list;
                ProgressBar.Instance.Update(0.32f);
            });
        }
        else
        {
            StarPasssConfigs = ConvertHelper1.DeserializeFromBytes<List<StarPasssConfig>>(result);
        }
    }
    /// <summary>
    /// The shop table is reached through GetShopConfig via the index built below.
    /// </summary>
    static void ReadShopConfigList()
    {
        string fileName = Config.GetDataPath("ShopConfigList.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetShopList(data =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitShopConfigDic(data);
                ProgressBar.Instance.Update(0.24f);
            });
        }
        else
        {
            InitShopConfigDic(ConvertHelper1.DeserializeFromBytes<List<ShopConfig>>(result));
        }
    }

    /// <summary>
    /// Cleared and rebuilt, keeping the first shop per _id.
    /// </summary>
    static void InitShopConfigDic(List<ShopConfig> data)
    {
        if (shopConfigDic == null)
        {
            shopConfigDic = new Dictionary<string, ShopConfig>();
        }
        shopConfigDic.Clear();
        for (int a = 0, b = data.Count; a < b; a++)
        {
            ShopConfig shop = data[a];
            if (!shopConfigDic.ContainsKey(shop._id))
            {
                shopConfigDic.Add(shop._id, shop);
            }
        }
    }
    /// <summary>
    /// The server path indexes the list by NewCardType, keeping the first row per type, and saves
    /// that dictionary. The cache path therefore deserializes a dictionary. Changing the shape on
    /// one side requires the same change on the other.
    /// </summary>
    static void ReadCardPricesConfig()
    {
        string fileName = Config.GetDataPath("CardPricesConfig.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetNewCardPrices((data) =>
            {
                cardPricesConfig = new Dictionary<GetNewCardType, GetNewCardPriceConfig>();
                for (int a = 0, b = data.Count; a < b; a++)
                {
                    GetNewCardPriceConfig priceConfig = data[a];
                    if (!cardPricesConfig.ContainsKey(priceConfig.NewCardType))
                    {
                        cardPricesConfig.Add(priceConfig.NewCardType, priceConfig);
                    }
                }
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(cardPricesConfig), fileName);
                ProgressBar.Instance.Update(0.21f);
            });
        }
        else
        {
            cardPricesConfig = ConvertHelper1.DeserializeFromBytes<Dictionary<GetNewCardType, GetNewCardPriceConfig>>(result);
        }
    }

    /// <summary>
    /// The description dictionary is stored exactly as received from the server, with no further
    /// indexing.
    /// </summary>
    static void ReadSkillUpDesc()
    {
        string fileName = Config.GetDataPath("SkillUpDesc.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetSkillUpDesXyList((data) =>
            {
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                SkillUpDesDic = data;
                 ProgressBar.Instance.Update(0.17f);
            });
        }
        else
        {
                SkillUpDesDic = ConvertHelper1.DeserializeFromBytes<Dictionary<string, string>>(result);
        }
    }

    /// <summary>
    /// Both paths point ProgressTips and ProgressBar.Instance.tips at the same list, so the loading
    /// bar can show the tips.
    /// </summary>
    static void ReadTips()
    {
        string fileName = Config.GetDataPath("Tips.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetTips((data) =>
            {
                ProgressBar.Instance.Update(0.13f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                ProgressBar.Instance.tips = data;
                ProgressTips = data;
            });
        }
        else
        {
            ProgressTips = ConvertHelper1.DeserializeFromBytes<List<string>>(result);
            ProgressBar.Instance.tips = ProgressTips;
        }
    }

    /// <summary>
    /// Filling baseCards and both hero dictionaries in one call is what lets LoadAgain recover all
    /// three fields with a single read.
    /// </summary>
    static void ReadHeroBaseConfig()
    {
        string fileName = Config.GetDataPath("HeroBaseConfig.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.GetAllHeroes(data =>
            {
                ProgressBar.Instance.Update(0.11f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitHeroBaseConfig(data);
            });
        }
        else
        {
            List<CardsConfig> data = ConvertHelper1.DeserializeFromBytes<List<CardsConfig>>(result);
            InitHeroBaseConfig(data);
        }
    }

    /// <summary>
    /// Replaces both dictionaries on each call, keeping the first card per _id and per
    /// BaseData.Name. Every card must have a non-null BaseData, because its Name is read for each
    /// one.
    /// </summary>
    static void InitHeroBaseConfig(List<CardsConfig> data)
    {
        baseCards = data;
        heroBaseConfigNameDic = new Dictionary<string, CardsConfig>();
        heroBaseConfigIDDic = new Dictionary<string, CardsConfig>();
        for (int a = 0, b = data.Count; a < b; a++)
        {
            CardsConfig cards = data[a];
            if (!heroBaseConfigIDDic.ContainsKey(cards._id))
            {
                heroBaseConfigIDDic.Add(cards._id, cards);
            }
            if (!heroBaseConfigNameDic.ContainsKey(cards.BaseData.Name))
            {
                heroBaseConfigNameDic.Add(cards.BaseData.Name, cards);
            }
        }
    }

    /// <summary>
    /// The attribute value table is one of the core tables CheckData waits for.
    /// </summary>
    static void ReadCardsAbuteValueConfig()
    {
        string fileName = Config.GetDataPath("CardsAbuteValue.txt");
        byte[] result;
        if (refresh || !ResManager.Instance.ReadFromLocal(out result, fileName))
        {
            Cmds1.HandleGetCardsAbuteValueList(data =>
            {
                ProgressBar.Instance.Update(0.74f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitCardsAbuteValueConfigDic(data);
            });
        }
        else
        {
            List<CardsAbuteValueConfig> data = ConvertHelper1.DeserializeFromBytes<List<CardsAbuteValueConfig>>(result);
            InitCardsAbuteValueConfigDic(data);
        }
    }

    /// <summary>
    /// Builds a new dictionary keyed by _id, keeping the first row for each id.
    /// </summary>
    static void InitCardsAbuteValueConfigDic(List<CardsAbuteValueConfig> data)
    {
        CardsAbuteValueConfigDic = new Dictionary<string, CardsAbuteValueConfig>();
        for (int a = 0, b = data.Count; a < b; a++)
        {
            CardsAbuteValueConfig heroAbuteValue = data[a];
            if (!CardsAbuteValueConfigDic.ContainsKey(heroAbuteValue._id))
            {
                CardsAbuteValueConfigDic.Add(heroAbuteValue._id, heroAbuteValue);
            }
        }
    }
    #endregion
    #endregion

    #region 回调

    /// <summary>
    /// Set by ReadDataByVersion and cleared only by a successful CheckData. While it is true,
    /// further ReadDataByVersion calls exit after replacing the callback.
    /// </summary>
    static bool isReading = false;
    /// <summary>
    /// Callback from the most recent ReadDataByVersion call. CheckData invokes it each time it
    /// returns true.
    /// </summary>
    static System.Action dataReadCallback = null;

    #endregion
}
