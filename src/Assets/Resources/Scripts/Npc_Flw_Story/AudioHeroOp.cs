/*
 * Plays a hero's skill sound effect by binding one routine per hero id. Setup turns HeroId into an
 * index through OPdict, and the switch binds PlayAudio either to a named routine or, for indices
 * 34 to 38, to a lambda with a fixed effect number. Go_SkillSfx later calls whatever is bound.
 * Each routine either plays one clip through PlayEffectAudio or does nothing, so a bound hero can
 * still be silent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 技能语音的播放
/// </summary>
public class AudioHeroOp : MonoBehaviour
{
    /// <summary>
    /// Routine chosen by Setup; it is only assigned here for ids found in OPdict.
    /// </summary>
    public Action PlayAudio;
    /// <summary>
    /// Maps each hero id to a switch index, with each index from 0 to 38 used once and not in id
    /// order. A repeated key would make the collection initializer throw when the type is first
    /// used.
    /// </summary>
    private static readonly Dictionary<string, int> OPdict = new Dictionary<string, int>
    {
       {"10501",0 },
       {"10502",1 },
       {"10503",2 },
       {"10505",3 },
       {"10513",4 },
       {"10514",5 },
       {"10517",6 },
       {"10518",7 },
       {"10320",8 },
       {"10322",9 },
       {"20504",10 },
       {"20507",11 },
       {"20510",12 },
       {"20324",13 },
       {"30508",14 },
       {"30510",15 },
       {"40501",16 },
       {"40506",17 },
       {"40509",18 },
       {"40510",19 },
       {"40511",20 },
       {"40516",21 },
       {"20321",22 },
       {"20322",23 },
       {"30513",24 },
       {"30516",25 },
       {"30323",26 },
       {"40504",27 },
       {"40323",28 },
       {"10323",29 },
       {"20514",30 },
       {"30509",31 },
       {"40505",32 },
       {"40319",33 },
       {"50001",34},
       {"50002",35},
       {"50003",36 },
       {"20516",37 },
       {"10508",38},

    };

    /// <summary>
    /// Must run before Go_SkillSfx. Calling it again with a known id replaces the earlier binding.
    /// </summary>
    public void Setup(RoleData info)
    {
        int index;
        // The null test comes first because TryGetValue throws on a null key. An unknown id
        // returns early and leaves PlayAudio as it was.
        if (info.HeroId == null || !OPdict.TryGetValue(info.HeroId, out index)) return;
        // Example: "40506" maps to 17 and binds LvBu, which plays effect 2, while "10501" maps to
        // 0 and binds LiuBei, which plays nothing.
        switch (index)
        {
            case 0:
                PlayAudio = LiuBei;
                break;
            case 1:
                PlayAudio = ZhuGeLiang;
                break;
            case 2:
                PlayAudio = GuanYu;
                break;
            case 3:
                PlayAudio = ZhangFei;
                break;
            case 4:
                PlayAudio = FaZheng;
                break;
            case 5:
                PlayAudio = LiuChan;
                break;
            case 6:
                PlayAudio = Guanxing;
                break;
            case 7:
                PlayAudio = GuanPing;
                break;
            case 8:
                PlayAudio = MaWei;
                break;
            case 9:
                PlayAudio = ZhouCang;
                break;
            case 10:
                PlayAudio = SunShangXiang;
                break;
            case 11:
                PlayAudio = XiaoQiao;
                break;
            case 12:
                PlayAudio = BuLianShi;
                break;
            case 13:
                PlayAudio = ZhuGeJin;
                break;
            case 14:
                PlayAudio = ZhenJi;
                break;
            case 15:
                PlayAudio = CaoRen;
                break;
            case 16:
                PlayAudio = DiaoChan;
                break;
            case 17:
                PlayAudio = LvBu;
                break;
            case 18:
                PlayAudio = ZuoCi;
                break;
            case 19:
                PlayAudio = ZhuRongFuRen;
                break;
            case 20:
                PlayAudio = ZhangJiao;
                break;
            case 21:
                PlayAudio = MengHuo;
                break;
            case 22:
                PlayAudio = PanZhang;
                break;
            case 23:
                PlayAudio = XuSheng;
                break;
            case 24:
                PlayAudio = XiaHouDun;
                break;
            case 25:
                PlayAudio = XunYu;
                break;
            case 26:
                PlayAudio = XunYou;
                break;
            case 27:
                PlayAudio = JiangZiYa;
                break;
            case 28:
                PlayAudio = ZhangBao;
                break;
            case 29:
                PlayAudio = LiaoHua;
                break;
            case 30:
                PlayAudio = HuangGai;
                break;
            case 31:
                PlayAudio = CaiWenJi;
                break;
            case 32:
                PlayAudio = LiuBang;
                break;
            case 33:
                PlayAudio = TianFeng;
                break;
            case 34:
                // Indices 34 to 38 bind effect numbers directly, so ids 50001, 50002, 50003, 20516
                // and 10508 play effects 12, 2, 1, 1 and 2.
                PlayAudio = () => PlayEffectAudio(12);
                break;
            case 35:
                PlayAudio = () => PlayEffectAudio(2);
                break;
            case 36:
                PlayAudio = () => PlayEffectAudio(1);
                break;
            case 37:
                PlayAudio = () => PlayEffectAudio(1);
                break;
            case 38:
                PlayAudio = () => PlayEffectAudio(2);
                break;
        }
    }

    private void PlayEffectAudio(int effectNum)
    {
        // Only numbers 1, 2 and 4 to 13 have clips here, so 3 or any other value plays nothing.
        // Each clip plays at AudioTool.soundVolume with the two trailing arguments at zero.
        switch (effectNum)
        {
            case 1:
                AudioController.Play("Skill_01_贯穿", AudioTool.soundVolume, 0f, 0f);
                break;
            case 2:
                AudioController.Play("Skill_02_爆炸", AudioTool.soundVolume, 0f, 0f);
                break;
            case 4:
                AudioController.Play("Skill_04_燃烧", AudioTool.soundVolume, 0f, 0f);
                break;
            case 5:
                AudioController.Play("Skill_05_洪水", AudioTool.soundVolume, 0f, 0f);
                break;
            case 6:
                AudioController.Play("Skill_06_箭雨", AudioTool.soundVolume, 0f, 0f);
                break;
            case 7:
                AudioController.Play("Skill_07_奔腾", AudioTool.soundVolume, 0f, 0f);
                break;
            case 8:
                AudioController.Play("Skill_08_蓄能", AudioTool.soundVolume, 0f, 0f);
                break;
            case 9:
                AudioController.Play("Skill_09_射击", AudioTool.soundVolume, 0f, 0f);
                break;
            case 10:
                AudioController.Play("Skill_10_刀剑", AudioTool.soundVolume, 0f, 0f);
                break;
            case 11:
                AudioController.Play("Skill_11_法阵", AudioTool.soundVolume, 0f, 0f);
                break;
            case 12:
                AudioController.Play("Skill_12_雷鸣", AudioTool.soundVolume, 0f, 0f);
                break;
            case 13:
                AudioController.Play("Skill_13_冰霜", AudioTool.soundVolume, 0f, 0f);
                break;
        }
    }
    /// <summary>
    /// Empty routines still count as bound, so Go_SkillSfx calls them and no sound plays.
    /// </summary>
    private void CaoRen()
    {
    }
    private void TianFeng()
    {
    }

    private void LiuBang()
    {
        // Reached from id 40505 through index 32.
        PlayEffectAudio(2);
    }

    private void YangXiu()
    {
        PlayEffectAudio(2);
    }

    private void CaiWenJi()
    {
        // Effect 13 is reached in this component only through this routine, from id 30509.
        PlayEffectAudio(13);
    }

    private void ZhangLiao()
    {
        PlayEffectAudio(2);
    }

    private void HuangGai()
    {
    }

    private void GanNing()
    {
        PlayEffectAudio(1);
    }

    private void LiaoHua()
    {
        PlayEffectAudio(1);
    }

    private void ZhangBao()
    {
        // Reached from id 40323 through index 28, giving effect 12.
        PlayEffectAudio(12);
    }

    private void JiangZiYa()
    {
        PlayEffectAudio(12);
    }

    private void XunYou()
    {
    }

    private void XunYu()
    {
    }

    private void XiaHouDun()
    {
        PlayEffectAudio(1);
    }

    private void XuSheng()
    {
        PlayEffectAudio(1);
    }

    private void PanZhang()
    {
    }

    private void ZhangLiang()
    {
        PlayEffectAudio(1);
    }

    private void HuaTuo()
    {
    }

    private void MengHuo()
    {
    }

    private void ZhangJiao()
    {
    }

    private void ZhuRongFuRen()
    {
    }

    private void ZuoCi()
    {
        PlayEffectAudio(2);
    }

    private void LvBu()
    {
        PlayEffectAudio(2);
    }

    private void DiaoChan()
    {
        PlayEffectAudio(1);
    }

    private void LeJin()
    {
        PlayEffectAudio(2);
    }

    private void ZhenJi()
    {
    }

    private void ZhuGeJin()
    {
        // Reached from id 20324; it is the only routine here that plays effect 8.
        PlayEffectAudio(8);
    }

    private void BuLianShi()
    {
        // Reached from id 20510; it is the only routine here that plays effect 4.
        PlayEffectAudio(4);
    }

    private void XiaoQiao()
    {
        PlayEffectAudio(2);
    }

    private void SunShangXiang()
    {
    }

    private void ZhouCang()
    {
        PlayEffectAudio(1);
    }

    private void MaWei()
    {
        PlayEffectAudio(2);
    }

    private void GuanPing()
    {
        PlayEffectAudio(2);
    }

    private void Guanxing()
    {
        PlayEffectAudio(2);
    }

    private void LiuChan()
    {
    }

    private void FaZheng()
    {
        PlayEffectAudio(2);
    }
    private void HuangYueYing()
    {
        PlayEffectAudio(2);
    }
    private void ZhangFei()
    {
        PlayEffectAudio(1);
    }

    private void GuanYu()
    {
        PlayEffectAudio(1);
    }

    private void ZhuGeLiang()
    {
        PlayEffectAudio(2);
    }

    private void LiuBei()
    {
    }

    /// <summary>
    /// Called when the skill sound should play, and does nothing while no routine is bound.
    /// </summary>
    public void Go_SkillSfx()
    {
        // ReferenceEquals tests for null directly. PlayAudio is public, so code outside Setup may
        // also set or clear it.
        if (!ReferenceEquals(PlayAudio, null))
        {
            PlayAudio();
        }
    }
}
