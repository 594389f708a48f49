/*
 * Slides this object along its local X with LeanTween's eased hash options: to 10480 or 20960 over
 * the inspector duration, or back to 0 over a fixed 4 seconds.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public float duration;

    // Use this for initialization
    void Start()
    {
    }

    public void MoveToFight2()
    {
        LeanTween.moveLocalX(gameObject, 10480f, duration, new object[] { "ease", LeanTweenType.easeInOutQuart });
    }

    public void MoveToFight3()
    {
        LeanTween.moveLocalX(gameObject, 20960f, duration, new object[] { "ease", LeanTweenType.easeInOutQuart });
    }

    public void MoveBack()
    {
        // Besides the ease, this hash names FinishMoveBack as the completion callback.
        LeanTween.moveLocalX(gameObject, 0f, 4f,
            new object[] { "ease", LeanTweenType.easeInOutQuart, "onComplete", "FinishMoveBack" });
    }
}
