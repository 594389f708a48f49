/*
 * Chooses a card background animation. Play maps 1 to 4 onto the animation names "0" to "3", and
 * every other number gets "0".
 */
using UnityEngine;

/// <summary>
/// 卡牌背景
/// </summary>
public class KaPaiBeiJing : MonoBehaviour {
    public int Country;
    public SkeletonAnimation SkeletonAnimation;

    public void Play(int num)
    {
        switch (num)
        {
           case 1:
                SkeletonAnimation.AnimationName = "0";
                break;
            case 2:
                SkeletonAnimation.AnimationName = "1";
                break;
            case 3:
                SkeletonAnimation.AnimationName = "2";
                break;
            case 4:
                SkeletonAnimation.AnimationName = "3";
                break;
            // Zero, negative numbers and numbers above 4 all fall back to the first animation.
            default:
                SkeletonAnimation.AnimationName = "0";
                break;
        }
    }
}
