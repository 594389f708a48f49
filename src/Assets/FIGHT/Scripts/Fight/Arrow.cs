/*
 * A pooled projectile that flies to a target HeroManager and deals damage on contact. A shot
 * method stores the target, owner and character, then starts a coroutine that moves the arrow each
 * frame while DataSource.AnimationTimeNor is true. Within 0.5 units of the aim point the arrow
 * returns to the pool named by BreedId. Damage comes from OnTriggerEnter on touching Target:
 * critical check, damage hooks and profession bonus, then Hurt and a hurt effect chosen by
 * character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.FIGHT.Scripts.Fight;

public class Arrow : MonoBehaviour
{
    /// <summary>
    /// 发射者
    /// </summary>
    public HeroManager SourceObj;

    /// <summary>
    /// 命中目标
    /// </summary>
    public HeroManager Target;
    
    public string BreedId;
    public UISprite Sprite;
    public Transform Transform;
    public GameObject GameObject;
    /// <summary>
    /// Offset added to the target's position to give the aim point.
    /// </summary>
    public Vector3 FixPos;
    /// <summary>
    /// HitTarget plays the archer effect for 1 and the wizard effect for 2; other values get none.
    /// </summary>
    public int Charecter;
    public float SpeedLineShot = 90f;
    public float SpeedParabolaShot = 75f;

    private void Awake()
    {
        Transform = transform;
        GameObject = gameObject;
    }

    private void OnTriggerEnter(Collider targetCollider)
    {
        var hit = targetCollider.GetComponent<HeroManager>();

        // Colliders other than the stored target are ignored.
        if (hit != Target)
        {
            return;
        }

        if (SourceObj == null)
        {
            return;
        }

        // The damage is stored on the shooter's RoleData, and its IsCritical is read right after
        // the critical check.
        SourceObj.RoleData.PassDamage = SourceObj.DataManager.CriticalCheck(Target, SourceObj);
        if (SourceObj.RoleData.IsCritical && SourceObj.DataManager.CheckCritical != null)
        {
            SourceObj.DataManager.CheckCritical.Invoke(SourceObj, SourceObj.DataManager, SourceObj.RoleData, null);
        }

        // Zero damage stops here: no pre-damage hook, no Hurt and no sound.
        if (SourceObj.RoleData.PassDamage == 0)
        {
            return;
        }

        if (SourceObj.DataManager.CheckProFessOver())
        {
            SourceObj.RoleData.PassDamage = SourceObj.DataManager.ProfessionOver(SourceObj.RoleData.PassDamage);
        }

        var heros = new List<HeroManager> { hit };
        //受击前检测
        if (SourceObj.DataManager.CheckBeforePassDamage != null)
        {
            SourceObj.DataManager.CheckBeforePassDamage(SourceObj, SourceObj.DataManager, SourceObj.RoleData, heros);
        }

        // PassDamage is read after the hook runs, so the hook's changes to RoleData reach Hurt.
        HitTarget(SourceObj.RoleData.PassDamage, hit);
        PlaySfx();
    }


    public void SetArrow(string arrowName, UIAtlas atlas, string id)
    {
        Sprite.atlas = atlas;
        Sprite.spriteName = arrowName;
        BreedId = id;
    }

    public void MakePixelPerfect()
    {
        if (Sprite == null)
        {
            return;
        }

        var uiSpriteData = Sprite.GetAtlasSprite();

        if (uiSpriteData == null)
        {
            return;
        }

        // Size is pixel size × (sprite size + padding), rounded. Odd results are raised to even:
        // pixel size 1, width 25 and padding 2 + 2 give 29, then 30.
        int width = Mathf.RoundToInt(Sprite.atlas.pixelSize * (uiSpriteData.width + uiSpriteData.paddingLeft + uiSpriteData.paddingRight));
        int height = Mathf.RoundToInt(Sprite.atlas.pixelSize * (uiSpriteData.height + uiSpriteData.paddingTop + uiSpriteData.paddingBottom));

        if ((width & 1) == 1) ++width;
        if ((height & 1) == 1) ++height;
        Sprite.width = width;
        Sprite.height = height;
    }

    public void MakeRotation()
    {
        // A random whole angle from 0 to 359 on Z, tweened over 0.6 s on the sprite object.
        LeanTween.rotateZ(Sprite.gameObject, UnityEngine.Random.Range(0, 360), 0.6f);
    }

    public void LineShot(HeroManager target, HeroManager onwer, int charecter)
    {
        GetData(target, onwer, charecter);
        StartCoroutine(Go_LineShot(target));
    }

    public void LineShotRote(HeroManager target, HeroManager onwer, int charecter)
    {
        GetData(target, onwer, charecter);
        StartCoroutine(Go_LineShotRote(target));
    }

    public void ParabolaShot(HeroManager target, HeroManager onwer, int charecter)
    {
        GetData(target, onwer, charecter);
        StartCoroutine(Go_ParabolaShot(target));
    }
    public void ParabolaShotRote(HeroManager target, HeroManager onwer, int charecter)
    {
        GetData(target, onwer, charecter);
        StartCoroutine(Go_ParabolaShotRote(target));
    }

    public void CreatEffect(HeroManager target, HeroManager onwer, int charecter)
    {
        GetData(target, onwer, charecter);
        Go_CreatEffect(target);
    }

    /// <summary>
    /// 直线射箭
    /// </summary>
    /// <returns></returns>
    IEnumerator Go_LineShot(HeroManager target)
    {
        var speed = SpeedLineShot;
        // The aim point is fixed at launch, so a target that moves is not followed.
        Transform.LookAt(target.Transform.position + FixPos);
        Vector3 targetPos = target.Transform.position + FixPos;
        while (true)
        {
            yield return null;
            // Paused frames skip both movement and speed decay.
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            // MoveTowards never overshoots. Speed starts at 90 and drops 0.8 per moving frame
            // while above 40, ending near 39.6.
            Transform.position = Vector3.MoveTowards(Transform.position, targetPos, speed * Time.deltaTime);
            var dis = (Transform.position - targetPos).magnitude;
            if (dis < 0.5f)
            {
                Finish_Shot();
                yield break;
            }
            if (speed > 40)
            {
                speed -= 0.8f;
            }
        }
    }
    /// <summary>
    /// 抛物线射箭
    /// </summary>
    /// <returns></returns>
    IEnumerator Go_ParabolaShot(HeroManager target)
    {
        var speed = SpeedParabolaShot;
        // The start distance is measured to the target without FixPos, while the aim point
        // includes it.
        float distanceToTarget = Vector3.Distance(Transform.position, target.Transform.position);
        var targetPos = target.Transform.position + FixPos;
        while (true)
        {
            yield return null;

            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            Transform.LookAt(targetPos);
            // Remaining distance over start distance, capped at 1, times 60, is negated and
            // clamped to ±42. At launch the arrow pitches 42 degrees up; halfway it pitches 30;
            // near the end it points almost straight. The LookAt each frame bends the path into an
            // arc.
            float angle = Mathf.Min(1, Vector3.Distance(Transform.position, targetPos) / distanceToTarget) * 60;
            Transform.rotation = Transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0f, 0f);
            float currentDist = Vector3.Distance(Transform.position, targetPos);
            if (currentDist < 0.5f)
            {
                Finish_Shot();
                yield break;
            }
            // Steps are capped at the remaining distance so the arrow does not pass the aim point.
            Transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));
            if (speed > 40)
            {
                speed -= 0.6f;
            }
        }
    }


    IEnumerator Go_LineShotRote(HeroManager target)
    {
        var speed = SpeedLineShot;
        Transform.LookAt(target.Transform.position + FixPos);
        Vector3 targetPos = target.Transform.position + FixPos;
        while (true)
        {
            yield return null;
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            Transform.position = Vector3.MoveTowards(Transform.position, targetPos, speed * Time.deltaTime);
            var dis = (Transform.position - targetPos).magnitude;
            if (dis < 0.5f)
            {
                Finish_Shot();
                yield break;
            }
            // This variant decays by 1 per frame and settles at 25, reached after 65 moving frames
            // from 90.
            if (speed > 25)
            {
                speed -= 1;
            }
        }
    }
    /// <summary>
    /// 抛物线射箭
    /// </summary>
    /// <returns></returns>
    IEnumerator Go_ParabolaShotRote(HeroManager target)
    {
        var speed = SpeedParabolaShot;
        float distanceToTarget = Vector3.Distance(Transform.position, target.Transform.position);
        var targetPos = target.Transform.position + FixPos;
        while (true)
        {
            yield return null;

            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            Transform.LookAt(targetPos);
            float angle = Mathf.Min(1, Vector3.Distance(Transform.position, targetPos) / distanceToTarget) * 60;
            Transform.rotation = Transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0f, 0f);
            float currentDist = Vector3.Distance(Transform.position, targetPos);
            if (currentDist < 0.5f)
            {
                Finish_Shot();
                yield break;
            }
            Transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));
            if (speed > 40)
            {
                speed -= 0.6f;
            }
        }
    }

    void Go_CreatEffect(HeroManager target)
    {
    }

    void Finish_Shot()
    {
        // Returns to the pool named by BreedId, which SetArrow sets.
        Breed.Instance().Get(BreedId).Unspawn(GameObject);
    }

    void GetData(HeroManager target, HeroManager owner, int charecter)
    {
        Target = target;
        SourceObj = owner;
        Charecter = charecter;
    }

    void HitTarget(double makeDamage, HeroManager target)
    {
        // Hurt uses the Target field and the effects use the parameter; from OnTriggerEnter both
        // are the same hero.
        Target.DataManager.Hurt(makeDamage, SourceObj, SourceObj.RoleData.IsCritical, SourceObj.DataManager.CheckProFessOver());
        if (Charecter == 1)
        {
            AttackEffectSystem.GoHurtEffect_Archer(target);
        }
        if (Charecter == 2)
        {
            AttackEffectSystem.GoHurtEffect_Wizard(target);
        }
    }

    /// <summary>
    /// 检查属性克制
    /// </summary>
    double CalculateDamage(double makeDamage)
    {
        // Damage is unchanged unless the source has AllProOver or the target CanBeProOver. Then
        // character 1 against 2, or 2 against 0, gets ProfessionOver.
        if (!SourceObj.RoleData.AllProOver && !Target.RoleData.CanBeProOver)
        {
            return makeDamage;
        }
        if (SourceObj.RoleData.Character == 1 && Target.RoleData.Character == 2)
        {
            makeDamage = SourceObj.DataManager.ProfessionOver(makeDamage);
        }
        if (SourceObj.RoleData.Character == 2 && Target.RoleData.Character == 0)
        {
            makeDamage = SourceObj.DataManager.ProfessionOver(makeDamage);
        }
        return makeDamage;
    }

    void PlaySfx()
    {

    }


    void OnDisable()
    {
        // Cancels the pending spin and resets the sprite angle, so a pooled arrow starts clean on
        // reuse.
        LeanTween.cancel(Sprite.gameObject);
        Sprite.transform.localEulerAngles = new Vector3(0, 90, -180);
    }


}
