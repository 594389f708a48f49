/*
 * Forwards NGUI press events: onDown on press and onUP on release, each with this GameObject and
 * only when assigned. Touch IDs are not checked, so every press and release reaches the callbacks.
 */
using UnityEngine;

public class MouseDownEvent : MonoBehaviour
{
    public delegate void MouseDown(GameObject go);
    public delegate void MouseUP(GameObject go);
    public MouseDown onDown;
    public MouseUP onUP;
    private GameObject mGO;
    void Awake()
    {
        mGO = gameObject;
    }

    void OnPress(bool pressed)
    {
        if (onDown!=null)
        {
            if(pressed)
                onDown(mGO);
        }
        if (onUP != null)
        {
            if (!pressed)
                onUP(mGO);
        }
    }

    public static MouseDownEvent Get(GameObject go)
    {
        MouseDownEvent script = go.GetComponent<MouseDownEvent>();
        if (script == null) script = go.AddComponent<MouseDownEvent>();
        return script;
    }
}
