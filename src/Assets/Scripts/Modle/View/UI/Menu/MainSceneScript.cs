/*
 * Rotates this object about its forward axis from touch swipes and snaps it between three fixed
 * angles. EasyTouch swipe events drive it: On_Swipe either turns a little on each event or, on a
 * fast long swipe, moves moveIndex one step through angleArr. On_SwipeEnd then sets the snap
 * target if the swipe was quick, and Update lerps toward it. A coarse timer started in Start
 * measures swipe time in 0.25 s steps.
 */
using UnityEngine;
public class MainSceneScript : MonoBehaviour
{
    //获取拖动惯性需要持续的距离
    const float checkFastLength = 40;
    //获取拖动惯性需要持续的时间
    const float checkFastDragTiem = 0.25f;
    
    public enum MOVETYPE
    {
        NORMALDRAG,
        FASTDRAG
    }
    public enum MOVEDIRCTION
    {
        LEFT,
        RIGHT
    }

    public float value;
    public float MaxMoveSpeed;
    private float moveNumber = 0.03f;
    private Vector2 startPoint;  //开始位置
    private Vector2 endPoint;    //结束位置
    private Vector2 lastPoint = new Vector2(0, 0);
    private bool startMove = false;
    private float aimAngle = 0;
    /// <summary>
    /// Snap angles in degrees about z; moveIndex starts at 1, which is -40.
    /// </summary>
    float[] angleArr = { -80, -40, 10 };
    private int moveIndex = 1;
    private bool canMove = false;
    private bool hasAddindex;
    private Quaternion targetRotation;
    private float dragTime;
    private MOVETYPE dragType;
    private MOVEDIRCTION dirction = MOVEDIRCTION.LEFT;

    void Start()
    {
        value = 2f;
        MaxMoveSpeed = 15f;
        // dragTime grows by 0.25 every 0.25 s, starting one second after Start, and is reset at
        // each swipe start, so it counts whole ticks.
        InvokeRepeating("checkDragTime", 1, checkFastDragTiem);
    }

    private void checkDragTime()
    {
        dragTime += checkFastDragTiem;
    }

    void Update()
    {
        if (startMove)
        {
            // After a snap the lerp factor is 0.1 per frame; otherwise it is Time.time * 0.1,
            // which Quaternion.Lerp clamps to 1, so after 10 s of play the rotation reaches the
            // target in one frame.
            var moveOrigin = hasAddindex ? 0.1f : Time.time * 0.1f; 
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, moveOrigin);
        }
        // Unity's quaternion == is approximate, so the snap stops once the rotation is close
        // enough.
        if (transform.rotation == targetRotation)
        {
            startMove = false;
        }
    }

    void OnEnable()
    {
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }
    void OnDisable()
    {
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    // Unsubscribe events
    void UnsubscribeEvent()
    {
        // Removing a handler that is not subscribed does nothing, so OnDisable followed by
        // OnDestroy is harmless.
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }
    //拖拽开始
    private void On_SwipeStart(Gesture gesture)
    {
        dragTime = 0;
        dragType = MOVETYPE.NORMALDRAG;
        hasAddindex = false;
        lastPoint = new Vector2(gesture.position.x, gesture.position.y);
    }
    //拖拽中
    private void On_Swipe(Gesture gesture)
    {
        float finalSwipeLength = gesture.swipeVector.magnitude;
        startPoint = new Vector2(gesture.position.x, gesture.position.y);
        float number = lastPoint.x - startPoint.x;
        moveNumber = number != 0 ? number : 1;
        // Example: a swipe event of length 50 with 60 px of horizontal travel gives 60 * 0.0025 =
        // 0.15, capped to 0.12, and since 50 > 40 canMove is true; a length of 5 gives 0.006 * 5 =
        // 0.03.
        moveNumber = finalSwipeLength < 10 ? System.Math.Abs(0.006f * finalSwipeLength) : System.Math.Abs(moveNumber * 0.0025f); 
        moveNumber = (moveNumber > 0.12f) ? 0.12f : moveNumber;
        lastPoint = startPoint;
        canMove = (finalSwipeLength > checkFastLength && moveNumber >= 0.12f);
        
        // The cap bounds a free step to 0.12 * 15 * 2 = 3.6 degrees per event.
        if (finalSwipeLength > MaxMoveSpeed)
        {
            finalSwipeLength = MaxMoveSpeed;
        }

        

        if (gesture.swipe == EasyTouch.SwipeType.Left)
        {
            Quaternion angle = transform.rotation;
            // angle.z is the quaternion component, sin(θ/2) for a pure z rotation, so 0.2 is about
            // 23 degrees and the -0.6 test below is about -74 degrees.
            if (angle.z < 0.2f && Global.SceneCanTouch)
            {
                // hasAddindex lets one swipe move moveIndex by at most one step; the turn itself
                // waits for On_SwipeEnd.
                if (moveIndex < angleArr.Length - 1 && canMove && !hasAddindex)
                {
                    dragType = MOVETYPE.FASTDRAG;
                    hasAddindex = true;
                    moveIndex++;
                    dirction = MOVEDIRCTION.RIGHT;
                }
                else
                {
                    Rotate(transform, moveNumber * finalSwipeLength * value);
                }
            }
        }
        else if (gesture.swipe == EasyTouch.SwipeType.Right)
        {
            if (transform.rotation.z > -0.6f && Global.SceneCanTouch)
            {
                // Mirror of the left case: a fast right swipe steps moveIndex down toward -80.
                if (moveIndex > 0 && canMove && !hasAddindex)
                {
                    dragType = MOVETYPE.FASTDRAG; ;
                    moveIndex--;
                    hasAddindex = true;
                    dirction = MOVEDIRCTION.LEFT;
                }
                else
                {
                    Rotate(transform, -moveNumber * finalSwipeLength * value);
                }
            }
        }
    }
    //拖拽结束
    private void On_SwipeEnd(Gesture gesture)
    {
        float swip = gesture.GetSwipeOrDragAngle();
        endPoint = new Vector2(gesture.position.x, gesture.position.y);
        checkMove();
    }

        


    private void Rotate(Transform tf, float z)
    {
        tf.Rotate(tf.forward, z);
    }
    private void checkMove()
    {
        aimAngle = angleArr[moveIndex];
        // Snaps only for a fast drag that ended with dragTime at most 0.25, at most one tick after
        // swipe start; a fast drag that ran longer keeps its new moveIndex but does not turn.
        if(dragType == MOVETYPE.FASTDRAG && dragTime <= checkFastDragTiem)
        {
            targetRotation = Quaternion.AngleAxis(aimAngle, Vector3.forward);
            startMove = true;
        }
    }
}
