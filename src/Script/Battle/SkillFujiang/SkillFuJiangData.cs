/*
 * Applies one configured secondary skill effect, picked by numeric id, to a set of heroes from the
 * owner's own team. FuJiangAllInOne reads the owner's SkillFuJiang entry. GetMyFuJiangSkill stores
 * the matching effect in MyFuJiangSkill, GetMyTargets builds the target set from the target type,
 * and the effect is invoked with SkillDataSpecial[0] and [1] as its two values. Most effects
 * either change stats once through SkillTool or RoleData, or subscribe handlers to DataManager
 * events such as CheckDF, CheckBeforePassDamage and CheckAfterHitEnemy so they act later in
 * battle. MyFuJiangSkill, _valueCaoRen and _bGanNing live on this one component and are shared by
 * every hero it serves, and timed effects run as coroutines on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillFuJiangData : MonoBehaviour
{
    private Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>> _fuJiangSkill;

    public SkillItem SkillItem;

    #region Define

    /// <summary>
    /// Running sum of damage-to-max-HP ratios used by SCaoRen, reset to zero after each burst.
    /// Every hero whose CheckDF holds SCaoRen adds into this same field.
    /// </summary>
    private double _valueCaoRen;
    /// <summary>
    /// True while an IsAtkThree burst is running; AtkThree refuses to start another burst while it
    /// is set, for any hero served by this component.
    /// </summary>
    private bool _bGanNing;

    #endregion

    public void Setup()
    {
    }

    /// <summary>
    /// The effect chosen by the last GetMyFuJiangSkill call, invoked as (owner, value1, value2,
    /// targets). It is null for id 0 or any id without a case.
    /// </summary>
    private Action<HeroManager, int, int,
        IEnumerable<HeroManager>> MyFuJiangSkill;

    /// <summary>
    /// Returns the same handler whatever hero is passed. The handler reads everything it needs from
    /// the owner it receives when it is invoked.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetFuJiangJiNeng(HeroManager o)
    {
        return FuJiangAllInOne;
    }

    /// <summary>
    /// The dataManager, roleData and target arguments are not read; effect id, target type and
    /// values all come from owner.RoleData. GetMyFuJiangSkill overwrites the shared MyFuJiangSkill,
    /// so the select-then-invoke pair must stay together on every call.
    /// </summary>
    private void FuJiangAllInOne(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> target)
    {
        var fuJiangInitTarget = owner.RoleData.SkillFuJiang;
        GetMyFuJiangSkill(fuJiangInitTarget.SkillViceId);
        // Unknown target types yield null here.
        var tempTarget = GetMyTargets(owner,
            fuJiangInitTarget.SkillTargetType);
        // Skipped when the id selected no effect, but the kill hook and the recorded numbers below
        // are still applied.
        if (MyFuJiangSkill != null)
            MyFuJiangSkill(owner, owner.RoleData.SkillDataSpecial[0], owner.RoleData.SkillDataSpecial[1], tempTarget);
        killOneJueXingUp(owner);
        // Recorded only after the effect has been applied, copying the effect id and target type
        // into the owner's RoleData.
        owner.RoleData.SpecialNum = fuJiangInitTarget.SkillViceId;
        owner.RoleData.SpecialTargetNum = fuJiangInitTarget.SkillTargetType;
    }

    /// <summary>
    /// Adds one more CheckKillTargetNormal handler on each call, so calling it twice makes each
    /// kill count twice. The lambda ignores its arguments and acts on the captured owner.
    /// </summary>
    private void killOneJueXingUp(HeroManager owner)
    {
        // When IsBeiDongSkill is 1, each normal kill adds 20 to JueXingCount. For any other value,
        // the kill speeds up cooldown by 20 instead.
        if (owner.RoleData.IsBeiDongSkill == 1)
        {
            owner.DataManager.CheckKillTargetNormal += (myowner, y, z, w) => { owner.RoleData.JueXingCount += 20; };
        }
        else
        {
            owner.DataManager.CheckKillTargetNormal += (myowner, y, z, w) =>
            {
                // The boss gets the extra SkillCdUpSpeed call on its plot manager, in addition to
                // the common CdFightUp below.
                if (owner == DataSource.Boss)
                    owner.GameManager.PlotManagerBoss.SkillCdUpSpeed(20);
                SkillTool.CdFightUp(owner, 20);
            };
        }
    }

    /// <summary>
    /// CheckDF handler subscribed by GiveBackWithHp. The threshold and burst size come from the
    /// roleData argument, and HP, damage and enemies come from owner.
    /// </summary>
    private void SCaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The damage just taken, regular plus skill, as a share of HpMax, rounded to two decimals.
        var t = Math.Round((owner.RoleData.HurtDamage + owner.RoleData.HurtSkillDamage) / owner.RoleData.HpMax, 2);
        _valueCaoRen += t;
        // Burst damage is SkillDataSpecial[1] percent of Hp_Max. For example, 20 gives roughly a
        // fifth of max HP.
        var v = (int) ((int) owner.RoleData.Hp_Max * roleData.SkillDataSpecial[1] * 0.01f);
        var targets = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        // With SkillDataSpecial[0] = 30 the threshold is 0.3, so the burst fires on the hit that
        // brings the summed ratios to 0.3 or more.
        if (_valueCaoRen >= roleData.SkillDataSpecial[0] * 0.01f)
        {
            // Hits every hero of the current enemy team. Iterating from the end keeps the
            // remaining indices valid if a hero leaves the list during the loop.
            for (var i = targets.Count - 1; i >= 0; i--)
            {
                SkillTool.DamageHpImmediatet(targets[i], v, owner);
            }
            
            // Resetting to zero discards any excess over the threshold; the next burst needs the
            // full amount again.
            _valueCaoRen = 0f;
        }
    }

    /// <summary>
    /// CheckDF handler subscribed by HurtCureFront that heals teammates in seats 1 and 4, excluding
    /// the owner, based on damage the owner just took.
    /// </summary>
    private void SDaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var heros = owner.RoleData.Team.MyHeros;
        for (var i = heros.Count - 1; i >= 0; i--)
        {
            if (heros[i].RoleData.Seat == 1 || heros[i].RoleData.Seat == 4)
            {
                if (heros[i] != owner)
                {
                    // Heal is about SkillDataSpecial[0] percent of HurtDamage. For example, 200
                    // damage with a value of 50 gives 200*50*0.00999999977648258 = 99.9999977…,
                    // which the int cast truncates to 99.
                    var temp = owner.RoleData.HurtDamage*roleData.SkillDataSpecial[0]*0.00999999977648258;
                    SkillTool.HpRecover(heros[i], (int) temp, owner);
                    BuffSystem.AddBuff_EffectHp(heros[i]);
                }
            }
        }
    }

    /// <summary>
    /// Maps a target type to a set of the owner's teammates; types 0 to 12 are handled and any
    /// other value returns null. Most results are deferred LINQ queries, evaluated only when the
    /// effect enumerates them, so they reflect the team list at that moment.
    /// </summary>
    private IEnumerable<HeroManager> GetMyTargets(HeroManager owner, int num)
    {
        switch (num)
        {
            case 0:
                return GetMyHero(owner);
            case 1:
                return GetMyHeros(owner);
            case 2:
                return GetRowHeros(owner);
            case 3:
                return GetColumnHeros(owner);
            case 4:
                return GetFrontHeros(owner);
            case 5:
                return GetMyHerosInFemale(owner);
            case 6:
                return GetMyHerosInWarrior(owner);
            case 7:
                return GetMyHerosInAncher(owner);
            case 8:
                return GetMyHerosInMage(owner);
            case 9:
                return GetMyHerosInShu(owner);
            case 10:
                return GetMyHerosInWei(owner);
            case 11:
                return GetMyHerosInWu(owner);
            case 12:
                return GetMyHerosInQun(owner);
            default:
                return null;
        }
    }


    /// <summary>
    /// Seats 1 and 4 only, the same seats SDaQiao heals.
    /// </summary>
    private IEnumerable<HeroManager> GetFrontHeros(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => (x.RoleData.Seat == 1 || x.RoleData.Seat == 4));
        return retTemp;
    }

    /// <summary>
    /// Each of these filters compares one RoleData field against a fixed code: Sex, Character or
    /// Country.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHerosInFemale(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Sex == 1);
        return retTemp;
    }

    private IEnumerable<HeroManager> GetMyHerosInAncher(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Character == 1);
        return retTemp;
    }

    private IEnumerable<HeroManager> GetMyHerosInMage(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Character == 2);
        return retTemp;
    }

    private IEnumerable<HeroManager> GetMyHerosInWarrior(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Character == 0);
        return retTemp;
    }

    private IEnumerable<HeroManager> GetMyHerosInShu(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Country == 1);
        return retTemp;
    }

    private IEnumerable<HeroManager> GetMyHerosInWei(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Country == 3);
        return retTemp;
    }

    private IEnumerable<HeroManager> GetMyHerosInWu(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Country == 2);
        return retTemp;
    }

    private IEnumerable<HeroManager> GetMyHerosInQun(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Country == 4);
        return retTemp;
    }

    /// <summary>
    /// A fresh one-element list holding only the owner.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHero(HeroManager owner)
    {
        var reTemp = new List<HeroManager> {owner};
        return reTemp;
    }

    /// <summary>
    /// Seats three apart share a column, so a hero in seat 2 selects seats 2 and 5 (and seat -1,
    /// which never matches).
    /// </summary>
    private IEnumerable<HeroManager> GetColumnHeros(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp
            .Where(x => x.RoleData.Seat == owner.RoleData.Seat + 3 || x.RoleData.Seat == owner.RoleData.Seat - 3 || x.RoleData.Seat == owner.RoleData.Seat);
        return retTemp;
    }

    /// <summary>
    /// Unlike the other selectors this one is materialized with ToList, so its contents are fixed
    /// when GetMyTargets runs.
    /// </summary>
    private List<HeroManager> GetRowHeros(HeroManager owner)
    {
        var temp = owner.RoleData.Team.MyHeros;
        var retTemp = temp.Where(x => x.RoleData.Row == owner.RoleData.Row).ToList();
        return retTemp;
    }

    /// <summary>
    /// Returns the team's own list, not a copy.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHeros(HeroManager owner)
    {
        var teamList = owner.RoleData.Team.MyHeros;
        var reTemp = teamList;
        return reTemp;
    }


    /// <summary>
    /// A one-element list holding the owner's current Target.
    /// </summary>
    private IEnumerable<HeroManager> GetTarget(HeroManager owner)
    {
        var reTemp = new List<HeroManager> {owner.RoleData.Target};
        return reTemp;
    }

    /// <summary>
    /// TakeWhile keeps enemies at list indices 0 to TargetNum inclusive; TargetNum 2 keeps the
    /// first three. The row filter then uses the owner's row, not the target's.
    /// </summary>
    private IEnumerable<HeroManager> GetTargetRow(HeroManager owner)
    {
        var temp = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        var retTemp = temp.TakeWhile((t, index) => index <= owner.RoleData.TargetNum).
            Where(x => x.RoleData.Row == owner.RoleData.Row);
        return retTemp;
    }
    /// <summary>
    /// Same TakeWhile cut as GetTargetRow, but the column is taken from the seat of the owner's
    /// current Target, using the ±3 rule.
    /// </summary>
    private IEnumerable<HeroManager> GetTargetColumn(HeroManager owner)
    {
        var temp = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        var retTemp = temp.TakeWhile((t, index) => index <= owner.RoleData.TargetNum).
            Where(x => x.RoleData.Seat == owner.RoleData.Target.RoleData.Seat + 3 || x.RoleData.Seat == owner.RoleData.Target.RoleData.Seat - 3 || x.RoleData.Seat == owner.RoleData.Target.RoleData.Seat);
        return retTemp;
    }

    /// <summary>
    /// The first TargetNum + 1 heroes of the enemy team, in list order.
    /// </summary>
    private IEnumerable<HeroManager> GetAllEnemy(HeroManager owner)
    {
        var temp = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        var retTemp = temp.TakeWhile((t, index) => index <= owner.RoleData.TargetNum);
        return retTemp;
    }

    /// <summary>
    /// The stat effects below pass value1 to the named SkillTool or RoleData change for each target
    /// and do not read value2.
    /// </summary>
    private void HpUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.HpMax_Change(heroManager, value1);
        }
    }


    private void AtkUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.ATK_ChangePoint(heroManager, value1);
        }
    }


    private void AtkSup(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.ATKS_Change(heroManager, value1);
        }
    }

    private void Critical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.Critical_Change(heroManager, value1);
        }
    }

    private void SkillCritical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.CriticalSkill_Change(heroManager, value1);
        }
    }

    /// <summary>
    /// Adds value1 to JustXiXue and subscribes SkillItem.AtkXiXue to after-hit; calling it again
    /// stacks the value and adds another subscription.
    /// </summary>
    private void XiXue(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.JustXiXue += value1;
            heroManager.DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;
        }
    }

    /// <summary>
    /// The element-on-hit effects raise the chance field by value1 and hook the matching SkillItem
    /// handler into CheckAfterHitEnemy, one subscription per call.
    /// </summary>
    private void AtkAddPosion(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.OddsPoison += value1;
            heroManager.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
        }
    }

    private void AtkAddIce(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.OddsIce += value1;
            heroManager.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
        }
    }

    private void AtkAddFire(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.OddsFire += value1;
            heroManager.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;
        }
    }

    private void AtkAddThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.OddsThunder += value1;
            heroManager.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
        }
    }

    /// <summary>
    /// Only Character codes 0, 1 and 2 get a new attack mode; each sets TargetNum to value2 and
    /// copies the owner's MyHitype before calling its SetAttackMode variant with value1. Heroes
    /// with any other code are left unchanged.
    /// </summary>
    private void AttackMany(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            switch (heroManager.RoleData.Character)
            {
                case 0:
                    heroManager.RoleData.TargetNum = value2;
                    heroManager.DataManager.MyHitType = owner.RoleData.MyHitype;
                    heroManager.DataManager.SetAttackMode_Fighterhit2(value1);
                    break;
                case 1:
                    heroManager.RoleData.TargetNum = value2;
                    heroManager.DataManager.MyHitType = owner.RoleData.MyHitype;
                    heroManager.DataManager.SetAttackMode_ArcherHit2(value1);
                    break;
                case 2:
                    heroManager.RoleData.TargetNum = value2;
                    heroManager.DataManager.MyHitType = owner.RoleData.MyHitype;
                    heroManager.DataManager.SetAttackMode_WizardHit1(value1);
                    break;
            }
        }
    }

    /// <summary>
    /// ToList makes both passes act on the same heroes even though the target query is deferred;
    /// value1 serves as both the attack-mode argument and the thunder chance.
    /// </summary>
    private void AttackManyAndThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        var value = target.ToList();
        AttackMany(owner, value1, value2, value);
        AtkAddThunder(owner, value1, value2, value);
    }

    private void DodgeUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.Dodge_Change(heroManager, value1);
        }
    }

    /// <summary>
    /// Before damage is passed on, adds value1 percent of the attacker's current Hp to PassDamage.
    /// For example, Hp 800 with value1 5 adds 40. The sum is truncated to int.
    /// </summary>
    private void AtkWithHpDamage(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager me, DataManager y, RoleData u, List<HeroManager> z)
            {
                double tempChangedDamage = me.RoleData.PassDamage + me.RoleData.Hp*value1*0.01;
                me.RoleData.PassDamage = (int) tempChangedDamage;
            }

            heroManager.DataManager.CheckBeforePassDamage += S;
        }
    }

    /// <summary>
    /// Feeds the same value1 to both the physical and the skill damage-point changes.
    /// </summary>
    private void SubDamage(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.SubPhyDamagePoint(heroManager, value1);
            SkillTool.SubSkillDamagePoint(heroManager, value1);
        }
    }

    /// <summary>
    /// After each hit, lowers the hit hero's Target ATK by value1, so repeated hits stack the loss
    /// on that target.
    /// </summary>
    private void SubAtk(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager my, DataManager y, RoleData u, List<HeroManager> z)
            {
                SkillTool.ATK_ChangePoint(my.RoleData.Target, -value1);
            }

            heroManager.DataManager.CheckAfterHitEnemy += S;
        }
    }

    /// <summary>
    /// Adds value1 to all four immunity chances at once.
    /// </summary>
    private void MianYiDebuff(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.OddsImmuneFire += value1;
            heroManager.RoleData.OddsImmuneIce += value1;
            heroManager.RoleData.OddsImmunePoison += value1;
            heroManager.RoleData.OddsImmuneThunder += value1;
        }
    }

    /// <summary>
    /// Character 1 and 2 receive both values; Character 0 and others are left unchanged.
    /// </summary>
    private void AtkLowHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            switch (heroManager.RoleData.Character)
            {
                case 1:
                    heroManager.DataManager.SetAttackMode_ArcherHit1(value1, value2);
                    break;
                case 2:
                    heroManager.DataManager.SetAttackMode_WizardHit2(value1, value2);
                    break;
            }
        }
    }

    //濒死复活
    private void DeadRec(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Clears CanDie on each target and arms a one-shot CheckDF handler with value1 as the
        // recovery amount.
        foreach (var heroManager in target)
        {
            heroManager.RoleData.CanDie = false;
            if (!heroManager.RoleData.CanDie)
            {
                void S(HeroManager hero, DataManager data, RoleData roleData, List<HeroManager> targets)
                {
                    // Triggers once Hp is 10 or lower after a hit; it recovers HP by value1,
                    // re-allows death and removes itself from that hero's CheckDF, so each
                    // subscription fires once.
                    if (hero.RoleData.Hp <= 10)
                    {
                        SkillTool.HpRecoverHpMAXPoint(hero, value1);
                        hero.RoleData.CanDie = true;
                        hero.DataManager.CheckDF -= S;
                    }
                }

                heroManager.DataManager.CheckDF += S;
            }
        }
    }

    /// <summary>
    /// Same one-shot revive as the handler in DeadRec, but the amount is read from the hero's own
    /// SkillDataSpecial[0]. Removing the method group works because the delegates compare equal.
    /// </summary>
    private void DeadRec2(HeroManager hero, DataManager data, RoleData roleData, List<HeroManager> targets)
    {
        if (hero.RoleData.Hp <= 10)
        {
            SkillTool.HpRecoverHpMAXPoint(hero, hero.RoleData.SkillDataSpecial[0]);
            hero.RoleData.CanDie = true;
            hero.DataManager.CheckDF -= DeadRec2;
        }
    }

    /// <summary>
    /// Adds value1 percent of the current Target's Hp to PassDamage before damage is passed on. For
    /// example, a target at 1000 Hp with value1 10 adds 100.
    /// </summary>
    private void AtkWithEnemyHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                double temp = myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.Hp * value1 * 0.01;
                myowner.RoleData.PassDamage = (int) temp;
            }

            heroManager.DataManager.CheckBeforePassDamage += S;
        }
    }

    /// <summary>
    /// On each attack, a roll of 0–99 below value1 starts a speed burst, so value1 acts as a
    /// percent chance. No burst starts while _bGanNing is set by any hero.
    /// </summary>
    private void AtkThree(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager me, DataManager y, RoleData z, List<HeroManager> u)
            {
                var temp = DataSource.RandomValue.Next(100);
                if (temp < value1 && !_bGanNing)
                {
                    StartCoroutine(IsAtkThree(me));
                }
            }

            heroManager.DataManager.CheckAttack += S;
        }
    }

    /// <summary>
    /// The label is shown only when show is true; any val that is not positive, including 0, shows
    /// the down label.
    /// </summary>
    private void Atk_ChangePoint(HeroManager target, double val, bool show = false)
    {
        SkillTool.ATK_ChangePoint(target, val);
        if (!show)
            return;
        if (val > 0)
            LabelManager.Atk_up(target);
        else
            LabelManager.Atk_down(target);
    }

    /// <summary>
    /// Raises attack speed by 800 for 1.2 seconds and then removes the same 800, so the change
    /// balances out. If this component is destroyed or its GameObject deactivated during the wait,
    /// Unity stops the coroutine and the removal and flag reset never run.
    /// </summary>
    private IEnumerator IsAtkThree(HeroManager owner)
    {
        _bGanNing = true;
        SkillTool.ATKS_Change(owner, 800);
        yield return new WaitForSeconds(1.2f);
        SkillTool.ATKS_Change(owner, -800);
        _bGanNing = false;
    }

    /// <summary>
    /// Same PassDamage bonus as AtkWithEnemyHp, but hooked into CheckCritical, so it applies only
    /// on critical hits.
    /// </summary>
    private void CriticalWithTargetHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                double temp = myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.Hp * value1 * 0.01;
                myowner.RoleData.PassDamage = (int) temp;
            }

            heroManager.DataManager.CheckCritical += S;
        }
    }


    /// <summary>
    /// Subscribes the same reflect handler to both normal and skill damage-taken events.
    /// </summary>
    private void GiveBackAtk(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckDF +=
                SGiveBackAtk;
            heroManager.DataManager.CheckSkillDF +=
                SGiveBackAtk;
        }
    }

    /// <summary>
    /// Reflects SkillDataSpecial[0] percent of the attacker's MakeDamage, read from the roleData
    /// argument. For example, 30 and 500 give 150. DamageSource and the amount are captured now, so
    /// later changes to them do not affect this reflect.
    /// </summary>
    public void SGiveBackAtk(HeroManager owner,
        DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var target = owner.RoleData.DamageSource;
        double temp =roleData.SkillDataSpecial[0]*0.01f* roleData.DamageSource.RoleData.MakeDamage;
        StartCoroutine(
            ISGiveBackAtk(owner, target, (int) temp));

    }

    /// <summary>
    /// The reflect lands 0.3 seconds after the hit.
    /// </summary>
    private IEnumerator ISGiveBackAtk(HeroManager owner, HeroManager target, int value)
    {
        yield return new WaitForSeconds(0.3f);
        SkillTool.ReflactionHp(target, value, owner);
    }

    /// <summary>
    /// When a partner dies, a hero that is itself still alive gains value1 ATK with a visible
    /// label; each death adds again.
    /// </summary>
    private void DieAtkUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                if (!SkillTool.CheckHeroDie(myowner))
                {
                    Atk_ChangePoint(myowner, value1, true);
                }
            }

            heroManager.DataManager.CheckPartnerDie += S;
        }
    }

    /// <summary>
    /// Sets _aSubSkillDamage to the fixed 0.99 regardless of value1 or value2.
    /// </summary>
    private void MianYiSkill(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData._aSubSkillDamage = 0.99f;
        }
    }

    /// <summary>
    /// Both of these hooks ignore value1 and value2; their handlers take their numbers from the
    /// RoleData passed when CheckDF is raised.
    /// </summary>
    private void GiveBackWithHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckDF += SCaoRen;
        }
    }

    private void HurtCureFront(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckDF += SDaQiao;
        }
    }

    /// <summary>
    /// Passes value1 to SkillTool.a_RecoverHp for each target.
    /// </summary>
    private void CureUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.a_RecoverHp(heroManager, value1);
        }
    }

    /// <summary>
    /// Starts one independent healing loop per target, with value1 as the heal amount and value2 as
    /// the period in seconds.
    /// </summary>
    private void CureInSomeTime(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            StartCoroutine(SCureSomeTime(heroManager, value1, value2));
        }
    }

    private IEnumerator SCureSomeTime(HeroManager hero, int value, int durtime)
    {
        while (true)
        {
            // The period is never below half a second; durtime 0 ticks every 0.5 s and durtime 3
            // every 3 s.
            yield return new WaitForSeconds(Math.Max(0.5f, durtime));
            // The loop ends only when the hero dies. Win, game over, paused animation and zero Hp
            // merely skip a tick.
            if (hero.State == HeroManager.MyState.Die)
                yield break;
            if (hero.GameManager.GameWin || hero.GameManager.GameOver || !DataSource.AnimationTimeNor)
                continue;
            if (hero.RoleData.Hp <= 0) continue;
            // Heals only when the hero is more than 10 below HpMax, so nearly full heroes show no
            // heal effect.
            if (hero.RoleData.Hp < hero.RoleData.HpMax - 10)
            {
                SkillTool.HpRecoverHpMAXPoint(hero, value);
                BuffSystem.AddBuff_EffectHp(hero);
            }
        }
    }

    /// <summary>
    /// Each time the hero is damaged, there is a value1 percent chance to freeze whoever dealt the
    /// damage. The null check skips hits with no recorded source.
    /// </summary>
    private void HurtToFrozen(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                var tempRandom = DataSource.RandomValue.Next(100);
                if (tempRandom < value1 && myowner.RoleData.DamageSource != null)
                {
                    BuffSystem.AddBuff_Ice
                    (myowner.RoleData.DamageSource, DataSource.IceDuration);
                }
            }

            heroManager.DataManager.CheckDF +=
                S;
        }
    }

    private void HurtToPosioned(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                var tempRandom = DataSource.RandomValue.Next(100);
                if (tempRandom < value1 && myowner.RoleData.DamageSource != null)
                {
                    BuffSystem.AddBuff_Poinson
                    (myowner.RoleData.DamageSource, DataSource.PosionDuration);
                }
            }

            heroManager.DataManager.CheckDF +=
                S;
        }
    }

    private void HurtToThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                var tempRandom = DataSource.RandomValue.Next(100);
                if (tempRandom < value1 && myowner.RoleData.DamageSource != null)
                {
                    BuffSystem.AddBuff_Thunder
                    (myowner.RoleData.DamageSource, DataSource.PosionDuration);
                }
            }

            heroManager.DataManager.CheckDF += S;
        }
    }

    /// <summary>
    /// Every normal kill adds value1 ATK permanently, with no cap, and the gains stack across
    /// kills.
    /// </summary>
    private void KillAtkUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                SkillTool.ATK_ChangePoint(myowner, value1);
            }

            heroManager.DataManager.CheckKillTargetNormal += S;
        }
    }

    /// <summary>
    /// These three immunities clear a permission flag and ignore both values.
    /// </summary>
    private void MianYiBing(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.CanFrozen = false;
        }
    }

    private void MianYiLei(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.CanThundered = false;
        }
    }

    private void MianYiHuo(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.CanFired = false;
        }
    }

    /// <summary>
    /// When the current Target carries a fire debuff, adds value1 percent of that target's ATK to
    /// PassDamage. For example, target ATK 300 with value1 20 adds 60.
    /// </summary>
    private void AtkFiredDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                if (myowner.RoleData.Target.RoleData.HasDebuffFire)
                {
                    double temp = myowner.RoleData.PassDamage +
                                  (float) myowner.RoleData.Target.RoleData.ATK * value1 * 0.01;
                    myowner.RoleData.PassDamage = (int) temp;
                }
            }

            heroManager.DataManager.CheckBeforePassDamage +=
                S;
        }
    }

    private void AtkPosionedDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                if (myowner.RoleData.Target.RoleData.HasDebuffPoinson)
                {
                    double temp = myowner.RoleData.PassDamage +
                                  (float) myowner.RoleData.Target.RoleData.ATK * value1 * 0.01;
                    myowner.RoleData.PassDamage = (int) temp;
                }
            }

            heroManager.DataManager.CheckBeforePassDamage +=
                S;
        }
    }

    private void AtkThunderDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                if (myowner.RoleData.Target.RoleData.HasDebuffThnder)
                {
                    double temp = myowner.RoleData.PassDamage +
                                  (float) myowner.RoleData.Target.RoleData.ATK * value1 * 0.01;
                    myowner.RoleData.PassDamage = (int) temp;
                }
            }

            heroManager.DataManager.CheckBeforePassDamage +=
                S;
        }
    }

    private void AtkForzenDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            void S(HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
            {
                if (myowner.RoleData.Target.RoleData.HasDebuffIce)
                {
                    double temp = myowner.RoleData.PassDamage +
                                  (float) myowner.RoleData.Target.RoleData.ATK * value1 * 0.01;
                    myowner.RoleData.PassDamage = (int) temp;
                }
            }

            heroManager.DataManager.CheckBeforePassDamage +=
                S;
        }
    }

    /// <summary>
    /// Uses assignment rather than +=, replacing any CheckBeCritical handlers already set for that
    /// hero. A critical hit then zeroes HurtDamage.
    /// </summary>
    private void MianYiCritical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckBeCritical = (me, y, z, u) => { me.RoleData.HurtDamage = 0; };
        }
    }

    private void CriticalValueUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            SkillTool.CriticalAdd_Change(heroManager, value1);
        }
    }

    /// <summary>
    /// ToList fixes the target set so both the crit chance and the crit value change reach the same
    /// heroes, each by value1.
    /// </summary>
    private void CriticalUpAndValueUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        var temp = target.ToList();
        Critical(owner, value1, value2, temp);
        CriticalValueUp(owner, value1, value2, temp);
    }

    /// <summary>
    /// Raises DF by value1 directly on RoleData, bypassing SkillTool.
    /// </summary>
    private void DefUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            var t = heroManager.RoleData;
            t.DF = t.DF + value1;
        }
    }

    private void SkillPowerUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            var t = heroManager.RoleData;
            t.SkillPower = t.SkillPower + value1;
        }
    }

    private void AntiCritUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.AntiCritical += value1;
        }
    }

    private void HitUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.Hit += value1;
        }
    }

    /// <summary>
    /// Overwrites XiXueRate with value1 rather than adding to it, but still adds another AtkXiXue
    /// subscription on each call.
    /// </summary>
    private void XiXuePoint(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.XiXueRate = value1;
            heroManager.DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;
        }
    }

    private void GetMyFuJiangSkill(int num)
    {
        // Cleared first so that id 0 or any id outside 1–46 leaves no effect, and FuJiangAllInOne
        // then skips the invocation.
        MyFuJiangSkill = null;
        switch (num)
        {
            case 0:
            {
                break;
            }
            case 1:
            {
                MyFuJiangSkill = AtkUp;
                break;
            }
            case 2:
            {
                MyFuJiangSkill = HpUp;
                break;
            }
            case 3:
            {
                MyFuJiangSkill = AtkSup;
                break;
            }
            case 4:
            {
                MyFuJiangSkill = CriticalValueUp;
                break;
            }
            case 5:
            {
                MyFuJiangSkill = XiXuePoint;
                break;
            }
            case 6:
            {
                MyFuJiangSkill = AtkAddPosion;
                break;
            }
            case 7:
            {
                MyFuJiangSkill = AtkAddThunder;
                break;
            }
            case 8:
            {
                MyFuJiangSkill = AtkAddFire;
                break;
            }
            case 9:
            {
                MyFuJiangSkill = AtkAddIce;
                break;
            }
            case 10:
            {
                MyFuJiangSkill = AttackMany;
                break;
            }
            case 11:
            {
                MyFuJiangSkill = DodgeUp;
                break;
            }
            case 12:
            {
                MyFuJiangSkill = AtkWithHpDamage;
                break;
            }
            case 13:
            {
                MyFuJiangSkill = SubDamage;
                break;
            }
            case 14:
            {
                MyFuJiangSkill = SubAtk;
                break;
            }
            case 15:
            {
                MyFuJiangSkill = MianYiDebuff;
                break;
            }
            case 16:
            {
                MyFuJiangSkill = AtkLowHp;
                break;
            }
            case 17:
            {
                MyFuJiangSkill = DeadRec;
                break;
            }
            case 18:
            {
                MyFuJiangSkill = AtkWithEnemyHp;
                break;
            }
            case 19:
            {
                MyFuJiangSkill = AtkThree;
                break;
            }
            case 20:
            {
                MyFuJiangSkill = CriticalWithTargetHp;
                break;
            }
            case 21:
            {
                MyFuJiangSkill = GiveBackAtk;
                break;
            }
            case 22:
            {
                MyFuJiangSkill = DieAtkUp;
                break;
            }
            case 23:
            {
                MyFuJiangSkill = MianYiSkill;
                break;
            }
            case 24:
            {
                MyFuJiangSkill = GiveBackWithHp;
                break;
            }
            case 25:
            {
                MyFuJiangSkill = HurtCureFront;
                break;
            }
            case 26:
            {
                MyFuJiangSkill = CureUp;
                break;
            }
            case 27:
            {
                MyFuJiangSkill = CureInSomeTime;
                break;
            }
            case 28:
            {
                MyFuJiangSkill = HurtToPosioned;
                break;
            }
            case 29:
            {
                MyFuJiangSkill = HurtToFrozen;
                break;
            }
            case 30:
            {
                MyFuJiangSkill = KillAtkUp;
                break;
            }
            case 31:
            {
                MyFuJiangSkill = MianYiBing;
                break;
            }
            case 32:
            {
                MyFuJiangSkill = MianYiLei;
                break;
            }
            case 33:
            {
                MyFuJiangSkill = MianYiHuo;
                break;
            }
            case 34:
            {
                MyFuJiangSkill = AtkFiredDamageUp;
                break;
            }
            case 35:
            {
                MyFuJiangSkill = AtkPosionedDamageUp;
                break;
            }
            case 36:
            {
                MyFuJiangSkill = MianYiCritical;
                break;
            }
            case 37:
            {
                MyFuJiangSkill = Critical;
                break;
            }
            case 38:
            {
                MyFuJiangSkill = AtkThunderDamageUp;
                break;
            }
            case 39:
            {
                MyFuJiangSkill = HurtToThunder;
                break;
            }
            case 40:
            {
                MyFuJiangSkill = AttackManyAndThunder;
                break;
            }
            case 41:
            {
                MyFuJiangSkill = CriticalUpAndValueUp;
                break;
            }
            case 42:
            {
                MyFuJiangSkill = DefUp;
                break;
            }
            case 43:
            {
                MyFuJiangSkill = SkillPowerUp;
                break;
            }
            case 44:
            {
                MyFuJiangSkill = HitUp;
                break;
            }
            case 45:
            {
                MyFuJiangSkill = AntiCritUp;
                break;
            }
            case 46:
            {
                MyFuJiangSkill = XiXue;
                break;
            }
        }
    }
}
