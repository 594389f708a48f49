/*
 * Applies status effects to a HeroManager by spawning named effects from the Breed pools and
 * handing the target to the BuffHit or Buff component on the spawned object. The ice, fire,
 * thunder and poison debuffs share one path: a Try check that may refuse the target, clearing any
 * debuffs RoleData reports, spawning the effect with the base duration from DataSource added, then
 * a sound. Positive buffs and shields skip those checks and spawn at once with the caller's
 * duration. Debuff state lives on target.RoleData as per-kind flags plus stored Buff references,
 * which the ClearBuff_* helpers reset together.
 */
using UnityEngine;

public class BuffSystem : MonoBehaviour
{



    //添加冰冻效果
    public static void AddBuff_Ice(HeroManager target, int durationTime=0)
    {
        // A refusal (dead target, Skill state, unfreezable, or a passed immunity roll) ends the
        // call with no effect and no sound.
        if (!TryAddBuff_Ice(target))
        {
            return;
        }
        
        // Existing debuffs are cleared first, so a new one replaces rather than stacks with
        // whatever RoleData reports.
        if (CheckHasDeBuff(target))
        {
            ClearBuff(target);
        }

        // Ice uses two pooled objects: IceHit for the hit visual and BuffIce carrying the timed
        // Buff.
        GetEffect_Ice(target);
        // durationTime is added on top of DataSource.IceDuration, so the default 0 gives the base
        // duration alone and 2 gives the base plus 2.
        CreatBuff_Ice(target, durationTime+DataSource.IceDuration);
        AudioController.Play("Skill_13_冰霜", AudioTool.soundVolume, 0f, 0f);
    }
    //添加护盾效果
    public static GameObject AddBuff_Shield(HeroManager target, int durationTime = 0)
    {
        // Returns the spawned Shield object to the caller; durationTime goes through as given,
        // with no DataSource base added.
        return CreatBuff_Shield(target, durationTime);
    }
    //添加雷击效果
    public static void AddBuff_Thunder(HeroManager target, int durationTime=0)
    {
        if (!TryAddBuff_Thunder(target))
        {
            return;
        }
        
        if (CheckHasDeBuff(target))
        {
            ClearBuff(target);
        }

        // The thunder duration is durationTime plus DataSource.ThunderDaration. One spawned object
        // carries both the hit visual and the timed Buff, so both receive the same length.
        GetEffect_Thunder(target, durationTime+DataSource.ThunderDaration);
        AudioController.Play("Skill_12_雷鸣", AudioTool.soundVolume, 0f, 0f);
    }
    //添加火烧效果
    public static void AddBuff_Fire(HeroManager target, int durationTime=0)
    {
        if (!TryAddBuff_Fire(target))
        {
            return;
        }
      
        if (CheckHasDeBuff(target))
        {
            ClearBuff(target);
        }

        // Fire follows the thunder pattern, with DataSource.FireDuration as its base.
        GetEffect_Fire(target, durationTime+DataSource.FireDuration);
        AudioController.Play("Skill_04_燃烧", AudioTool.soundVolume, 0f, 0f);
    }
    //添加中毒效果
    public static void AddBuff_Poinson(HeroManager target, int durationTime=0)
    {
        if (!TryAddBuff_Poinson(target))
        {
            return;
        }
      
        if (CheckHasDeBuff(target))
        {
            ClearBuff(target);
        }

        // Poison uses DataSource.PosionDuration as its base length.
        GetEffect_Poinson(target, durationTime + DataSource.PosionDuration);
        AudioController.Play("Skill_05_洪水", AudioTool.soundVolume, 0f, 0f);
    }
    //添加恢复生命值
    public static void AddBuff_EffectHp(HeroManager target, int durationTime = 0)
    {
        // durationTime is not used here; the heal is always started with the fixed value 1 in
        // GetEffect_HpRecover.
        GetEffect_HpRecover(target);
        AudioController.Play("Skill_03_恢复", AudioTool.soundVolume, 0f, 0f);
    }
    //添加攻击力Buff
    public static void AddBuff_AtkUp(HeroManager target, int durationTime = 0)
    {
        // From here on the stat and shield buffs pass durationTime unchanged, so their length
        // comes wholly from the caller and is 0 by default.
        GetEffect_AtkUp(target, durationTime);
    }
    //添加当前生命值Buff
    public static void AddHpCurrent(HeroManager target, int durationTime = 0)
    {
        GetHpCurrent(target, durationTime);
    }
    //添加暴击Buff
    public static void AddCritical(HeroManager target, int durationTime = 0)
    {
        GetCritical(target, durationTime);
    }
    //添加防御力Buff
    public static void AddCurtailDamage(HeroManager target, int durationTime = 0)
    {
        GetCurtailDamage(target, durationTime);
    }
    //添加寒冰Buff
    public static void AddIceBuff(HeroManager target, int durationTime = 0)
    {
        GetIceBuff(target, durationTime);
    }
    //添加死神Buff
    public static void AddDeath(HeroManager target, int durationTime = 0)
    {
        GetDeath(target, durationTime);
    }
    //添加攻击速度Buff
    public static void AddAtkSpeed(HeroManager target, int durationTime = 0)
    {
        GetAtkSpeed(target, durationTime);
    }
    //添加护盾——混沌
    public static void AddHunDun(HeroManager target, int durationTime = 0)
    {
        GetHunDun(target, durationTime);
    }
    //添加护盾——麒麟
    public static void AddQiLin(HeroManager target, int durationTime = 0)
    {
        GetQiLin(target, durationTime);
    }
    //添加护盾——青龙
    public static void AddQingLong(HeroManager target, int durationTime = 0)
    {
        GetQingLong(target, durationTime);
    }
    //添加护盾——穷奇
    public static void AddQiongQi(HeroManager target, int durationTime = 0)
    {
        GetQiongQi(target, durationTime);
    }
    //添加护盾——饕餮
    public static void AddTaoTie(HeroManager target, int durationTime = 0)
    {
        GetTaoTie(target, durationTime);
    }
    //添加护盾——玄武
    public static void AddXuanWu(HeroManager target, int durationTime = 0)
    {
        GetXuanWu(target, durationTime);
    }
    //添加护盾——boss保护罩
    public static void AddBossRing(HeroManager target)
    {
        // The boss ring takes no duration at all.
        GetBossRing(target);
    }

