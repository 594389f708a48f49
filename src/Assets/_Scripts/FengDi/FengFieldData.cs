/*
 * Holds the fief battle state shared through the static Instance: the player's own fief config,
 * the neutral county config, the current enemy, the field index and the defence lineup.
 * GetFieldBattleConfig builds six seat slots from the heroes in DefaultZhen. GetFieldZhen adds up
 * the combat value of those heroes into fighting, which fightResult then sends to the server.
 * fightResult picks the report path by type, applies the reply to shared state and role currency,
 * and broadcasts PureMVC notifications that redraw the national war panels. GetPer reads a guild
 * science level into per.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;

public class FengFieldData
{
    public static FengFieldData Instance;
    /// <summary>
    /// Index of the field being fought over; when a role battle reply arrives it is the key into
    /// RoleFiefInfoDic.
    /// </summary>
    public int FieldNum = 1;//0~6 first is 1
    /// <summary>
    /// Factor from the guild science. GetPer resets it to 0 whenever the science, its level or its
    /// parameter entry is missing.
    /// </summary>
    public double per;

    /// <summary>
    /// Reused buffer returned by GetFieldZhen: every caller gets the same list, cleared and
    /// refilled on each call.
    /// </summary>
    List<HeroConfig> FieldZhen = new List<HeroConfig>();

    public bool hasCountyFief; //判断本土是否被国土占领
    public int isChangeZhen;//判断是否修改过城防阵容
    /// <summary>
    /// Selects the fightResult branch. 0 reports to the role battle handler and 1 to the county
    /// battle handler; any other value sends nothing and never calls the callback.
    /// </summary>
    public int type;//判断是刚到达城防的入侵方还是被增援的一方
    /// <summary>
    /// Copied into the role battle report; a value of -1 also makes the reply handler increment
    /// myRoleFiefConfig.Num.
    /// </summary>
    public int isRevenge;
    public RoleFiefConfig myRoleFiefConfig;
    public CountyFiefConfig countyFiefConfig;
    public GetRoleFief enemyFiefConfig;
    public CountyFiefInfo enemycountyFiefInfo;
    /// <summary>
    /// Six-slot cache, created lazily and filled by GetFieldBattleConfig.
    /// </summary>
    List<BattleConfig> fieldBattleConfig;
    /// <summary>
    /// Sum of HeroFightNum over the current lineup; GetFieldZhen recomputes it and fightResult
    /// sends it as CombatEffectiveness.
    /// </summary>
    public double fighting;

    public FengFieldData()
    {
    }

    /// <summary>
    /// Writes into myRoleFiefConfig, so that config must already be loaded.
    /// </summary>
    public void setFiefWaveConfig(FiefWaveConfig config)
    {
        this.myRoleFiefConfig.DefaultZhen = config;
    }

    public void setCountyFiefConfig(CountyFiefConfig config)
    {
        this.countyFiefConfig = config;
        // Listeners redraw the neutral panel from countyFiefConfig on this notification, so the
        // field is assigned first.
        Facade.Instance.SendNotification("UPDATE_COUNTRYFIELDCONFIG");
    }

    /// <summary>
    /// value is sent as winNum. Each branch reads the enemy role id, so enemyFiefConfig (type 0) or
    /// enemycountyFiefInfo (type 1) must be set first, and fighting should already be refreshed by
    /// GetFieldZhen.
    /// </summary>
    public void fightResult(int value, System.Action<HarvestConfig> callback=null)
    {
        switch (type)
        {
            case 0://本土
                FiefBattleInfo battleData = new FiefBattleInfo();
                battleData.winNum = value;
                battleData.Num = FieldNum;
                battleData.Revenge = isRevenge;
                battleData.thisRoleID = enemyFiefConfig.role._id;
                battleData.CombatEffectiveness = fighting;

                Cmds1.HandleRoleBattleFinish(battleData, (recadata) =>
                 {
                     if (recadata.CurRoleFiefInfo != null)
                     {
                         // The server's updated record replaces the entry for this field only.
                         FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[FieldNum] = recadata.CurRoleFiefInfo;
                         Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");
                     }
                     if (isRevenge == -1)
                     {
                         FengFieldData.Instance.myRoleFiefConfig.Num++;
                     }
                     FengFieldData.Instance.myRoleFiefConfig.IsProtect = false;
                     // Only the first positive harvest, checked in the order coin, diamond, animal
                     // material, is added to the role.
                     if (recadata.HarvestCoin > 0)
                     {
                         UIDataManager.Instance.role.RoleInfo.Coin += recadata.HarvestCoin;
                     }
                     else if (recadata.HarvestDiamond > 0)
                     {
                         UIDataManager.Instance.role.RoleInfo.Diamond += recadata.HarvestDiamond;
                     }
                     else if (recadata.HarvestAnimal > 0)
                     {
                         UIDataManager.Instance.role.RoleInfo.AnimalMaterial += recadata.HarvestAnimal;
                     }
                     Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                     Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");

                     // The battle result window may not exist; the coin amount is handed to it
                     // only when it does.
                     if (newBattleWin.Instance != null)
                     {
                         newBattleWin.Instance.StoreFengDiCoin = recadata.HarvestCoin;
                     }
                     if (callback!=null)
                     {
                         callback(recadata);
                     }

                 }); ;
                break;

            case 1://国土
                FiefBattleInfo battleData1 = new FiefBattleInfo();
                battleData1.winNum = value;
                battleData1.Num = FieldNum;
                battleData1.thisRoleID = enemycountyFiefInfo.role._id;

                battleData1.CombatEffectiveness = fighting;


                Cmds1.HandleCountyBattleFinish(battleData1, (recadata) =>
                 {
                     // The reply is a full county config; storing it also broadcasts the county
                     // update. The callback gets null because this path has no harvest data.
                     setCountyFiefConfig(recadata);
                     if (callback != null)
                     {
                         callback(null);
                     }

                 });
                break;
        }
    }


    /// <summary>
    /// Returns the shared slot list, forcing a refresh on the first call. Heroes are taken in the
    /// map's enumeration order: each slot gets the seat key and the bag hero whose _id matches the
    /// value, or null if none matches. Example: three heroes fill slots 0-2, and slots 3-5 are
    /// reset to seat 0 with no hero. When DefaultZhen has no heroes, the slots keep their previous
    /// contents.
    /// </summary>
    public List<BattleConfig> GetFieldBattleConfig(bool refresh=false)
    {
        if (fieldBattleConfig == null)
        {
            refresh = true;
            fieldBattleConfig = new List<BattleConfig>();
            for (int i = 0; i < 6; i++)
            {
                var config = new BattleConfig();
                fieldBattleConfig.Add(config);
            }
        }

        if (refresh)
        {
            int count = 0;
            if (myRoleFiefConfig.DefaultZhen != null && myRoleFiefConfig.DefaultZhen.Heros != null && myRoleFiefConfig.DefaultZhen.Heros.Count > 0)
            {
                foreach (var pair in myRoleFiefConfig.DefaultZhen.Heros)
                {
                    BattleConfig bc = fieldBattleConfig[count];
                    bc.seat = pair.Key;
                    bc.hero = UIDataManager.Instance.Bag.FirstOrDefault(o => (o._id == pair.Value));
                    count++;
                }

                for (; count < 6; count++)
                {
                    BattleConfig bc = fieldBattleConfig[count];
                    bc.seat = 0;
                    bc.hero = null;

                }
            }
        }

        return fieldBattleConfig;
    }

    /// <summary>
    /// Collects the non-null heroes from the cached slots without forcing a refresh, adding their
    /// fight numbers into fighting as it goes.
    /// </summary>
    public List<HeroConfig> GetFieldZhen()
    {
        FieldZhen.Clear();
        fighting = 0;
        List<BattleConfig> fieldBattleConfigs = GetFieldBattleConfig();
        for (int i = 0, Count = fieldBattleConfigs.Count; i < Count; i++)
        {
            HeroConfig hero = fieldBattleConfigs[i].hero;
            if (hero != null)
            {

                fighting = fighting + hero.HeroFightNum();

                FieldZhen.Add(hero);                
            }
        }
        return FieldZhen;



    }

    /// <summary>
    /// Finds the science config by its Name literal and reads the guild's level for that config id,
    /// using 0 if absent. It then takes Per for that level, using 0 if the level has no entry.
    /// Example: level 3 listed in SociatyParame gives its Per, while an unlisted level 3 gives 0.
    /// </summary>
    public void GetPer()
    {

        per = 0;
        if (UIDataManager.Instance.sociatyConfig != null&& UIDataManager.Instance.sociatyConfig.SociatyScience!=null)
        {
            var scienceList = DataReader.SociatyScienceConfigs.Find((SociatyScienceConfig a) => a.Name == "精耕细作");
            if (scienceList != null)
            {
                var level = !UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(scienceList._id ) ? 0 : UIDataManager.Instance.sociatyConfig.SociatyScience[scienceList._id ];
                per = !scienceList.SociatyParame.ContainsKey(level) ? 0 : scienceList.SociatyParame[level].Per;
            }

        }


    }



}
