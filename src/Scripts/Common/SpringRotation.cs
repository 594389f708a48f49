using UnityEngine;

/// <summary>
/// Spring-like motion -- meant to be attached to panels.
/// </summary>

public class SpringRotation : MonoBehaviour
{
    static public SpringRotation current;

    public delegate void OnFinished();
    public delegate void OnMove(Vector3 delta);

    #region Variable

    /// <summary>
    /// Target object's Vector3 position that this class will update.
    /// </summary>

    public Vector3 target = Vector3.zero;
    public Quaternion targetRotation = new Quaternion();
    /// <summary>
    /// Strength of the spring. Higher numbers move faster.
    /// </summary>

    public float strength = 10f;

    /// <summary>
    /// If set to 'false', time.deltaTime will be used instead of Time.realtimeSinceStartup.
    /// Recommended setting is 'false', but if your time scale is changing, such as
    /// with the main menu in Half-Dragon Quest, then it's best to leave this as 'true'.
    /// Otherwise the spring speed will differ when the time scale becomes 0.
    /// </summary>

    public bool ignoreTimeScale = false;
    /// <summary>
    /// Delegate triggered when the spring has finished the operation.
    /// </summary>

    public OnFinished onFinished;

    /// <summary>
    /// This receives the normalized angle change before each rotation is applied.
    /// </summary>
    public OnMove onMove;
    #endregion
    /// <summary>
    /// Cached game object -- it's faster to reference.
    /// </summary>

    Transform mTrans;

    /// <summary>
    /// Threshold at which point the spring counts as being static.
    /// </summary>

    float mThreshold = 0f;

    /// <summary>
    /// Local value of the coordinates.
    /// </summary>
    public Quaternion localRotation
    {
        get
        {
            return mTrans.localRotation;
        }
        set
        {
            if (onMove != null)
                onMove(NormalizeEulerAngles(value.eulerAngles) - NormalizeEulerAngles(localRotation.eulerAngles));
            mTrans.localRotation = value;
        }
    }

    /// <summary>
    /// Cache the reference.
    /// </summary>

    void Start() { mTrans = transform; }

    /// <summary>
    /// Actual movement occurs here.
    /// </summary>

    void Update()
    {
        // ignoreTimeScale selects real time, which keeps the spring moving when the time scale is
        // 0.
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        // The threshold is 0.00001 of the starting z gap and is fixed until the next Begin on an
        // idle spring; a 90 degree gap gives 0.0009.
        if (mThreshold == 0f) mThreshold = Mathf.Abs(targetRotation.eulerAngles.z - localRotation.eulerAngles.z) * 0.00001f;

        Quaternion lerp = NGUIMath.SpringLerp(localRotation, targetRotation, strength, delta);
        localRotation = lerp;

        // The spring finishes when the z gap falls to 0.0001 of the starting gap, so 90 degrees
        // ends at 0.009. Only z is compared. With no starting gap it ends at once.
        if (mThreshold >= Mathf.Abs(targetRotation.eulerAngles.z - lerp.eulerAngles.z) * 0.1f)
        {
            localRotation = targetRotation;
            enabled = false;
            if (onFinished != null)
                onFinished();
        }
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>	

    static public SpringRotation Get(GameObject go)
    {
        SpringRotation sp = go.GetComponent<SpringRotation>();
        if (sp == null) sp = go.AddComponent<SpringRotation>();
        return sp;
    }

    static public SpringRotation Begin(GameObject go, Vector3 target, float strength, OnFinished onFinished = null)
    {
        SpringRotation sp = SpringRotation.Get(go);
        // The target is normalized into -180..180 before being converted.
        sp.targetRotation = Quaternion.Euler(NormalizeEulerAngles(target));
        sp.strength = strength;
        sp.onFinished = onFinished;
        // The threshold is reset only when the spring was idle; retargeting a running spring keeps
        // the old one.
        if (!sp.enabled)
        {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }
        return sp;
    }
    /// <summary>
    /// This overload keeps the spring's current strength.
    /// </summary>
    static public void Begin(SpringRotation sp, Vector3 target, OnFinished onFinished = null)
    {
        sp.targetRotation = Quaternion.Euler(NormalizeEulerAngles(target));
        sp.onFinished = onFinished;
        if (!sp.enabled)
        {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }
    }
    /// <summary>
    /// Maps angles in 0..360 into -180..180; 270 becomes -90. A value of 360 or more is reduced by
    /// 360 only once.
    /// </summary>
    public static Vector3 NormalizeEulerAngles(Vector3 param)
    {
        float x = param.x;
        x = x < 180 ? x : x - 360;
        float y = param.y;
        y = y < 180 ? y : y - 360;
        float z = param.z;
        z = z < 180 ? z : z - 360;
        return new Vector3(x, y, z);
    }
}
