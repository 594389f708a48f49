/*
 * Walks the object back and forth along local x between leftTargetX and its starting x. It moves
 * speed units each frame, not scaled by frame time, and flips localScale.x to face the direction
 * of travel: ScaleX when heading left, -ScaleX when heading right.
 */
using UnityEngine;

public class HeroMove:MonoBehaviour
{
    public float leftTargetX;
    private float rightTargetX;
    public float speed;
    public float ScaleX=1;

    public float localpostionX
    {
        get
        {
            return transform.localPosition.x;
        }
    }
    private float dirction = 1;
    void Start()
    {
        // The starting position is the right bound, so the object should start to the right of
        // leftTargetX.
        rightTargetX = localpostionX;
    }

    void Update()
    {
        if (localpostionX >= rightTargetX)
        {
            dirction = -1;
            transform.localScale = new Vector3(ScaleX, transform.localScale.y, transform.localScale.z);
        }
        if (localpostionX<=leftTargetX)
        {
            dirction = 1;
            transform.localScale = new Vector3(-ScaleX, transform.localScale.y, transform.localScale.z);
        }
        transform.localPosition = new Vector3(localpostionX + speed * dirction, transform.localPosition.y, transform.localPosition.z);
    }
}
