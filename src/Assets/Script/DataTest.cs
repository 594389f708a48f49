using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class HeroData
{
    public string HeroId;
    public int Charact;
    public int Atk;
    public int Hp;
    public int Seat; //1左队 2右队
    public int SkillType; //1单体 2群体
    public int SkillTarget; //1 敌队伍 2 我方队伍
}

public class DataTest : MonoBehaviour
{
    public List<HeroData> PlayerHeros;
    public List<HeroData> EnemysHeros;
    
    public void InitTestData()
    {
        foreach (var hero in PlayerHeros)
        {
            BattleConfig tBattle = new BattleConfig();
            tBattle.heroID = hero.HeroId;
            tBattle.seat = hero.Seat;
            tBattle.hero = new HeroConfig();
            tBattle.hero.CardId = hero.HeroId;
        }
    }
}

/// <summary>
/// Sets the Render Queue of the renderer's shared material.
/// </summary>
public class DethControl : MonoBehaviour
{
    public  int Deth;
	

	/// <summary>
	/// Set the materials Render Queue.
	/// </summary>
	public  void Set()
	{
        // Changing sharedMaterial affects every renderer that uses this material.
        if (GetComponent<Renderer>().sharedMaterial != null)
		{
            // The offset starts at 3000, Unity's transparent queue. Deth 5 gives 3005.
            GetComponent<Renderer>().sharedMaterial.renderQueue = Deth + 3000;
		}
	}
	
	// Set the Render Queue on Start.
	void Start()
	{
		Set();
	}
}
