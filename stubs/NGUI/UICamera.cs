// Stand-in for NGUI's UICamera: the touch state that event handlers read, and Notify, which delivers a tap's messages.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        BasedOnDelta,
    }

    // One finger or the mouse: where it is, how far it has moved since the press, and whether its release is a click.
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
        public ClickNotification clickNotification;
    }

    // The screen's size is fixed, so onScreenResize is never raised.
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

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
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
