/*
 * Uses skills automatically for heroes that are not tagged Player and have no passive skill. A
 * coroutine adds one to a counter each second, and once the counter reaches the cooldown and the
 * hero can act, it sets the Skill state. It then resets the counter and restarts counting one
 * second later. Counting pauses while DataSource.AnimationTimeNor is false. If this hero is the
 * current boss, the boss cooldown UI is stopped, resumed and fed the count. AiCdUp and AiCdDown
 * shift the counter by a percentage of the cooldown, and StopCd and ContinueCd halt or restart it,
 * handing passive heroes to RoleData.
 */
using UnityEngine;
using System.Collections;
using Jsonland;
using System.Collections.Generic;
using System;

public class HeroAiManager : MonoBehaviour 
{
    public HeroManager HeroManager;
    public RoleData RoleData;
    public SkillManager SkillManager;
    public int SkillCD;

    /// <summary>
    /// Seconds counted since the last reset. It can exceed SkillCD when AiCdUp pushes it past the
    /// cooldown.
    /// </summary>
    public int SkillCdCount;
    public bool IsBeiDongSkill=false;
    public GameObject GameObject;
    /// <summary>
    /// Set while ticks are paused, so that the boss UI is resumed once on the first counted tick
    /// after the pause.
    /// </summary>
    private bool _bwait;

    /// <summary>
    /// Replaces any inspector-assigned references with the components found on this same object.
    /// </summary>
    private void Awake() 
    {
        GameObject = this.gameObject;
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
        SkillManager = GetComponent<SkillManager>();
    }
	
    public void Setup()
    {
        if (RoleData.IsBeiDongSkill==1)
        {
            IsBeiDongSkill = true;
        }
    }

    public void SkillCountGo()
    {
        if (IsBeiDongSkill)
        {
            return;//开始就是被动觉醒不走ai
        }
        if (GameObject.CompareTag("Player"))
        {
            return;//主角不走ai
        }

        // The cooldown is read only here, so a later change to SkillCD_Use takes effect at the
        // next restart.
        SkillCD = RoleData.SkillCD_Use;
        SkillCdCount = 0;

        // Stopping first keeps two loops from both adding to the counter every second.
        this.StopAllCoroutines();
        if (HeroManager.State == HeroManager.MyState.Die)
            return;

        StartCoroutine(SkillCount());
	}
	
    IEnumerator SkillCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // While this is false, the second passes without counting, so the cooldown freezes.
            if (DataSource.AnimationTimeNor==false)
            {
                _bwait = true;

                /*boss战*/
                if (DataSource.Boss!=null&&DataSource.Boss.RoleData.HeroId==HeroManager.RoleData.HeroId)
                {
                    HeroManager.GameManager.PlotManagerBoss.StopCd();
                }
                continue;
            }

            if (_bwait)
            {
                if (DataSource.Boss != null && DataSource.Boss.RoleData.HeroId == HeroManager.RoleData.HeroId)
                {
                    HeroManager.GameManager.PlotManagerBoss.CD_Continue();
                }
                _bwait = false;
            }

            // Ends the loop for good; counting only restarts through SkillCountGo or ContinueCd.
            if (HeroManager.State == HeroManager.MyState.Die || HeroManager.GameManager.GameOver)
                yield break;

            SkillCdCount += 1;

            /*boss战*/
            if (DataSource.Boss!=null&&DataSource.Boss.RoleData.HeroId==HeroManager.RoleData.HeroId)
            {
                PlotManagerBossCd.Instance.CdCount = SkillCdCount;
            }

            // The shown value is capped at the cooldown; for example, a count of 7 with
            // SkillCD_Use 5 shows 5.
            HeroManager.RoleData.SkillCd_Current = Math.Min(SkillCdCount, HeroManager.RoleData.SkillCD_Use);
			
