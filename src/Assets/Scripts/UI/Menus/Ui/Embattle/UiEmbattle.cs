/*
 * Drives the formation screen, where the player places cards into two rows (seats 1–3 and 4–6),
 * keeps leadership cost and total fight value in step, and starts the battle for the current game
 * mode. OnEnable sets the mode. Setup then loads the stored team for that mode, cleans it and
 * spawns pooled CardItem objects. CheckResoure counts each card that reports it has loaded. When
 * the count reaches ResCount, it places the leader, the rows, the borrowed aid hero, the fight
 * total and the seat sprites. Adding from the bag goes through addHero and AddHeroFromBag, and
 * removal goes through RemoveHero and RemoveCradItem; both update SelectCurrentTeam, leadership
 * and fight value together. OnClick_Commit either saves the formation to the server and closes, or
 * packs the team into DataSource and loads a battle level, and OnDisable saves the team and
 * returns cards and bars to their pools.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class UiEmbattle : MonoBehaviour
{
    private const float FDistance = 10;
    /// <summary>
    /// Static, so it keeps its value between openings of the screen. OnDisable and a successful PVP
    /// upload reset it. While it is true, CommitZhenToServer reports a formation-only edit, so a
    /// commit closes the screen instead of starting a fight.
    /// </summary>
    public static bool IsDefence = false;
    /// <summary>
    /// Guards Setup so it runs once per enable; OnDisable clears it so the next OnEnable loads the
    /// team again.
    /// </summary>
    public bool HasSetup;
    /// <summary>
    /// Blood bars taken from the "UiBloodBar" pool, keyed by hero _id; only EXPERIENCE mode creates
    /// them.
    /// </summary>
    public Dictionary<string, GameObject> DicStoreBloodBar = new Dictionary<string, GameObject>();
    public int TeamFightValue = 0;
    public UILabel TeamFightLabel;
    public UILabel TeamFightAddLabel;
    /// <summary>
    /// True for 0.6 seconds after each enable; OnClick_Commit ignores clicks until Wati clears it.
    /// </summary>
    public bool NeedWait;
    public GameObject IgnoreBox;               // 智能添加武将
    public GameObject CurrentCard;
    public EmbatPlotWarning EmbatPlotWarning;
    /// <summary>
    /// Per-hero HP records from DataSource.LilianCardInfoConfig[0], filled by CreatCardItem in
    /// EXPERIENCE mode. They decide which heroes are skipped and how full each bar starts.
    /// </summary>
    public Dictionary<string, LiLianCardInfoConfig> Infoheros = new Dictionary<string, LiLianCardInfoConfig>();      // 历练英雄生命数据
    /// <summary>
    /// Keyed by hero _id; Clear_AllData destroys AidHeroGameObject only when the aid hero's id is
    /// present here.
    /// </summary>
    public Dictionary<string, GameObject> LoadHeros = new Dictionary<string, GameObject>();
    public bool IsLoadHeros;                    //是否已经载入了英雄模型

    
    public Color Color;                         // 领导力背景颜色
    public UIPanel Tip;
    public UILabel ChangeLabel;
    public Transform Bag;
    public MyUiGrid Row1;
    public MyUiGrid Row2;
    public MyUiGrid CurrentRow;
    public GameObject Rows;
    public GameObject Camera3D;
    public List<ChooseTeam> TemTeams;
    public GameObject TipsOverMaxPos;
    GameObject InsTipsOverMaxPos;
    public GameObject LeaderTip;
    public GameObject Guide8;                   //智能添加武将
    public GameObject AidHeroGameObject;        // 同帅武将gameobject
    public bool AidHeroHasLoad;
    public BattleConfig AidBattleConfig;
    /// <summary>
    /// Filled by CheckResoure as cards finish loading, then sorted by seat in SetPosition.
    /// </summary>
    public List<CardItem> CardsList;            //上阵的英雄
    public int ChooseTeamNum;
    public GameObject PreCardItem;
    public GameObject PreBloodBar;
    public bool Draging;
    /*******************************************************************/
    public int ResCount;                               // 上阵武将数量
    /// <summary>
    /// Counts CheckResoure calls; finishing work runs once it reaches ResCount, and Clear_AllData
    /// resets both counters.
    /// </summary>
    public int LordResCount;
    public GameObject AidHero = null;
    public GameObject DragObj;
    public MyUiButton BChangeMode;              // 换位开关
    public MyUiButton BDetails;                 // 详细信息开关
    /*******************************************************************/
    public GameObject GuangZhuHong;
    public GameObject GuangZhuLan;
    /******************************************************/
    public UISprite Flag;
    public UISprite FlagFrame;
    public UILabel LabelAid;
    public UILabel LabelLeader;
    public UILabel LabelLeadshipTotal;
    public UILabel LabelLeadshipCurrent;
    /// <summary>
    /// Indexed directly by seat number 1 to 6, so the list needs entries up to index 6.
    /// </summary>
    public List<UISprite> AttackModeSeatList;       // 战斗位置

    private BreedPool _cardPool;
    private BreedPool _cardPoolBlood;

    public Transform StoreLoadHeros;
    /// <summary>
    /// The stored team for the active mode; entries are blanked in place rather than removed, so
    /// its length stays fixed while cards come and go.
    /// </summary>
    public List<BattleConfig> SelectCurrentTeam = new List<BattleConfig>();
    // 引导
    public int step;
    public bool HasCommit;
    public HintManager HintManager;
    /*********************************************************/
    public int LeadShipTotal;                       //领导力最大值
    public int LeadShipCurrent;                     //领导力当前值
    /*********************************************************/
    public GameObject Trigger_Commit;               // 确定上阵编制
    public GameObject Trigger_Row1;                 // 第一排触发器
    public GameObject Trigger_Row2;                 // 第二排触发器
    public GameObject Trigger_SetLeader;
    /*********************************************************/
    private Ray _ray;                               // 鼠标穿透的射线
    private RaycastHit _rayhit;                     // 鼠标单击的伪碰撞器
    public GameObject HitOb;                        // 鼠标单击的物体
    private MyUiGrid _tryAddUiGrid;                 // 如果有单击事件，就是这个英雄要添加到阵型中
    private Camera _camMain;
    /*******************************************************/
    public GameObject[] Guide_StepList;             //引导到位用的索引
    public int astep;                               //ui模块控制逻辑用的索引
    public GameObject MovingLight;                  //灵光一闪Ui特效
    public GameObject ChangeAid;                    //更换统帅特效
    private CardGridItem heroGrid;
    /// <summary>
    /// Wires the commit, leader, aid-change and both row triggers. heroGrid is a CardGridItem on
    /// this object whose onVOChange sends a bag selection into addHero, so it must exist before
    /// OnClick_Row hands it to the bag selector.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(Trigger_Commit).onClick = OnClick_Commit;
        UIEventListener.Get(Trigger_SetLeader).onClick = OnClick_SetLeader;
        UIEventListener.Get(ChangeAid).onClick = OnClick_ChangTongshuai;
        heroGrid = new CardGridItem(gameObject, null);
        heroGrid.onVOChange = addHero;
        UIEventListener.Get(Trigger_Row1).onClick = OnClick_Row;
        UIEventListener.Get(Trigger_Row2).onClick = OnClick_Row;
    }

    // 点击阵型的一排：从背包选择上阵武将
    private void OnClick_Row(GameObject ob)
    {
        // Passes the MyHeroId of every card now in CardItem.CList, with heroGrid as the target;
        // when the selector sets a value on heroGrid, addHero runs.
        UITool.OpenBagSelect(null, CardItem.CList.Select(c => c.MyHeroId).ToList(), heroGrid, BagSelectMediator.Type.SelectMajor);
    }

    /// <summary>
    /// The total before the latest change, kept so setFightLabMove can show the difference.
    /// </summary>
    private int lastTeamFightValue;
    /// <summary>
    /// OnEnable runs before Start, and Setup may already have built the pools, so each pool is
    /// created only if still missing; the panel is then moved to its parent's origin.
    /// </summary>
    void Start()
    {
        if (_cardPool == null)
            CreatPool();
        if (_cardPoolBlood == null)
            CreatPoolBloodBar();
        transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// Resets DataSource.OpenTreasureNum. When fewer than 10 NPC dialog entries are cached, it
    /// requests the list and stores the callback result in DataSource.DiaList.
    /// </summary>
    private void SetOther()
    {
        DataSource.OpenTreasureNum = 0;
        if (DataSource.DiaList.Count < 10)
        {
            Cmds1.GetNpcDialogList(callback => DataSource.DiaList = callback, null);
        }
    }


    public void SerCurrentCard(GameObject ob)
    {
        CurrentCard = ob;
    }

    /// <summary>
    /// Tears the screen down so the next OnEnable starts clean. It clears HasSetup so Setup runs
    /// again, then resets the flags and the fight total. It saves the team while at least one card
    /// is still in a row, resets every card including the aid card, returns the blood bars, empties
    /// both rows and asks the bag to refresh.
    /// </summary>
    void OnDisable()
    {
        HasSetup = false;
        if (AidHero != null)
        {
            AidHero.GetComponent<CardItem>().Rest();
        }
        IsDefence = false;
        IsLoadHeros = false;
        HasCommit = false;
        TeamFightValue = 0;
        TeamFightLabel.text = string.Empty;
        // Must run before the rows are cleared, because StoreLastTeam reads the leader from Row1
        // and Row2.
        if (TryStoreTeam())
        {
            StoreLastTeam();
        }
        foreach (var item in Row1.List)
        {
            item.GetComponent<CardItem>().Rest();
        }
        foreach (var item in Row2.List)
        {
            item.GetComponent<CardItem>().Rest();
        }
        ClearBloodBarExp();
        Row1.Clear();
        Row2.Clear();
        Facade.Instance.SendNotification("UPDATE_BAG");
    }

    private void Wati()
    {
        NeedWait = false;
    }

    private bool isDefenceBackUp;
    /// <summary>
    /// Start and WeekDup leave GameManager.GAMEMODE unchanged. Setup takes its team number from
    /// ChoseTeamNum(GAMEMODE), so the mode set here decides which stored team loads.
    /// </summary>
    void OnEnable()
    {
        SetOther();
        if (Camera3D == null)
            Camera3D = GameObject.Find("Camera3DUi");
        // Commit clicks are ignored until Wati runs 0.6 seconds later.
        NeedWait = true;
        Invoke("Wati", 0.6f);
        switch (SceneControl.Instance.battleType)
        {
            case SceneControl.BattleType.Start:
                break;
            case SceneControl.BattleType.Level:
                GameManager.GAMEMODE = GameManager.GameMODE.NORMAL;
                ChooseTeamNum = 1;
                break;
            case SceneControl.BattleType.Challenge:
                GameManager.GAMEMODE = GameManager.GameMODE.PVP;
                ChooseTeamNum = 2;
                break;
            case SceneControl.BattleType.PaTaDup:
                GameManager.GAMEMODE = GameManager.GameMODE.INFINITI;
                ChooseTeamNum = 1;
                break;
            case SceneControl.BattleType.TimeLimitDup:
                GameManager.GAMEMODE = GameManager.GameMODE.LIMIT;
                ChooseTeamNum = 1;
                break;
            case SceneControl.BattleType.INTRUSION:
                GameManager.GAMEMODE = GameManager.GameMODE.INTRUSION;
                ChooseTeamNum = 1;
                break;
            case SceneControl.BattleType.WeekDup:
                break;
        }
        Heros_Open();





        Setup(ChoseTeamNum(GameManager.GAMEMODE));
    }


    /// <summary>
    /// Maps a mode to a stored team slot: PVP 2, EXPERIENCE 3, FIELD 4, every other mode 1.
    /// StoreLastTeam and SetDefaultLeader use the same numbers for the saved team and the leader
    /// key.
    /// </summary>
    int ChoseTeamNum(GameManager.GameMODE mode)
    {
        switch (mode)
        {
            case GameManager.GameMODE.BOSS:
                return 1;
            case GameManager.GameMODE.EXPERIENCE:
                return 3;
            case GameManager.GameMODE.FIELD:
                return 4;
            case GameManager.GameMODE.INFINITI:
                return 1;
            case GameManager.GameMODE.LIMIT:
                return 1;
            case GameManager.GameMODE.NORMAL:
                return 1;
            case GameManager.GameMODE.PVP:
                return 2;
            case GameManager.GameMODE.INTRUSION:
                return 1;
            default:
                return 1;
        }
    }



    /// <summary>
    /// Loads the stored team for teamNum. If that team has no hero and the mode isn't EXPERIENCE,
    /// team 1 is used instead; for example, an empty PVP team falls back to the normal team. It
    /// then clears the old state and leadership, creates the pools on first use and resets the aid
    /// flags. The team is cleaned, which also sets ResCount, and is then either spawned card by
    /// card or handled as empty by Op_TeamNull.
    /// </summary>
    public void Setup(int teamNum)
    {
        if (HasSetup)
            return;
        HasSetup = true;
        SelectCurrentTeam = GetStoreTeam(teamNum);
        if (!CheckPlayerTeamHasPerson(SelectCurrentTeam) && GameManager.GAMEMODE != GameManager.GameMODE.EXPERIENCE)
        {
            SelectCurrentTeam = GetStoreTeam(1);
        }
        Clear_AllData();
        SetRoleLeaderShip();
        if (Try_CreatPool())
        {
            CreatPool();
            CreatPoolBloodBar();
        }
        DataSource.HasAidHero = false;
        DataSource.HasFriendHero = false;
        AidHeroHasLoad = false;
        // Must run before CreatCardItem. It blanks aid, duplicate and dead entries and counts
        // ResCount, which CheckResoure later compares against.
        SelectCurrentTeam = DataCorrection_PlayerCurrentTeam(SelectCurrentTeam);
        if (CheckPlayerTeamHasPerson(SelectCurrentTeam))
        {
            CreatCardItem(SelectCurrentTeam);
        }
        else
        {
            Op_TeamNull();
        }
    }

    /// <summary>
    /// Puts the aid card into the first row holding fewer than three cards and refreshes the seat
    /// sprites. It then sets AidHeroHasLoad, which OnClick_Commit waits for when
    /// DataSource.HasAidHero is set.
    /// </summary>
    public void CheckAidHerosRes(CardItem carditem)
    {
        SetAidHeroPos(carditem.gameObject);
        SetSeatsEffect();
        AidHeroHasLoad = true;
    }

    /// <summary>
    /// Performs the same steps as CheckAidHerosRes.
    /// </summary>
    public void CheckAidHerosResOhterIsNull(CardItem carditem)
    {
        SetAidHeroPos(carditem.gameObject);
        SetSeatsEffect();
        AidHeroHasLoad = true;
    }

    /// <summary>
    /// Each call counts one loaded team card and adds it to CardsList. A card whose hero Type is 1
    /// becomes leader and is selected; any other card has its leader mark cleared. The remaining
    /// steps run only when LordResCount reaches ResCount: saved or default leader, seat-based row
    /// placement, then the aid hero if allowed or else an empty aid label. Fight total, activation
    /// and seat sprites follow, and SetLayer and CollectRes are invoked by name after 0.2 and 0.5
    /// seconds. For example, with ResCount 3 the third call finishes setup.
    /// </summary>
    public void CheckResoure(CardItem carditem)
    {
        LordResCount++;
        CardsList.Add(carditem);
        if (Try_SetLeader(carditem))
        {
            SetLeader(carditem);
            SelectCard(carditem);
        }
        else
        {
            carditem.Leader_Cancel();
        }
        if (LordResCount < ResCount)
        {
            // 如果所有资源没有加载完
            return;
        }
        SetDefaultLeader();
        SetPosition();
        if (Try_GetAidHero())
        {
            BattleConfig awarp = AidHero_Get();
            if (awarp != null)
            {
                AidHero_Add(awarp);
            }
        }
        else
        {
            ClearAidLabel();
        }
        CalculateAllFightValue();
        Active();
        SetSeatsEffect();
        Invoke("SetLayer", 0.2f);
        Invoke("CollectRes", 0.5f);
        IsLoadHeros = true;
    }
    public void Heros_Open()
    {
        if (Camera3D)
        {
            UITool.camera3D.enabled = true;
        }
    }

    public void Heros_Close()
    {
        if (Camera3D)
        {
            UITool.camera3D.enabled = false;
        }
    }

    /// <summary>
    /// Hides both markers. Unless off is set, it moves GuangZhuHong (mode 0) or GuangZhuLan (any
    /// other mode) onto the seat sprite at index seat and offsets its local z by -180.
    /// </summary>
    public void SetGuangZhu(int mode = 0, int seat = 0, bool off = false)
    {
        GuangZhuHong.SetActive(false);
        GuangZhuLan.SetActive(false);
        if (off)
        {
            return;
        }
        if (mode == 0)
        {
            GuangZhuHong.transform.position = AttackModeSeatList[seat].transform.position;
            GuangZhuHong.transform.localPosition += new Vector3(0, 0, -180);
            GuangZhuHong.SetActive(true);
        }
        else
        {
            GuangZhuLan.transform.position = AttackModeSeatList[seat].transform.position;
            GuangZhuLan.transform.localPosition += new Vector3(0, 0, -180);
            GuangZhuLan.SetActive(true);
        }
    }

    /// <summary>
    /// 减少上阵武将时清除上阵数据
    /// </summary>
    public void RemoveHero_InStoreTeam(BattleConfig config)
    {
        // Matches by reference and blanks the entry instead of removing it, so the list keeps its
        // length and StoreHeroInTeam can refill the first empty slot.
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i] == config)
            {
                SelectCurrentTeam[i].hero = null;
                SelectCurrentTeam[i].subHero = null;
                SelectCurrentTeam[i].seat = 0;
            }
        }
    }

    /// <summary>
    /// Every entry that is the same object as source is replaced by target; other entries are
    /// untouched.
    /// </summary>
    public void ReplaceHero_InStoreTeam(BattleConfig source, BattleConfig target)
    {
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i] == source)
            {
                SelectCurrentTeam[i] = target;
            }
        }

    }

    /// <summary>
    /// Ends the GUILDSKILL_Step1 guide when it is active and updates the leader prompt for the
    /// chosen card. The card becomes CurrentCard, which OnClick_SetLeader reads later.
    /// </summary>
    public void SelectCard(CardItem card, bool needGridStart = true)
    {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.GUILDSKILL_Step1)
        {
            NewGuildManager.Instance.removeGuild(this.gameObject, true);
        }
        CheckLeader(card);
        CurrentCard = card.gameObject;
    }

    /// <summary>
    /// Stops at the first card in CardItem.CList with IsWaring set and shows the plot warning. The
    /// tips object is created once, under Camera3DUi, with zero position and unit scale. Its first
    /// child's label gets the text and its alpha tween replays from the start. If no card is
    /// flagged, the warning is hidden.
    /// </summary>
    public void CheckWarningTips()
    {
        foreach (var item in CardItem.CList)
        {
            if (item.IsWaring)
            {
                WarningTips(true);
                if (InsTipsOverMaxPos == null)
                {
                    InsTipsOverMaxPos = Instantiate(TipsOverMaxPos) as GameObject;
                    Transform parent = GameObject.Find("Camera3DUi").transform;
                    if (InsTipsOverMaxPos != null)
                    {
                        InsTipsOverMaxPos.transform.parent = parent;
                        InsTipsOverMaxPos.transform.localPosition = Vector3.zero;
                        InsTipsOverMaxPos.transform.localScale = Vector3.one;
                    }
                }
                if (InsTipsOverMaxPos != null)
                {
                    UILabel la = InsTipsOverMaxPos.transform.GetChild(0).GetComponent<UILabel>();
                    la.text = Localization.Get("战士职业放在后排将无法进行普通攻击!");
                    TweenAlpha ta = InsTipsOverMaxPos.GetComponent<TweenAlpha>();
                    ta.ResetToBeginning();
                    ta.PlayForward();
                }
                return;
            }
        }
        WarningTips(false);
    }

    /// <summary>
    /// Leadership and fight value are subtracted while the card still holds its config. The card is
    /// then removed from both rows, since it sits in one of them. If it was leader, ReSetLeader
    /// picks the first non-aid card left, Row1 before Row2. Finally its team entry is blanked, it
    /// returns to the CardItem pool and the config-change flag is set.
    /// </summary>
    public void RemoveCradItem(GameObject ob)
    {
        if (heroGrid != null)
        {
            heroGrid.ResetItemVO(null);
        }
        CardItem card = ob.GetComponent<CardItem>();
        BattleConfig config = card.MyHerosMs;
        LeaderShipSet_Sub(config);
        TeamFightSet_Sub(card);
        RemoveBloodBar(card.MySystemId);
        Row1.Remove(ob);
        Row2.Remove(ob);
        if (IsLeader(config))
        {
            // Cleared before ReSetLeader so the removed hero's config no longer reads as leader.
            config.hero.Type = 0;
            ReSetLeader();
        }
        RemoveHero_InStoreTeam(config);
        CurrentCard = null;
        Breed.Instance().Get("CardItem").Unspawn(ob);
        Facade.Instance.SendNotification("REFRESH_EMBATTLE");
        UIDataManager.Instance.BattleConfigChange = true;
    }


    /// <summary>
    /// For PVP (2), FIELD (4) and EXPERIENCE (3), copies the hero and seat of each non-empty,
    /// non-aid entry into the stored team, index for index. PVP appends new entries when the stored
    /// list is shorter, while FIELD and EXPERIENCE write into existing entries. Every mode then
    /// saves the leader's CardId under "TeamLeader" plus the team number, e.g. "TeamLeader2" in
    /// PVP.
    /// </summary>
    public void StoreLastTeam()
    {
        int teamNum = 1;
        // 保存队伍数据
        switch (GameManager.GAMEMODE)
        {
            case GameManager.GameMODE.PVP:
                List<BattleConfig> list = UIDataManager.Instance.GetBattleConfig(2);
                // 保存选中的队伍数据
                for (int i = 0; i < SelectCurrentTeam.Count; i++)
                {
                    if (SelectCurrentTeam[i].hero == null)
                        continue;
                    if (SelectCurrentTeam[i].hero.Type == -1)
                        continue;
                    if (list.Count < i + 1)
                        list.Add(new BattleConfig());
                    list[i].hero = SelectCurrentTeam[i].hero;
                    list[i].seat = SelectCurrentTeam[i].seat;
                }
                teamNum = 2;
                break;
            case GameManager.GameMODE.FIELD:
                {
                    List<BattleConfig> fieldlist = UIDataManager.Instance.GetBattleConfig(4);
                    // 保存选中的队伍数据
                    for (int i = 0; i < SelectCurrentTeam.Count; i++)
                    {
                        if (SelectCurrentTeam[i].hero == null)
                            continue;
                        if (SelectCurrentTeam[i].hero.Type == -1)
                            continue;
                        fieldlist[i].hero = SelectCurrentTeam[i].hero;
                        fieldlist[i].seat = SelectCurrentTeam[i].seat;
                    }
                    teamNum = 4;
                    break;
                }
            case GameManager.GameMODE.EXPERIENCE:
                {
                    List<BattleConfig> configlist = UIDataManager.Instance.GetBattleConfig(3);
                    // 保存选中的队伍数据
                    for (int i = 0; i < SelectCurrentTeam.Count; i++)
                    {
                        if (SelectCurrentTeam[i].hero == null)
                            continue;
                        if (SelectCurrentTeam[i].hero.Type == -1)
                            continue;
                        configlist[i].hero = SelectCurrentTeam[i].hero;
                        configlist[i].seat = SelectCurrentTeam[i].seat;
                    }
                    teamNum = 3;
                    break;
                }
            default:
                teamNum = 1;
                break;
        }
        // A leader found in Row1 is saved and ends the method. Row2 is searched only when Row1 has
        // none, and there each leader found overwrites the key, so the last one stays.
        foreach (var item in Row1.List.Select(x => x.GetComponent<CardItem>()).Where(x => x.MyHerosMs.hero.Type == 1))
        {
            PlayerPrefs.SetString("TeamLeader" + teamNum, item.MyHerosMs.hero.CardId);
            return;
        }
        foreach (var item in Row2.List.Select(x => x.GetComponent<CardItem>()).Where(x => x.MyHerosMs.hero.Type == 1))
        {
            PlayerPrefs.SetString("TeamLeader" + teamNum, item.MyHerosMs.hero.CardId);
        }
    }

    /// <summary>
    /// Sends each non-aid card's system id and HeroFightNum to the server check. A false result
    /// shows a message and loads the UI level through SceneControl; errors are only logged.
    /// OnClick_Commit carries on without waiting for the answer.
    /// </summary>
    private void CheckCheat()
    {
        List<CheckDnfConfig> list = new List<CheckDnfConfig>();
        foreach (var item in CardItem.CList)
        {
            if ((item.MyHerosMs == null))
            {
                continue;
            }
            if (item.MyHerosMs.hero == null)
                continue;
            if (item.MyHerosMs.hero.Type == -1)
                continue;
            CheckDnfConfig table = new CheckDnfConfig()
            {
                HeroId = item.MySystemId,
                FightNum = item.MyHerosMs.hero.HeroFightNum()
            };
            list.Add(table);
        }
        Cmds1.CheckDnf(list, result =>
        {
            if (result)
            {
                Debug.Log("没有发现作弊");
            }
            else
            {
                UITool.ShowFloatMsg(Localization.Get("检测到作弊行为"), 2f);
                SceneControl.Instance.LoadUILevel(null);
            }
        }, error =>
        {
            Debug.LogError("CheckDnf error:" + error);
        });
    }

    #region 领导力相关代码

    /// <summary>
    /// Each Hint_ helper shows a fixed message through HintManager; only Hint_BagIsLow and
    /// Hint_LowFatigue attach a jump target (Bag and Shop).
    /// </summary>
    public void Hint_OverLeadership()
    {
        HintManager.Hint(Localization.Get("领导力不足"), HintManager.JumpType.None);
    }
    public void Hint_OverPerson()
    {
        HintManager.Hint("只能上阵5名武将", HintManager.JumpType.None);
    }

    public void Hint_NoneHeros()
    {
        HintManager.Hint("没有能上场的武将", HintManager.JumpType.None);
    }
    public void Hint_ServerError()
    {
        HintManager.Hint("网络出错，阵型无法保存", HintManager.JumpType.None);
    }
    public void Hint_BagIsLow()
    {
        HintManager.Hint("背包空间不足", HintManager.JumpType.Bag);
    }
    public void Hint_LowFatigue()
    {
        HintManager.Hint("体力不足", HintManager.JumpType.Shop);
    }

    /// <summary>
    /// When the hero has a SkillCaptain, LabelLeader is filled from its values. Both values are
    /// formatted in when both are nonzero; otherwise the nonzero one is used (Value1 if set, else
    /// Value2), so Value1 0 and Value2 15 gives 15. Without SkillCaptain the label keeps its
    /// previous text. The leader mark is then cleared on every card before being set on this one;
    /// the prompt animation closes, the change flag is set and the GUILDSKILL_Step2 guide ends.
    /// </summary>
    public void SetLeader(CardItem item)
    {
        if (item.MyHerosMs.hero.LvData.SkillCaptain != null)
        {
            if (item.MyHerosMs.hero.LvData.SkillCaptain == null)
            {
                LabelLeader.text = string.Empty;
            }
            else
            {
                int a = item.MyHerosMs.hero.LvData.SkillCaptain.Value1;
                int b = item.MyHerosMs.hero.LvData.SkillCaptain.Value2;
                int v = a == 0 ? b : a;
                if (a != 0 && b != 0)
                {

                    LabelLeader.text = string.Format(UITool.GetSkillCaptainDesc(item.MyHerosMs.hero.Name), a, b);
                }
                else
                {
                    LabelLeader.text = string.Format(UITool.GetSkillCaptainDesc(item.MyHerosMs.hero.Name), v);
                }
            }
        }
        foreach (var c in CardItem.CList)
        {
            c.Leader_Cancel();
        }
        item.Leader_Set();
        LeadAni_Close();
        UIDataManager.Instance.BattleConfigChange = true;
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.GUILDSKILL_Step2)
        {
            NewGuildManager.Instance.removeGuild(this.gameObject, true);
        }
    }
    #endregion

    /// <summary>
    /// Selects the first card in CardItem.CList; with no cards it does nothing.
    /// </summary>
    public void SelectOne()
    {
        if (CardItem.CList.Count != 0)
        {
            SelectCard(CardItem.CList[0]);
        }
    }

    /// <summary>
    /// Starts from seats 1 to 6. Each seat used by a card gets one sprite for the aid card (Type
    /// -1) and another for the rest. Every seat no card holds gets the sprite Clear_AttackMode
    /// uses. Cards at seat 0 are skipped.
    /// </summary>
    public void SetSeatsEffect()
    {
        List<int> seats = new List<int>() {
            1, 2, 3, 4, 5, 6
        };
        foreach (CardItem card in CardItem.CList)
        {
            if (card.MyHeroSeat == 0)
            {
                continue;
            }
            seats.Remove(card.MyHeroSeat);
            if (card.MyHerosMs.hero.Type == -1)
            {
                AttackModeSeatList[card.MyHeroSeat].spriteName = "buzhenlansedizuo";
            }
            else
            {
                AttackModeSeatList[card.MyHeroSeat].spriteName = "buzhandizuo1";
            }
        }
        foreach (int seat in seats)
        {
            AttackModeSeatList[seat].spriteName = "buzhenhuisedizuo";
        }
    }

    /// <summary>
    /// Adds the hero's LvData.Leadership to LeadShipCurrent and copies the total to
    /// DataSource.LeaderValueCurrent and the label. TryAddHero later parses that label, so the
    /// label text is part of the state.
    /// </summary>
    public void LeaderShipSet_Add(BattleConfig config)
    {
        int lvCost = System.Convert.ToInt32(config.hero.LvData.Leadership.ToString());
        LeadShipCurrent += lvCost;
        DataSource.LeaderValueCurrent = LeadShipCurrent;
        LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
    }

    /// <summary>
    /// The reverse of LeaderShipSet_Add; a null config leaves everything unchanged.
    /// </summary>
    public void LeaderShipSet_Sub(BattleConfig config)
    {
        if (config != null)
        {
            int lvCost = System.Convert.ToInt32(config.hero.LvData.Leadership.ToString());
            LeadShipCurrent -= lvCost;
            DataSource.LeaderValueCurrent = LeadShipCurrent;
            LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
        }
    }

    /// <summary>
    /// Applies a swap as one step; for example, current 20, source 6 and target 9 give 23. Only the
    /// field and the label are updated.
    /// </summary>
    public void LeaderShipSet_Change(BattleConfig source, BattleConfig target)
    {
        int sourceLeadership = source.hero.LvData.Leadership;
        int sourceCost = System.Convert.ToInt32(sourceLeadership.ToString());
        int targetCost = System.Convert.ToInt32(target.hero.LvData.Leadership.ToString());
        LeadShipCurrent = LeadShipCurrent - sourceCost + targetCost;
        LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
    }

    /// <summary>
    /// Type 1 marks the leader; CheckResoure uses this to restore the leader as cards load.
    /// </summary>
    private bool Try_SetLeader(CardItem item)
    {
        if (item.MyHerosMs.hero.Type == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 通过武将的位置自动调整雇员的位置
    /// </summary>
    /// 
    private void SetPosition()
    {
        CardsList.Sort((CardItem a, CardItem b) =>
        {
            return a.MyHerosMs.seat - b.MyHerosMs.seat;
        });
        foreach (var card in CardsList)
        {
            if (card.MyHeroSeat <= 3)
            {
                Row1.ReSort_BasePos(card.gameObject, true);
                card.gameObject.SetActive(true);
            }
            else
            {
                Row2.ReSort_BasePos(card.gameObject, true);
                card.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Skipped while localGuideStep is 6 or when no card has loaded. The tag follows the same
    /// numbers as ChoseTeamNum. If the "TeamLeader" key exists, the card with that CardId is
    /// selected and made leader; if none matches, no leader is set here. Without a key, the first
    /// card in CardsList becomes leader, in load order, because SetPosition sorts afterwards.
    /// </summary>
    private void SetDefaultLeader()
    {
        if (UIDataManager.Instance.localGuideStep == 6)
        {
            return;
        }
        if (CardsList.Count == 0)
            return;
        string tag = "1";
        switch (GameManager.GAMEMODE)
        {
            case GameManager.GameMODE.PVP:
                tag = "2";
                break;
            case GameManager.GameMODE.FIELD:
                tag = "4";
                break;
            case GameManager.GameMODE.EXPERIENCE:
                tag = "3";
                break;
            default:
                tag = "1";
                break;
        }
        if (PlayerPrefs.HasKey("TeamLeader" + tag))
        {
            string id = PlayerPrefs.GetString("TeamLeader" + tag);
            for (int i = 0; i < CardsList.Count; i++)
            {
                if (CardsList[i].MyHerosMs.hero.CardId == id)
                {
                    CardItem card = CardsList[i];
                    card.SeleceThis();
                    SetLeader(card);
                    return;
                }
            }
        }
        else
        {
            CardItem card = CardsList[0];
            card.SeleceThis();
            SetLeader(card);
        }
    }

    /// <summary>
    /// Path for an empty team. Nothing is spawned, so CheckResoure never finishes setup; this sets
    /// the seat sprites, adds the aid hero if allowed (otherisnull true), computes the fight total
    /// and sets IsLoadHeros so a commit can proceed.
    /// </summary>
    private void Op_TeamNull()
    {
        SetSeatsEffect();
        if (Try_GetAidHero())
        {
            BattleConfig acfg = AidHero_Get();
            if (acfg != null)
            {
                AidHero_Add(acfg, true);
            }
        }
        CalculateAllFightValue();
        IsLoadHeros = true;
    }

    /// <summary>
    /// Rebuilds the total from every card in CardItem.CList, the aid card included, keeping the
    /// previous total for the change label.
    /// </summary>
    private void CalculateAllFightValue()
    {
        lastTeamFightValue = TeamFightValue;
        TeamFightValue = 0;
        foreach (var item in CardItem.CList)
        {
            TeamFightValue += item.FightValue;
        }
        setFightLabMove();
    }

    /// <summary>
    /// Shows the signed change at once; 1200 to 1500 gives "+300" and 1500 to 1200 gives "-300". It
    /// then tweens TeamFightLabel from 0 up to the new total over 0.4 seconds and clears the change
    /// label when the tween completes.
    /// </summary>
    private void setFightLabMove()
    {
        int f = TeamFightValue - lastTeamFightValue;

        TeamFightAddLabel.text = f >= 0 ? "+" + f : f.ToString();
        LeanTween.value(gameObject, x => TeamFightLabel.text = ((int)x).ToString(), 0, TeamFightValue, 0.4f).onComplete = setFightComplete;
    }

    private void setFightComplete()
    {
        TeamFightAddLabel.text = string.Empty;
    }

    /// <summary>
    /// 生成武将
    /// </summary>
    /// <param name="list"></param>
    private void CreatCardItem(IEnumerable<BattleConfig> list)
    {
        DicStoreBloodBar.Clear();
        Infoheros.Clear();
        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
        {
            if (DataSource.LilianCardInfoConfig.ContainsKey(0))
            {
                List<LiLianCardInfoConfig> lisinfo = DataSource.LilianCardInfoConfig[0];
                Infoheros = new Dictionary<string, LiLianCardInfoConfig>();
                // Only the first record for each _id is kept.
                foreach (var conf in lisinfo)
                {
                    if (!Infoheros.ContainsKey(conf._id))
                    {
                        Infoheros.Add(conf._id, conf);
                    }
                }
                foreach (var config in list)
                {
                    if ((config.hero == null) || (config.hero.Type == -1))
                    {
                        continue;
                    }
                    if (Infoheros.ContainsKey(config.hero._id))
                    {
                        if (Infoheros[config.hero._id].HP < 0)
                            continue;
                    }
                    GameObject ob = Breed.Instance().Get("CardItem")
                        .Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero), null, false);
                    LeaderShipSet_Add(config);
                    GameObject bar = CreatBloodBar(config.hero._id, ob);
                    if (Infoheros.ContainsKey(config.hero._id))
                    {
                        double hp = Infoheros[config.hero._id].HP;
                        double hpMax = config.hero.GetHpData();
                        double val = (hp / hpMax);
                        bar.GetComponent<UISlider>().value = (float)val;
                    }
                    else
                    {
                        bar.GetComponent<UISlider>().value = 1;
                    }
                    CardItem card = ob.GetComponent<CardItem>();
                    card.Setup_Load(config, this);
                }
            }
            else
            {
                foreach (var config in list)
                {
                    if ((config.hero == null) || (config.hero.Type == -1))
                    {
                        continue;
                    }
                    GameObject ob = Breed.Instance().Get("CardItem")
                        .Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero), null, false);
                    LeaderShipSet_Add(config);
                    GameObject bar = CreatBloodBar(config.hero._id, ob);
                    bar.GetComponent<UISlider>().value = 1;
                    CardItem card = ob.GetComponent<CardItem>();
                    card.Setup_Load(config, this);
                }
            }
        }
        else
        {
            foreach (var config in list)
            {
                if ((config.hero == null) || (config.hero.Type == -1))
                {
                    continue;
                }
                GameObject ob = Breed.Instance().Get("CardItem")
                    .Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero), null, false);
                LeaderShipSet_Add(config);
                CardItem card = ob.GetComponent<CardItem>();
                card.Setup_Load(config, this);
            }
        }
        TrySetLianxue();
    }

    /// <summary>
    /// Formats the captain description for the aid hero with v (Value1 if nonzero, else Value2) and
    /// Value2. For example, Value1 10 and Value2 0 give the arguments 10 and 0. Without a
    /// SkillCaptain the label is cleared.
    /// </summary>
    private void SetAidLabel(BattleConfig info)
    {
        string aidname = info.hero.EnglishName + "的统帅计";
        if (info.hero.LvData.SkillCaptain == null)
        {
            LabelAid.text = string.Empty;
        }
        else
        {
            int a = info.hero.LvData.SkillCaptain.Value1;
            int b = info.hero.LvData.SkillCaptain.Value2;
            int v = a == 0 ? b : a;
            LabelAid.text = string.Format(UITool.GetSkillCaptainDesc(info.hero.Name), v, b);
        }
    }

    private void ClearAidLabel()
    {
        LabelAid.text = string.Empty;
    }

    /// <summary>
    /// Leader (1) and aid (-1) cards close the prompt; selecting any other card opens it.
    /// </summary>
    private void CheckLeader(CardItem card)
    {
        switch (card.MyHerosMs.hero.Type)
        {
            case 1:
                LeadAni_Close();
                break;
            case -1:
                LeadAni_Close();
                break;
            default:
                LeadAni_Open();
                break;
        }
    }

    /// <summary>
    /// True as soon as any entry has a hero, even one that cleaning would later blank.
    /// </summary>
    private bool CheckPlayerTeamHasPerson(List<BattleConfig> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].hero != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Takes a bar from the UiBloodBar pool, makes it follow the card and fills it. The bar is
    /// stored under the hero id, replacing any earlier entry with that id.
    /// </summary>
    private GameObject CreatBloodBar(string index, GameObject target)
    {
        GameObject obj = Breed.Instance().Get("UiBloodBar")
            .Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero), null, false);
        BloodBarExp bar = obj.GetComponent<BloodBarExp>();
        bar.Follow(target);
        bar.UiSlider.value = 1;
        if (DicStoreBloodBar.ContainsKey(index))
        {
            DicStoreBloodBar[index] = obj;
        }
        else
        {
            DicStoreBloodBar.Add(index, obj);
        }
        return obj;
    }

    /// <summary>
    /// Returns the bar to its pool and forgets it; an unknown id does nothing.
    /// </summary>
    public void RemoveBloodBar(string id)
    {
        if (DicStoreBloodBar.ContainsKey(id))
        {
            Breed.Instance().Get("UiBloodBar").Unspawn(DicStoreBloodBar[id]);
            DicStoreBloodBar.Remove(id);
        }
    }

    /// <summary>
    /// Returns every pooled bar at once. DicStoreBloodBar keeps its entries until CreatCardItem
    /// clears it.
    /// </summary>
    private void ClearBloodBarExp()
    {
        if (_cardPoolBlood != null)
            _cardPoolBlood.UnspawnAll();

    }

    /// <summary>
    /// Cleans the team in place and counts the survivors into ResCount. Outside EXPERIENCE, entries
    /// without a hero, aid entries and repeats of an earlier _id are blanked (hero, subHero, seat
    /// 0). In EXPERIENCE, repeats are judged by CardId, and a hero with an HP record must have HP
    /// above 0; heroes without a record are kept. For example, heroes A, A, B outside EXPERIENCE
    /// keep A and B and add 2 to ResCount.
    /// </summary>
    private List<BattleConfig> DataCorrection_PlayerCurrentTeam(List<BattleConfig> list)
    {
        List<string> temp = new List<string>();
        if (GameManager.GAMEMODE != GameManager.GameMODE.EXPERIENCE)
        {
            foreach (var item in list)
            {
                if ((item.hero == null) || (item.hero.Type == -1) || temp.Contains(item.hero._id))
                {
                    item.hero = null;
                    item.seat = 0;
                    item.subHero = null;
                }
                else
                {
                    temp.Add(item.hero._id);
                    ResCount += 1;
                }
            }
        }
        else
        {
            List<LiLianCardInfoConfig> li = new List<LiLianCardInfoConfig>();
            if (DataSource.LilianCardInfoConfig.ContainsKey(0))
            {
                li = DataSource.LilianCardInfoConfig[0];
            }
            // ToDictionary throws if two HP records share an _id.
            Dictionary<string, LiLianCardInfoConfig> hp = li.ToDictionary(info => info._id);
            foreach (var item in list)
            {
                if ((item.hero == null) || (item.hero.Type == -1) || temp.Contains(item.hero.CardId))
                {
                    item.hero = null;
                    item.seat = 0;
                    item.subHero = null;
                }
                else if (hp.ContainsKey(item.hero._id))
                {
                    if (hp[item.hero._id].HP > 0)
                    {
                        temp.Add(item.hero.CardId);
                        ResCount += 1;
                    }
                    else
                    {
                        item.hero = null;
                        item.seat = 0;
                        item.subHero = null;
                    }
                }
                else
                {
                    temp.Add(item.hero.CardId);
                    ResCount += 1;
                }
            }
        }
        return list;
    }

    private List<BattleConfig> GetStoreTeam(int teamNum)
    {
        return UIDataManager.Instance.GetBattleConfig(teamNum);
    }

    /// <summary>
    /// Activates every card in both rows, aid card included.
    /// </summary>
    private void Active()
    {
        foreach (var card in Row1.List)
        {
            card.GetComponent<CardItem>().gameObject.SetActive(true);
        }
        foreach (var card in Row2.List)
        {
            card.GetComponent<CardItem>().gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Keeps the old total for the change label before adding; TeamFightSet_Sub does the same
    /// before subtracting and also writes the new total straight into the label.
    /// </summary>
    private void TeamFightSet_Add(CardItem config)
    {
        lastTeamFightValue = TeamFightValue;
        TeamFightValue += config.FightValue;
        setFightLabMove();
    }

    private void TeamFightSet_Sub(CardItem config)
    {
        lastTeamFightValue = TeamFightValue;
        TeamFightValue -= config.FightValue;
        setFightLabMove();
        TeamFightLabel.text = TeamFightValue.ToString();
    }

    private void WarningTips(bool b = false)
    {
        if (b)
            EmbatPlotWarning.Go_Type();
        else
            EmbatPlotWarning.Go_Disappear();
    }

    /// <summary>
    /// Makes the first non-aid card in Row1, or else in Row2, the leader; with none left the leader
    /// label is emptied.
    /// </summary>
    private void ReSetLeader()
    {
        foreach (var item in Row1.List)
        {
            CardItem card = item.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            SetLeader(card);
            return;
        }
        foreach (var item in Row2.List)
        {
            CardItem card = item.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            SetLeader(card);
            return;
        }
        LabelLeader.text = string.Empty;
    }

    /// <summary>
    /// 创建用于复用的对象池
    /// </summary>
    private void CreatPool()
    {
        Breed.Instance().Create("CardItem", PreCardItem);
        _cardPool = Breed.Instance().Get("CardItem");
        _cardPool.Preload(6, Bag.gameObject, new Vector3(1, 1, 1));
    }

    private void CreatPoolBloodBar()
    {
        Breed.Instance().Create("UiBloodBar", PreBloodBar);
        _cardPoolBlood = Breed.Instance().Get("UiBloodBar");
        _cardPoolBlood.Preload(6, Camera3D, new Vector3(1, 1, 1));
    }

    private bool Try_CreatPool()
    {
        if (_cardPool != null)
            return false;
        return true;
    }

    /// <summary>
    /// A row holds three cards. The aid card goes to Row1 unless it has exactly 3, then to Row2
    /// unless it has 3; with both full it isn't placed.
    /// </summary>
    private void SetAidHeroPos(GameObject ob)
    {
        if (Row1.List.Count != 3)
        {
            Row1.ReSort_Add(ob, true);
            return;
        }
        if (Row2.List.Count != 3)
        {
            Row2.ReSort_Add(ob, true);
            return;
        }
    }

    private void SetRoleLeaderShip()
    {
        SetLeadShipTotal();
        SetLeadShipCurrent();

    }

    private void SetLeadShipTotal()
    {
        LeadShipTotal = UIDataManager.Instance.role.RoleInfo.Leadership;
        LabelLeadshipTotal.text = LeadShipTotal.ToString();
    }

    private void SetLeadShipCurrent()
    {
        LeadShipCurrent = 0;
        DataSource.LeaderValueCurrent = 0;
        LabelLeadshipCurrent.text = "0";
    }

    /// <summary>
    /// Resets everything Setup rebuilds: the drop list, CardsList, the labels, the row trigger
    /// colliders, the leadership and load counters, the leader tip, the bars, both rows and the
    /// seat sprites. Every card is then reset, walking CardItem.CList from the end. The aid model
    /// is destroyed only when AidHeroGameObject and AidBattleConfig are both set and LoadHeros
    /// holds that hero's id, which is removed.
    /// </summary>
    private void Clear_AllData()
    {
        DataSource.DropFightCards.Clear();
        CardsList.Clear();
        ClearAidLabel();
        LabelLeader.text = string.Empty;
        Trigger_Row1.GetComponent<BoxCollider>().enabled = true;
        Trigger_Row2.GetComponent<BoxCollider>().enabled = true;
        LeadShipCurrent = 0;
        DataSource.LeaderValueCurrent = 0;
        LeadShipTotal = 0;
        ResCount = 0;
        LordResCount = 0;
        LeaderTip.SetActive(false);
        ClearBloodBarExp();
        Row1.Clear();
        Row2.Clear();
        Clear_AttackMode();
        for (int i = CardItem.CList.Count - 1; i >= 0; i--)
        {
            CardItem.CList[i].Rest();
        }
        if (AidHeroGameObject == null)
        {
            return;
        }
        if (AidBattleConfig == null)
        {
            return;
        }
        if (LoadHeros.ContainsKey(AidBattleConfig.hero._id))
        {
            LoadHeros.Remove(AidBattleConfig.hero._id);
            Destroy(AidHeroGameObject);
        }
    }

    /// <summary>
    /// Spawns the aid card and fills the aid label from the same config.
    /// </summary>
    private void AidHero_Add(BattleConfig config, bool otherisnull = false)
    {
        CreatSingleCard(config, otherisnull);
        SetAidLabel(config);
    }

    /// <summary>
    /// Gives every seat sprite the empty-seat sprite; SetSeatsEffect later overwrites occupied
    /// seats.
    /// </summary>
    private void Clear_AttackMode()
    {
        foreach (UISprite item in AttackModeSeatList)
        {
            item.spriteName = "buzhenhuisedizuo";
        }
    }

    void SetSingleLayer(GameObject target, int i)
    {
        target.layer = i;
    }

    /// <summary>
    /// Spawns a pooled card, flags it with SetAid and IsAidHeros, and loads it through
    /// Setup_AidHero with this screen.
    /// </summary>
    private void CreatSingleCard(BattleConfig config, bool ohterisnull = false)
    {
        GameObject ob = Breed.Instance().Get("CardItem").Spawn(new Vector3(0, 100, 0), Quaternion.Euler(Vector3.zero), null, false);
        CardItem card = ob.GetComponent<CardItem>();
        card.SetAid();
        card.IsAidHeros = true;
        card.Setup_AidHero(config, this, ohterisnull);
    }

    /// <summary>
    /// No aid hero is allowed without an AidRole, in EXPERIENCE or INTRUSION, or when an aid card
    /// already exists. LIMIT and INFINITI always allow one. PVP, BOSS and FIELD refuse, as does
    /// chapter 1 below section 8; every other case allows it.
    /// </summary>
    private bool Try_GetAidHero()
    {
        Role attackRole = UIDataManager.Instance.AidRole;
        if (attackRole == null)
            return false;
        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
            return false;
        if (GameManager.GAMEMODE == GameManager.GameMODE.INTRUSION)
            return false;
        else
        {
            foreach (var card in CardItem.CList)
            {
                if (card.IsAidHeros)
                {
                    return false;
                }
            }
        }

        if (GameManager.GAMEMODE == GameManager.GameMODE.LIMIT ||
            GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
        {
            return true;
        }
        int chapterId = UIDataManager.Instance.chapterSelected;
        int sectionId = UIDataManager.Instance.sectionSelected;
        bool isBossMode = GameManager.GAMEMODE == GameManager.GameMODE.BOSS;
        bool isPvp = GameManager.GAMEMODE == GameManager.GameMODE.PVP;
        bool isField = GameManager.GAMEMODE == GameManager.GameMODE.FIELD;
        bool goguidemcm = chapterId == 1 && sectionId < 8;
        if (isPvp || goguidemcm || isBossMode || isField)
        {
            // 如果是Pvp模式，不可以带援军出来
            return false;
        }
        return true;
    }

    /// <summary>
    /// Relation 0 sets AddFriendShip to 5 and HasAidHero, and any other relation sets 10 and
    /// HasFriendHero. The hero comes from the aid role's bag card whose _id equals its HeadCardId,
    /// at its TalentLevel. It is tagged Type -1, which this class uses to leave it out of
    /// leadership, leader choice, saving and the server string.
    /// </summary>
    private BattleConfig AidHero_Get()
    {
        Role aidRole = UIDataManager.Instance.AidRole;
        if (aidRole != null)
        {
            if (aidRole.relation == 0)
            {
                DataSource.AddFriendShip = 5;
                DataSource.HasAidHero = true;
            }
            else
            {
                DataSource.AddFriendShip = 10;
                DataSource.HasFriendHero = true;
            }
            DataSource.AidHeroRoleId = aidRole._id;
            HeroConfig config = aidRole.Bag.FirstOrDefault(o => o._id == aidRole.RoleInfo.HeadCardId).GetHeroConfigFromSimple(false, aidRole.RoleInfo.TalentLevel);
            config.Type = -1;
            BattleConfig info = new BattleConfig()
            {
                hero = config,
                subHero = new HeroConfig()
            };
            return info;
        }
        return null;
    }

    /// <summary>
    /// Builds "seat=CardId," for every card in Row1 and then Row2, aid card included. MakeNewDate
    /// differs by using system ids and skipping the aid card.
    /// </summary>
    private string GetDefauZhenList()
    {
        var sb = new StringBuilder();
        foreach (var item in Row1.List)
        {
            CardItem card = item.GetComponent<CardItem>();
            string data = card.MyHeroSeat + "=" + card.MyHerosMs.hero.CardId + ",";
            sb.Append(data);
        }
        foreach (var item in Row2.List)
        {
            CardItem card = item.GetComponent<CardItem>();
            string data = card.MyHeroSeat + "=" + card.MyHerosMs.hero.CardId + ",";
            sb.Append(data);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Sets the tip panel's alpha to val.
    /// </summary>
    void Value(float val)
    {
        Tip.alpha = val;
    }

    /// <summary>
    /// Keeps only heroes whose CardId is in the fixed list and puts each one at seat 1. Every other
    /// hero is blanked and taken off ResCount.
    /// </summary>
    private void SureHasOneHero(List<BattleConfig> list)
    {
        List<string> oneHeroList = new List<string>() { "40501", "30508", "20507", "10508" };
        foreach (var item in list)
        {
            if (item.hero == null)
            {
                continue;
            }
            if (!oneHeroList.Contains(item.hero.CardId))
            {
                item.hero = null;
                item.seat = 0;
                item.subHero = null;
                ResCount--;
                continue;
            }
            item.seat = 1;
        }
    }

    /// <summary>
    /// Disables dragging on every card and turns off the colliders of both row triggers;
    /// Clear_AllData turns the colliders back on.
    /// </summary>
    private void DoTeachSetLeader()
    {
        foreach (var item in CardItem.CList)
        {
            item.GetComponent<MyDragDrop>().enabled = false;
        }
        Trigger_Row1.GetComponent<BoxCollider>().enabled = false;
        Trigger_Row2.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Makes CurrentCard the leader unless it is the aid card; with nothing selected it does
    /// nothing.
    /// </summary>
    private void OnClick_SetLeader(GameObject ob)
    {
        if (CurrentCard != null)
        {
            CardItem card = CurrentCard.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                return;
            }
            SetLeader(card);
        }
    }

    /// <summary>
    /// 更换统帅
    /// </summary>
    /// <param name="ob"></param>
    private void OnClick_ChangTongshuai(GameObject ob)
    {
        if (DataSource.newguide && NewGuildManager.Instance.GuideAction != NewGuildConfig.GuideAction.BATTLE_Step8)
        {
            return;
        }
        isDefenceBackUp = IsDefence;
        Facade.Instance.SendNotification("OPEN_AID_SELECT", AidSelectView.Tab.LEADERSELECT);
        NewGuildManager.Instance.removeGuild(this.gameObject, true);
        IsDefence = isDefenceBackUp;
    }

    /// <summary>
    /// 上阵武将
    /// </summary>
    /// <param name="heroGrid"></param>
    public void addHero(BaseItem heroGrid)
    {
        if (Row1.List.Count + Row2.List.Count >= 6)
        {
            return;
        }
        if (Heros_IsFull())
        {
            Hint_OverPerson();
            return;
        }
        if (Row1.List.Count == Row2.List.Count)
        {
            CurrentRow = Row1;
        }
        else
            CurrentRow = Row1.List.Count > Row2.List.Count ? Row2 : Row1;
        if (!CanAddHero())
        {
            int roleLevel = UIDataManager.Instance.role.RoleInfo.MaxPosition;
            int toLevel = 0;
            for (int i = 1; i < 100; i++)
            {
                RoleLevelConfig roleLevelConfig = DataReader.GetRoleLevelConfig(i);
                if (roleLevelConfig.InPosition > roleLevel)
                {
                    toLevel = i;
                    break;
                }
            }
            HintManager.Hint(toLevel + "级才能上阵" + (roleLevel + 1) + "个武将", HintManager.JumpType.None);
            return;
        }
        AddHeroFromBag(heroGrid);
        StoreLastTeam();
    }

    /// <summary>
    /// Finds the card whose MySystemId equals the hero's _id, lets it remove itself and clears the
    /// drag state. It then removes the card through RemoveCradItem, refreshes the seats and
    /// Lianxue, and re-lays both rows 0.1 seconds later.
    /// </summary>
    public void RemoveHero(BaseItem heroGird)
    {
        HeroConfig config = (HeroConfig)heroGird.itemVO;
        CardItem cardItem = CardItem.CList.Find(a => a.MySystemId == config._id);
        cardItem.RemoveSelf();
        Draging = false;
        DragObj = null;
        RemoveCradItem(cardItem.gameObject);
        SetSeatsEffect();
        TrySetLianxue();
        StartCoroutine(Wait(0.1f, () =>
        {
            Row1.SetPosition(false);
            Row2.SetPosition(false);

        }));
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    private void OnClick_Commit(GameObject ob)
    {
        if (DataSource.newguide && NewGuildManager.Instance.GuideAction != NewGuildConfig.GuideAction.BATTLE_Step11
            && NewGuildManager.Instance.GuideAction != NewGuildConfig.GuideAction.Fighting4
            && NewGuildManager.Instance.GuideAction != NewGuildConfig.GuideAction.EQUIMENT_STEP9)
        {
            return;
        }
        NewGuildManager.Instance.removeGuild(this.gameObject, true);
        if (NeedWait)
        {
            return;
        }
        // Uploads first when the config changed, then reports whether this is a formation-only
        // edit.
        if (CommitZhenToServer())
        {
            if (!TryStoreTeam())
            {//空阵型，提示玩家至少上阵一名武将
                UITool.ShowFloatMsg(Localization.Get("至少上阵一名武将"), 2f);
                return;
            }

            Facade.Instance.SendNotification("CLOSE_EMBATTLE");
            return;
        }
        if (!IsLoadHeros)
        {
            return;
        }
        if (DataSource.HasAidHero == true)
        {
            if (AidHeroHasLoad == false)
            {
                return;
            }
        }
        if (Heros_IsNull())
        {
            Hint_NoneHeros();
            return;
        }
        if (HasCommit)
            return;
        // Blocks repeat clicks until a Mode_ method clears it or OnDisable resets it.
        HasCommit = true;
        CheckCheat();
        StoreLastTeam();
        IsDefence = false;
        List<BattleConfig> list = GetStoreTeam(2);
        // Also refills DataSource.CurrentPlyaerTeam, which the GetResMs_ helpers read inside the
        // Mode_ methods below.
        string date = MakeNewDate();
        // A PVP commit with an empty stored team 2 also saves the current formation as the
        // default, with leader seat 1.
        if (!CheckPlayerTeamHasPerson(list) && GameManager.GAMEMODE == GameManager.GameMODE.PVP)
        {
            Cmds1.SetDefaultZhen(date, 1, callback =>
            {
            }, error =>
            {
                Debug.LogError("没有存好默认阵型");
            });
        }
        switch (GameManager.GAMEMODE)
        {
            case GameManager.GameMODE.NORMAL:
                Mode_Normal();
                break;
            case GameManager.GameMODE.PVP:
                Mode_Pvp();
                break;
            case GameManager.GameMODE.INFINITI:
                Mode_Infiniti();
                break;
            case GameManager.GameMODE.LIMIT:
                Mode_Limit();
                break;
            case GameManager.GameMODE.EXPERIENCE:
                Mode_Experience();
                break;
            case GameManager.GameMODE.BOSS:
                Mode_Boss();
                break;
            case GameManager.GameMODE.SHOWGAME:
                Mode_ShowGame();
                break;
            case GameManager.GameMODE.FIELD:
                Mode_Field();
                break;
            case GameManager.GameMODE.INTRUSION:
                Mode_NanMan();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    /// <summary>
    /// flag is true for a defence edit (IsDefence) or for FIELD when FengFieldData.isChangeZhen is
    /// 1. Only when BattleConfigChange is set does the method save locally and, with a non-empty
    /// team, upload. PVP sends the team string and leader seat through SetDefaultZhen. FIELD drops
    /// the trailing comma and appends "&amp;" and the seat, so "1=A,4=B," becomes "1=A,4=B&amp;1".
    /// Success closes the screen; failure clears HasCommit and shows the network hint. The return
    /// value doesn't wait for the upload.
    /// </summary>
    public bool CommitZhenToServer()
    {
        var flag = IsDefence || (GameManager.GAMEMODE == GameManager.GameMODE.FIELD && FengFieldData.Instance.isChangeZhen == 1);
        if (UIDataManager.Instance.BattleConfigChange)
        {
            UIDataManager.Instance.SaveBattleConfig();
            if (!TryStoreTeam())
            {//空阵型，让玩家重新上阵武将
                return flag;
            }
            if (GameManager.GAMEMODE == GameManager.GameMODE.PVP)
            {
                StoreLastTeam();
                string date = MakeNewDate();
                int seat = GetLeaderSeat();
                Cmds1.SetDefaultZhen(date, seat, callback =>
                {
                    gameObject.SetActive(false);
                    HasCommit = false;
                    IsDefence = false;
                }, error =>
                {
                    HasCommit = false;
                    Hint_ServerError();
                });
            }
            else if (GameManager.GAMEMODE == GameManager.GameMODE.FIELD)
            {
                StoreLastTeam();
                string date = MakeNewDate();
                date = date.Substring(0, date.Count() - 1);
                int seat = GetLeaderSeat();
                Cmds1.HandleSetFiefZhen(date + "&" + seat, callback =>
                {
                    gameObject.SetActive(false);
                    HasCommit = false;
                    FengFieldData.Instance.setFiefWaveConfig(callback);
                }, error =>
                {
                    HasCommit = false;
                    Hint_ServerError();
                });

            }
        }
        return flag;
    }

    /// <summary>
    /// Counts cards in both rows, aid card included; zero means nothing to save.
    /// </summary>
    public bool TryStoreTeam()
    {
        int count = Row1.List.Count + Row2.List.Count;
        if (count == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 把阵型打包发给服务器
    /// </summary>
    /// <returns></returns>
    private string MakeNewDate()
    {
        DataSource.CurrentPlyaerTeam.Clear();
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < Row1.List.Count; i++)
        {
            var card = Row1.List[i].GetComponent<CardItem>();
            DataSource.CurrentPlyaerTeam.Add(card.MyHerosMs);
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            string strData = card.MyHeroSeat + "=" + card.MySystemId + ",";
            sb.Append(strData);
        }
        for (int i = 0; i < Row2.List.Count; i++)
        {
            var card = Row2.List[i].GetComponent<CardItem>();
            DataSource.CurrentPlyaerTeam.Add(card.MyHerosMs);
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            string strData = card.MyHeroSeat + "=" + card.MySystemId + ",";
            sb.Append(strData);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Seat of the first card with Type 1, or 1 when no card is leader.
    /// </summary>
    private int GetLeaderSeat()
    {
        foreach (var card in CardItem.CList)
        {
            if (card.MyHerosMs.hero.Type == 1)
            {
                return card.MyHerosMs.seat;
            }
        }
        return 1;
    }

    #region 战场逻辑
    /// <summary>
    /// Needs DataSource.CurrentEnemyZhen; without it HasCommit is cleared so the player can commit
    /// again.
    /// </summary>
    private void Mode_Normal()
    {
        if (DataSource.CurrentEnemyZhen == null)
        {
            HasCommit = false;
            return;
        }
        int chapter = UIDataManager.Instance.chapterSelected;
        int section = UIDataManager.Instance.sectionSelected;
        if (UIDataManager.Instance.Battle_Type == UIDataManager.BattleType.Normal)
            SceneControl.Instance.LoadFightLevel(chapter, section, null);
        else
            SceneControl.Instance.LoadFightLevel(chapter - 50, section, null);//活动关卡
        HasCommit = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses the challenged role's formation as the enemy. heroList gets the enemy card ids, then
    /// the player's CardIds. The level is random from 1 to 15, because Random.Range with ints
    /// excludes 16, and the stage is 1. With an empty team list nothing loads and HasCommit stays
    /// set.
    /// </summary>
    private void Mode_Pvp()
    {
        DataSource.JjcCurrentEnemyZhen = Global.ChallengeRoleZhenConfig;
        SceneControl.Instance.heroList = GetResMs_Pvp();
        int num = UnityEngine.Random.Range(1, 16);
        if (DataSource.CurrentPlyaerTeam.Count > 0)
        {

            SceneControl.Instance.LoadFightLevel(num, 1, null);
            HasCommit = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The enemy source depends on FengFieldData.type: 0 uses the enemy fief's default formation,
    /// any other value the county fief's. CLOSE_NATIONAL_VIEW is sent whether or not the level
    /// loads.
    /// </summary>
    private void Mode_Field()
    {
        SceneControl.Instance.heroList = GetResMs_Field();
        int num = UnityEngine.Random.Range(1, 16);
        if (DataSource.CurrentPlyaerTeam.Count > 0)
        {
            DataSource.MyFieldEnemys = FengFieldData.Instance.type == 0 ?
                FieldGetHeros(FengFieldData.Instance.enemyFiefConfig.RoleFief.DefaultZhen.Heros, FengFieldData.Instance.enemyFiefConfig.role) :
                FieldGetHeros(FengFieldData.Instance.enemycountyFiefInfo.DefaultZhen.Heros, FengFieldData.Instance.enemycountyFiefInfo.role);
            SceneControl.Instance.LoadFightLevel(num, 1, null);
            HasCommit = false;
            gameObject.SetActive(false);
        }
        Facade.Instance.SendNotification("CLOSE_NATIONAL_VIEW");

    }

    /// <summary>
    /// Walks seats 1 to 6. Each seat present in the formation maps to the enemy bag entry with that
    /// id, which is null if the bag has no such entry.
    /// </summary>
    private Dictionary<int, HeroSimpleConfig> FieldGetHeros(Dictionary<int, string> dictionary, Role enemyRole)
    {
        Dictionary<int, HeroSimpleConfig> heros = new Dictionary<int, HeroSimpleConfig>();
        for (int i = 1; i < 7; i++)
        {
            if (dictionary.ContainsKey(i))
            {
                heros.Add(i, enemyRole.Bag.Find(x => x._id == dictionary[i]));
            }
        }
        return heros;
    }
    /// <summary>
    /// Needs a non-empty team and tower configs. The second argument comes from Stage/5+1, reduced
    /// by 5 when above 5; Stage 12 gives 3, and Stage 27 gives 6 and then 1.
    /// </summary>
    private void Mode_Infiniti()
    {
        SceneControl.Instance.heroList = GetResMs_inifi();
        if (DataSource.CurrentPlyaerTeam.Count > 0 && DataSource.PaTaZhenConfigs != null && DataSource.PaTaZhenConfigs.Count != 0)
        {
            int num = UnityEngine.Random.Range(1, 16);
            int chapter = DataSource.PaTaZhenConfigs[0].Stage / 5 + 1;
            SceneControl.Instance.LoadFightLevel(num, chapter <= 5 ? chapter : chapter - 5, null);
            HasCommit = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads fixed level 20 with the current enemy stage.
    /// </summary>
    private void Mode_Limit()
    {
        SceneControl.Instance.heroList = GetResMs_Limit();
        SceneControl.Instance.LoadFightLevel(20, DataSource.CurrentEnemyZhen.Stage, null);
        HasCommit = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Random level from 1 to 17, stage 1, with battleType set to INTRUSION; heroList and HasCommit
    /// are left as they are.
    /// </summary>
    private void Mode_NanMan()
    {
        int num = UnityEngine.Random.Range(1, 18);
        SceneControl.Instance.battleType = SceneControl.BattleType.INTRUSION;
        SceneControl.Instance.LoadFightLevel(num, 1, null);
    }

    /// <summary>
    /// Random level from 1 to 17 at stage 5, with battleType set to Boss.
    /// </summary>
    private void Mode_Boss()
    {
        SceneControl.Instance.heroList = GetResMs_Boss();
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
        int num = UnityEngine.Random.Range(1, 18);
        SceneControl.Instance.LoadFightLevel(num, 5, null);
    }

    // 领导力相关
    private void LeadAni_Open()
    {
        Flag.color = Color;
        FlagFrame.color = Color;
        MovingLight.SetActive(false);
    }

    /// <summary>
    /// Enlarges the leader trigger to 1.3, resets the flag colours and shows MovingLight.
    /// </summary>
    private void LeadAni_Close()
    {
        Trigger_SetLeader.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        Flag.color = new Color(255, 255, 255, 1);
        FlagFrame.color = new Color(255, 255, 255, 1);
        MovingLight.SetActive(true);
    }

    /// <summary>
    /// Loads fixed level 21, stage 1.
    /// </summary>
    private void Mode_ShowGame()
    {
        SceneControl.Instance.LoadFightLevel(21, 1, null);
    }

    /// <summary>
    /// Loads level 22 and, at the same time, reports the stage and NPC id to the server. The reward
    /// parsed from DropMessage goes to DataSource.GetFightReward. Without an enemy formation it
    /// only clears HasCommit.
    /// </summary>
    private void Mode_Experience()
    {
        if (DataSource.CurrentEnemyZhen == null)
        {
            HasCommit = false;
            return;
        }
        SceneControl.Instance.LoadFightLevel(22, 1, null);
        int stage = DataSource.CurrentEnemyZhen.Stage;
        string npcid = DataSource.CurrentEnemyZhen.NPCid;
        Debug.Log("[dev:b]历练关：" + stage + " npcid: " + npcid);
        Cmds1.FightToLiLian(stage.ToString(), npcid, info =>
        {
            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(info.DropMessage);
            DataSource.GetFightReward(reward, false);
        }, null);
    }

    /// <summary>
    /// CardIds of the team list, skipping null entries and entries without a hero; GetResMs_Boss
    /// and GetResMs_inifi build the same list.
    /// </summary>
    private List<string> GetResMs_Limit()
    {
        List<string> list = new List<string>();
        foreach (BattleConfig item in DataSource.CurrentPlyaerTeam)
        {
            if (item == null)
                continue;
            if (item.hero == null)
                continue;
            string cardid = item.hero.CardId;
            list.Add(cardid);
        }
        return list;
    }

    private List<string> GetResMs_Boss()
    {
        List<string> list = new List<string>();
        foreach (BattleConfig item in DataSource.CurrentPlyaerTeam)
        {
            if (item == null)
                continue;
            if (item.hero == null)
                continue;
            string cardid = item.hero.CardId;
            list.Add(cardid);
        }
        return list;
    }

    private List<string> GetResMs_inifi()
    {
        List<string> list = new List<string>();
        foreach (BattleConfig item in DataSource.CurrentPlyaerTeam)
        {
            if (item == null)
                continue;
            if (item.hero == null)
                continue;
            string cardid = item.hero.CardId;
            list.Add(cardid);
        }
        return list;
    }

    /// <summary>
    /// Enemy card ids from DataSource.JjcCurrentEnemyZhen come first, then the player's CardIds.
    /// </summary>
    private List<string> GetResMs_Pvp()
    {
        List<string> list = new List<string>();
        if (DataSource.JjcCurrentEnemyZhen != null)
        {
            foreach (HeroSimpleConfig item in DataSource.JjcCurrentEnemyZhen.Values)
            {
                list.Add(item.GetCards()._id);
            }
        }
        foreach (BattleConfig item in DataSource.CurrentPlyaerTeam)
        {
            if (item == null)
                continue;
            if (item.hero == null)
                continue;
            string cardid = item.hero.CardId;
            list.Add(cardid);
        }
        return list;
    }

    /// <summary>
    /// The player's ids come from the fief's default formation by seat 1 to 6, or from the team
    /// list when that formation is null. The enemy's ids by seat follow.
    /// </summary>
    private List<string> GetResMs_Field()
    {
        List<string> list = new List<string>();
        Dictionary<int, string> myZhen = FengFieldData.Instance.myRoleFiefConfig.DefaultZhen.Heros;
        Dictionary<int, string> enemyZhen = FengFieldData.Instance.type == 0 ? FengFieldData.Instance.enemyFiefConfig.RoleFief.DefaultZhen.Heros : FengFieldData.Instance.enemycountyFiefInfo.DefaultZhen.Heros;
        if (myZhen != null)
        {
            for (int i = 1; i < 7; i++)
            {
                if (myZhen.ContainsKey(i))
                {
                    list.Add(myZhen[i]);
                }
            }
        }
        else
        {
            list.AddRange(DataSource.CurrentPlyaerTeam.Select(x => x.hero._id));
        }

        if (enemyZhen != null)
        {
            for (int i = 1; i < 7; i++)
            {
                if (enemyZhen.ContainsKey(i))
                {
                    list.Add(enemyZhen[i]);
                }
            }
        }
        return list;
    }
    #endregion

    /// <summary>
    /// Counts non-aid cards in both rows and returns false once the count reaches the role's
    /// MaxPosition; MaxPosition 4 with 4 placed blocks a fifth.
    /// </summary>
    private bool CanAddHero()
    {
        int teamLevel = UIDataManager.Instance.role.RoleInfo.MaxPosition;
        int num = 0;
        foreach (var ob in Row1.List)
        {
            CardItem card = ob.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            num++;
        }
        foreach (var ob in Row2.List)
        {
            CardItem card = ob.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            num++;
        }
        if (num >= teamLevel)
        {
            return false;
        }
        return true;
    }

    //拖动上阵武将
    private void AddHeroFromBag(BaseItem source)
    {
        Heros_Open();
        if (source == null)
        {
            return;
        }
        if (source.itemVO == null)
        {
            return;
        }
        CardGridItem hero = source as CardGridItem;
        if (hero == null)
        {
            return;
        }
        BattleConfig config = new BattleConfig()
        {
            hero = hero.vo,
            subHero = new HeroConfig()
        };
        // Fails when the hero's leadership would push the current total past the maximum; only the
        // hint shows then.
        if (TryAddHero(config))
        {
            HeroConfig conf = source.itemVO as HeroConfig;
            // Uploaded is set on the bag hero only after the leadership check passes.
            conf.Uploaded = 1;

            GameObject ob = AddHero(config);
            if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
            {
                GameObject bar = CreatBloodBar(config.hero._id, ob);
                if (Infoheros.ContainsKey(config.hero._id))
                {
                    double hp = Infoheros[config.hero._id].HP;
                    double hpMax = config.hero.GetHpData();
                    double val = (hp / hpMax);
                    bar.GetComponent<BloodBarExp>().SetValue((float)val);
                }
            }
            LeaderShipSet_Add(config);
            TeamFightSet_Add(ob.GetComponent<CardItem>());
            // The config fills the first empty team slot, and its seat sprite is marked if it
            // already has a seat.
            StoreHeroInTeam(config);
            SetSeatData(config);
            SelectCard(ob.GetComponent<CardItem>());
            // The new card becomes leader only when no card is leader yet.
            if (TrySetDefaultLeader())
            {
                SetLeader(ob.GetComponent<CardItem>());
            }
            TrySetLianxue();
            UIDataManager.Instance.BattleConfigChange = true;
        }
        else
        {
            Hint_OverLeadership();
        }
        // Re-lays both rows 0.1 seconds later, even when the hero was rejected.
        StartCoroutine(Wait(0.1f, () =>
        {
            Row1.SetPosition(false);
            Row2.SetPosition(false);
        }));
    }

    /// <summary>
    /// Waits time seconds, then runs go when it isn't null.
    /// </summary>
    IEnumerator Wait(float time, Action go)
    {
        yield return new WaitForSeconds(time);
        if (go != null)
            go();
    }

    /// <summary>
    /// All flags are cleared in a first pass so every CheckLianXie call in the second pass starts
    /// from the same cleared state.
    /// </summary>
    void TrySetLianxue()
    {
        foreach (var item in CardItem.CList)
        {
            item.SetLianXie(false);
        }
        foreach (var item in CardItem.CList)
        {
            item.CheckLianXie();
        }
    }

    /// <summary>
    /// True when no card in CardItem.CList has Type 1.
    /// </summary>
    bool TrySetDefaultLeader()
    {
        foreach (var card in CardItem.CList)
        {
            if (card.MyHerosMs.hero.Type == 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Seat 0 means no seat yet and leaves the sprites alone.
    /// </summary>
    private void SetSeatData(BattleConfig config)
    {
        int seat = config.seat;
        if (seat != 0)
        {
            AttackModeSeatList[seat].spriteName = "buzhandizuo1";
        }
    }

    private bool IsLeader(BattleConfig config)
    {
        if (config.hero.Type == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Treats zero used leadership as no heroes. The aid card never adds leadership, so a team
    /// holding only the aid card counts as empty.
    /// </summary>
    private bool Heros_IsNull()
    {
        if (LeadShipCurrent == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True at exactly five non-aid cards across both rows.
    /// </summary>
    private bool Heros_IsFull()
    {
        int num = 0;
        foreach (var item in Row1.List)
        {
            var config = item.GetComponent<CardItem>().MyHerosMs;
            if (config.hero.Type != -1)
            {
                num++;
            }
        }
        foreach (var item in Row2.List)
        {
            var config = item.GetComponent<CardItem>().MyHerosMs;
            if (config.hero.Type != -1)
            {
                num++;
            }
        }
        if (num == 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills the first slot whose hero is null; when no slot is free the config isn't stored.
    /// </summary>
    private void StoreHeroInTeam(BattleConfig config)
    {
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i].hero == null)
            {
                SelectCurrentTeam[i] = config;
                return;
            }
        }
    }

    /// <summary>
    /// Reads the current and total leadership back from the two labels. Cost 5 with current 12 and
    /// total 16 gives 17 &gt; 16 and is rejected; reaching the total exactly is allowed.
    /// </summary>
    private bool TryAddHero(BattleConfig config)
    {
        string label = config.hero.LvData.Leadership.ToString();
        int rate = System.Convert.ToInt32(label);
        int current = System.Convert.ToInt32(LabelLeadshipCurrent.text);
        int total = System.Convert.ToInt32(LabelLeadshipTotal.text);
        if ((rate + current) > total)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Places the new card into CurrentRow, which addHero chose.
    /// </summary>
    private GameObject AddHero(BattleConfig config)
    {
        GameObject obj = CreatHero(config);
        CurrentRow.ReSort_BasePos(obj, true);
        return obj;
    }

    /// <summary>
    /// Spawns from the CardItem pool at (0, 100, 0), hides its Model child and loads it through
    /// Setup_Selecet with this screen.
    /// </summary>
    private GameObject CreatHero(BattleConfig config)
    {
        GameObject ob = Breed.Instance()
            .Get("CardItem")
            .Spawn(new Vector3(0, 100, 0), Quaternion.Euler(Vector3.zero), null, false);
        //卡片背景 属性表情技能 为老的卡牌模型
        Transform model = ob.transform.FindChild("Model");
        model.gameObject.SetActive(false);
        CardItem card = ob.GetComponent<CardItem>();
        card.Setup_Selecet(config, this);
        return ob;
    }
}
