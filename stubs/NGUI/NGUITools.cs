// Stand-in for NGUI's NGUITools: helpers for activating objects and finding components and cameras.
using UnityEngine;

public static class NGUITools
{
    // Activates the object; when none of its children is active, they are activated too, and so on down.
    // Deactivating touches only the object.
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null)
            return;
        if (state)
            Activate(go.transform);
        else
            SetActiveSelf(go, false);
    }

    static void Activate(Transform t)
    {
        SetActiveSelf(t.gameObject, true);
        for (int i = 0; i < t.childCount; ++i)
        {
            if (t.GetChild(i).gameObject.activeSelf)
                return;
        }
        for (int i = 0; i < t.childCount; ++i)
            Activate(t.GetChild(i));
    }

    public static void SetActiveSelf(GameObject go, bool state)
    {
        if (go.activeSelf != state)
            go.SetActive(state);
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    // The nearest component of type T at or above the object.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = Existing<T>(t.gameObject);
            if (comp != null)
                return comp;
        }
        // None found: on blank stand-in art the object gets one.
        return trans == null ? null : trans.GetComponent<T>();
    }

    // Tells the widgets at and below the object that their parent changed.
    public static void MarkParentAsChanged(GameObject go)
    {
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
            widget.ParentHasChanged();
    }

    // The camera that draws the layer.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & mask) != 0)
                return cam;
        }
        return null;
    }

    // The object's component of type T if it has one, never adding it.
    internal static T Existing<T>(GameObject go) where T : class
    {
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }
}
