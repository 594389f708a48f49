/*
 * Switches a Spine SkeletonAnimation between four named clips. Start finds the component and sets
 * the crossfade times; a click then picks a random animation type. Setting MyAnimationType to a
 * new value plays that clip. Attack and Skill play once and queue a looping Idle, while Idle and
 * Walk loop.
 */
using UnityEngine;

public class AnimationOp : MonoBehaviour
{
    public SkeletonAnimation MySkeletonAnimation;
    /// <summary>
    /// Set only in Setup, so clicks do nothing when no SkeletonAnimation was found.
    /// </summary>
    private bool _b;
    private AnimationType _myAnimationType = AnimationType.Idle;
    public enum AnimationType
    {
        Attack = 0,
        Idle = 1,
        Skill = 2,
        Walk = 3,
    }



    public AnimationType MyAnimationType
    {
        get
        {
            return _myAnimationType;
        }
        set
        {
            // Picking the current type rerolls, and this repeats until a different type comes up;
            // each pick differs with a 3 in 4 chance.
            if (_myAnimationType == value)
            {
                DoSelectAction();
            }
            else
            {
                _myAnimationType = value;
                switch (value)
                {
                    case AnimationType.Attack:
                        Go_Attack();
                        break;
                    case AnimationType.Idle:
                        Go_Idle();
                        break;
                    case AnimationType.Skill:
                        Go_Skill();
                        break;
                    case AnimationType.Walk:
                        Go_Walk();
                        break;
                    default:
                        // DoSelectAction only produces the four defined values, so only other
                        // casts reach this.
                        throw new System.ArgumentOutOfRangeException("value");
                }
            }
        }
    }

    void Start()
    {
        MySkeletonAnimation = this.GetComponent<SkeletonAnimation>();
        if (MySkeletonAnimation != null)
        {
            Setup();
        }
    }

    void Setup()
    {
        _b = true;
        // Blend times in seconds for these pairs; for example Attack to Idle blends over 0.5 s.
        // Pairs not listed use the skeleton's default mix.
        MySkeletonAnimation.state.Data.SetMix("Attack", "Idle", 0.5f);
        MySkeletonAnimation.state.Data.SetMix("Walk", "Idle", 0.5f);
        MySkeletonAnimation.state.Data.SetMix("Skill", "Idle", 0.35f);
        MySkeletonAnimation.state.Data.SetMix("Attack", "Walk", 0.2f);
    }

    void OnClick()
    {
        if (!_b)
        {
            return;
        }
        DoSelectAction();
    }

    void DoSelectAction()
    {
        // The int overload excludes the maximum, so the result is 0 to 3.
        int a = UnityEngine.Random.Range(0, 4);
        switch (a)
        {
            case 0:
                MyAnimationType = AnimationType.Idle;
                break;
            case 1:
                MyAnimationType = AnimationType.Attack;
                break;
            case 2:
                MyAnimationType = AnimationType.Skill;
                break;
            case 3:
                MyAnimationType = AnimationType.Walk;
                break;
        }
    }

    void Go_Idle()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Idle", true);
    }

    void Go_Attack()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Attack", false);
        // The stored type stays Attack after the queued Idle starts, so the next Attack pick
        // rerolls instead of replaying.
        MySkeletonAnimation.state.AddAnimation(0, "Idle", true, 0);
    }

    void Go_Skill()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Skill", false);
        MySkeletonAnimation.state.AddAnimation(0, "Idle", true, 0);
    }

    void Go_Walk()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Walk", true);
    }

}
