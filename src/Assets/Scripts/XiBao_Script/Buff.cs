using System.Collections;
using UnityEngine;

/// <summary>
/// A lasting state on a hero, carried by the effect object that shows it. Burn and poison hurt the
/// hero each second, paralysis slows its attacks, ice freezes it; the shield lasts its time (or
/// until its points are used), the cure shows once. At the end the hero's state is cleared and
/// the object goes back to its pool.
/// </summary>
public class Buff : MonoBehaviour
{
    private string _poolName;
    private HeroManager _target;
    private bool _debuff;

    //灼烧: 每秒损失当前生命的 FireValue%
    public void GoBuff_Fire(HeroManager target, int durationTime)
    {
        Begin(target, "PreFireHit", true);
        target.RoleData.HasDebuffFire = true;
        target.RoleData.DebuffFire = this;
        StartCoroutine(Last(durationTime,
            () => SkillTool.DamageBuff(target, SkillTool.GetMakeHpCurrentDamage(target, DataSource.FireValue)),
            () =>
            {
                target.RoleData.HasDebuffFire = false;
                target.RoleData.DebuffFire = null;
            }));
    }

    //麻痹: 攻击速度降低 ThunderValue%
    public void GoBuff_Thunder(HeroManager target, int durationTime)
    {
        Begin(target, "PreThunderHit", true);
        target.RoleData.HasDebuffThnder = true;
        target.RoleData.DebuffThunder = this;
        SkillTool.ATKS_Change(target, -DataSource.ThunderValue);
        StartCoroutine(Last(durationTime, null, () =>
        {
            SkillTool.ATKS_Change(target, DataSource.ThunderValue);
            target.RoleData.HasDebuffThnder = false;
            target.RoleData.DebuffThunder = null;
        }));
    }

    //中毒: 持续时间内共损失最大生命的 PoisonValue%
    public void GoBuff_Poison(HeroManager target, int durationTime)
    {
        Begin(target, "PrePoisonHit", true);
        target.RoleData.HasDebuffPoinson = true;
        target.RoleData.DebuffPoint = this;
        int damage = SkillTool.GetMakeHpMaxDamage(target, DataSource.PoisonValue) / System.Math.Max(1, durationTime);
        StartCoroutine(Last(durationTime, () => SkillTool.DamageBuff(target, damage), () =>
        {
            target.RoleData.HasDebuffPoinson = false;
            target.RoleData.DebuffPoint = null;
        }));
    }

    //冰冻: 停止行动
    public void GoBuff_Ice(HeroManager target, int durationTime)
    {
        Begin(target, "BuffIce", true);
        target.RoleData.HasDebuffIce = true;
        target.RoleData.DebuffIce = this;
        SkillTool.Freeze(target);
        StartCoroutine(Last(durationTime, null, () =>
        {
            target.RoleData.HasDebuffIce = false;
            target.RoleData.DebuffIce = null;
            SkillTool.RecoverFreeze(target);
        }));
    }

    //护盾: 时间到后护盾值清零
    public void GoBuff_Shield(HeroManager target, int durationTime)
    {
        Begin(target, "Shield", false);
        if (durationTime > 0)
        {
            StartCoroutine(Last(durationTime, null, () => target.RoleData.Shield = 0));
        }
    }

    //治疗效果
    public void GoBuff_Cure(HeroManager target, int durationTime)
    {
        Begin(target, "HpRecover", false);
        StartCoroutine(Last(durationTime, null, null));
    }

    public void EndBuff_Shield(HeroManager target)
    {
        Stop();
    }

    public void ClearBuff_Fire(HeroManager target)
    {
        Stop();
    }

    public void ClearBuff_Thunder(HeroManager target)
    {
        SkillTool.ATKS_Change(target, DataSource.ThunderValue);
        Stop();
    }

    public void ClearBuff_Poison(HeroManager target)
    {
        Stop();
    }

    public void ClearBuff_Ice(HeroManager target)
    {
        SkillTool.RecoverFreeze(target);
        Stop();
    }

    private void Begin(HeroManager target, string poolName, bool debuff)
    {
        StopAllCoroutines();
        _target = target;
        _poolName = poolName;
        _debuff = debuff;
        transform.parent = target.Transform;
        if (debuff)
        {
            target.RoleData.HasDebuff = true;
        }
    }

    /// <summary>
    /// Counts the seconds of the state (not while the battle is paused), calling tick each second,
    /// then end, and returns the object.
    /// </summary>
    private IEnumerator Last(int seconds, System.Action tick, System.Action end)
    {
        int count = 0;
        while (count < seconds)
        {
            yield return new WaitForSeconds(1f);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            count++;
            if (SkillTool.CheckHeroDie(_target))
            {
                break;
            }
            if (tick != null)
            {
                tick();
            }
        }
        if (end != null)
        {
            end();
        }
        if (_debuff)
        {
            _target.RoleData.HasDebuff = false;
        }
        ReturnToPool();
    }

    private void Stop()
    {
        StopAllCoroutines();
        ReturnToPool();
    }

    private void ReturnToPool()
    {
        if (gameObject.activeSelf)
        {
            Breed.Instance().Get(_poolName).Unspawn(gameObject);
        }
    }
}
