// Stand-in for NGUI's SpringPosition: springs its object's local position to a target over frames, then calls onFinished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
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
        Vector3 next = NGUIMath.SpringLerp(t.localPosition, target, strength, RealTime.deltaTime);
        // The stop distance is fixed here; NGUI's SpringPosition scales it to the starting
        // distance.
        if ((next - target).sqrMagnitude > 0.0001f)
        {
            t.localPosition = next;
            return;
        }
        t.localPosition = target;
        enabled = false;
        if (onFinished != null)
            onFinished();
    }

    // Starts the object's spring (added if it has none) towards the local position.
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = NGUITools.Existing<SpringPosition>(go);
        if (sp == null)
            sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
