/*
 * A pooled skill effect driven by a Spine skeleton. EffectGo plays "go" in place with its sound
 * and can return the object to its pool after 2.5 s. EffectShot turns it into a projectile that
 * flies at a target with its collider enabled, so OnTriggerEnter reports the hit to the source's
 * SkillManager. The projectile then plays "boom" and returns itself to the pool. OnDisable clears
 * the shot flag and the animation name so a reused instance starts clean.
 */
using UnityEngine;
using System.Collections;

public class EffectItem : MonoBehaviour
{
    public SkeletonAnimation SkeletonAnimation;

    public EffectAction EffectAction;

    public HeroManager SourceObj;

    public HeroManager Target;

    public AudioPlotOp AudioPlotOp;
    /// <summary>
    /// 角色池名字
    /// </summary>
    public string MyPoolName;

    private bool _isShotEf;

    public static int ShotAllNum;

    public static int ShotCurrentNum;

    private void Awake()
    {
        SkeletonAnimation = GetComponent<SkeletonAnimation>();
        EffectAction = GetComponent<EffectAction>();
        AudioPlotOp = gameObject.AddComponent<AudioPlotOp>();
    }

    /// <summary>
    /// Setting the flag also enables or disables the collider when one exists, so trigger hits only
    /// register while shooting.
    /// </summary>
    public bool IsShotEf
    {
        get { return _isShotEf; }
        set
        {
            _isShotEf = value;
            if (GetComponent<Collider>() == null)
            {
                return;
            }

            if (_isShotEf)
            {
                GetComponent<Collider>().enabled = true;
            }
            else
            {
                GetComponent<Collider>().enabled = false;
            }
        }
    }

    private void OnTriggerEnter(Collider target)
    {

        // Only the intended Target counts as a hit; other colliders the projectile passes through
        // are ignored.
        if (_isShotEf && target.GetComponent<HeroManager>() == Target)
        {
            SkillManager sskill = SourceObj.GetComponent<SkillManager>();
            sskill.MySkillHit(target.GetComponent<HeroManager>());

            if (AudioPlotOp != null)
            {
                if (SourceObj != null)
                {
                    AudioPlotOp.Setup(SourceObj.RoleData);
                }

                AudioPlotOp.Go_SkillPlotSfx();
            }
        }
    }

    void OnDisable()
    {
        IsShotEf = false;

        if (SkeletonAnimation != null)
        {
            SkeletonAnimation.AnimationName = null;
        }
        
    }

    public void EffectGo(HeroManager source = null, bool needDestroy = false, HeroManager target = null)
    {
        SourceObj = source;

        if (SourceObj != null)
        {
            AudioPlotOp.Setup(SourceObj.RoleData);
        }

        Target = target;

        if (SkeletonAnimation != null)
        {
            SkeletonAnimation.state.SetAnimation(0, "go", false);
            if (AudioPlotOp != null)
            {
                AudioPlotOp.Go_SkillPlotSfx();
            }
        }

        if (needDestroy)
        {
            // The pool return is scheduled by method-name string, so renaming DestorySelf breaks
            // it.
            Invoke("DestorySelf", 2.5f);
        }
    }

    void DestorySelf()
    {
       
        Breed.Instance().Get(MyPoolName).Unspawn(gameObject);

    }

    public void EffectShot(HeroManager source = null, bool needDestroy = false, HeroManager target = null)
    {
        if (target == null)
        {
            return;
        }
        
        this.SourceObj = source;
        Target = target;
        IsShotEf = true;

        SkeletonAnimation.state.SetAnimation(0, "go", false);

        if (SourceObj != null)
        {
            // A source not tagged Player gets the effect mirrored on x so it faces the other way.
            transform.localScale = SourceObj.gameObject.CompareTag("Player") ? Vector3.one : new Vector3(-1, 1, 1);
        }

        StartCoroutine(Fly());
    }

    private IEnumerator Fly()
    {
        while (true)
        {
            // Heads 2 units above the target's pivot at 50 units per second. MoveTowards never
            // overshoots, so the 0.2 distance check is eventually met.
            transform.position=Vector3.MoveTowards(transform.position, Target.transform.position +new Vector3(0,2,0), 50 * Time.deltaTime);
            float dis = (transform.position - (Target.transform.position +new Vector3(0,2,0))).magnitude;
            if (dis < .2f)
            {
                transform.localEulerAngles=Vector3.zero;
                SkeletonAnimation.state.SetAnimation(0, "boom", false);
                SkeletonAnimation.skeleton.SetSlotsToSetupPose();
                // Holds for a second so the boom animation plays before the object is disabled and
                // pooled.
                yield return new WaitForSeconds(1);
                IsShotEf = false;
                Breed.Instance().Get(MyPoolName).Unspawn(gameObject);
                yield break;
            }
            yield return null;
        }
    }
}
