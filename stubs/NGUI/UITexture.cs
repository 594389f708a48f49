// Stand-in for NGUI's UITexture: a widget showing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;

    // Sizes the widget to its texture.
    public void MakePixelPerfect()
    {
        if (mainTexture == null)
            return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}
