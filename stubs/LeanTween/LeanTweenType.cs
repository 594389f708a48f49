// Stand-in for LeanTween: the ease curves and loop kinds that tweens are given.
public enum LeanTweenType
{
    /// <summary>
    /// Numbered from 0 here; LeanTween's own enum starts with notUsed.
    /// </summary>
    linear,
    easeOutQuad,
    easeInOutQuad,
    easeOutCubic,
    easeInOutQuart,
    easeInOutQuint,
    easeInExpo,
    easeInCirc,
    easeInBounce,
    punch,
    pingPong
}
