// Stand-in for NGUI's UIPanel: holds the depth, alpha, render queue and clip offset of a group of widgets (nothing is drawn).
// No clip region is shipped with the art, so a panel's view is the screen's size, centred on its clip offset.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public enum RenderQueue
    {
        StartAt,
    }

    public delegate void OnClippingMoved(UIPanel panel);

    public RenderQueue renderQueue;
    public int startingRenderQueue = 3000;
    public OnClippingMoved onClipMove;

    int mDepth;
    float mAlpha = 1f;
    Vector2 mClipOffset = Vector2.zero;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    // Moving the clip offset tells onClipMove.
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value)
                return;
            mClipOffset = value;
            if (onClipMove != null)
                onClipMove(this);
        }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    // The camera that draws the panel's layer.
    public Camera anchorCamera
    {
        get { return NGUITools.FindCameraForLayer(gameObject.layer); }
    }

    // The corners of the panel's view in world space: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] worldCorners
    {
        get
        {
            float halfWidth = Screen.width * 0.5f;
            float halfHeight = Screen.height * 0.5f;
            float x = mClipOffset.x;
            float y = mClipOffset.y;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x - halfWidth, y - halfHeight, 0f)),
                t.TransformPoint(new Vector3(x - halfWidth, y + halfHeight, 0f)),
                t.TransformPoint(new Vector3(x + halfWidth, y + halfHeight, 0f)),
                t.TransformPoint(new Vector3(x + halfWidth, y - halfHeight, 0f)),
            };
        }
    }

    // Orders panels by depth.
    public static int CompareFunc(UIPanel a, UIPanel b)
    {
        return a.mDepth.CompareTo(b.mDepth);
    }

    // Rebuilds the panel's draw calls; nothing is drawn, so there is nothing to rebuild.
    public void Refresh()
    {
    }

    // Keeps the target's widgets inside the panel's clip region; with no clip region shipped, nothing is moved.
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        return false;
    }
}
