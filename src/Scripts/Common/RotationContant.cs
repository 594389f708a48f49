/*
 * Pins the object's world rotation to the value it had in Start, rewriting it every frame so that
 * a rotating parent does not turn it.
 */
using UnityEngine;
using System.Timers;

public class RotationContant : MonoBehaviour
{
    private Transform mTra;
    Quaternion angle;
    void Start()
    {
        mTra = transform;
        angle = transform.rotation;
    }

    void Update()
    {
        mTra.rotation = angle;
    }
}
