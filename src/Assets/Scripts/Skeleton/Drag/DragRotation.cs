/*
 * Forwards NGUI press and drag events on this object to the assigned DragRotationObject, but only
 * while this component is active and a target is set.
 */
using UnityEngine;

public class DragRotation : MonoBehaviour
{
    public DragRotationObject rotationObject;
    
    private Transform mTrans;

    private GameObject mGO;


    void Start()
    {
        mTrans = transform;
        mGO = gameObject;
    }
    
    void OnPress(bool pressed)
    {
        if (rotationObject && NGUITools.GetActive(this))
            rotationObject.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (rotationObject && NGUITools.GetActive(this))
            rotationObject.Drag();
    }
}
