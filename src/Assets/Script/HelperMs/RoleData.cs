/*
 * Holds one combat unit's stats and battle state. Its properties enforce rules on write: damage
 * totals never go negative, HP is capped at Hp_Max and sets Bdie, and an emptied shield ends its
 * buff object. It also turns Critical and Dodge into in-fight percentages against the opponent's
 * AntiCritical or Hit, and splits the kill-skill effect strings into integer groups in SkillId. A
 * coroutine raises JueXingCount every half second, and HeroJueXingValue combines that count with
 * the damage totals.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using SmartLocalization.Editor;
using UnityEngine;
using System.Collections.Generic;

public class RoleData : MonoBehaviour
{
    public const float DodgeLimit = 0.5f, CriticalLimit = 0.5f;
    public BloodBarOp BloodBarOp;
    public bool CanDie = true;
    public bool CanSkillHurt = true;
    public bool CanBeProOver = true;

    /// <summary>
    /// Stored as an obscured int. Writes should go through Hp so that the Hp_Max cap, Bdie and the
    /// blood bar stay in step.
    /// </summary>
    public ObscuredInt Hp_Current;

    public ObscuredInt HPLow;
    public TeamManager Team;

    public string EnemyTag;
    public List<HeroManager> Targets = new List<HeroManager>();
    public List<HeroManager> SkillTargets = new List<HeroManager>();

    public bool IsDropItem;
    public bool IsDropChip;
    public bool CanHurtAnimation; //是否能受击动画
    public bool UsingSkill;

    //受到的伤害
    private double _hurtDamage;


    /// <summary>
    /// Recomputed by the Hp setter on each write. While it is true, CanHurt = false no longer
    /// schedules the one-second re-enable.
    /// </summary>
    public bool Bdie;

    //受到的技能造成的伤害
    private int _hurtSkillDamage;

    /// <summary>
    /// 所有伤害统计
    /// </summary>
    public double HurtDamageAll;


    public float _aRecoveHp = 1.0f; //百分比回血率

    #region 伤害统计

    public double MakeDamage; //物理 对他人造成的伤害
    public double PassDamage;

    public int MakeSkillDamage; //技能 对他人造成的伤害
    public double _aSkillDamageValue = 1; //技能伤害增加百分比

    public double AllMyDamage; //对所有对象造成的伤害
    #endregion


    public int Quality; //品质
    public int Sex; //性别
    public int Level;
    public int ReflcationDamage;

    #region 角色性状

    public int Character; //物理/辅助/魔法
    public double FightValue;
    public bool _canhurt;
    public bool HasJueXing; //判断是否能放爆气技

    public int JueXingCount;
    

    #endregion

    public int Exp; //经验
    public int MaxLv; //最大等级
    public int Type;
    public int Mode; //模式A/B
    public bool IsCritical;
    public bool IsProfessOver;
    public bool TalentSkill;
    public bool AllProOver;
    public bool BeSelect;
    public HeroManager DamageSource;

    public ObscuredFloat ATK; //攻击力
    public ObscuredFloat BaseATK; //ATK + X
    public ObscuredFloat AttackRate_Base; //基础攻击率
    public ObscuredFloat AttackRate_Use; //当前攻击率

    public float AnimationSpeed_Base;
    public float AnimationSpeed_Use;

    public double AttackCount_Base;
    public double AttackCount_Use;
    public float ProfessionOverValue;
    public float StoreFValue;
    public bool StoreBValue;

    public ObscuredInt Critical; //暴击
    public int CriticalSkill; //技能暴击
    public double CriticalAdd;

    public ObscuredInt Dodge; //闪避

    public bool SkillReady;

    public HeroManager Target;
    public HeroManager KillTarget;
    public HeroManager LasetPartnerDie;
    public HeroManager LasetEnemyDie;

    public UISeat UiSeat;
    public SeatManager SeatManager;
    public UISprite UiHpBloodBar;

    public ObscuredFloat DF; //防御力


    public ObscuredInt Hp_Max; //最大值
    public ObscuredInt BaseHp; //初始生命值

    public int OddsEscape;


    public int Wave;
    public int Seat;
    public int Row;
    public int Country;
    public int Leadership; //统御力
    public bool StoreHasSkillBuff;

    #region 技能

    public HeroManager SkillTarget;

    public string SkillName;
    public string SkillDescribe;
    public int SkillType;
    public int SkillTargetType;
    public int IsBeiDongSkill;

    public int SkillCD_Use; //cd时间
    public int SkillCD_Base;
    public int SkillCd_Current;

    public List<int> LianXieData; //锁定技能列表
    public SkillConfig SkillLeader; //统御力技能配置
    public SkillConfig SkillFuJiang; //副将技能配置

    private SkillKillConfig _skillBiSha; //必杀技能配置

    private int _shield; //盾值
    private GameObject _shieldObj;
    private HeroManager _shieldHero;


    /// <summary>
    /// 回血率	恢复包含盾牌值ObscuredInt int值为回血百分比
    /// </summary>
    public double RecoverRate;

    /// <summary>
    /// 吸血	额外吸血量ObscuredInt int值为固定值
    /// </summary>
    public double JustXiXue;

    /// <summary>
    /// 吸血	额外吸血量ObscuredInt int值为百分比
    /// </summary>
    public double XiXueRate;

    /// <summary>
    /// 命中率（%）
    /// </summary>
    public int Hit;

    /// <summary>
    /// 闪避修正（%）
    /// </summary>
    public double DodgeCorrect;

    /// <summary>
    /// 反暴击
    /// </summary>
    public int AntiCritical;

    /// <summary>
    /// 破防率
    /// </summary>
    public int BreakGuard;

    /// <summary>
    /// 暴击修正值（%确定）
    /// </summary>
    public double CriticalCorrect;

    /// <summary>
    /// 技能威力
    /// </summary>
    public ObscuredFloat SkillPower;

    /// <summary>
    /// 技能系数
    /// </summary>
    public ObscuredFloat SkillFactor;

    /// <summary>
    /// 攻击比
    /// </summary>
    public ObscuredFloat AtkRate;

    public int MySkillType;
    public int LeaderNum;
    public int LeaderTargetNum;
    public int SpecialNum;
    public int SpecialTargetNum;

    #endregion


    #region 锁定技能

    public List<string> LianXieTarget;
    public List<string> LianXieBuff;
    public List<string> LianXieBuffValue;

    public int LianXieCount;

    public float _aXiXue;
    public float _aSkillXiXue;
    public float _aRateRecoverHp;
     public float _aHpMaxDamageTarget;
    public float _aHpMaxDamageOwern;
    public ObscuredFloat _aSubPhyDamage=0;
    public ObscuredInt SubPhyDamageValue = 0;
    public ObscuredFloat _aSubSkillDamage=0;
    public ObscuredInt SubSkillDamageValue=0;
    #endregion

    #region 几率   debuff

    public bool CanPoisoned = true;
    public bool CanFired = true;
    public bool CanThundered = true;
    public bool CanFrozen = true;

    public int OddsPoison;
    public int OddsFire;
    public int OddsThunder;
    public int OddsIce;

    public int PoisonAddTime;
    public int FireAddTime;
    public int ThunderAddTime;
    public int IceAddTime;

    public bool HasDebuff;
    public bool HasDebuffPoinson;
    public bool HasDebuffFire;
    public bool HasDebuffThnder;
    public bool HasDebuffIce;

    public Buff DebuffIce;
    public Buff DebuffFire;
    public Buff DebuffThunder;
    public Buff DebuffPoint;

    public float StoreValueIce;
    public float StoreValueFire;
    public float StoreValuePoison;
    public float StoreValueThunder;
    #endregion


    #region 免疫

    public int OddsImmuneIce;
    public int OddsImmunePoison;
    public int OddsImmuneThunder;
    public int OddsImmuneFire;

    #endregion

    #region Get From GameInfo
    /// <summary>
    /// Filled only by the SkillBiSha setter, with one inner list per non-empty effect string. Each
    /// assignment appends to the groups already here.
    /// </summary>
    public List<List<int>> SkillId = new List<List<int>>();
    
    public int TargetNum = 5;

    [Group("Get From GameInfo")]
    public int UiLittleIconAtlasNum; //小图标

    [Group("Get From GameInfo")]
    public string UiLittleIconName;

    [Group("Get From GameInfo")]
    public int UiEffectAtlasNum; //特效图片

    [Group("Get From GameInfo")]
    public string EffectIconName; //特效图片

    [Group("Get From GameInfo")]
    public string EffectWordName; //特效图片

    #endregion

    public string SystemId;
    public string HeroId;

    public string Name;
    public DataManager.HitType MyHitype = DataManager.HitType.All;

    #region 技能

    public List<int> SkillDataLeader = new List<int>();
    public List<int> SkillDataBiSha = new List<int>();
    public List<int> SkillDataSpecial = new List<int>();

    #endregion

    public string Sound;

    public Action<HeroManager> DropAction;
    public int DropNum;

    private System.Collections.IEnumerator _jueXingRoutine;


    /// <summary>
    /// Negative writes are stored as 0, so subtracting past zero leaves the total at 0.
    /// </summary>
    public double HurtDamage
    {
        get { return _hurtDamage; }
        set { _hurtDamage = value < 0 ? 0 : value; }
    }

    public int HurtSkillDamage
    {
        get { return _hurtSkillDamage; }
        set { _hurtSkillDamage = value >= 0 ? value : 0; }
    }

    /// <summary>
    /// Every write also refreshes the anger bar when a BloodBarOp is attached. HeroJueXingValue
    /// reads this total.
    /// </summary>
    public double AllDamage
    {
        get { return AllMyDamage; }
        set
        {
            AllMyDamage = value;
            if (BloodBarOp != null)
                BloodBarOp.SetAngerBar();
        }
    }

    /// <summary>
    /// Setting false on a living unit schedules CanHurtTrue one second later, which makes the
    /// immunity last about a second. Setting true does not cancel a pending re-enable.
    /// </summary>
    public bool CanHurt
    {
        get { return _canhurt; }
        set
        {
            _canhurt = value;
            if (!value&&!Bdie)
            {
                Invoke("CanHurtTrue", 1);
            }
        }
    }

    /// <summary>
    /// Called only through Invoke by its string name, so renaming it breaks the timed re-enable.
    /// </summary>
    void CanHurtTrue()
    {
        _canhurt = true;
    }


    /// <summary>
    /// Returns a crit chance in whole percent. If the target is null, raw Critical is returned.
    /// Example: Critical 40, AntiCritical 20, CriticalCorrect 10 gives c = 20, so 0.5*20/40 + 0.10
    /// = 0.35, which returns 35.
    /// </summary>
    public int CriticalInFight(HeroManager target)
    {
        if (target != null)
        {
            // When AntiCritical matches or exceeds Critical, only the correction (already a
            // percent) is left.
            if ((int) Critical - target.RoleData.AntiCritical <= 0)
            {
                return 0 + (int) CriticalCorrect;
            }
            else
            {
                var c = (int) Critical - target.RoleData.AntiCritical;
                // The first term ranges from 0 up to 0.5 as AntiCritical falls toward 0. The
                // correction is divided by 100 to match that fraction before the sum is rounded to
                // three places.
                var e = (float) Math.Round((0.5f*c/(int) Critical + (float) CriticalCorrect/100), 3);
                return Mathf.RoundToInt(e*100);
            }
        }
        else
        {
            return (int) Critical;
        }
    }

    //闪避在战斗中的情况
    public int DodgeInFight(HeroManager damage)
    {
        if (damage != null)
        {
            if ((int) Dodge - damage.RoleData.Hit <= 0)
            {
                return 0 + (int) DodgeCorrect;
            }
            else
            {
                var c = (int) Dodge - damage.RoleData.Hit;
                var e = (float) Math.Round((0.5f*c/(int) Dodge + (float) DodgeCorrect/100), 3);
                return Mathf.RoundToInt(e*100);
            }
        }
        else
        {
            return (int) Dodge;
        }
    }


    /// <summary>
    /// Each effect string is split on an ASCII or full-width comma. Tokens that Convert.ToInt32
    /// rejects are skipped silently, so "3,5，x" yields the group [3, 5].
    /// </summary>
    public SkillKillConfig SkillBiSha
    {
        get { return _skillBiSha; }
        set
        {
            _skillBiSha = value;
            List<string> _skillFenZu = _skillBiSha.SkillEffect;
            foreach (string fenZu in _skillFenZu)
            {
                if (string.IsNullOrEmpty(fenZu))
                    continue;
                List<int> data = new List<int>();
                string[] tmpArray = fenZu.Split(new char[] {',', '，'});
                foreach (string s in tmpArray)
                {
                    try
                    {
                        int id = Convert.ToInt32(s);
                        data.Add(id);
                    }
                    catch (Exception)
                    {
                    }
                }
                SkillId.Add(data);
            }
        }
    }


    /// <summary>
    /// Values are clamped at 0. On reaching 0 with a recorded shield, an inactive shield object
    /// only has its references cleared, while an active one is ended through its Buff component.
    /// </summary>
    public int Shield
    {
        get { return _shield; }
        set
        {
            _shield = value >= 0 ? value : 0;
            if (_shield <= 0)
            {
                if (_shieldObj != null && _shieldHero != null)
                {
                    if (!_shieldObj.activeSelf)
                    {
                        _shieldObj = null;
                        _shieldHero = null;
                    }
                    else
                    {
                        _shieldObj.GetComponent<Buff>().EndBuff_Shield(_shieldHero);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records the hero and the buff object so that the Shield setter can end the visual later. The
    /// shield amount itself is not set here.
    /// </summary>
    public void CreateShield(HeroManager heroManager, int durtime)
    {
        _shieldHero = heroManager;
        _shieldObj = BuffSystem.AddBuff_Shield(heroManager, durtime);
    }

    /// <summary>
    /// RecoverRate is a percent of Hp_Max. Example: Hp_Max 2000 at 15 gives 300.
    /// </summary>
    public int Recover
    {
        get { return Mathf.RoundToInt((int) Hp_Max*(float) RecoverRate/100); }
    }

    /// <summary>
    /// XiXueRate is a percent of the accumulated MakeDamage. Example: 800 damage at 25 gives 200.
    /// </summary>
    public int XiXue
    {
        get { return Mathf.RoundToInt((float) MakeDamage*(float) XiXueRate/100); }
    }

    /// <summary>
    /// Shifts current HP by the same amount as the max. Example: max 1000 and current 600, set to
    /// 1200, gives current 800. It writes Hp_Current directly, so Bdie and the blood bar are not
    /// updated here.
    /// </summary>
    public int HpMax
    {
        get { return (int) Hp_Max; }
        set
        {
            int addNew = value - (int) Hp_Max;
            Hp_Max = (int) Hp_Max + addNew;
            Hp_Current = (int) Hp_Current + addNew;
        }
    }

    /// <summary>
    /// Bdie is evaluated before the cap and negative values are kept. Overheal is then cut back to
    /// Hp_Max.
    /// </summary>
    public int Hp
    {
        get { return Hp_Current; }
        set
        {
            Hp_Current = value;

            Bdie = (int) Hp_Current <= 0;
	        if ((int) Hp_Current >= (int) Hp_Max)
	        {
		        Hp_Current = Hp_Max;
	        }
            if (BloodBarOp != null)
                BloodBarOp.BarChange();
        }
    }

    /// <summary>
    /// Stops any running counter first, so only one coroutine increments JueXingCount. It starts
    /// only when active, because coroutines cannot start on an inactive object.
    /// </summary>
    public void OpenJueXingCount()
    {
        StopJueXingCount();
        if (gameObject.activeInHierarchy)
        {
            _jueXingRoutine = JueXingCountFun();
            StartCoroutine(_jueXingRoutine);
        }
    }

    public void StopJueXingCount()
    {
        if (_jueXingRoutine != null)
        {
            StopCoroutine(_jueXingRoutine);
            _jueXingRoutine = null;
        }
    }

    /// <summary>
    /// Adds 1 every 0.5 s. While the special skill is active, each tick forces the count to 999.
    /// </summary>
    System.Collections.IEnumerator JueXingCountFun()
    {
        while (true)
        {
            JueXingCount += 1;
            if (SpecialSkill.Instance != null && SpecialSkill.Instance.State == SpecailSkillState.Active)
            {
                JueXingCount = 999;
            }
            if (UiSeat != null)
            {
                UiSeat.SetAngryValue();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }


    //爆气度公式：造成伤害的总和和承受伤害的总和 / （初始血量 * 0.8） + 攻击的次数 * 0.005
    public float HeroJueXingValue()
    {
        return (float) Math.Round((HurtDamageAll + AllDamage)/((int) Hp_Max*0.8) + JueXingCount*0.005f, 3);
    }
}
