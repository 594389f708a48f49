/*
 * Plays skill sounds for story scenes, binding one routine per hero id the same way as the hero
 * skill-sound component above, but with its own table and routines. Setup binds PlayAudio from
 * OPdict's index, and Go_SkillPlotSfx calls it if it is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 剧情音频处理
/// </summary>
public class AudioPlotOp : MonoBehaviour
{
    public Action PlayAudio;
    /// <summary>
    /// Ids here may also appear in the hero skill table with different results. 10508 maps to index
    /// 1 here and binds HuangYueYing, giving effect 2. 50001 maps to 10 and also binds
    /// HuangYueYing, instead of the hero table's effect 12.
    /// </summary>
    private static readonly Dictionary<string, int> OPdict = new Dictionary<string, int>
    {
       {"20512",0 },
       {"10508",1 },
       {"30324",2 },
       {"30321",3 },
       {"30507",4 },
       {"30508",5 },
       {"40324",6 },
       {"40517",7 },
       {"40323",8 },
       {"40504",9 },
       {"50001",10 },
       {"50002",11 },
       {"50003",12},
    };

    /// <summary>
    /// Must be called before Go_SkillPlotSfx. Without a match, PlayAudio keeps whatever value it
    /// had before.
    /// </summary>
    public void Setup(RoleData info)
    {
        int index;
        // Null is checked before TryGetValue because TryGetValue throws on a null key.
        if (info.HeroId == null || !OPdict.TryGetValue(info.HeroId, out index)) return;
        switch (index)
        {
            case 0:
                PlayAudio = GanNing;
                break;
            case 1:
                PlayAudio = HuangYueYing;
                break;
            case 2:
                PlayAudio = YangXiu;
                break;
            case 3:
                PlayAudio = LeJin;
                break;
            case 4:
                PlayAudio = ZhangLiao;
                break;
            case 5:
                PlayAudio = ZhenJi;
                break;
            case 6:
                PlayAudio = ZhangLiang;
                break;
            case 7:
                PlayAudio = HuaTuo;
                break;
            case 8:
                PlayAudio = ZhangBao;
                break;
            case 9:
                PlayAudio = JiangZiYa;
                break;
            // Indices 1 and 10 both bind HuangYueYing, so ids 10508 and 50001 sound the same here.
            case 10:
                PlayAudio = HuangYueYing;
                break;
            case 11:
                PlayAudio = () => PlayEffectAudio(12);
                break;
            case 12:
                PlayAudio = () => PlayEffectAudio(1);
                break;
        }
    }

    private void PlayEffectAudio(int effectNum)
    {
        // Unlike the hero skill table, this one includes effect 3; values outside 1 to 13 play
        // nothing.
        switch (effectNum)
        {
            case 1:
                AudioController.Play("Skill_01_贯穿", AudioTool.soundVolume, 0f, 0f);
                break;
            case 2:
                AudioController.Play("Skill_02_爆炸", AudioTool.soundVolume, 0f, 0f);
                break;
            case 3:
                AudioController.Play("Skill_03_恢复", AudioTool.soundVolume, 0f, 0f);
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
    /// Plays nothing when no routine is bound, for example when Setup found no matching id.
    /// </summary>
    public void Go_SkillPlotSfx()
    {
        if (!ReferenceEquals(PlayAudio, null))
        {
            PlayAudio();
        }
    }

    private void GanNing()
    {
        PlayEffectAudio(2);
    }

    private void HuangYueYing()
    {
        PlayEffectAudio(2);
    }

    private void LeJin()
    {
        PlayEffectAudio(2);
    }

    private void YangXiu()
    {
        PlayEffectAudio(2);
    }

    private void ZhangLiao()
    {
        PlayEffectAudio(2);
    }

    private void ZhenJi()
    {
        PlayEffectAudio(2);
    }

    /// <summary>
    /// Plays effect 1 here, while the hero skill routine with the same name plays 12.
    /// </summary>
    private void ZhangBao()
    {
        PlayEffectAudio(1);
    }

    private void ZhangLiang()
    {
        PlayEffectAudio(1);
    }
    private void HuaTuo()
    {
        // Effect 3 is reached only through this routine, from id 40517 at index 7.
        PlayEffectAudio(3);
    }
    private void JiangZiYa()
    {
        PlayEffectAudio(1);
    }

}
