/*
 * Spins this object around Transform's position about the world Y axis every frame. Awake picks
 * the behaviour once from MyActionType, and only RotationAround sets one, so other types do
 * nothing.
 */
using UnityEngine;

public class EffectAction : MonoBehaviour
{
    public GameObject GameObject;
    public Transform Transform;
    public Vector3 Position ;
    public ActionType MyActionType;
    public float Speed ;
    public enum ActionType
    {
        Rotation,
        RotationAround,
        EulerAngles,
        Position,
       
    }

    private Transform _myTransform;
    private delegate void ActionFun();
    private ActionFun _actionFun;
	// Use this for initialization
	void Awake () {

        _myTransform = transform;
	    switch (MyActionType)
	    {
	        case ActionType.RotationAround:
	            _actionFun = RotationAroundThis;
	            break;
	    }
	}

    void RotationAroundThis()
    {
        // The angle is in degrees and scales with frame time: Speed 90 gives a quarter turn per
        // second.
        _myTransform.RotateAround(Transform.position,Vector3.up,Speed *Time.deltaTime);
    }
	
	// Update is called once per frame
	void Update () {
	    if (_actionFun != null)
	    {
	        _actionFun();
	    }
	}
}
