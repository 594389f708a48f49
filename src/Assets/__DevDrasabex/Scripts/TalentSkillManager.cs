/*
 * Applies team-wide talent effects to the heroes listed in the TeamManager on the same GameObject.
 * Setup must run first, because every talent method reads MyTeamManager.MyHeros. The single-value
 * Talent0–Talent3 overloads act directly. The two-argument overloads use an index from 0 to 3 to
 * pick one named effect. Some effects change stats at once through SkillTool. Others store their
 * value in a field and hook a handler onto a hero DataManager event, a TeamManager action or a
 * repeating coroutine, and the handler reads that field each time it fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 天赋技能管理器
/// </summary>
public class TalentSkillManager : MonoBehaviour {
    public TeamManager MyTeamManager;
    public SkillItem SkillItem;
    #region Data
    /// <summary>
    /// Each field keeps the value given to its setup method so the matching handler can read it
    /// later. A repeat call overwrites the field, so every handler already subscribed then uses the
    /// newest value.
    /// </summary>
    public int _tiaoXi;
    public int _xiNa;
    public int _chongsheng;
    public int _shiXue;
    public int _chouHen;
    public int _kuangLuan;
    public int _fuChou;
    public int _chouShu;
    public int _liLian;
    public int _jingZhan;
    public int _shenJi;
    public int _niePan;
    /// <summary>
    /// Written only by Talent3(int val) and public, so code outside this class can read it.
    /// </summary>
    public int JiGaoYiChou = 0;
    #endregion
    public System.Action<HeroManager , DataManager , RoleData , List<GameObject>> TalentSkillAction;

    List<TalentConfig> TestData() {
        return null;
    }
    /// <summary>
    /// 天赋技能管理初始化
    /// </summary>
    public void Setup() {
        // GetComponent returns null when the GameObject has no TeamManager, and every talent
        // method would then throw on MyTeamManager.
        MyTeamManager = GetComponent<TeamManager>();
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            var myhero = MyTeamManager.MyHeros[i];
        }
    }
    /// <summary>
    /// 领袖魅力
    /// </summary>
    void Talent0(int val = 0) {
        Debug.Log("[wbx:g]领袖魅力:统帅免疫冰、雷、火、毒效果");
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            RoleData myhero = MyTeamManager.MyHeros[i].GetComponent<RoleData>();
            // Only heroes whose Type is 1 get these flags. The flags are set to false here and
            // nothing in this class sets them back.
            if (myhero.Type == 1) {
                myhero.CanFired = false;
                myhero.CanFrozen = false;
                myhero.CanPoisoned = false;
                myhero.CanThundered = false;
            }
        }
    }
    /// <summary>
    /// 铁壁
    /// </summary>
    void Talent1(int val = 0) {
        // The same val goes to both physical and skill reduction for every hero, whatever its
        // Type.
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            // 物理免伤
            SkillTool.SubPhyDamagePoint(MyTeamManager.MyHeros[i], val);
            //技能免伤
            SkillTool.SubSkillDamagePoint(MyTeamManager.MyHeros[i], val);
        }
    }
    /// <summary>
    /// 致命
    /// </summary>
    void Talent2(int val = 0) {
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            SkillTool.CriticalAdd_Change(MyTeamManager.MyHeros[i], val);
        }
    }
    void Talent3(int val = 0) {
        // This overload makes no SkillTool call. It stores val and sets TalentSkill on every
        // hero's RoleData.
        JiGaoYiChou = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            RoleData roleData = MyTeamManager.MyHeros[i].RoleData;
            roleData.TalentSkill = true;
        }
    }

    /// <summary>
    /// An index outside 0–3 matches no case and does nothing. For example, Talent0(2, 5) calls
    /// MengLi(5).
    /// </summary>
    void Talent0(int i , int val) {
        switch (i) {
            case 0:
                YongWu(val);
                break;
            case 1:
                JingZhun(val);
                break;
            case 2:
                MengLi(val);
                break;
            case 3:
                TongJia(val);
                break;
        }
    }
    void Talent1(int i , int val) {
        switch (i) {
            case 0:
                TiaoXi(val);
                break;
            case 1:
                XiNa(val);
                break;
            case 2:
                ChongSheng(val);
                break;
            case 3:
                NiePan(val);
                break;
        }
    }
    void Talent2(int i , int val) {
        switch (i) {
            case 0:
                ShiXue(val);
                break;
            case 1:
                ChouHen(val);
                break;
            case 2:
                KuangLuan(val);
                break;
            case 3:
                FuChou(val);
                break;
        }
    }
    void Talent3(int i , int val) {
        switch (i) {
            case 0:
                // Cases 0 and 1 are skipped when this GameObject is tagged "Enemy". Cases 2 and 3
                // apply to either side.
                if (gameObject.tag == "Enemy")
                    break;
                ChunShu(val);
                break;
            case 1:
                if (gameObject.tag == "Enemy")
                    break;
                LiLian(val);
                break;
            case 2:
                JingZhan(val);
                break;
            case 3:
                ShenJi(val);
                break;
        }
    }
    void YongWu(int val) {
        foreach (var item in MyTeamManager.MyHeros) {
            RoleData roleData = item.RoleData;
            // YongWu, JingZhun and MengLi affect only heroes whose Type is 1.
            if (roleData.Type != 1) continue;
            SkillTool.HpMax_Change(item , val);
        }
    }
    void JingZhun(int val) {
        foreach (var item in MyTeamManager.MyHeros) {
            RoleData roleData = item.RoleData;
            if (roleData.Type != 1) continue;
            SkillTool.Critical_Change(item , val);
        }
    }
    void MengLi(int val) {
        foreach (var item in MyTeamManager.MyHeros) {
            RoleData roleData = item.RoleData;
            if (roleData.Type != 1) continue;
            SkillTool.ATK_ChangePoint(item , val);
        }
    }
    void TongJia(int val) {
        foreach (var item in MyTeamManager.MyHeros) {
            RoleData roleData = item.RoleData;
            // This is the reverse filter: every hero except Type 1 gets the attack change.
            if (roleData.Type == 1) continue;
            SkillTool.ATK_ChangePoint(item , val);
        }
    }
    void TiaoXi(int val) {
        _tiaoXi = val;

        // The value is added to a static field on DataSource, so repeat calls add up. Two calls
        // with 5 raise it by 10, and this class never takes it back.
        DataSource.HpRecover_WinStep += val;
    }
    void XiNa(int val) {
        _xiNa = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            // The handler goes on every hero's DataManager, so a normal kill by any one hero heals
            // the whole team. Calling XiNa twice subscribes it twice, and each kill then heals
            // twice with the latest _xiNa.
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal += Ef_XiNa;
        }
    }
    void Ef_XiNa(HeroManager owner , DataManager dataManager , RoleData roleData , List<HeroManager> targetList) {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.HpRecoverHpMAXPoint(MyTeamManager.MyHeros[i] , _xiNa);
        }
    }
    void ChongSheng(int val) {
        _chongsheng = val;
        // The same MyHeros list object is passed by reference, so heroes added to or removed from
        // it later are seen on the next tick.
        StartCoroutine(SChongSheng(MyTeamManager.MyHeros));
    }
    IEnumerator SChongSheng(List<HeroManager> targets) {
        while (true) {
            yield return new WaitForSeconds(3f);
            // While the game is won, over, or DataSource.AnimationTimeNor is false, the tick is
            // skipped and the loop waits another 3 seconds. Missed ticks are not made up later.
            if (MyTeamManager.GameManager.GameWin || MyTeamManager.GameManager.GameOver || !DataSource.AnimationTimeNor)
                continue;
            for (int i = targets.Count - 1; i >= 0; i--) {
                // Heroes missing less than 20 HP are skipped. With HpMax 500, Hp 485 is a gap of
                // 15 and gets skipped, while Hp 470 is a gap of 30 and gets healed.
                if (targets[i].RoleData.HpMax - targets[i].RoleData.Hp < 20)
                    continue;
                SkillTool.HpRecoverHpMAXPoint(targets[i] , _chongsheng);
                BuffSystem.AddBuff_EffectHp(targets[i] , 0);
            }
        }
    }
    void NiePan(int val) {
        _niePan = val;
        // Ef_NiePan runs only when TeamManager invokes TalentNiePanAction. It then changes ATK and
        // HpMax for every hero in the list at that moment, by _niePan each.
        MyTeamManager.NiePan = true;
        MyTeamManager.TalentNiePanAction += Ef_NiePan;
    }
    void Ef_NiePan() {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i] , _niePan);
            SkillTool.HpMax_Change(MyTeamManager.MyHeros[i] , _niePan);
        }
    }
    void ShiXue(int val) {
        // In INFINITI mode this returns before storing val. The field keeps its earlier value and
        // no kill handler is added.
        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
            return;
        _shiXue = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal += Ef_ShiXue;
        }
    }
    void Ef_ShiXue(HeroManager owner , DataManager dataManager , RoleData roleData , List<HeroManager> targetList) {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            // This runs once per kill event, so three kills make three ATK_ChangePoint calls on
            // each hero with the same _shiXue.
            SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i] , _shiXue);
        }
    }
    void ChouHen(int val) {
        _chouHen = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            // CheckDie on any hero fires the handler, which gives every hero in the list the
            // _chouHen attack change.
            MyTeamManager.MyHeros[i].DataManager.CheckDie += Ef_ChouHen;
        }
    }
    void Ef_ChouHen(HeroManager owner , DataManager dataManager , RoleData roleData , List<HeroManager> targetList) {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i] , _chouHen);
        }
    }
    void KuangLuan(int val) {
        // KuangLuan has the same INFINITI early return as ShiXue, before the field is set.
        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
            return;
        _kuangLuan = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal += Ef_KuangLuan;
        }
    }
    void Ef_KuangLuan(HeroManager owner , DataManager dataManager , RoleData roleData , List<HeroManager> targetList) {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.ATKS_Change(MyTeamManager.MyHeros[i] , _kuangLuan);
        }
    }
    void FuChou(int val) {
        _fuChou = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++) {
            // The handler goes on each hero's death event, so every death calls ATKS_Change on all
            // listed heroes with _fuChou.
            MyTeamManager.MyHeros[i].DataManager.CheckDie += Ef_FuChou;
        }
    }
    void Ef_FuChou(HeroManager owner , DataManager dataManager , RoleData roleData , List<HeroManager> targetList) {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.ATKS_Change(MyTeamManager.MyHeros[i] , _fuChou);
        }
    }
    void ChunShu(int val) {
        _chouShu = val;
        // Nothing changes here. The cooldown change happens only when TeamManager invokes
        // TalentChunShuAction.
        MyTeamManager.TalentChunShuAction += Ef_ChunShu;
    }
    void Ef_ChunShu() {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.CdFightUpMiao(MyTeamManager.MyHeros[i] , _chouShu);
        }
    }
    void LiLian(int val) {
        _liLian = val;
        foreach (var item in MyTeamManager.MyHeros) {
            // Any hero's normal kill calls CdFightUpMiao on the whole team with _liLian.
            item.DataManager.CheckKillTargetNormal += Ef_LiLian;
        }
    }
    void Ef_LiLian(HeroManager owner , DataManager dataManager , RoleData roleData , List<HeroManager> targetList) {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.CdFightUpMiao(MyTeamManager.MyHeros[i] , _liLian);
        }
    }
    void JingZhan(int val) {
        _jingZhan = val;
        // JingZhan and ShenJi subscribe nothing. Each applies its value once, right away, to the
        // heroes present at the time of the call.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.CriticalSkill_Change(MyTeamManager.MyHeros[i] , _jingZhan);
        }
    }
    void ShenJi(int val) {
        _shenJi = val;
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--) {
            SkillTool.ASkill_Change(MyTeamManager.MyHeros[i] , _shenJi);
        }
    }


}