            // If the cooldown is reached but TryUseSkill fails, the loop keeps counting and
            // retries each second.
            if (SkillCdCount >= SkillCD && TryUseSkill())
            {
                UseSkill();
                yield break;
            }

        }

    }

    bool TryUseSkill()
    {
        if (DataSource.AnimationTimeNor == false || HeroManager.RoleData.HasDebuffIce == true)
            return false;
        // The skill fires only while the skeleton animation runs faster than 0.2 in either
        // direction, so a nearly frozen hero waits.
        if (Math.Abs(HeroManager.MySkeletonAnimation.timeScale) > 0.2f)
            return true;
        return false;
    }

    void UseSkill()
    {
        Debug.Log("[dalnotor:r]Ai UseSkill");

        if (HeroManager.State == HeroManager.MyState.Die)
            return;
        
        HeroManager.State = HeroManager.MyState.Skill;
        Reset();
        // Called by name one second later. SkillCountGo then sets the counter to zero again and
        // starts a new loop.
        Invoke("Wati_SkillCountAgain", 1f);
    }

    void Reset()
    {
        SkillCdCount = 0;
    }

    void Wati_SkillCountAgain()
    {
        if (HeroManager.State == HeroManager.MyState.Die)
            return;

        /*boss战技能值*/
        if (DataSource.Boss!=null&&DataSource.Boss.RoleData.HeroId == HeroManager.RoleData.HeroId)
        {
            HeroManager.GameManager.SetBossSkill();
        }

        SkillCountGo();
    }

    //技能cd变化计算
    public void AiCdUp(int point)
    {

        // Rounds to the nearest whole number, with halves going to the even neighbour; for
        // example, point 20 with SkillCD 10 adds 2, and point 25 gives 2.5, which also adds 2.
        float pointF = point * 0.01f;
        float t2 = SkillCD*pointF;
        SkillCdCount += (int)Math.Round(t2);

        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            HeroManager.GameManager.PlotManagerBoss.SkillCdUpSpeed(point);
        }
    }

    public void AiCdDown(int point)//减
    {
        float pointF = point * 0.01f;
        float t2 = SkillCD * pointF;

        // Drops the fraction instead of rounding and never goes below zero; for example, point 25
        // with SkillCD 10 removes 2 seconds.
        SkillCdCount = Math.Max(0, SkillCdCount-(int)t2);

        /*boss战*/
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS||GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            if (DataSource.Boss==null)
            {
                return;
            }
            if (DataSource.Boss.RoleData.HeroId==HeroManager.RoleData.HeroId)
            {
                HeroManager.GameManager.PlotManagerBoss.SkillCdDelay(point);
            }
        }
    }

    //觉醒停止
    public void StopCd()
    {
        // Passive heroes count through RoleData rather than through this coroutine.
        if (RoleData.IsBeiDongSkill == 1)
        {
            RoleData.StopJueXingCount();
        }
        else
        {
            this.StopAllCoroutines();

            /*boss战停止ui动画*/
            HeroManager.GameManager.PlotManagerBoss.StopCd();
        }
    }

    public void ContinueCd()
    {
        if (RoleData.IsBeiDongSkill == 1)
        {
            RoleData.OpenJueXingCount();
        }
        else
        {
            // Unlike SkillCountGo, this restarts the loop without zeroing SkillCdCount, so
            // progress toward the skill is kept.
            this.StopAllCoroutines();

            if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS || GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
            {
                if (DataSource.Boss != null && DataSource.Boss.RoleData.HeroId == HeroManager.RoleData.HeroId)
                {
                    HeroManager.GameManager.PlotManagerBoss.StopCd();
                }
            }

            StartCoroutine(SkillCount());

            if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS || GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
            {
                if (DataSource.Boss == null)
                {
                    return;
                }
                if (DataSource.Boss.RoleData.HeroId == HeroManager.RoleData.HeroId)
                {
                    HeroManager.GameManager.PlotManagerBoss.CD_Continue();
                }
            }
        }
    }
}
