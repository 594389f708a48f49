/*
 * Fires skills on a timer for the heroes of a non-player team. Setup collects the team's heroes
 * that do not have a passive skill and copies each one's SkillCD_Use into HeroSkillCD; HeroCD is a
 * matching counter, so index s means the same hero in all three collections. StartAllCD starts one
 * counting coroutine per hero. When a hero's count is reached, its State is set to Skill, either
 * at once or after WaitMoment polls. SkillEnd then waits 1.3 s, resets the count and starts
 * counting again, until StopAllCd halts everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.FIGHT.Scripts.Fight;

public class AIManager : MonoBehaviour
{
    public GameManager GameManager;
    public TeamManager TeamManager;
    public List<HeroManager> AIHeros = new List<HeroManager>();

    private bool _stopSkill;
    public int[] HeroSkillCD;
    public int[] HeroCD;

    public void Setup()
    {
        // A Player-tagged object gets no AI heroes and no cooldown arrays.
        if(tag =="Player")
        {
            return;
        }
        foreach (var hero in TeamManager.MyHeros)
        {
            // Heroes whose IsBeiDongSkill is 1 are left out.
            if (hero.RoleData.IsBeiDongSkill == 1)
            {
                continue;
            }
            AIHeros.Add(hero);
        }
        
        GetCd();
    }

	private void GetCd(){
		// Both arrays are sized to AIHeros; HeroCD starts at 0 for each hero.
		HeroSkillCD = new int[AIHeros.Count];
		HeroCD = new int[AIHeros.Count];
		int i = 0;
		foreach (var hero in AIHeros)
		{
			HeroSkillCD[i] = hero.RoleData.SkillCD_Use;
			i++;
		}
	}

	//告诉英雄，如果你的skill CD完成 可以放了，那么就请开始慢慢记时间吧
	public void StartAllCD(){
		for(int i=0;i<AIHeros.Count;i++){
			StartCoroutine(AISkillStart(i));
		}
	}

    //我不要管顺序，我知道我要放就告诉你，你自己安排好就可以
    private IEnumerator AISkillStart(int s)
    {
        // Each new count clears the stop flag, so StartAllCD after StopAllCd turns skill use back
        // on.
        _stopSkill = false;
        var manager = AIHeros[s];
        while (true)
        {
            if (manager.State == HeroManager.MyState.Die)
            {
                HeroCD[s] = 0;
                yield break;
            }
            if (!_stopSkill)
            {
                // The count rises once per pass, one second apart. With SkillCD_Use 5 it reads 1
                // to 5 and fires after four waits, about 4 s; a value of 0 or 1 fires on the first
                // pass.
                HeroCD[s]++;
            }
            if (HeroCD[s] >= HeroSkillCD[s])
            {
                var data = AIHeros[s].GetComponent<RoleData>();
                // While DataSource.AnimationTimeNor is false or the hero is frozen by ice, the
                // skill is deferred to WaitMoment.
                if (DataSource.AnimationTimeNor && !data.HasDebuffIce)
                {
                    UseSkill(s);
                }
				else
				{
                    StartCoroutine(WaitMoment(s));
                }
                // The count ends either way; SkillEnd starts the next one.
                yield break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    void UseSkill(int s)
    {
        if (_stopSkill)
        {
            return;
        }
        var manager = AIHeros[s].GetComponent<HeroManager>();
        if (manager.State == HeroManager.MyState.Die)
        {
            return;
        }

        // SkillEnd is scheduled before the State changes, so each skill gets its 1.3 s end step.
        StartCoroutine(SkillEnd(s));
        manager.State = HeroManager.MyState.Skill;
    }

    /// <summary>
    /// Checks every 2 s until the animation time is normal and the hero is free of ice. It ends
    /// without a skill if the hero dies.
    /// </summary>
    IEnumerator WaitMoment(int s)
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            var manager = AIHeros[s].GetComponent<HeroManager>();
            if (manager.State == HeroManager.MyState.Die)
            {
                yield break;
            }
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            if (AIHeros[s].GetComponent<RoleData>().HasDebuffIce)
            {
                continue;
            }
            UseSkill(s);
            yield break;
        }
    }

    /// <summary>
    /// A dead hero gets both values zeroed and no new count; a living one starts counting again
    /// from 0.
    /// </summary>
    IEnumerator SkillEnd(int s)
    {
        yield return new WaitForSeconds(1.3f);
        var manager = AIHeros[s].GetComponent<HeroManager>();
        if (manager.State == HeroManager.MyState.Die)
        {
            HeroCD[s] = 0;
            HeroSkillCD[s] = 0;
        }
        else
        {
            HeroCD[s] = 0;
            StartCoroutine(AISkillStart(s));
        }
    }

	//当Boss失败的时候，我就不会叫别人skill了
	public void StopAllCd(){
		_stopSkill = true;
		// This stops every coroutine on the component, including pending SkillEnd and WaitMoment
		// calls.
		StopAllCoroutines();
		for(int i=0;i<HeroCD.Length;i++){
			HeroCD[i] = 0;
		}
	}

	public void AiCdDelay(HeroManager target,int deley)
	{
	}
}
