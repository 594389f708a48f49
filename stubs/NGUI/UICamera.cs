// Stand-in for NGUI's UICamera: the touch state that event handlers read, and Notify, which delivers a tap's messages.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    // One finger or the mouse: where it is, how far it has moved since the press, and whether its release is a click.
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public delegate void OnScreenResize();

    public static OnScreenResize onScreenResize;
    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch;
    public static Camera currentCamera;
    public static RaycastHit lastHit;
    public static Vector3 lastWorldPosition;
    public static GameObject hoveredObject;
    public static GameObject selectedObject;

    static readonly List<UICamera> list = new List<UICamera>();
    static int lastScreenWidth;
    static int lastScreenHeight;

    void OnEnable()
    {
        list.Add(this);
        if (list.Count == 1)
        {
            lastScreenWidth = Screen.width;
            lastScreenHeight = Screen.height;
        }
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    // The first UI camera watches the screen's size and tells the listeners when it changes.
    void Update()
    {
        if (list.Count == 0 || list[0] != this)
            return;
        if (Screen.width == lastScreenWidth && Screen.height == lastScreenHeight)
            return;
        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;
        if (onScreenResize != null)
            onScreenResize();
    }

    // Sends the message to the object if it is active, as a touch on it does: while the message runs,
    // the touch, the camera and the object under the touch are set.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy)
            return;
        MouseOrTouch previousTouch = currentTouch;
        Camera previousCamera = currentCamera;
        if (currentTouch == null)
            currentTouch = new MouseOrTouch();
        if (currentCamera == null && list.Count > 0)
            currentCamera = list[0].GetComponent<Camera>();
        hoveredObject = go;
        selectedObject = go;
        lastWorldPosition = go.transform.position;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        currentTouch = previousTouch;
        currentCamera = previousCamera;
    }
}
