/*
 * Render-queue helpers: the GetRendQ context menu prints the renderer's material queue, SetRendQ
 * sets the shared material's queue to 4110, and Set only logs the RenderQu field when a renderer
 * and a shared material exist.
 */
using UnityEngine;

public class SetRenderQu : MonoBehaviour {

    public int RenderQu = 0;

    void Start()
    {

    }

    [ContextMenu("GetRendQ")]
    public void GetRendQ()
    {
        var src = gameObject.GetComponent<Renderer>().material;
        print(src.renderQueue);
    }

    [ContextMenu("SetRendQ")]
    public void SetRendQ()
    {
        var src = gameObject.GetComponent<Renderer>().sharedMaterial;
        src.renderQueue = 4110;
    }

    public void Set()
    {
        if (gameObject.GetComponent<Renderer>() != null && gameObject.GetComponent<Renderer>().sharedMaterial != null)
        {
            Log.Cly("RenderQu:::" + RenderQu, string.Empty);
        }
    }
}
