/*
 * Resolves one hero's combat: it picks a normal-attack routine, computes outgoing damage, applies
 * incoming damage, and exposes hook delegates that skills subscribe to. Awake caches sibling
 * components, and Setup then derives stats and installs the attack routine that HitObj runs. For a
 * fighter, CriticalCheck rolls miss, defence and crit, a class-advantage bonus may be added, and
 * PassDamage hands the result to the target's Hurt. Hurt shields and subtracts HP through SubHP,
 * reports back to the attacker through SendMsToSource, and checks for death. RoleData fields such
 * as Target, PassDamage, IsCritical and HurtDamage carry values between these calls, so the order
 * of steps matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Lives on the same GameObject as the hero's other components; other heroes reach it through
/// HeroManager.DataManager to deliver damage and death notices.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Filled from sibling components in Awake.
    /// </summary>
    [HideInInspector]
    public RoleData RoleData;
    [HideInInspector]
    public AttackEffectCreator AttackEffectCreator;
    [HideInInspector]
    public HeroManager HeroManager;
    [HideInInspector]
    public SkillManager SkillManager;
    [HideInInspector]
    public TargetSelect TargetSelect;

    public delegate void AttackMode();

    /// <summary>
    /// 职业 (RoleData.Character)
    /// </summary>
    public enum HeroCharacter
    {
        /// <summary>
        /// The numeric values match the integer RoleData.Character cases that SetValue,
        /// SetAttackMode and the class-advantage checks switch on.
        /// </summary>
        Fighter = 0,
        Archer = 1,
        Wizard = 2
    }

    /// <summary>
    /// Normal-attack routine invoked by HitObj. SetAttackMode and every SetAttackMode_* method
    /// except Fighterhit2 replace it, so only one routine is installed at a time.
    /// </summary>
    public Action MyAttackMode;
    public SkillBiSha.ProType SkillEndProType;
    public Action<HeroManager, SkillBiSha.ProType, int> SkillEndBuff;

    /// <summary>
    /// List&lt;int&gt; does not override equality, so a lookup only finds an entry when given the
    /// same list instance that was used as the key.
    /// </summary>
    public Dictionary<List<int>, Action<HeroManager, int>> SkillList = new Dictionary<List<int>, Action<HeroManager, int>>();
    /// <summary>
    /// Percent chance, compared against a 0–99 roll in DoHurt, that a normal hit plays the hurt
    /// animation; SetValue sets it per class.
    /// </summary>
    public int HurtRate;

    #region 状态值
    /// <summary>
    /// Rewritten by every SkillHurt call, so it only reflects the most recent skill hit.
    /// </summary>
    public bool IsBeSkillCritical;
    public int SkillEndValue;
    /// <summary>
    /// Set to false when CheckHp kills the hero and to true when SkillHurt does.
    /// </summary>
    public bool BeKillBySkill;
    #endregion
    /// <summary>
    /// Hook points. Each one, when non-null, is called with the owning hero, this manager, its
    /// RoleData and a target list, at the moment its name describes. Subscribers may change
    /// RoleData fields that the calling method reads afterwards.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDFstart;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckSkillDFstart;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDF;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckSkillDF;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckAttack;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckKillTargetNormal;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDie;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckPartnerDie;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckEnemyDie;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeiDong;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckAfterHitEnemy;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeforePassDamage;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckKillTargetSkill;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckCritical;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeCritical;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeProfessionOver;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckWizardAttack;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckAddBuff;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckClearBuff;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckSkillEnd;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckShot;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDodge;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckUseSkill;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckMyTeamHeroUseSkill;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> MySkillLeader;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> MySpeciaSkill;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> MyLianXieSkill;
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> MySkillBiSha;
    /// <summary>
    /// Passed to GetMyTarget by the multi-target attack routines and the fighter splash hook.
    /// </summary>
    public HitType MyHitType;

    /// <summary>
    /// Caches components from the same GameObject. Setup later replaces TargetSelect with
    /// HeroManager's instance.
    /// </summary>
    private void Awake()
    {
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
        AttackEffectCreator = GetComponent<AttackEffectCreator>();
        SkillManager = GetComponent<SkillManager>();
        TargetSelect = GetComponent<TargetSelect>();
    }

    /// <summary>
    /// SetValue and SetAttackMode both need RoleData already populated, so Setup has to run after
    /// the hero's data is loaded.
    /// </summary>
    public void Setup()
    {
        SetValue();
        SetAttackMode();
        TargetSelect = HeroManager.TargetSelect;
    }

    void SetValue()
    {
        // Threshold taken from HP at setup time and truncated, e.g. Hp 1000 gives HPLow 300.
        RoleData.HPLow = (int)(RoleData.Hp * 0.3f);
        RoleData.ProfessionOverValue = DataSource.ProfessionOverValue;

        // A Character outside 0–2 leaves HurtRate at its previous value, which is 0 by default, so
        // the hurt animation then plays only on crits.
        switch (RoleData.Character)
        {
            case 0:
                HurtRate = DataSource.HurtRate_Fighter;
                break;

            case 1:
                HurtRate = DataSource.HurtRate_Ancher;
                break;

            case 2:
                HurtRate = DataSource.HurtRate_Wizard;
                break;
        }
    }

    /// <summary>
    /// Special and leader skills are always applied; an enemy-tagged hero in PVP mode returns
    /// before the linked skill is set up.
    /// </summary>
    public void SetSkill()
    {
        SetSpecialSkill();
        SetLeaderSkill();
        if (tag == "Enemy" && GameManager.GAMEMODE == GameManager.GameMODE.PVP)
            return;

        SetLianXie();
    }
    public void SetAttackMode()
    {
        // Subtracting the delegate from itself removes its whole invocation list and leaves null,
        // so the routine added below replaces the old one instead of stacking with it.
        if (MyAttackMode != null)
            MyAttackMode -= MyAttackMode;
        switch (RoleData.Character)
        {
            case 0:
                MyAttackMode += FighterHit;
                break;

            case 1:
                MyAttackMode += ArcherHit0;
                break;

            case 2:
                MyAttackMode += WizardHit0;
                break;

            // An unknown class falls back to the archer routine.
            default:
                MyAttackMode += ArcherHit0;
                break;
        }
    }

    /// <summary>
    /// Scales the current ATK by value1 percent, e.g. ATK 200 with value1 150 gives 300. Because it
    /// multiplies the current value, repeated calls compound. The hook is assigned with =, so it
    /// replaces any earlier CheckBeforePassDamage subscribers, and FighterHit runs it just before
    /// the main hit is passed on.
    /// </summary>
    public void SetAttackMode_Fighterhit2(int value1 = 0)
    {
        if (value1 != 0)
        {
            RoleData.ATK = (int) ( RoleData.ATK * value1 * 0.01);
        }
        CheckBeforePassDamage = (manager, dataManager,arg3,arg4) =>
        {
            // Targets collects the extra heroes hit by this splash.
            RoleData.Targets.Clear();
            List<HeroManager> targetsHero = GetMyTarget(MyHitType);

            #region 只有一个目标
            // With one target or none there is nothing to splash, and FighterHit's main hit
            // proceeds alone.
            if (targetsHero.Count <= 1)
                return;
            #endregion

            // The loop below overwrites these RoleData fields for each extra target, and
            // FighterHit reads them again after the hook returns, so they are saved here and
            // restored afterwards.
            var mainTarget = RoleData.Target;
            var mainDamage = RoleData.PassDamage;
            var mainCritical = RoleData.IsCritical;
            var mainProfessOver = RoleData.IsProfessOver;
            // Each extra target gets its own miss and crit roll. Target is set first because
            // CheckProFessOver reads RoleData.Target.
            for (int i = targetsHero.Count-1; i >= 0; i--)
            {
                if (targetsHero[i] == mainTarget)
                    continue;
                RoleData.Target = targetsHero[i];
                RoleData.PassDamage = CriticalCheck(targetsHero[i], HeroManager);
                // CriticalCheck returns 0 on a miss; this clamp only lifts fractional damage, so a
                // miss stays at 0.
                if (RoleData.PassDamage > 0 && RoleData.PassDamage < 1)
                    RoleData.PassDamage = 1;

                if (CheckProFessOver())
                    RoleData.PassDamage = ProfessionOver(RoleData.PassDamage);

                if (RoleData.IsCritical && CheckCritical != null)
                {
                    CheckCritical(HeroManager, this, RoleData, HeroManager.SkillTargets);
                }

                SkillTool.DamageHp(targetsHero[i], RoleData.PassDamage, HeroManager);
                RoleData.Targets.Add(targetsHero[i]);
            }
            // Restores the main hit's values so FighterHit continues with the original target and
            // damage.
            RoleData.Target = mainTarget;
            RoleData.PassDamage = mainDamage;
            RoleData.IsCritical = mainCritical;
            RoleData.IsProfessOver = mainProfessOver;
        };
    }

    /// <summary>
    /// value1 is a percent of BaseATK fixed at install time, e.g. BaseATK 100 with value1 60 gives
    /// 60 per arrow. value2 is the number of lowest-HP enemies to shoot. The reduced ATK applies
    /// only when more than one target is in play, and a lone target is hit with full BaseATK.
    /// </summary>
    public void SetAttackMode_ArcherHit1(int value1 = 0, int value2 = 1)
    {
        if (MyAttackMode != null)
        {
            MyAttackMode -= MyAttackMode;
        }
        var attack = value1 == 0 ? RoleData.BaseATK : (int) ( RoleData.BaseATK * value1 * 0.01);
        MyAttackMode += () =>
        {
            RoleData.Targets.Clear();
            if (value2 > 1)
            {
                var targets = TargetSelect.HpLowOneMore(global::TargetSelect.Type.enemy, value2);
                foreach (var hpValue in targets)
                {
                    RoleData.Target = hpValue;
                    // RoleData.ATK is overwritten on every attack and keeps that value afterwards,
                    // so it depends on the current target count rather than on the stat.
                    RoleData.ATK = targets.Count <= 1 ? RoleData.BaseATK : attack;
                    AttackEffectCreator.Shot(hpValue);
                    RoleData.Targets.Add(hpValue);
                }
            }
            else
            {
                var target = TargetSelect.HpLowOne(global::TargetSelect.Type.enemy);
                RoleData.Target = target;
                // In the single-shot branch the multi-target ATK is chosen by how many targets
                // AllTargets(1) reports, not by the number of shots.
                RoleData.ATK = TargetSelect.AllTargets(1).Count <= 1 ? RoleData.BaseATK : attack;
                AttackEffectCreator.Shot(target);
                RoleData.Targets.Add(target);
            }
        };
        AttackEffectCreator.ArrowLoadCount = 6;
    }
    /// <summary>
    /// Scales ATK once at install; repeated calls compound. The installed routine then shoots at
    /// every hero GetMyTarget returns and records them in Targets.
    /// </summary>
    public void SetAttackMode_ArcherHit2(int value1 = 0)
    {
        if (MyAttackMode != null)
        {
            MyAttackMode -= MyAttackMode;
        }
        if (value1 != 0)
        {
            RoleData.ATK = (int) (RoleData.ATK *  value1 * 0.01f);
        }
        MyAttackMode += () =>
        {
            RoleData.Targets.Clear();
            foreach (var target in GetMyTarget(MyHitType))
            {
                AttackEffectCreator.Shot(target);
                RoleData.Targets.Add(target);
            }
        };
        AttackEffectCreator.ArrowLoadCount = 6;
    }

    /// <summary>
    /// Same as the archer version, but null entries are filtered out of GetMyTarget's result before
    /// shooting.
    /// </summary>
    public void SetAttackMode_WizardHit1(int value1 = 0)
    {
        if (MyAttackMode != null)
        {
            MyAttackMode -= MyAttackMode;
        }
        if (value1 != 0)
        {
            RoleData.ATK = (int) (RoleData.ATK * value1 * 0.01f);
        }
        MyAttackMode += () =>
        {
            RoleData.Targets.Clear();

            foreach (var target in GetMyTarget(MyHitType).Where(x=>x != null))
            {
                AttackEffectCreator.Shot(target);
                RoleData.Targets.Add(target);
            }
        };
        AttackEffectCreator.ArrowLoadCount = 6;
    }

    /// <summary>
    /// Same ATK and target-count rules as SetAttackMode_ArcherHit1, but RoleData.Target is left
    /// unchanged while shooting.
    /// </summary>
    public void SetAttackMode_WizardHit2(int value1 = 0,int value2 = 1)
    {
        if (MyAttackMode != null)
        {
            MyAttackMode -= MyAttackMode;
        }
        var attack = value1 == 0 ? RoleData.BaseATK : (int) ( RoleData.BaseATK * value1 * 0.01);
        MyAttackMode += () =>
        {
            RoleData.Targets.Clear();
            if (value2 > 1)
            {
                var targets = TargetSelect.HpLowOneMore(global::TargetSelect.Type.enemy, value2);
                foreach (var hpValue in targets)
                {
                    RoleData.ATK = targets.Count <= 1 ? RoleData.BaseATK : attack;
                    AttackEffectCreator.Shot(hpValue);
                    RoleData.Targets.Add(hpValue);
                }
            }
            else
            {
                var target = TargetSelect.HpLowOne(global::TargetSelect.Type.enemy);
                RoleData.ATK = TargetSelect.AllTargets(1).Count <=1 ? RoleData.BaseATK:attack;
                AttackEffectCreator.Shot(target);
                RoleData.Targets.Add(target);
            }
        };
        AttackEffectCreator.ArrowLoadCount = 6;
    }

    /// <summary>
    /// 普攻
    /// </summary>
    public void HitObj(HeroManager target)
    {
        if (MyAttackMode != null)
            MyAttackMode();
    }

    /// <summary>
    /// Steps for a melee hit: roll damage, clamp it, add the class-advantage bonus, fire the crit
    /// hook, fire the pre-damage hook (which may splash), then deliver. Example: ATK 100, DF 40,
    /// BreakGuard 10 gives 70; a crit with CriticalAdd 50 adds 35 for 105; a 0.2 physical reduction
    /// gives 84; ProfessionOverValue 20 gives 100.8.
    /// </summary>
    private void FighterHit()
    {
        RoleData.PassDamage = CriticalCheck(RoleData.Target, HeroManager);
        // CriticalCheck returns 0 only on a miss or a null target, and that 0 is passed on
        // unchanged.
        if (RoleData.PassDamage > 0 && RoleData.PassDamage < 1)
            RoleData.PassDamage = 1;

        if (CheckProFessOver())
            RoleData.PassDamage = ProfessionOver(RoleData.PassDamage);

        if (RoleData.IsCritical && CheckCritical != null)
        {
            CheckCritical(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        // Runs after PassDamage is final but before delivery, so the splash hook sees this hit's
        // crit and class-advantage result.
        if (CheckBeforePassDamage != null)
            CheckBeforePassDamage(HeroManager, this, RoleData, HeroManager.SkillTargets);

        PassDamage(RoleData.Target, RoleData.PassDamage);
        AttackEffectSystem.GoHurtEffect_Fighter(RoleData.Target);
    }

    private void Fighterhit2(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        // Deals the current RoleData.PassDamage, unchanged, to each non-null hero that GetMyTarget
        // returns.
        foreach (var target in GetMyTarget(MyHitType).Where(x=> x != null))
        {
            SkillTool.DamageHp(target, RoleData.PassDamage, HeroManager);
        }
    }
    /// <summary>
    /// 普攻 猎手 0 (发射)
    /// </summary>
    private void ArcherHit0()
    {
        // Fires at the current RoleData.Target, then lets shot hooks react.
        AttackEffectCreator.Shot(RoleData.Target);
        if (CheckShot != null)
        {
            CheckShot(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// 普攻 猎手 1 (发射)
    /// </summary>
    private void ArcherHit1()
    {
        // Retargets to the lowest-HP enemy before firing.
        RoleData.Target = TargetSelect.GetSkillTarget(global::TargetSelect.SkillType.Hplow, global::TargetSelect.Type.enemy);
        AttackEffectCreator.Shot(RoleData.Target);
        if (CheckShot != null)
        {
            CheckShot(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }
    /// <summary>
    /// 普攻 法师 0(发射)
    /// </summary>
    private void WizardHit0()
    {
        // Fires at the current target with no hook.
        AttackEffectCreator.Shot(RoleData.Target);
    }

    public enum HitType
    {
        Row,
        Conlumn,
        All,
        One
    }

    /// <summary>
    /// 返回攻击的所有目标
    /// </summary>
    public List<HeroManager> GetMyTarget(HitType type)
    {
        List<HeroManager> myTargetHeros =new List<HeroManager>();
        List<HeroManager> targets = RoleData.Team.CurentEnemyTeam.MyHeros;
        if (RoleData.TargetNum >= targets.Count)
        {
            myTargetHeros.AddRange(targets.TakeWhile((t, i) => (i <= this.RoleData.TargetNum)));
            return myTargetHeros;
        }

        return  SortByRandom(myTargetHeros, targets).Take(RoleData.TargetNum).ToList();
    }
    #region 排序算法 
    /// <summary>
    /// 前排补位
    /// </summary>
    IEnumerable<HeroManager> SortByQianPai( List<HeroManager> myTargetHeros,List<HeroManager> targets)
    {
        List<HeroManager> one = targets.Where(p => p.RoleData.Row == 1).ToList();
        List<HeroManager> two = targets.Where(p => p.RoleData.Row == 2).ToList();
        List<HeroManager> Max = one.Count > two.Count ? one : two;
        List<HeroManager> Min = one.Count > two.Count ? two : one;

        for (int i = 0; i < Min.Count; i++)
        {
            myTargetHeros.Add(one[i]);
            myTargetHeros.Add(two[i]);
        }
        for (int i = Min.Count; i < Max.Count; i++)
        {
            myTargetHeros.Add(Max[i]);
        }
        return myTargetHeros;
    }

    /// <summary>
    /// 随机 (洗牌算法)
    /// </summary>
    IEnumerable<HeroManager> SortByRandom(List<HeroManager> myTargetHeros, List<HeroManager> targets)
    {
        var index = new List<int>();
        while (true)
        {
            if (index.Count == targets.Count)
                break;
            var n = DataSource.RandomValue.Next(targets.Count);
            if (!index.Contains(n))
            {
                index.Add(n);
            }
        }

        for (int i = 0; i < index.Count; i++)
        {
            myTargetHeros.Add(targets[index[i]]);
        }
        return myTargetHeros;
    }

    #endregion

    /// <summary>
    /// Forwards the damage to the attacker's DataManager so it can record it and run on-hit
    /// effects. A null source or a missing RoleData ends the call quietly.
    /// </summary>
    void SendMsToSource(HeroManager damagesourceObj = null, double damage = 0, bool skillHurt = false)
    {
        #region 基础检测
        if (damagesourceObj == null)
        {
            return;
        }
        var sourceData = damagesourceObj.RoleData;
        if (sourceData == null)
        {
            return;
        }
        var sourceRole = damagesourceObj.DataManager;
        #endregion
        sourceRole.GetHurterMs(damage, HeroManager, skillHurt);
    }

    /// <summary>
    /// Always records the last and total damage dealt. Skill damage, or a null hurter, returns
    /// before the on-hit hook and before the JustXiXue recovery, which heals a fixed amount only
    /// while HP is below maximum.
    /// </summary>
    public void GetHurterMs(double damage, HeroManager hurter, bool skillhurt)
    {
        RoleData.MakeDamage = damage;
        RoleData.AllDamage += damage;
        if (skillhurt || hurter == null)
            return;
        if (CheckAfterHitEnemy != null)
        {
            CheckAfterHitEnemy(HeroManager, this, RoleData, new List<HeroManager>() { hurter });

        }
        if (RoleData.JustXiXue > 0 && RoleData.Hp < RoleData.HpMax)
        {
            SkillTool.HpRecover(HeroManager,RoleData.JustXiXue);
            BuffSystem.AddBuff_EffectHp(HeroManager, 0);
        }
    }

    /// <summary>
    /// Subtracts through SubHP, so shields still absorb, then shows a normal damage label. No hooks
    /// and no death check run here.
    /// </summary>
    public void BuffHurt(int val)
    {
        if (!RoleData.CanHurt)
        {
            return;
        }
        SubHP(val);
        LabelManager.Hurt_Normal(HeroManager, val);
    }

    /// <summary>
    /// In boss or show modes, pushes this hero's current HP to the boss display, but only when this
    /// hero is the registered boss.
    /// </summary>
    void BossPassHurt()
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS || GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            if (DataSource.Boss != null && DataSource.Boss == HeroManager)
            {
                HeroManager.GameManager.PlotManagerBoss.HpChange(RoleData.Hp);
            }
        }
    }

    /// <summary>
    /// Adds the raw amount, before shields, to the boss damage total.
    /// </summary>
    void BossStoreHurtValue(double val)
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS || GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            if (DataSource.Boss != null && DataSource.Boss == HeroManager)
            {
                DataSource.MakeDamageBoss += val;
            }
        }
    }

    /// <summary>
    /// 血量恢复
    /// </summary>
    public void RecoverHp(double val)
    {
        var recoverHpValue = (int)( val * RoleData._aRecoveHp);
        SendRecoverValueToTeam(recoverHpValue);
        RoleData.Hp = RoleData.Hp + recoverHpValue;
        LabelManager.RecoverHp(HeroManager, Mathf.RoundToInt(recoverHpValue));
        BossPassHurt();
    }
    /// <summary>
    /// 把治疗值发送小队计算
    /// </summary>
    void SendRecoverValueToTeam(int val)
    {
        RoleData.Team.GetHpRecoverValue(val);
    }
    /// <summary>
    /// The shield absorbs first. Example: 50 damage against Shield 30 leaves 20 for HP, and the
    /// shield drops to −20. An excess of 1 or less is treated as 0, so 31 against Shield 30 removes
    /// no HP. The shield label appears only if some shield remains.
    /// </summary>
    void SubHP(double val)
    {
        var damgeOver = val - RoleData.Shield > 1 ? val - RoleData.Shield : 0;
        RoleData.HurtDamage = damgeOver;
        RoleData.HurtDamageAll += damgeOver;
        RoleData.Shield -= (int)val;
        RoleData.Hp = RoleData.Hp - (int)damgeOver;
        if (RoleData.Shield > 0)
            Shield();
        BossPassHurt();
        BossStoreHurtValue(val);

        // Enemy heroes have no seat UI, so the low-HP indicator is only updated for the player's
        // side, using a 30% of HpMax threshold.
        if (tag == "Enemy")
            return;

        if (RoleData.Hp <= RoleData.HpMax * 0.3f)
        {
            RoleData.UiSeat.BloodIsLow(true);
        }

        if (RoleData.Hp >= RoleData.HpMax * 0.3f)
        {
            RoleData.UiSeat.BloodIsLow(false);
        }
    }
    /// <summary>
    /// Plays the hurt animation on a HurtRate% roll, or always on a crit, when animations are
    /// allowed. The crit label is used only when a crit deals more than 10 damage. Both labels show
    /// RoleData.HurtDamage, which SubHP has already reduced by the shield.
    /// </summary>
    void DoHurt(bool critical = false, bool professover = false, double damage = 1)
    {
        var randomValue = DataSource.RandomValue.Next(100);
        if (RoleData.CanHurtAnimation)
        {
            if (randomValue < HurtRate || critical)
            {
                HeroManager.State = HeroManager.MyState.Hurt;
            }
        }

        if (critical && damage > 10)
        {
            LabelManager.Hurt_Critical(HeroManager, RoleData.HurtDamage);
        }
        else
        {
            LabelManager.Hurt_Normal(HeroManager, RoleData.HurtDamage);
        }
    }
    /// <summary>
    /// At zero HP or below, the hero dies only if CanDie is set, but CheckDie fires either way.
    /// </summary>
    void CheckHp()
    {
        if (RoleData.Hp <= 0)
        {
            if (RoleData.CanDie)
            {
                BeKillBySkill = false;
                HeroManager.State = HeroManager.MyState.Die;
            }

            if (CheckDie != null)
            {
                CheckDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
            }

        }
    }
    /// <summary>
    /// The parameter is the attacker. A miss happens when the 0–99 roll is at or below the dodge
    /// odds, so odds of 20 make 21 of 100 rolls miss. On a miss the dodge hook fires and HurtDamage
    /// is zeroed.
    /// </summary>
    public bool TryMiss(HeroManager damage)
    {
        var randomValue = DataSource.RandomValue.Next(100);
        var missOddds = RoleData.DodgeInFight(damage);
        if (randomValue > missOddds)
        {
            return false;
        }
        else
        {
            if (CheckDodge != null)
            {
                CheckDodge(HeroManager, this, RoleData, HeroManager.SkillTargets);
            }
            #region 检查技能损失
            RoleData.HurtDamage = 0;
            #endregion
            return true;
        }
    }

    /// <summary>
    /// Does nothing unless IsBeiDongSkill is non-zero. Enemy heroes return before the anger bar
    /// update, and a missing seat is logged for them.
    /// </summary>
    public void UseJueXingSkillImmediate()
    {
        if (RoleData.IsBeiDongSkill == 0)
            return;
        SkillManager.MySkillHit();
        if (tag == "Enemy")
        {
            if (RoleData.UiSeat == null)
            {
                Debug.LogError("位置是空的");
            }
            return;
        }
        RoleData.UiSeat.ChangeAngryBar(1);

    }

    /// <summary>
    /// Kills the hero directly, without touching HP or any hooks, while keeping the killer as
    /// DamageSource.
    /// </summary>
    public void MakeDie(HeroManager damgeSource)
    {
        RoleData.DamageSource = damgeSource;
        HeroManager.State = HeroManager.MyState.Die;
    }
    /// <summary>
    /// Called on the target during CriticalCheck, so it clears the target's IsCritical flag; the
    /// attacker's flag was already reset there.
    /// </summary>
    public void Miss()
    {
        RoleData.IsCritical = false;
        LabelManager.Hurt_Miss(HeroManager);
    }

    public void Shield()
    {
        LabelManager.Hurt_Shield(HeroManager);
    }

    /// <summary>
    /// 检测是不是职业克制 
    /// </summary>
    public bool CheckProFessOver()
    {
        if (RoleData.Target == null)
            return false;
        if (!RoleData.Target.RoleData.CanBeProOver)
        {
            RoleData.IsProfessOver = false;
            return RoleData.IsProfessOver;
        }
        if (RoleData.AllProOver)
        {
            RoleData.IsProfessOver = true;
            return RoleData.IsProfessOver;
        }
        switch (RoleData.Character)
        {
            case 0:
                if (RoleData.Target.RoleData.Character == 1)
                {
                    RoleData.IsProfessOver = true;
                    return RoleData.IsProfessOver;
                }
                break;

            case 1:
                if (RoleData.Target.RoleData.Character == 2)
                {
                    RoleData.IsProfessOver = true;
                    return RoleData.IsProfessOver;
                }
                break;

            case 2:
                if (RoleData.Target.RoleData.Character == 0)
                {
                    RoleData.IsProfessOver = true;
                    return RoleData.IsProfessOver;
                }

                break;
        }
        RoleData.IsProfessOver = false;
        return RoleData.IsProfessOver;
    }

    /// <summary>
    /// The same cycle seen from the defender's side, using the attacker's class and this hero's
    /// CanBeProOver. IsProfessOver is not written here.
    /// </summary>
    private bool CheckSkillProFessOver(HeroManager sourceObj)
    {
        var source = sourceObj.RoleData;
        if (!RoleData.CanBeProOver)
            return false;
        if (source.AllProOver)
            return true;
        return (source.Character == 0 && RoleData.Character == 1)
            || (source.Character == 1 && RoleData.Character == 2)
            || (source.Character == 2 && RoleData.Character == 0);
    }

    public void BeAddBuff()
    {
        if (CheckAddBuff != null)
        {
            CheckAddBuff(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }
    public void BeClearBuff()
    {
        if (CheckClearBuff != null)
        {
            CheckClearBuff(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    ///  职业克制增加伤害
    /// </summary>
    public double ProfessionOver( double damage)
    {
        damage = damage + (damage * RoleData.ProfessionOverValue * 0.01f);
        return damage;
    }

    /// <summary>
    /// 普攻穿透伤害
    /// </summary>
    private void PassDamage(HeroManager target, double value)
    {
        target.DataManager.Hurt(value, HeroManager, RoleData.IsCritical, RoleData.IsProfessOver);
    }

    /// <summary>
    /// Records the kill before the hook runs, so subscribers can read it from RoleData.KillTarget.
    /// </summary>
    public void KillOne(HeroManager o)
    {
        RoleData.KillTarget = o;
        if (CheckKillTargetNormal == null)
            return;

        CheckKillTargetNormal(HeroManager, this, RoleData, HeroManager.SkillTargets);
    }

    /// <summary>
    /// A direct hit without crit, class-advantage or DF hooks. Zero damage is ignored, and because
    /// the input is an int, any other value below 1 is negative and becomes 1.
    /// </summary>
    public void HurtImmediate(int getDamage, HeroManager sourceObj)
    {
        RoleData.DamageSource = sourceObj;
        RoleData.HurtDamage = getDamage;
        if (RoleData.HurtDamage == 0)
        {
            return;
        }
        if (RoleData.HurtDamage < 1)
        {
            RoleData.HurtDamage = 1;
        }
        SubHP(RoleData.HurtDamage);
        SendMsToSource(sourceObj, RoleData.HurtDamage, false);
        DoHurt(false, false, 1);
        CheckHp();
    }

    /// <summary>
    /// Credits the reflecting hero's totals directly instead of going through SendMsToSource. The
    /// label shows HurtDamage as SubHP left it after the shield. There is no zero check.
    /// </summary>
    public void ReflactionHurt(int getDamage, HeroManager sourceObj)
    {
        RoleData.DamageSource = sourceObj;
        sourceObj.RoleData.ReflcationDamage += getDamage;
        sourceObj.RoleData.AllDamage += getDamage;
        SubHP(getDamage);
        LabelManager.Hurt_Skill(HeroManager, RoleData.HurtDamage);
        CheckHp();
    }
    /// <summary>
    /// The crit and class-advantage hooks fire before the CanHurt and AnimationTimeNor checks, so
    /// they run even when the hit is then dropped. Zero damage is ignored and negative damage
    /// becomes 1. SubHP reads RoleData.HurtDamage after CheckDFstart, so a subscriber that changes
    /// it changes the damage taken.
    /// </summary>
    public void Hurt(double getDamage, HeroManager sourceObj, bool critical = false, bool professionOver = false)
    {
        RoleData.DamageSource = sourceObj;
        RoleData.HurtDamage = getDamage;
        if (critical && CheckBeCritical != null)
        {
            CheckBeCritical(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        if (professionOver && CheckBeProfessionOver != null)
            CheckBeProfessionOver(HeroManager, this, RoleData, HeroManager.SkillTargets);
        if (!RoleData.CanHurt || !DataSource.AnimationTimeNor)
            return;
        if (RoleData.HurtDamage == 0)
        {
            return;
        }
        if (RoleData.HurtDamage < 1)
        {
            RoleData.HurtDamage = 1;
        }

        if (CheckDFstart != null)
        {
            CheckDFstart(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        SubHP(RoleData.HurtDamage);
        SendMsToSource(sourceObj, RoleData.HurtDamage, false);
        DoHurt(critical, professionOver, RoleData.HurtDamage);

        if (CheckDF != null)
        {
            CheckDF(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        CheckHp();
    }

    /// <summary>
    /// 受到技能伤害
    /// </summary>
    public void SkillHurt(int GetDamage, HeroManager sourceObj)
    {
        if (!RoleData.CanHurt || !RoleData.CanSkillHurt)
        {
            return;
        }

        if (GetDamage < 1)
        {
            return;
        }
        RoleData.DamageSource = sourceObj;

        double skillDamageValue = sourceObj.RoleData._aSkillDamageValue;

        var iscritical=CheckSkillCritical(sourceObj);
        IsBeSkillCritical = iscritical;

        if (IsBeSkillCritical)
        {
            double GetCritical = sourceObj.RoleData.CriticalAdd * 0.01;
            GetCritical = Math.Max(0, GetCritical);

            skillDamageValue += GetCritical;
        }

        double skillDamage = GetDamage * skillDamageValue;
        if (CheckSkillProFessOver(sourceObj))
        {
            skillDamage = sourceObj.DataManager.ProfessionOver(skillDamage);
        }
        GetDamage = Mathf.RoundToInt((float)skillDamage);

        if (GetDamage <= 0)
        {
            GetDamage = 1;
        }

        // HurtSkillDamage is read again after CheckSkillDFstart, so subscribers can change the
        // amount before SubHP applies it.
        RoleData.HurtSkillDamage = GetDamage;
        RoleData.HurtDamageAll += GetDamage;

        if (CheckSkillDFstart != null)
        {
            CheckSkillDFstart(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        SubHP(RoleData.HurtSkillDamage);
        // Passes HurtDamage, which SubHP set to the post-shield amount, and flags the hit as skill
        // damage, so the attacker records it without on-hit effects.
        SendMsToSource(sourceObj, RoleData.HurtDamage, true);

        if (IsBeSkillCritical)
        {
            LabelManager.Hurt_CriticalSkill(HeroManager, RoleData.HurtDamage);
        }
        else
        {
            LabelManager.Hurt_Skill(HeroManager, RoleData.HurtDamage);
        }

        if (CheckSkillDF != null)
        {
            CheckSkillDF(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        // A skill kill sets BeKillBySkill, fires CheckDie before the state change, and then tells
        // the attacker through MySkillKillOne. A survivor always plays the hurt animation when
        // allowed, with no HurtRate roll.
        if (RoleData.Hp <= 0 && RoleData.CanDie)
        {
            BeKillBySkill = true;

            if (CheckDie != null)
            {
                CheckDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
            }

            HeroManager.State = HeroManager.MyState.Die;
            RoleData.DamageSource.DataManager.MySkillKillOne(gameObject);
        }
        else
        {
            if (RoleData.CanHurtAnimation)
                HeroManager.State = HeroManager.MyState.Hurt;
        }
    }

    /// <summary>
    /// CriticalSkill is a percent, e.g. 30 succeeds on rolls 0–29.
    /// </summary>
    bool CheckSkillCritical(HeroManager sourceObj)
    {
        var randomValue = DataSource.RandomValue.Next(100);
        return  randomValue < sourceObj.RoleData.CriticalSkill;
    }

    /// <summary>
    /// 暴击检测, 返回伤害
    /// </summary>
    /// <returns> </returns>
    public double CriticalCheck(HeroManager target, HeroManager owner)
    {
        RoleData.IsCritical = false;
        double passDamage = 0;
        if (target == null)
            return 0;

        //1miss判定
        if (target.DataManager.TryMiss(owner))
        {
            target.DataManager.Miss();
            return passDamage;
        }

        // Fires only after the miss check, so attack hooks do not run on dodged hits.
        if (CheckAttack != null)
        {
            CheckAttack(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        var targetdata = target.RoleData;
        passDamage = RoleData.ATK * 1 - (targetdata.DF - RoleData.BreakGuard);
        //2伤害判定
        var randomValue = DataSource.RandomValue.Next(100);
        if (randomValue < RoleData.CriticalInFight(target)) //暴击判定
        {
            RoleData.IsCritical = true;
            var critical = passDamage * RoleData.CriticalAdd *0.01f;
            critical = Math.Max(0, critical);
            passDamage += (int)critical;
        }

        if (passDamage <= 0)
        {
            return 1;
        }

        var damageOver = (int) (passDamage *(1 - targetdata._aSubPhyDamage));
        passDamage = (damageOver <= 0) ? 1 : damageOver; //伤害小于0 按1处理

        return passDamage;
    }

    /// <summary>
    /// 检查技能所有 --使用技能
    /// </summary>
    public void CheckSkillUes()
    {
        if (CheckMyTeamHeroUseSkill != null)
        {
            CheckMyTeamHeroUseSkill(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// Stores the fallen ally first so the hook can read it from RoleData.
    /// </summary>
    public void GetPartnerDieMs(HeroManager hero)
    {
        RoleData.LasetPartnerDie = hero;

        if (CheckPartnerDie != null)
        {
            CheckPartnerDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// Stores the fallen enemy first so the hook can read it from RoleData.
    /// </summary>
    public void GetEnemyDieMs(HeroManager hero)
    {
        RoleData.LasetEnemyDie = hero;

        if (CheckEnemyDie != null)
        {
            CheckEnemyDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// Fires the skill-kill hook with this hero's own data.
    /// </summary>
    public void MySkillKillOne(GameObject one)
    {
        if (CheckKillTargetSkill != null)
        {
            CheckKillTargetSkill(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }
    /// <summary>
    /// 检查攻击列表 UseSkill 进入技能
    /// </summary>
    public void UseSkill()
    {
        if (CheckUseSkill != null)
        {
            CheckUseSkill(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
        HeroManager.State = HeroManager.MyState.Skill;
    }
    /// <summary>
    /// Empty special-skill data is replaced with three 10s and logged. The skill hook is given a
    /// null target list.
    /// </summary>
    void SetSpecialSkill()
    {
        if (RoleData.SkillDataSpecial.Count == 0)
        {
            RoleData.SkillDataSpecial = new List<int>() { 10, 10, 10 };
            Debug.Log(RoleData.Name + "的特殊技能数据出错");
        }

        if (MySpeciaSkill == null)
            return;
        MySpeciaSkill(HeroManager, this, RoleData, null);
    }

    /// <summary>
    /// Empty linked-skill data gets the same three-10 default without a log, and the hook is given
    /// this hero's own team.
    /// </summary>
    void SetLianXie()
    {
        if (RoleData.LianXieData.Count == 0)
        {
            RoleData.LianXieData = new List<int>() { 10, 10, 10 };
        }

        if (MyLianXieSkill == null)
            return;
        MyLianXieSkill(HeroManager, this, RoleData, RoleData.Team.MyHeros);
    }
    /// <summary>
    /// Skipped when Type is 0 or there is no leader data; otherwise the hook is applied to this
    /// hero's own team.
    /// </summary>
    void SetLeaderSkill()
    {
        if (RoleData.Type == 0 || RoleData.SkillDataLeader.Count == 0)
        {
            return;
        }

        if (MySkillLeader == null)
            return;
        MySkillLeader(HeroManager, this, RoleData, RoleData.Team.MyHeros);
    }
}
