// Stand-in for NGUI's UIWidget: the base of what is shown on screen, holding its colour, alpha and size (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum AspectRatioSource
    {
        Free,
    }

    public delegate void OnRenderCallback(Material mat);

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public OnRenderCallback onRender;

    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;
    UIPanel mPanel;
    Material mMaterial;
    UIDrawCall mDrawCall;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(0, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(0, value); }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    // The panel the widget is in: the nearest one at or above it.
    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
                mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            return mPanel;
        }
    }

    public Material material
    {
        get
        {
            if (mMaterial == null)
                mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
            return mMaterial;
        }
    }

    // The batch it is drawn in, whose render queue follows the panel's.
    public UIDrawCall drawCall
    {
        get
        {
            if (mDrawCall == null)
                mDrawCall = new UIDrawCall();
            UIPanel p = panel;
            mDrawCall.renderQueue = p != null ? p.startingRenderQueue : 3000;
            return mDrawCall;
        }
    }

    // Called when the widget's parent changes: the panel is looked up again.
    internal void ParentHasChanged()
    {
        mPanel = null;
    }
}
