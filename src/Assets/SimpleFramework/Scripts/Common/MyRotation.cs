/*
 * Extends NGUI's TweenRotation so a spin can run from the object's current angles to an arbitrary
 * target, then call a plain onFinished callback. Start registers End with the tween's finished
 * event, and End calls onFinished. The reset methods first normalise the current Euler angles into
 * the start value, so a target several turns away produces that many revolutions.
 */
using UnityEngine;

public class MyRotation : TweenRotation
{
    static public MyRotation current;

    public bool quaternionLerp = false;

    public OnFinished onFinished;

    public OnMove onMove;

    public MyRotation()
    {
    }


    [ContextMenu("ResetAddExecute")]
    public void ResetAddExecute()
    {
        from = NormalizeEulerAngles(value.eulerAngles);
        ResetToBeginning();
        PlayForward();
    }

    public void ResetAddPlay()
    {
        // Negative components get 360 added; for example, -90 becomes 270.
        from = NormalizeEulerAngles(value.eulerAngles);
        ResetToBeginning();
        PlayForward();
    }

    void Start()
    {
        AddOnFinished(new EventDelegate.Callback(End));
    }

    public delegate void OnFinished();
    /// <summary>
    /// Rotation tween's 'onUpdate' functionality.
    /// </summary>
    public delegate void OnMove(Vector3 delta);

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // By default each axis is lerped on its own, so a target of -2683 degrees turns through
        // every intermediate angle. Slerp would take the shortest path instead.
        value = quaternionLerp ?
            Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor) : 
            Quaternion.Euler(new Vector3(
                Mathf.Lerp(from.x, to.x, factor), 
                Mathf.Lerp(from.y, to.y, factor),
                Mathf.Lerp(from.z, to.z, factor)));
    }
    void End()
    {
        if (onFinished != null)
        { onFinished(); }
    }

    static public MyRotation Get(GameObject go)
    {
        MyRotation comp = go.GetComponent<MyRotation>();
        if (comp == null) comp = go.AddComponent<MyRotation>();
        return comp;
    }


    static public MyRotation Begin(GameObject go, Vector3 target, OnFinished onFinished = null)
    {
        MyRotation comp = MyRotation.Get(go);
        MyRotation.Begin(comp, target, onFinished);
        return comp;
    }

    static public void Begin(MyRotation sp, Vector3 target, OnFinished onFinished = null)
    {
        // Unlike ResetAddPlay, this path does not normalise the start angles. It also replaces any
        // existing onFinished callback.
        sp.from = sp.value.eulerAngles;
        sp.to = target;
        sp.onFinished = onFinished;
        sp.ResetToBeginning();
        sp.PlayForward();
    }

    static public Vector3 NormalizeEulerAngles(Vector3 param)
    {
        float x = param.x;
        // Only one 360 is added, so -400 becomes -40, not 320.
        x = (x < 0) ? x + 360f : x;
        float y = param.y;
        y = (y < 0) ? y + 360f : y;
        float z = param.z;
        z = (z < 0) ? z + 360f : z;
        return new Vector3(x, y, z);
    }
}
