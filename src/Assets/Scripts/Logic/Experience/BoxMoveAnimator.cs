/*
 * Plays the box-opening effect for the Experience screen. startRatoion ignores calls made while an
 * opening is running. It hides this sprite, shows the sibling "MoveBox" Spine object and the Mask,
 * and queues animations on track 0. After three seconds a coroutine hides MoveBox. endMoveY then
 * restores the sprite as a gold or silver box, clears the flag and mask, and opens
 * ExperiencePrizeView through its static Instace, which must already be constructed.
 */
using UnityEngine;
using System.Collections;

public class BoxMoveAnimator : MonoBehaviour 
{
    int curMove = 0;
    public int moveTotal = 10;
    private UISprite icon;

    private float startY;

    public int isGoldBox = 0;

    private bool isMoveing = false;

    public GameObject Mask;

    private int raotionIndex = -1;

    

	void Start()
	{
        // Start captures the resting Y and the sprite. startRatoion needs both, so it must not run
        // before Start.
        startY = transform.localPosition.y;

        icon = GetComponent<UISprite>();
	}
    void Update()
    {
    }

    public void startRatoion()
    {
        if (isMoveing)
            return;
        isMoveing = true;
        moveRoation();
    }
    void moveRoation()
    {
        icon.alpha = 0;
        gameObject.transform.parent.Find("MoveBox").gameObject.SetActive(true);

        Mask.SetActive(true);
        SkeletonAnimation anim = gameObject.transform.parent.Find("MoveBox").GetComponent<SkeletonAnimation>();
        // Resets the skeleton to its setup pose before the clip starts, so leftover pose from an
        // earlier run is cleared. Clip "A" plays once, and "B" and "C" are queued on the same
        // track.
        anim.skeleton.SetSlotsToSetupPose();
        anim.state.SetAnimation(0, "A", false);
        anim.state.AddAnimation(0, "B", true, 1);

        anim.state.AddAnimation(0, "C", true, 1);

        StartCoroutine(WaitAndPrint(3f));
    }
    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
        gameObject.transform.parent.Find("MoveBox").gameObject.SetActive(false);
        endMoveY();
    }
    void endMoveY()
    {
        icon.alpha = 1f;
        // An isGoldBox value of 1 selects the gold sprite; any other value selects the silver one.
        icon.spriteName = (this.isGoldBox == 1) ? "1_0002_gold3" : "1_0003_silver3";
        transform.localPosition = new Vector3(transform.localPosition.x, startY, transform.localPosition.z);

        isMoveing = false;
        Mask.SetActive(false);

        ExperiencePrizeView.Instace.Show(true);

    }
}