    //清除角色身上的负面效果
    public static void ClearBuff(HeroManager target)
    {
        // Each debuff kind is checked and cleared on its own, so any mix of the ice, fire, thunder
        // and poison flags is handled in one call.
        if(CheckHasDeBuff_Ice(target))
        {
            ClearBuff_Ice(target);
        }
        if (CheckHasDeBuff_Fire(target))
        {
            ClearBuff_Fire(target);
        }
        if (CheckHasDeBuff_Thunder(target))
        {
            ClearBuff_Thunder(target);
        }
        if (CheckHasDeBuff_Poison(target))
        {
            ClearBuff_Ponsion(target);
        }

    }

    //产生提升攻击力Buff
    private static void GetEffect_AtkUp(HeroManager target, int durationTime)
    {
        // Stat-buff effects spawn 2 units above the target and 1 unit toward -Z, parented to
        // DataSource.PoolTransform rather than to the hero.
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreAtkUp").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoBuff_AtkUp(target, durationTime);

    }
    //产生当前生命值Buff
    private static void GetHpCurrent(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreHpCurrent").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoHpCurrent(target, durationTime);

    }
    //产生暴击Buff
    private static void GetCritical(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreCritical").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoCritical(target, durationTime);

    }
    //产生防御Buff
    private static void GetCurtailDamage(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreCurtailDamage").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoCurtailDamage(target, durationTime);

    }
    //产生寒冰Buff
    private static void GetIceBuff(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreIceBuff").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoIceBuff(target, durationTime);

    }
    //产生死神Buff
    private static void GetDeath(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreDeath").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoDeath(target, durationTime);

    }
    //产生攻击速度Buff
    private static void GetAtkSpeed(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreAtkSpeed").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoAtkSpeed(target, durationTime);

    }

