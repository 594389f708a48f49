/*
 * Sets up a battle scene: it loads hero models for the player and enemy sides, fills each hero's
 * RoleData from configuration, places the heroes on team seats, wires up their skills and UI
 * slots, and then starts the game. Each mode entry point (normal, infinite, PvP, boss, experience,
 * show, field) clears the static hero lists, runs Setup, and asks SetPlayer and SetEnemy helpers
 * to load models through ResManager. Each load callback reports to a check method chosen from
 * GameManager.GAMEMODE. That method compares LoadCount* with ResCount* for its side. When both
 * sides report, the shared _check counter reaches 2 and the mode's finish method runs SetupHeros
 * and GameManager.StartGame.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// 加载模型数据
/// </summary>
public class GameSetup : MonoBehaviour
{
    /// <summary>
    /// 技能数据
    /// </summary>
    public SkillLeaderData SkillLeaderData;
    public SkillFuJiangData SkillFuJiangData;
    public SkillBiSha SkillBiSha;
    public SkillLianXie SkillLianXie;
    /// <summary>
    /// Keyed by the compacted seat number assigned in SetupHeros; only the first hero seen for a
    /// seat is kept, and later heroes with the same seat are not added.
    /// </summary>
    public Dictionary<int, HeroManager> StoreAllPlayerHeros = new Dictionary<int, HeroManager>();
    /// <summary>
    /// Shared by every mode entry point and called after ClearData. It initialises the tween
    /// libraries, rebuilds the minion id list and the sound table, and then runs the skill and pool
    /// setup that the load callbacks and SetupHeros rely on.
    /// </summary>
    private void Setup()
    {
        // HOTween has to be initialised before any hero or UI tween runs, and battle setup is the
        // first point where that can happen.
        Holoville.HOTween.HOTween.Init(true, true, true);


        // Assigning here replaces whatever list the public field held before, including any list
        // set in the Inspector. SetBiShaSkill reads this list to skip passive-skill wiring for
        // these ids.
        XiaoBing = new List<string>
        {
            "40125","40126","40127","40128","40129","40130","40131","40132","40133",
        };

        // Maps a hero card id to the name of its attack sound. SetPlayer and SetEnemy copy the
        // entry into RoleData.Sound, and heroes with no entry keep the Sound value already on
        // their prefab.
        _soundDictionary = new Dictionary<string, string>()
        {
            #region old
            {"10508","大刀"},
            {"10510","能量波"},
            {"10512","重击1"},
            {"10513","能量波"},
            {"10514","能量波"},
            {"10515","射箭"},
            {"10517","大刀"},
            {"10518","大刀"},

            {"10319","能量波"},
            {"10320","重击1"},
            {"10321","重击1"},
            {"10322","射箭"},
            {"10323","突刺"},
            {"10324","射箭"},

            {"20507","突刺"},
            {"20511","重击1"},
            {"20512","射箭"},
            {"20513","能量波"},
            {"20514","射箭"},
            {"20515","重击2"},
            {"20516","激光枪"},
            {"20517","重击1"},
            {"20518","突刺"},

            {"20319","突刺"},
            {"20320","突刺"},
            {"20321","重击1"},
            {"20322","射箭"},
            {"20323","重击2"},
            {"20324","能量波"},

            {"30508","激光枪"},
            {"30509","激光枪"},
            {"30510","突刺"},
            {"30511","能量波"},
            {"30512","重击1"},
            {"30513","大刀"},
            {"30516","能量波"},
            {"30517","大刀"},
            {"30518","突刺"},

            {"30319","能量波"},
            {"30320","能量波"},
            {"30321","射箭"},
            {"30322","突刺"},
            {"30323","能量波"},
            {"30324","能量波"},

            {"40501","能量波"},
            {"40512","激光枪"},
            {"40514","激光枪"},
            {"40515","激光枪"},
            {"40518","能量波"},

            {"40319","激光枪"},
            {"40320","大刀"},
            {"40321","能量波"},
            {"40322","重击2"},
            {"40323","射箭"},
            {"40324","重击1"},

            {"40125","突刺"},
            {"40126","突刺"},
            {"40127","重击1"},
            {"40128","射箭"},
            {"40129","射箭"},
            {"40130","射箭"},
            {"40131","能量波"},
            {"40132","能量波"},
            {"40133","重击2"},

            {"10501","突刺"},
            {"10502","能量波"},
            {"10503","大刀"},
            {"10504","突刺"},
            {"10505","突刺"},
            {"10506","突刺"},
            {"10507","射箭"},
            {"10509","射箭"},
            {"10511","大刀"},
            {"10516","激光枪"},

            {"20501","大刀"},
            {"20502","大刀"},
            {"20503","重击1"},
            {"20504","射箭"},
            {"20505","激光枪"},
            {"20506","激光枪"},
            {"20508","激光枪"},

            {"20509","射箭"},
            {"20510","能量波"},

            {"30501","大刀"},
            {"30502","激光枪"},
            {"30503","大刀"},
            {"30504","能量波"},
            {"30505","能量波"},
            {"30506","激光枪"},
            {"30507","大刀"},
            {"30514","射箭"},
            {"30515","射箭"},

            {"40502","激光枪"},
            {"40503","重击1"},
            {"40504","能量波"},
            {"40505","激光枪"},
            {"40506","突刺"},
            {"40507","重击1"},
            {"40508","能量波"},
            {"40509","能量波"},
            {"40510","突刺"},
            {"40511","能量波"},
            {"40513","能量波"},
            {"40516","重击1"},
            {"40517","能量波"},
            // 武将
            {"50001","锤子攻击"},
            {"50002","拳头攻击"},
            {"50003","激光攻击"}
            #endregion

        };
        // Sets LeanTween's capacity to 200 simultaneous tweens before any tween is started.
        LeanTween.init(200);
        // The four skill tables must be set up before SetupHeros asks them for per-hero skills.
        SkillSetup();
        MyPoolManager.Setup();
    }
    

    /// <summary>
    /// Empties the static per-team hero lists and the drop fragments left from a previous battle.
    /// SetTeamInfo later hands these same list objects to the TeamManagers, so they must be empty
    /// before new heroes register.
    /// </summary>
    private void ClearData()
    {
        DataSource.DropFragment.Clear();
        HeroManager.PlayerHeros.Clear();
        HeroManager.Enemy1Heros.Clear();
        HeroManager.Enemy2Heros.Clear();
        HeroManager.Enemy3Heros.Clear();
    }

    /// <summary>
    /// 加载玩家与敌人场景
    /// </summary>
    private void SetupHeros()
    {
        // Sorting by seat before positioning keeps each row in seat order. PlayerHerosFixSeat then
        // renumbers the seats, and SetUi relies on that order.
        if (AllPlayerHeros.Count != 0)
        {
            AllPlayerHeros.Sort(
            delegate(HeroManager a, HeroManager b)
                {
                    return
                        a.GetComponent<RoleData>().Seat - b.GetComponent<RoleData>().Seat;
                }
            );
            // Renumbers player seats and parents each hero under its PlayerTeam seat. Every later
            // step that reads RoleData.Seat sees the compacted value.
            SetPlayerHeroPosition(AllPlayerHeros);
        }

        // For players, the support, leader, link and kill skills are assigned before hero.Setup
        // runs, so Setup sees the skills already in place on DataManager.
        foreach (HeroManager hero in AllPlayerHeros)
        {
            if (!StoreAllPlayerHeros.ContainsKey(hero.RoleData.Seat))
            {
                StoreAllPlayerHeros.Add(hero.RoleData.Seat, hero);
            }
            SetFuJiangSkill(hero);
            SetLeaderSkill(hero);
            SetLianXieSkill(hero);
            SetBiShaSkill(hero);
            hero.Setup();
        }
        // UI slots are handed out only to player heroes, after their seats have been compacted.
        SetUi(AllPlayerHeros);
        // Enemies are positioned only after all enemy models have loaded, because
        // EnemyHerosFixSeat needs every hero of a wave to renumber seats.
        SetEnemyHeroPosition();
        // For enemies the kill skill is wired first, and TeamCloseAnimation runs after Setup.
        foreach (var hero in AllEnemyHeros)
        {
            SetBiShaSkill(hero);
            SetFuJiangSkill(hero);
            SetLeaderSkill(hero);
            SetLianXieSkill(hero);
            var temp = hero.GetComponent<HeroManager>();
            temp.Setup();
            temp.TeamCloseAnimation();
        }
        // DropSystem is set up only after every SetEnemy callback has had a chance to add drop
        // cards through AddDropCard.
        DropSystem.Setup();
        // Team hero lists are bound before skills are activated and before TeamMainManager.Setup,
        // which run after it.
        SetTeamInfo();
        SetAllHeroUseSkill();
        SetAllHeroPreLoadArrow();
        TeamMainManager.Setup();
    }

    #region 正常副本战斗
    /// <summary>
    /// Entry point for a normal stage: reset shared lists, common setup, then start the
    /// asynchronous loads. Completion is reported through NormalResCheckPlayers and
    /// NoralResCheckEnemy.
    /// </summary>
    public void SetupNormal()
    {
        ClearData();
        Setup();
        NormalStartLoadRes();
    }

    /// <summary>
    /// 设置boss属性
    /// </summary>
    private void SetBoss()
    {
        // Only the first character of the enemy's SystemId picks the boss treatment. For example,
        // SystemId "20315" gives 2, so the model is scaled by DataSource.ModleAdd and gets a boss
        // ring. 1 scales by ModleDes, and 0 or any other digit leaves the hero unchanged.
        foreach (var hero in AllEnemyHeros)
        {
            // 使用boss的buff进行buff的赋值
            var bossId = hero.RoleData.SystemId;
            // An empty SystemId makes Substring throw. A first character that is not a digit makes
            // Convert.ToInt16 throw FormatException.
            var bossQu = bossId.Substring(0, 1);
            var bossQuNew = Convert.ToInt16(bossQu);
            switch (bossQuNew)
            {
                case 0:
                    break;
                case 1:
                    hero.SetModelScale(DataSource.ModleDes);
                    break;
                case 2:
                    hero.SetModelScale(DataSource.ModleAdd);
                    BuffSystem.AddBossRing(hero);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Both loads start together. Finishing happens in whichever callback completes the second
    /// side.
    /// </summary>
    private void NormalStartLoadRes()
    {
        NormalResStartLoadPlayers();
        NormalResStartLoadEnemys();
    }

    /// <summary>
    /// 正常副本敌方模型赋值
    /// </summary>
    public void NormalResStartLoadEnemys()
    {
        // The enemy list is emptied here; SetEnemy callbacks add to it as models arrive.
        AllEnemyHeros.Clear();
        // Boss mode creates a single enemy at seat "1" in wave 1 from the global enemy config. The
        // wave-based block below is skipped in this mode.
        if (Global.enimyCreateConfig != null
            && global::GameManager.GAMEMODE == global::GameManager.GameMODE.BOSS)
        {
            var setEnemy = new SetEnemy();
            setEnemy.CreateGo("1", Global.enimyCreateConfig.Hero, this, 1);
        }
        // Normal, limit, experience and other non-PvP, non-boss modes load every wave of the
        // current formation.
        if (DataSource.CurrentEnemyZhen != null
            && global::GameManager.GAMEMODE != global::GameManager.GameMODE.PVP
            && global::GameManager.GAMEMODE != global::GameManager.GameMODE.BOSS)
        {
            foreach (var wave in DataSource.CurrentEnemyZhen.Waves)
            {
                // Adds the number of non-null heroes in each wave to ResCountEnemys, which is what
                // the enemy check compares LoadCountEnemys against.
                ResCountEnemys = ResCountEnemys + wave.Heros.Count(p => p.Value != null);
            }
            if (global::GameManager.GAMEMODE == global::GameManager.GameMODE.EXPERIENCE)
            {
                // In experience mode, heroes listed in storeRemoveHero are never created, so their
                // count is taken off the expected total. storeRemoveHero is filled by
                // ExperienceStartLoadEnemy before this runs.
                ResCountEnemys = ResCountEnemys - storeRemoveHero.Count;
            }
            // wa is the 1-based wave number passed to SetEnemy. It becomes RoleData.Wave and
            // selects EnemyTeam1, 2 or 3.
            int wa = 0;
            foreach (var wave in DataSource.CurrentEnemyZhen.Waves)
            {
                wa++;
                foreach (var hero in wave.Heros)
                {
                    if (hero.Value == null)
                        continue;
                    // Skipped heroes are matched by card id, so every wave entry with a listed
                    // card id is skipped, not only those in the first wave.
                    if (global::GameManager.GAMEMODE == global::GameManager.GameMODE.EXPERIENCE
                        && storeRemoveHero.Contains(hero.Value.EnemyToHero().CardId))
                    {
                        Debug.Log("[lmn:g]即将移除的" + hero.Value._id);
                        continue;
                    }
                    var setEnemy = new SetEnemy();
                    setEnemy.CreateGo(hero.Key, hero.Value.EnemyToHero(), this, wa);
                }
            }
        }
        // PvP loads the arena opponent dictionary into wave 1. The expected count is the
        // dictionary's full entry count, and each value is turned into a HeroConfig with
        // GetHeroConfigFromSimple(false, 1).
        if (DataSource.JjcCurrentEnemyZhen != null && global::GameManager.GAMEMODE == global::GameManager.GameMODE.PVP)
        {
            ResCountEnemys = DataSource.JjcCurrentEnemyZhen.Count;
            foreach (var hero in DataSource.JjcCurrentEnemyZhen)
            {
                var setEnemy = new SetEnemy();
                setEnemy.CreateGo(hero.Key.ToString(), hero.Value.GetHeroConfigFromSimple(false, 1), this, 1);
            }
        }
    }

    /// <summary>
    /// Shared by the normal, PvP, boss, experience and field modes. Every team entry is requested,
    /// including seat-0 entries, which SetPlayer reports as a null hero so they still count.
    /// </summary>
    public void NormalResStartLoadPlayers()
    {
        AllPlayerHeros.Clear();
        // The expected count is the whole team list; seat-0 entries are counted here and are also
        // reported back as finished.
        ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            var setPlayer = new SetPlayer();
            setPlayer.CreatGo(battleConfig, this);
        }
    }

    /// <summary>
    /// Called once per finished player load in normal and limit modes. The &gt;= test lets the last
    /// arrival trigger the side-complete step.
    /// </summary>
    public void NormalResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            NormalResHasLoadPlayers();
        }
    }

    private void NormalResHasLoadPlayers()
    {
        NormalResCheckBoth();
    }

    /// <summary>
    /// Enemy counterpart of NormalResCheckPlayers. It is also reached by the default branch of
    /// SetEnemy.Finish.
    /// </summary>
    public void NoralResCheckEnemy()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            NormalResHasLoadEnemy();
        }
    }

    public void NormalResHasLoadEnemy()
    {
        NormalResCheckBoth();
    }

    /// <summary>
    /// _check counts how many sides have finished. The second arrival resets it to 0 and starts the
    /// battle, so a repeated setup in the same mode starts from zero again.
    /// </summary>
    private void NormalResCheckBoth()
    {
        _check++;
        if (_check == 2)
        {
            _check = 0;
            NormalFinishAllRes();
        }
    }

    /// <summary>
    /// Shared completion counter for every mode. The normal, PvP, boss, experience, show and field
    /// paths reset it after reaching 2; the infinite path does not.
    /// </summary>
    private int _check;

    /// <summary>
    /// 正常副本加载完成
    /// </summary>
    private void NormalFinishAllRes()
    {
        // SetBoss runs after SetupHeros so the scale and ring are applied to enemies already
        // parented to their seats.
        SetupHeros();
        SetBoss();
        GameManager.StartGame();
    }
    #endregion

    #region 无尽副本战斗

    /// <summary>
    /// Entry point for infinite mode. Later waves reload only the enemies through InfiLoadResEnemy,
    /// and the players already on the field stay in place.
    /// </summary>
    public void SetupInfiniti()
    {
        ClearData();
        Setup();
        InfinitiStartLoadRes();
    }

    /// <summary>
    /// Sets up a later infinite wave once its enemies have loaded. Only the kill skill is wired,
    /// then Setup, skill activation and arrow preload run, and TeamMainManager retargets against
    /// the new enemies.
    /// </summary>
    private void SetupInfiEnemys()
    {
        SetEnemyHeroPosition();

        foreach (var hero in AllEnemyHeros)
        {
            SetBiShaSkill(hero);
            var temp = hero.GetComponent<HeroManager>();
            temp.Setup();
            hero.DataManager.SetSkill();
            temp.AttackEffectCreator.PreLoardArrow();
        }
        TeamMainManager.UpdateTarget();
    }

    public void InfinitiStartLoadRes()
    {
        InfiLoadResPlays();
        InfiLoadResEnemy();
    }

    /// <summary>
    /// Resets the player load counter because infinite mode may reload. Team entries with no hero
    /// are neither requested nor counted.
    /// </summary>
    public void InfiLoadResPlays()
    {
        LoadCountPlayers = 0;
        AllPlayerHeros.Clear();
        ResCountPlayers = DataSource.CurrentPlyaerTeam.Where(p => p.hero != null).ToList().Count;
        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            if (battleConfig.hero == null)
                continue;
            var setPlayer = new SetPlayer();
            setPlayer.CreatGo(battleConfig, this);
        }
    }

    public void InfiLoadResEnemy()
    {
        // GameManager.Wave indexes PaTaZhenConfigs. For example, Wave 3 loads PaTaZhenConfigs[3],
        // which becomes the current formation.
        var wave = GameManager.Wave;
        LoadCountEnemys = 0;
        // Previous enemies are passed to Destroy while AllEnemyHeros still holds them; the list is
        // cleared right after.
        InfiClearEnemyData();
        AllEnemyHeros.Clear();
        // Only the first wave of the chosen formation is loaded, and every enemy gets wave number
        // 1.
        ResCountEnemys = DataSource.PaTaZhenConfigs[wave].Waves[0].Heros.Where(p => p.Value != null).ToList().Count;
        DataSource.CurrentEnemyZhen = DataSource.PaTaZhenConfigs[wave];
        Debug.Log("[lmn:g]赋值" + wave + "Stage" + DataSource.CurrentEnemyZhen.Stage);
        foreach (var hero in DataSource.CurrentEnemyZhen.Waves[0].Heros.Where(p => p.Value != null))
        {
            var setEnemy = new SetEnemy();
            setEnemy.CreateGo(hero.Key, hero.Value.EnemyToHero(), this, 1);
        }
    }

    /// <summary>
    /// Called by SetPlayer.Finish in infinite mode once per player load.
    /// </summary>
    public void InfiResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            InfiResHasLoadPlay();
        }
    }

    public void InfiResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            InfiResHasLoadEnemy();
        }
    }

    private void InfiResHasLoadPlay()
    {
        InfiResCheckBoth();
    }

    /// <summary>
    /// Wave 0 is the first battle and goes through the two-sided check. Any later wave finishes on
    /// the enemy side alone: it sets up only the new enemies and flags the game state as ReStart,
    /// so players are not set up again.
    /// </summary>
    private void InfiResHasLoadEnemy()
    {
        if (GameManager.Wave == 0)
        {
            InfiResCheckBoth();
        }
        else
        {
            SetupInfiEnemys();
            GameManager.InfinitiGameState = global::GameManager.GameInfiniti.ReStart;
        }
    }

    /// <summary>
    /// Iterates the enemy list as it stands, so it must run before AllEnemyHeros.Clear.
    /// </summary>
    private void InfiClearEnemyData()
    {
        foreach (var hero in AllEnemyHeros)
        {
            Destroy(hero);
        }
    }

    private void InfiResCheckBoth()
    {
        _check++;
        // Uses >= and never resets _check, so once the first battle has started, the counter stays
        // at 2 or more.
        if (_check >= 2)
        {
            InfiFinishAllRes();
        }
    }

    private void InfiFinishAllRes()
    {
        SetupHeros();
        SetBoss();
        GameManager.StartGame();
    }

    #endregion

    #region 竞技场战斗

    /// <summary>
    /// PvP entry point. It reuses the normal loaders, and GAMEMODE routes the callbacks to the Pvp
    /// check methods.
    /// </summary>
    public void SetupPvp()
    {
        ClearData();
        Setup();
        PvpStartLoad();
    }

    private void PvpStartLoad()
    {
        PvpStartLoadPlayer();
        PvpStartLoadEnemy();
    }

    private void PvpStartLoadPlayer()
    {
        NormalResStartLoadPlayers();
    }

    private void PvpStartLoadEnemy()
    {
        NormalResStartLoadEnemys();
    }

    /// <summary>
    /// Private, but callable from the nested SetPlayer and SetEnemy classes, which C# lets reach
    /// the outer class's private members.
    /// </summary>
    private void PvpResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            PvpResHasLoadPlayer();
        }
    }

    private void PvpResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            PvpResHasLoadEnemy();
        }
    }

    private void PvpResHasLoadPlayer()
    {
        PvpResCheckBoth();
    }

    private void PvpResHasLoadEnemy()
    {
        PvpResCheckBoth();
    }

    private void PvpResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            _check = 0;
            PvpFinishRes();
        }
    }

    /// <summary>
    /// Stat scaling runs before SetupHeros so hero.Setup and the UI see the raised HP and shortened
    /// skill cooldowns. The enemy talent skills start only after the teams are bound.
    /// </summary>
    private void PvpFinishRes()
    {
        SetPvpMoreHp();
        SetupHeros();
        SetEnemyTalentSkill();
        GameManager.StartGame();
    }

    /// <summary>
    /// Scales both sides for arena fights. For example, HpMax 1000 becomes 1600 with full HP, and a
    /// skill cooldown of 10 becomes 8. Both casts truncate, so a cooldown of 3 becomes (int)2.4 =
    /// 2.
    /// </summary>
    private void SetPvpMoreHp()
    {
        foreach (var hero in AllPlayerHeros)
        {
            hero.RoleData.HpMax = (int)(hero.RoleData.HpMax * 1.6f);
            hero.RoleData.Hp = hero.RoleData.HpMax;
            hero.RoleData.SkillCD_Base = (int)(hero.RoleData.SkillCD_Base * 0.8f);
            hero.RoleData.SkillCD_Use = hero.RoleData.SkillCD_Base;
        }
        foreach (var hero in AllEnemyHeros)
        {
            hero.RoleData.HpMax = (int)(hero.RoleData.HpMax * 1.6f);
            hero.RoleData.Hp = hero.RoleData.HpMax;
            hero.RoleData.SkillCD_Base = (int)(hero.RoleData.SkillCD_Base * 0.8f);
            // Enemies start one unit lower than their base cooldown; with the example above,
            // SkillCD_Use is 7 while players start at 8.
            hero.RoleData.SkillCD_Use = hero.RoleData.SkillCD_Base - 1;
        }
    }

    /// <summary>
    /// Only EnemyTeam1 has its talent manager set up; arena enemies are all created in wave 1.
    /// </summary>
    private void SetEnemyTalentSkill()
    {
        EnemyTeam1.TalentSkillManager.Setup();
    }
    #endregion

    #region Boss战斗
    /// <summary>
    /// Boss entry point. Loading starts only if a boss config exists.
    /// </summary>
    public void SetupBoss()
    {
        ClearData();
        Setup();
        GetBossInfo();
    }

    /// <summary>
    /// Copies the boss coin and experience rewards into DataSource before loading. With no config,
    /// it goes back to the UI level and starts no load.
    /// </summary>
    private void GetBossInfo()
    {
        if (Global.enimyCreateConfig != null)
        {
            var bossInfo = Global.enimyCreateConfig;
            DataSource.BossCoin = bossInfo.Coin;
            DataSource.BossExp = bossInfo.Exp;
            BossStartLoad();
        }
        else
        {
            SceneControl.Instance.LoadUILevel(null);
        }
    }

    private void BossStartLoad()
    {
        BossStartLoadPlayer();
        BossStartLoadEnemy();
    }

    private void BossStartLoadPlayer()
    {
        NormalResStartLoadPlayers();
    }

    private void BossStartLoadEnemy()
    {
        NormalResStartLoadEnemys();
    }

    /// <summary>
    /// Reached from SetEnemy.Finish in boss mode. In boss mode NormalResStartLoadEnemys creates one
    /// enemy without setting ResCountEnemys, so this compares against the field's existing value.
    /// </summary>
    private void BossResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            BossResHasLoadPlayer();
        }
    }

    private void BossResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            BossResHasLoadEnemy();
        }
    }

    private void BossResHasLoadPlayer()
    {
        BossResCheckBoth();
    }

    private void BossResHasLoadEnemy()
    {
        BossResCheckBoth();
    }

    private void BossResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            _check = 0;
            BossFinishRes();
        }
    }

    /// <summary>
    /// After SetTeamInfo, EnemyTeam1.MyHeros is HeroManager.Enemy1Heros. The first hero there takes
    /// the boss config's quality, which overrides the value SetEnemy copied from the hero config.
    /// </summary>
    private void BossFinishRes()
    {
        SetupHeros();
        if (EnemyTeam1.MyHeros.Count > 0)
        {
            EnemyTeam1.MyHeros[0].RoleData.Quality = Global.enimyCreateConfig.Quality;
        }
        GameManager.StartGame();
    }
    #endregion

    #region 历练
    /// <summary>
    /// Experience entry point. The enemy side first works out which defeated heroes to leave out.
    /// </summary>
    public void SetupExperience()
    {
        ClearData();
        Setup();
        ExperienceStartLoad();
    }

    private void ExperienceStartLoad()
    {
        ExperienceStartLoadPlayer();
        ExperienceStartLoadEnemy();
    }

    private void ExperienceStartLoadPlayer()
    {
        NormalResStartLoadPlayers();
    }

    /// <summary>
    /// Builds storeRemoveHero, the card ids from the first wave whose stored experience record has
    /// HP at or below 0, for example a record with HP 0. NormalResStartLoadEnemys then skips those
    /// heroes and lowers the expected count.
    /// </summary>
    private void ExperienceStartLoadEnemy()
    {
        List<LiLianCardInfoConfig> tempStoreRemoveHeros = new List<LiLianCardInfoConfig>();
        Dictionary<string, LiLianCardInfoConfig> dictionaryHeros = new Dictionary<string, LiLianCardInfoConfig>();
        // Cleared on every call so removals from an earlier stage do not carry over.
        storeRemoveHero.Clear();
        // A stage with no records leaves storeRemoveHero empty, so every enemy loads.
        if (DataSource.LilianCardInfoConfig.ContainsKey(DataSource.CurrentEnemyZhen.Stage))
        {
            tempStoreRemoveHeros = DataSource.LilianCardInfoConfig[DataSource.CurrentEnemyZhen.Stage];
            var checkStage = DataSource.CurrentEnemyZhen.Waves[0];
            foreach (var tempHero in tempStoreRemoveHeros)
            {
                // Writes the card id into each record's _id. The records come straight from
                // DataSource, so the stored config entries are changed too.
                tempHero._id = tempHero.Card_Id;
                // Dictionary.Add throws ArgumentException if two records for the stage share a
                // Card_Id.
                dictionaryHeros.Add(tempHero.Card_Id, tempHero);
            }
            var enemyHeros = checkStage.Heros;
            foreach (var hero in enemyHeros)
            {
                if (hero.Value == null)
                    continue;
                if (dictionaryHeros.ContainsKey(hero.Value.EnemyToHero().CardId))
                {
                    if (dictionaryHeros[hero.Value.EnemyToHero().CardId].HP <= 0d)
                    {
                        storeRemoveHero.Add(hero.Value.EnemyToHero().CardId);
                    }
                }
            }
        }
        // Must run after storeRemoveHero is built, because the shared loader reads it.
        NormalResStartLoadEnemys();
    }

    private void ExperienceResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            ExperienceResHasLoadPlayer();
        }
    }

    private void ExperienceResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            ExperienceResHasLoadEnemy();
        }
    }

    private void ExperienceResHasLoadPlayer()
    {
        ExperienceResCheckBoth();
    }

    private void ExperienceResHasLoadEnemy()
    {
        ExperienceResCheckBoth();
    }

    private void ExperienceResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            _check = 0;
            ExperienceFinishRes();
        }
    }

    /// <summary>
    /// Unlike normal stages, experience battles skip SetBoss.
    /// </summary>
    private void ExperienceFinishRes()
    {
        SetupHeros();
        GameManager.StartGame();
    }

    #endregion

    #region 看戏
    /// <summary>
    /// Index of the last UI skill slot handed out. It starts at -1 so the first SetUi(hero) call
    /// uses slot 0.
    /// </summary>
    private int _seatNum = -1;
    [HideInInspector]
    public bool IsTest;

    /// <summary>
    /// Inspector-set source of the per-hero arrays that MakeShowData turns into fake player and
    /// enemy configs.
    /// </summary>
    public SetShowGame SetShowGame;
    /// <summary>
    /// Static copy of the show setting, so it can be read without a GameSetup instance.
    /// </summary>
    public static bool BBoss;

    /// <summary>
    /// 加载看戏场景
    /// </summary>
    public void SetupShowGame()
    {
        // The fake data is built before ClearData and Setup. ClearData does not touch the player
        // team list or the current formation that MakeShowData fills.
        BBoss = SetShowGame.BBoss;
        MakeShowData();
        ClearData();
        Setup();
        ShowStartLoadRes();
    }

    /// <summary>
    /// Builds a player BattleConfig from entry count of every parallel array in SetShowGame. Each
    /// array must therefore have at least MyHeroNum entries, or the indexer throws.
    /// </summary>
    private static BattleConfig SetMyHero(SetShowGame setShowGame, int count)
    {
        BattleConfig battleConfig = new BattleConfig()
        {
            seat = setShowGame.MyHeroSeats[count],
            hero = new HeroConfig()
            {
                CardId = setShowGame.MyHeroId[count],
                _id = "00565",
                BaseData = new CardsBaseDataConfig()
                {
                    Character = setShowGame.MyHeroCharacter[count]
                },
                CardsBattle = new CardsBattleConfig()
                {
                    Attack = setShowGame.MyHeroAtk[count],
                    AttackTime = setShowGame.MyHeroAttackTime[count],
                    Method = setShowGame.MyHeroMethod[count],
                    Life = setShowGame.MyHeroLife[count],
                    Defense = setShowGame.MyHeroDefense[count],
                    SunderArmor = setShowGame.MyHeroSunderArmor[count],
                    Crit = setShowGame.MyHeroCrit[count],
                    Hit = setShowGame.MyHeroHit[count],
                    Dodge = setShowGame.MyHeroDodge[count],
                    Absorption = setShowGame.MyHeroAbsorption[count],
                    Antiknock = setShowGame.MyHeroAntiknock[count],
                    PercentageAbsorption = setShowGame.MyHeroPercentageAbsorption[count],
                    CritHit = setShowGame.MyHeroCritHit[count],
                    CritRateCorrection = setShowGame.MyHeroCritRateCorrection[count],
                    DodgeRateCorrection = setShowGame.MyHeroDodgeRateCorrection[count],
                    AvoidInjuryRateCorrection = setShowGame.MyHeroAvoidInjuryRateCorrection[count],
                    RecoveryPpercentage = setShowGame.MyHeroRecoveryPpercentage[count]
                },
                LvData = new CardsQualityDataConfig
                {
                    AttackInit = 1, //武将攻击系数
                    Quality = setShowGame.MyHeroQulity[count], //武将系数
                    SkillKill = new SkillKillConfig
                    {
                        Name = "貂蝉", //大招名字
                        SkillEffect = new List<string>() { setShowGame.MyHeroSkillEffect[count] }, //技能模型
                        SkillCD = setShowGame.MyHeroSkillCd[count], //技能CD
                        SkillTargetType = setShowGame.MyHeroSkillTarget[count], //技能的释放类型 
                        IsBeiDongSkill = setShowGame.MyHeroIsBeiDong[count],   //数值是否为1决定主动被动
                        StrongCoefficientMethod = setShowGame.MyHeroSkillFactor[count],//魅力强化系数
                        SkillType = setShowGame.MyHeroSkillType[count],
                        Value1 = setShowGame.MyHeroSkillData1[count],  //数值1
                        Value2 = setShowGame.MyHeroSkillData2[count],  //数值2
                        Desc = "呵呵呵呵"  //大招描述
                    },
                    SkillVice = new SkillViceConfig() //武将技
                    {
                        SkillViceId = setShowGame.MyHerosFujiang[count],
                        Value1 = setShowGame.MyHerosFujiangData1[count],   //数值1
                        Value2 = setShowGame.MyHerosFujiangData2[count]   //数值2
                    },
                    SkillCaptain = new SkillCaptainConfig()
                    {
                        SkillViceId = setShowGame.MyHeroTongShuai[count],
                        Level = 99,
                        Value1 = setShowGame.MyHeroTongShuai1[count],   //数值1
                        Value2 = setShowGame.MyHeroTongShuai2[count]   //数值2
                    }
                }
            }
        };
        return battleConfig;
    }

    /// <summary>
    /// Enemy counterpart of SetMyHero. Every MyEnemy array must have at least MyEnemyHeroNum
    /// entries.
    /// </summary>
    private static HeroConfig SetEnemyHero(SetShowGame setShowGame, int count)
    {
        HeroConfig hero = new HeroConfig()
        {
            CardId = setShowGame.MyEnemyId[count],
            _id = "00565",
            BaseData = new CardsBaseDataConfig()
            {
                Character = setShowGame.MyEnemyCharacter[count]
            },
            CardsBattle = new CardsBattleConfig()
            {
                Attack = setShowGame.MyEnemyAtk[count],
                AttackTime = setShowGame.MyEnemyAttackTmie[count],
                Method = setShowGame.MyEnemyMethod[count],
                Life = setShowGame.MyEnemyLife[count],
                Defense = setShowGame.MyEnemyDefense[count],
                SunderArmor = setShowGame.MyEnemySunderArmor[count],
                Crit = setShowGame.MyEnemyCrit[count],
                Hit = setShowGame.MyEnemyHit[count],
                Dodge = setShowGame.MyEnemyDodge[count],
                Absorption = setShowGame.MyEnemyAbsorption[count],
                Antiknock = setShowGame.MyEenmyAntiknock[count],
                PercentageAbsorption = setShowGame.MyEnemyPercentageAbsorption[count],
                CritHit = setShowGame.MyEnemyCritHit[count],
                CritRateCorrection = setShowGame.MyEnemyCritRateCorrection[count],
                DodgeRateCorrection = setShowGame.MyEnemyDodgeRateCorrection[count],
                AvoidInjuryRateCorrection = setShowGame.MyEnemyAvoidInjuryRateCorrection[count],
                RecoveryPpercentage = setShowGame.MyEnemyRecoveryPpercentage[count]
            },

            LvData = new CardsQualityDataConfig
            {
                AttackInit = 1,
                Quality = setShowGame.MyEnemyQulity[count],
                SkillKill = new SkillKillConfig
                {
                    Name = "呵呵",
                    SkillCD = setShowGame.MyEnemySkillCd[count],
                    SkillEffect = new List<string>() { setShowGame.MyEnemySkillEffect[count] },
                    SkillTargetType = setShowGame.MyEnemySkillTarget[count], //技能的释放类型  //PvE
                    IsBeiDongSkill = setShowGame.MyEnemyIsBeiDong[count], //数值是否为1决定主动被动
                    StrongCoefficientMethod = setShowGame.MyEnemySkillFactor[count],//强化系数
                    SkillType = setShowGame.MyEnemySkillType[count],
                    Value1 = setShowGame.MyEnemySkillData1[count],
                    Value2 = setShowGame.MyEnemySkillData2[count],
                    Desc = "呵呵呵呵"
                },
                SkillVice = new SkillViceConfig()
                {
                    SkillViceId = setShowGame.MyEnemyFujiang[count],
                    Value1 = setShowGame.MyEnemyFujiangData1[count],   //数值1
                    Value2 = setShowGame.MyEnemyFujiangData2[count]   //数值2
                },
                SkillCaptain = new SkillCaptainConfig()
                {
                    Level = 99,
                    SkillViceId = setShowGame.MyEnemyTongShuai[count],
                    Value1 = setShowGame.MyEnemyTongShuai1[count],
                    Value2 = setShowGame.MyEnemyTongShuai2[count],
                }
            }
        };
        return hero;
    }

    /// <summary>
    /// 制作假数据
    /// </summary>
    private void MakeShowData()
    {
        // Clear empties the list object other code may still hold, and a new list then replaces
        // it.
        DataSource.CurrentPlyaerTeam.Clear();
        DataSource.CurrentPlyaerTeam = new List<BattleConfig>();
        for (int i = 0; i < SetShowGame.MyHeroNum; i++)
        {
            DataSource.CurrentPlyaerTeam.Add(SetMyHero(SetShowGame, i));
            // Only the first cooldown entry for a seat is kept; a later hero with the same seat
            // keeps its config but adds no cooldown.
            if (!MyHeroCd.ContainsKey(SetShowGame.MyHeroSeats[i]))
            {
                MyHeroCd.Add(SetShowGame.MyHeroSeats[i], SetShowGame.MyHeroSkillCdGo[i]);
            }
        }

        var myEnemy = new Dictionary<string, HeroConfig>();
        for (int i = 0; i < SetShowGame.MyEnemyHeroNum; i++)
        {
            myEnemy.Add(SetShowGame.MyEnemySeats[i].ToString(), SetEnemyHero(SetShowGame, i));
            // Unlike the player side, these Add calls throw ArgumentException when two enemies
            // share a seat.
            MyEnemyCd.Add(SetShowGame.MyEnemySeats[i], SetShowGame.MyEnemySkillCdGo[i]);
            _myEnemyScale.Add(SetShowGame.MyEnemySeats[i], SetShowGame.MyEnemyScale[i]);
        }

        // The fake formation carries its enemies in TestWaves, which the show loader reads instead
        // of Waves.
        ZhenConfig myZhennDatas = new ZhenConfig
        {
            _id = "0000",
            Chapter = 1,
            Coin = 4000,
            Exp = 500,
            Name = "测试数据",
            Stage = 1,
            TestWaves = new List<TestHeroWaveConfig>
                {
                    new TestHeroWaveConfig
                    {
                        Heros = myEnemy
                    }
                }
        };
        DataSource.CurrentEnemyZhen = myZhennDatas;
    }

    /// <summary>
    /// Per-seat model scale for show enemies, used only when the show is a boss fight.
    /// </summary>
    private readonly Dictionary<int, Vector3> _myEnemyScale = new Dictionary<int, Vector3>();
    public int BeginTotalHp;

    /// <summary>
    /// Starts both loads. With BBoss set, it rescales and moves whatever heroes AllEnemyHeros holds
    /// when the load calls return.
    /// </summary>
    private void ShowStartLoadRes()
    {
        ShowResStartLoadPlayers();
        ShowResStartLoadEnemys();
        if (SetShowGame.BBoss)
        {
            foreach (var hero in AllEnemyHeros)
            {
                // A seat with no scale entry falls back to Vector3.one.
                hero.transform.localScale = !_myEnemyScale.ContainsKey(hero.RoleData.Seat) ? Vector3.one : _myEnemyScale[hero.RoleData.Seat];
                // Lowers the model by 2.5 and moves it back by 1 on z, relative to its current
                // local position.
                hero.transform.localPosition = new Vector3(hero.transform.localPosition.x, hero.transform.localPosition.y - 2.5f, hero.transform.localPosition.z - 1f);
            }
        }
    }

    /// <summary>
    /// 加载符合看戏场景的实例数据
    /// </summary>
    public void ShowResStartLoadEnemys()
    {
        // Counts every entry in every test wave, null values included, unlike the normal loader,
        // which skips nulls.
        AllEnemyHeros.Clear();
        foreach (var wave in DataSource.CurrentEnemyZhen.TestWaves)
        {
            ResCountEnemys = ResCountEnemys + wave.Heros.Count;
        }
        int z = 0;
        foreach (var wave in DataSource.CurrentEnemyZhen.TestWaves)
        {
            z++;
            foreach (var hero in wave.Heros)
            {
                //创建英雄助手
                SetEnemy setEnemy = new SetEnemy();
                // z is the 1-based test wave index; with the single wave built by MakeShowData,
                // every enemy gets wave 1.
                setEnemy.CreateGo(hero.Key, hero.Value, this, z);
            }
        }
    }

    /// <summary>
    /// 设置我方英雄
    /// </summary>
    public void ShowResStartLoadPlayers()
    {
        AllPlayerHeros.Clear();
        ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            //创建英雄助手
            SetPlayer setPlayer = new SetPlayer();
            setPlayer.CreatGo(battleConfig, this);
        }
    }

    /// <summary>
    /// Reached from SetPlayer.Finish in SHOWGAME mode.
    /// </summary>
    public void ShowResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            ShowResHasLoadPlayers();
        }
    }

    private void ShowResHasLoadPlayers()
    {
        ShowResCheckBoth();
    }

    public void ShowResCheckEnemy()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            ShowResHasLoadEnemy();
        }
    }

    public void ShowResHasLoadEnemy()
    {
        ShowResCheckBoth();
    }

    /// <summary>
    /// Same two-sided completion rule as the normal path; show battles skip SetBoss and go straight
    /// to StartGame.
    /// </summary>
    private void ShowResCheckBoth()
    {
        _check++;
        if (_check == 2)
        {
            _check = 0;
            ShowFinishAllRes();
        }
    }

    private void ShowFinishAllRes()
    {
        SetupHeros();
        GameManager.StartGame();
    }  
    #endregion

    #region 我的竞技场
    /// <summary>
    /// Field mode loads players through the normal loader and enemies from MyFieldEnemys. Callbacks
    /// are routed to the Feild check methods.
    /// </summary>
    public void SetUpFiled()
    {
        ClearData();
        Setup();
        FiledLoadPlayerHeros();
        FiledLoadEnemyHeros();
    }

    private void FiledLoadEnemyHeros()
    {
        AllEnemyHeros.Clear();
        // The expected count covers only entries with a value, matching the entries created below;
        // seat keys are converted to strings for SetEnemy.
        ResCountEnemys = DataSource.MyFieldEnemys.Count(p => p.Value != null);
        if (DataSource.MyFieldEnemys != null)
        {
            foreach (var hero in DataSource.MyFieldEnemys)
            {
                if (hero.Value == null)
                    continue;
                var setEnemy = new SetEnemy();
                setEnemy.CreateGo(hero.Key.ToString(), hero.Value.GetHeroConfigFromSimple(false, 1), this, 1);
            }
        }
    }

    private void FiledLoadPlayerHeros()
    {
        NormalResStartLoadPlayers();
    }

    /// <summary>
    /// Goes straight to the shared check without a separate side-complete step.
    /// </summary>
    private void FeildResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            FieldResCheckBoth();
        }
    }

    private void FeildResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            FieldResCheckBoth();
        }
    }

    private void FieldResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            _check = 0;
            FieldFinishRes();
        }
    }

    /// <summary>
    /// Field battles get the same stat scaling as PvP before setup.
    /// </summary>
    private void FieldFinishRes()
    {
        SetPvpMoreHp();
        SetupHeros();
        GameManager.StartGame();
    }
    #endregion

    /// <summary>
    /// Compacts enemy seats, then parents each enemy under the seat of its wave's team. For
    /// example, Wave 2 and Seat 4 use EnemyTeam2.Seats[3]. Wave must be 1, 2 or 3, otherwise seat
    /// stays null and the next use of it throws.
    /// </summary>
    private void SetEnemyHeroPosition()
    {
        EnemyHerosFixSeat();
        for (int i = 0;i<AllEnemyHeros.Count;i++)
        {
            #region 遍历
            SeatManager seat = null;
            switch (AllEnemyHeros[i].RoleData.Wave)
            {
                case 1:
                    seat = EnemyTeam1.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
                    break;
                case 2:
                    seat = EnemyTeam2.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
                    break;
                case 3:
                    seat = EnemyTeam3.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
                    break;
            }
            // Hero and seat point at each other, so both the seat and RoleData.SeatManager can
            // reach the other side.
            AllEnemyHeros[i].RoleData.SeatManager = seat;
            seat.MyHero = AllEnemyHeros[i];
            AllEnemyHeros[i].transform.parent = seat.transform;
            // Heroes with these four ids are placed 4 units lower inside their seat; all others
            // sit at the seat origin with z 0.1.
            List<string> tempList = new List<string> { "40145", "40146", "40147", "40148", };
            if (!tempList.Contains(AllEnemyHeros[i].RoleData.HeroId))
            {
                AllEnemyHeros[i].transform.localPosition = new Vector3(0f, 0f, 0.1f);
            }
            else
            {
                AllEnemyHeros[i].transform.localPosition = new Vector3(0f, -4f, 0.1f); 
            }
            // Rotation is copied in world space from the seat, while position is set locally.
            AllEnemyHeros[i].transform.rotation = seat.transform.rotation; 
            #endregion
        }
    }

    /// <summary>
    /// Compacts player seats per row: front-row heroes, sorted by seat, become 1, 2, 3, and
    /// back-row heroes become 4, 5, 6. For example, front seats 2 and 3 become 1 and 2, and a lone
    /// back seat 6 becomes 4. A hero whose Row is not 1 is treated as back row.
    /// </summary>
    private void PlayerHerosFixSeat()
    {
        var pHeros1 = new List<HeroManager>();
        var pHeros2 = new List<HeroManager>();
        for (int i = 0;i<AllPlayerHeros.Count;i++)
        {
            if (AllPlayerHeros[i].RoleData.Row == 1)
            {
                pHeros1.Add(AllPlayerHeros[i]);
            }
            else
            {
                pHeros2.Add(AllPlayerHeros[i]);
            }
        }
        pHeros1.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        pHeros2.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        for (int i = 0;i<pHeros1.Count;i++)
        {
            pHeros1[i].RoleData.Seat = i + 1;
        }

        for (int i = 0; i < pHeros2.Count; i++)
        {
            pHeros2[i].RoleData.Seat = i + 4;
        }
    }

    /// <summary>
    /// Same compaction as PlayerHerosFixSeat, done separately for each of the three waves. Heroes
    /// with a wave other than 1–3 are not renumbered.
    /// </summary>
    private void EnemyHerosFixSeat()
    {
        var pHeros1 = new List<HeroManager>();
        var pHeros2 = new List<HeroManager>();
        var pHeros11 = new List<HeroManager>();
        var pHeros22 = new List<HeroManager>();
        var pHeros111 = new List<HeroManager>();
        var pHeros222 = new List<HeroManager>();
        for (int i = 0; i < AllEnemyHeros.Count; i++)
        {
            switch (AllEnemyHeros[i].RoleData.Wave)
            {
                case 1:
                    if (AllEnemyHeros[i].RoleData.Row == 1)
                    {
                        pHeros1.Add(AllEnemyHeros[i]);
                    }
                    else
                    {
                        pHeros2.Add(AllEnemyHeros[i]);
                    }
                    break;
                case 2:
                    if (AllEnemyHeros[i].RoleData.Row == 1)
                    {
                        pHeros11.Add(AllEnemyHeros[i]);
                    }
                    else
                    {
                        pHeros22.Add(AllEnemyHeros[i]);
                    }
                    break;
                case 3:
                    if (AllEnemyHeros[i].RoleData.Row == 1)
                    {
                        pHeros111.Add(AllEnemyHeros[i]);
                    }
                    else
                    {
                        pHeros222.Add(AllEnemyHeros[i]);
                    } 
                    break;
            }
        }
        pHeros1.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        pHeros2.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        pHeros11.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        pHeros22.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        pHeros111.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        pHeros222.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        for (int i = 0; i < pHeros1.Count; i++)
        {
            pHeros1[i].RoleData.Seat = i + 1;
            if (i > 0)
            {
                // Every front-row enemy after the first gets a 5×5×2 box collider. The hero's
                // GameObject must have a BoxCollider, or GetComponent returns null and the
                // assignment throws.
                pHeros1[i].GetComponent<BoxCollider>().size = new Vector3(5, 5, 2);
            }
        }

        for (int i = 0; i < pHeros2.Count; i++)
        {
            pHeros2[i].RoleData.Seat = i + 4;
        }

        for (int i = 0; i < pHeros11.Count; i++)
        {
            pHeros11[i].RoleData.Seat = i + 1;
            if (i > 0)
            {
                pHeros11[i].GetComponent<BoxCollider>().size = new Vector3(5, 5, 2);
            }
        }

        for (int i = 0; i < pHeros22.Count; i++)
        {
            pHeros22[i].RoleData.Seat = i + 4;
        }

        for (int i = 0; i < pHeros111.Count; i++)
        {
            pHeros111[i].RoleData.Seat = i + 1;
            if (i > 0)
            {
                pHeros111[i].GetComponent<BoxCollider>().size = new Vector3(5, 5, 2);
            }
        }
        for (int i = 0; i < pHeros222.Count; i++)
        {
            pHeros222[i].RoleData.Seat = i + 4;
        }
    }

    /// <summary>
    /// 根据编队位置智能布阵
    /// </summary>
    private void SetPlayerHeroPosition(List<HeroManager> list)
    {
        // The caller has already sorted list by seat. Seats are compacted first, so Seat - 1
        // indexes PlayerTeam.Seats directly.
        PlayerHerosFixSeat();
        for (int i = 0; i < list.Count; i++)
        {
            var seat = PlayerTeam.Seats[list[i].RoleData.Seat - 1];
            seat.MyHero = list[i];
            list[i].RoleData.SeatManager = seat;
            list[i].transform.parent = seat.transform;
            // Players take the seat's world position, unlike enemies, which get a local offset.
            list[i].transform.position = seat.transform.position;
            list[i].transform.rotation = seat.transform.rotation;
            // The seat's own number becomes the hero's seat, which keeps RoleData in line with the
            // seat object even if that seat is numbered differently.
            list[i].RoleData.Seat = seat.SeatNum;
        }
    }

    #region 技能
    /// <summary>
    /// Each skill table is set up once per battle before any hero asks it for skills.
    /// </summary>
    private void SkillSetup()
    {
        SkillBiSha.Setup();
        SkillLeaderData.Setup();
        SkillFuJiangData.Setup();
        SkillLianXie.Setup();
    }
    /// <summary>
    /// 将所有英雄放置到UI, 并且按照前后排队伍划分
    /// </summary>
    private void SetUi(IEnumerable<HeroManager> list)
    {
        // Builds the portrait order for the UI: front row (seats 1–3) and back row (4–6) are
        // interleaved, then reversed. For example, seats 1, 2, 4 give left [1,2] and right [4].
        // The pairs (1,4) plus the leftover 2 give [1,4,2], reversed to [2,4,1], so slot 0 gets
        // seat 2.
        var left = new List<HeroManager>();
        var right = new List<HeroManager>();
        var all = new List<HeroManager>();
        foreach (var hero in list)
        {
            if (hero.RoleData.Seat <= 3)
            {
                left.Add(hero);
            }
            else
            {
                right.Add(hero);
            }
        }

        // If one row is empty, the other row is placed in reverse order; for example, only seats 4
        // and 5 give slots 0 and 1 to seats 5 and 4.
        if (left.Count == 0 || right.Count == 0)
        {
            if (left.Count == 0)
            {
                right.Reverse();
                foreach (var hero in right)
                {
                    SetUi(hero);
                }
            }
            else
            {
                left.Reverse();
                foreach (var hero in left)
                {
                    SetUi(hero);
                }
            }
        }
        else
        {
            if (left.Count <= right.Count)
            {
                for (int i = 0, count = left.Count; i < count; i++)
                {
                    all.Add(left[0]);
                    all.Add(right[0]);
                    left.RemoveAt(0);
                    right.RemoveAt(0);
                }
                if (right.Count != 0)
                {
                    all.AddRange(right);
                }
            }
            else
            {
                for (int i = 0, count = right.Count; i < count; i++)
                {
                    all.Add(left[0]);
                    all.Add(right[0]);
                    left.RemoveAt(0);
                    right.RemoveAt(0);
                }
                if (left.Count != 0)
                {
                    all.AddRange(left);
                }
            }
            // The reversal means the last hero built into the list takes the first UI slot.
            all.Reverse();
            foreach (var hero in all)
            {
                SetUi(hero);
            }
        }
    }

    /// <summary>
    /// Takes the next free UI slot by incrementing _seatNum. Calling it more times than
    /// UiSkillManager.Seats has entries throws.
    /// </summary>
    private void SetUi(HeroManager hero)
    {
        _seatNum++;
        var seat = UiSkillManager.Seats[_seatNum];
        // Type -1 heroes get a different portrait frame sprite.
        if (hero.RoleData.Type == -1)
        {
            seat.FrameKuang.spriteName = "zhandoutouxiangkuangdesat";
        }
        // Portraits are loaded from Resources under FightHeroIcon with a "C" prefix; if the
        // texture is missing, Load returns null and the icon is left without a texture.
        string newId = "C" + hero.RoleData.HeroId;
        seat.HeroIcon.mainTexture = Resources.Load("FightHeroIcon/" + newId) as Texture;
        // The UI HP bar and seat are stored in both RoleData and the hero's BloodBarOp, so both
        // can update the portrait.
        hero.RoleData.UiHpBloodBar = seat.Hp;
        var bloodBarOp = hero.BloodBarOp.GetComponent<BloodBarOp>();
        bloodBarOp.UiHpSprite = seat.Hp;  //英雄自己血量的指针
        hero.RoleData.UiSeat = seat;       //英雄自己头像
        bloodBarOp.MyUiSeat = seat;        //英雄自己头像的指针
        seat.Setup(hero);
        seat.SetupBeiDong();
    }
    /// <summary>
    /// 设置英雄副将技能
    /// </summary>
    private void SetFuJiangSkill(HeroManager o)
    {
        // The result replaces any earlier support skill on the hero's DataManager.
        o.DataManager.MySpeciaSkill = SkillFuJiangData.GetFuJiangJiNeng(o);
    }

    private void SetLianXieSkill(HeroManager o)
    {
        // Link skill is looked up per hero from the link skill table.
        o.DataManager.MyLianXieSkill = SkillLianXie.GetLianXieJiNeng(o);
    }
    /// <summary>
    /// 设置英雄必杀技能
    /// </summary>
    private void SetBiShaSkill(HeroManager o)
    {
        // For passive kill skills, the awaken handler is attached to the defend and after-hit
        // events. Ids in XiaoBing return early and get neither the handler nor GetSkill.
        if (o.RoleData.IsBeiDongSkill == 1)
        {
            if (XiaoBing.Contains(o.RoleData.HeroId))
            {
                return;
            }
            // Each call adds another subscription; the handler runs once per time this method has
            // run for the hero.
            o.DataManager.CheckDF += SkillBiSha.JueXingJiNeng;
            o.DataManager.CheckAfterHitEnemy += SkillBiSha.JueXingJiNeng;
        }
        // Active-skill heroes and non-minion passive heroes both get their kill skill from the
        // table.
        SkillBiSha.GetSkill(o);
    }

    /// <summary>
    /// 设置大佬技能
    /// </summary>
    private void SetLeaderSkill(HeroManager o)
    {
        // Only heroes of type 1 or -1 receive a leader skill; others keep whatever MySkillLeader
        // they had.
        if (o.RoleData.Type == 1 || o.RoleData.Type == -1)
        {
            o.GetComponent<DataManager>().MySkillLeader = SkillLeaderData.GetLeaderSkill(o);
        }
    }

    /// <summary>
    /// Runs after every support, leader, link and kill skill has been assigned, so SetSkill sees
    /// the full set for both sides.
    /// </summary>
    private void SetAllHeroUseSkill()
    {
        foreach (var hero in AllPlayerHeros)
        {
            hero.DataManager.SetSkill();
        }
        foreach (var hero in AllEnemyHeros)
        {
            hero.DataManager.SetSkill();
        }
    }

    /// <summary>
    /// Both sides preload their projectiles once positioning and skills are done.
    /// </summary>
    private void SetAllHeroPreLoadArrow()
    {
        foreach (var hero in AllPlayerHeros)
        {
            hero.AttackEffectCreator.PreLoardArrow();
        }
        foreach (var hero in AllEnemyHeros)
        {
            hero.AttackEffectCreator.PreLoardArrow();
        }
    }
    #endregion

    private void SetTeamInfo()
    {
        // Teams get references to the static lists, not copies, so later changes to those lists
        // are seen by the teams.
        PlayerTeam.MyHeros = HeroManager.PlayerHeros;
        EnemyTeam1.MyHeros = HeroManager.Enemy1Heros;
        EnemyTeam2.MyHeros = HeroManager.Enemy2Heros;
        EnemyTeam3.MyHeros = HeroManager.Enemy3Heros;
    }

    public GameManager GameManager;

    /// <summary>
    /// Filled by SetPlayer.Finish as loads complete, so its order follows callback order until
    /// SetupHeros sorts it.
    /// </summary>
    public List<HeroManager> AllPlayerHeros = new List<HeroManager>();
    public List<HeroManager> AllEnemyHeros = new List<HeroManager>();
    public List<HeroConfig> DropHeros = new List<HeroConfig>();
    /// <summary>
    /// Card ids of experience enemies to skip, built by ExperienceStartLoadEnemy.
    /// </summary>
    public List<string> storeRemoveHero = new List<string>();

    public MyPoolManager MyPoolManager;
    public TeamMainManager TeamMainManager;
    /// <summary>
    /// EnemyTeam1–3 match wave numbers 1–3 in SetEnemy and SetEnemyHeroPosition.
    /// </summary>
    public TeamManager PlayerTeam, EnemyTeam1, EnemyTeam2, EnemyTeam3; //左右各个队伍
    public UiSkillManager UiSkillManager;
    public List<string> XiaoBing = new List<string>();
    public List<int> DropHerosQu = new List<int>();
    /// <summary>
    /// Seat number to skill cooldown value for show-mode players; the enemy map below is keyed the
    /// same way.
    /// </summary>
    public Dictionary<int, int> MyHeroCd = new Dictionary<int, int>();
    public Dictionary<int, int> MyEnemyCd = new Dictionary<int, int>(); //武将技cd
    public DropSystem DropSystem;

    private WWW _www;
    private bool _startRes;

    public EffectImageManager EffectImageManager;

    // 需加载的武将模型数量
    public int ResCountPlayers;

    // 已加载的武将模型数量  加载该模型则加1
    public int LoadCountPlayers;

    // 已加载的怪物模型数量  加载该模型则加1
    public int LoadCountEnemys;

    // 需加载的怪物模型数量
    public int ResCountEnemys;

    /// <summary>
    /// Set by SetPlayer when a type-1 hero loads; with more than one, the last to finish loading
    /// wins.
    /// </summary>
    public RoleData LeaderHero;

    private int _paTaPlayerHerosCount;
    private int _paTaEnemyHerosCount;
    private int _paTaPlayerHasLoad;
    private int _paTaEnemyHasLoad;

    public delegate void OnResvoid();

    #region  英雄实例化

    /// <summary>
    /// Loads one player hero model and fills its RoleData from a BattleConfig. It then reports to
    /// GameSetup's check method for the current mode. Each instance handles one request, because
    /// the config is kept in a field for the callback.
    /// </summary>
    public class SetPlayer
    {
        #region 成员对象
        private BattleConfig _battleConfig;

        /// <summary>
        /// 引用主类
        /// </summary>
        private GameSetup _gameSetup;
        #endregion

        /// <summary>
        /// Loading may finish later; FinishLoadPlay reads the stored config and owner when
        /// ResManager calls back.
        /// </summary>
        public void CreatGo(BattleConfig config, GameSetup gameSetup)
        {
            _gameSetup = gameSetup;
            _battleConfig = config;
            ResManager.Instance.getHeorRes(_battleConfig.hero.CardId, FinishLoadPlay);
        }

        /// <summary>
        /// Loads by id and sets only the owner; _battleConfig stays as left by any earlier CreatGo
        /// on this instance.
        /// </summary>
        public void CreatGoById(String heroid, GameSetup gameSetup)
        {
            _gameSetup = gameSetup;
            ResManager.Instance.getHeorRes(heroid, FinishLoadPlay);
        }

        /// <summary>
        /// A null hero is still counted toward the player total, so seat-0 entries do not hold the
        /// battle back.
        /// </summary>
        private void Finish(HeroManager hero)
        {
            if (hero != null)
            {
                hero.GameManager = _gameSetup.GameManager;
                _gameSetup.AllPlayerHeros.Add(hero);
            }
            // LIMIT mode and any mode not listed fall back to the normal check.
            switch (global::GameManager.GAMEMODE)
            {
                case global::GameManager.GameMODE.NORMAL:
                    _gameSetup.NormalResCheckPlayers();
                    break;
                case global::GameManager.GameMODE.PVP:
                    _gameSetup.PvpResCheckPlayers();
                    break;
                case global::GameManager.GameMODE.INFINITI:
                    _gameSetup.InfiResCheckPlayers();
                    break;
                case global::GameManager.GameMODE.LIMIT:
                    _gameSetup.NormalResCheckPlayers();
                    break;
                case global::GameManager.GameMODE.EXPERIENCE:
                    _gameSetup.ExperienceResCheckPlayers();
                    break;
                case global::GameManager.GameMODE.BOSS:
                    _gameSetup.BossResCheckPlayers();
                    break;
                case global::GameManager.GameMODE.SHOWGAME:
                    _gameSetup.ShowResCheckPlayers();
                    break;
                case global::GameManager.GameMODE.FIELD:
                    _gameSetup.FeildResCheckPlayers();
                    break;
                default:
                    _gameSetup.NormalResCheckPlayers();
                    break;
            }
        }

        /// <summary>
        /// A seat of 0 reports a null hero without instantiating anything.
        /// </summary>
        private void FinishLoadPlay(ResLoader data)
        {
            if (_battleConfig.seat == 0)
            {
                //宠物的助手数据问题
                Finish(null);
                return;
            }
            GameObject go;
            //判断是否是外部资源
            if (data.resType == global::ResLoader.ResType.RESOURCE)
            {
                go = Instantiate(data.gameObj) as GameObject;
            }
            else
            {
                // Asset bundle models are created at y 100; SetPlayerHeroPosition later moves them
                // onto their seat.
                go = Instantiate(data.www.assetBundle.mainAsset, new Vector3(0f, 100f, 0f), new Quaternion()) as GameObject;
            }
            // Returns without calling Finish, so this load never counts toward ResCountPlayers.
            if (go == null)
            {
                return;
            }
            go.tag = "Player";
            var roleData = go.GetComponent<RoleData>();
            roleData.SystemId = _battleConfig.hero._id;
            roleData.tag = "Player";
            roleData.EnemyTag = "Enemy";
            roleData.Team = _gameSetup.PlayerTeam;
            roleData.HeroId = _battleConfig.hero.CardId;
            // Heroes with no entry in the sound table keep the prefab's sound.
            if (_gameSetup._soundDictionary.ContainsKey(roleData.HeroId))
            {
                roleData.Sound = _gameSetup._soundDictionary[roleData.HeroId];
            }
            roleData.Name = _battleConfig.hero.Name;
            roleData.Sex = _battleConfig.hero.BaseData.Sex;
            roleData.Quality = _battleConfig.hero.LvData.Quality;
            roleData.Level = _battleConfig.hero.Level;
            roleData.Character = _battleConfig.hero.Character;
            roleData.Type = _battleConfig.hero.Type;
            roleData.FightValue = _battleConfig.hero.HeroFightNum();
            if (roleData.Type == 1)
            {
                _gameSetup.LeaderHero = roleData;
            }
            #region 玩家数据的计算
            roleData.ATK = (float)_battleConfig.hero.GetAtkData();
            roleData.BaseATK = roleData.ATK;
            // Attack times below 0.4 are replaced with the rate table value for the hero's
            // character.
            if (_battleConfig.hero.CardsBattle.AttackTime < 0.4f)
            {
                roleData.AttackRate_Base = DataSource.GetAttackRate(roleData.Character);
            }
            else
            {
                roleData.AttackRate_Base = (float)_battleConfig.hero.CardsBattle.AttackTime;
            }
            // The interval is rounded to two places, and the attack count is its reciprocal. For
            // example, 0.75 gives 1 / 0.75 = 1.333, stored as 1.33.
            roleData.AttackRate_Use = (float) Math.Round((float)roleData.AttackRate_Base, 2);
            roleData.AttackCount_Base = Math.Round((1 / (float)roleData.AttackRate_Base), 2);
            roleData.AttackCount_Use = Math.Round((1 / (float)roleData.AttackRate_Use), 2);

            roleData.Critical = (int)_battleConfig.hero.CardsBattle.Crit;
            roleData.CriticalAdd = _battleConfig.hero.CardsBattle.CritHit;
            roleData.Dodge = (int)_battleConfig.hero.CardsBattle.Dodge;
            roleData.DF = (float)_battleConfig.hero.CardsBattle.Defense;
            roleData._aSkillDamageValue = 1;
            roleData.BreakGuard = (int)_battleConfig.hero.CardsBattle.SunderArmor;
            roleData.JustXiXue = _battleConfig.hero.CardsBattle.Absorption;
            roleData.XiXueRate = _battleConfig.hero.CardsBattle.PercentageAbsorption;
            roleData.RecoverRate = _battleConfig.hero.CardsBattle.RecoveryPpercentage;
            roleData.Hit = (int)_battleConfig.hero.CardsBattle.Hit;
            roleData.DodgeCorrect = _battleConfig.hero.LvData.DodgeRateCorrection;
            roleData.AntiCritical = (int)_battleConfig.hero.CardsBattle.Antiknock;
            roleData.CriticalCorrect = _battleConfig.hero.LvData.CritRateCorrection;
            roleData.AtkRate = (float)_battleConfig.hero.LvData.AttackInit;
            roleData.SkillPower = (float)_battleConfig.hero.CardsBattle.Method;
            // The config holds a percentage; for example, 15 becomes 0.15 physical and skill
            // damage reduction.
            roleData._aSubPhyDamage = (float)_battleConfig.hero.CardsBattle.AvoidInjuryRateCorrection * 0.01f;
            roleData._aSubSkillDamage = (float)_battleConfig.hero.CardsBattle.AvoidInjuryRateCorrection * 0.01f;
            roleData.Country = _battleConfig.hero.Country;
            roleData.HpMax = (int)_battleConfig.hero.GetHpData();
            roleData.BaseHp = roleData.HpMax;
            #endregion

            roleData.Mode = _battleConfig.hero.Mode;
            roleData.Seat = _battleConfig.seat;
            // A hero with no kill skill is marked passive (1), so SetBiShaSkill wires the awaken
            // handler unless the id is in XiaoBing.
            if (_battleConfig.hero.LvData.SkillKill == null)
            {
                roleData.IsBeiDongSkill = 1;
            }
            else
            {
                roleData.SkillName = _battleConfig.hero.LvData.SkillKill.Name;
                roleData.SkillDescribe = _battleConfig.hero.LvData.SkillKill.Desc;
                roleData.IsBeiDongSkill = _battleConfig.hero.LvData.SkillKill.IsBeiDongSkill;
                roleData.SkillCD_Base = _battleConfig.hero.LvData.SkillKill.SkillCD;
                roleData.SkillCD_Use = _battleConfig.hero.LvData.SkillKill.SkillCD;
                roleData.SkillTargetType = _battleConfig.hero.LvData.SkillKill.SkillTargetType;
                roleData.SkillType = _battleConfig.hero.LvData.SkillKill.SkillType;
                roleData.SkillDataBiSha = _battleConfig.hero.GetSkillKillData();
                roleData.SkillDataLeader = _battleConfig.hero.GetSkillCaptionData();
                roleData.SkillLeader = _battleConfig.hero.LvData.SkillCaptain;
                roleData.SkillBiSha = _battleConfig.hero.LvData.SkillKill;
                roleData.SkillDataSpecial = _battleConfig.hero.GetSkillViceData();
                roleData.SkillFuJiang = _battleConfig.hero.LvData.SkillVice;
            }
            // Seats 1–3 are the front row and 4–6 the back row; any other seat leaves Row at its
            // prefab value.
            switch (roleData.Seat)
            {
                case 1:
                    roleData.Row = 1;
                    break;
                case 2:
                    roleData.Row = 1;
                    break;
                case 3:
                    roleData.Row = 1;
                    break;
                case 4:
                    roleData.Row = 2;
                    break;
                case 5:
                    roleData.Row = 2;
                    break;
                case 6:
                    roleData.Row = 2;
                    break;
            }
            // Finish adds the HeroManager to AllPlayerHeros and advances the mode's load counter.
            Finish(go.GetComponent<HeroManager>());
        }
    }

    /// <summary>
    /// Loads one enemy model and fills its RoleData from a HeroConfig, its seat key and its wave.
    /// It then reports to GameSetup's enemy check for the current mode.
    /// </summary>
    public class SetEnemy
    {
        private HeroConfig _heroInfo;
        private string _seat;
        private int raw;
        private GameSetup _gameSetup;
        private int _w;
        private HeroSimpleConfig _heroSimpleConfig;

        public void CreateGo(string seat, HeroConfig info, GameSetup gameSetup, int wave = 0)
        {
            // A null config is counted directly without running the mode's check, so the
            // completion test only runs on a later real load.
            if (info == null)
            {
                gameSetup.LoadCountEnemys++;
                return;
            }
            _seat = seat;
            _gameSetup = gameSetup;
            _w = wave;
            _heroInfo = info;
            ResManager.Instance.getHeorRes(info.CardId, FinishLoadEnemy);
        }

        private void Finish(HeroManager hero)
        {
            // Unlike SetPlayer.Finish, there is no null check; the hero must exist.
            hero.GameManager = _gameSetup.GameManager;
            _gameSetup.AllEnemyHeros.Add(hero.GetComponent<HeroManager>());
            switch (global::GameManager.GAMEMODE)
            {
                case global::GameManager.GameMODE.NORMAL:
                    _gameSetup.NoralResCheckEnemy();
                    break;
                case global::GameManager.GameMODE.PVP:
                    _gameSetup.PvpResCheckEnemys();
                    break;
                case global::GameManager.GameMODE.INFINITI:
                    _gameSetup.InfiResCheckEnemys();
                    break;
                case global::GameManager.GameMODE.LIMIT:
                    _gameSetup.NoralResCheckEnemy();
                    break;
                case global::GameManager.GameMODE.BOSS:
                    _gameSetup.BossResCheckEnemys();
                    break;
                case global::GameManager.GameMODE.EXPERIENCE:
                    _gameSetup.ExperienceResCheckEnemys();
                    break;
                case global::GameManager.GameMODE.SHOWGAME:
                    _gameSetup.ShowResCheckEnemy();
                    break;
                case global::GameManager.GameMODE.FIELD:
                    _gameSetup.FeildResCheckEnemys();
                    break;
                default:
                    _gameSetup.NoralResCheckEnemy();
                    break;
            }
        }

        /// <summary>
        /// Same instantiation rules as the player side, including returning without a report when
        /// the object is null.
        /// </summary>
        private void FinishLoadEnemy(ResLoader data)
        {
            GameObject go;
            if (data.resType == ResLoader.ResType.RESOURCE)
            {
                go = Instantiate(data.gameObj) as GameObject;
            }
            else
            {
                go = Instantiate(data.www.assetBundle.mainAsset, new Vector3(0f, 100f, 0f), new Quaternion()) as GameObject;
            }
            if (go == null)
            {
                return;
            }
            go.tag = "Enemy";
            var roleData = go.GetComponent<RoleData>();
            roleData.HeroId = _heroInfo.CardId;
            if (_gameSetup._soundDictionary.ContainsKey(roleData.HeroId))
            {
                roleData.Sound = _gameSetup._soundDictionary[roleData.HeroId];
            }
            roleData.SystemId = _heroInfo._id;
            roleData.tag = "Enemy";
            roleData.EnemyTag = "Player";
            roleData.Quality = _heroInfo.LvData.Quality;
            roleData.Type = _heroInfo.Type;
            roleData.Level = _heroInfo.Level;
            roleData.Name = _heroInfo.Name;
            // IsDropItem comes from the prefab's RoleData. Drop heroes are recorded with their
            // quality and registered with DropSystem before it is set up.
            if (roleData.IsDropItem)
            {
                _gameSetup.DropHeros.Add(_heroInfo);
                _gameSetup.DropHerosQu.Add(roleData.Quality);
                _gameSetup.DropSystem.AddDropCard(roleData.HeroId, roleData.Quality, roleData.Level, roleData.Name);
            }
            roleData.Sex = _heroInfo.BaseData.Sex;
            roleData.Character = _heroInfo.Character;

            #region 武将数据
            roleData.ATK = (float)_heroInfo.GetAtkData();
            roleData.BaseATK = roleData.ATK;
            roleData.Critical = (int)_heroInfo.CardsBattle.Crit;
            roleData.CriticalAdd = _heroInfo.CardsBattle.CritHit;
            roleData.Dodge = (int)_heroInfo.CardsBattle.Dodge;
            // Outside show mode, the attack time is replaced with the one from the hero's base
            // config. This writes into the shared HeroConfig object.
            if (global::GameManager.GAMEMODE != global::GameManager.GameMODE.SHOWGAME)
            {
                _heroInfo.CardsBattle.AttackTime = UIDataManager.Instance.GetHeroBaseConfigByID(_heroInfo.CardId).CardsToSimple().GetHeroConfigFromSimple(false, 1).CardsBattle.AttackTime;
            }
            if (_heroInfo.CardsBattle.AttackTime < 0.4f)
            {
                roleData.AttackRate_Base = DataSource.GetAttackRate(roleData.Character);
            }
            else
            {
                roleData.AttackRate_Base = (float) _heroInfo.CardsBattle.AttackTime;
            }
            roleData.AttackRate_Use = (float)Math.Round((float)roleData.AttackRate_Base, 2);
            roleData.AttackCount_Base = Math.Round((1 / (float)roleData.AttackRate_Base), 2);
            roleData.AttackCount_Use = Math.Round((1 / (float)roleData.AttackRate_Use), 2);

            roleData.DF = (float)_heroInfo.CardsBattle.Defense;
            roleData._aSubPhyDamage = (float)_heroInfo.CardsBattle.AvoidInjuryRateCorrection * 0.01f;
            roleData._aSubSkillDamage = (float)_heroInfo.CardsBattle.AvoidInjuryRateCorrection * 0.01f;
            roleData._aSkillDamageValue = 1;
            roleData.JustXiXue = _heroInfo.CardsBattle.Absorption;
            roleData.XiXueRate = _heroInfo.CardsBattle.PercentageAbsorption;
            roleData.RecoverRate = _heroInfo.CardsBattle.RecoveryPpercentage;
            roleData.Hit = (int)_heroInfo.CardsBattle.Hit;
            roleData.DodgeCorrect = _heroInfo.LvData.DodgeRateCorrection;
            roleData.BreakGuard = (int)_heroInfo.CardsBattle.SunderArmor;
            roleData.AntiCritical = (int)_heroInfo.CardsBattle.Antiknock;
            roleData.CriticalCorrect = _heroInfo.LvData.CritRateCorrection;
            // Truncated to int here, while the player side keeps the fraction.
            roleData.SkillPower = (int)_heroInfo.CardsBattle.Method;
            roleData.AtkRate = (float)_heroInfo.LvData.AttackInit;
            #endregion

            roleData.Country = _heroInfo.Country;
            roleData.HpMax = (int)_heroInfo.GetHpData();
            roleData.BaseHp = roleData.HpMax;
            roleData.Mode = 0;
            roleData.Wave = _w;
            // int.Parse throws FormatException if the seat key is not a number.
            roleData.Seat = int.Parse(_seat);

            // Enemies without a kill skill are marked active (0), the opposite of the player
            // default.
            if (_heroInfo.LvData.SkillKill != null)
            {
                roleData.SkillName = _heroInfo.LvData.SkillKill.Name;
                roleData.SkillCD_Base = _heroInfo.LvData.SkillKill.SkillCD;
                roleData.SkillCD_Use = _heroInfo.LvData.SkillKill.SkillCD;
                roleData.SkillTargetType = _heroInfo.LvData.SkillKill.SkillTargetType;
                roleData.IsBeiDongSkill = _heroInfo.LvData.SkillKill.IsBeiDongSkill;
                roleData.SkillType = _heroInfo.LvData.SkillKill.SkillType;
                roleData.SkillBiSha = _heroInfo.LvData.SkillKill;
                // Arena and experience enemies use the player-style kill data plus leader data.
                // Other modes use the enemy kill data and set no leader skill.
                if (global::GameManager.GAMEMODE == global::GameManager.GameMODE.PVP
                    || global::GameManager.GAMEMODE == global::GameManager.GameMODE.EXPERIENCE)
                {
                    roleData.SkillDataBiSha = _heroInfo.GetSkillKillData();
                    roleData.SkillDataLeader = _heroInfo.GetSkillCaptionData();
                    roleData.SkillLeader = _heroInfo.LvData.SkillCaptain;
                }
                else
                {
                    roleData.SkillDataBiSha = _heroInfo.GetEnemySkillKillData();
                }
                roleData.SkillDataSpecial = _heroInfo.GetSkillViceData();
                roleData.SkillFuJiang = _heroInfo.LvData.SkillVice;
            }
            else
            {
                roleData.IsBeiDongSkill = 0;
            }

            // Wave picks the enemy team; any other wave leaves Team at its prefab value.
            switch (roleData.Wave)
            {
                case 1:
                    roleData.Team = _gameSetup.EnemyTeam1;
                    break;
                case 2:
                    roleData.Team = _gameSetup.EnemyTeam2;
                    break;
                case 3:
                    roleData.Team = _gameSetup.EnemyTeam3;
                    break;
            }

            // Same row rule as players: seats 1–3 front, 4–6 back.
            switch (roleData.Seat)
            {
                case 1:
                    roleData.Row = 1;
                    break;
                case 2:
                    roleData.Row = 1;
                    break;
                case 3:
                    roleData.Row = 1;
                    break;
                case 4:
                    roleData.Row = 2;
                    break;
                case 5:
                    roleData.Row = 2;
                    break;
                case 6:
                    roleData.Row = 2;
                    break;
            }
            Finish(go.GetComponent<HeroManager>());
        }
    } 
    #endregion

    #region TEAM
    /// <summary>
    /// Rebuilt on every Setup call and read by both loaders through the outer instance.
    /// </summary>
    private Dictionary<string, string> _soundDictionary;
    #endregion
}
