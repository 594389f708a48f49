using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗管理: sits on the Fight scene's "_GameManager" object. Holds the battle's mode and state,
/// loads the heroes for the mode, starts each fight of the stage, keeps the four targets, pauses
/// and recovers time, decides the winner and leaves the fight scene.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GameMODE
    {
        NORMAL,
        PVP,
        INFINITI,
        LIMIT,
        EXPERIENCE,
        BOSS,
        SHOWGAME,
        FIELD,
        INTRUSION,
        STORY,
        TEST
    }

    public enum Winer
    {
        Player,
        Enemy
    }

    /// <summary>
    /// 新手战斗的教学状态
    /// </summary>
    public enum GameShowstate
    {
        Continue,
        Teach,
        TeachFinish
    }

    /// <summary>
    /// 爬塔: ReStart when the next floor's enemies are loaded
    /// </summary>
    public enum GameInfiniti
    {
        Fight,
        ReStart
    }

    /// <summary>
    /// 当前战斗模式, set by the screen that opens the battle
    /// </summary>
    public static GameMODE GAMEMODE;

    public static GameManager Instace;

    public static GameManager Instance
    {
        get { return Instace; }
    }

    #region 场景对象
    public GameSetup GameSetup;
    public TeamMainManager TeamMainManager;
    public PlotManagerBoss PlotManagerBoss;
    public EffectImageManager EffectImageManager;
    public GuideMananger GuideMameger;
    public newBattleWin NewBattleWin;
    public UIAtlas UIAtlas;
    public Transform BloodBarManager;
    public Transform Tomb;
    public Camera FightCamera;
    public Camera UiCamera;
    public GameObject CutscenesTip;
    #endregion

    #region 战斗状态
    public HeroManager TargetPlayer1;
    public HeroManager TargetPlayer2;
    public HeroManager TargetEnemy1;
    public HeroManager TargetEnemy2;

    public bool MyGameStart;
    public bool FightStart;
    public bool SkillCanUse;
    public bool GameWin;
    public bool GameOver;
    public bool HasTimeOver;
    public bool HasGetServerMs;
    public bool NeedShengji;
    public bool TeachTur;
    public bool XinShouFinish;

    /// <summary>
    /// 当前第几场战斗 (1-3)
    /// </summary>
    public int FightNum;

    /// <summary>
    /// 爬塔的层数
    /// </summary>
    public int Wave;
    #endregion

    private GameShowstate _gameShowState;
    private int _cameraFight = 1;

    public GameShowstate GameShowState
    {
        set
        {
            GameShowstate old = _gameShowState;
            _gameShowState = value;
            if (value == GameShowstate.Teach && old != GameShowstate.Teach)
            {
                PauseTime();
                if (GuideMameger.InTeachUseSkill == null)
                {
                    GuideMameger.Creat_TeachSkillUse();
                    GuideMameger.Go_XiaoQiao();
                }
                else
                {
                    GuideMameger.Go_JiangZiYa();
                }
            }
            else if (value == GameShowstate.TeachFinish)
            {
                TeachTur = true;
            }
        }
    }

    public GameInfiniti InfinitiGameState
    {
        set
        {
            if (value == GameInfiniti.ReStart)
            {
                BeginFight(1);
            }
        }
    }

    void Awake()
    {
        Instace = this;
        DataSource.GameManager = this;
    }

    /// <summary>
    /// 进入战斗场景: loads the heroes of the mode; GameSetup calls StartGame when they are in.
    /// </summary>
    void Start()
    {
        DataSource.Boss = null;
        DataSource.MakeDamageBoss = 0;
        SceneControl.Instance.SceneFightReady();
        switch (GAMEMODE)
        {
            case GameMODE.PVP:
                GameSetup.SetupPvp();
                break;
            case GameMODE.INFINITI:
                GameSetup.SetupInfiniti();
                break;
            case GameMODE.EXPERIENCE:
                GameSetup.SetupExperience();
                break;
            case GameMODE.BOSS:
                GameSetup.SetupBoss();
                break;
            case GameMODE.FIELD:
                GameSetup.SetUpFiled();
                break;
            case GameMODE.SHOWGAME:
                GuideMameger.Creat_DialogBox();
                break;
            default:
                GameSetup.SetupNormal();
                break;
        }
    }

    /// <summary>
    /// 英雄加载完成: the opening dialog of the stage if it has one, then the first fight.
    /// </summary>
    public void StartGame()
    {
        MyGameStart = true;
        DialogView dialog = DialogView.Instance;
        bool hasDialog = (GAMEMODE == GameMODE.NORMAL || GAMEMODE == GameMODE.BOSS)
            && dialog != null && dialog.TryRunDialog();
        if (hasDialog)
        {
            dialog.RunDialog();
        }
        else if (GAMEMODE == GameMODE.BOSS)
        {
            SetupBossContinue();
        }
        else
        {
            SetupNormalContinue();
        }
    }

    public void SetupNormalContinue()
    {
        BeginFight(1);
        if (MainCameraManager.Instance != null)
        {
            MainCameraManager.Instance.SetStartPostion();
        }
    }

    public void SetupBossContinue()
    {
        if (GameSetup.AllEnemyHeros.Count > 0)
        {
            DataSource.Boss = GameSetup.AllEnemyHeros[0];
            PlotManagerBoss.Setup(DataSource.Boss.RoleData);
            PlotManagerBoss.SetBossCd(DataSource.Boss.RoleData);
        }
        if (TimeCount.Instance != null)
        {
            TimeCount.Instance.StarTimeCount(TimeCount.Instance.Time);
        }
        SetupNormalContinue();
    }

    /// <summary>
    /// 新手战斗: loads the heroes after the opening dialog.
    /// </summary>
    public void SetupShowGame()
    {
        GameSetup.SetupShowGame();
    }

    /// <summary>
    /// 新手战斗结束: the closing scene that leads to creating the role.
    /// </summary>
    public void ShowGameOver()
    {
        GuideMameger.Go_DialogBox2();
    }

    /// <summary>
    /// 开始第 fightNum 场战斗: the enemy team of that fight wakes up and both teams walk to it.
    /// </summary>
    private void BeginFight(int fightNum)
    {
        FightNum = fightNum;
        FightStart = false;
        TeamMainManager.SetFight(fightNum);
        TeamManager enemy = TeamMainManager.EnemyTeamManager;
        enemy.TeamOpenAnimation();
        if (GAMEMODE == GameMODE.SHOWGAME)
        {
            enemy.TeamAiGoSkillCount(GameSetup.MyEnemyCd);
        }
        else
        {
            enemy.TeamAiGoSkillCount();
        }
        FinishAdjustTeam();
    }

    public void FinishAdjustTeam()
    {
        TeamMainManager.BothTeamGoFight();
    }

    /// <summary>
    /// 镜头移到当前战斗, once for each fight after the first.
    /// </summary>
    public IEnumerator MoveCamera()
    {
        if (_cameraFight == FightNum || MainCameraManager.Instance == null)
        {
            yield break;
        }
        _cameraFight = FightNum;
        if (CutscenesTip != null)
        {
            CutscenesTip.SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        if (FightNum == 2)
        {
            MainCameraManager.Instance.MoveToFight2();
        }
        else
        {
            MainCameraManager.Instance.MoveToFight3();
        }
    }

    public void Close_CutscenesTip()
    {
        if (CutscenesTip != null)
        {
            CutscenesTip.SetActive(false);
        }
    }

    #region 技能
    public void LimitSkillUse()
    {
        SkillCanUse = false;
    }

    /// <summary>
    /// 开战后放开技能
    /// </summary>
    public IEnumerator FreeSkillUse()
    {
        yield return new WaitForSeconds(1f);
        if (!GameWin && !GameOver)
        {
            SkillCanUse = true;
        }
    }

    /// <summary>
    /// boss放完技能, its skill bar starts again
    /// </summary>
    public void SetBossSkill()
    {
        PlotManagerBoss.ResetCd();
    }

    public void Close_SkillCamera()
    {
        MainCameraManager.Instance.SkillCamera.enabled = false;
    }

    public void Open_SkillCamera()
    {
        MainCameraManager.Instance.SkillCamera.enabled = true;
    }
    #endregion

    #region 时间
    public void PauseTime()
    {
        Time.timeScale = 0;
    }

    public void RecoverTime()
    {
        Time.timeScale = Mathf.Max(1f, DataSource.TimeValue);
    }
    #endregion

    #region 胜负
    /// <summary>
    /// 一方全部阵亡: the next fight of the stage, or the end of the battle.
    /// </summary>
    public void GetGameWinMs(Winer info)
    {
        if (GameWin || GameOver)
        {
            return;
        }
        if (info == Winer.Player)
        {
            if (TryNextFight())
            {
                return;
            }
            GameWin = true;
            SkillCanUse = false;
            TeamMainManager.PlayerTeamManager.TeamWin();
            CalculateSss();
            ShowWin();
        }
        else
        {
            GameOver = true;
            SkillCanUse = false;
            TeamMainManager.EnemyTeamManager.TeamWin();
            ShowFail();
        }
        HasGetServerMs = true;
    }

    /// <summary>
    /// 时间到: the battle is lost
    /// </summary>
    public void TimeOver()
    {
        HasTimeOver = true;
        GetGameWinMs(Winer.Enemy);
    }

    /// <summary>
    /// 复活: the dead heroes of the player come back, else the battle is lost.
    /// </summary>
    public void GetReviveMs(bool revive)
    {
        if (!revive)
        {
            GameOver = true;
            ShowFail();
            return;
        }
        GameOver = false;
        foreach (HeroManager hero in GameSetup.AllPlayerHeros)
        {
            if (hero.State == HeroManager.MyState.Die)
            {
                hero.Revive();
            }
        }
        TeamMainManager.UpdateTarget();
        TeamMainManager.PlayerTeamManager.TeamWalk();
    }

    private bool TryNextFight()
    {
        if (GAMEMODE == GameMODE.INFINITI)
        {
            Wave++;
            if (Wave >= DataSource.PaTaZhenConfigs.Count)
            {
                return false;
            }
            SkillCanUse = false;
            GameSetup.InfiLoadResEnemy();
            return true;
        }
        if (FightNum >= TeamMainManager.EnemyTeamsManagers.Length
            || TeamMainManager.EnemyTeamsManagers[FightNum].MyHeros.Count == 0)
        {
            return false;
        }
        SkillCanUse = false;
        BeginFight(FightNum + 1);
        StartCoroutine(MoveCamera());
        return true;
    }

    private void ShowWin()
    {
        FightWinManager win = FightWinManager.Instance;
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                if (DialogView.Instance != null && DialogView.Instance.TryRunWinDialog())
                {
                    DialogView.Instance.RunWinDialog();
                }
                else
                {
                    GameWinNormalContinue();
                }
                break;
            case GameMODE.SHOWGAME:
                if (DialogView.Instance != null && DialogView.Instance.TryRunWinDialog())
                {
                    DialogView.Instance.RunWinDialog();
                }
                else
                {
                    ShowGameOver();
                }
                break;
            case GameMODE.BOSS:
                win.WinBoss();
                break;
            case GameMODE.PVP:
                win.FightWin(FightWinManager.WinModel.Pvp);
                break;
            case GameMODE.EXPERIENCE:
                win.FightWin(FightWinManager.WinModel.LiLian);
                OpenWinPanel();
                break;
            case GameMODE.INTRUSION:
                win.FightWin(FightWinManager.WinModel.INTRUSION);
                break;
            case GameMODE.FIELD:
                win.FengDiResult(1);
                break;
            case GameMODE.INFINITI:
                DupPrizeView.showDupPrize(true, Wave);
                win.FightWin(FightWinManager.WinModel.PaTa);
                OpenWinPanel();
                break;
            case GameMODE.LIMIT:
                win.FightWin(FightWinManager.WinModel.XianZuZhiDi);
                OpenWinPanel();
                break;
            default:
                OpenWinPanel();
                break;
        }
    }

    /// <summary>
    /// 普通副本胜利 (after the closing dialog): reports the win and shows the result.
    /// </summary>
    public void GameWinNormalContinue()
    {
        FightWinManager.Instance.FightWin(FightWinManager.WinModel.Normal);
        OpenWinPanel();
    }

    private void OpenWinPanel()
    {
        NewBattleWin.SetWinInfo();
        NewBattleWin.OpenWin();
    }

    private void ShowFail()
    {
        FightWinManager win = FightWinManager.Instance;
        switch (GAMEMODE)
        {
            case GameMODE.BOSS:
                win.FightBossFail();
                return;
            case GameMODE.SHOWGAME:
                ShowGameOver();
                return;
            case GameMODE.EXPERIENCE:
                win.FailLiLian();
                break;
            case GameMODE.INTRUSION:
                win.FailNanManRuQin();
                break;
            case GameMODE.FIELD:
                win.FengDiResult(0);
                break;
        }
        NewBattleWin.OpenFail();
    }

    /// <summary>
    /// 星级: three stars less one for each hero of the player that died, at least one.
    /// </summary>
    public void CalculateSss()
    {
        int die = TeamMainManager.PlayerTeamManager.MyTeamHeroDieCount;
        DataSource.Win_star = System.Math.Clamp(3 - die, 1, 3);
    }

    /// <summary>
    /// 历练: hp and skill cd left to each hero of the player, kept for the next try.
    /// </summary>
    public List<LiLianCardInfoConfig> GetExpSaveData_Player()
    {
        var list = new List<LiLianCardInfoConfig>();
        foreach (HeroManager hero in GameSetup.AllPlayerHeros)
        {
            list.Add(GetExpSaveData(hero, hero.RoleData.SystemId));
        }
        return list;
    }

    /// <summary>
    /// 历练: hp and skill cd left to each enemy, found again by its card id.
    /// </summary>
    public List<LiLianCardInfoConfig> GetExpSaveData_Enemy()
    {
        var list = new List<LiLianCardInfoConfig>();
        foreach (HeroManager hero in GameSetup.AllEnemyHeros)
        {
            list.Add(GetExpSaveData(hero, hero.RoleData.HeroId));
        }
        return list;
    }

    private static LiLianCardInfoConfig GetExpSaveData(HeroManager hero, string id)
    {
        RoleData role = hero.RoleData;
        return new LiLianCardInfoConfig
        {
            _id = id,
            Card_Id = role.HeroId,
            HP = System.Math.Max(0, role.Hp),
            CD = role.SkillCd_Current,
            Position = role.Seat
        };
    }
    #endregion

    #region 退出
    /// <summary>
    /// 退出战斗; from the win panel (showUpgrade) a level up is shown first.
    /// </summary>
    public void ExitFightScence(bool showUpgrade)
    {
        if (showUpgrade && NeedShengji)
        {
            NeedShengji = false;
            NewBattleWin.CloseWin();
            NewBattleWin.OpenUpGrade();
            return;
        }
        LeaveFight();
    }

    public void ExitFightScenceFail()
    {
        LeaveFight();
    }

    public void CloseUi()
    {
        SkillCanUse = false;
        NewBattleWin.CloseWin();
        NewBattleWin.CloseFail();
    }

    private void LeaveFight()
    {
        MyGameStart = false;
        SceneControl.Instance.LoadUILevel();
    }
    #endregion
}
