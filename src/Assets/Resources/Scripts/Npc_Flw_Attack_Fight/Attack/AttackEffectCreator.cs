/*
 * Fires a unit's ranged attacks from a child shot point, using projectiles drawn from a pool.
 * Awake caches components, Setup places the shot point and binds one shot method from ShotTpye,
 * and PreLoardArrow registers and fills a pool keyed by SystemId. Shot then spawns a skinned Arrow
 * and hands it the target, the owner and Character. Units with Character 0 skip Setup and
 * preloading, so calling Shot on them invokes a null delegate.
 */
using UnityEngine;
using System;


/// <summary>
/// 弩车的代码，类型攻击系统，设定抛出曲线等，
/// </summary>
public class AttackEffectCreator : MonoBehaviour
{
    public RoleData RoleData;
    public HeroManager HeroManager;
    public GameObject ShotPoint;
    public Transform Transform;
    public GameObject GameObject;
    public Transform CreatPoint;
    public Vector3 FixPos;
    public float FixY;
    public float FixX;
    public int SetCharacter;
    public int ArrowLoadCount { get; set; }
    public _ShotTpye ShotTpye;
    [HideInInspector]
    float _distanceX;
    [HideInInspector]
    float _distanceY;
    [HideInInspector]
    Vector3 _distanceVe3;
    BreedPool _plotPool;
    Action<HeroManager, HeroManager> _shotAction;

    public enum _ShotTpye
    {
        Normal,
        NormalRote,
        Curve,
        CurveRote,
        Creat
    }

    void Awake()
    {
        ArrowLoadCount = 2;
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
        Transform = transform;
        GameObject = gameObject;
    }

    public void Setup()
    {
        if (RoleData.Character != 0)
        {
            // Near-zero offsets fall back to defaults. With FixY 0 and FixX 0.02, an enemy gets a
            // local offset of (-0.4, 1.5, 0), mirrored on x from other tags.
            if (Math.Abs(FixY) < 0.5f) FixY = 1.5f;
            if (Math.Abs(FixX) < 0.05f) FixX = 0.4f;
            if (tag == "Enemy") FixPos = new Vector3(-FixX, FixY, 0);
            else FixPos = new Vector3(FixX, FixY, 0);
            //生成发射点
            ShotPoint = new GameObject("ShotPoint");
            CreatPoint = ShotPoint.transform;
            CreatPoint.parent = Transform;
            CreatPoint.localPosition = FixPos;
            // The shot point keeps the offset set above; only FixPos itself is replaced
            // afterwards.
            FixPos = new Vector3(0, 2, 0);
            SetShotMode();
        }
    }

    public void Shot(HeroManager target)
    {
        _shotAction(target, HeroManager);
    }

    private void SetShotMode()
    {
        switch (ShotTpye)
        {
            case _ShotTpye.Normal:
                _shotAction = LineShot;
                break;
            case _ShotTpye.NormalRote:
                _shotAction = LineShotRote;
                break;
            case _ShotTpye.Curve:
                _shotAction = ParabolaShot;
                break;
            case _ShotTpye.CurveRote:
                _shotAction = ParabolaShotRote;
                break;
            case _ShotTpye.Creat:
                _shotAction = CreatEffect;
                break;
            default:
                // Any ShotTpye outside the five listed throws during Setup.
                throw new ArgumentOutOfRangeException();
        }

    }

    private void LineShot(HeroManager target, HeroManager onwer)
    {
        GameObject arrow = CreatArrow();
        var ptl = arrow.GetComponent<Arrow>();
        ptl.LineShot(target, onwer, RoleData.Character);
    }

    private void LineShotRote(HeroManager target, HeroManager onwer)
    {
        GameObject arrow = CreatArrow();
        var ptl = arrow.GetComponent<Arrow>();
        ptl.LineShotRote(target, onwer, RoleData.Character);
    }

    private void ParabolaShot(HeroManager target, HeroManager onwer)
    {
        GameObject arrow = CreatArrow();
        var ptl = arrow.GetComponent<Arrow>();
        ptl.ParabolaShot(target, onwer, RoleData.Character);
    }

    private void ParabolaShotRote(HeroManager target, HeroManager onwer)
    {
        GameObject arrow = CreatArrow();
        var ptl = arrow.GetComponent<Arrow>();
        ptl.ParabolaShotRote(target, onwer, RoleData.Character);
    }
    private void CreatEffect(HeroManager target, HeroManager onwer)
    {
        GameObject arrow = CreatArrow();
        var ptl = arrow.GetComponent<Arrow>();
        ptl.CreatEffect(target, onwer, RoleData.Character);
    }
    public void PreLoardArrow()
    {
        if (RoleData.Character == 0) return;
        UIAtlas attackTool = HeroManager.GameManager.UIAtlas;
        var resource = (GameObject)Resources.Load("Arrow");
        var spName = "A" + RoleData.HeroId;
        var arrowObj = resource.GetComponent<Arrow>();
        // The loaded prefab's Arrow is given this hero's sprite before the prefab is pooled.
        arrowObj.SetArrow(spName, attackTool, RoleData.SystemId);
        arrowObj.MakePixelPerfect();
        // Create adds a new pool on every call, and Get returns the first pool with that SystemId,
        // so two units sharing a SystemId both read the earlier pool.
        Breed.Instance().Create(RoleData.SystemId, resource);
        _plotPool = Breed.Instance().Get(RoleData.SystemId);
        var plotStore = RoleData.Team.TeamMainManager.ArrowStore;
        _plotPool.Preload(ArrowLoadCount, plotStore.gameObject, default(Vector3));
    }

    private GameObject CreatArrow()
    {
        var arrowStore = RoleData.Team.TeamMainManager.ArrowStore;
        Vector3 creatPos = CreatPoint.position;
        // The pool is looked up again by SystemId, so PreLoardArrow must have created it before
        // the first shot. The arrow is re-skinned on each spawn because the pool may be shared.
        var arrow = Breed.Instance().Get(RoleData.SystemId).Spawn(creatPos, Quaternion.Euler(Vector3.zero), arrowStore, false);
        var arrowOp = arrow.GetComponent<Arrow>();
        arrowOp.SetArrow("A" + RoleData.HeroId, HeroManager.GameManager.UIAtlas, RoleData.SystemId);
        arrowOp.MakePixelPerfect();
        return arrow;
    }

    public void RemoveAllPrePool()
    {
        // Clears the pool's objects but leaves the pool registered in Breed.
        if (_plotPool != null)
            _plotPool.Clear();
    }

    public void DetroyArrows()
    {
        if (_plotPool != null)
            _plotPool.Clear();
    }
}
