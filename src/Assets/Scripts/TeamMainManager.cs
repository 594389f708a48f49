/*
 * Coordinates the player team and three enemy teams during battle. Setup prepares all four teams.
 * SetFight then picks one enemy team as EnemyTeamManager, points each side's CurentEnemyHeros and
 * CurentEnemyTeam at the other, and records the seat 1 and seat 4 heroes on GameManager. The tag
 * and team-string lookups, walking and the skill pause all depend on that pairing. PauseTime and
 * RecoverTime bracket a skill display: they stop and resume team animation and player cooldowns,
 * and outside SHOWGAME a one-second coroutine undoes the pause by itself.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;

/// <summary>
/// 管理队伍的manager
/// </summary>
public class TeamMainManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is valid only after this component has woken.
    /// </summary>
    public static TeamMainManager Instance;
    public MainCameraManager MainCameraManager;
    public GameManager GameManager;
    public Transform ArrowStore;

    public TeamManager PlayerTeamManager;
    public TeamManager EnemyTeamManager;

    public TeamManager EnemyTeamManager1;
    public TeamManager EnemyTeamManager2;
    public TeamManager EnemyTeamManager3;
    /// <summary>
    /// Indexed 0 to 2 by Setup and SetFight, so all three slots must be filled before Setup runs.
    /// </summary>
    public TeamManager[] EnemyTeamsManagers = new TeamManager[3];
    /// <summary>
    /// False while a skill display has paused time. CheckTimeFree reads it to decide whether to
    /// resume.
    /// </summary>
    public bool TimeFree;
    [HideInInspector]
    public float Hight;
    [HideInInspector]
    public float Wide;
    [HideInInspector]
    public float Y;
    [HideInInspector]
    public float Row1Dis;
    [HideInInspector]
    public float Row2Dis;
    [HideInInspector]
    public float ERow1Dis;
    [HideInInspector]
    public float ERow2Dis;
    public int TotalHerosDie;
    /// <summary>
    /// Handle of the running CheckTimeFree coroutine so RecoverTime can stop it; null after
    /// RecoverTime stops it.
    /// </summary>
    private Coroutine checkTimeFreeRoutine;
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Setup()
    {
        // TimeFree starts true so the battle begins unpaused.
        TimeFree = true;
        PlayerTeamManager.Setup();
        EnemyTeamsManagers[0].Setup();
        EnemyTeamsManagers[1].Setup();
        EnemyTeamsManagers[2].Setup();
    }
    /// <summary>
    /// 设置玩家队伍
    /// </summary>
    public void SetupPlayerTeam()
    {
        PlayerTeamManager.Setup();
    }

    public void SetupEnemy1Team()
    {
        EnemyTeamsManagers[0].Setup();
    }

    public void SetupEnemy2Team()
    {
        EnemyTeamsManagers[1].Setup();
    }

    public void SetupEnemy3Team()
    {
        EnemyTeamsManagers[2].Setup();
    }

    /// <summary>
    /// fightNum 1 to 3 selects EnemyTeamsManagers[0] to [2]. Any other value keeps the previous
    /// enemy team and pairing, but energy is still set up.
    /// </summary>
    public void SetFight(int fightNum)
    {

        switch (fightNum)
        {
            case 1:
                EnemyTeamManager = EnemyTeamsManagers[0];
                SetupFight();
                break;
            case 2:
                EnemyTeamManager = EnemyTeamsManagers[1];
                SetupFight();
                break;
            case 3:
                EnemyTeamManager = EnemyTeamsManagers[2];
                SetupFight();
                break;
        }
        EnergyManager.Instance.SetupEnergyValue();
    }
    private void SetupFight()
    {
        // The assignments mirror each other so each team treats the other as its enemy.
        // UpdateTarget runs last because it reads the newly chosen EnemyTeamManager.
        EnemyTeamManager.CurentEnemyHeros = PlayerTeamManager.MyHeros;
        EnemyTeamManager.CurentEnemyTeam = PlayerTeamManager;
        PlayerTeamManager.CurentEnemyHeros = EnemyTeamManager.MyHeros;
        PlayerTeamManager.CurentEnemyTeam = EnemyTeamManager;
        UpdateTarget();
    }

    /// <summary>
    /// 更新目标
    /// </summary>
    public void UpdateTarget()
    {
        //更新玩家1目标
        for (int i = 0; i < PlayerTeamManager.MyHeros.Count; i++)
        {
            // Seat 1 and seat 4 heroes become the GameManager targets. If several heroes share a
            // seat, the last in the list wins, and a missing seat leaves the previous value in
            // place.
            if (PlayerTeamManager.MyHeros[i].RoleData.Seat == 1)
            {
                GameManager.TargetPlayer1 = PlayerTeamManager.MyHeros[i];
            }
            if (PlayerTeamManager.MyHeros[i].RoleData.Seat == 4)
            {
                GameManager.TargetPlayer2 = PlayerTeamManager.MyHeros[i];
            }
        }
        //更新敌方其中一队目标
        for (int j = 0; j < EnemyTeamManager.MyHeros.Count; j++)
        {
            if (EnemyTeamManager.MyHeros[j].RoleData.Seat == 1)
            {
                GameManager.TargetEnemy1 = EnemyTeamManager.MyHeros[j];
            }
            if (EnemyTeamManager.MyHeros[j].RoleData.Seat == 4)
            {
                GameManager.TargetEnemy2 = EnemyTeamManager.MyHeros[j];
            }
        }
    }

    /// <summary>
    /// 获得胜利弹窗
    /// </summary>
    /// <param name="info"></param>
    public void GetTeamOverMs(GameManager.Winer info)
    {
        GameManager.GetGameWinMs(info);
    }

    /// <summary>
    /// 确保动画取消
    /// </summary>
    /// <param name="manager"></param>
    private void EnsureNoerror(TeamManager manager)
    {
        manager.TeamEnsureNoerror();
    }


    /// <summary>
    /// 获得另外队伍的信息
    /// </summary>
    /// <param name="team"></param>
    /// <returns></returns>
    public TeamManager GetOtherTeam(string team)
    {
        // Only the exact string "Player" maps to the enemy team. Any other value, including
        // "Enemy", returns the player team.
        return (team == "Player") ? EnemyTeamManager : PlayerTeamManager;
    }


    /// <summary>
    /// 2支队伍开始行走
    /// </summary>
    public void BothTeamGoFight(string team = "Player")
    {
        // Only a call with "Enemy" is ignored. Any other value starts both teams walking, so if
        // each side calls this, the walk starts once.
        if (team == "Enemy")
        {
            return;
        }
        PlayerTeamManager.TeamWalk();
        EnemyTeamManager.TeamWalk();
    }
    /// <summary>
    /// 获取该gameObject所属对方队伍
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    public TeamManager GetMyEnemyTeam(GameObject owner)
    {
        // Any tag other than "Player" counts as the enemy side.
        return (owner.tag == "Player") ? EnemyTeamManager : PlayerTeamManager;
    }
    /// <summary>
    /// 获取该gameobject所属队伍
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    public TeamManager GetMyTeam(GameObject owner)
    {
        return (owner.tag == "Player") ? PlayerTeamManager : EnemyTeamManager;
    }
    /// <summary>
    /// 开启界面显示
    /// </summary>
    public void SkillShowOn()
    {
        // SkillShowOff reverses these same two steps.
        PauseTime();
        MaskScreenOn();
    }
    /// <summary>
    /// 关闭界面显示
    /// </summary>
    public void SkillShowOff()
    {
        RecoverTime();
        MaskScreenOff();
    }
    public void PauseTime()
    {
        TimeFree = false;
        // Outside SHOWGAME the pause is capped: CheckTimeFree resumes time after one second unless
        // RecoverTime runs first. In SHOWGAME, time stays paused until RecoverTime is called.
        if (GameManager.GAMEMODE != GameManager.GameMODE.SHOWGAME)
        {
            checkTimeFreeRoutine = StartCoroutine(CheckTimeFree());
        }

        // Cleared for the pause and set back at the very end of RecoverTime.
        DataSource.AnimationTimeNor = false;
        // Only player heroes get CdStop; the enemy team only has its animation stopped.
        PlayerTeamManager.TeamStopAnimation();
        for (int i = PlayerTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            PlayerTeamManager.MyHeros[i].CdStop();
        }

        EnemyTeamManager.TeamStopAnimation();

    }
    public void RecoverTime()
    {
        TimeFree = true;
        // Clearing the mask here means a resume triggered by the coroutine also brings the screen
        // back.
        MaskScreenOff();
        if (GameManager.GAMEMODE != GameManager.GameMODE.SHOWGAME)
        {
            // Stops the pending coroutine when recovery comes first, so it cannot call RecoverTime
            // again later.
            if (checkTimeFreeRoutine != null)
            {
                StopCoroutine(checkTimeFreeRoutine);
                checkTimeFreeRoutine = null;
            }
        }

        PlayerTeamManager.TeamRecoverAnimation();
        for (int i = PlayerTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            PlayerTeamManager.MyHeros[i].CdContinue();
        }
        EnemyTeamManager.TeamRecoverAnimation();
        DataSource.AnimationTimeNor = true;
    }
    /// <summary>
    /// 检查被锁定是否
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckTimeFree()
    {
        // Waits one second, then resumes only if nothing has resumed time in the meantime.
        yield return new WaitForSeconds(1);
        if (!TimeFree)
        {
            RecoverTime();
        }
    }
    /// <summary>
    /// 归属屏幕暗
    /// </summary>
    private void MaskScreenOn()
    {
        MainCameraManager.MaskScreenOn();
    }
    private void MaskScreenOff()
    {
        MainCameraManager.MaskScreenOff();
    }

    /// <summary>
    /// 切换高亮层
    /// </summary>
    /// <param name="ob"></param>
    /// <param name="b"></param>
    public void MakeHightLine(GameObject ob, bool b)
    {
        // Sets the whole layer value, so whatever layer the object had before is replaced by one
        // of these two.
        ob.layer = b ? 14 : 10;
    }




}
