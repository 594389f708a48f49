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

    // The atlas's data for the sprite: no atlas ships its sprites' data.
    public UISpriteData GetAtlasSprite()
    {
        return null;
    }

    // Sizes the widget to its sprite's data, which no atlas ships: the size stays.
    public void MakePixelPerfect()
    {
    }
}
