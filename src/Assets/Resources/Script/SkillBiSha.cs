/*
 * Gives heroes their skill effects in combat. GetSkill(HeroManager) goes through each skill record
 * in RoleData.SkillId, picks a two-argument handler by the record's third entry and stores it in
 * DataManager.SkillList. Those handlers act on RoleData.SkillTarget. Most timed ones make a change
 * through SkillTool, show a LabelManager tip, and start the 8-second WaitBuff coroutine that
 * undoes the change. The per-hero handlers take four arguments, read their numbers from
 * RoleData.SkillDataBiSha, and act on targetList or on team lists; several of them hook
 * DataManager events and remove themselves once HasJueXing turns false. Setup must run before
 * JueXingJiNeng, because _xiaoBing is created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class SkillBiSha : MonoBehaviour
{
    /// <summary>
    /// Awake fills this from a GameManager on the same GameObject. JueXingJiNeng reads its
    /// SkillCanUse flag before letting a hero start its skill.
    /// </summary>
    public GameManager mGameManager;
    public EffectImageManager EffectImageManager;
    public SelectTool SelectTool;

    /// <summary>
    /// WhiteEf turns this panel on and fades its alpha from 1 to 0.
    /// </summary>
    public UIPanel WhiteFade;


    /// <summary>
    /// Has the same four-argument signature as the per-hero handlers and the DataManager hooks such
    /// as CheckDF and CheckAfterHitEnemy, so any of those methods can be assigned to it.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;
    private Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>> _biShaSkillList;
    /// <summary>
    /// Hero ids that JueXingJiNeng refuses to act for. The list is created and filled only by
    /// Setup, so calling JueXingJiNeng before Setup would meet a null list.
    /// </summary>
    private List<string> _xiaoBing;
    /// <summary>
    /// Percentage of incoming damage that SPangTong and S1PangTong take away from the hit hero and
    /// pass on to _pangTongHeroManager. With 30, a hit of 1000 is cut to 700 and 300 is passed on
    /// before that hero's reduction.
    /// </summary>
    private int _pangTong;
    private HeroManager _pangTongHeroManager;
    /// <summary>
    /// Cap on each heal from SChenGong2. It is one field shared by every SChenGong coroutine, so
    /// the cap from the last started call applies to all of them.
    /// </summary>
    private int _maxChengong;
    /// <summary>
    /// Shape of the apply and undo functions that DurBuff calls: first with value and show true,
    /// later with the negated value and show false.
    /// </summary>
    private delegate void BuffFuns(HeroManager owner, int value, bool show = false);

    /// <summary>
    /// Passed to SkillEndBuff handlers. The handlers shown here (SZhangZhao, SZhangLiao, SXuChu,
    /// SLiuBang) ignore it.
    /// </summary>
    public enum ProType
    {
        Atk, Hp, Dodge, Critical, Atks,CriticalAdd, SubDamage
    }

    // Use this for initialization
    void Awake()
    {

        mGameManager = GetComponent<GameManager>();
    }

    /// <summary>
    /// Creates a new list on each call and adds nine fixed ids, so calling it again resets the list
    /// rather than adding duplicates.
    /// </summary>
    public void Setup()
    {
        _xiaoBing=new List<string>();
        _xiaoBing.Add("40125");
        _xiaoBing.Add("40126");
        _xiaoBing.Add("40127");
        _xiaoBing.Add("40128");
        _xiaoBing.Add("40129");
        _xiaoBing.Add("40130");
        _xiaoBing.Add("40131");
        _xiaoBing.Add("40132");
        _xiaoBing.Add("40133");
    }

    /// <summary>
    /// Turns each skill record into a handler. Entry 2 of a record is cast to BishaSkillType, so a
    /// record needs at least four entries; shorter ones are logged and skipped.
    /// </summary>
    public void GetSkill(HeroManager target)
    {
        List<List<int>> skillId = target.RoleData.SkillId;
        foreach (List<int> temp in skillId)
        {
            if (temp.Count < 4)
            {
                Debug.LogError("技能数据不全" + target.RoleData.Name);
                continue;
            }

            int skillType = temp[2];
            // For a value outside the enum the overload below throws ArgumentOutOfRangeException,
            // and that ends this loop for the remaining records too.
            Action<HeroManager,int> skill = GetSkill((BishaSkillType)skillType);
            if (skill == null)
            {
                continue;
            }

            // List<int> does not override Equals, so the key test compares references. The same
            // record object is added only once, but two separate lists with equal contents both
            // get an entry.
            if (target.DataManager.SkillList.ContainsKey(temp))
            {
                continue;
            }
            target.DataManager.SkillList.Add(temp, skill);
        }
    }

    /// <summary>
    /// Maps every BishaSkillType member to its handler. Any other integer cast to the enum reaches
    /// default and throws. For example, 2 gives Shanghai and 23 throws.
    /// </summary>
    public Action<HeroManager, int> GetSkill(BishaSkillType index)
    {
        switch (index)
        {
            case BishaSkillType.zhiliao:
                return ZhiLiao;
            case BishaSkillType.zhiliaoPoint:
                return ZhiLiaoPoint;
            case BishaSkillType.shanghai:
                return Shanghai;
            case BishaSkillType.cdYanchi:
                return CdYanChi;
            case BishaSkillType.cdJiaKuai:
                return CdJiaSu;
            case BishaSkillType.jinghua:
                return JingHua;
            case BishaSkillType.bing:
                return Bing;
            case BishaSkillType.mabi:
                return Lei;
            case BishaSkillType.zhoushao:
                return Huo;
            case BishaSkillType.du:
                return Du;
            case BishaSkillType.atkAdd:
                return AtkUp;
            case BishaSkillType.atkAddPoint:
                return AtkUpPoint;
            case BishaSkillType.faqiangAdd:
                return FaQiangAdd;
            case BishaSkillType.faqiangAddPoint:
                return FaQiangAddPoint;
            case BishaSkillType.xixue:
                return XiXue;
            case BishaSkillType.xixuePoint:
                return XiXuePoint;
            case BishaSkillType.hudun:
                return HuDun;
            case BishaSkillType.baojilv:
                return BaoJiLv;
            case BishaSkillType.shanbilv:
                return ShanBiLv;
            case BishaSkillType.fanshang:
                return FanShang;
            case BishaSkillType.shanghaijianshao:
                return ShangHaiJianMian;
            case BishaSkillType.atksUp:
                return AtksUp;
            case BishaSkillType.atksDown:
                return AtksDown;

            default:
                throw new ArgumentOutOfRangeException("index");
        }
    }

    /// <summary>
    /// Returns the target stored on the caller's RoleData. Whoever runs a two-argument handler must
    /// set SkillTarget first, because the handlers use it without a null check.
    /// </summary>
    private HeroManager GetSkillTarget(HeroManager self)
    {
        var skillTarget = self.RoleData.SkillTarget;
        return skillTarget;
    }


    /// <summary>
    /// Restores a flat value of HP and starts the heal buff effect with a duration of 0.
    /// </summary>
    private void ZhiLiao(HeroManager self, int value)
    {
        HeroManager skillTarget = GetSkillTarget(self);
        skillTarget.DataManager.RecoverHp(value);
        BuffSystem.AddBuff_EffectHp(skillTarget, 0);
    }

    private void ZhiLiaoPoint(HeroManager self, int value)
    {
        HeroManager skillTarget = GetSkillTarget(self);
        // The (int) cast applies only to BaseHp, and the product stays a double until
        // Convert.ToInt32, which rounds halves to the even neighbour. Example: _aRecoveHp 1.0,
        // BaseHp 2000, value 10 gives 200.
        var a = skillTarget.RoleData._aRecoveHp * (int)skillTarget.RoleData.BaseHp*value*0.01d;
        int aValue = Convert.ToInt32(a);
        skillTarget.DataManager.RecoverHp(aValue);
        BuffSystem.AddBuff_EffectHp(skillTarget, 0);
    }

    private void Shanghai(HeroManager self, int value)
    {
        HeroManager skillTarget = GetSkillTarget(self);
        // Defence minus the caster's BreakGuard is taken off the raw value, and then the target's
        // skill reduction fraction is applied. Example: DF 50, BreakGuard 20 gives dfvalue 30;
        // value 200 becomes 170; with _aSubSkillDamage 0.2 that is 136. Nothing here clamps the
        // result.
        int dfvalue = (int)(skillTarget.RoleData.DF - self.RoleData.BreakGuard);
        value = Mathf.RoundToInt((value - dfvalue) * (1 - (float)skillTarget.RoleData._aSubSkillDamage));
        skillTarget.DataManager.SkillHurt(value,self);
    }

    /// <summary>
    /// Maps the debuff kind to its BuffSystem call. Every call passes a duration of 0, unlike the
    /// BuffAdd_* helpers, which work out a time from the owner. An unknown enum value throws.
    /// </summary>
    private void AddDeBuff(DebuffType type, HeroManager target)
    {
        switch (type)
        {
            case DebuffType.Bing:
                BuffSystem.AddBuff_Ice(target, 0);
                break;
            case DebuffType.Lei:
                BuffSystem.AddBuff_Thunder(target, 0);
                break;
            case DebuffType.Huo:
                BuffSystem.AddBuff_Fire(target, 0);
                break;
            case DebuffType.Du:
                BuffSystem.AddBuff_Poinson(target, 0);
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
    }

    /// <summary>
    /// Delays the target's skill cooldown by value through SkillTool and shows the cooldown-down
    /// tip.
    /// </summary>
    private void CdYanChi(HeroManager self, int value)
    {
        HeroManager skillTarget = GetSkillTarget(self);
        SkillTool.CdFightDelay(skillTarget, value);
        LabelManager.SkillCd_down(skillTarget);
    }

    /// <summary>
    /// Speeds up the target's skill cooldown by value and shows the cooldown-up tip. It mirrors
    /// CdYanChi.
    /// </summary>
    private void CdJiaSu(HeroManager self, int value)
    {
        HeroManager skillTarget = GetSkillTarget(self);
        SkillTool.CdFightUp(skillTarget, value);
        LabelManager.SkillCd_up(skillTarget);
    }

    /// <summary>
    /// Removes the target's buffs through SkillTool.ClearBuff. The value argument is not read.
    /// </summary>
    private void JingHua(HeroManager self, int value)
    {
        HeroManager skillTarget = GetSkillTarget(self);
        SkillTool.ClearBuff(skillTarget);
    }

    /// <summary>
    /// These four handlers ignore value and read RoleData.SkillTarget directly instead of calling
    /// GetSkillTarget. Each passes one DebuffType to AddDeBuff.
    /// </summary>
    private void Bing(HeroManager self, int value)
    {
        AddDeBuff(DebuffType.Bing, self.RoleData.SkillTarget);
    }

    private void Lei(HeroManager self, int value)
    {
        AddDeBuff(DebuffType.Lei, self.RoleData.SkillTarget);
    }

    private void Huo(HeroManager self, int value)
    {
        AddDeBuff(DebuffType.Huo, self.RoleData.SkillTarget);
    }

    private void Du(HeroManager self, int value)
    {
        AddDeBuff(DebuffType.Du, self.RoleData.SkillTarget);
    }


    /// <summary>
    /// Waits a fixed 8 seconds of scaled game time, because WaitForSeconds follows Time.timeScale,
    /// and then runs the undo callback if one was given. Every two-argument buff below uses it to
    /// revert its change.
    /// </summary>
    IEnumerator WaitBuff(Action go )
    {
        yield return new WaitForSeconds(8f);

        if (go != null)
        {
            go.Invoke();
        }
    }


    /// <summary>
    /// The lambda captures target and value, so the undo takes off exactly the flat amount added
    /// here, even if SkillTarget has changed by then.
    /// </summary>
    private void AtkUp(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);
        LabelManager.Atk_up(target);
        SkillTool.ATK_ChangValue(target, value);
        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.ATK_ChangValue(target, -value);
        }));

    }

    private void AtkUpPoint(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);
        LabelManager.Atk_up(target);
        // ATK_ChangePoint returns the flat amount it applied, and the undo subtracts that amount
        // rather than recomputing a percentage. This way ATK changes made during the 8 seconds do
        // not change how much is removed.
        int addvalue=SkillTool.ATK_ChangePoint(target, value);

        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.ATK_ChangValue(target,-addvalue);
        }));

    }


    /// <summary>
    /// Adds value to the target through SkillTool.FaQiangAdd and subtracts it again after 8
    /// seconds.
    /// </summary>
    private void FaQiangAdd(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);

        SkillTool.FaQiangAdd(target,value);
        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.FaQiangAdd(target, -value);
        }));
    }

    private void FaQiangAddPoint(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);

        // Same pattern as AtkUpPoint: the amount returned by the percentage call is what the undo
        // subtracts through FaQiangAdd.
        int addvalue = SkillTool.FaQiangAddPoint(target, value);
        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.FaQiangAdd(target, -addvalue);
        }));
    }

    private void XiXue(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);
        // Changes JustXiXue directly on RoleData, not through SkillTool, and reverts it by the
        // same amount after 8 seconds.
        target.RoleData.JustXiXue += value;
        StartCoroutine(WaitBuff(() =>
        {
            target.RoleData.JustXiXue -= value;
        }));
    }

    private void XiXuePoint(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);
        // The rate rise and the AtkXiXue subscription are paired and undone together. If this runs
        // twice within 8 seconds, the handler is subscribed twice, and each coroutine removes one
        // copy.
        target.RoleData.XiXueRate += value;
        target.DataManager.CheckAfterHitEnemy += SkillItem.Instance.AtkXiXue;
        StartCoroutine(WaitBuff(() =>
        {
            target.RoleData.XiXueRate -= value;
            target.DataManager.CheckAfterHitEnemy -= SkillItem.Instance.AtkXiXue;
        }));
    }

    private void HuDun(HeroManager self, int value)
    {

    }


    private void BaoJiLv(HeroManager self, int value)
    {
        // Raises the target's critical value by value for 8 seconds, showing the critical-up tip
        // when it starts.
        HeroManager target = GetSkillTarget(self);
        LabelManager.Critical_up(target);
        SkillTool.Critical_Change(target, value);

        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.Critical_Change(target, -value);
        }));
    }


    private void ShanBiLv(HeroManager self, int value)
    {
        // Raises dodge by value for 8 seconds, in the same way as BaoJiLv.
        HeroManager target = GetSkillTarget(self);
        LabelManager.Dodge_up(target);
        SkillTool.Dodge_Change(target, value);

        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.Dodge_Change(target, -value);
        }));
    }


    private void FanShang(HeroManager self, int value)
    {
        // Hooks SGiveBackAtk into both the physical and the skill defence checks, so both kinds of
        // hit reflect damage for 8 seconds. The value argument is not used; the reflected amount
        // comes from the hit hero's own data.
        HeroManager target = GetSkillTarget(self);
        target.DataManager.CheckDF += SGiveBackAtk;
        target.DataManager.CheckSkillDF += SGiveBackAtk;
        StartCoroutine(WaitBuff(() =>
        {
            target.DataManager.CheckDF -= SGiveBackAtk;
            target.DataManager.CheckSkillDF -= SGiveBackAtk;
        }));
    }

    public void SGiveBackAtk(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var target = owner.RoleData.DamageSource;
        // Reflects a percentage of the attacker's MakeDamage, using SkillDataSpecial[0] of the
        // hero being hit. Example: 30 and MakeDamage 500 give 150, with the fraction cut off by
        // the int cast.
        var value = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.MakeDamage;
        // The attacker is read now and passed in, so a different DamageSource during the
        // 0.3-second wait does not change who is hit back.
        StartCoroutine(ISGiveBackAtk(owner, target, (int)value));
    }

    IEnumerator ISGiveBackAtk(HeroManager owner, HeroManager target, int value)
    {
        yield return new WaitForSeconds(0.3f);
        SkillTool.ReflactionHp(target, value, owner);
    }

    private void ShangHaiJianMian(HeroManager self, int value)
    {

        HeroManager target = GetSkillTarget(self);

        LabelManager.SubDamage(target);

        // Only physical damage reduction is changed here, by value, and it is taken back after 8
        // seconds. Skill damage reduction is left alone.
        SkillTool.SubPhyDamagePoint(target, value);
        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.SubPhyDamagePoint(target, -value);
        }));


    }

    private void AtksUp(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);
        LabelManager.Atks_up(target);
        SkillTool.ATKS_Change(target, value);

        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.ATKS_Change(target, -value);
        }));

    }

    private void AtksDown(HeroManager self, int value)
    {
        HeroManager target = GetSkillTarget(self);
        LabelManager.Atks_down(target);
        // This is the reverse of AtksUp: speed is lowered first and raised again by the same value
        // after 8 seconds.
        SkillTool.ATKS_Change(target, -value);

        StartCoroutine(WaitBuff(() =>
        {
            SkillTool.ATKS_Change(target, value);
        }));

    }






    void Shake(int val)
    {
        if (val < Random.Range(0, 101))
        {
        }
    }

    /// <summary>
    /// LeanTween drives value(float) from 1 to 0 over one second, which fades the panel alpha. The
    /// panel stays active at alpha 0 afterwards.
    /// </summary>
    void WhiteEf()
    {
        WhiteFade.gameObject.SetActive(true);
        LeanTween.value(gameObject, value, 1, 0, 1);
    }
    void value(float val)
    {
        WhiteFade.alpha = val;
    }




    /// <summary>
    /// Checks in order whether the hero may start its skill now: not already in JueXing, alive,
    /// skills allowed, not one of the _xiaoBing ids, gauge at 1 or more, and normal animation time.
    /// A dead hero also has its JueXing count stopped.
    /// </summary>
    public void JueXingJiNeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (owner.RoleData.HasJueXing)
        {
            return;
        }

        if (owner.RoleData.Hp <= 0)
        {
            owner.RoleData.StopJueXingCount();
            return;
        }

        if (!mGameManager.SkillCanUse)
        {
            return;
        }

        if (_xiaoBing.Contains(owner.RoleData.HeroId))
        {
            return;
        }

        if (owner.RoleData.HeroJueXingValue() >= 1 && DataSource.AnimationTimeNor)
        {
            // A skeleton time scale of 0.2 or less, in either direction, counts as paused or
            // slowed, and the skill waits.
            if (Math.Abs(owner.MySkeletonAnimation.timeScale) <= 0.2f)
            {
                return;
            }
            if (SpecialSkill.Instance != null && SpecialSkill.Instance.State == SpecailSkillState.Active)
            {
                return;
            }
            // Every hero that passes the checks enters the Skill state. Only Player-tagged heroes
            // with a UiSeat also start the seat's JueXingUse coroutine.
            owner.State = HeroManager.MyState.Skill;
            if (owner.CompareTag("Player") && owner.RoleData.UiSeat != null)
                StartCoroutine(owner.RoleData.UiSeat.JueXingUse(owner.RoleData));
            //玩家释放请求大招                           

        }
    }




    /// <summary>
    /// Only a null list counts as no target. An empty list passes, and the callers' loops simply
    /// run zero times.
    /// </summary>
    bool TargetIsNull(List<HeroManager> targetList)
    {
        if (targetList == null)
        {
            return true;
        }

        return false;
    }

    void HpRecover(List<HeroManager> targetList, int val = 0, bool show = false)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }


        // Iterating from the end keeps the indexes of entries not yet visited valid if a call
        // removes the current entry from the same list. Each target is healed by a percentage of
        // max HP and gets the heal effect.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecoverHpMAXPoint(targetList[i], val);
            BuffSystem.AddBuff_EffectHp(targetList[i],0);
        }
    }

    void HpRecover(HeroManager target, int val)
    {
        SkillTool.HpRecoverHpMAXPoint(target, val);
    }


    /// <summary>
    /// Applies a percentage ATK change to each listed hero. The overload below does the same for
    /// one hero.
    /// </summary>
    void AtkAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangePoint(targetList[i], val);
        }
    }
    void AtkAdd(HeroManager target, int val)
    {
        SkillTool.ATK_ChangePoint(target, val);
    }


    /// <summary>
    /// Changes attack speed by a flat val for each hero, with no tip. AtksAdd_Tip shows the tips
    /// separately.
    /// </summary>
    void AtksAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }


        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(targetList[i], val);
        }
    }
    void AtksAdd_Tip(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }


        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.Atks_up(targetList[i]);
        }
    }

    void AtksAdd(HeroManager target, int val)
    {
        SkillTool.ATKS_Change(target, val);
    }


    /// <summary>
    /// Changes both physical and skill damage reduction by the same val for each target.
    /// </summary>
    void SubDamage(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {

            SkillTool.SubPhyDamagePoint(targetList[i], val);
            SkillTool.SubSkillDamagePoint(targetList[i], val);
        }
    }
    /// <summary>
    /// Deals val as skill damage from owner to every target.
    /// </summary>
    void Damage(List<HeroManager> targetList, int val, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], val, owner);
        }
    }


    void BuffAdd_Ice(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        // The ice duration is worked out once from the owner and used for every target. The fire,
        // poison and thunder helpers below follow the same order.
        int value = SkillTool.GetIceTime(owner);

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Ice(targetList[i], value);
        }
    }

    void BuffAtkUp(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            // Every target gets the AtkUp buff icon for DataSource.SkillBuffDuration. The stat
            // change itself has to be applied somewhere else.
            BuffSystem.AddBuff_AtkUp(targetList[i],DataSource.SkillBuffDuration);
        }
    }

    void BuffAdd_Fire(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        int value = SkillTool.GetFireTime(owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Fire(targetList[i], value);
        }
    }

    void BuffAdd_Poison(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        int value = SkillTool.GetPoisonTime(owner);

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Poinson(targetList[i], value);
        }
    }

    void BuffAdd_Tunder(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        int value = SkillTool.GetThunderTime(owner);

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Thunder(targetList[i], value);
        }
    }

    /// <summary>
    /// Single-target form of the thunder helper, used by the hit hooks, which have one Target
    /// rather than a list.
    /// </summary>
    void BuffAdd_Tunder(HeroManager target, HeroManager owner)
    {
        int value = SkillTool.GetThunderTime(owner);
        BuffSystem.AddBuff_Thunder(target, value);
    }




    /// <summary>
    /// Changes dodge by a flat val for each hero. DodgeAdd_Tips shows the matching labels.
    /// </summary>
    void DodgeAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.Dodge_Change(targetList[i], val);
        }
    }
    void DodgeAdd_Tips(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.Dodge_up(targetList[i]);
        }
    }
    void DodgeAdd_Tips(HeroManager target)
    {
        LabelManager.Dodge_up(target);
    }
    void DodgeAdd(HeroManager target, int val)
    {
        SkillTool.Dodge_Change(target, val);
    }

    void CriticalAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.Critical_Change(targetList[i], val);
        }
    }
    /// <summary>
    /// Unlike its siblings, this has no null-list check. A null list would throw at Count.
    /// </summary>
    void CriticalAdd_Tips(List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.CriticalAdd_up(targetList[i]);
        }
    }
    void CriticalAdd_Tips(HeroManager target)
    {
        LabelManager.CriticalAdd_up(target);
    }
    void CriticalAdd(HeroManager target, int val)
    {
        SkillTool.Critical_Change(target, val);
    }

    /// <summary>
    /// Speeds up cooldowns by val, and the tip follows the sign. For example, val 2 shows the
    /// cooldown-up label and val -2 shows cooldown-down. val 0 falls to the else branch.
    /// </summary>
    void SubCd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightUp(targetList[i], val);
            if (val > 0)
            {
                LabelManager.SkillCd_up(targetList[i]);
            }
            else
            {
                LabelManager.SkillCd_down(targetList[i]);
            }
        }
    }
    void SubCd(HeroManager target, int val)
    {
        SkillTool.CdFightUp(target, val);
    }
    /// <summary>
    /// Mirror of SubCd: a positive val delays cooldowns and shows cooldown-down, and a value of 0
    /// or less shows cooldown-up.
    /// </summary>
    void DelayCd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightDelay(targetList[i], val);
            if (val > 0)
            {
                LabelManager.SkillCd_down(targetList[i]);
            }
            else
            {
                LabelManager.SkillCd_up(targetList[i]);
            }
        }
    }

    /// <summary>
    /// The Tip_* and *_Tip helpers only show labels on each listed hero and change no stats.
    /// </summary>
    void DelayCd_Tip(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }


        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_down(targetList[i]);
        }
    }
    void Tip_SubDamage(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SubDamage(targetList[i]);
        }
    }
    void Tip_AddDamage(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.AddDamage(targetList[i]);
        }
    }
    void Tip_SubCd(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_up(targetList[i]);
        }
    }
    void Tip_SlowCd(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_down(targetList[i]);
        }
    }

    /// <summary>
    /// Matches BuffFuns, so DurBuff can apply and revert dodge. A tip appears only when show is
    /// true, which DurBuff passes only on the apply call.
    /// </summary>
    void Dodge_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.Dodge_Change(target, value);

        if (!show)
        {
            return;
        }
        if (value >= 0)
        {
            LabelManager.Dodge_up(target);

        }
        else
        {
            LabelManager.Dodge_down(target);
        }
    }

    /// <summary>
    /// Changes both reduction percentages. Only non-negative changes show a tip, so a shown
    /// negative value produces no label.
    /// </summary>
    void SubDamage(HeroManager target, int value, bool show = false)
    {
        SkillTool.SubPhyDamagePoint(target, value);
        SkillTool.SubSkillDamagePoint(target, value);
        if (!show)
        {
            return;
        }
        if (value >= 0)
        {
            LabelManager.SubDamage(target);
        }
    }
    /// <summary>
    /// Adds flat amounts straight to SubPhyDamageValue and SubSkillDamageValue on RoleData, instead
    /// of the percentage setters in SkillTool.
    /// </summary>
    void SubDamage_Value(HeroManager target, int value, bool show = false)
    {
        target.RoleData.SubPhyDamageValue += value;
        target.RoleData.SubSkillDamageValue += value;
        if (!show)
        {
            return;
        }
        if (value >= 0)
        {
            LabelManager.SubDamage(target);
        }
    }

    void Atks_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATKS_Change(target, value);

        if (!show)
        {
            return;
        }
        if (value >= 0)
        {
            LabelManager.Atks_up(target);

        }
        else
        {
            LabelManager.Atks_down(target);
        }
    }

    /// <summary>
    /// Changes max HP by a flat value. The flag is named bshow but works like show in the other
    /// BuffFuns-compatible helpers.
    /// </summary>
    void HpMax(HeroManager target, int value, bool bshow = false)
    {
        SkillTool.HpMax_ChangeValue(target, value);

        if (!bshow)
        {
            return;
        }
        if (value >= 0)
        {
            LabelManager.Hp_up(target);
        }
        else
        {
            LabelManager.Hp_down(target);
        }

    }

    /// <summary>
    /// Uses value &gt; 0 for the up label, so a change of 0 shows Atk_down. Atk_ChangeValue uses
    /// &gt;= 0 instead.
    /// </summary>
    void Atk_ChangePoint(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATK_ChangePoint(target, value);

        if (!show)
        {
            return;
        }

        if (value > 0)
        {
            LabelManager.Atk_up(target);

        }
        else
        {
            LabelManager.Atk_down(target);

        }
    }

    void Atk_ChangeValue(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATK_ChangValue(target, value);

        if (!show)
        {
            return;
        }

        if (value >= 0)
        {
            LabelManager.Atk_up(target);
        }
        else
        {
            LabelManager.Atk_down(target);
        }
    }

    /// <summary>
    /// Changes critical damage through CriticalAdd_Change and shows the critical-add tips. It is
    /// distinct from Critical_Change below, which changes the critical value itself.
    /// </summary>
    void CriticalAdd_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.CriticalAdd_Change(target, value);

        if (!show)
        {
            return;
        }
        if (value >= 0)
        {
            LabelManager.CriticalAdd_up(target);

        }
        else
        {
            LabelManager.CriticalAdd_down(target);
        }
    }

    void Critical_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.Critical_Change(target, value);

        if (!show)
        {
            return;
        }
        if (value >= 0)
        {
            LabelManager.Critical_up(target);

        }
        else
        {
            LabelManager.Critical_down(target);
        }
    }

    /// <summary>
    /// Each call appends a new lambda to MySkillBiSha that adds the captured value to PassDamage
    /// each time the event fires. Nothing is removed, so after a DurBuff apply with +v and revert
    /// with -v, both handlers remain and their effects cancel.
    /// </summary>
    void Skill_ChangValue(HeroManager target, int value, bool show = false)
    {
        target.DataManager.MySkillBiSha += (myowner, y, z, u) =>
        {
            myowner.RoleData.PassDamage += value;
        };
    }



    /// <summary>
    /// 持续buff  
    /// </summary>
    /// <param name="buffFuns"></param>
    /// <param name="owner"></param>
    /// <param name="targetList"></param>
    /// <param name="value"></param>
    /// <param name="durationtime"></param>
    /// <returns></returns>
    IEnumerator DurBuff(BuffFuns buffFuns, HeroManager owner, List<HeroManager> targetList, int value, int durationtime = 8, float delaytime = 0.1f)
    {
        // Gives up without applying anything if the owner is dead, the list is empty or no
        // function was given. Example: value 20, durationtime 8, delaytime 0.1 means +20 on each
        // hero at 0.1 s and -20 at 8.1 s.
        if (owner.State == HeroManager.MyState.Die)
        {
            yield break;
        }
        if (targetList.Count == 0)
        {
            yield break;
        }
        if (buffFuns == null)
        {
            yield break;
        }
        yield return new WaitForSeconds(delaytime);

        // The revert loop walks the same list object. If the list's contents change during the
        // wait, the heroes in it at revert time are the ones reverted.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            buffFuns(targetList[i], value, true);
        }

        yield return new WaitForSeconds(durationtime);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            buffFuns(targetList[i], -value, false);
        }

    }

    #region 绝学
    #region 蜀



    /// <summary>
    /// Heals each target by the flat value at index 2 and shows the heal effect. After 0.5 s the
    /// targets get both damage reductions raised by index 1 for 5 seconds.
    /// </summary>
    void LiuBei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
        }
        StartCoroutine(DurBuff(SubDamage, owner, targetList, roleData.SkillDataBiSha[1], 5, 0.5f));
    }

    /// <summary>
    /// For each target, the cooldown is delayed by index 1 and index 2 is dealt as skill damage.
    /// Poison then goes on all targets with a duration based on the owner.
    /// </summary>
    void ZhuGeLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightDelay(targetList[i], roleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_down(targetList[i]);
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// Skill damage from index 2 on every target, then fire on all of them.
    /// </summary>
    void GuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Fire(targetList, owner);
    }

    /// <summary>
    /// After damaging every target, the owner's attack speed rises by index 1 for
    /// DataSource.SkillBuffDuration seconds.
    /// </summary>
    void ZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        //增加自己攻速
        
        StartCoroutine(DurBuff(Atks_Change, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration, 0.1f));
    }

    /// <summary>
    /// Heals the owner by index 2 and delays every target's cooldown by index 1.
    /// </summary>
    void ZhangFei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.HpRecover(owner, roleData.SkillDataBiSha[2], owner);
        BuffSystem.AddBuff_EffectHp(owner, 0);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightDelay(targetList[i], roleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_down(targetList[i]);
        }
    }

    void SZhangFei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // While JueXing is active, each call adds index 2 to the owner's PassDamage.
        if (!owner.RoleData.HasJueXing)
        {
            owner.DataManager.CheckAfterHitEnemy -= SZhuRongFuRen;
            return;
        }

        owner.RoleData.PassDamage += roleData.SkillDataBiSha[2];
    }

    void MaChao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The ATK and lifesteal rises have no timer. They stay until SMaChao runs while HasJueXing
        // is false, takes them back and removes itself.
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        SkillTool.XiXue(owner, roleData.SkillDataBiSha[1]);

        owner.DataManager.CheckAfterHitEnemy += SMaChao;
       
    }


    void  SMaChao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            SkillTool.ATK_ChangValue(owner, -roleData.SkillDataBiSha[2]);
            SkillTool.XiXue(owner, -roleData.SkillDataBiSha[1]);
            owner.DataManager.CheckAfterHitEnemy -= SMaChao;
            return;
        }

        // Heals by the damage just dealt times the lifesteal fraction, rounded. Example:
        // MakeDamage 400 and _aXiXue 0.15 give 60.
        SkillTool.HpRecover(owner, Mathf.RoundToInt((float)(roleData.MakeDamage * roleData._aXiXue)), null);
        BuffSystem.AddBuff_EffectHp(owner, 0);
    }

    void HuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Hits only the first entry, so targetList must not be empty.
        SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2],owner);
    }

    void HuangYueYing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        BuffAdd_Poison(targetList, owner);

        // Two heroes from RandomTwo(0) get their cooldowns sped up by index 1. A null result ends
        // the handler after the damage and poison.
        List<HeroManager> target =owner.TargetSelect.RandomTwo(0);
        if (target == null)
        {
            return;
        }


        for (int i = target.Count - 1; i >= 0; i--)
        {
           SkillTool.CdFightUp(target[i],roleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_up(target[i]);
        }
        Shake(25);
    }

    void JiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Index 0 is the attack-speed change here, not the usual index 1. SJiangWei reads the same
        // entries from roleData when it reverts, so they should not change during the 8 seconds.
        SkillTool.ATKS_Change(owner, roleData.SkillDataBiSha[0]);
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        StartCoroutine(SJiangWei(owner, dataManager, roleData, targetList));
    }
    IEnumerator SJiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        yield return new WaitForSeconds(8);
        SkillTool.ATKS_Change(owner, -roleData.SkillDataBiSha[0]);
        SkillTool.ATK_ChangValue(owner, -roleData.SkillDataBiSha[2]);
    }


    void PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {


        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            // Each target's Shield is set to index 2, not added to, and then CreateShield is
            // called with 5.
            targetList[i].RoleData.Shield = roleData.SkillDataBiSha[2];
            targetList[i].RoleData.CreateShield(targetList[i], 5);
        }

        // All current enemies, not targetList, get their cooldowns delayed by index 1.
        List<HeroManager> target = owner.RoleData.Team.CurentEnemyHeros;
        for (int i = target.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightDelay(target[i], roleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_down(target[i]);
        }

    }

    IEnumerator S2PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {


            // Gives the owner a shield equal to its index 2, and sets Shield back to 0 after 8
            // seconds whatever is left of it.
            owner.RoleData.Shield = owner.RoleData.SkillDataBiSha[2];
            owner.RoleData.CreateShield(owner, 8);


        yield return new WaitForSeconds(8f);
        owner.RoleData.Shield = 0;

    }


    private void SPangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (_pangTongHeroManager == null || SkillTool.CheckHeroDie(_pangTongHeroManager))
        {
            return;
        }
        // Takes _pangTong percent of the physical hit off the owner and passes it to
        // _pangTongHeroManager after that hero's physical reduction, with a minimum of 1. Example:
        // HurtDamage 1000, _pangTong 30, _aSubPhyDamage 0.1 gives HurtDamage 700 and a hit of 270.
        var baseValue = owner.RoleData.HurtDamage * _pangTong * 0.01f;
        owner.RoleData.HurtDamage -= (int)baseValue;

        var value = baseValue * (1 - (float)_pangTongHeroManager.RoleData._aSubPhyDamage);
        var damageValue = Math.Max(1, value);


        SkillTool.DamageHp(_pangTongHeroManager, (int)damageValue, owner.RoleData.Target);
    }



    private void S1PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (_pangTongHeroManager == null || SkillTool.CheckHeroDie(_pangTongHeroManager))
        {
            return;
        }
        // Skill-damage version of the split above, using HurtSkillDamage and _aSubSkillDamage, and
        // dealt as skill damage from the owner's current Target.
        var baseValue = owner.RoleData.HurtSkillDamage * _pangTong * 0.01f;
        owner.RoleData.HurtSkillDamage -= (int)baseValue;
        var value = baseValue * ((float)(1 - _pangTongHeroManager.RoleData._aSubSkillDamage));
        var damageValue = Math.Max(1f, value);
        SkillTool.DamagerHpSkillValue(_pangTongHeroManager, (int)damageValue, owner.RoleData.Target);
    }

    IEnumerator SPangTong(List<HeroManager> targetlist)
    {
        // Waits 6 seconds, then checks once a second until animation time is normal, so the end is
        // held back while play is slowed.
        yield return new WaitForSeconds(6);
        while (true)
        {
            if (DataSource.AnimationTimeNor)
            {
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        for (int i = targetlist.Count - 1; i >= 0; i--)
        {
            // Both handlers are removed only when both events on that hero are non-null.
            if (targetlist[i].DataManager.CheckDFstart != null && targetlist[i].DataManager.CheckSkillDFstart != null)
            {
                targetlist[i].DataManager.CheckDFstart -= SPangTong;
                targetlist[i].DataManager.CheckSkillDFstart -= S1PangTong;
            }
        }
        // Unity's bool conversion treats a destroyed object as false. The reduction rise, index 0
        // of that hero, is taken back from both damage types.
        if (_pangTongHeroManager)
        {
            SkillTool.SubPhyDamagePoint(_pangTongHeroManager, -_pangTongHeroManager.RoleData.SkillDataBiSha[0]);
            SkillTool.SubSkillDamagePoint(_pangTongHeroManager, -_pangTongHeroManager.RoleData.SkillDataBiSha[0]);
        }
    }

    void WeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        // Raises only the owner's ATK by index 2, using DurBuff's default 8-second duration and
        // 0.1-second delay.
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[2]));
    }


    IEnumerator SWeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        yield return new WaitForSeconds(8);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            // Undoes the ATK rise for every target except those whose Name equals one of three
            // fixed strings.
            if (targetList[i].RoleData.Name != "诸葛亮" && targetList[i].RoleData.Name != "马岱" && targetList[i].RoleData.Name != "姜维")
            {
                SkillTool.ATK_ChangValue(targetList[i], -owner.RoleData.SkillDataBiSha[2]);
            }
        }
    }
    #endregion

    #region 魏
    //徐庶

    void XuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Index 2 as skill damage on each target, then poison based on the owner. FaZheng and
        // MaDai below do the same.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }
    //法正
    void FaZheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }
    void LiuShan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each target is healed three times: by the list helper's max-HP percentage from index 0,
        // again by max-HP percentage from index 1, and by the flat index 2. The heal effect is
        // started twice.
        HpRecover(targetList, roleData.SkillDataBiSha[0], false);

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecoverHpMAXPoint(targetList[i], roleData.SkillDataBiSha[1]);
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
        }
    }

    //张宝
    void ZhangBao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage only: index 2 as skill damage on every target. Several handlers below repeat this
        // body unchanged.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //马岱
    void MaDai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }
    void GuanPing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    void GuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)    {
         for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //马良
     void MaLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
         for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //马苏
    void MaSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //简雍
    void JianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //周仓
    void ZhouCang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //廖化
    void LiaoHua(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //夏侯霸
    void XiaHouBa(HeroManager owner,DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2],owner);
        }
    }
    #endregion


    #region 吴
    //孙坚  烈血
    void SunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The instant heal by an index 1 percentage of max HP runs before the delayed max-HP rise,
        // which lands after 0.1 s and lasts 8 seconds.
        StartCoroutine(DurBuff(HpMax, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1], 8, 0.1f));
        SkillTool.HpRecoverHpMAXPoint(owner, roleData.SkillDataBiSha[1]);
    }

    IEnumerator SSunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Lowers max HP by index 2 after 8 seconds. The rise in SunJian uses index 1.
        yield return new WaitForSeconds(8);
        SkillTool.HpMax_ChangeValue(owner, -roleData.SkillDataBiSha[2]);
    }


    //孙策
    void SunCe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The HP cost is a percentage of max HP, truncated. Example: HpMax 5000 and index 1 at 10
        // give 500. CanDie is cleared only for that self-hit and set again right after.
        var hpcost = (int)(roleData.HpMax * owner.RoleData.SkillDataBiSha[1] * 0.01f);
        roleData.CanDie = false;
        SkillTool.DamagerHpSkillValue(owner,hpcost, owner);
        roleData.CanDie = true;
        // The damage to the first target is whatever GetMySkillDamage returns for index 2, not
        // index 2 itself.
        int value= SkillTool.GetMySkillDamage(owner,roleData.SkillDataBiSha[2]);

        SkillTool.DamagerHpSkillValue(targetList[0], value, owner);

    }


    //孙尚香
    void SunShangXiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //孙权
    void SunQuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Shields every target with index 2 and clears them after 5 seconds, although CreateShield
        // is given 8.
        StartCoroutine(SSunQuan(targetList, roleData.SkillDataBiSha[2]));

    }
     IEnumerator SSunQuan(List<HeroManager> targetList, int value)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            targetList[i].RoleData.Shield = value;
            targetList[i].RoleData.CreateShield(targetList[i], 8);
        }

       yield return new WaitForSeconds(5);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            // Shield is set to 0 whether or not any of it has been used.
            targetList[i].RoleData.Shield = 0;
        }
    }
    //周瑜
    void ZhouYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Here fire is applied before the damage. GuanYu does it in the other order.
        BuffAdd_Fire(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //陆逊
    void LuXun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //小乔
    void XiaoQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        Shake(25);
    }
    //吕蒙
    void LvMeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //太史慈
    void TaiShiCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Damage and fire on the targets, plus a critical rise for the owner by index 1 for
        // DurBuff's default 8 seconds.
        StartCoroutine(DurBuff(Critical_Change, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1]));
    }
    //黄盖
    IEnumerator SHuangGai(HeroManager owner)
    {
        // The ATK tip is delayed 0.7 seconds after the cast.
        yield return new WaitForSeconds(0.7f);
        LabelManager.Atk_up(owner);
    }
    void HuangGai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Costs HP in the same way as SunCe, then adds index 2 to ATK. Nothing shown here takes
        // that ATK back.
        var hpcost = (int)(roleData.HpMax * roleData.SkillDataBiSha[1] * 0.01f);
        roleData.CanDie = false;
        SkillTool.DamagerHpSkillValue(owner, hpcost, owner);
        roleData.CanDie = true;
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);

        StartCoroutine(SHuangGai(owner));
    }
    // 凌统
    void LingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // ATK rises by index 2 and is lowered again by SLingTong after 8 seconds.
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        LabelManager.Atks_up(owner);
        StartCoroutine(SLingTong(owner, dataManager, roleData, targetList));
    }
    IEnumerator SLingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        yield return new WaitForSeconds(8);
        SkillTool.ATK_ChangValue(owner, -roleData.SkillDataBiSha[2]);
    }

    //大乔
    void DaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage only. The Shake(40) call is passed a value and has no other effect here.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        Shake(40);
    }

    //甘宁
    void GanNing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //周泰
    void ZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Sets the owner's Shield to index 2, not added to the current one, with 5 passed to
        // CreateShield.
        owner.RoleData.Shield = roleData.SkillDataBiSha[2];
        owner.RoleData.CreateShield(owner, 5);
    }

    //张昭
    void ZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        // The owner is skipped for the heal and cleanse, but the critical rise and its tips below
        // still reach every entry, the owner included.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i] == owner)
            {
                continue;
            }
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2], owner);
            SkillTool.ClearBuff(targetList[i]);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
        }
        CriticalAdd(targetList, roleData.SkillDataBiSha[1]);
        CriticalAdd_Tips(targetList);
        // Subscribes only while SkillEndBuff is empty. Repeated casts do not stack the handler,
        // and a handler already there from elsewhere blocks this one.
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SZhangZhao;
        }

    }
    /// <summary>
    /// Sets the owner's HP to 10 outright. proType and val are ignored.
    /// </summary>
    void SZhangZhao(HeroManager owner, ProType proType, int val)
    {
        owner.RoleData.Hp = 10;
    }
    //步练师
    void BuLianShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Hooks SBuLianshi into the owner's after-hit check, so it runs after each hit on an
        // enemy.
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SBuLianshi;
    }

    void SBuLianshi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        if (!owner.RoleData.HasJueXing)
        {
            owner.GetComponent<DataManager>().CheckAfterHitEnemy -= SBuLianshi;
            return;
        }

        // Heals the first entry of targetList by index 2 on every hit while JueXing is active.
        SkillTool.HpRecover(targetList[0], roleData.SkillDataBiSha[2], owner);
        BuffSystem.AddBuff_EffectHp(targetList[0], 0);
        var tar = roleData.Target.RoleData;
        if (tar == null || !tar.CanFired || tar.HasDebuffFire)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound and gives 0 to 99. So index 1 at 30
        // means a 30% chance of fire, and only when the current target can burn and is not burning
        // already.
        int j = Random.Range(0, 100);
        if (j < roleData.SkillDataBiSha[1])
            BuffSystem.AddBuff_Fire(owner.RoleData.Target, SkillTool.GetFireTime(owner));
    }

    //卢肃
    void LuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //马忠
    void MaZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Kills the first target if its HP is at or below index 1 percent of its max HP; otherwise
        // it deals 1 point of skill damage. Example: HpMax 4000 and 20 give a threshold of 800.
        RoleData d = targetList[0].GetComponent<RoleData>();
        if (d.Hp <= d.HpMax * roleData.SkillDataBiSha[1] * 0.01f)
        {
            targetList[0].DataManager.MakeDie(owner);
        }
        else
        {

            SkillTool.DamagerHpSkillValue(targetList[0], 1, owner);
        }
    }

    #endregion


    #region 群


    //诸葛瑾
    void ZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Shows the AtkUp buff on the targets and raises their ATK by index 2 for 15 seconds.
        BuffAtkUp(targetList, owner);
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, targetList, roleData.SkillDataBiSha[2], 15));
    }

    void DingFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

    }

    void ChengPu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //潘璋
    void PanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        LabelManager.Atk_up(owner);
        // Uses the last entry of SkillDataBiSha, whatever its length. With three entries this is
        // index 2. The same amount is taken back after 8 seconds.
        int lenth = owner.RoleData.SkillDataBiSha.Count - 1;
        SkillTool.ATK_ChangValue(owner, owner.RoleData.SkillDataBiSha[lenth]);
        StartCoroutine(SPanZhang(owner, owner.RoleData.SkillDataBiSha[lenth]));
    }

    IEnumerator SPanZhang(HeroManager owner, int val)
    {
        yield return new WaitForSeconds(8);
        SkillTool.ATK_ChangValue(owner, -val);
    }

    //朱然
    void ZhuRan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // While JueXing lasts, each physical defence check reflects a flat index 2 back at the
        // damage source.
        dataManager.CheckDF += SZhuRan;
        LabelManager.FanShang_up(owner);
    }
    void SZhuRan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            dataManager.CheckDF -= SZhuRan;
            return;
        }
        int value = roleData.SkillDataBiSha[2];
        SkillTool.ReflactionHp(roleData.DamageSource, value, owner);
    }

    //徐盛
    void XuSheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

    }
    //曹操
    void CaoCao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Ice(targetList, owner);
    }
    //曹丕
    void CaoPi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Index 1 is the duration in seconds here, and index 2 is the PassDamage value handed to
        // Skill_ChangValue.
        StartCoroutine(DurBuff(Skill_ChangValue, owner, targetList, roleData.SkillDataBiSha[2], roleData.SkillDataBiSha[1], 0.1f));
    }
    //郭嘉
    void GuoJia(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Ice(targetList, owner);

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //司马懿
    void SiMaYi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Ice(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //张辽
    void ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Same single-subscription rule as ZhangZhao: SZhangLiao is added only while SkillEndBuff
        // is empty.
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SZhangLiao;
        }
    }

    void SZhangLiao(HeroManager owner, ProType proType, int val)
    {
        // If the first skill target is dead when the skill ends, the owner gains ATK by an index 1
        // percentage. SkillTargets must hold at least one entry.
        HeroManager da = owner.SkillTargets[0];
        var d = da.GetComponent<HeroManager >();
        if (d.State==HeroManager.MyState.Die)
        {
            AtkAdd(owner, owner.RoleData.SkillDataBiSha[1]);
        }
    }

    //典韦
    void DianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        dataManager.CheckDF += SDianWei;
        LabelManager.FanShang_up(owner);
    }
    void SDianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            dataManager.CheckDF -= SDianWei;
            return;
        }
       int value= roleData.SkillDataBiSha[2];
        SkillTool.ReflactionHp(roleData.DamageSource, value,owner);
    }
    //许楚
    void XuChu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
         SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2], owner);
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SXuChu;
        }
    }
    void SXuChu(HeroManager owner, ProType proType, int val)
    {
        HeroManager da = owner.SkillTargets[0];
        var d = da.GetComponent<HeroManager>();
        if (d.State == HeroManager.MyState.Die)
        {
            // When the first skill target has died, the owner's cooldown is sped up by index 1 and
            // the cooldown-up tip is shown.
            SubCd(owner, owner.RoleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_up(owner);
        }
    }
    //甄济
    void ZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Ice on every target, then index 2 as skill damage on each.
        BuffAdd_Ice(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        
        Shake(25);
    }
    //荀俞
    void XunYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
     
        // The whole own team is healed by index 2 if it has three heroes or fewer. Otherwise the
        // three with the lowest HP ratio are healed.
        var targetlist = owner.RoleData.Team.MyHeros;
        if (targetlist.Count <= 3)
        {
            for (int i = targetlist.Count - 1; i >= 0; i--)
            {

                SkillTool.HpRecover(targetlist[i], owner.RoleData.SkillDataBiSha[2], owner);
                BuffSystem.AddBuff_EffectHp(targetlist[i], 0);
            }

        }
        else
        {
            List<HeroManager> newlist = new List<HeroManager>(targetlist);
            // The sort works on a copy, so the team list keeps its order. The float cast avoids
            // integer division. Example ratios 0.9, 0.2, 0.5, 0.7 heal the heroes at 0.2, 0.5 and
            // 0.7.
            newlist.Sort((a, b) => ((float)a.RoleData.Hp / a.RoleData.HpMax).CompareTo((float)b.RoleData.Hp / b.RoleData.HpMax));

            for (int i = 0; i < 3; i++)
            {
                SkillTool.HpRecover(newlist[i], owner.RoleData.SkillDataBiSha[2], owner);
                BuffSystem.AddBuff_EffectHp(newlist[i], 0);
            }

        }

    }


    //曹仁
    void CaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        StartCoroutine(SCaoRen(owner));

    }
    IEnumerator SCaoRen(HeroManager owner)
    {
        // For 8 seconds, each physical hit on the owner reflects index 2 back at the damage
        // source.
        owner.DataManager.CheckDF += SCaoRen2;
        yield return new WaitForSeconds(8);
        owner.DataManager.CheckDF -= SCaoRen2;
    }
    void SCaoRen2(HeroManager owner, DataManager data, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.ReflactionHp(owner.RoleData.DamageSource, owner.RoleData.SkillDataBiSha[2], owner);
    }
    void SCaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Range 0 to 99, so index 1 at 25 gives a 25% chance to freeze the damage source.
        int persent = UnityEngine.Random.Range(0, 100);
        if (persent < roleData.SkillDataBiSha[1])
        {
            BuffSystem.AddBuff_Ice(roleData.DamageSource, SkillTool.GetIceTime(owner));
        }
    }
    //贾诩
    void JiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        // A non-null list has its first entry killed outright. Every hero of the current enemy
        // team then takes index 2 as skill damage.
        if (targetList != null)
        {
            targetList[0].DataManager.MakeDie(owner);
        }


        List<HeroManager> target = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        for (int i = target.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(target[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //于禁
    void YuJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        // After the damage, the owner's ATK rises by an index 1 percentage for DurBuff's default 8
        // seconds.
        StartCoroutine(DurBuff(Atk_ChangePoint, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1]));

        Shake(40);
    }
    //夏侯惇
    void XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

    }
    //蔡文姬
    void CaiWenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Ice(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    IEnumerator SCaiWenJi(HeroManager target, int val)
    {
        // Counts only seconds that pass while animation time is normal and stops on the sixth
        // counted second. With two slowed seconds in between, the ATK is taken back after about
        // eight real seconds.
        int time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            time++;
            if (time >= 6)
            {
                break;
            }
        }
        SkillTool.ATK_ChangePoint(target, -val);
    }
    //夏侯渊
    void XiaHouYuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //徐晃
    void XuHuang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Hits only the first target and raises the owner's critical value by index 1 for 8
        // seconds.
        SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2], owner);

        StartCoroutine(DurBuff(Critical_Change, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1]));
    }
    //张郃
    void ZhangHe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Damage to each target, and the owner's dodge rises by index 1 for
        // DataSource.SkillBuffDuration seconds.
        StartCoroutine(DurBuff(Dodge_Change, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration, 0.1f));
    }

    //庞德
    void PangDe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The critical rise is paired with the CheckCritical hook and taken back when JueXing
        // ends. Each critical hit in between adds index 2 to PassDamage.
        CriticalAdd(owner, roleData.SkillDataBiSha[1]);
        LabelManager.CriticalAdd_up(owner);
        owner.DataManager.CheckCritical += SPangDe;
    }
    void SPangDe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            CriticalAdd(owner, -owner.RoleData.SkillDataBiSha[1]);
            owner.DataManager.CheckCritical -= SPangDe;
            return;
        }
        owner.RoleData.PassDamage += owner.RoleData.SkillDataBiSha[2];
    }
    //李典
    void LiDian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
         for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //乐进
    void LeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
         for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
         StartCoroutine(DurBuff(Atks_Change, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration, 0.1f));

    }
    //程昱
    void ChengYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Checks only the first element for null. Reading index 0 still needs a non-empty list.
        HeroManager target = targetList[0];
         if (target != null)
         {
             SkillTool.DamagerHpSkillValue(target, roleData.SkillDataBiSha[2], owner);
         }
    }
    //荀攸
    void XunYou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
         // Heals each target by index 2, shows the effect, then clears its buffs.
         for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
            SkillTool.ClearBuff(targetList[i]);
        }
    }
    //杨修
    void YangXiu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
         for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }


    //邓艾
    void DengAi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Every target gains index 2 ATK, but the ATK tip goes only on the owner, who also gains
        // index 1 attack speed.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangValue(targetList[i], roleData.SkillDataBiSha[2]);
        }
        LabelManager.Atk_up(owner);

        AtksAdd(owner, roleData.SkillDataBiSha[1]);
    }



    //吕布
    void LvBu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The percentage rise is applied before the flat one, and the resulting ATK is written to
        // the log.
        SkillTool.ATK_ChangePoint(owner, roleData.SkillDataBiSha[1]);
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        Debug.Log(string.Format("{0} atk:{1}",owner.RoleData.Name,owner.RoleData.ATK));
    }
    //貂蝉
    void DiaoChan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        // After thunder and damage on targetList, the heroes from Horizontal() gain attack speed
        // by index 1 for DataSource.SkillBuffDuration seconds.
        List<HeroManager> target = owner.TargetSelect.Horizontal();
        Shake(25);
        StartCoroutine(DurBuff(Atks_Change, owner,
            target, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration, 0.1f));
    }
    IEnumerator SDiaoChan(List<HeroManager> targetlist, int val, bool criticl = false)
    {
        // Counts six seconds of normal animation time in the same way as SCaiWenJi. The reduction
        // doubles when criticl is set, so val 10 takes off 20.
        float time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            time++;
            if (time >= 6)
            {
                break;
            }
        }
        if (criticl)
        {
            val *= 2;
        }
        for (int i = targetlist.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(targetlist[i], -val);
        }
    }
    //董卓
    void DongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
          // Kills the first target and then damages every entry of targetList, that first hero
          // included.
          targetList[0].DataManager.MakeDie(owner);
        List<HeroManager> target = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

    }


    //项羽
    void XiangYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Ignores the given list and damages every current enemy.
        targetList = owner.RoleData.Team.CurentEnemyHeros;
         for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        var targetlist = owner.RoleData.Team.MyHeros;
        for (int i = targetlist.Count - 1; i >= 0; i--)
        {
            // Takes index 1 percent of current HP, not max HP, from each own hero, owner included,
            // by writing Hp directly. Example: Hp 3000 and 10 give 2700.
            targetlist[i].RoleData.Hp -= (int)(targetlist[i].RoleData.Hp * roleData.SkillDataBiSha[1] * 0.01f);
        }
    }

    //韩信
    void HanXin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Two parallel DurBuffs with the default 8 seconds: targetList loses index 2 ATK while the
        // owner's team gains the same amount.
        var targetlist = roleData.Team.MyHeros;
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, targetList, -roleData.SkillDataBiSha[2]));
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, targetlist, roleData.SkillDataBiSha[2]));
    }
    //张良
    void ZhangLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same form as CaoPi: index 1 sets the duration and index 2 the PassDamage value.
        StartCoroutine(DurBuff(Skill_ChangValue, owner, targetList, roleData.SkillDataBiSha[2], roleData.SkillDataBiSha[1], 0.1f));
    }
    //姜子牙
    void JiangZiYa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        // Each target takes GetMySkillDamage(index 2) plus index 2 once more.
        int value = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[2]);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], value + roleData.SkillDataBiSha[2], owner);
        }
    }
    //刘邦
    void LiuBang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2], owner);
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SLiuBang;
        }
    }

    void SLiuBang(HeroManager owner, ProType proType, int val)
    {
        // If the first skill target has died, the owner's cooldown is sped up by 100.
        HeroManager da = owner.SkillTargets[0];
        var d = da.GetComponent<HeroManager >();
        if (d.State == HeroManager.MyState.Die)
        {
            SubCd(owner, 100);
        }
    }

    //袁绍
    void YuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        // Thunder and damage on every target, then the white screen fade. YanLiang and WenChou
        // below do the same.
        BuffAdd_Tunder(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        WhiteEf();
    }

    //张角
    void ZhangJiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Current enemies lose attack speed by index 1 and the own team gains index 2 ATK, both
        // for the default 8 seconds.
        var targetlist = roleData.Team.MyHeros;
        targetList = roleData.Team.CurentEnemyHeros;
        StartCoroutine(DurBuff(Atks_Change, owner, targetList, -roleData.SkillDataBiSha[1]));
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, targetlist, roleData.SkillDataBiSha[2]));
    }
    //祝融夫人
    void MengHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Hooks the JueXing heal into the owner's physical defence check. SZhuRongFuRen removes
        // itself from both this event and CheckAfterHitEnemy once JueXing ends.
        dataManager.CheckDF += SZhuRongFuRen;
    }

    void ZhuRongFuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.CheckAfterHitEnemy += SZhuRongFuRen;
    }


    void SZhuRongFuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            owner.DataManager.CheckAfterHitEnemy -= SZhuRongFuRen;
            owner.DataManager.CheckDF -= SZhuRongFuRen;
            return;
        }
        // Picks one own-side hero with HpMaxHightOne. Range 0 to 100 has 101 values, so index 1 at
        // 30 heals with a chance of 30 in 101.
        var target = owner.TargetSelect.HpMaxHightOne(TargetSelect.Type.owner);
        if (Random.Range(0, 101) < roleData.SkillDataBiSha[1])
        {
            SkillTool.HpRecover(target, roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_EffectHp(target, 0);
        }

    }

    //左慈

    void ZuoCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Swaps HP between the owner and the first target and then hits that target, so the damage
        // applies to the HP it received from the swap.
        RoleData target = targetList[0].RoleData;
        var temp = target.Hp;
        target.Hp = roleData.Hp;
        roleData.Hp = temp;
        SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2], owner);
    }
    //华佗
    void HuaTuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count-1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
            SkillTool.ClearBuff(targetList[i]);
        }
    }

    void SHuaTuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }

    //颜良
    void YanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        WhiteEf();

    }

    //文丑
    void WenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        WhiteEf();
    }
    //于吉
    void YuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The owner gets a max-HP percentage heal from index 1. Everyone else in the list gets the
        // flat index 2 heal and a buff cleanse.
        HpRecover(owner, roleData.SkillDataBiSha[1]);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i]==owner)
            {
                continue;
            }
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
            SkillTool.ClearBuff(targetList[i]);
        }
    }
    //陈宫
    void ChenGong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        StartCoroutine(SChenGong(targetList[0], roleData.SkillDataBiSha[1], roleData.SkillDataBiSha[2]));
    }
    IEnumerator SChenGong(HeroManager hero, int val, int max)
    {
        // Sets the shared heal cap, raises the hero's lifesteal by val, and for 5 seconds heals
        // after each hit before taking the lifesteal back.
        _maxChengong = max;
        SkillTool.XiXue(hero, val);
        hero.DataManager.CheckAfterHitEnemy += SChenGong2;
        yield return new WaitForSeconds(5);
        hero.DataManager.CheckAfterHitEnemy -= SChenGong2;
        SkillTool.XiXue(hero, -val);
    }
    void SChenGong2(HeroManager owner, DataManager data, RoleData roledata, List<HeroManager> targetList)
    {
        // The heal is the lifesteal share of the hit, capped. Example: MakeDamage 1000 and _aXiXue
        // 0.2 give 200; with a cap of 150 the heal is 150.
        var a = (int)(roledata.MakeDamage * roledata._aXiXue);
        SkillTool.HpRecover(owner, a < _maxChengong ? a : _maxChengong, null);
        BuffSystem.AddBuff_EffectHp(owner, 0);
    }
    //田丰
    void TianFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        // Heal amount is index 1 percent of the owner's ATK plus the flat index 2. Example: ATK
        // 800 and 25 give 200 plus index 2.
        float atk = owner.RoleData.ATK * roleData.SkillDataBiSha[1] * 0.01f;
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], (int)atk + roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
            SkillTool.ClearBuff(targetList[i]);
        }
    }
    void ZhangBao1(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder, then damage, in the same way as YuanShao but without the fade.
        BuffAdd_Tunder(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    void ZhangLiang1(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }
    //刘表
    void LiuBiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        StartCoroutine(SLiuBiao(targetList, roleData.SkillDataBiSha[2]));
    }

    IEnumerator SLiuBiao(List<HeroManager> targetList, int value1)
    {
        // Lowers each target's HurtDamage by value1 straight away. Nothing runs after the 6-second
        // wait.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            targetList[i].RoleData.HurtDamage -= value1;
        }
        yield return new WaitForSeconds(6);

    }

    //华雄
    void HuaXiong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        // The ATK and critical rises are taken back after 8 seconds by SHuaXiong, which reads the
        // amounts from the owner's own data.
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        SkillTool.Critical_Change(owner, roleData.SkillDataBiSha[1]);
        LabelManager.Atk_up(owner);
        StartCoroutine(SHuaXiong(owner));
    }
    IEnumerator SHuaXiong(HeroManager owner)
    {
        yield return new WaitForSeconds(8);
        SkillTool.ATK_ChangValue(owner, -owner.RoleData.SkillDataBiSha[2]);
        SkillTool.Critical_Change(owner, -owner.RoleData.SkillDataBiSha[1]);
    }

    //潘凤
    void PanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals the owner by an index 1 percentage of max HP and raises its ATK by index 2 for
        // DataSource.SkillBuffDuration seconds.
        SkillTool.HpRecoverHpMAXPoint(owner, roleData.SkillDataBiSha[1]);
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[2], DataSource.SkillBuffDuration, 0.1f));
    }
    #endregion


    #region 天明


    //天明武盾威势
    void WuDunWeiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }

    //天明先阵死守
    void XianZhenSiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }

    //天明大剂师
    void DaJiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }


    //天明铁壁空闲
    void TieBiKongXian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }

    //天明天兵
    void LianNuJiBing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Index 2 serves as both the critical rise and the PassDamage added on each critical hit.
        // Both are tied to JueXing through SLianNuJiBing.
        SkillTool.Critical_Change(owner, roleData.SkillDataBiSha[2]);

        owner.DataManager.CheckCritical += SLianNuJiBing;

    }

    private void SLianNuJiBing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            SkillTool.Critical_Change(owner, -owner.RoleData.SkillDataBiSha[2]);
            owner.DataManager.CheckCritical -= SLianNuJiBing;
            return;
        }
        owner.RoleData.PassDamage += owner.RoleData.SkillDataBiSha[2];
    }

    //天明冥神狩
    void MingDiShou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.CheckAfterHitEnemy += SMingDiShou;
    }

    void SMingDiShou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            owner.DataManager.CheckAfterHitEnemy -= SMingDiShou;
            return;
        }
        // Index 2 is both the percent chance, out of 0 to 100, and the skill damage dealt to the
        // current target along with poison.
        int i = Random.Range(0, 101);
        if (i < roleData.SkillDataBiSha[2])
        {
            BuffSystem.AddBuff_Poinson(roleData.Target, SkillTool.GetPoisonTime(owner));
            SkillTool.DamagerHpSkillValue(roleData.Target, roleData.SkillDataBiSha[2], owner);
        }

    }


    //天明浮法师
    void HuFengDaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
    }


    //天明文弦丝弱
    void WenQuanShaMi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

        // Heals the own-side hero that HpLowOne returns by index 2.
        HeroManager target = owner.TargetSelect.HpLowOne(TargetSelect.Type.owner);

        SkillTool.HpRecover(target, roleData.SkillDataBiSha[2], owner);
        BuffSystem.AddBuff_EffectHp(target, 0);
    }


    //天明符法师
    void FuFaShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SFuFaShi;
    }


    void SFuFaShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            owner.GetComponent<DataManager>().CheckAfterHitEnemy -= SFuFaShi;
            return;
        }
        // On each hit during JueXing there is an index 2 in 101 chance to put thunder on the
        // current target.
        int i = Random.Range(0, 101);
        if (i < roleData.SkillDataBiSha[2])
        {
            BuffAdd_Tunder(roleData.Target, owner);
        }

    }

    //天明雷神
    void LeiShen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }


    //天明谏法師
    void LvJuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }




    //天明鸠虐
    void GangTieXia(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    //天明死气
    void SiQi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Ice(targetList, owner);
    }

    //天明剑二弹
    void JiErJiaDan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }



    //天明翼二弹
    void YiLiDan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }


    //天明死往咫尺
    void SiWangZhiYi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage first, then fire on every target.
        for (int i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Fire(targetList, owner);
    }
    #endregion

    #endregion
    /// <summary>
    /// GetSkill casts entry 2 of a skill record to this enum, so declaration order fixes the
    /// numbers. zhiliao is 0, shanghai is 2 and atksDown is 22, and reordering the members would
    /// change which handler each record gets.
    /// </summary>
    public enum BishaSkillType
    {
        zhiliao,
        zhiliaoPoint,
        shanghai,
        cdYanchi,
        cdJiaKuai,
        jinghua,
        bing,
        mabi,
        zhoushao,
        du,
        atkAdd,
        atkAddPoint,
        faqiangAdd,
        faqiangAddPoint,
        xixue,
        xixuePoint,
        hudun,
        baojilv,
        shanbilv,
        fanshang,
        shanghaijianshao,
        atksUp,
        atksDown,


    };
    /// <summary>
    /// Picked by the four two-argument debuff handlers and turned into BuffSystem calls by
    /// AddDeBuff.
    /// </summary>
    public enum DebuffType
    {
        Bing,
        Lei,
        Huo,
        Du,
    }
}
