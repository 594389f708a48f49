/*
 * Drives a step-by-step on-screen guide from the config table DataReader.NewbiGuideConfigs,
 * tracking progress both in PlayerPrefs and in the role's SaveNewBiGuide dictionary on the server.
 * InitData reads the role and local save, then Init picks the starting step: resume from the local
 * save, resume after the highest server-saved key, or look up steps by stage, level and first
 * battle. addGuildConfig makes a step current, starts per-second timers and tells the UI to call
 * addGuild, which spawns a pointer prefab on a target object. When the target's pointer is
 * removed, removeGuild saves and advances through the step's FixId chain and then NextGuide.
 * PassGuild and OverGuild stop guiding; OverGuild also saves the OverID key that makes later Init
 * and checkAddNewGuild calls return early.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using static NewGuildConfig;

public class NewGuildManager : Mediator
{
    /// <summary>
    /// Hides the base class constant of the same name.
    /// </summary>
    public new const string MEDIATOR_NAME = "NewGuildManager";
    /// <summary>
    /// Single shared instance; the constructor is private, so all state below belongs to this one
    /// object.
    /// </summary>
    public static readonly NewGuildManager Instance = new NewGuildManager();

    /// <summary>
    /// When the server save dictionary contains this key, Init and checkAddNewGuild return at once.
    /// OverGuild is what writes it.
    /// </summary>
    private const string OverID = "109";
   private const string OverAction = "10901";
    /// <summary>
    /// Set to false by PassGuild; while false, checkAddNewGuild, addGuildConfig and addGuild do
    /// nothing.
    /// </summary>
    public bool CanGuild = true;
    private NewGuildManager()
    {
        // Loads the pointer prefab once; addGuild clones this object for every target.
        GuidPrefat = Resources.Load("UI/NewGuide") as GameObject;
        newGuildDic = new Dictionary<GameObject, GameObject>();
        guildConfigAndObjDic = new Dictionary<GameObject, NewbiGuideConfig>();
    }
    public GameObject GuidPrefat;
    /// <summary>
    /// Maps each target object to the pointer instance spawned on it, so a target never gets two
    /// pointers.
    /// </summary>
    public Dictionary<GameObject, GameObject> newGuildDic;
    /// <summary>
    /// Maps each target object to the step config that was current when its pointer was spawned;
    /// autoSaveToseverAndPass uses this to find the pointer to remove.
    /// </summary>
    public Dictionary<GameObject, NewbiGuideConfig> guildConfigAndObjDic;

    /// <summary>
    /// Baselines for checkAddNewGuild, which starts a stage or level step only when the role's
    /// value differs from these.
    /// </summary>
    private int curLevel;
    private int curStage;
    private NewbiGuideConfig curCofig;
    /// <summary>
    /// True while a step is active. checkNextStep clears it when no step follows, and needShowDup
    /// reads it.
    /// </summary>
    public static bool isGuilding = false;

    /// <summary>
    /// Local copy of the saved step's GuideAction, read under a key made from the role id, so each
    /// role keeps its own local progress.
    /// </summary>
    string loacalSavaAction;
    string loacalSavaActionTag;
    /// <summary>
    /// Tick counters for the two timer callbacks; both are reset to zero whenever their timer is
    /// started again.
    /// </summary>
    int daojiNum;
    int daojiPassGuildNum;

    public bool firstAfterWar = false;
    private GameObject curGuildGameobjct;

    private bool gameStart = true;

    /// <summary>
    /// Position within fixids, the comma-split FixId chain of the step being resumed; checkNextStep
    /// moves it forward one entry at a time.
    /// </summary>
    int FixIndex;
    string[] fixids = new string[] { };

    /// <summary>
    /// Set by Init. checkAddNewGuild returns while it is false, so role updates that arrive before
    /// Init start no step.
    /// </summary>
    bool hasInit = false;

    public void InitData()
    {
        // Without a role there is nothing to read, so the mediator is not registered and the
        // baselines stay unset.
        if (UIDataManager.Instance.role == null) return;
        // Registers with the facade so HandleNotification starts receiving role updates.
        Facade.Instance.RegisterMediator(NewGuildManager.Instance);
        curLevel = UIDataManager.Instance.role.RoleInfo.Level;
        curStage = UIDataManager.Instance.role.RoleInfo.LastStage;

        loacalSavaActionTag = UIDataManager.Instance.role._id + "loacalSavaGuildAction";

        loacalSavaAction = PlayerPrefs.GetString(loacalSavaActionTag, string.Empty);

        // firstAfterWar is only decided on the first start after Clear; later calls just refresh
        // the baselines and the local save.
        if (!gameStart) return;
        // A role with no server-saved steps and no local save has never started the guide, so the
        // battle step is queued for the next checkAddNewGuild.
        if (UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide == null || UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide.Count == 0)
        {
            if (loacalSavaAction == string.Empty)
            {
                firstAfterWar = true;
            }
        }
    }

    /// <summary>
    /// Returns the manager to its starting state, e.g. for another role: destroys the last pointer,
    /// stops both timers, lowers the mask and empties both maps. InitData and Init must run again
    /// before guiding can resume.
    /// </summary>
    public void Clear()
    {
        if (curGuildGameobjct != null)
        {
            Object.Destroy(curGuildGameobjct);
        }
        fixids = new string[] { };
        TimerMgr.Instance.RemoveCallBack(autoSaveToseverAndPass, TimerMgr.RepeatType.OneSecond);
        TimerMgr.Instance.RemoveCallBack(checkPassGuildShow, TimerMgr.RepeatType.OneSecond);
        curCofig = null;
        daojiNum = 0;
        daojiPassGuildNum = 0;
        firstAfterWar = false;
        FixIndex = 0;
        isGuilding = false;

        setMask(false);

        gameStart = true;
        newGuildDic.Clear();
        guildConfigAndObjDic.Clear();
        hasInit = false;
    }

    public void Init()
    {
        // Set before the early returns, so checkAddNewGuild can still start steps later even when
        // Init picks none.
        hasInit = true;

        if (!gameStart) return;
        if (UIDataManager.Instance.role == null) return;
        Dictionary<string, string> dic = UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide;

        // The whole guide is already finished on the server, so no step is resumed.
        if (dic != null && dic.ContainsKey(OverID))
        {
              return;
        }

        // A local save wins over the server save. The saved step's FixId is split, and the chain
        // restarts at its first entry; a step with an empty FixId resumes nothing.
        if (loacalSavaAction != string.Empty && gameStart)
        {
            NewbiGuideConfig config = DataReader.NewbiGuideConfigs.Find(a => a.GuideAction == loacalSavaAction);
            if (!string.IsNullOrEmpty(config.FixId))
            {
                fixids = config.FixId.Split(',');
                config = DataReader.NewbiGuideConfigs.Find(a => a.GuideAction == fixids[0]);
                addGuildConfig(config);
            }
        }
        else if (dic != null)
        {
            // Every branch inside returns, so the loop body runs at most once and gameStart stays
            // true on this path. The highest saved key picks the step.
            foreach (var item in dic.Keys)
            {
                string maxkeu = FindeMaxKey(dic);
                NewbiGuideConfig config = UIDataManager.Instance.GetNewGuildConfig(maxkeu, dic[maxkeu]);
                if (config == null)
                {
                    return;
                }
                // A saved action below the step's FinishId means its sequence was not finished.
                // Guiding then resumes at the first FixId entry of its NextGuide step. Otherwise
                // nothing is resumed.
                if (int.Parse(config.GuideAction) < int.Parse(config.FinishId))
                {
                    config = DataReader.NewbiGuideConfigs.Find(a => a.GuideAction == config.NextGuide);

                    if (config == null)
                    {
                        Log.Cly("配置错误 找不到config");
                        return;
                    }

                    fixids = config.FixId.Split(',');
                    config = DataReader.NewbiGuideConfigs.Find(a => a.GuideAction == fixids[0]);
                    addGuildConfig(config);
                }
                return;
            }
        }
        else
        {
            // No local or server save at all: start whatever step matches the current stage, level
            // or first battle.
            checkAddNewGuild(true);
        }
        gameStart = false;
    }

    /// <summary>
    /// Returns the key with the largest integer value, starting from "0". Keys {"101","105","103"}
    /// give "105"; an empty dictionary, or one with only zero or negative keys, gives "0". Every
    /// key must parse as an int.
    /// </summary>
    string FindeMaxKey(Dictionary<string, string> dic)
    {
        string key = "0";
        foreach (var item in dic.Keys)
        {
            if (int.Parse(item) > int.Parse(key))
            {
                key = item;
            }
        }
        return key;
    }
    #region 通知消息


    /// <summary>
    /// The only notification handled is the role update, which may start a stage or level step.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("UPDATE_ROLE_INFO");

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "UPDATE_ROLE_INFO":
                checkAddNewGuild();
                Log.Cly("角色数据更新");
                break;
        }
    }
    #endregion


    /// <summary>
    /// Starts steps triggered by progress. EnterGame forces both the stage and the level lookup
    /// even when the baselines are unchanged. Each lookup takes the first matching config, and each
    /// match goes through addGuildConfig, so a later match replaces an earlier one as current.
    /// </summary>
    public void checkAddNewGuild(bool EnterGame = false)
    {

        if (UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide != null &&
           UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide.ContainsKey(OverID))
        {
            return;
        }

        if (!hasInit) return;
        if (!CanGuild) return;
        // This local hides the field of the same name; the field is only updated below when the
        // value changed.
        int curStage = UIDataManager.Instance.role.RoleInfo.LastStage;
        int curChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
        if (curStage != this.curStage || EnterGame)
        {
            this.curStage = curStage;
            // The stage key is chapter, a literal 0, then stage. Chapter 3, stage 12 gives "3012";
            // chapter 2, stage 5 gives "205".
            NewbiGuideConfig config = DataReader.NewbiGuideConfigs.Find(a =>
            a.ActionType == (int)(GuideType.Stage) && a.ActionParam == string.Format("{0}0{1}", curChapter, curStage)
            );
            if (config != null)
            {
                addGuildConfig(config);
            }

        }

        int curlevel = UIDataManager.Instance.role.RoleInfo.Level;
        if (this.curLevel != curlevel || EnterGame)
        {
            this.curLevel = curlevel;
            NewbiGuideConfig config = DataReader.NewbiGuideConfigs.Find(a =>
          a.ActionType == (int)(GuideType.Level) && a.ActionParam == curlevel.ToString()
          );
            if (config != null)
            {
                addGuildConfig(config);
            }

        }

        // Runs once: the flag is cleared first, and the first Battle-type config is handed on.
        if (firstAfterWar)
        {
            firstAfterWar = false;
            NewbiGuideConfig config = DataReader.NewbiGuideConfigs.FirstOrDefault(a =>
         a.ActionType == (int)(GuideType.Battle)
         );
            addGuildConfig(config);

        }
    }

    /// <summary>
    /// Needs a current config. Unlike GuideAction below, there is no null check here, so it must
    /// only be read while a step is active.
    /// </summary>
    public NewGuildConfig.GuideNum GuideNum
    {
        get { return (NewGuildConfig.GuideNum)int.Parse(curCofig.GuideNum); }
    }
    public NewGuildConfig.GuideAction GuideAction
    {
        get
        {
            if (curCofig == null)
            {
                return NewGuildConfig.GuideAction.NUll;
            }
            return (NewGuildConfig.GuideAction)int.Parse(curCofig.GuideAction);
        }
    }
    public NewbiGuideConfig CurGuildConfig
    {
        get { return curCofig; }
    }

    public GameObject CurGuildGameObjct
    {
        get { return curGuildGameobjct; }
    }

    /// <summary>
    /// Write-only. true shows the current pointer and lowers the mask; false does nothing.
    /// </summary>
    public bool SetGuldVisibed
    {
        set
        {
            if (CurGuildGameObjct != null)
            {
                if (value)
                {
                    CurGuildGameObjct.SetActive(true);
                    setMask(false);
                }
            }

        }
    }


    /// <summary>
    /// Makes config the current step, then tells the UI to place its pointer. The UI is expected to
    /// call addGuild in response.
    /// </summary>
    private void addGuildConfig(NewbiGuideConfig config)
    {
        if (!CanGuild)
        {
            return;
        }
        // Re-adding the step that is already current changes nothing, so repeated role updates do
        // not restart its timers.
        if (curCofig != null && curCofig.GuideNum==config.GuideNum &&curCofig.GuideAction==config.GuideAction)//是否功能相同走向相同
        {
            return;
        }
        curCofig = config;
        // Only steps up to the sequence's FinishId are written to the local save, so Init can
        // resume them after a restart.
        if (int.Parse(curCofig.GuideAction) <= int.Parse(curCofig.FinishId))
        {
            PlayerPrefs.SetString(loacalSavaActionTag, curCofig.GuideAction);
        }
        DataSource.newguide = (curCofig.Compulsory == "1") ? true : false;
        isGuilding = true;

        // The auto-save timer is always removed first, so it runs only for Type "1" steps and
        // restarts from zero each time.
        TimerMgr.Instance.RemoveCallBack(autoSaveToseverAndPass, TimerMgr.RepeatType.OneSecond);
        if (config.Type == "1")
        {
            daojiNum = 0;
            TimerMgr.Instance.AddCallBack(autoSaveToseverAndPass, TimerMgr.RepeatType.OneSecond);
        }
        // The skip-button timer restarts for every step and hides the button until three ticks
        // have passed.
        TimerMgr.Instance.RemoveCallBack(checkPassGuildShow, TimerMgr.RepeatType.OneSecond);
        daojiPassGuildNum = 0;
        TimerMgr.Instance.AddCallBack(checkPassGuildShow, TimerMgr.RepeatType.OneSecond);



        GuildBtn.Instance.Show(false);



        // For most step groups, one specific step asks the main scene to place its pointer and the
        // rest send a group notification. SAM and HARDDUP send the same notification.
        switch ((NewGuildConfig.GuideNum)int.Parse(config.GuideNum))
        {
            case NewGuildConfig.GuideNum.Strength:
                if (GuideAction == NewGuildConfig.GuideAction.Strength_Step8)
                {
                    MainSceneManager.Instance.addNewGuild();
                }
                else
                {
                    Facade.Instance.SendNotification("ADD_STRENGTH_GUILD");
                }
                break;
            case NewGuildConfig.GuideNum.ZhoaMu:
                if (GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step1)
                {
                    MainSceneManager.Instance.addNewGuild();
                }
                else
                {
                    Facade.Instance.SendNotification("ADD_ZHAOMU_GUILD");
                }
                break;
            case NewGuildConfig.GuideNum.BATTILE:
                if (GuideAction == NewGuildConfig.GuideAction.BATTLE_Step1)
                {
                    MainSceneManager.Instance.addNewGuild();
                }
                else
                {
                    Facade.Instance.SendNotification("ADD_BATTILE_GUILD");
                }
                break;
            case NewGuildConfig.GuideNum.GUILDSKILL:
                Facade.Instance.SendNotification("ADD_GUILD_SKILl");
                break;

            case NewGuildConfig.GuideNum.EVOlE:
                if (GuideAction == NewGuildConfig.GuideAction.EVOlE_Step7)
                {
                    MainSceneManager.Instance.addNewGuild();
                }
                else
                {
                    Facade.Instance.SendNotification("ADD_EVOlE_GUILD");
                }
                break;
            case NewGuildConfig.GuideNum.MAINREWARD:
                Facade.Instance.SendNotification("ADD_MAINREWARD_GUILD");
                break;


            case NewGuildConfig.GuideNum.FIGHT:
                Facade.Instance.SendNotification("ADD_FIGHT_GUILD");
                break;

            case NewGuildConfig.GuideNum.SAM:
                Facade.Instance.SendNotification("ADD_START_GUILD");
                break;
            case NewGuildConfig.GuideNum.HARDDUP:
                Facade.Instance.SendNotification("ADD_START_GUILD");
                break;


            case NewGuildConfig.GuideNum.EQUIMENT:
                if (GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP6)
                {
                    MainSceneManager.Instance.addNewGuild();
                }
                else
                {
                    Facade.Instance.SendNotification("ADD_EQUIMENT_GUILD");
                }
                break;
        }

    }

    /// <summary>
    /// Runs each tick of the OneSecond timer while a Type "1" step is active. The timer is not
    /// removed here, but the counter keeps rising, so the save happens only on tick 15.
    /// </summary>
    private void autoSaveToseverAndPass()
    {
        daojiNum++;
        if (daojiNum == 15)
        {
            SaveGuideNum save = new SaveGuideNum();
            // Saves FinishId rather than the current action, so the server records the whole
            // sequence as done.
            save.GuideAction = curCofig.FinishId;
            save.GuideNum = curCofig.GuideNum;
            Cmds1.SaveNewbiGuide(save, (Dictionary<string, string> data) =>
            {
                UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide = data;
                PlayerPrefs.SetString(loacalSavaActionTag, string.Empty);
                // Removes the pointer that was spawned for this step without another server save;
                // the loop breaks right after the removal, so the map is not changed while being
                // iterated.
                foreach (var item in guildConfigAndObjDic.Keys)
                {
                    if (guildConfigAndObjDic[item]==curCofig)
                    {
                        removeGuild(item,false);
                        break;
                    }
                }
            });
            
        }
    }

    /// <summary>
    /// Called after a pointer is removed. It closes all UI if the step asks for that, saves the
    /// step to the server unless IsSubmit is "0", and then moves on to the next step.
    /// </summary>
    private void SaveToserver()
    {
        if (curCofig!=null)
        {
            if (curCofig.IsAutoClose=="1")
            {
                 UIManager.Instance.UnRegisterAllDisplay(true);
                Facade.Instance.SendNotification("OPEN_MAIN_MENU");
                UITool.ShowMask(false);
            }
     
            if (curCofig.IsSubmit=="0")
            {
                checkNextStep();
            }
            else
            {
                SaveGuideNum save = new SaveGuideNum();
                save.GuideAction = curCofig.GuideAction;
                save.GuideNum = curCofig.GuideNum;
                Cmds1.SaveNewbiGuide(save, (Dictionary<string, string> data) =>
                {
                    UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide = data;
                    Log.Cly("保存新手步骤完成");
                });
                // The local save is cleared and the next step is added right away, without waiting
                // for the server reply.
                PlayerPrefs.SetString(loacalSavaActionTag, string.Empty);
                checkNextStep();
            }
        }
        
    }

    /// <summary>
    /// Moves to the next FixId entry, or else to NextGuide; returns true if a next step exists.
    /// With needAddConfig false it only checks and does not advance. If no step follows, it still
    /// ends guiding and clears the local save. With fixids {"a","b","c"} and FixIndex 0, the next
    /// call adds "b".
    /// </summary>
    private bool checkNextStep(bool needAddConfig=true)
    {
        if (FixIndex < fixids.Length - 1)
        {
            if (needAddConfig)
            {
                FixIndex++;
                NewbiGuideConfig config = DataReader.NewbiGuideConfigs.Find(a => a.GuideAction == fixids[FixIndex]);
                addGuildConfig(config);
            }
            return true;
        }
        if (!string.IsNullOrEmpty(curCofig.NextGuide))
        {
            if (needAddConfig)
            {
                string actioAction = curCofig.NextGuide;
                NewbiGuideConfig config = DataReader.NewbiGuideConfigs.Find(a => a.GuideAction == actioAction);
                addGuildConfig(config);
            }
            return true;
        }
        else
        {
            DataSource.newguide = false;
            isGuilding = false;
            PlayerPrefs.SetString(loacalSavaActionTag, string.Empty);
        }
        return false;
    }
    /// <summary>
    /// Stops guiding for this session: blocks new steps, stops both timers and destroys every
    /// pointer. Nothing is saved here.
    /// </summary>
    public void PassGuild()
    {
        CanGuild = false;
        TimerMgr.Instance.RemoveCallBack(autoSaveToseverAndPass, TimerMgr.RepeatType.OneSecond);
        TimerMgr.Instance.RemoveCallBack(checkPassGuildShow, TimerMgr.RepeatType.OneSecond);
        foreach (var item in newGuildDic.Values)
        {
            Object.Destroy(item);
        }
        DataSource.newguide = false;
        isGuilding = false;
        curCofig = null;
        newGuildDic.Clear();
    }
    /// <summary>
    /// Skips the rest of the guide for good by saving the OverID/OverAction pair, which makes
    /// future Init and checkAddNewGuild calls return early.
    /// </summary>
    public void OverGuild()
    {
        PassGuild();
        SaveGuideNum save = new SaveGuideNum();
        save.GuideAction = OverAction;
        save.GuideNum = OverID;
        curCofig = null;
        Cmds1.SaveNewbiGuide(save, (Dictionary<string, string> data) =>
        {
            UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide = data;
            Log.Cly("完全跳过新手步骤完成");
            // The local save is set only once the server replies.
            PlayerPrefs.SetString(loacalSavaActionTag, OverID);
        });

        GuildBtn.Instance.Show(false);
    }

    /// <summary>
    /// On the third tick it removes itself, then shows the skip button if a pointer is on screen.
    /// </summary>
    private void checkPassGuildShow()
    {
        daojiPassGuildNum++;
        if (daojiPassGuildNum == 3)
        {
            TimerMgr.Instance.RemoveCallBack(checkPassGuildShow, TimerMgr.RepeatType.OneSecond);


            daojiPassGuildNum = 0;
            if (curGuildGameobjct != null)
            {                
                GuildBtn.Instance.Show(true);
            }
        }
    }

    /// <summary>
    /// Spawns the pointer prefab on parent for the current step, unless guiding is off or parent
    /// already has one. Dicrtion 1, 3 and 4 lay out the arrow, hand, ring, text panel and the four
    /// Ingore pieces for one direction; 2 keeps the prefab layout. ingoreDistance pushes the four
    /// Ingore pieces outward in layouts 1 and 4 only.
    /// </summary>
    public void addGuild(GameObject parent, Vector3 postion, int Dicrtion = 1, float scale = 1.5f, int ingoreDistance = 0, string layername = "")
    {
        if (!CanGuild)
        {
            return;
        }
        if (newGuildDic.ContainsKey(parent))
        {
            return;
        }
        setMask(false);
        GameObject obj = Object.Instantiate(GuidPrefat) as GameObject;
        curGuildGameobjct = obj;
        obj.transform.localPosition = Vector3.zero;
        Transform newGuildTransform = obj.transform;
        // A fresh instance has no parent, so this block always runs for a new pointer.
        if (newGuildTransform.parent != parent.transform)
        {
            newGuildTransform.parent = parent.transform;
            newGuildTransform.localPosition = Vector3.zero;
            newGuildTransform.localPosition = newGuildTransform.localPosition + postion;
            newGuildTransform.localRotation = Quaternion.identity;
            // The step's scale is applied to x and y only.
            newGuildTransform.localScale = new Vector3(scale, scale, 0);
            if (layername != string.Empty)
            {
                obj.layer = LayerMask.NameToLayer(layername);
            }
            else
            {
                obj.layer = parent.layer;
            }
            int count = newGuildTransform.childCount;
            for (int i = 0; i < count; i++)
            {
                // Children always take the parent's layer, even when layername sets a different
                // layer for the root.
                newGuildTransform.GetChild(i).gameObject.layer = parent.layer;
            }
            // The pointer starts hidden when the target is hidden; SetGuldVisibed can show it
            // later.
            NGUITools.SetActive(obj, parent.activeSelf);
            newGuildDic[parent] = obj;
            // Records the step that was current at spawn, so autoSaveToseverAndPass can find this
            // pointer later.
            guildConfigAndObjDic[parent] = curCofig;
            if (curCofig != null)
            {
                if (!string.IsNullOrEmpty(curCofig.Text))
                {
                    obj.transform.Find("Sprite/Label").GetComponent<UILabel>().text = curCofig.Text;
                }
                else
                {
                    obj.transform.Find("Sprite/Label").GetComponent<UILabel>().text = string.Empty;
                }
                // GuideType "1" shows the text panel and arrow. Compulsory "1" shows the Ingore
                // pieces.
                obj.transform.Find("Sprite").gameObject.SetActive(curCofig.GuideType == "1");
                obj.transform.Find("Arrow").gameObject.SetActive(curCofig.GuideType == "1");
                obj.transform.Find("Ingore").gameObject.SetActive(curCofig.Compulsory == "1");
            }
        }


        switch (Dicrtion)
        {
            case 1:
                //top ---down
                //arrow
                obj.transform.Find("Arrow").transform.localPosition = new Vector3(-93, 139, 0);
                obj.transform.Find("Arrow").transform.localScale = new Vector3(0.5f, 0.5f, 0);
                obj.transform.Find("Arrow").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                //hand
                obj.transform.Find("hand").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                obj.transform.Find("hand").transform.localPosition = new Vector3(-87.8f, 140, 0);
                //guildOBj
                obj.transform.Find("lightningMiddleRings").transform.localPosition = new Vector3(-101.875f, 195.864f, 0);
                //ignore
                obj.transform.Find("Ingore/Ingore3").localPosition = new Vector3(-98, 560, 0);
                obj.transform.Find("Ingore/Ingore4").localPosition = new Vector3(-98, -185.3f, 0);

                // Example: ingoreDistance 50 moves Ingore3 from (-98, 560) to (-98, 610), Ingore4
                // down by 50, Ingore1 right by 50 and Ingore2 left by 50.
                if (ingoreDistance > 0)
                {
                    Vector3 v = obj.transform.Find("Ingore/Ingore3").localPosition;
                    obj.transform.Find("Ingore/Ingore3").localPosition = v + new Vector3(0, ingoreDistance, 0);
                    v = obj.transform.Find("Ingore/Ingore1").localPosition;
                    obj.transform.Find("Ingore/Ingore1").localPosition = v + new Vector3(ingoreDistance, 0, 0);
                    v = obj.transform.Find("Ingore/Ingore2").localPosition;
                    obj.transform.Find("Ingore/Ingore2").localPosition = v + new Vector3(-ingoreDistance, 0, 0);
                    v = obj.transform.Find("Ingore/Ingore4").localPosition;
                    obj.transform.Find("Ingore/Ingore4").localPosition = v + new Vector3(0, -ingoreDistance, 0);
                }
                break;
            case 2:
                //down --   ----top
                break;
            case 3:
                //right-to left
                //arrow
                obj.transform.Find("Arrow").transform.localPosition = new Vector3(-221, 88, 0);
                obj.transform.Find("Arrow").transform.localScale = new Vector3(0.50f, 0.5f, 0);
                obj.transform.Find("Arrow").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                //gulidObj
                obj.transform.Find("lightningMiddleRings").transform.localPosition = new Vector3(-269.9f, 83.24222f, 0);
                //hand
                obj.transform.Find("hand").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                obj.transform.Find("hand").transform.localPosition = new Vector3(-230, 58, 0);
                //panel
                obj.transform.Find("Sprite").transform.localPosition = new Vector3(-71.43637f, 82.64957f, 0);
                obj.transform.Find("Sprite/Icon").transform.localPosition = new Vector3(-30, -44f, 0);
                obj.transform.Find("Sprite/Icon").transform.localScale = new Vector3(-1, 1, 1);
                obj.transform.Find("Sprite/Label").transform.localPosition = new Vector3(25, -2, 0);
                //ignore 

                obj.transform.Find("Ingore/Ingore3").localPosition = new Vector3(-262, 450.6f, 0);
                obj.transform.Find("Ingore/Ingore1").localPosition = new Vector3(191.62f, -46, 0);
                obj.transform.Find("Ingore/Ingore2").localPosition = new Vector3(-1009.3f, -31, 0);
                obj.transform.Find("Ingore/Ingore4").localPosition = new Vector3(-270, -293, 0);
                break;
            case 4:
                //left -- to right
                //arrow
                obj.transform.Find("Arrow").transform.localPosition = new Vector3(36, 79, 0);
                obj.transform.Find("Arrow").transform.localScale = new Vector3(-0.50f, 0.5f, 0);
                obj.transform.Find("Arrow").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                //gulidObj
                obj.transform.Find("lightningMiddleRings").transform.localPosition = new Vector3(86.4f, 83.24222f, 0);

                //hand
                obj.transform.Find("hand").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                obj.transform.Find("hand").transform.localPosition = new Vector3(42, 58, 0);
                obj.transform.Find("hand").transform.localScale = new Vector3(-1, 1, 1);
                //ignore
                obj.transform.Find("Ingore/Ingore1").localPosition = new Vector3(571, -82, 0);
                obj.transform.Find("Ingore/Ingore2").localPosition = new Vector3(-691, -46, 0);
                obj.transform.Find("Ingore/Ingore3").localPosition = new Vector3(76, 448.81f, 0);
                obj.transform.Find("Ingore/Ingore4").localPosition = new Vector3(68, -293.5f, 0);
                //panel
                obj.transform.Find("Sprite").transform.localPosition = new Vector3(-119.3672f, 83.57f, 0);
                if (ingoreDistance > 0)
                {
                    Vector3 v = obj.transform.Find("Ingore/Ingore3").localPosition;
                    obj.transform.Find("Ingore/Ingore3").localPosition = v + new Vector3(0, ingoreDistance, 0);
                    v = obj.transform.Find("Ingore/Ingore1").localPosition;
                    obj.transform.Find("Ingore/Ingore1").localPosition = v + new Vector3(ingoreDistance, 0, 0);
                    v = obj.transform.Find("Ingore/Ingore2").localPosition;
                    obj.transform.Find("Ingore/Ingore2").localPosition = v + new Vector3(-ingoreDistance, 0, 0);
                    v = obj.transform.Find("Ingore/Ingore4").localPosition;
                    obj.transform.Find("Ingore/Ingore4").localPosition = v + new Vector3(0, -ingoreDistance, 0);
                }
                break;
        }
    }
    /// <summary>
    /// Called when the user acts on a guided target. It destroys that target's pointer, raises the
    /// mask if another step follows and then, unless told not to, saves and advances through
    /// SaveToserver. Targets without a pointer only stop the skip-button timer.
    /// </summary>
    public void removeGuild(GameObject parent, bool needSavaTosever = true)
    {
        TimerMgr.Instance.RemoveCallBack(checkPassGuildShow, TimerMgr.RepeatType.OneSecond);
        if (newGuildDic.ContainsKey(parent))
        {
            GameObject obj = newGuildDic[parent];
            newGuildDic.Remove(parent);
            guildConfigAndObjDic.Remove(parent);
            Object.Destroy(obj);
            obj = null;
            curGuildGameobjct = null;
            // Only checks whether a step follows. When none does, this call also ends guiding and
            // clears the local save.
            bool needMask = checkNextStep(false);
            setMask(needMask);
            if (needSavaTosever)
            {
                SaveToserver();
            }
        }

    }

    /// <summary>
    /// true raises the Center panel Mask to depth 20 and turns off dragging on every listed card.
    /// false turns dragging back on and returns the depth to 5.
    /// </summary>
    public void setMask(bool value)
    {
        if (value)
        {
            UITool.FindUIGameObject("Mask", UITool.PanelType.Center).GetComponent<UIPanel>().depth = 20;

            foreach (var item in CardItem.CList)
            {
                item.GetComponent<MyDragDrop>().enabled = false;
            }
        }
        else
        {
            foreach (var item in CardItem.CList)
            {
                item.GetComponent<MyDragDrop>().enabled = true;
            }
            UITool.FindUIGameObject("Mask", UITool.PanelType.Center).GetComponent<UIPanel>().depth = 5;
        }
    }
    /// <summary>
    /// Returns true when no step is active, or when the current step is one of the three listed;
    /// returns false during any other step.
    /// </summary>
    public bool needShowDup()
    {
        if (isGuilding)
        {
            if (this.GuideAction == NewGuildConfig.GuideAction.SamsungReward1 ||
                this.GuideAction == NewGuildConfig.GuideAction.HARDDUP_STEP1 ||
                this.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step1)
            {
                return true;
            }
        }
        if (isGuilding)
        {
            return false;
        }
        return true;
    }
}
