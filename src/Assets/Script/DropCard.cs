/*
 * Plays one drop-card effect in stages. Setup stores the target and hides the object. Animation
 * moves to the target, shows smoke, punch-scales the card, and tweens it 6 units on X and 1.6
 * units up on Y.
 */
using UnityEngine;

 

public class DropCard : MonoBehaviour
{
    public GameObject Card;
    public GameObject Smoke;
    public GameObject Star;
    public UISprite UISprite;

    private float _y;

    public AnimationCurve AnimationCurve;
    public AnimationCurve AnimationCurveX;

    private GameObject _target;

    public void Setup(GameObject target)
    {
        _target = target;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Alpha returns to 1 on every enable, so a reused instance starts opaque after the fade.
        if (this.UISprite != null)
        {
            this.UISprite.alpha = 1;
        }
    }
    public void Animation()
    {
        if (_target != null)
        {
            transform.position = _target.transform.position;
        }
        gameObject.SetActive(true);

        Smoke.SetActive(true);

        UISprite.enabled = true;

        _y = Card.transform.localPosition.y + 1.6f;

        LeanTween.scale(Card, new Vector3(0.007f, 0.007f, 1f), 1f).setEase(LeanTweenType.punch);

        LeanTween.moveLocalX(Card, 6f, 0.7f).setEase(AnimationCurveX);

        // When the rise ends, Effect waits 0.6 s and then runs Disappear. Disappear lifts the card
        // 2 more units and fades the alpha from 1 to 0 over 2.5 s through Value. Finish hides
        // everything 1 s later.
        LeanTween.moveLocalY(Card, _y, 1.2f).setEase(AnimationCurve).setOnComplete(Effect);
    }

    void Effect()
    {
        Invoke("Disappear", 0.6f);
    }

    void Disappear()
    {
        Star.SetActive(true);
        LeanTween.moveLocalY(Card, _y + 2, 2.5f).setOnComplete(Finish);
        LeanTween.value(gameObject, "Value", 1, 0, 2.5f);
    }

    void Value(float t)
    {
        UISprite.alpha = t;
    }

    void Finish()
    {
        Invoke("DestroySelf", 1);
    }

    void DestroySelf()
    {
        Star.SetActive(false);
        UISprite.enabled = false;
        Smoke.SetActive(false);
    }
}
