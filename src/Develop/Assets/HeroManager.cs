/*
 * Drives one battle unit through a state machine built on a Spine skeleton. Assigning State stops
 * the unit's coroutines and resets its animation speed, then asks the matching Try check. If the
 * check passes, the State_ method records the state, plays the animation and runs a Detail_ step
 * that starts polling coroutines. Those coroutines watch target and partner distances and assign
 * State again, so control keeps cycling through the setter. Spine Event and Complete callbacks
 * land the hits and finish skills. Setup must run after Awake to wire targeting, range and
 * registration in the static per-side lists; death unregisters the unit and Revive registers it
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class HeroManager : MonoBehaviour
{
    public GameObject GameObject;
    public Transform Transform;
    public DataManager DataManager;
    public RoleData RoleData;
    public AttackEffectCreator AttackEffectCreator;
    public SkillManager SkillManager;
    public ModelManager ModelManager;
    public SkeletonAnimation MySkeletonAnimation;
    public GameManager GameManager;
    public AudioHeroOp AudioHeroOp;
    public TargetSelect TargetSelect;
    public GameObject MyModel;
    public HeroAiManager HeroAiManager;
    /// <summary>
    /// Backing field for State. State_ methods and ResetData write it directly, which skips the
    /// setter's Die lock and its Try checks.
    /// </summary>
    public MyState _state;


    // 英雄动作音效
    public Action AttackAudio;

    // 英雄攻击目标选择方式
    public Func<HeroManager> SelectAttackTarget;

    // 技能目标选择方式
    public Func<List<HeroManager>> SelectSkillTargets;

    /// <summary>
    /// Filled by Detail_Skill from SelectSkillTargets, or by the special SkillType 14 branch there.
    /// </summary>
    public List<HeroManager> SkillTargets = new List<HeroManager>();

    // 血条
    public GameObject BloodBarOp;

    // 是否刚刚胜利

    public bool HasWinFight;

    // 附加骨骼
    public SkeletonDataAsset SubSkeletonDataAsset;

    // icon物体
    private SkeletonAnimation _myIconAnimation;

    // 阴影
    private GameObject _shadow;

    // 掉落卡牌物体
    private GameObject _dropCard;

    private bool _isDie1;

    // 英雄,浆脚用的速度
    private Vector3 _speed;

    // 英雄原始大小
    private Vector3 _myScale;

    // 技能时放大的倍数
    private float _skillScale;

    // 查找前排单位
    public HeroManager TargetFrontOne;

    float _storeMyAnimationTime;

    // 能否打架
    public bool CanGoFight;

    /// <summary>
    /// World-space distance compared against target distance by RangeIn_Target and RangeOut_Target;
    /// set once in Setup_AttackRange from the seat layout.
    /// </summary>
    public float MyAttackRange;

    // 是不是需要调整位置
    // ReSharper disable once NotAccessedField.Local
    private bool _needMove;

    private MyAnimation _myAnimation;

   /// <summary>
   /// Every request, even one its Try check rejects, first stops this component's coroutines. A
   /// rejected request therefore leaves the unit with its current animation and no polling loop
   /// running. Invoke timers are not coroutines and keep running.
   /// </summary>
   public MyState State { 
       get { return _state ;}
       set
       {
           // Once dead, every request is ignored, Idle included; ResetData writes _state before
           // assigning State so a revived unit can leave Die.
           if (_state == MyState.Die) return;
           // Restores the working animation speed on each request, so a time scale of 0 set by ice
           // or TeamStopAnimation lasts only until the next state assignment.
           MySkeletonAnimation.timeScale = RoleData.AnimationSpeed_Use;
           StopAllCoroutines();
            switch (value)
            {
                case MyState.Idle:
                    if (TryIdle())
                    {
                        State_Idle();
                    }
                    break;
                case MyState.Attack:

                    if (TryAttack())
                    {
                        State_Attack();
                    }
                    break;
                case MyState.Win:
                    if (TryWin())
                    {
                        State_Win();
                    }
                    break;
                case MyState.Hurt:
                    if (TryHurt())
                    {
                        State_Hurt();
                    }
                    break;
                case MyState.Die:
                    if (TryDie())
                    {
                        State_Die();
                    }
                    break;
                case MyState.Skill:
                    if (TrySkill())
                    {
                        State_Skill();
                    }
                    break;
                case MyState.Walk:
                    if (TyrWalk())
                    {
                        State_Walk();
                    }
                    break;
                case MyState.AdjustPos:
                    if (TryAdjust())
                    {
                        State_AdjuestPos();
                    }
                    break;
                default:
                    // Only reached for an integer cast to MyState outside the eight declared
                    // members.
                    throw new ArgumentOutOfRangeException("value");
            }
        }
    }

    /// <summary>
    /// Logical states; AdjustPos has no animation of its own and reuses Walk.
    /// </summary>
    public enum MyState
    {
        Idle,
        Attack,
        Win,
        Skill,
        Die,
        Hurt,
        Walk,
        AdjustPos
    }

    /// <summary>
    /// Animation choices passed to AnimationChange; each except Hurt matches a state.
    /// </summary>
    enum MyAnimation
    {
        Idle,
        Attack,
        Win,
        Die,
        Walk,
        Hurt,
        Skill
    }

    #region Common

    /// <summary>
    /// Caches sibling components and requires a child named "Model" carrying ModelManager and
    /// SkeletonAnimation. AudioHeroOp is added here instead of being looked up, so each Awake adds
    /// a fresh one.
    /// </summary>
    private void Awake()
    {
        GameObject = gameObject;
        Transform = transform;
        
        TargetSelect = GetComponent<TargetSelect>();
        DataManager = GetComponent<DataManager>();
        RoleData = GetComponent<RoleData>();
        SkillManager = GetComponent<SkillManager>();
        MyModel = transform.FindChild("Model").gameObject;
        ModelManager = MyModel.GetComponent<ModelManager>();
        AttackEffectCreator = GetComponent<AttackEffectCreator>();
        HeroAiManager = GetComponent<HeroAiManager>();
        MySkeletonAnimation = MyModel.GetComponent<SkeletonAnimation>();
        AudioHeroOp=gameObject.AddComponent<AudioHeroOp>();
    }

    /// <summary>
    /// Order matters: related components are set up first; Setup_SetValue sets the model's facing
    /// scale before Setup_SetAnimationInfo stores it in _myScale; registration comes last, so the
    /// unit enters the static lists only once fully configured.
    /// </summary>
    public void Setup()
    {
        Setup_SetupRelate();

        Setup_SetValue();

        Setup_AttackRange();

        Setup_SetBloodBar();

        Setup_SetAnimationInfo();

        Setup_Modle();

        Setup_SetIsDropCard();

        Setup_SetAudio();

        Setup_SetSkillSelectMode();

        Setup_SetGetTargetMode();

        Setup_Register();
    }

    /// <summary>
    /// In INFINITI mode, a player unit that is disabled after a won game keeps its effect and skill
    /// pools; in every other case disabling releases them. Death also disables the object once the
    /// fade ends, so pools are released again after Die_ClearPool.
    /// </summary>
    private void OnDisable()
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI && RoleData.tag == "Player")
        {
            if(GameManager.GameWin)
                return;
        }       
        AttackEffectCreator.RemoveAllPrePool();
        SkillManager.RemovePool();

    }

    /// <summary>
    /// Same pool release as OnDisable, without the INFINITI exception.
    /// </summary>
    public void ForceRemovePool()
    {
        AttackEffectCreator.RemoveAllPrePool();
        SkillManager.RemovePool();
    }
    
    /// <summary>
    /// 将自己添加到数组中
    /// </summary>
    private void Setup_Register()
    {
        // Players go to PlayerHeros. Other units are filed by Wave, and only waves 1 to 3 are
        // registered; any other wave value leaves the unit in no list.
        if (GameObject.CompareTag("Player"))
        {
            PlayerHeros.Add(this);
        }
        else
        {
            switch (RoleData.Wave)
            {
                case 1:
                    Enemy1Heros.Add(this);
                    break;
                case 2:
                    Enemy2Heros.Add(this);
                    break;
                case 3:
                    Enemy3Heros.Add(this);
                    break;
            }
        }
    }

    /// <summary>
    /// 英雄数组
    /// </summary>
    public static List<HeroManager> PlayerHeros = new List<HeroManager>();
    /// <summary>
    /// One static list per enemy wave, shared by every HeroManager; Die_UnRegistered removes from
    /// the same list that was chosen here.
    /// </summary>
    public static List<HeroManager> Enemy1Heros = new List<HeroManager>();
    public static List<HeroManager> Enemy2Heros = new List<HeroManager>();
    public static List<HeroManager> Enemy3Heros = new List<HeroManager>();

    /// <summary>
    /// Prepares the sibling components before this component reads from them.
    /// </summary>
    private void Setup_SetupRelate()
    {
        DataManager.Setup();
        ModelManager.Setup();
        AttackEffectCreator.Setup();
        SkillManager.Setup();
        HeroAiManager.Setup();
    }

    /// <summary>
    /// Base and working animation speed both start from the skeleton's current time scale. Enemies
    /// walk with the negated speed and get an x-mirrored model, so both sides face each other.
    /// </summary>
    private void Setup_SetValue()
    {
        RoleData.AnimationSpeed_Base = MySkeletonAnimation.timeScale;
        RoleData.AnimationSpeed_Use = MySkeletonAnimation.timeScale;
        RoleData.CanHurtAnimation = true;

        if (GameObject.CompareTag("Enemy"))
        {
            _speed = -DataSource.GoFightSpeed;
            MyModel.transform.localScale = new Vector3(-1, 1, 1);
           
            // BOSS enemies are raised and shifted, and lose the hurt animation, which makes
            // TryHurt refuse them.
            if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
            {
                transform.localPosition += new Vector3(0, 1, 0);
                MyModel.transform.localPosition += new Vector3(3, 0, 0);
                RoleData.CanHurtAnimation = false;
            }
            if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
            {
                // SHOWGAME enemies are drawn 1.5 times larger, still mirrored, lowered by 2.5 and
                // also skip hurt animations.
                MyModel.transform.localScale = new Vector3(-1.5f,1.5f, 1);
                transform.localPosition += new Vector3(0, -2.5f, 0);
                RoleData.CanHurtAnimation = false;
            }
            if (GameManager.GAMEMODE != GameManager.GameMODE.SHOWGAME && GameManager.GAMEMODE != GameManager.GameMODE.BOSS)
            {
                // Writes the scale on the skeleton data asset rather than on this instance.
                MySkeletonAnimation.skeletonDataAsset.scale = 0.052f;
            }
           
        }
        else
        {
            MyModel.transform.localScale = new Vector3(1, 1, 1);
            _speed = DataSource.GoFightSpeed;
        }
        // Multiplier applied to the model scale in Detail_Skill; Ani_SkillEnd undoes it by
        // restoring _myScale.
        _skillScale = DataSource.SkillScale;
        CanGoFight = true;

    }

    /// <summary>
    /// Character 0 gets the front range. Others start at the middle range, and a unit already on
    /// the fight seat keeps it. A middle-seat unit adds 6 when the head seat holds a hero whose
    /// Character is non-zero; for example, Dis_Middle plus 6 behind such a hero. A back seat
    /// reached here switches to Dis_Back.
    /// </summary>
    private void Setup_AttackRange()
    {
        if (RoleData.Character  == 0)
        {
            // 前排单位的攻击范围
            MyAttackRange = DataSource.Dis_Front;
        }
        else
        {
            MyAttackRange = DataSource.Dis_Middle;

            if (RoleData.SeatManager.FightSeat)
            {
                return;
            }

            if (RoleData.SeatManager.Middle)
            {
                MyAttackRange = DataSource.Dis_Middle;
                var thierHero = RoleData.SeatManager.HeadSeat.MyHero;

                if(thierHero == null || thierHero.RoleData.Character == 0)
                {
                    // An empty head seat, or a Character 0 hero there, keeps the plain middle
                    // range and skips the back-seat check.
                    return;
                }
                
                MyAttackRange += 6;
                        
            }

            if (RoleData.SeatManager.Back)
            {
                MyAttackRange = DataSource.Dis_Back;
                       
            }
        }
    }

    /// <summary>
    /// Enemies get no blood bar in BOSS mode, nor in SHOWGAME when GameSetup.BBoss is set; for
    /// those units RoleData.BloodBarOp is not assigned here, which is why later code tests it
    /// before use.
    /// </summary>
    private void Setup_SetBloodBar()
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            if (tag == "Enemy")
                return;
        }

        if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            if (GameSetup.BBoss)
                if (tag == "Enemy")
                    return;
        }

        // 创建血条
        BloodBarOp = (GameObject)Instantiate(Resources.Load("BloodBar"));
        // Parents the bar under the shared blood bar root and gives it a fixed scale before
        // linking it both ways with RoleData.
        BloodBarOp.transform.parent = GameManager.BloodBarManager;
        BloodBarOp.transform.localScale = new Vector3(0.0137f, 0.0227f, 1);
        BloodBarOp.GetComponent<BloodBarOp>().Setup(RoleData, this);
        RoleData.BloodBarOp = BloodBarOp.GetComponent<BloodBarOp>();
    }

    private void Setup_SetAnimationInfo()
    {
        // Random.Next(20) yields 0..19, so the offset lies in -10..9; for example 3 becomes -7
        // before it is passed to SkillTool.ATKS_Change.
        int timeMs = DataSource.RandomValue.Next(20)-10;

        SkillTool.ATKS_Change(this,timeMs);
        
        Setup_SetAnimationMix();
        SetupSetAnimationEvent(MySkeletonAnimation);
        // Keeps the mirrored or enlarged x and y from Setup_SetValue and forces z to 1. _myScale
        // then holds that facing, and every later scale reset returns to it.
        MyModel.transform.localScale = new Vector3(MyModel.transform.localScale.x,MyModel.transform.localScale.y, 1);
        _myScale = MyModel.transform.localScale;
    }

    /// <summary>
    /// Crossfade seconds between animation pairs on the shared state data; pairs not listed switch
    /// without blending.
    /// </summary>
    private void Setup_SetAnimationMix()
    {
        MySkeletonAnimation.state.Data.SetMix("Attack", "Idle", 0.5f);
        MySkeletonAnimation.state.Data.SetMix("Walk", "Idle", 0.5f);
        MySkeletonAnimation.state.Data.SetMix("Skill","Idle",0.35f);
        MySkeletonAnimation.state.Data.SetMix("Attack", "Walk", 0.2f);
        MySkeletonAnimation.state.Data.SetMix("Attack", "Win", 0.75f);
        MySkeletonAnimation.state.Data.SetMix("Idle", "Walk", 0);
        // Replaces the 0.5 set above for the same pair, so Walk to Idle blends over 0.75 seconds.
        MySkeletonAnimation.state.Data.SetMix("Walk", "Idle", 0.75f);
        MySkeletonAnimation.state.Data.SetMix("Skill","Die",0.3f);
        MySkeletonAnimation.state.Data.SetMix("Die","Idle",0f);
    }

    /// <summary>
    /// Public so another skeleton can feed the same handlers; subscribing one skeleton twice makes
    /// each event run twice.
    /// </summary>
    public void SetupSetAnimationEvent(SkeletonAnimation skeletonAnimation)
    {
        skeletonAnimation.state.Event += Animation_Event;
        skeletonAnimation.state.Complete += Animation_Complete;
    }

    /// <summary>
    /// Only units flagged to drop items get a card, parented under the object tagged "Team" and
    /// bound to this unit.
    /// </summary>
    private void Setup_SetIsDropCard()
    {
        if (!RoleData.IsDropItem)
            return;

        _dropCard = (GameObject)Instantiate(Resources.Load("DropCard"));
        _dropCard.transform.parent = GameObject.FindWithTag("Team").transform;
        _dropCard.GetComponent<DropCard>().Setup(GameObject);
    }

    /// <summary>
    /// SkillType 0 to 13 picks a TargetSelect method. Any other value leaves SelectSkillTargets
    /// null, which Detail_Skill checks; type 14 is handled there instead.
    /// </summary>
    private void Setup_SetSkillSelectMode()
    {
        switch (RoleData.SkillType)
        {
            case 0:
                SelectSkillTargets = TargetSelect.Owner;
                break;
            case 1:
                SelectSkillTargets = TargetSelect.Random1;
                break;
            case 2:
                SelectSkillTargets = TargetSelect.Random2;
                break;
            case 3:
                SelectSkillTargets = TargetSelect.Random3;
                break;
            case 4:
                SelectSkillTargets = TargetSelect.Horizontal;
                break;
            case 5:
                SelectSkillTargets = TargetSelect.All;
                break;
            case 6:
                SelectSkillTargets = TargetSelect.VerticalFront;
                break;
            case 7:
                SelectSkillTargets = TargetSelect.VerticalBack;
                break;
            case 8:
                SelectSkillTargets = TargetSelect.HpHight;
                break;
            case 9:
                SelectSkillTargets = TargetSelect.Hplow;
                break;
            case 10:
                SelectSkillTargets = TargetSelect.HightAtk;
                break;
            case 11:
                SelectSkillTargets = TargetSelect.HpMaxHight;
                break;
            case 12:
                SelectSkillTargets = TargetSelect.CurrentEnemy;
                break;
            case 13:
                SelectSkillTargets = TargetSelect.VerticalBackBoth;
                break;
        }
    }

    private void Setup_SetAudio()
    {
        // The closure reads RoleData.Sound when it plays, so a sound changed after setup is still
        // used.
        AttackAudio = () =>
        {
            // 英雄攻击音效

            AudioController.Play(RoleData.Sound, AudioTool.soundVolume, 0,0);
        };
        AudioHeroOp.Setup(RoleData);
    }

    private void Setup_Modle()
    {
        // Moves the model 0.1 back on local z.
        MyModel.transform.localPosition -= new Vector3(0, 0, 0.1f);
    }

    /// <summary>
    /// Row 1 prefers the row 1 target and falls back to row 2; any other row reverses that
    /// preference. Players target the enemy side and enemies the player side.
    /// </summary>
    private void Setup_SetGetTargetMode()
    {
        if (GameObject.CompareTag("Player"))
        {
            // 判定前中后排
            if (RoleData.Row == 1)
            {
                SelectAttackTarget = TargetIsEnemyRow1;
            }
            else
            {
                SelectAttackTarget = TargetIsEnemyRow2;
            }
        }
        else
        {
            if (RoleData.Row == 1)
            {
                SelectAttackTarget = TargetIsPlayerRow1;
            }
            else
            {
                SelectAttackTarget = TargetIsPlayerRow2;
            }
        }
    }
   
    private void Setup_Delegate_AudioFighterAttack()
    {
        
    }

    private void Setup_Delegate_AudioAncherAttack()
    {
       
    }

    private void Setup_Delegate_AudioWizardAttack()
    {
        
    }

    // 动画状态转换
    void AnimationChange(MyAnimation type)
    {
        // 清理动画
       
        ClearSlots();
        switch (type)
        {
            case MyAnimation.Idle:
                AnimateIdle();
                break;
            case MyAnimation.Attack:
                AnimateAttack();
                break;
            case MyAnimation.Win:
                AnimateWin();
                break;
            case MyAnimation.Die:
                AnimateDie();
                break;
            case MyAnimation.Walk:
                AnimateWalk();
                break;
            case MyAnimation.Hurt:
                AnimateHurt();
                break;
            case MyAnimation.Skill:
                AnimateSkill();
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
    }

    private void SetAnimtionTimeScale(float val)
    {
        MySkeletonAnimation.timeScale = val;
    }

    /// <summary>
    /// WeaponReplace skills swap attachments, so resetting slots to the setup pose would undo the
    /// swap.
    /// </summary>
    private void ClearSlots()
    {
        // 假如是武器替换类型，就不能清空动画
        if (SkillManager.SkillType == SkillManager.MySkillType.WeaponReplace)
        {
            return;
        }

        MySkeletonAnimation.skeleton.SetSlotsToSetupPose();
    }

    private void AnimateIdle()
    {
        MySkeletonAnimation.state.SetAnimation(0,"Idle", true);
    }

    private void AnimateWalk()
    {
         MySkeletonAnimation.state.SetAnimation(0,"Walk", true);
    }

    private void AnimateAttack()
    {
       MySkeletonAnimation.state.SetAnimation(0,"Attack", false);
    }

    private void AnimateWin()
    {
        MySkeletonAnimation.state.SetAnimation(0,"Win", true);
    }

    private void AnimateHurt()
    {
       MySkeletonAnimation.state.SetAnimation(0,"Hurt", false);
    }

    private void AnimateSkill()
    {
        MySkeletonAnimation.state.SetAnimation(0,"Skill", false);
    }

    private void AnimateDie()
    {
        MySkeletonAnimation.state.SetAnimation(0,"Die", false);
    }

    
    // 战场正常补位战斗
    void State_Idle()
    {
        // State_ methods record the state before starting the animation, so Detail_ steps and
        // coroutines see the new state.
        _state = MyState.Idle;
        AnimationChange(MyAnimation.Idle);
        Detail_Idle();
    }

    // 英雄开始战斗前的准备阶段

    void State_Attack()
    {
        // The first unit to reach Attack marks the fight as started and launches the free-skill
        // coroutine once; later attackers skip this.
        if (!GameManager.Instace.FightStart)
        {
            GameManager.Instace.FightStart = true;
            StartCoroutine(GameManager.Instace.FreeSkillUse());
        }
        _state = MyState.Attack;
        AnimationChange(MyAnimation.Attack);
        Detail_Attack();
    }

    // 结束

    void State_Win()
    {
        _state = MyState.Win;
        AnimationChange(MyAnimation.Win);
        Detail_Win();
        
    }
    /// <summary>
    /// In SHOWGAME the hero with id 20516 is recorded as Idle instead of Die, so the setter's Die
    /// lock never applies to it, yet the death side effects still run.
    /// </summary>
    void State_Die()
    {

        if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            if (RoleData.HeroId == "20516")
            {
                _state = MyState.Idle;
                AnimationChange(MyAnimation.Idle);
                Detail_Die();
                return;
            }
        }
        _state = MyState.Die;
        AnimationChange(MyAnimation.Die);
        Detail_Die();
    }

    // 技能

    void State_Skill()
    {
        _state = MyState.Skill;
        AnimationChange(MyAnimation.Skill);
        Detail_Skill();
    }

    // 浆脚阶段
    void State_Walk()
    {
        _state = MyState.Walk;
        AnimationChange(MyAnimation.Walk);
        Detail_Walk();
    }

    /// <summary>
    /// Reuses the Walk animation; only the Detail step differs.
    /// </summary>
    void State_AdjuestPos()
    {
        _state = MyState.AdjustPos;
        AnimationChange(MyAnimation.Walk);
        Detail_AdjustPos();
    }

    // 受伤

    void State_Hurt()
    {
        _state = MyState.Hurt;
        AnimationChange(MyAnimation.Hurt);
        Detail_Hurt();
    }


    // 尝试调回来

    bool TryIdle()
    {
        return true;
    }

    bool TryAdjust()
    {
        return true;
    }

    /// <summary>
    /// Frozen units cannot start walking.
    /// </summary>
    bool TyrWalk()
    {
        if (RoleData.HasDebuffIce)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Selects the target as a side effect, so callers find RoleData.Target already refreshed. The
    /// null test comes before the range test because RangeIn_Target reads the target's position.
    /// </summary>
    bool TryAttack()
    {
        RoleData.Target = SelectAttackTarget();
       
        if (RoleData.Target == null)
           
        {
            return false;
        }
        if (!RangeIn_Target())
        {
            return false;
        }
        if (GameManager.HasTimeOver || GameManager.GameOver)
        {
            return false;
        }
        return true;
    }

    bool TryWin()
    {
        return true;
    }

    /// <summary>
    /// Ice, a paused or abnormal animation time, or a global skill lock each block skills.
    /// </summary>
    bool TrySkill()
    {
        if (RoleData.HasDebuffIce)
            return false;

        if (!DataSource.AnimationTimeNor)
        {
            return false;
        }
        if (!GameManager.SkillCanUse)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A skill in progress is never interrupted by a hurt animation; units with hurt animation
    /// disabled or frozen are also refused.
    /// </summary>
    bool TryHurt()
    {
        if (!RoleData.CanHurtAnimation)
        {
            return false;
        }
        if (_state == MyState.Skill)
        {
            return false;
        }

        if (RoleData.HasDebuffIce)
            return false;

        return true;
    }

    /// <summary>
    /// Units flagged unable to die keep their current state.
    /// </summary>
    bool TryDie()
    {
        if (!RoleData.CanDie)
        {
            return false;
        }
        return true;
    }


    bool TryEscape()
    {
        return true;
    }
    
    #endregion

    #region Main Func

    #region Detail

    // 1.英雄死亡
    private void Detail_Die()
    {
        // Unregisters first so target selection stops returning this unit, then tells the seat,
        // team and damage source.
        Die_UnRegistered();
        Die_SendDieMs();

        // The SHOWGAME special hero skips the fade-out and soul effect, so it stays visible.
        if (GameManager.GAMEMODE != GameManager.GameMODE.SHOWGAME || RoleData.HeroId != "20516")
        {
            Die_SetDisable();
            DieShowSoul();
        }

        Die_SetCantHurt();
        // The remaining steps run for every death: becoming unhittable, moving back on z,
        // releasing pools, updating the UI seat, and resetting the animation speed to 1 so the
        // death animation plays at normal speed whatever buff was active.
        Die_MakeFarAway();
        Die_ClearPool();
        Die_DieSendMsToUiSeat();
        SetAnimtionTimeScale(1f);
        DieSetupFuJiang();
        DieDropTreasure();
        DropEnegy();
    }

    /// <summary>
    /// Energy comes only from enemy deaths outside PVP and while no special skill is active: three
    /// slots when a skill caused the kill, otherwise two.
    /// </summary>
    void DropEnegy()
    {
        if(GameManager.GAMEMODE == GameManager.GameMODE.PVP)
            return;

        if (SpecialSkill.Instance.State == SpecailSkillState.Active)
            return;

        // 玩家英雄死亡不产生光能
        if (tag == "Player")
            return;

        if (SpecialSkill.Instance != null)
        {
            // 产生光能



            int makeNum = 0;
            
            // 被技能杀死的单位
            if(DataManager.BeKillBySkill)
            {
                makeNum = 3;
            }
            else
            {
                makeNum = 2;
            }
            for (int i = 0; i < makeNum; i++)
            {
                EnergyManager.Instance.CreatEnegySlot(this);
            }
           
        }
    }

    /// <summary>
    /// Optional drop callback configured on RoleData.
    /// </summary>
    void DieDropTreasure()
    {
        if (RoleData.DropAction != null)
        {
            RoleData.DropAction(this);
        }
    }

    /// <summary>
    /// Passes this unit and 3 to BuffSystem.AddDeath.
    /// </summary>
    void DieShowSoul()
    {
        BuffSystem.AddDeath(this,3);
    }

    /// <summary>
    /// 死亡时触发附将技能
    /// </summary>
    void DieSetupFuJiang()
    {
        if (DataManager.MySpeciaSkill != null)
        {
            DataManager.MySpeciaSkill(this, DataManager, RoleData, null);
        }
    }

    /// <summary>
    /// Undoes any skill enlargement or walking flip by restoring the stored scale.
    /// </summary>
    void Detail_Idle()
    {
        MyModel.transform.localScale = _myScale;
    }

    void Die_ClearPool()
    {
        AttackEffectCreator.RemoveAllPrePool();
        SkillManager.RemovePool();
    }

    // 2.浆脚

    void Detail_Walk()
    {
        MySkeletonAnimation.timeScale = DataSource.WalkSpeedAdd;

        if (State == MyState.Die)
        {
            return;
        }

        StartCoroutine(Updata_Walk());
        
        // 家政需要知道队友是否进入位置
        if (RoleData.Character == 0)
        {
            StartCoroutine(Updata_CheckParterPosIn());
            StartCoroutine(Updata_CheckTargetPosIn_Walk());
        }
        else
        {
            StartCoroutine(Updata_CheckTargetPosIn_Walk());
        }

        // 持续检查此单位是否进入攻击范围 ， 进入攻击范围后停下来攻击
        
    }

    /// <summary>
    /// Hides the blood bar while moving, then moves and polls the distance to AdjuestTarget at the
    /// same time.
    /// </summary>
    void Detail_AdjustPos()
    {

        if (RoleData.BloodBarOp)
        {
            RoleData.BloodBarOp.BarDisappear();
        }
        
        StartCoroutine(Updata_Walk());

        StartCoroutine(Updata_AdjustPos());
    }
    
    // 3.检查攻击
    void Detail_Attack()
    {
        RoleData.Target = SelectAttackTarget();
        
        SetAttackDirect(RoleData.Target);

        StartCoroutine(Updata_Updata_CheckTargetPosIn_Attack());
    }

    // 4.受伤
    void Detail_Hurt()
    {

    }

    // 6.胜利
    void Detail_Win()
    {
       
    }

    // 7.技能
    void Detail_Skill()
    {
        // Only player skills move the camera.
        if (tag == "Player")
        {
            MainCameraManager.Instance.SpecialPos(this);
        }

        // 光能术
        if (RoleData.SkillType == 14)
        {
            // SkillType 14 has no selector from Setup_SetSkillSelectMode, so the list chosen here
            // is not overwritten by the step below.
            SkillTargets = TargetSelect.MyRayHeros == null ? TargetSelect.Random1() : new List<HeroManager>{TargetSelect.MyRayHeros};
        }


        // 寻找合适技能目标
        if(SelectSkillTargets != null)
            SkillTargets = SelectSkillTargets();

        // 通知队伍管理器我使用了技能
        RoleData.Team.TeamGetSkillMs();

        // 设置没有受击能力
        RoleData.CanHurt = false;

        // 如果是被动技能就说觉醒了。
        if (RoleData.IsBeiDongSkill == 1)
        {
            RoleData.HasJueXing = true;
            // Invoke by name is not a coroutine, so state changes do not cancel the 8 second
            // reset; renaming ResetJueXing breaks it without a compile error.
            Invoke("ResetJueXing", 8);
        }

        AudioController.Play(RoleData.HeroId, AudioTool.soundVolume, 0, 0);

        // Enlarges from the current scale; Ani_SkillEnd and the Idle detail restore _myScale.
        MyModel.transform.localScale *= _skillScale;

        RoleData.Team.TeamMainManager.SkillShowOn();
        GameManager.EffectImageManager.Setup(RoleData);
        GameManager.EffectImageManager.UiAnimation(this);
        SkillAnimationShow();

        // These two hero ids also schedule SkillUseWuDi, by name, 2 seconds after the skill
        // starts.
        if (RoleData.HeroId == "10506" || RoleData.HeroId=="40506")
        {
            MakeSureCanHurt();
        }
    }

    /// <summary>
    /// Hero 40506 keeps its awakened state and damage tallies; every other hero has them zeroed.
    /// </summary>
    public void ResetJueXing()
    {
        if (RoleData.HeroId == "40506")
        {
            return;
        }

        RoleData.AllDamage = 0;
        RoleData.HurtDamageAll = 0;
        RoleData.HasJueXing = false;
        RoleData.JueXingCount = 0;
    }
    
    // 每个技能都要判断是否需要更新操作
    public void DetailSkillRest()
    {
        if (DataManager.CheckSkillEnd != null)
        {
            DataManager.CheckSkillEnd(this, DataManager, RoleData, null);
        }

        // 时光倒流
        if ( RoleData.TalentSkill)
        {
            var timerun = RoleData.Team.TalentSkillManager.JiGaoYiChou;
            Invoke("SkillUseWuDi", timerun);
        }
    }
    #endregion

    #region Coroutine

    // 7.1 转换为持续检查单位是否进入攻击范围
    IEnumerator Updata_CheckTargetPosIn_Walk()
    {
        MyModel.transform.localScale = _myScale;

        while (true)
        {
            yield return new WaitForEndOfFrame();

            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f)
            {
                if (DataSource.AnimationTimeNor)
                {
                    // 需要先找到单位 ，否则就会出现攻击血量最低单位的BUG
                    RoleData.Target = SelectAttackTarget();
               
                   if (RoleData.Target==null)
                        {
                            State = MyState.Idle;
                            // Assigning State has already stopped this coroutine's siblings; yield
                            // break ends this loop at once.
                            yield break;
                        }
                    if (RangeIn_Target())
                    {
                        State = MyState.Attack;
                        yield break;
                    }
                }
                
            }
         
        }
    }

    // 7.2 家政转换为 检查队友是否进入可攻击范围
    IEnumerator Updata_CheckParterPosIn()
    {
        MyModel.transform.localScale = _myScale;

        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f)
            {
                if (DataSource.AnimationTimeNor)
                {
                    RoleData.Target = SelectAttackTarget();
                      if (RoleData.Target==null)
                        {
                            State = MyState.Idle;
                            yield break;
                        }
                    if (RangeIn_Partner())
                    {
                        State = MyState.Idle;
                        var partner = GetNearPartner();
                        // Started after the Idle assignment, because the setter's
                        // StopAllCoroutines would otherwise cancel it.
                        StartCoroutine(Updata_CheckParterPosOut(partner));
                        yield break;
                    }
                }
                
            }
            
        }
    }

    // 如果进入了队友的攻击范围 ，判断我的目标是否超出了范围

    IEnumerator Updata_CheckParterPosOut(HeroManager partner)
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f)
            {
                if (DataSource.AnimationTimeNor)
                {
                    if (RangeOut_Partner(partner))
                    {
                        State = MyState.Walk;
                        yield break;
                    }
                }
                
            }
            
        }
    }

    /// <summary>
    /// Only unpaused 0.2 second ticks count toward the attack interval, so frozen time is excluded.
    /// With AttackRate_Use at 1, the next decision comes after about five active ticks.
    /// </summary>
    IEnumerator Updata_AttackRate()
    {
        float timecount = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);

            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f)
            {
                if (DataSource.AnimationTimeNor)
                {
                    timecount += 0.2f;
                    if (timecount >= RoleData.AttackRate_Use)
                    {
                        StateChangeCheck();
                        yield break;
                    }
                }
                
            }
          
        }
    }

    // 检查是否超攻击范围

    IEnumerator Updata_Updata_CheckTargetPosIn_Attack()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f)
            {
                if (DataSource.AnimationTimeNor)
                {
                    RoleData.Target = SelectAttackTarget();



                    if (RoleData.Target==null)
                        {
                            State = MyState.Idle;
                            yield break;
                        }



                    if (RangeOut_Target() && RoleData.Target!=null)
                    {

                        // 停一会儿之后再跑

                        float sec = Random.Range(0.3f,0.7f);
                        yield return new WaitForSeconds(sec);
                        State = MyState.Walk;
                        yield break;
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Each frame, approaches AdjuestTarget. Within 9 units, AdjustPos passes to that unit and this
    /// one walks. When there is no target or it was destroyed, this unit walks and tells
    /// GameManager to move the camera and finish adjusting.
    /// </summary>
    IEnumerator Updata_AdjustPos()
    {
        while (true)
        {
            yield return null;

            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f)
            {
                if (DataSource.AnimationTimeNor)
                {
                    if (!AdjuestTarget)
                    {
                        State = MyState.Walk;
                        SendMsToGameManager();
                        yield break;
                    }

                    var dis = (AdjuestTarget.Transform.position - Transform.position).magnitude;

                    if (dis < 9)
                    {
                        AdjuestTarget.State = MyState.AdjustPos;
                        State = MyState.Walk;

                        yield break;
                    }
                }
                
            }
            
        }
    }

    #endregion

    #region BasicFunc

    /// <summary>
    /// Called without an argument, it clears the target, which ends the adjust chain at this unit.
    /// </summary>
    public void GetAdjustTarget(HeroManager target = null)
    {
        AdjuestTarget = target;
    }

    public HeroManager AdjuestTarget;

    public bool NeedMove;


    // 尝试转换为攻击
    /// <summary>
    /// 范围内
    /// </summary>
    /// <returns></returns>
    private bool RangeIn_Target()
    {
        var dis = (RoleData.Target.Transform.position - Transform.position).magnitude;

        
   
        if (dis < MyAttackRange)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The coroutine is started on this component, so it runs under this unit.
    /// </summary>
    void SendMsToGameManager()
    {
        StartCoroutine(GameManager.MoveCamera());
        GameManager.FinishAdjustTeam();
    }

    /// <summary>
    /// 是否超出队友攻击范围
    /// </summary>
    /// <returns></returns>
    private bool RangeOut_Partner(HeroManager partner)
    {
        var dis = (Transform.position - partner.Transform.position).magnitude;

        if (dis > 6.5f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否超出攻击范围
    /// </summary>
    /// <returns></returns>
    private bool RangeOut_Target()
    {
        var dis = (RoleData.Target.Transform.position - Transform.position).magnitude;

        if (dis > MyAttackRange)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否进入队友的攻击范围
    /// </summary>
    /// <returns></returns>
    private bool RangeIn_Partner()
    {
        // 判断与队友距离是否足够近
        if (RoleData.SeatManager.Back && RoleData.SeatManager.MiddleSeat.MyHero)
        {
            var partner = RoleData.SeatManager.MiddleSeat.MyHero;

            var temp3 = Transform.position - partner.Transform.position;

            var dis3 = temp3.magnitude;

            if (dis3 < 8)
            {
                return true;
            }
        }
        if (RoleData.SeatManager.Middle)
        {
            if (!RoleData.SeatManager.HeadSeat.MyHero)
                return false;

            var partner = RoleData.SeatManager.HeadSeat.MyHero;

            var dis2 = (Transform.position - partner.Transform.position).magnitude;

            if (dis2 < 6.5f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取队友
    /// </summary>
    /// <returns></returns>
    private HeroManager GetNearPartner()
    {
        if (RoleData.SeatManager.Back)
            return RoleData.SeatManager.MiddleSeat.MyHero;
        else
        {
            return RoleData.SeatManager.HeadSeat.MyHero;
        }
    }

    /// <summary>
    /// Velocity is computed once when the walk starts and is not updated for a target that moves
    /// across. Translate moves in local space, scaled by frame time, and only while unpaused.
    /// </summary>
    IEnumerator Updata_Walk()
    {

        RoleData.Target = SelectAttackTarget();
        var velocity = GetMoveSpeed();

        while (true)
        {
            yield return null;

            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f)
            {
                if (DataSource.AnimationTimeNor)
                {
                    Transform.Translate(velocity*Time.deltaTime);

                }
                
            }
          
        }
    }

    // 获取移动速度

    private Vector3 GetMoveSpeed()
    {
        var temp = _speed;

        // 切换目标后面动作会出问题
        RoleData.Target = SelectAttackTarget();
        if (!RoleData.Target)
            return temp;

        if (GameObject.CompareTag("Player"))
        {
            var targetPos = RoleData.Target.Transform.position;
            if (targetPos.x <= Transform.position.x)
            {
                temp *= -1;
                // Negates the current scale instead of setting a fixed sign, so each call made
                // while the target is behind flips the model again.
                MyModel.transform.localScale = new Vector3(-1 * MyModel.transform.localScale.x, MyModel.transform.localScale.y, MyModel.transform.localScale.z);
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }
        else
        {
            var targetPos = RoleData.Target.Transform.position;
            if (targetPos.x >= Transform.position.x)
            {
                temp *= -1;
                MyModel.transform.localScale = new Vector3(-1 * MyModel.transform.localScale.x, MyModel.transform.localScale.y, MyModel.transform.localScale.z);
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }
        return temp;
    }

    /// <summary>
    /// Flips only when the model currently faces away, so repeated calls are idempotent; facing the
    /// default side restores _myScale.
    /// </summary>
    private void SetAttackDirect(HeroManager target)
    {
        if (GameObject.CompareTag("Player"))
        {
            var targetPos = target.Transform.position;
            if (targetPos.x <= Transform.position.x)
            {
                if (MyModel.transform.localScale.x > 0)
                {
                    MyModel.transform.localScale = new Vector3(-1 * MyModel.transform.localScale.x, MyModel.transform.localScale.y, MyModel.transform.localScale.z);
                }
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }
        else
        {
            var targetPos = target.Transform.position;
            if (targetPos.x >= Transform.position.x)
            {
                if (MyModel.transform.localScale.x < 0)
                {
                    MyModel.transform.localScale = new Vector3(-1 * MyModel.transform.localScale.x, MyModel.transform.localScale.y, MyModel.transform.localScale.z);
                }
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }
    }

    // 根据当前情况决定下一个状态
    public void StateChangeCheck()
    {
        if (SpecialSkill.Instance.State == SpecailSkillState.Active)
        {
            State = MyState.Idle;
            return;
        }

        if (State == MyState.Die)
        {
            return;
        }

        if (RoleData == null || RoleData.SeatManager == null)
        {
            return;
        }

        if (RoleData.SeatManager.FightSeat && TryAttack())
        {
            State = MyState.Attack;
            return;
        }

        if (RoleData.Character != 0 && TryAttack())
        {
            State = MyState.Attack;
            return;
        }

        RoleData.Target = SelectAttackTarget();
        if (RoleData.Target == null)
        {
            State = MyState.Idle;
        }
        else
        {
            State = MyState.Walk;
        }
    }

    #endregion

    #endregion

    #region Other

    #region 正常流程

    // 目标选择方式

    private HeroManager TargetIsEnemyRow1()
    {
        // Prefers the GameManager target for its own row and falls back to the other row; null
        // when neither is set.
        return GameManager.TargetEnemy1 ?? (GameManager.TargetEnemy2 ?? null);
    }

    private HeroManager TargetIsEnemyRow2()
    {
        return GameManager.TargetEnemy2 ?? (GameManager.TargetEnemy1 ?? null);
    }

    private HeroManager TargetIsPlayerRow1()
    {
        return GameManager.TargetPlayer1 ?? (GameManager.TargetPlayer2 ?? null);
    }

    private HeroManager TargetIsPlayerRow2()
    {
        return GameManager.TargetPlayer2 ?? (GameManager.TargetPlayer1 ?? null);
    }

    // 透明化

    private void Die_SetDisable()
    {
        // Fades the skeleton alpha from 1 to 0 over 3 seconds, then deactivates the object.
        // ResetData cancels this tween so a revive during the fade is not undone.
        LeanTween.value(GameObject, Die_SetTweenValue, 1, 0, 3).setOnComplete(Die_OnFinishDisable);
    }

    private void Die_SetTweenValue(float val)
    {
        MySkeletonAnimation.skeleton.A = val;
    }

    // 设置成不可用

    private void Die_OnFinishDisable()
    {
        GameObject.SetActive(false);
        // Restores alpha after deactivation so the unit is visible if it is shown again.
        MySkeletonAnimation.skeleton.A = 1;
    }
    // 设置成不可攻击

    private void Die_SetCantHurt()
    {
        RoleData.CanHurt = false;
    }

    // 飞走

    private void Die_MakeFarAway()
    {
        Transform.position += new Vector3(0, 0, 10);
    }

    private void Die_SendDieMs()
    {
        // Frees the seat, moves the unit under the Tomb transform, tells the team, and credits the
        // kill to the DataManager of RoleData.DamageSource.
        RoleData.SeatManager.GetDieMS(this);
        Transform.parent = GameManager.Instance.Tomb;
        RoleData.Team.HeroDie(this, 0);

        // 告诉伤害计算位置我死了
        RoleData.DamageSource.DataManager.KillOne(this);
    }

    private void Die_DieSendMsToUiSeat()
    {
        if (GameObject.CompareTag("Enemy"))
        {
            return;
        }
        // Enemies have no UI seat to update.
        RoleData.UiSeat.UiState = UISeat.State.CdDie;
    }

    /// <summary>
    /// Re-decides the state once a hurt animation completes.
    /// </summary>
    private void CheckMoveAndTryAttack()
    {
        StateChangeCheck();
    }

    #endregion

    // 将我的所有信息从静态数组里面移除
    void Die_UnRegistered()
    {
        if (GameObject.CompareTag("Player"))
        {
            PlayerHeros.Remove(this);
            RoleData.Team.MyHeros = PlayerHeros;
        }
        else
        {
            switch (RoleData.Wave)
            {
                case 1:
                    Enemy1Heros.Remove(this);
                    break;
                case 2:
                    Enemy2Heros.Remove(this);
                    break;
                case 3:
                    Enemy3Heros.Remove(this);
                    break;
            }
        }
    }

    /// <summary>
    /// Registers before resetting, so target selection can see the unit when it becomes Idle.
    /// </summary>
    public void Revive()
    {
        Setup_Register();
        ResetData();
    }

    // 同步正常时的数据

    private void ResetData()
    {
        
        // Cancels the death fade so it cannot deactivate the revived unit.
        LeanTween.cancel(GameObject);

        RoleData.Hp = RoleData.HpMax;
        RoleData.CanHurt = true;

        // Writing _state first leaves Die, which the State setter would otherwise ignore.
        _state = MyState.Idle;
        State = MyState.Idle;

        ClearSlots();

        // Requires the current parent to carry a SeatManager and claims that seat for this unit.
        GameObject.transform.parent.GetComponent<SeatManager>().MyHero = this;
        MySkeletonAnimation.skeleton.A = 1;
        GameObject.SetActive(true);
        if (_shadow != null)
            _shadow.SetActive(true);
        RoleData.UiSeat.Revive();
    }

    // 卡牌弹跳
    void CardShow()
    {
        if (_dropCard != null)
        {
            _dropCard.GetComponent<DropCard>().Animation();
        }
    }

    // 屏幕空间的UI 血条生成的时候会自动摧毁

    private void BloodBarDisactivate()
    {
        if (RoleData.BloodBarOp)
        {
            RoleData.BloodBarOp.BarRemove();
        }
    }

    // 效果立刻消失
    public void ImmediateResetSkill()
    {
        ResetCdRun();
        ShowSkillStop();
        Ani_SkillEnd();
        DetailSkillRest();
        CheckSkillEndBuff();
        StateChangeCheck();
        SkillEndOther();
    }

    /// <summary>
    /// Switches all four elemental vulnerabilities together.
    /// </summary>
    private void CanBeBuff(bool t)
    {
        RoleData.CanFrozen = t;
        RoleData.CanFired = t;
        RoleData.CanThundered = t;
        RoleData.CanPoisoned = t;
    }

    /// <summary>
    /// Applies the model's stored scale to this root transform.
    /// </summary>
    public void ReScale()
    {
        transform.localScale = _myScale;
    }
    // 技能进入待机状态时 ， 转换*技能条为可以使用的状态
    private void ResetCdRun()
    {
        if (GameObject.CompareTag("Enemy"))
        {
            return;
        }
        RoleData.UiSeat.UiState = UISeat.State.CdRun;
    }

    // 等待时进去

    public void CdStop()
    {
        if (RoleData.UiSeat.UiState == UISeat.State.CdReady || GameObject.CompareTag("Enemy"))
        {
            return;
        }
        RoleData.UiSeat.UiState = UISeat.State.CdWait;
    }

    // 等待时
    public void CdContinue()
    {
        if (SpecialSkill.Instance != null)
        {
            if (SpecialSkill.Instance.State == SpecailSkillState.Active)
            {
                if (RoleData.UiSeat.UiState == UISeat.State.CdWait)
                {
                    RoleData.UiSeat.Cd_ClearData();
                }
                return;
            }
        } 
      
        if (RoleData.UiSeat.UiState == UISeat.State.CdReady || GameObject.CompareTag("Enemy") || RoleData.UiSeat.UiState == UISeat.State.SkillGo )
        {
            return;
        }
        
            RoleData.UiSeat.UiState = UISeat.State.CdRun;
    }
    /// <summary>
    /// 尝试攻击
    /// </summary>
    public void AttackTry()
    {
        if (State == MyState.Die)
        {
            return;
        }
        if (transform.parent.GetComponent<SeatManager>().FightSeat)
        {
            State = MyState.Attack;
        }
        else
        {
            if (RoleData.Character == 0)
            {
                State = MyState.Idle;
            }
            else
            {
                State = MyState.Attack;
            }
        }
    }

    // 缩放模型

    public void Skill_SetScale(float val)
    {
        _myScale *= val;
    }

    /// <summary>
    /// Calls State_ methods directly, so unlike the setter it neither stops coroutines nor resets
    /// the animation speed.
    /// </summary>
    private void HurtEndStateCheck()
    {
        if (State == MyState.Die)
        {
            return;
        }

        if (RoleData.SeatManager.FightSeat && TryAttack())
        {
            State_Attack();
        }
        else
        {
            State_Idle();
        }

    }

    /// <summary>
    /// Only front units mark their skill bar ready here.
    /// </summary>
    public void TryCdReady()
    {

        if (RoleData.Character != 0)
            return;

        RoleData.UiSeat.UiState = UISeat.State.CdReady;
    }
    #endregion

    /// <summary>
    /// Buff控制部分
    /// </summary>
    #region BufferControl

    public void BuffAffect_AddIce()
    {
        StopAllCoroutines();

        MySkeletonAnimation.timeScale = 0;
    }

    /// <summary>
    /// Restores the working speed and lets StateChangeCheck pick the next state.
    /// </summary>
    public void BuffAffect_ClearIce()
    {
        MySkeletonAnimation.timeScale = RoleData.AnimationSpeed_Use;
        StateChangeCheck();
    }

    public void BuffAffect_AddIce_AddFire()
    {

    }

    public void BuffAffect_AddThunder()
    {
    }

    public void BuffAffect_AddPoinson()
    {
    }

    public void BuffAffect_ClearIce_AddFire()
    {
    }
    public void BuffAffect_ClearThunder()
    {
    }
    public void BuffAffect_ClearPoinson()
    {
    }


    #endregion

    /// <summary>
    /// Same SkillUseWuDi call as the talent path, with a fixed 2 second delay.
    /// </summary>
    private void MakeSureCanHurt()
    {
        Invoke("SkillUseWuDi", 2f);
    }

    #region 动画
   
    /// <summary>
    /// Reads the skeleton's current animation name, which names the one that just finished. Attack
    /// completion needs nothing here because Updata_AttackRate, started by the hit event, drives
    /// the next attack.
    /// </summary>
    public void Animation_Complete(Spine.AnimationState state, int trackindex, int loopcount)
    {
        if (SpecialSkill.Instance.State == SpecailSkillState.Active)
        {
            State = MyState.Idle;
            return;
        }
        switch (MySkeletonAnimation.AnimationName)
        {
            case "Hurt":
                CheckMoveAndTryAttack();
                break;
            case "Die":
                // Pushes the corpse one further step back on z.
                Transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+1);
                break;
            case "Skill":
                Ani_SkillEnd();
                DetailSkillRest();
                CheckSkillEndBuff();
                StateChangeCheck();
                break;
            case "Attack":
                break;
            default:
                break;
        }
    }

   
    /// <summary>
    /// Events are keyed in the Spine animation data; a "Skill" event carries an integer that
    /// selects the step in Ani_SkillJudge.
    /// </summary>
    public void Animation_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

        switch (e.Data.Name )
        {
            case "Attack":
                if (Ani_TryAttackHit())
                {
                    // The attack-rate wait starts only after a hit that landed, so a missed swing
                    // does not schedule the next decision.
                    Ani_AttackHit();
                    StartCoroutine(Updata_AttackRate());
                }
                break;
            case "Skill":
                Ani_SkillJudge(e.Int);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Re-selects the target at the moment of impact and refuses the hit when it is missing, out of
    /// range or time is abnormal.
    /// </summary>
    bool Ani_TryAttackHit()
    {

        RoleData.Target = SelectAttackTarget();

        if (RoleData.Target == null || RangeOut_Target() || !DataSource.AnimationTimeNor)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// DataManager applies the damage; the sound plays only if Setup_SetAudio ran.
    /// </summary>
    void Ani_AttackHit()
    {
        // 攻击音效
       
        DataManager.HitObj(RoleData.Target);
        
        if (AttackAudio != null)
        {
            AttackAudio();
        }
    }

    // 不需要检查
    void Ani_SkillEnd()
    {
        MyModel.transform.localScale = _myScale;
        
        if (State == MyState.Die)
        {
            return;
        }
    }

    
    /// <summary>
    /// Only reached when a boss is configured.
    /// </summary>
    private void SkillEndOther()
    {
        if (DataSource.Boss != null)
        {
            GameManager.SetBossSkill();
        }
    }

    /// <summary>
    /// 检查技能结束时是否叠加状态
    /// </summary>
    private void CheckSkillEndBuff()
    {
        if (DataManager.SkillEndBuff != null)
        {
            DataManager.SkillEndBuff(this, DataManager.SkillEndProType, DataManager.SkillEndValue);
        }
    }
    
    /// <summary>
    /// Event 0: a player focuses the camera on the first non-null target of the first SkillList
    /// entry, since both loops break after one pass, then ends the highlight and becomes hittable
    /// again. Event 1 spawns effects and sound and, for players, checks whether every skill has
    /// been used. Other values do nothing.
    /// </summary>
    void Ani_SkillJudge(int num = 0)
    {
        switch (num)
        {
            case 0:

                if (tag == "Player")
                {

                    foreach (var pair in DataManager.SkillList)
                    {
                        List<int> sec = pair.Key;
                        // Each key must hold at least two values, read as the two arguments of
                        // GetBiShaSkillTargets.
                        List<HeroManager>  temp =TargetSelect.GetBiShaSkillTargets(sec[0],sec[1]);

                        foreach (var hero in temp)
                        {
                            if (hero == null)
                            {
                                continue;
                            }
                            MainCameraManager.Instance.FocusOnEnemy(hero);
                            break;
                        }
                        break;
                       
                    }
                }
                ShowSkillStop();
                RestDefense();
                break;
            case 1:
                if (DataSource.AnimationTimeNor == false)
                {
                    RoleData.Team.TeamMainManager.SkillShowOff();
                }
                AudioHeroOp.Go_SkillSfx();
                SkillManager.MakeEffect();
                // 最后一个英雄技能放完后会判定技能是否全部放完，全部放完后才会发动下一轮
                if (tag == "Player")
                {
                    if (SpecialSkill.Instance != null)
                    SpecialSkill.Instance.CheckAllSkillUsed();
                }
                break;
            case 2:
                break;
        }
        
    }

    void ShowSkillStop()
    {
        RoleData.Team.TeamMainManager.MakeHightLine(MyModel, false);
        RoleData.Team.TeamMainManager.SkillShowOff();
    }
    void RestDefense()
    {
        RoleData.CanHurt = true;
    }

    #endregion

    /// <summary>
    /// Disabling the component stops all skeleton updates; TeamOpenAnimation re-enables it.
    /// </summary>
    public void TeamCloseAnimation()
    {
        MySkeletonAnimation.enabled = false;
    }

    public void TeamOpenAnimation()
    {
        MySkeletonAnimation.enabled = true;
    }

    /// <summary>
    /// Freezes the animation only until the next State assignment, which restores
    /// AnimationSpeed_Use.
    /// </summary>
    public void TeamStopAnimation()
    {
        MySkeletonAnimation.timeScale = 0;
    }

    public void TeamRecoverAnimation()
    {
        MySkeletonAnimation.timeScale = RoleData.AnimationSpeed_Use;
    }
    /// <summary>
    /// Scales both the live model and the stored scale, so later resets keep the new size.
    /// </summary>
    public void SetModelScale(float val)
    {
        MyModel.transform.localScale *= val;
        _myScale *= val;
    }
    /// <summary>
    /// Highlights the model, passes 100 to SkillTool.ATKS_SetModleValue, names Skill as the current
    /// animation and resets slots to the setup pose.
    /// </summary>
    public void SkillAnimationShow()
    {
        RoleData.Team.TeamMainManager.MakeHightLine(MyModel, true);

        SkillTool.ATKS_SetModleValue(this, 100);

        MySkeletonAnimation.AnimationName = "Skill";

        MySkeletonAnimation.skeleton.SetSlotsToSetupPose();
    }
}
