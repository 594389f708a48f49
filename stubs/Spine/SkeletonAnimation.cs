// Stand-in for Spine's Unity runtime: the behaviour that plays a skeleton's animations, moving its AnimationState on each
// frame by the frame time times timeScale. Art that is not shipped gets a blank data asset.
using Spine;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();
    public bool loop;
    public float timeScale = 1f;
    public Skeleton skeleton = new Skeleton();
    public Spine.AnimationState state = new Spine.AnimationState();

    // The animation last set by name, played again on track 0 when the skeleton is set up afresh.
    private string _animationName;

    // The animation playing on track 0; setting another name plays it (with loop), setting null or "" clears the track.
    public string AnimationName
    {
        get
        {
            TrackEntry entry = state.GetCurrent(0);
            return entry == null ? null : entry.name;
        }
        set
        {
            if (AnimationName == value)
            {
                return;
            }
            _animationName = value;
            if (string.IsNullOrEmpty(value))
            {
                state.ClearTrack(0);
            }
            else
            {
                state.SetAnimation(0, value, loop);
            }
        }
    }

    private void Awake()
    {
        Reset();
    }

    // Sets the skeleton up afresh from its data asset: a new skeleton and a new animation state.
    public void Reset()
    {
        skeleton = new Skeleton();
        state = new Spine.AnimationState();
        state.keyedEvents = skeletonDataAsset == null ? null : skeletonDataAsset.events;
        if (!string.IsNullOrEmpty(_animationName))
        {
            state.SetAnimation(0, _animationName, loop);
        }
    }

    private void Update()
    {
        state.Update(Time.deltaTime * timeScale);
    }
}
