/*
 * Holds entry points for PvP, infinite-mode and boss win or fail results. Every method body here
 * is empty, so calling any of them has no visible effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultManager : MonoBehaviour
{
    public void Go_Win_Pvp(RoleData leaderhero, int coins, int exp, int gold, int crank, int trank, int mrank, int winCount)
    {
        
    }


    public void Go_Fail_Pvp()
    {
        
    }

    public void Go_Win_Infi()
    {
        
    }


    public void Go_Fail_Infi()
    {
        
    }


    public void Go_Win_Boss(List<HeroConfig> dropHeroConfigs, List<int> heroInts, RoleData leaderhero)
    {
    }

    public void Go_Fail_Boss(List<HeroConfig> dropHeroConfigs, List<int> heroInts, RoleData leaderhero)
    {
    }
}
