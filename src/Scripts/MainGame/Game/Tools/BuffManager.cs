/*
 * Applies four timed debuffs (ice, fire, poison, thunder) to a target hero and plays pooled
 * particle effects for buffs, debuffs, HP recovery and hits. Each AddDeBuff_ method checks this
 * component's own hero and RoleData (death, an existing debuff of that kind, the can-be-affected
 * flag, a percentage immunity roll), then clears the target's current debuff, sets the target's
 * RoleData flags and starts a coroutine that counts whole seconds. When a coroutine finishes it
 * undoes its stat change, clears the flags and returns the buff object to its pool through
 * BuffOff. One debuff is tracked at a time, because _currentBuff, _currentBuffNum and
 * _buffTimeCount are shared by all four coroutines and ClearBuff reads them to undo whichever is
 * active.
 */
using System.Collections;
using UnityEngine;

public class BuffManager : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from components on the same GameObject, and hidden from the Inspector so it
    /// is not assigned by hand.
    /// </summary>
    [HideInInspector] public HeroManager HeroManager;
    [HideInInspector] public RoleData RoleData;

    /// <summary>
    /// Pooled object of the active debuff and its BuffOff code (1 ice, 2 thunder, 3 fire, 4
    /// poison); each new debuff coroutine overwrites both, which is why ClearBuff runs before
    /// another debuff starts.
    /// </summary>
    GameObject _currentBuff;
    int _currentBuffNum;

    /// <summary>
    /// Whole seconds elapsed in the active debuff, incremented after each one-second wait and set
    /// back to 0 when a coroutine ends.
    /// </summary>
    int _buffTimeCount;

    /// <summary>
    /// Target's TimeScale captured before freezing, handed back through ATKS_Change when ice ends
    /// or is cleared.
    /// </summary>
    float _iceStoreData;
    /// <summary>
    /// Durations in seconds compared against the integer _buffTimeCount, so with a &gt;= test a
    /// duration of 2.5 ends after 3 ticks.
    /// </summary>
    readonly float _iceDuration = DataSource.IceDuration;
    readonly float _fireDuration = DataSource.FireDuration;
    readonly float _thunderDaration = DataSource.ThunderDaration;
    readonly float _posionDuration = DataSource.PosionDuration;

    /// <summary>
    /// _fireValue is fed to GetMakeHpCurrentDamage on every fire tick; _thunderValue is applied
    /// negatively through ATKS_Change on hit and added back on end or clear.
    /// </summary>
    readonly int _fireValue = DataSource.FireValue;
    readonly int _thunderValue = DataSource.ThunderValue;

    int[] _fireStoreData = new int[2];
    int[] _poisonStoreData = new int[2];
    int[] _thunderStoreData = new int[2];


    void Awake()
    {
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
    }

    public void Setup()
    {

    }

    #region 冰冻
    /// <summary>
    /// addtime extends the base ice duration. The guards read this component's RoleData, while the
    /// flags and freeze go to target.
    /// </summary>
    public void AddDeBuff_Ice(HeroManager target, float addtime = 0)
    {
        if (SkillTool.CheckHeroDie(HeroManager))
        {
            return;
        }

        if (RoleData.HasDebuffIce || !RoleData.CanFrozen)
        {
            return;
        }

        // Next(100) yields 0 to 99, so with OddsImmuneIce = 30 the values 0 to 29 (30 in 100)
        // block the debuff; 0 never blocks and 100 or more always blocks.
        int rc = DataSource.RandomValue.Next(100);
        if (rc < RoleData.OddsImmuneIce)
        {
            return;
        }

        // Ends any running debuff and undoes its stat change first, since the shared fields can
        // track only one debuff.
        ClearBuff(target);
        float roleDuration = _iceDuration + addtime;
        Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        Quaternion rotation = transform.rotation;
        IceHitOn(position, rotation);
        RoleData targetData = target.GetComponent<RoleData>();
        targetData.HasDebuff = true;
        targetData.HasDebuffIce = true;
        // Read before Freeze so the pre-freeze value is the one restored later.
        _iceStoreData = target.ModelManager.TimeScale;
        SkillTool.Freeze(target);
        StartCoroutine(IceBuff(target, position, rotation, _iceStoreData, roleDuration));
    }

    IEnumerator IceBuff(HeroManager target, Vector3 position, Quaternion rotation, float oldvalue, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 1);
        _currentBuffNum = 1;
        if (_currentBuff == null)
        {
            yield break;
        }
        _buffTimeCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            _buffTimeCount++;
            // Ends only when the time is up and DataSource.AnimationTimeNor is true; while that
            // flag is false the freeze continues, rechecked once per second.
            if (_buffTimeCount >= duration && DataSource.AnimationTimeNor)
            {
                break;
            }
        }
        // Restores the TimeScale stored at hit time, cast to int here.
        SkillTool.ATKS_Change(target, (int)oldvalue);
        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffIce = false;

        _buffTimeCount = 0;
        BuffOff(1);
    }
    #endregion


    #region 火焰
    /// <summary>
    /// Same guard sequence as ice, using the fire flags and OddsImmuneFire.
    /// </summary>
    public void AddDeBuff_Fire(HeroManager target, float addtime = 0)
    {
        if (SkillTool.CheckHeroDie(HeroManager))
        {
            return;
        }

        if (RoleData.HasDebuffFire || !RoleData.CanFired)
        {
            return;
        }
        int rc = DataSource.RandomValue.Next(100);
        if (rc < RoleData.OddsImmuneFire)
        {
            return;
        }

        ClearBuff(target);
        float roleDurationFire = _fireDuration + addtime;
        Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        Quaternion rotation = transform.rotation;
        FireHitOn(position, rotation);
        RoleData targetData = target.GetComponent<RoleData>();
        targetData.HasDebuff = true;
        targetData.HasDebuffFire = true;

        // Fire changes no stat up front; its effect is the damage dealt on each tick of the
        // coroutine.
        StartCoroutine(Fire(target, position, rotation, roleDurationFire));
    }

    IEnumerator Fire(HeroManager target, Vector3 position, Quaternion rotation, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 3);
        _currentBuffNum = 3;
        if (_currentBuff == null)
        {
            yield break;
        }

        while (true)
        {
            yield return new WaitForSeconds(1f);
            _buffTimeCount++;
            int damage = SkillTool.GetMakeHpCurrentDamage(target, _fireValue);
            SkillTool.DamageBuff(target, damage);
            // Damage lands before the test and the comparison is strictly greater, so from a count
            // of 0 with duration 3 damage is dealt at counts 1, 2, 3 and 4 (four ticks). The loop
            // also stops when this component's own hero dies.
            if (_buffTimeCount > duration || SkillTool.CheckHeroDie(HeroManager))
            {
                break;
            }
        }

        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffFire = false;
        _buffTimeCount = 0;
        BuffOff(3);

    }
    #endregion


    #region 毒药

    /// <summary>
    /// Same guard sequence, using the poison flags and OddsImmunePoison.
    /// </summary>
    public void AddDeBuff_Poison(HeroManager target, float addtime = 0)//被中毒
    {
        if (SkillTool.CheckHeroDie(HeroManager))
        {
            return;
        }

        if (RoleData.HasDebuffPoinson || !RoleData.CanPoisoned)
        {
            return;
        }

        int rc = DataSource.RandomValue.Next(100);
        if (rc < RoleData.OddsImmunePoison)
        {
            return;
        }

        ClearBuff(target);
        float roleDurationPoison = _posionDuration + addtime;
        Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        Quaternion rotation = transform.rotation;
        PoisonHitOn(position, rotation);
        RoleData targetData = target.GetComponent<RoleData>();
        targetData.HasDebuff = true;
        targetData.HasDebuffPoinson = true;
        // The value argument is passed as 0.
        StartCoroutine(Poison(target, position, rotation, 0, roleDurationPoison));
    }

    IEnumerator Poison(HeroManager target, Vector3 position, Quaternion rotation, int value, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 4);
        _currentBuffNum = 4;
        if (_currentBuff == null)
        {
            yield break;
        }
        _buffTimeCount = 0;
        // This loop applies no damage; it only holds the poison flags until the duration passes or
        // this component's hero dies.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            _buffTimeCount++;
            if (_buffTimeCount >= duration || SkillTool.CheckHeroDie(HeroManager))
            {
                break;
            }
        }
        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffPoinson = false;
        _buffTimeCount = 0;
        BuffOff(4);
    }
    #endregion


    #region 雷电


    /// <summary>
    /// addtime has no default here, so callers must pass it.
    /// </summary>
    public void AddDeBuff_Thunder(HeroManager target, float addtime)
    {
        if (SkillTool.CheckHeroDie(HeroManager))
        {
            return;
        }


        if (RoleData.HasDebuffThnder || !RoleData.CanThundered)
        {
            return;
        }

        int rc = DataSource.RandomValue.Next(100);
        if (rc < RoleData.OddsImmuneThunder)
        {
            return;
        }

        ClearBuff(target);
        float roleDuration = _thunderDaration + addtime;
        Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        Quaternion rotation = transform.rotation;
        ThunderHitOn(position, rotation);
        RoleData targetData = target.GetComponent<RoleData>();
        targetData.HasDebuff = true;
        targetData.HasDebuffThnder = true;

        // Applied immediately; Thunder or ClearBuff adds the same amount back, so the two calls
        // must stay paired.
        SkillTool.ATKS_Change(target, -_thunderValue);
        StartCoroutine(Thunder(target, position, rotation, roleDuration));

    }

    IEnumerator Thunder(HeroManager target, Vector3 position, Quaternion rotation, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 2);
        _currentBuffNum = 2;
        if (_currentBuff == null)
        {
            yield break;
        }
        _buffTimeCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            _buffTimeCount++;
            // Like ice, the end also waits for DataSource.AnimationTimeNor to be true.
            if (_buffTimeCount >= duration && DataSource.AnimationTimeNor)
            {
                break;
            }
        }
        SkillTool.ATKS_Change(target, _thunderValue);
        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffThnder = false;
        _buffTimeCount = 0;
        BuffOff(2);
    }
    #endregion


    #region 加 buff 效果
    public void AddBuffEffect(HeroManager target)
    {
        //在目标picker 对象位置上 播放一个 加BUFF的粒子效果
        Vector3 position = target.transform.position;
        // Spawned one unit lower on z than the target, rotated -90 degrees about x, and returned
        // to its pool after 2.5 seconds.
        GameObject effect = Breed.instance.Get("AddBuffEf").Spawn(position + new Vector3(0, 0, -1), Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
        StartCoroutine(BuffEffectUnSpawn(effect));
    }

    IEnumerator BuffEffectUnSpawn(GameObject ob)
    {
        yield return new WaitForSeconds(2.5f);
        // Must unspawn into the same pool key it was spawned from.
        Breed.Instance().Get("AddBuffEf").Unspawn(ob);
    }
    #endregion



    #region 加DeBuff效果
    public void AddDeBuffEffect(HeroManager target)
    {
        //在目标picker 对象位置上 播放一个 加DeBuff 的粒子效果
        Vector3 position = target.transform.position;
        // Same placement and 2.5-second lifetime as AddBuffEffect, from the AddDeBuffEf pool.
        GameObject effect = Breed.instance.Get("AddDeBuffEf").Spawn(position + new Vector3(0, 0, -1), Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
        StartCoroutine(DeBuffEffectUnSpawn(effect));
    }

    IEnumerator DeBuffEffectUnSpawn(GameObject ob)
    {
        yield return new WaitForSeconds(2.5f);
        Breed.Instance().Get("AddDeBuffEf").Unspawn(ob);
    }
    #endregion

    #region HPRecover效果

    public void AddHpReEffect(HeroManager target)
    {
        //在目标 picker对象位置上 播放一个 HpRecover 的粒子效果
        Vector3 position = target.transform.position;
        // Same placement and 2.5-second lifetime, from the HpRecover pool.
        GameObject effect = Breed.instance.Get("HpRecover").Spawn(position + new Vector3(0, 0, -1), Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
        StartCoroutine(HpReEffectUnSpawn(effect));
    }

    IEnumerator HpReEffectUnSpawn(GameObject ob)
    {
        yield return new WaitForSeconds(2.5f);
        Breed.Instance().Get("HpRecover").Unspawn(ob);
    }
    #endregion



    #region 清除BUFF
    /// <summary>
    /// Does nothing unless HasDebuff is set. Otherwise it stops the running debuff coroutine,
    /// returns its pooled object and reverses the stat change of ice or thunder, then clears every
    /// debuff flag on owner.
    /// </summary>
    public void ClearBuff(HeroManager owner)
    {
        RoleData data = owner.GetComponent<RoleData>();
        if (data.HasDebuff)
        {
            // StopAllCoroutines halts every coroutine on this component, including pending effect
            // unspawns started by the Add*Effect and HurtEffect methods.
            StopAllCoroutines();
            BuffOff(_currentBuffNum);
            if (data.HasDebuffFire)
            {

            }
            if (data.HasDebuffIce)
            {
                // Hands back the stored pre-freeze TimeScale, as IceBuff would have on completion.
                SkillTool.ATKS_Change(owner, _iceStoreData);
            }
            if (data.HasDebuffPoinson)
            {

            }
            if (data.HasDebuffThnder)
            {
                // Adds back the amount taken when thunder was applied.
                SkillTool.ATKS_Change(owner, _thunderValue);
            }
            data.HasDebuff = false;
            data.HasDebuffFire = false;
            data.HasDebuffIce = false;
            data.HasDebuffPoinson = false;
            data.HasDebuffThnder = false;
        }
    }

    /// <summary>
    /// Codes 1 to 4 select the pool for _currentBuff; any other code, such as the initial 0,
    /// returns nothing.
    /// </summary>
    void BuffOff(int w)
    {
        switch (w)
        {
            case 1:
                Breed.Instance().Get("BuffIce").Unspawn(_currentBuff);
                break;
            case 2:
                Breed.Instance().Get("BuffElectricity").Unspawn(_currentBuff);
                break;
            case 3:
                Breed.Instance().Get("BuffFire").Unspawn(_currentBuff);
                break;
            case 4:
                Breed.Instance().Get("BuffPoison").Unspawn(_currentBuff);
                break;
        }
    }

    /// <summary>
    /// Returns a hit effect after 0.5 seconds, with codes 5 to 7 matching the pools used by
    /// HurtEffect; other codes do nothing.
    /// </summary>
    IEnumerator EffectOff(GameObject effect, int w)
    {
        yield return new WaitForSeconds(0.5f);
        switch (w)
        {
            case 5:
                Breed.Instance().Get("Hurt1").Unspawn(effect);
                break;
            case 6:
                Breed.Instance().Get("Hurt2").Unspawn(effect);
                break;
            case 7:
                Breed.Instance().Get("Hurt3").Unspawn(effect);
                break;
        }
    }
    #endregion


    #region 受到击打效果
    public void HurtEffect(Vector3 position, Quaternion rotation, int character)
    {
        // Coroutines cannot be started on an inactive GameObject, so hits on a hidden hero show no
        // effect.
        if (!gameObject.activeSelf)
        {
            return;
        }
        // character 0 plays the cut effect, 1 and 2 share the shot effect, 3 plays the skill
        // effect; other values play nothing.
        switch (character)
        {
            case 0:
                GameObject effect1 = CutHurt(position, rotation);
                StartCoroutine(EffectOff(effect1, 5));
                break;
            case 1:
                GameObject effect2 = ShotHurt(position, rotation);
                StartCoroutine(EffectOff(effect2, 6));
                break;
            case 2:
                GameObject effect3 = ShotHurt(position, rotation);
                StartCoroutine(EffectOff(effect3, 6));
                break;
            case 3:
                GameObject effect4 = SkillHurt(position, rotation);
                StartCoroutine(EffectOff(effect4, 7));
                break;
        }
    }

    GameObject CutHurt(Vector3 position, Quaternion rotation)
    {
        GameObject role = SpawnBuffAndEffect(position, rotation, 5);
        return role;
    }

    GameObject ShotHurt(Vector3 position, Quaternion rotation)
    {
        GameObject role = SpawnBuffAndEffect(position, rotation, 6);
        return role;
    }

    GameObject SkillHurt(Vector3 position, Quaternion rotation)
    {
        GameObject role = SpawnBuffAndEffect(position, rotation, 7);
        return role;
    }
    #endregion


    /// <summary>
    /// Code i follows the same numbering as BuffOff (1 to 4) and EffectOff (5 to 7).
    /// </summary>
    GameObject SpawnBuffAndEffect(Vector3 position, Quaternion rotation, int i)
    {
        GameObject ob = null;
        return ob;
    }

    void IceHitOn(Vector3 position, Quaternion rotation)
    {
    }

    void FireHitOn(Vector3 position, Quaternion rotation)
    {
    }

    void ThunderHitOn(Vector3 position, Quaternion rotation)
    {
    }

    void PoisonHitOn(Vector3 position, Quaternion rotation)
    {
    }


}
