/*
 * Spawns hit effects at a target from pools named Hurt1, Hurt2 and Hurt3 and starts the matching
 * routine on the spawned AttackEffect. Breed.instance and those pools must already exist, because
 * a missing pool makes Get return null before Spawn is called.
 */
using Assets.FIGHT.Scripts.Fight;
using UnityEngine;
/// <summary>
/// 攻击伤害效果定义
/// </summary>
public class AttackEffectSystem : MonoBehaviour
{
    public static void GoHurtEffect_Fighter(HeroManager target)
    {
        CreatEffect_Fighter(target);
    }

    public static void GoHurtEffect_Archer(HeroManager target)
    {
        CreatEffect_Archer(target);
    }

    public static void GoHurtEffect_Wizard(HeroManager target)
    {
        CreatEffect_Wizard(target);
    }

    public static void GoHurtEffect_Skill(HeroManager target)
    {
        CreatEffect_Skill(target);
    }

    private static void CreatEffect_Fighter(HeroManager target)
    {
        // The effect is offset one unit along negative z from the target, with no rotation and no
        // parent.
        Vector3 hitPoint = target.Transform.position + new Vector3(0,0,-1);
        GameObject hitObj = Breed.instance.Get("Hurt1").Spawn(hitPoint, Quaternion.Euler(Vector3.zero), null, false);
        var ptl = hitObj.GetComponent<AttackEffect>();
        ptl.GoEffect_Fighter(target);

    }

    private static void CreatEffect_Archer(HeroManager target)
    {
        Vector3 hitPoint = target.Transform.position + new Vector3(0, 0, -1);
        GameObject hitObj = Breed.instance.Get("Hurt2").Spawn(hitPoint, Quaternion.Euler(Vector3.zero), null, false);
        var ptl = hitObj.GetComponent<AttackEffect>();
        ptl.GoEffect_Archer(target);
    }

    private static void CreatEffect_Wizard(HeroManager target)
    {
        Vector3 hitPoint = target.Transform.position + new Vector3(0, 0, -1);
        GameObject hitObj = Breed.instance.Get("Hurt3").Spawn(hitPoint, Quaternion.Euler(Vector3.zero), null, false);
        var ptl = hitObj.GetComponent<AttackEffect>();
        ptl.GoEffect_Wizard(target);
    }

    private static void CreatEffect_Skill(HeroManager target)
    {
        Vector3 hitPoint = target.Transform.position + new Vector3(0, 0, -1);
        // Uses the same Hurt3 pool as wizard hits and differs only in the effect routine it
        // starts.
        GameObject hitObj = Breed.instance.Get("Hurt3").Spawn(hitPoint, Quaternion.Euler(Vector3.zero), null, false);
        var ptl = hitObj.GetComponent<AttackEffect>();
        ptl.GoEffect_Skill(target);
    }


}
