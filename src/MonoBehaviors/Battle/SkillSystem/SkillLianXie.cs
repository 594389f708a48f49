/*
 * Applies the LianXie bonuses configured for a hero. LianxieAllInOne looks up the owner's
 * LianXieSkillConfig list by name and keeps the entries whose partner name differs from the owner.
 * For each kept entry it checks whether a hero with that partner name is on the owner's team. When
 * the partner is present, GetDelegate maps the entry's effect type to a buff coroutine, which runs
 * on this component and changes the owner's own stats, subscribes handlers to the owner's
 * DataManager events, or starts a periodic heal. Setup must run before any effect that subscribes
 * a SkillItem handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillLianXie : MonoBehaviour
{
    /// <summary>
    /// Shared shape of every buff coroutine. value is the first config value and value2 the second,
    /// widened to float. show asks the effect to display its label after a delay, but only some
    /// effects read it.
    /// </summary>
    private delegate IEnumerator BuffDelegate(HeroManager owner, int value, bool show = false, float value2 = 0);
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;
    /// <summary>
    /// Filled by Setup from the same GameObject. Xixue and the AtkAdd effects subscribe its methods
    /// to the owner's CheckAfterHitEnemy event, so it must be set before those run.
    /// </summary>
    public SkillItem SkillItem;

    /// <summary>
    /// Returns LianxieAllInOne in the same four-argument shape as Skill, so a caller can invoke it
    /// like any other skill action.
    /// </summary>
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetLianXieJiNeng(HeroManager o)
    {
        System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> action = LianxieAllInOne;
        return action;
    }

    public void Setup()
    {
        SkillItem = gameObject.GetComponent<SkillItem>();
    }

    /// <summary>
    /// A match anywhere on the team, even several matches, starts the buff once. The buff is
    /// applied to the owner, not to the partner that was found. With no match nothing starts.
    /// </summary>
    private void SetLianXieHero(HeroManager owner, string hero1, BuffDelegate buff, int value, int value2)
    {
        List<HeroManager> aliveTeam = owner.RoleData.Team.MyHeros;
        bool find = false;
        for (int i = 0; i < aliveTeam.Count; i++)
        {
            if (aliveTeam[i].RoleData.Name == hero1)
            {
                find = true;
            }
        }

        if (find)
        {
            // show is passed as true here, so effects that read it show their label 1.5 seconds
            // after the stat change.
            StartCoroutine(buff(owner, value, true, value2));
        }
    }

    private void LianxieAllInOne(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // A null result means the owner has no LianXie entries, and no stat or text list is
        // touched.
        var target = DataReader.GetLianXieSkillConfig(owner.RoleData.Name);

        if (target == null)
        {
            return;
        }

        var skillsConfig = target;
        LianxieAllInOneSetSkill(owner, skillsConfig);
    }

    private void LianxieAllInOneSetSkill(HeroManager owner, List<LianXieSkillConfig> target)
    {
        if (target == null)
        {
            return;
        }

        // Entries naming the owner itself as partner are dropped, so a hero never pairs with
        // itself.
        List<LianXieSkillConfig> testSkill = new List<LianXieSkillConfig>();
        for (int i = 0; i < target.Count; i++)
        {
            if (target[i].TargetHeroNameSt != owner.RoleData.Name)
            {
                testSkill.Add(target[i]);
            }
        }

        // Counts every kept entry, whether or not its partner turns out to be on the team.
        owner.RoleData.LianXieCount = testSkill.Count;

        // Walks the kept entries from last to first, so the text lists fill in reverse order. The
        // index written into the target text is the entry's position in the kept list: three kept
        // entries write 2, 1, 0 in that order. Each entry needs at least two Values. The three
        // texts are added whether or not the partner was found.
        for (int i = testSkill.Count - 1; i >= 0; i--)
        {
            SetLianXieHero(owner, testSkill[i].TargetHeroNameSt, GetDelegate(testSkill[i].EffectType),
                testSkill[i].Values[0], testSkill[i].Values[1]);
            owner.RoleData.LianXieTarget.Add("第" + i + "个连携目标： " + testSkill[i].TargetHeroNameSt);
            owner.RoleData.LianXieBuff.Add("效果为：" + testSkill[i].EffectType);
            owner.RoleData.LianXieBuffValue.Add("效果值1：" + testSkill[i].Values[0] + "效果值2：" + testSkill[i].Values[1]);
        }
    }

    /// <summary>
    /// The stat change happens at once. The label follows only when show is set, and a value of
    /// zero takes the increase branch.
    /// </summary>
    IEnumerator Dodge_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.Dodge_Change(target, value);
        if (!show)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.Dodge_up(target);
        }
        else
        {
            LabelManager.Dodge_down(target);
        }
    }

    IEnumerator SubDamage(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        // The same value is applied to both physical and skill damage points. Only a non-negative
        // value gets a label.
        SkillTool.SubPhyDamagePoint(target, value);
        SkillTool.SubSkillDamagePoint(target, value);
        if (!show)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.SubDamage(target);
        }
    }

    IEnumerator Atks_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.ATKS_Change(target, value);
        if (!show)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.Atks_up(target);
        }
        else
        {
            LabelManager.Atks_down(target);
        }
    }
    IEnumerator Atk_ChangePoint(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.ATK_ChangePoint(target, value);
        if (!show)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.5f);
        // Here a value of zero takes the Atk_down branch.
        if (value > 0)
        {
            LabelManager.Atk_up(target);
        }
        else
        {
            LabelManager.Atk_down(target);
        }
    }

    /// <summary>
    /// This and the next three effects add value straight to one RoleData field and finish at once,
    /// without reading show.
    /// </summary>
    IEnumerator DefUp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        target.RoleData.DF += value;
        yield break;
    }

    IEnumerator SkillPowerUp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        target.RoleData.SkillPower += value;
        yield break;
    }

    IEnumerator AntiCritUp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        target.RoleData.AntiCritical += value;
        yield break;
    }

    IEnumerator HitUp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        target.RoleData.Hit += value;
        yield break;
    }

    IEnumerator AtkLowHp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        // Character 1 and 2 pick different DataManager attack modes, each fed value and value2
        // truncated to int. Any other Character leaves the owner unchanged.
        switch (target.RoleData.Character)
        {
            case 1:
                target.DataManager.SetAttackMode_ArcherHit1(value, (int) value2);
                break;
            case 2:
                target.DataManager.SetAttackMode_WizardHit2(value, (int) value2);
                break;
        }

        yield break;
    }

    IEnumerator MianYiDebuff(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        // Clears all four Can flags on the owner, whatever value is.
        target.RoleData.CanFired = false;
        target.RoleData.CanFrozen = false;
        target.RoleData.CanPoisoned = false;
        target.RoleData.CanThundered = false;
        yield break;
    }

    IEnumerator AtkFiredDamageUp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        // Each call adds another handler to CheckBeforePassDamage, so repeated calls stack. The
        // bonus is value percent of the ATK of the handled hero's current target, not of the hero
        // itself. Example: PassDamage 100, target ATK 200, value 10 gives 100 + 200 * 10 * 0.01 =
        // 120, truncated to int.
        target.DataManager.CheckBeforePassDamage += (myowner, y, z, u) =>
        {
            if (myowner.RoleData.Target.RoleData.HasDebuffFire)
            {
                double a = myowner.RoleData.PassDamage + (float) myowner.RoleData.Target.RoleData.ATK * value * 0.01;
                myowner.RoleData.PassDamage = (int) a;
            }
        };
        yield break;
    }

    IEnumerator AtkPosionedDamageUp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        // Same rule as the burning version, keyed on the target's HasDebuffPoinson flag.
        target.DataManager.CheckBeforePassDamage += (myowner, y, z, u) =>
        {
            if (myowner.RoleData.Target.RoleData.HasDebuffPoinson)
            {
                double a = myowner.RoleData.PassDamage + (float) myowner.RoleData.Target.RoleData.ATK * value * 0.01;
                myowner.RoleData.PassDamage = (int) a;
            }
        };
        yield break;
    }

    IEnumerator AtkThunderDamageUp(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        // Same rule as the burning version, keyed on the target's HasDebuffThnder flag.
        target.DataManager.CheckBeforePassDamage += (myowner, y, z, u) =>
        {
            if (myowner.RoleData.Target.RoleData.HasDebuffThnder)
            {
                double a = myowner.RoleData.PassDamage + (float) myowner.RoleData.Target.RoleData.ATK * value * 0.01;
                myowner.RoleData.PassDamage = (int) a;
            }
        };
        yield break;
    }

    IEnumerator CriticalAdd_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.CriticalAdd_Change(target, value);
        if (!show)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.5f);
        if (value > 0)
        {
            LabelManager.CriticalAdd_down(target);
        }
        else
        {
            LabelManager.CriticalAdd_up(target);
        }
    }

    IEnumerator Critical_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.Critical_Change(target, value);
        if (!show)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.5f);
        if (value > 0)
        {
            LabelManager.Critical_up(target);
        }
        else
        {
            LabelManager.Critical_down(target);
        }
    }

    IEnumerator HpMax_Change(HeroManager owner, int value, bool show = false, float value2 = 0)
    {
        SkillTool.HpMax_Change(owner, value);
        if (!show)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.Hp_up(owner);
        }
        else
        {
            LabelManager.Hp_down(owner);
        }
    }

    //吸血
    IEnumerator Xixue(HeroManager owner, int value, bool show = false, float time = 0)
    {
        // _aXiXue holds a fraction and XiXueRate a percent: value 15 adds 0.15 to the first and 15
        // to the second. Each call subscribes SkillItem.AtkXiXue again.
        owner.RoleData._aXiXue += value * 0.01f;
        owner.RoleData.XiXueRate += value;
        owner.DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;
        yield break;
    }

    //附加中毒
    IEnumerator AtkAddPoinson(HeroManager owner, int value, bool show = false, float time = 0)
    {
        // Raises the poison odds by value and hooks SkillItem's poison handler. RoleData and
        // DataManager are fetched with GetComponent on the owner's GameObject.
        owner.GetComponent<RoleData>().OddsPoison += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
        yield break;
    }

    //附加冰冻
    IEnumerator AtkAddIce(HeroManager owner, int value, bool show = false, float time = 0)
    {
        // Same pattern as poison, using the ice odds and SkillItem's ice handler.
        owner.GetComponent<RoleData>().OddsIce += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
        yield break;
    }

    //附加燃烧
    IEnumerator AtkAddFire(HeroManager owner, int value, bool show = false, float time = 0)
    {
        // Same pattern as poison, using the fire odds and SkillItem's fire handler.
        owner.GetComponent<RoleData>().OddsFire += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;
        yield break;
    }

    //附加雷击
    IEnumerator AtkAddThunder(HeroManager owner, int value, bool show = false, float time = 0)
    {
        // Same pattern as poison, using the thunder odds and SkillItem's thunder handler.
        owner.GetComponent<RoleData>().OddsThunder += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
        yield break;
    }

    /// <summary>
    /// Loops until the owner dies, with durtime as the tick length taken from the second config
    /// value. The death check comes after each wait, so the coroutine ends on the first tick after
    /// death.
    /// </summary>
    IEnumerator SHealHp(HeroManager owner, int value1, bool show = false, float durtime = 0)
    {
        while (true)
        {
            yield return new WaitForSeconds(durtime);

            if (owner.State == HeroManager.MyState.Die)
            {
                yield break;
            }

            // Ticks while the game is won or over, or while DataSource.AnimationTimeNor is false,
            // skip the heal but keep the loop alive.
            if (!owner.GameManager.GameWin && !owner.GameManager.GameOver && DataSource.AnimationTimeNor)
            {
                if (owner.RoleData.Hp > 0)
                {
                    // The HpMax - 10 threshold skips healing when Hp is nearly full. Example:
                    // HpMax 1000 and value1 5 heal 50 per tick, but at Hp 995 nothing happens.
                    if (owner.RoleData.Hp < owner.RoleData.HpMax - 10)
                    {
                        int value = (int) (owner.RoleData.HpMax * value1 * 0.01f);
                        SkillTool.HpRecover(owner, value);
                        BuffSystem.AddBuff_EffectHp(owner);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps each listed LianXieEffectType to its coroutine. Any other type returns null.
    /// </summary>
    private BuffDelegate GetDelegate(LianXieEffectType type)
    {
        switch (type)
        {
            case LianXieEffectType.Atk:
                return Atk_ChangePoint;
            case LianXieEffectType.Critical:
                return Critical_Change;
            case LianXieEffectType.CriticalAdd:
                return CriticalAdd_Change;
            case LianXieEffectType.Dodge:
                return Dodge_Change;
            case LianXieEffectType.Hp:
                return HpMax_Change;
            case LianXieEffectType.ArkSpeed:
                return Atks_Change;
            case LianXieEffectType.Burn:
                return AtkAddFire;
            case LianXieEffectType.Frozen:
                return AtkAddIce;
            case LianXieEffectType.Paralysis:
                return AtkAddThunder;
            case LianXieEffectType.Poison:
                return AtkAddPoinson;
            case LianXieEffectType.SubDamageUp:
                return SubDamage;
            case LianXieEffectType.SuckHp:
                return Xixue;
            case LianXieEffectType.HpReturn:
                return SHealHp;
            case LianXieEffectType.DefenseAdd:
                return DefUp;
            case LianXieEffectType.MethodAdd:
                return SkillPowerUp;
            case LianXieEffectType.HitAdd:
                return HitUp;
            case LianXieEffectType.AbnormalState:
                return MianYiDebuff;
            case LianXieEffectType.AttackQiLow:
                return AtkLowHp;
            case LianXieEffectType.PriorityBurning:
                return AtkFiredDamageUp;
            case LianXieEffectType.PriorityPoisoning:
                return AtkPosionedDamageUp;
            case LianXieEffectType.PriorityParalysis:
                return AtkThunderDamageUp;
            case LianXieEffectType.Antiknock:
                return AntiCritUp;
            default:
                return null;
        }
    }
}
