/*
 * Connects a slider's or toggle's onChange, or a tweener's onFinished, to an ObjectDelegate that
 * receives a stored param. A GameObject holds only one component, so a later Add on the same
 * object replaces the callback and param for every handler already registered.
 */
using UnityEngine;

public class UIChangeEvent : MonoBehaviour
{
    public ObjectDelegate callBack;
    /// <summary>
    /// Given by Add and passed unchanged to callBack.
    /// </summary>
    object param;
    public static UIChangeEvent Get(GameObject go)
    {
        UIChangeEvent script = go.GetComponent<UIChangeEvent>();
        if (script == null) script = go.AddComponent<UIChangeEvent>();
        return script;
    }
    public static void Add(UISlider target, ObjectDelegate callBack, object param = null)
    {
        UIChangeEvent script = UIChangeEvent.Get(target.gameObject);
        script.callBack = callBack;
        script.param = param;
        EventDelegate.Add(target.onChange, script.OnChange);
    }

    public static void Add(UIToggle target, ObjectDelegate callBack, object param = null)
    {
        // The sound plays when the handler is registered, not when the toggle changes.
        AudioTool.PlaySound("Ui_button.mp3");
        UIChangeEvent script = UIChangeEvent.Get(target.gameObject);
        script.callBack = callBack;
        script.param = param;
        EventDelegate.Add(target.onChange, script.OnChange);
    }

    public static void Add(UITweener target, ObjectDelegate callBack, object param = null)
    {
        UIChangeEvent script = UIChangeEvent.Get(target.gameObject);
        script.callBack = callBack;
        script.param = param;
        EventDelegate.Add(target.onFinished, script.OnChange);
    }
    public void OnChange()
    {
        if (callBack != null)
            callBack(param);
    }
}
