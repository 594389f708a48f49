// Stand-in for NGUI's UIEventListener: turns the messages sent to its object into calls of the delegates set on it.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
            onPress(gameObject, isPressed);
    }

    // The object's listener, added if it has none.
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = NGUITools.Existing<UIEventListener>(go);
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
