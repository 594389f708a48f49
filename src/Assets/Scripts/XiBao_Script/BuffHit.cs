/*
 * Shows buff, hit, death and boss-shield effects on heroes and sends the effect's object back to a
 * named pool when the effect ends. Each entry point that starts a timer records its pool name
 * through Begin, which also stops any coroutine left over from the object's earlier use. Timed
 * effects run ReturnAfter; the boss shield runs ReturnOnDie, which checks every frame. Both
 * coroutines unspawn into the pool stored in _poolName, so the name given must be the pool the
 * object was taken from.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A buff or hit effect shown on a hero. It follows the hero and goes back to its pool when its
/// time is over; the hit of burn, paralysis or poison is returned by the Buff on the same object.
/// </summary>
public class BuffHit : MonoBehaviour
{
    //一次击中效果的显示时间
    private const float HitTime = 0.6f;

    /// <summary>
    /// Pool key set by Begin and read only when a coroutine returns the object.
    /// </summary>
    private string _poolName;

    public void GoBuff_AtkUp(HeroManager target, int durationTime)
    {
        Show(target, "PreAtkUp", durationTime);
    }

    public void GoHpCurrent(HeroManager target, int durationTime)
    {
        Show(target, "PreHpCurrent", durationTime);
    }

    public void GoCritical(HeroManager target, int durationTime)
    {
        Show(target, "PreCritical", durationTime);
    }

    public void GoCurtailDamage(HeroManager target, int durationTime)
    {
        Show(target, "PreCurtailDamage", durationTime);
    }

    public void GoIceBuff(HeroManager target, int durationTime)
    {
        Show(target, "PreIceBuff", durationTime);
    }

    public void GoAtkSpeed(HeroManager target, int durationTime)
    {
        Show(target, "PreAtkSpeed", durationTime);
    }

    public void GoHunDunBuff(HeroManager target, int durationTime)
    {
        Show(target, "HunDunBuff", durationTime);
    }

    public void GoQiLinBuff(HeroManager target, int durationTime)
    {
        Show(target, "QiLinBuff", durationTime);
    }

    public void GoQingLongBuff(HeroManager target, int durationTime)
    {
        Show(target, "QingLongBuff", durationTime);
    }

    public void GoQiongQiBuff(HeroManager target, int durationTime)
    {
        Show(target, "QiongQiBuff", durationTime);
    }

    public void GoTaoTieBuff(HeroManager target, int durationTime)
    {
        Show(target, "TaoTieBuff", durationTime);
    }

    public void GoXuanWuBuff(HeroManager target, int durationTime)
    {
        Show(target, "XuanWuBuff", durationTime);
    }

    //死亡的灵魂: 留在死亡的位置
    public void GoDeath(HeroManager target, int durationTime)
    {
        Begin("PreDeath");
        // No parent is set here, so the soul stays where it was placed. As in Show, it lasts at
        // least HitTime: a duration of 0 gives 0.6 s, and 3 gives 3 s.
        StartCoroutine(ReturnAfter(Mathf.Max(durationTime, HitTime)));
    }

    //boss保护罩: 跟随boss直到它死亡
    public void GoBossRing(HeroManager target, Vector3 offset)
    {
        Begin("BossRing");
        // The parent is set before localPosition, so the offset is measured from the boss.
        transform.parent = target.Transform;
        transform.localPosition = offset;
        StartCoroutine(ReturnOnDie(target));
    }

    public void GoHit_Ice()
    {
        Begin("IceHit");
        StartCoroutine(ReturnAfter(HitTime));
    }

    public void GoHit_Fire(HeroManager target, int durationTime)
    {
        Follow(target);
    }

    public void GoHit_Thunder(HeroManager target, int durationTime)
    {
        Follow(target);
    }

    public void GoHit_Poison(HeroManager target, int durationTime)
    {
        Follow(target);
    }

    private void Show(HeroManager target, string poolName, int durationTime)
    {
        Begin(poolName);
        transform.parent = target.Transform;
        // durationTime is whole seconds, so any value below 1 gives the 0.6 s floor.
        StartCoroutine(ReturnAfter(Mathf.Max(durationTime, HitTime)));
    }

    private void Follow(HeroManager target)
    {
        // This stops a pending return from the object's earlier use, so it is not unspawned while
        // it follows the new target.
        StopAllCoroutines();
        transform.parent = target.Transform;
    }

    private void Begin(string poolName)
    {
        // A pooled object can be reused before its old timer ends. Without this stop, the old
        // coroutine would unspawn it during the new effect.
        StopAllCoroutines();
        _poolName = poolName;
    }

    private IEnumerator ReturnAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Breed.Instance().Get(_poolName).Unspawn(gameObject);
    }

    private IEnumerator ReturnOnDie(HeroManager target)
    {
        // Yielding null re-checks once per frame until SkillTool reports the hero dead.
        while (!SkillTool.CheckHeroDie(target))
        {
            yield return null;
        }
        Breed.Instance().Get(_poolName).Unspawn(gameObject);
    }
}
