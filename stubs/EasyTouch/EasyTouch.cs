// Stand-in for EasyTouch: the swipe events that scripts subscribe to. No touch input is read, so no gesture is raised.
public class EasyTouch
{
    public delegate void SwipeStartHandler(Gesture gesture);

    public delegate void SwipeHandler(Gesture gesture);

    public delegate void SwipeEndHandler(Gesture gesture);

    public enum SwipeType
    {
        Left,
        Right
    }

    public static event SwipeStartHandler On_SwipeStart;

    public static event SwipeHandler On_Swipe;

    public static event SwipeEndHandler On_SwipeEnd;
}
