/*
 * Holds the effect routines a skill or attack can trigger, each taking the same four arguments:
 * the acting hero, the data manager, a role's data and the target list. Awake stores the component
 * in a static field, exposing these routines through SkillItem.Instance. The normal-attack
 * routines roll a percentage per target against the owner's element odds and skip targets that are
 * immune or already carry that debuff. The skill routines add their element buff to each target
 * without a roll. SkillTool supplies durations and BuffSystem adds the buffs.
 */
using System.Collections.Generic;
using UnityEngine;
using SampleClassLibrary;
using utilities;

/// <summary>
///  <技能伤害>
/// </summary>
/// 
public class SkillItem : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several instances wake, the last one replaces the others.
    /// </summary>
    public static SkillItem Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Fits the shared four-argument shape but has no effect.
    /// </summary>
    private void DoNone(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
    }

    /// <summary>
    /// 机制
    /// </summary>
    public void AtkXiXue(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals the owner by the XiXue value of the passed roleData, then adds an EffectHp buff
        // with argument 0.
        SkillTool.HpRecover(owner, roleData.XiXue,null);

        BuffSystem.AddBuff_EffectHp(owner, 0);

    }

    /// <summary>
    /// 普攻
    /// </summary>
    public void AddAttackBuffIce(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // With no targets there is nothing to roll against.
        if (targetList == null || targetList.Count == 0)
        {
            return;
        }
        int a = owner.RoleData.OddsIce;

        foreach (var enemy in targetList)
        {
            // Immune or already-frozen targets are skipped before any random number is drawn.
            if (!enemy.RoleData.CanFrozen || enemy.RoleData.HasDebuffIce)
                continue;

            // Next(100) yields 0 to 99, so y < a holds for a of the 100 values: odds 30 give a 30%
            // chance, odds 0 never freeze and odds 100 or more always freeze.
            int y = DataSource.RandomValue.Next(100);
            if (y < a)
            {
                BuffSystem.AddBuff_Ice(enemy, SkillTool.GetIceTime(owner));
            }
        }
    }

    /// <summary>
    /// 普攻
    /// </summary>
    public void AddAttackBuffFire(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (targetList == null || targetList.Count == 0)
        {
            return;
        }
        // Same per-target roll as the ice routine, using the owner's fire odds.
        int a = owner.RoleData.OddsFire;

        foreach (var enemy in targetList)
        {
            if (!enemy.RoleData.CanFired || enemy.RoleData.HasDebuffFire)
                continue;

            int y = DataSource.RandomValue.Next(100);

            if (y < a)
            {
                BuffSystem.AddBuff_Fire(enemy, SkillTool.GetIceTime(owner));
            }
        }
    }

    /// <summary>
    /// 普攻
    /// </summary>
    public void AddAttackBuffThunder(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (targetList == null || targetList.Count == 0)
        {
            return;
        }
        // Same per-target roll as the ice routine, using the owner's thunder odds.
        int a = owner.RoleData.OddsThunder;

        foreach (var enemy in targetList)
        {
            if (!enemy.RoleData.CanThundered || enemy.RoleData.HasDebuffThnder)
                continue;

            int y = DataSource.RandomValue.Next(100);

            if (y < a)
            {
                BuffSystem.AddBuff_Thunder(enemy, SkillTool.GetIceTime(owner));
            }
        }
    }

    /// <summary>
    /// 普攻
    /// </summary>
    public void AddAttackBuffPoison(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (targetList == null || targetList.Count == 0)
        {
            return;
        }
        // Same per-target roll as the ice routine, using the owner's poison odds.
        int a = owner.RoleData.OddsPoison;

        foreach (var enemy in targetList)
        {
            if (!enemy.RoleData.CanPoisoned || enemy.RoleData.HasDebuffPoinson)
                continue;

            int y = DataSource.RandomValue.Next(100);

            if (y < a)
            {
                BuffSystem.AddBuff_Poinson(enemy, SkillTool.GetIceTime(owner));
            }
        }
    }

    /// <summary>
    /// Walks the targets from last to first, freezing each with the owner's ice duration. An empty
    /// list adds nothing, and a null list throws.
    /// </summary>
    public void AddSkillBuffIce(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Ice(targetList[i], SkillTool.GetIceTime(owner));
        }
    }

    public void AddSkillBuffPoison(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            // Duration comes from the owner's poison time.
            BuffSystem.AddBuff_Poinson(targetList[i], SkillTool.GetPoisonTime(owner));
        }
    }

    public void AddSkillBuffThunder(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            // Duration comes from the owner's thunder time.
            BuffSystem.AddBuff_Thunder(targetList[i], SkillTool.GetThunderTime(owner));
        }
    }

    public void AddSkillBuffFire(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            // Duration comes from the owner's fire time.
            BuffSystem.AddBuff_Fire(targetList[i], SkillTool.GetFireTime(owner));
        }
    }
}
