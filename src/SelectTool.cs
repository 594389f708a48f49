/*
 * Checks whether a hero's team already holds a hero with a given name, by reading the RoleData
 * component of the owner and of each teammate.
 */
using UnityEngine;
using System.Collections.Generic;
public class SelectTool : MonoBehaviour {

	public TargetSelect TargetSelect;
	public GameSetup GameSetup;

	public bool Exist( HeroManager owner , string heroName ){
		bool approve = false;
		List<HeroManager> MyHeros = owner.GetComponent<RoleData> ().Team.MyHeros;
		// Scans the whole list without stopping at a match, so duplicates still give true; an
		// empty team gives false.
		for (int i = MyHeros.Count - 1; i >= 0; i --) {
			string name = MyHeros[i].GetComponent<RoleData>().Name;
			if (heroName == name) {
				approve = true;
			}
		}
		return approve;
	}

	public GameObject SelectHero( GameObject owner , string heroName){
		GameObject approve = null;

		return approve;
	}  

	public int ExistHeros( GameObject owner , string name1 = null, string name2 = null, string name3 = null, string name4 = null, string name5 = null){
		int approve = 0;

		return approve;
	}		
}
