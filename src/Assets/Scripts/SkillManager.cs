/*
 * Drives one hero's special skill. Awake caches the sibling RoleData, DataManager, HeroManager and
 * AttackEffectCreator. Setup must then run to resolve the main camera, name the effect pool, work
 * out the camps and preload effect instances. MakeEffect branches on SkillType: it either applies
 * the skill at once or starts a coroutine that spawns pooled effects from the Breed singleton,
 * waits MySkillDelayTime and then calls MySkillHit. MySkillHit runs each action in
 * DataManager.SkillList against targets chosen by HeroManager.TargetSelect, setting
 * RoleData.SkillTarget before each call so the action can read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
// 游戏打击感相关功能
public class SkillManager : MonoBehaviour
{


    /// <summary>
    /// These four references are overwritten in Awake with the components on the same GameObject,
    /// so values set in the inspector do not survive.
    /// </summary>
    public RoleData RoleData;
    public DataManager DataManager;
    [HideInInspector]
    public HeroManager HeroManager;
    [HideInInspector]
    public AttackEffectCreator AttackEffectCreator;
    [HideInInspector]
    public MainCameraManager MainCa;

    /// <summary>
    /// Chooses the branch MakeEffect takes.
    /// </summary>
    public MySkillType SkillType = MySkillType.Immediate;
    /// <summary>
    /// Prefab registered under _poolName by ReLord. TargetOnceAll, HalfScreen, RowEffct and
    /// ShotEffect stop at once when it is null.
    /// </summary>
    public GameObject PreEffect;
    /// <summary>
    /// How many effect instances ReLord preloads; a value of 0 is raised to 1.
    /// </summary>
    public int PreReLordNum = 0;
    /// <summary>
    /// Seconds the coroutines wait between spawning the effect and calling MySkillHit.
    /// </summary>
    public float MySkillDelayTime;
    /// <summary>
    /// Spine slot and attachment names read by WeaponReplace, which only prints a message unless
    /// all three are non-empty.
    /// </summary>
    public string WeapSlotName;
    public string WeapNewName;
    public string WeaponOldName;

    public bool ShotIsAll = false; //技能是不是攻击一群人
    /// <summary>
    /// When this is false, RowEffct skips only the spawned effect; it still waits MySkillDelayTime
    /// and calls MySkillHit.
    /// </summary>
    public bool RowEffectIsCreat = true; //技能是否创建特效 横向移动

    /// <summary>
    /// Set in SetValue to "E" plus RoleData.HeroId, so heroes sharing a HeroId look up the same
    /// pool name in the Breed singleton.
    /// </summary>
    private string _poolName;
    /// <summary>
    /// True for one second after TrySkillHit succeeds; SkillSpaceFree clears it.
    /// </summary>
    private bool _needSkillSpace;

    /// <summary>
    /// This GameObject's tag, captured in SetValue.
    /// </summary>
    private string _partner;

    /// <summary>
    /// 敌对阵营
    /// </summary>
    private string _enemy;

    /// <summary>
    /// Pool fetched in ReLord. It stays null when PreEffect is null or Breed returns no pool, and
    /// in that case RemovePool does nothing.
    /// </summary>
    private BreedPool _preEffectPool;
    void Awake()
    {
        RoleData = GetComponent<RoleData>();
        DataManager = GetComponent<DataManager>();
        HeroManager = GetComponent<HeroManager>();
        AttackEffectCreator = GetComponent<AttackEffectCreator>();

    }

    /// <summary>
    /// SetValue must run before ReLord, because ReLord needs _poolName and MainCa.
    /// </summary>
    public void Setup()
    {
        SetValue();
        ReLord();
    }

    void SetValue()
    {
        // Needs a main camera that carries MainCameraManager.
        MainCa = Camera.main.GetComponent<MainCameraManager>();
        _poolName = "E" + RoleData.HeroId;

        _partner = gameObject.tag;
        // Any tag other than "Player" counts as the enemy side, whose enemy is then "Player".
        _enemy = _partner == "Player" ? "Enemy" : "Player";
    }

    /// <summary>
    /// Registers PreEffect under _poolName, preloads PreReLordNum instances under
    /// MainCa.EffectPool, and writes the pool name into each instance's EffectItem.
    /// </summary>
    private void ReLord()
    { //.预加载
        if (PreEffect == null)
        {
            return;
        }
        Breed.Instance().Create(_poolName, PreEffect);
        _preEffectPool = Breed.Instance().Get(_poolName);
        if (_preEffectPool == null)
        {
            return;
        }
        if (PreReLordNum == 0)
        {
            PreReLordNum = 1;
        }
        var preEffects = _preEffectPool.Preload(PreReLordNum, MainCa.EffectPool);
        // Logs the count and hero id, then stops, when the preload returned nothing.
        if (preEffects == null || preEffects.Length == 0)
        {
            Debug.LogError("对象池物体为空:" + PreReLordNum + "  hero:" + RoleData.HeroId);
            return;
        }
        for (var i = 0; i < preEffects.Count(); i++)
        {
            if (preEffects[i] == null)
            {
                continue;
            }
            // Instances without an EffectItem get no pool name.
            var effectItem = preEffects[i].GetComponent<EffectItem>();
            if (effectItem != null)
            {
                effectItem.MyPoolName = _poolName;
            }
        }
    }

    public void RemovePool()
    {
        if (_preEffectPool != null)
        {
            _preEffectPool.Clear();
        }

    }
    /// <summary>
    /// 尝试使用技能  1秒释放next 技能
    /// </summary>
    /// <returns></returns>
    private bool TrySkillHit()
    {
        if (_needSkillSpace)
        {
            return false;
        }

        if ((HeroManager.SkillTargets.Count == 0) || RoleData.SkillDataBiSha.Count == 0)
        {
            return false;
        }
        if (DataManager.MySkillBiSha == null)
        {
            return false;
        }
        _needSkillSpace = true;
        // Invoke finds SkillSpaceFree by its name string, so renaming that method leaves the flag
        // stuck at true.
        Invoke("SkillSpaceFree", 1);
        return true;
    }

    /// <summary>
    ///优先释放必杀
    /// </summary>
    public void MySkillHit()
    { //技能类型
        foreach (var skillInfo in DataManager.SkillList)
        {
            var info = skillInfo.Key;                           //技能目标阵营,目标区域,目标数量,
            var action = skillInfo.Value;
            var targets = HeroManager.TargetSelect.GetBiShaSkillTargets(info[0], info[1]);
            foreach (var target in targets)
            {
                if (target == null)
                {
                    continue;
                }
                RoleData.SkillTarget = target;
                // Clamped to 0..2, so an info[3] of 5 uses SkillDataBiSha[2] and -1 uses
                // SkillDataBiSha[0]. The list must still hold that many entries.
                var num = Mathf.Clamp(info[3], 0, 2);
                action(HeroManager, RoleData.SkillDataBiSha[num]);
            }
        }
    }

    /// <summary>
    /// Applies only the first SkillList entry, and to the given target, skipping target selection.
    /// A null target or an empty list does nothing.
    /// </summary>
    public void MySkillHit(HeroManager target)
    { //技能类型
        foreach (var skillInfo in DataManager.SkillList)
        {
            var info = skillInfo.Key;                           //技能目标阵营,目标区域,目标数量,
            var action = skillInfo.Value;
            if (target == null)
            {
                return;
            }
            var num = Mathf.Clamp(info[3], 0, 2);
            RoleData.SkillTarget = target;
            action(HeroManager, RoleData.SkillDataBiSha[num]);
            break;
        }
    }

    private void SkillSpaceFree()
    {
        _needSkillSpace = false;
    }

    /// <summary>
    /// MakeEffect runs PassiveSkill the same way as Immediate.
    /// </summary>
    public enum MySkillType
    {
        /// <summary>
        /// 即时伤害 满折伤害  
        /// </summary>
        Immediate,
        /// <summary>
        /// 全屏伤害
        /// </summary>
        FullScreen,
        /// <summary>
        /// 半屏伤害
        /// </summary>
        HalfScreen,
        /// <summary>
        /// 单体一次全体伤害
        /// </summary>
        SingleOnceAll,
        /// <summary>
        ///单排横向移动伤害
        /// </summary>
        SingleRow,
        /// <summary>
        /// 远程 一对一
        /// </summary>
        Shot,

        /// <summary>
        /// 变身
        /// </summary>
        Transformation,
        /// <summary>
        /// 武器替换
        /// </summary>
        WeaponReplace,
        /// <summary>
        /// 被动技能
        /// </summary>
        PassiveSkill
    }



    /// <summary>
    /// Immediate, PassiveSkill and Transformation apply at once. FullScreen, HalfScreen,
    /// SingleOnceAll, SingleRow and Shot start coroutines.
    /// </summary>
    public void MakeEffect()
    {
        switch (SkillType)
        {
            case MySkillType.Immediate:
                MySkillHit();
                break;
            case MySkillType.FullScreen:
                StartCoroutine(ScreenEffect());
                break;
            case MySkillType.HalfScreen:
                StartCoroutine(HalfScreen());
                break;
            case MySkillType.SingleOnceAll:
                StartCoroutine(TargetOnceAll());
                break;
            case MySkillType.SingleRow:
                StartCoroutine(RowEffct());
                break;
            case MySkillType.Shot:
                StartCoroutine(ShotEffect());
                break;
            case MySkillType.Transformation:
                Transformation();
                break;
            case MySkillType.WeaponReplace:
                break;
            case MySkillType.PassiveSkill:
                MySkillHit();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 单体出现一次然后全体释放
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator TargetOnceAll()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        foreach (var skillInfo in DataManager.SkillList)
        {
            var info = skillInfo.Key;                           //技能目标
            List<HeroManager> targets = HeroManager.TargetSelect.GetBiShaSkillTargets(info[0], info[1]);
            foreach (var target in targets)
            {
                // Shifted one unit along -z from the target.
                Vector3 position = target.transform.position + new Vector3(0, 0, -1);
                GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(Vector3.zero),
                    MainCa.EffectPool.transform);
                EffectItem et = skillEffect.GetComponent<EffectItem>();
                et.MyPoolName = _poolName;
                et.EffectGo(HeroManager, true, target);
            }
            // Only the first SkillList entry is used.
            break;
        }

        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
    }


    /// <summary>
    /// /全局伤害
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator ScreenEffect()
    {
        Vector3 position = MainCameraManager.Instance.transform.position + new Vector3(0, 0, 50);
        GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(Vector3.zero));
        skillEffect.GetComponent<EffectItem>().EffectGo(HeroManager, false, null);
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
        Breed.Instance().Get(_poolName).Unspawn(skillEffect);
    }


    /// <summary>
    ///  半屏幕
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator HalfScreen()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        Vector3 position = new Vector3();
        Vector3 rotation = Vector3.zero;
        foreach (var skillInfo in DataManager.SkillList)
        {
            var info = skillInfo.Key;   //技能目标
            List<HeroManager> targets = HeroManager.TargetSelect.GetBiShaSkillTargets(info[0], info[1]);
            foreach (var target in targets)
            {
                if (target == null)
                {
                    continue;
                }
                position = target.transform.position;
                break;
            }
            break;
        }
        GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(rotation));
        // Mirrored on x for any side not tagged "Player".
        skillEffect.transform.localScale = gameObject.CompareTag("Player") ? Vector3.one : new Vector3(-1, 1, 1);
        skillEffect.GetComponent<EffectItem>().EffectGo(HeroManager, false, null);
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
        yield return new WaitForSeconds(1);
        Breed.Instance().Get(_poolName).Unspawn(skillEffect);
    }

    /// <summary>
    ///  一列出现伤害
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator RowEffct()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        if (HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }

        Vector3 position = HeroManager.SkillTargets[0].transform.position;
        if (RowEffectIsCreat)
        {
            Vector3 rotation = Vector3.zero;
            GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(rotation));
            skillEffect.GetComponent<EffectItem>().EffectGo(HeroManager, true, null);
            yield return new WaitForSeconds(MySkillDelayTime);
            MySkillHit();
        }
        else
        {
            yield return new WaitForSeconds(MySkillDelayTime);
            MySkillHit();
        }
    }

    /// <summary>
    /// 单点攻击
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator ShotEffect()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        if (HeroManager.SkillTargets == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        if (AttackEffectCreator.ShotPoint == null)
        {
            yield break;
        }

        foreach (var skillInfo in DataManager.SkillList)
        {
            var info = skillInfo.Key;   //技能目标阵营,目标区域,目标数量,
            var targets = HeroManager.TargetSelect.GetBiShaSkillTargets(info[0], info[1]);
            // Walks the target list from its end.
            for (int i = targets.Count - 1; i >= 0; i--)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(AttackEffectCreator.ShotPoint.transform.position,
                    Quaternion.Euler(Vector3.zero));
                EffectItem et = skillEffect.GetComponent<EffectItem>();
                et.MyPoolName = _poolName;
                et.EffectShot(HeroManager, true, targets[i]);
            }
            break;
        }
    }


    /// <summary>
    /// Aims a pooled effect at the target by rolling it about z, and 57.29578 converts radians to
    /// degrees: with the target 3 below and 3 beside, Atan2(3, 3) gives 45. The angle is negated
    /// when the effect is turned on y. It is then used as is when the target is higher (toTargetY
    /// &lt; 0), zeroed when the heights differ by under 1, and negated otherwise.
    /// </summary>
    private void Shot(HeroManager target)
    { //非受力方式的飞行
        var effect = SetPosition(target);
        var toTargetY = transform.position.y - target.transform.position.y;
        var toTargetX = transform.position.x - target.transform.position.x;
        var angle = Mathf.Atan2(Mathf.Abs(toTargetY), Mathf.Abs(toTargetX)) *
                    57.29578f;
        if (Math.Abs(effect.transform.localEulerAngles.y) > 1)
        {
            angle = -angle;
        }
        if (toTargetY < 0)
        {
            effect.transform.localEulerAngles = new Vector3(0, effect.transform.rotation.eulerAngles.y, (float)angle);
        }
        else if (Mathf.Abs(toTargetY) < 1)
        {
            effect.transform.localEulerAngles = new Vector3(0, effect.transform.rotation.eulerAngles.y, 0);
        }
        else
        {
            effect.transform.localEulerAngles = new Vector3(0, effect.transform.rotation.eulerAngles.y, (float)-angle);
        }
        effect.GetComponent<EffectItem>().EffectShot(null, false, null);
    }
    /// <summary>
    /// Spawns the effect as a child of ShotPoint, rotated 45 degrees about z past the hero's
    /// rotation. It then resets the local position to zero and fills in the EffectItem's target,
    /// pool name and source hero.
    /// </summary>
    private GameObject SetPosition(HeroManager target)
    {
        var temp = transform.rotation.eulerAngles + new Vector3(0, 0, 45);
        var rotation = Vector3.zero;
        var effect = Breed.Instance().Get(_poolName).Spawn(rotation, Quaternion.Euler(temp), AttackEffectCreator.ShotPoint.transform);
        effect.transform.localPosition = Vector3.zero;
        var et = effect.GetComponent<EffectItem>();
        et.Target = target;
        et.MyPoolName = _poolName;
        et.SourceObj = HeroManager;
        return effect;
    }

    /// <summary>
    /// Applies the first skill action to this hero, then swaps the visible model for the child
    /// named "SkillModel". That child is moved 0.1 along -z and scaled 1.2 times while keeping the
    /// original facing: an x scale of -1 becomes (-1.2, 1.2, 1).
    /// </summary>
    private void Transformation()
    {
        MySkillHit(HeroManager);
        var local = HeroManager.MyModel.transform.localScale.x;
        HeroManager.MyModel.SetActive(false);
        GameObject skillModel = transform.FindChild("SkillModel").gameObject;
        skillModel.SetActive(true);
        var skillModelTran = skillModel.transform;
        skillModelTran.localPosition = new Vector3(skillModelTran.localPosition.x, skillModelTran.localPosition.y, skillModelTran.localPosition.z - 0.1f);

        skillModelTran.localScale = new Vector3(1.2f * local, 1.2f * Math.Abs(local), 1);
        var skAnimation = skillModel.GetComponent<SkeletonAnimation>();
        // From here on, animation events and state checks go through the new model's skeleton.
        HeroManager.MySkeletonAnimation = skAnimation;
        HeroManager.SetupSetAnimationEvent(skAnimation);
        RoleData.CanHurt = true;
        RoleData.CanHurtAnimation = false;
        HeroManager.StateChangeCheck();
    }

    /// <summary>
    /// Swaps the attachment in WeapSlotName on MyModel's Spine skeleton, but only prints a message
    /// when any of the three names is empty.
    /// </summary>
    private void WeaponReplace()
    {
        if (string.IsNullOrEmpty(WeapNewName) || string.IsNullOrEmpty(WeapSlotName) || string.IsNullOrEmpty(WeaponOldName))
        {
            print("换武器的技能没有数据");
            return;
        }
        HeroManager.MyModel.GetComponent<SkeletonAnimation>().skeleton.SetAttachment(WeapSlotName, WeapNewName);
        HeroManager.MyModel.GetComponent<SkeletonAnimation>().skeleton.SetSlotsToSetupPose();
    }

}
