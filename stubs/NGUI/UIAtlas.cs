// Stand-in for NGUI's UIAtlas: a set of named sprites and its pixel size (its texture is not loaded).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public float pixelSize = 1f;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sprite in spriteList)
        {
            if (sprite.name == name)
                return sprite;
        }
        return null;
    }
}
