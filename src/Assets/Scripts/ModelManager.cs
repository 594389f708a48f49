/*
 * Exposes the playback speed of this object's SkeletonAnimation as TimeScale.
 */
using UnityEngine;

public class ModelManager : MonoBehaviour {
    public GameObject Hero;
    public HeroManager HeroManager;
    public float TimeScale
    {
        get { return _skeletonAnimation.timeScale; }
        set { _skeletonAnimation.timeScale = value; }
    }
    SkeletonAnimation _skeletonAnimation;
    /// <summary>
    /// Must run before TimeScale is used, because the cached component is null until then.
    /// </summary>
    public void Setup()
    {
       
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
        TimeScale = _skeletonAnimation.timeScale;
    }
    
}
