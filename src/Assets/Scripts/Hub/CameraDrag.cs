/*
 * Pans the Camera object sideways by drag input, clamping its X between ClampMinX and ClampMaxX
 * and pinning Y and Z to where it stood at Start.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
    public GameObject Camera;

    public bool Close;
    public float ClampMinX;
    public float ClampMaxX;
    public float DragSpeed;
    public Vector2 Delta;

    private Vector3 _sPosition;

    // Use this for initialization
    void Start()
    {
        _sPosition = Camera.transform.position;
    }

    private void OnDrag(Vector2 delta)
    {
        if (Close)
            return;

        Delta = delta;
        // The camera moves against the drag: with DragSpeed 50, a delta.x of 20 shifts X by -10
        // before clamping.
        var drg = new Vector3(delta.x, 0, 0) * (DragSpeed * 0.01f);

        Camera.transform.position -= drg;
        var x = Camera.transform.position.x;

        Camera.transform.position = new Vector3(
            Mathf.Clamp(x, ClampMinX, ClampMaxX)
            , _sPosition.y,
            _sPosition.z);
    }
}
