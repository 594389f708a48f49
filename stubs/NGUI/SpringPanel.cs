// Stand-in for NGUI's SpringPanel: springs a panel to a local position over frames, keeping its view in place, then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Awake()
    {
        target = transform.localPosition;
    }

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 next = NGUIMath.SpringLerp(before, target, strength, RealTime.deltaTime);
        bool done = (next - target).sqrMagnitude <= 0.0001f;
        if (done)
            next = target;
        t.localPosition = next;
        UIPanel panel = NGUITools.Existing<UIPanel>(gameObject);
        if (panel != null)
            panel.clipOffset -= new Vector2(next.x - before.x, next.y - before.y);
        if (!done)
            return;
        enabled = false;
        if (onFinished != null)
            onFinished();
    }

    // Starts the panel's spring (added if it has none) towards the local position.
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.Existing<SpringPanel>(go);
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