    //产生混沌Buff
    private static void GetHunDun(HeroManager target, int durationTime)
    {
        // Shield-type buffs spawn at the target's own height instead of 2 units above it like the
        // stat buffs.
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("HunDunBuff").Spawn(_v3OwnerPosition + new Vector3(0, 0, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoHunDunBuff(target, durationTime);

    }
    //产生麒麟Buff
    private static void GetQiLin(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("QiLinBuff").Spawn(_v3OwnerPosition + new Vector3(0, 0, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoQiLinBuff(target, durationTime);

    }
    //产生青龙Buff
    private static void GetQingLong(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("QingLongBuff").Spawn(_v3OwnerPosition + new Vector3(0, 0, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoQingLongBuff(target, durationTime);

    }
    //产生穷奇Buff
    private static void GetQiongQi(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("QiongQiBuff").Spawn(_v3OwnerPosition + new Vector3(0, 0, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoQiongQiBuff(target, durationTime);

    }
    //产生饕餮Buff
    private static void GetTaoTie(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("TaoTieBuff").Spawn(_v3OwnerPosition + new Vector3(0, 0, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoTaoTieBuff(target, durationTime);

    }
    //产生玄武Buff
    private static void GetXuanWu(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("XuanWuBuff").Spawn(_v3OwnerPosition + new Vector3(0, 0, -1f),
                                            Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoXuanWuBuff(target, durationTime);

    }
    //产生保护罩Buff
    private static void GetBossRing(HeroManager target)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        // The ring spawns at offset (0.5, -4, -2) from the hero, and a separate offset of (0.5, 0,
        // 1.5) is handed to GoBossRing.
        GameObject effObj = Breed.instance.Get("BossRing").Spawn(_v3OwnerPosition + new Vector3(0.5f, -4, -2f),
                                            Quaternion.identity, DataSource.PoolTransform, false);
        effObj.GetComponent<BuffHit>().GoBossRing(target, new Vector3(0.5f, 0, 1.5f));

    }

    //产生寒冰效果
    private static void GetEffect_Ice(HeroManager target)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        // Debuff effects get a null parent, unlike the buffs, which use DataSource.PoolTransform.
        GameObject effObj=Breed.instance.Get("IceHit").Spawn(_v3OwnerPosition+new Vector3(0,2.0f,-1f),
                                            Quaternion.identity, null, false);
        // GoHit_Ice receives no target or duration; the timed part of ice lives in CreatBuff_Ice.
        effObj.GetComponent<BuffHit>().GoHit_Ice();
    }
    //产生火烧效果
    private static void GetEffect_Fire(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
       GameObject effObj= Breed.instance.Get("PreFireHit").Spawn(_v3OwnerPosition+new Vector3(0,2.0f,-1f),
                                            Quaternion.identity, null, false);
        effObj.GetComponent<BuffHit>().GoHit_Fire(target,durationTime);
        effObj.GetComponent<Buff>().GoBuff_Fire(target, durationTime);
    }
    //产生雷击效果
    private static void GetEffect_Thunder(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("PreThunderHit").Spawn(_v3OwnerPosition + new Vector3(0, 2.0f, -1f),
                                             Quaternion.identity, null, false);
        effObj.GetComponent<BuffHit>().GoHit_Thunder(target,durationTime);
        effObj.GetComponent<Buff>().GoBuff_Thunder(target, durationTime);

    }
    //产生中毒效果
    private static void GetEffect_Poinson(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        // The poison effect spawns 4 units above the target, higher than the other effects.
        GameObject effObj = Breed.instance.Get("PrePoisonHit").Spawn(_v3OwnerPosition + new Vector3(0, 4f, -1f),
                                             Quaternion.identity, null, false);
        effObj.GetComponent<BuffHit>().GoHit_Poison(target,durationTime);
        effObj.GetComponent<Buff>().GoBuff_Poison(target, durationTime);

    }
    //产生恢复生命值效果
    private static void GetEffect_HpRecover(HeroManager target)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("HpRecover").Spawn(_v3OwnerPosition + new Vector3(0, 0, -1f),
                                             Quaternion.identity, null, false);
        // The cure Buff is always given the fixed value 1.
        effObj.GetComponent<Buff>().GoBuff_Cure(target, 1);

    }

    //产生冰冻BUff
    private static void CreatBuff_Ice(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        GameObject effObj = Breed.instance.Get("BuffIce").Spawn(_v3OwnerPosition + new Vector3(0,0,-1f),
                                             Quaternion.identity, null, false);
        effObj.GetComponent<Buff>().GoBuff_Ice(target,durationTime);
    }
    //产生护盾BUff
    private static GameObject CreatBuff_Shield(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
        // The shield sits 3 units toward -Z, further than the 1 unit used by the other effects.
        GameObject effObj = Breed.instance.Get("Shield").Spawn(_v3OwnerPosition + new Vector3(0,0,-3f),
                                             Quaternion.identity, null, false);
        effObj.GetComponent<Buff>().GoBuff_Shield(target, durationTime);
        return effObj;
    }
    //产生灼烧BUff
    private static void CreatBuff_Fire(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
    }
    //产生雷击BUff
    private static void CreatBuff_Thunder(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
    }
    //产生中毒BUff
    private static void CreatBuff_Poinson(HeroManager target, int durationTime)
    {
        Vector3 _v3OwnerPosition = target.Transform.position;
    }
    //尝试增加冰冻效果
    private static bool TryAddBuff_Ice(HeroManager target)
    {
        // A dead hero cannot gain any debuff; each Try method checks this first.
        if (SkillTool.CheckHeroDie(target))
        {
            return false;
        }
      
        // Ice alone is also refused while the hero is in the Skill state.
        if (target.State == HeroManager.MyState.Skill)
        {
            return false;
        }
        if (!target.RoleData.CanFrozen)
        {
            return false;
        }
        // With ints, Random.Range excludes its upper bound, so num runs from 0 to 100. With
        // OddsImmuneIce 30, rolls 0 to 29 resist, 30 of 101 outcomes. A value of 0 never resists
        // and 101 or more always does.
        int num = Random.Range(0, 100 + 1);
        if (num <target.RoleData.OddsImmuneIce)
        {
            return false;
        }
        return true;
    }
    //尝试增加火烧效果
    private static bool TryAddBuff_Fire(HeroManager target)
    {
        if (SkillTool.CheckHeroDie(target))
        {
            return false;
        }
        if (!target.RoleData.CanFired)
        {
            return false;
        }
        int num = Random.Range(0, 100 + 1);
        // This is the same 0 to 100 roll as ice, checked against OddsImmuneFire; fire has no
        // Skill-state check.
        if (num <target.RoleData.OddsImmuneFire)
        {
            return false;
        }
        return true;
    }
    //尝试增加雷击效果
    private static bool TryAddBuff_Thunder(HeroManager target)
    {
        if (SkillTool.CheckHeroDie(target))
        {
            return false;
        }
        if (!target.RoleData.CanThundered)
        {
            return false;
        }

        // The thunder roll is checked against OddsImmuneThunder in the same way.
        int num = Random.Range(0, 100 + 1);
        if (num < target.RoleData.OddsImmuneThunder)
        {
            return false;
        }
        return true;
    }
    //尝试增加中毒
    private static bool TryAddBuff_Poinson(HeroManager target)
    {
        if (SkillTool.CheckHeroDie(target))
        {
            return false;
        }
        if (!target.RoleData.CanPoisoned)
        {
            return false;
        }
        int num = Random.Range(0, 100 + 1);
        // The poison roll is checked against OddsImmunePoison in the same way.
        if (num < target.RoleData.OddsImmunePoison)
        {
            return false;
        }
        return true;
    }

    //查看角色已有的负面效果
    private static bool CheckHasDeBuff(HeroManager target)
    {
        // HasDebuff is a single flag separate from the four per-kind flags; the AddBuff_* debuff
        // methods call ClearBuff only when it is set.
        return target.RoleData.HasDebuff;
    }
    private static bool CheckHasDeBuff_Ice(HeroManager target)
    {
        return target.RoleData.HasDebuffIce;
    }
    private static bool CheckHasDeBuff_Fire(HeroManager target)
    {
        return target.RoleData.HasDebuffFire;
    }
    private static bool CheckHasDeBuff_Thunder(HeroManager target)
    {
        return target.RoleData.HasDebuffThnder;
    }
    private static bool CheckHasDeBuff_Poison(HeroManager target)
    {
        return target.RoleData.HasDebuffPoinson;
    }

    //清除角色异常状态
    private static void ClearBuff_Ice(HeroManager target)
    {
        // While a per-kind flag is true, its matching reference must be set, because the stored
        // Buff is called before being nulled. Each clear leaves the flag false and the reference
        // null.
        target.RoleData.HasDebuffIce = false;
        target.RoleData.DebuffIce.ClearBuff_Ice(target);
        target.RoleData.DebuffIce = null;
    }
    private static void ClearBuff_Fire(HeroManager target)
    {
        target.RoleData.HasDebuffFire = false;
        // The stored fire Buff ends its own effect on the target before the reference is dropped.
        target.RoleData.DebuffFire.ClearBuff_Fire(target);
        target.RoleData.DebuffFire = null;
    }
    private static void ClearBuff_Thunder(HeroManager target)
    {
        target.RoleData.HasDebuffThnder = false;
        target.RoleData.DebuffThunder.ClearBuff_Thunder(target);
        target.RoleData.DebuffThunder = null;
    }
    private static void ClearBuff_Ponsion(HeroManager target)
    {
        target.RoleData.HasDebuffPoinson = false;
        target.RoleData.DebuffPoint.ClearBuff_Poison(target);
        target.RoleData.DebuffPoint = null;
    }



}
