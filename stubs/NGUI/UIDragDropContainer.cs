// Stand-in for NGUI's UIDragDropContainer: a place dragged items can be dropped on, and the parent they then get.
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;

    void Start()
    {
        if (reparentTarget == null)
            reparentTarget = transform;
    }
}
