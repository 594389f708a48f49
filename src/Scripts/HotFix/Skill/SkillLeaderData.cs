/*
 * Turns a hero's leader-skill configuration into one team-wide effect. A caller gets the
 * LeaderAllInOne delegate from GetLeaderSkill and invokes it with the owning hero. That call reads
 * the owner's SkillLeader config, picks an effect method by SkillViceId through GetMyLeaderSkill,
 * picks the affected teammates by SkillTargetType through TargetHeros, and runs the effect with
 * the first two SkillDataLeader values. Effects either change stats once, or attach handlers to
 * hooks on each target's DataManager, or start coroutines on this component. The MyLeaderSkill
 * field is shared by every owner and is reassigned before each use.
 */
using OurTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillLeaderData : MonoBehaviour
{

    /// <summary>
    /// Holds the handlers bound by effects 5, 12 to 15, 18 and 19: AtkXiXue and the AddAttackBuff
    /// methods.
    /// </summary>
    public SkillItem SkillItem;

    /// <summary>
    /// Caches the delegate handed out by GetLeaderSkill.
    /// </summary>
    private Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;

    /// <summary>
    /// Effect picked by the latest GetMyLeaderSkill call; it receives the owner, the two
    /// SkillDataLeader values and the target set.
    /// </summary>
    private Action<HeroManager, int, int, IEnumerable<HeroManager>> MyLeaderSkill;

    public void Setup()
    {
    }

    /// <summary>
    /// Hands out LeaderAllInOne bound to this component; the effect and the targets are resolved
    /// only when the delegate is invoked, from the owner passed at that time.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetLeaderSkill(HeroManager o)
    {
        Skill = LeaderAllInOne;
        return Skill;
    }

    /// <summary>
    /// Order matters: GetMyLeaderSkill must assign MyLeaderSkill before it is invoked, otherwise
    /// the field would still hold the previous owner's effect. SkillDataLeader needs at least two
    /// entries, or the indexing throws. Example: SkillViceId 4 with SkillTargetType 3 applies
    /// AtksUp with SkillDataLeader[0] to every teammate in the owner's column.
    /// </summary>
    private void LeaderAllInOne(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> target)
    {
        SkillConfig skill = owner.RoleData.SkillLeader;
        GetMyLeaderSkill(skill.SkillViceId);
        IEnumerable<HeroManager> hero = TargetHeros(owner, skill.SkillTargetType);
        if (MyLeaderSkill != null)
        {
            MyLeaderSkill(owner, owner.RoleData.SkillDataLeader[0], owner.RoleData.SkillDataLeader[1], hero);
        }

        // Records the chosen effect and target ids on the owner, after the effect has already run.
        owner.RoleData.LeaderNum = skill.SkillViceId;
        owner.RoleData.LeaderTargetNum = skill.SkillTargetType;
    }

    /// <summary>
    /// Maps the target-type id to a selector. Only ids 0 to 12 are handled; any other value returns
    /// null, and that null is passed on to the effect as its target.
    /// </summary>
    private IEnumerable<HeroManager> TargetHeros(HeroManager owner, int num)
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
        }
        return null;
    }

    private IEnumerable<HeroManager> GetMyHero(HeroManager owner)
    {
        List<HeroManager> list = new List<HeroManager>();
        list.Add(owner);
        return list;
    }

    /// <summary>
    /// A teammate is in the owner's column when its seat is three away or equal. Example: an owner
    /// on seat 2 is compared against seats 5, -1 and 2.
    /// </summary>
    private IEnumerable<HeroManager> GetColumnHeros(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        // Where is deferred, so the team list is filtered when the effect enumerates the result,
        // not at this point.
        IEnumerable<HeroManager> column = myHeroList.Where(x => x.RoleData.Seat == (owner.RoleData.Seat + 3) || x.RoleData.Seat == (owner.RoleData.Seat - 3) || x.RoleData.Seat == owner.RoleData.Seat);
        return column;
    }

    private IEnumerable<HeroManager> GetRowHeros(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        // Keeps each teammate whose Row equals the owner's, the owner included.
        IEnumerable<HeroManager> row = myHeroList.Where(p => p.RoleData.Row == owner.RoleData.Row);
        return row;
    }

    /// <summary>
    /// The owner's position plays no part here: the selector always picks the teammates on seats 1
    /// and 4.
    /// </summary>
    private IEnumerable<HeroManager> GetFrontHeros(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> row = myHeroList.Where(x => x.RoleData.Seat == 1 || x.RoleData.Seat == 4);
        return row;
    }

    /// <summary>
    /// Returns the team's MyHeros list object itself, so the effect walks every teammate, the owner
    /// included.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHeros(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> hero = myHeroList;
        return hero;
    }

    /// <summary>
    /// The four country selectors use these codes: Shu 1, Wu 2, Wei 3, Qun 4. The owner counts as a
    /// target when its own code matches.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHerosInShu(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> shu = myHeroList.Where(x => x.RoleData.Country == 1);
        return shu;
    }

    private IEnumerable<HeroManager> GetMyHerosInWei(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> wei = myHeroList.Where(x => x.RoleData.Country == 3);
        return wei;
    }

    private IEnumerable<HeroManager> GetMyHerosInWu(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> wu = myHeroList.Where(x => x.RoleData.Country == 2);
        return wu;
    }

    private IEnumerable<HeroManager> GetMyHerosInQun(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> qun = myHeroList.Where(x => x.RoleData.Country == 4);
        return qun;
    }

    /// <summary>
    /// Keeps each teammate whose Sex equals 1.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHerosInFemale(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> male = myHeroList.Where(x => x.RoleData.Sex == 1);
        return male;
    }

    /// <summary>
    /// The three class selectors use these Character codes: warrior 0, Ancher 1, mage 2. Effects 20
    /// to 22 filter on the same codes.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHerosInAncher(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> ancher = myHeroList.Where(x => x.RoleData.Character == 1);
        return ancher;
    }

    private IEnumerable<HeroManager> GetMyHerosInMage(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> mage = myHeroList.Where(x => x.RoleData.Character == 2);
        return mage;
    }

    private IEnumerable<HeroManager> GetMyHerosInWarrior(HeroManager owner)
    {
        List<HeroManager> myHeroList = owner.RoleData.Team.MyHeros;

        IEnumerable<HeroManager> warrior = myHeroList.Where(x => x.RoleData.Character == 0);
        return warrior;
    }

    //1 普通攻击+生命增加 30
    //valu1 攻击   value2 最大生命
    private void AtkHpUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            SkillTool.ATK_ChangePoint(ho, value1);
            SkillTool.HpMax_Change(ho, value2);
        }
    }

    //2 降低冷却时间 5
    //value1 降低点数
    private void SubCd(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Only value1 reaches SubCD_Point.
        foreach (HeroManager ho in target)
        {
            SkillTool.SubCD_Point(ho, value1);
        }
    }

    //3 反弹 20
    //value1 反弹概率
    private void GiveBack(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Each target gets its own closure capturing value1, attached to both CheckDF and
        // CheckSkillDF. The integer overload of UnityEngine.Random.Range returns 0 to 99, so the
        // check passes on value1 percent of rolls. Example: value1 20 passes on 20 of 100
        // outcomes. A value of 0 or less never fires, and 100 or more always fires.
        foreach (HeroManager ho in target)
        {
            Action<HeroManager, DataManager, RoleData, List<HeroManager>> giveBack = (HeroManager myowner, DataManager dataManager, RoleData r, List<HeroManager> t) =>
            {
                if (UnityEngine.Random.Range(0, 100) < value1)
                {
                    SGiveBackAtk(myowner, dataManager, r, t);
                }
            };
            ho.DataManager.CheckDF += giveBack;
            ho.DataManager.CheckSkillDF += giveBack;

        }
    }

    /// <summary>
    /// The reflected amount comes from the roleData passed by the hook, not from the leader config:
    /// SkillDataSpecial[0] percent of the damage source's MakeDamage. Example: 30 and 200 give 60.
    /// The cast to int truncates, so 59.9 becomes 59.
    /// </summary>
    public void SGiveBackAtk(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The hero to hit back is the owner's DamageSource, read now and handed to the coroutine.
        HeroManager hero = owner.RoleData.DamageSource;

        double num = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.MakeDamage;

        StartCoroutine(ISGiveBackAtk(owner, hero, (int)num));
    }

    /// <summary>
    /// Waits 0.2 seconds, then calls SkillTool.ReflactionHp on the attacker. The coroutine runs on
    /// this component, so it stops if this GameObject is deactivated or this component is destroyed
    /// first.
    /// </summary>
    private IEnumerator ISGiveBackAtk(HeroManager owner, HeroManager target, int value)
    {
        yield return new WaitForSeconds(0.2f);

        SkillTool.ReflactionHp(target, value, owner);
    }



    //4 攻击状态加成 95
    //value1攻击   value2攻速
    private void AtksUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Only value1 is passed to ATKS_Change.
            SkillTool.ATKS_Change(ho, value1);

        }
    }

    //5 普攻吸血
    private void XiXue(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // value1 is a percentage turned into a fraction: 15 adds 0.15 to _aXiXue.
            ho.RoleData._aXiXue += value1 * 0.01f;
            // Adding a handler to a delegate does not check for an existing one, so a hero buffed
            // twice runs AtkXiXue twice on each CheckAfterHitEnemy.
            ho.DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;
        }
    }

    //6 闪 5
    private void DodgeUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            SkillTool.Dodge_Change(ho, value1);
        }
    }

    //7 不中毒 60
    private void CantPosioned(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Effects 7 to 10 only clear one immunity flag on each target and read neither value.
            ho.RoleData.CanPoisoned = false;

        }
    }

    //8 不冰冻 70
    private void CantFrozen(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.CanFrozen = false;
        }
    }

    //9 不麻痹 90  
    private void CantThundered(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.CanThundered = false;
        }
    }

    //10 不燃烧 80
    private void CantFired(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.CanFired = false;
        }
    }

    //11 击杀回复
    private void KillCure(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Each target gets its own closure. On each normal kill it returns early if the killer
            // is dead; otherwise it heals the killer by value1 through HpRecoverHpMAXPoint.
            Action<HeroManager, DataManager, RoleData, List<HeroManager>> cure = (HeroManager myowner, DataManager dataManager, RoleData r, List<HeroManager> t) =>
            {
                if (SkillTool.CheckHeroDie(myowner))
                {
                    return;
                }
                SkillTool.HpRecoverHpMAXPoint(myowner, value1);
            };
            ho.DataManager.CheckKillTargetNormal += cure;
        }
    }


    //12 小攻击下毒
    private void AtkAddPosion(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Odds accumulate across effects. Example: OddsPoison 10 plus value1 15 ends at 25.
            // AddAttackBuffPoison is bound once more each time this effect runs.
            ho.RoleData.OddsPoison = ho.RoleData.OddsPoison + value1;
            ho.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
        }
    }


    //14 小攻击附冰冻
    private void AtkAddIce(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Same pattern as effect 12, applied to ice odds.
            ho.RoleData.OddsIce = ho.RoleData.OddsIce + value1;
            ho.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
        }
    }

    //13 小攻击附雷击
    private void AtkAddThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Effects 18 and 19 also raise OddsThunder and bind the same handler, so they stack
            // with this effect.
            ho.RoleData.OddsThunder = ho.RoleData.OddsThunder + value1;
            ho.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
        }
    }

    //15 小攻击附火烧
    private void AtkAddFire(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.OddsFire = ho.RoleData.OddsFire + value1;
            ho.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;
        }
    }

    //16 小攻击暴击按当前血量百分比
    private void CriticalWithTargetCurrentHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            Action<HeroManager, DataManager, RoleData, List<HeroManager>> critical = (HeroManager myowner, DataManager dataManager, RoleData r, List<HeroManager> t) =>
            {
                // On every critical, adds value1 percent of the current target's Hp to PassDamage.
                // Example: PassDamage 100, target Hp 500 and value1 10 give 150. RoleData.Target
                // must be set when CheckCritical fires, because it is dereferenced here.
                double newPassDamage = myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.Hp * value1 * 0.01;
                myowner.RoleData.PassDamage = (int)newPassDamage;
            };
            ho.DataManager.CheckCritical += critical;
        }
    }

    //17 小攻击暴击按最大血量百分比
    private void CriticalWithTargetMaxHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            Action<HeroManager, DataManager, RoleData, List<HeroManager>> critical = (HeroManager myowner, DataManager dataManager, RoleData r, List<HeroManager> t) =>
            {
                // Same formula, but using Hp_Max cast to int before the multiply. Example: Hp_Max
                // 1200.7 with value1 5 adds 60, from 1200 * 5 * 0.01.
                double newPassDamage = myowner.RoleData.PassDamage + (int)myowner.RoleData.Target.RoleData.Hp_Max * value1 * 0.01;
                myowner.RoleData.PassDamage = (int)newPassDamage;
            };
            ho.DataManager.CheckCritical += critical;
        }
    }

    //18 暴击附雷+会心
    private void AfterCriticalAddThunderAndCritical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Runs on every critical, not once. Each critical adds value1 to OddsThunder, binds
            // AddAttackBuffThunder again and applies value2 through CriticalAdd_Change, so the
            // bonus grows with every critical hit.
            Action<HeroManager, DataManager, RoleData, List<HeroManager>> criticalAdd = (HeroManager me, DataManager dataManager, RoleData r, List<HeroManager> t) =>
            {
                me.RoleData.OddsThunder = me.RoleData.OddsThunder + value1;
                me.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
                SkillTool.CriticalAdd_Change(me, value2);
            };
            ho.DataManager.CheckCritical += criticalAdd;
        }
    }

    //19 降血小攻击附雷
    private void HpDownAtkAddIce(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // The amount is negated before being passed to HpRecoverHpMAXPoint, so value1 lowers
            // health. value2, not value1, goes to OddsThunder.
            SkillTool.HpRecoverHpMAXPoint(ho, -value1);
            ho.RoleData.OddsThunder = ho.RoleData.OddsThunder + value2;
            ho.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
        }
    }

    //20 仅对战士可降低内伤
    private void NoWarriorBuffMage(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Filters the given targets by Character, so only the mages (code 2) among them change.
        // For each of them CanBeProOver is cleared and ProfessionOverValue grows by value1.
        IEnumerable<HeroManager> mage = target.Where(x => x.RoleData.Character == 2);
        foreach (HeroManager ho in mage)
        {
            ho.RoleData.CanBeProOver = false;
            ho.RoleData.ProfessionOverValue += value1;
        }
    }

    //21 仅对战法可降低内伤
    private void NoAncherBuffWarrior(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Same as effect 20, restricted to Character 0.
        IEnumerable<HeroManager> warrior = target.Where(x => x.RoleData.Character == 0);
        foreach (HeroManager ho in warrior)
        {
            ho.RoleData.CanBeProOver = false;
            ho.RoleData.ProfessionOverValue += value1;
        }
    }

    //22 仅对法枪可降低内伤
    private void NoMageBuffAncher(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Same as effect 20, restricted to Character 1.
        IEnumerable<HeroManager> ancher = target.Where(x => x.RoleData.Character == 1);
        foreach (HeroManager ho in ancher)
        {
            ho.RoleData.CanBeProOver = false;
            ho.RoleData.ProfessionOverValue += value1;
        }
    }

    //23 回血 1空 2时间
    private void CureSomeTime(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Starts one coroutine per target; each one heals its hero by value1 every value2 seconds.
        foreach (HeroManager ho in target)
        {
            StartCoroutine(SCureSomeTime(ho, value1, value2));
        }
    }

    /// <summary>
    /// Loops until the hero reaches the Die state. A tick is skipped, without ending the loop,
    /// while the game is won or over, while DataSource.AnimationTimeNor is false, or while Hp is 0
    /// or less. Example: durtime 3 and value 5 call HpRecoverHpMAXPoint(hero, 5) every 3 seconds
    /// and add the heal effect through BuffSystem.
    /// </summary>
    private IEnumerator SCureSomeTime(HeroManager hero, int value, int durtime)
    {
        while (true)
        {
            yield return new WaitForSeconds(durtime);
            // The death check comes before the skip conditions, so a dead hero ends the coroutine
            // instead of looping forever on skipped ticks.
            if (hero.State == HeroManager.MyState.Die)
            {
                yield break;
            }
            if (hero.GameManager.GameWin || hero.GameManager.GameOver || DataSource.AnimationTimeNor == false)
            {
                continue;
            }
            if (hero.RoleData.Hp <= 0)
            {
                continue;
            }
            SkillTool.HpRecoverHpMAXPoint(hero, value);
            BuffSystem.AddBuff_EffectHp(hero, 0);
        }
    }

    //24 暴击值提升 1空
    private void CriticalValueUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Only value1 is passed to CriticalAdd_Change.
            SkillTool.CriticalAdd_Change(ho, value1);
        }
    }

    //25 减伤率提升
    private void SubDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // The same value1 lowers both physical and skill damage, through two separate
            // SkillTool calls.
            SkillTool.SubPhyDamagePoint(ho, value1);
            SkillTool.SubSkillDamagePoint(ho, value1);
        }
    }

    //26 攻击与攻速 1空 2空
    private void AtkAndAtksUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // value1 goes to attack and value2 to attack speed.
            SkillTool.ATK_ChangePoint(ho, value1);
            SkillTool.ATKS_Change(ho, value2);
        }
    }

    //27 击杀回复有上限 1空 2空
    private void KillAndHeal(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            Action<HeroManager, DataManager, RoleData, List<HeroManager>> cure = (HeroManager myowner, DataManager dataManager, RoleData r, List<HeroManager> t) =>
            {
                // Heal = _aRecoveHp × the killed hero's BaseHp (cast to int) × value1 percent.
                // Example: _aRecoveHp 2, BaseHp 1000 and value1 5 give 100. Convert.ToInt32 rounds
                // to the nearest integer, sending halves to the even one. KillTarget must be set
                // when CheckKillTargetNormal fires.
                HeroManager killtarget = myowner.RoleData.KillTarget;
                double Hp = (myowner.RoleData._aRecoveHp * (int)killtarget.RoleData.BaseHp) * value1 * 0.01;
                int CuraHp = Convert.ToInt32(Hp);
                SkillTool.HpRecover(myowner, CuraHp, null);
            };
            ho.DataManager.CheckKillTargetNormal += cure;
        }
    }

    //28 回复被动触发条件大于值
    private void CureUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            // Passes value1 to SkillTool.a_RecoverHp once per target.
            SkillTool.a_RecoverHp(ho, value1);
        }
    }

    /// <summary>
    /// Effects 29 to 32 add value1 directly to one RoleData stat: DF, SkillPower, Hit or
    /// AntiCritical.
    /// </summary>
    private void DefUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.DF += value1;

        }
    }
    private void SkillPowerUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.SkillPower += value1;
        }
    }
    private void HitUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.Hit += value1;
        }

    }
    private void AntiCritUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (HeroManager ho in target)
        {
            ho.RoleData.AntiCritical += value1;
        }
    }

    /// <summary>
    /// Maps SkillViceId to an effect. Ids 1 to 32 each select one method, and any other id installs
    /// a placeholder, so every call assigns MyLeaderSkill. Example: id 13 selects AtkAddThunder and
    /// id 14 selects AtkAddIce.
    /// </summary>
    private void GetMyLeaderSkill(int num)
    {
        switch (num)
        {
            case 1:
                MyLeaderSkill = AtkHpUp;
                break;
            case 2:
                MyLeaderSkill = SubCd;
                break;
            case 3:
                MyLeaderSkill = GiveBack;
                break;
            case 4:
                MyLeaderSkill = AtksUp;
                break;
            case 5:
                MyLeaderSkill = XiXue;
                break;
            case 6:
                MyLeaderSkill = DodgeUp;
                break;
            case 7:
                MyLeaderSkill = CantPosioned;
                break;
            case 8:
                MyLeaderSkill = CantFrozen;
                break;
            case 9:
                MyLeaderSkill = CantThundered;
                break;
            case 10:
                MyLeaderSkill = CantFired;
                break;
            case 11:
                MyLeaderSkill = KillCure;
                break;
            case 12:
                MyLeaderSkill = AtkAddPosion;
                break;
            case 13:
                MyLeaderSkill = AtkAddThunder;
                break;
            case 14:
                MyLeaderSkill = AtkAddIce;
                break;
            case 15:
                MyLeaderSkill = AtkAddFire;
                break;
            case 16:
                MyLeaderSkill = CriticalWithTargetCurrentHp;
                break;
            case 17:
                MyLeaderSkill = CriticalWithTargetMaxHp;
                break;
            case 18:
                MyLeaderSkill = AfterCriticalAddThunderAndCritical;
                break;
            case 19:
                MyLeaderSkill = HpDownAtkAddIce;
                break;
            case 20:
                MyLeaderSkill = NoWarriorBuffMage;
                break;
            case 21:
                MyLeaderSkill = NoAncherBuffWarrior;
                break;
            case 22:
                MyLeaderSkill = NoMageBuffAncher;
                break;
            case 23:
                MyLeaderSkill = CureSomeTime;
                break;
            case 24:
                MyLeaderSkill = CriticalValueUp;
                break;
            case 25:
                MyLeaderSkill = SubDamageUp;
                break;
            case 26:
                MyLeaderSkill = AtkAndAtksUp;
                break;
            case 27:
                MyLeaderSkill = KillAndHeal;
                break;
            case 28:
                MyLeaderSkill = CureUp;
                break;
            case 29:
                MyLeaderSkill = DefUp;
                break;
            case 30:
                MyLeaderSkill = SkillPowerUp;
                break;
            case 31:
                MyLeaderSkill = HitUp;
                break;
            case 32:
                MyLeaderSkill = AntiCritUp;
                break;
            default:
                // The fallback ignores all four arguments and only writes a log line, so invoking
                // it from LeaderAllInOne for an unknown id changes no hero.
                MyLeaderSkill = (a, b, c, d) =>
                {
                    Debug.Log("统帅空空空");
                };
                break;
        }
    }
}
