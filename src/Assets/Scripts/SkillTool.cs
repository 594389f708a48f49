/*
 * Static helpers that skill actions use to apply damage, healing and stat changes to a
 * HeroManager. Damage helpers pass a value to one of the target's DataManager hurt paths,
 * sometimes adjusting it first. Stat helpers change RoleData fields in place, so repeated calls
 * stack. Percentage arguments are whole numbers scaled by 0.01, so 20 means 20%. Some helpers
 * return the applied delta or the previous value, and only some check for a null target.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 游戏打击感相关功能
/// </summary>
public static class SkillTool
{

    /// <summary>
    /// 目标miss  
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    public static bool TargetMiss(HeroManager damage, HeroManager target)
    {
        var odd = target.DataManager.TryMiss(damage);
        return odd;
    }

    /// <summary>
    /// 造成HP减少  技能伤害转换
    /// </summary>
    /// <param name="target">目标 </param>
    /// <param name="val">减少量</param>
    public static void DamageHpSkill(HeroManager target, int val, HeroManager sourceObj)
    {
        if (target == null)
        {
            return;
        }
        if (sourceObj.RoleData.SkillDataBiSha.Count >= 3)
        { //技能附加伤害
            val += sourceObj.RoleData.SkillDataBiSha[2];
        }

        target.DataManager.SkillHurt(val, sourceObj);
    }
    /// <summary>
    /// Subtracts the target's DF less the source's BreakGuard, then scales by one minus the
    /// target's skill damage reduction. For example, val 200, DF 50, BreakGuard 20 and
    /// _aSubSkillDamage 0.1 give (200 - 30) * 0.9 = 153. Nothing clamps the result, so a defence
    /// above val passes a negative amount on.
    /// </summary>
    public static void DamagerHpSkillValue(HeroManager target, int val, HeroManager sourceObj)
    {
        if (target == null)
        {
            return;
        }
        var defenceValue = (int)((float)target.RoleData.DF - sourceObj.RoleData.BreakGuard);
        val = Mathf.RoundToInt((val- defenceValue) * (1-(float)target.RoleData._aSubSkillDamage));
        target.DataManager.SkillHurt(val, sourceObj);
    }

    /// <summary>
    /// 造成HP减少  技能伤害转换
    /// </summary>
    /// <param name="target">目标 </param>
    /// <param name="val">减少量</param>
    public static void DamageHpImmediatet(HeroManager target, int val, HeroManager sourceObj)
    {
        target.DataManager.HurtImmediate(val, sourceObj);
    }
    /// <summary>
    /// 增加buff伤害
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void DamageBuff(HeroManager target, int val)
    {
        target.DataManager.BuffHurt(val);
    }
    /// <summary>
    /// 造成HP减少  普通攻击
    /// </summary>
    /// <param name="target">目标 </param>
    /// <param name="val">减少量</param>
    public static void DamageHp(HeroManager target, double val, HeroManager sourceObj)
    {
        target.DataManager.Hurt(val, sourceObj);
    }

    /// <summary>
    /// Sends val down the target's reflection path.
    /// </summary>
    public static void ReflactionHp(HeroManager target, int val, HeroManager sourceObj)
    {
        target.DataManager.ReflactionHurt(val, sourceObj);
    }

    /// <summary>
    /// 给与治疗
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void HpRecover(HeroManager target, double val = 0, HeroManager sourcehero = null)
    {
        //计算治疗加成效果            
        if (sourcehero != null)
        {
            val = sourcehero.RoleData._aRecoveHp * val;
        }
        target.DataManager.RecoverHp(val);

    }

    /// <summary>
    ///  恢复自己百分比生命
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void HpRecoverHpMAXPoint(HeroManager target, double val = 0)
    {
        var value = Convert.ToDouble(target.RoleData._aRecoveHp*((int) target.RoleData.BaseHp) * val * 0.01);
        var recoveHp = Convert.ToInt32(value);
        SkillTool.HpRecover(target, recoveHp);
    }


    /// <summary>
    /// 攻速调整
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static float ATKS_Change(HeroManager target, float val)
    {
        if (target == null)
        {
            return 0;
        }
        ///调整数值
        float value = val*0.01f;
        target.RoleData.AttackCount_Use += (target.RoleData.AttackCount_Base*value);
        var rate = Math.Round((1d/target.RoleData.AttackCount_Use), 2);
        target.RoleData.AttackRate_Use = (float)rate;

        var modle = target.ModelManager;
        target.RoleData.AnimationSpeed_Use += (value * 0.5f);
        if (!target.RoleData.HasDebuff) //是否有debuff
        {
          
            modle.TimeScale = target.RoleData.AnimationSpeed_Use;  
        }

        return val;
    }

    /// <summary>
    /// 用于技能时攻速调整  
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static float ATKS_SetModleValue(HeroManager target, float val)
    {

        if (target == null)
        {
            return 0; ;
        }
        float oldTimeScale = target.ModelManager.TimeScale;
        float value = val*0.01f;
        var modle = target.ModelManager;
        modle.TimeScale = value;
        return oldTimeScale;
    }

    /// <summary>
    /// 获取所需要的技能伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="factor"></param>
    /// <returns></returns>
    public static int GetMySkillDamage(HeroManager owner, double factor)
    {
        if (owner == null)
        {
            return 0;
        }
        var role = owner.RoleData;
        double tempAt = role.ATK*factor*0.01;
        var atkVal = (int) tempAt;
        return atkVal;
    }

    /// <summary>
    /// 百分比当前生命值
    /// </summary>
    /// <param name="target"></param>
    /// <param name="factor"></param>
    /// <returns></returns>
    public static int GetMakeHpCurrentDamage(HeroManager target, double factor)
    {
        if (target == null)
        {
            return 0;
        }
        var role = target.RoleData;
        double tempAt = role.Hp*factor*0.01;
        var atkVal = (int) tempAt;
        return atkVal;
    }

    //最大生命
    public static int GetMakeHpMaxDamage(HeroManager target, double factor)
    {
        if (target == null)
        {
            return 0;
        }
        var role = target.RoleData;
        double tempAt = role.HpMax*factor*0.01;
        var atkVal = (int) tempAt;
        return atkVal;
    }

    /// <summary>
    /// Freeze and RecoverFreeze forward to HeroManager's ice buff methods.
    /// </summary>
    public static void Freeze(HeroManager target)
    {
        target.BuffAffect_AddIce();
    }
    public static void RecoverFreeze(HeroManager target)
    {
        target.BuffAffect_ClearIce();
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static int ATK_ChangePoint(HeroManager target, double val)
    {
        var role = target.RoleData;
        var value = (int)(role.BaseATK*val*0.01);
        role.ATK = Mathf.Max(0, (int)role.ATK + value);
        return value;
    }
    /// <summary>
    /// 直接伤害改变
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void ATK_ChangValue(HeroManager target, int val)
    {
        if (target == null)
        {
            return;
        }
        var role = target.RoleData;
        role.ATK = (float)role.ATK + val;
    }

    /// <summary>
    /// 直接发气增加方式
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void FaQiangAdd(HeroManager target, int val)
    {
        if (target == null)
        {
            return;
        }
        var role = target.RoleData;
        role.SkillPower = (float)role.SkillPower + val;
    }

    /// <summary>
    /// 发气增加改变
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static int FaQiangAddPoint(HeroManager target, int val)
    {
        var role = target.RoleData;
        double temp = (role.SkillPower)*val*0.01;

        var value = (int) temp;
        role.SkillPower = Mathf.Max(0, (int)role.SkillPower + (int)temp);

        return value;
    }

    /// <summary>
    /// Adds the percent as a fraction to _aSkillDamageValue.
    /// </summary>
    public static void ASkill_Change(HeroManager target, float val)
    {
        float value = val * 0.01f;
        var roleData = target.RoleData;
        roleData._aSkillDamageValue += value;
    }

    /// <summary>
    /// Adds the percent as a fraction to _aXiXue.
    /// </summary>
    public static void XiXue(HeroManager target, float val)
    {
        var value = val*0.01f;
        var roleData = target.RoleData;
        roleData._aXiXue += value;
    }

    /// <summary>
    /// 常规防御力
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void DF_ChangePoint(HeroManager target, int val)
    {

        var role = target.RoleData;
        role.DF = role.DF + (int)((role.DF) * val * 0.01);
    }

    //技能防御力
    public static void DF_ChangeValue(HeroManager target, int val)
    {
        var role = target.RoleData;
        role.DF = role.DF + val;
    }
    /// <summary>
    /// 技能cd 调整
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void SubCD_Point(HeroManager target, float val)
    {
        float temp = val*0.01f;
        var role = target.RoleData;
        role.SkillCD_Use = role.SkillCD_Use - (int)(role.SkillCD_Use * temp);
    }

    /// <summary>
    /// Dodge, Critical, CriticalSkill and CriticalAdd each take a flat addition.
    /// </summary>
    public static void Dodge_Change(HeroManager target, int val)
    {
       var role = target.RoleData;

        role.Dodge =(int) role.Dodge + val;
    }

    public static void Critical_Change(HeroManager target, int val)
    {
        var role = target.RoleData;
        role.Critical =(int) role.Critical + val;
    }
    public static void CriticalSkill_Change(HeroManager target, int val)
    {
        var role = target.RoleData;
        role.CriticalSkill = role.CriticalSkill + val;
    }

    /// <summary>
    /// 暴击伤害加成
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void CriticalAdd_Change(HeroManager target, int val)
    {
        var role = target.RoleData;
        role.CriticalAdd = role.CriticalAdd + val;
    }

    /// <summary>
    /// 恢复性血量
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void a_RecoverHp(HeroManager target, float val)
    {
        float temp = val*0.01f;
        var role = target.RoleData;
        role._aRecoveHp += temp;
    }

    //生命
    public static void HpMax_Change(HeroManager target, double val)
    {
        var role = target.RoleData;
        var temp = (int) (role.BaseHp)*val*0.01;
        role.HpMax = role.HpMax + (int)temp;
    }
    //生命
    public static void HpMax_ChangeValue(HeroManager target, int value)
    {
        var role = target.RoleData;
        role.HpMax += value;
    }
    /// <summary>
    /// 物理免伤(盾)
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void SubPhyDamagePoint(HeroManager target, float val)
    {
        float temp = val*0.01f;
        var role = target.RoleData;
        role._aSubPhyDamage = (float)role._aSubPhyDamage + temp;
    }
    /// <summary>
    /// 技能免伤
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void SubSkillDamagePoint(HeroManager target, float val)
    {
        float temp = val*0.01f;
        var role = target.RoleData;
        role._aSubSkillDamage = (float)role._aSubSkillDamage + temp;
    }

  

    /// <summary>
    /// 制作效果
    /// </summary>
    /// <param name="target"></param>
    /// <param name="pro"></param>
    /// <param name="buff"></param>
    public static void MakeProEf(HeroManager target, string pro, bool buff)
    {
    }

    /// <summary>
    /// 获取己方队伍
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    public static List<HeroManager> GetMyTeam(HeroManager owner)
    {
        var teamPl = owner.RoleData.Team.MyHeros;
        return teamPl;
    }

    /// <summary>
    /// 攻击加强带来的伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    public static int GetMyCriticalDamage(HeroManager owner)
    {
        var roleData = owner.RoleData;
        var skillDamage = (int) (roleData.ATK*roleData.CriticalAdd*0.01f);
        return skillDamage;
    }

    /// <summary>
    /// 增加中冰的概率
    /// </summary>
    /// <param name="target"></param>
    /// <param name="value"></param>
    public static void SetAddOddsIce(HeroManager target, int value)
    {
        var role = target.RoleData;
        role.OddsIce = role.OddsIce + value;

    }
    public static void SetAddOddsFire(HeroManager target, int value)
    {
        var role = target.RoleData;
        role.OddsFire = role.OddsFire + value;
    }
    public static void SetAddOddsThunder(HeroManager target, int value)
    {
        var role = target.RoleData;
        role.OddsThunder = role.OddsThunder + value;
    }
    public static void SetAddOddsPoison(HeroManager target, int value)
    {
        var role = target.RoleData;
        role.OddsPoison = role.OddsPoison + value;
    }
    /// <summary>
    /// 清除buff
    /// </summary>
    /// <param name="target"></param>
    public static void ClearBuff(HeroManager target)
    {

    }
    /// <summary>
    /// The four checks read their flags straight from RoleData.
    /// </summary>
    public static bool CheckDebuff_Ice(HeroManager target)
    {
        return target.RoleData.HasDebuffIce;
    }
    public static bool CheckDebuff_Fire(HeroManager target)
    {
        return target.RoleData.HasDebuffFire;
    }
    public static bool CheckDebuff_Poinson(HeroManager target)
    {
        return target.RoleData.HasDebuffPoinson;
    }
    public static bool CheckDebuff_Thunder(HeroManager target)
    {
        return target.RoleData.HasDebuffThnder;
    }



    /// <summary>
    /// True blocks all four elemental statuses. False sets all four back to allowed, whatever they
    /// were before.
    /// </summary>
    public static void ImmuneBuff(HeroManager target, bool b)
    {
        if (b)
        {
            var role = target.RoleData;
            role.CanFired = false;
            role.CanFrozen = false;
            role.CanPoisoned = false;
            role.CanThundered = false;

        }
        else
        {
            var role = target.RoleData;
            role.CanFired = true;
            role.CanFrozen = true;
            role.CanPoisoned = true;
            role.CanThundered = true;
        }

    }




    /// <summary>
    /// A null target counts as not dead. Otherwise, the HeroManager is fetched again from the same
    /// GameObject and its State is compared with Die.
    /// </summary>
    public static bool CheckHeroDie(HeroManager target)
    {
        if (target == null)
        {
            return false;
        }
        var heroManager = target.GetComponent<HeroManager>();
        if (heroManager.State == HeroManager.MyState.Die)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 技能cd 快进
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void CdFightUp(HeroManager target, int val)
    {
        var tag = target.gameObject.tag;
        if (tag == "Enemy")
        {
            target.HeroAiManager.AiCdUp(val);
            return;
        }
        var role = target.RoleData;
        if (role.IsBeiDongSkill == 1)
        {
            return;
        }
        var uiSeat = role.UiSeat;
        uiSeat.SkillCdUpSpeed(val);

    }
    /// <summary>
    /// 单位毫秒
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void CdFightUpMiao(HeroManager target, int val)
    {
        var tag = target.gameObject.tag;
        if (tag == "Enemy")
        {
            target.HeroAiManager.AiCdUp(val);
            return;
        }
        var role = target.RoleData;
        if (role.IsBeiDongSkill == 1)
        {
            return;
        }
        var uiSeat = role.UiSeat;
        uiSeat.SkillCdUpSpeedMiao(val);

    }

    /// <summary>
    /// 技能cd 延时
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void CdFightDelay(HeroManager target, int val)
    {
        var tag = target.gameObject.tag;
        if (tag == "Enemy")
        {
            target.HeroAiManager.AiCdDown(val);
            return;
        }
        var role = target.RoleData;
        if (role.IsBeiDongSkill == 1)
        {
            return;
        }
        var temp = (float)(role.SkillCD_Use*val*0.01f);

        temp = Mathf.Round(temp);
        var uiSeat = role.UiSeat;
        // Only the "Player" tag applies the delay; any other tag stops here.
        if (tag == "Player")
        {
            uiSeat.SkillCdDelay((int)temp);
        }
    }

    /// <summary>
    /// Adds val percent of DataSource.SkillBuffDuration, truncated, to the fire duration bonus. The
    /// ice, thunder and poison versions match, and all of them accumulate.
    /// </summary>
    public static void AddFireTime(HeroManager target, int val)
    {
        var temp = DataSource.SkillBuffDuration*val*0.01f;
        target.RoleData.FireAddTime += (int)temp;
    }
    public static void AddIceTime(HeroManager target, int val)
    {
        var temp = DataSource.SkillBuffDuration*val*0.01f;
        target.RoleData.IceAddTime += (int)temp;
    }
    public static void AddThunderTime(HeroManager target, int val)
    {
        var temp = DataSource.SkillBuffDuration*val*0.01f;
        target.RoleData.ThunderAddTime += (int)temp;
    }
    public static void AddPoisonTime(HeroManager target, int val)
    {
        var temp = DataSource.SkillBuffDuration*val*0.01f;
        target.RoleData.PoisonAddTime += (int)temp;
    }

    /// <summary>
    /// These getters return the bonuses accumulated by the Add*Time methods.
    /// </summary>
    public static int GetIceTime(HeroManager target)
    {
        var value = target.RoleData.IceAddTime;
        return value;
    }
    public static int GetThunderTime(HeroManager target)
    {
        var value = target.RoleData.ThunderAddTime;
        return value;
    }
    public static int GetPoisonTime(HeroManager target)
    {
        var value = target.RoleData.PoisonAddTime;
        return value;
    }
    public static int GetFireTime(HeroManager target)
    {
        var value = target.RoleData.FireAddTime;
        return value;
    }
}
