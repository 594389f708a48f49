/*
 * Each frame, fits the attached camera's viewport to the screen area the panel covers as seen by
 * the panel's anchorCamera, using its top-left and bottom-right corners. The orthographic size is
 * fullSize times the normalized height; for example, half the screen height with fullSize 1 gives
 * 0.5.
 */
using UnityEngine;

/// <summary>
/// Attach this script to a camera to reposition it automatically to fit the specified panel.
/// </summary>

[RequireComponent(typeof(Camera))]
public class MyViewport : MonoBehaviour
{
    public UIPanel panel;
    public float fullSize = 1f;

    private Camera mCam;

    private Camera sourceCamera;

    private Transform mTrans;

    void Start()
    {
        if (panel == null)
        {
            enabled = false;
            return;
        }
        mCam = GetComponent<Camera>();
        mTrans = transform;
        sourceCamera = panel.anchorCamera;
        mCam.depth = sourceCamera.depth;
    }

    private void LateUpdate()
    {
        Vector3[] corners = panel.worldCorners;
        Vector3 pos1 = sourceCamera.WorldToScreenPoint(corners[1]);
        Vector3 pos2 = sourceCamera.WorldToScreenPoint(corners[3]);

        Rect rect = new Rect(pos1.x / Screen.width, pos2.y / Screen.height,
            (pos2.x - pos1.x) / Screen.width, (pos1.y - pos2.y) / Screen.height);

        float size = fullSize * rect.height;
        // Camera values are written only when they change.
        if (rect != mCam.rect) mCam.rect = rect;
        if (mCam.orthographicSize != size) mCam.orthographicSize = size;
    }
}
