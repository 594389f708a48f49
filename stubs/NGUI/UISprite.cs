// Stand-in for NGUI's UISprite: a widget showing a named sprite of an atlas, with its fill amount.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    // The atlas's data for the sprite, or null when either is missing.
    public UISpriteData GetAtlasSprite()
    {
        if (atlas == null || string.IsNullOrEmpty(spriteName))
            return null;
        return atlas.GetSprite(spriteName);
    }

    // Sizes the widget to its sprite, padding included.
    public void MakePixelPerfect()
    {
        UISpriteData sprite = GetAtlasSprite();
        if (sprite == null)
            return;
        width = Mathf.RoundToInt(atlas.pixelSize * (sprite.width + sprite.paddingLeft + sprite.paddingRight));
        height = Mathf.RoundToInt(atlas.pixelSize * (sprite.height + sprite.paddingTop + sprite.paddingBottom));
    }
}
