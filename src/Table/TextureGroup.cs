using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The textures of one folder of the game's Resources, loaded by name when first asked for and kept.
/// </summary>
public class TextureGroup
{
    private string folder;
    private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

    public TextureGroup(string folder)
    {
        this.folder = folder;
    }

    public bool HasTexture(string name)
    {
        return GetTexture(name) != null;
    }

    /// <summary>
    /// Puts the texture on the widget, then calls back with it.
    /// </summary>
    public void SetTexture(string name, UITexture uiTexture, Action<Texture> callBack = null)
    {
        Texture texture = GetTexture(name);
        if (uiTexture != null)
        {
            uiTexture.mainTexture = texture;
        }
        if (callBack != null)
        {
            callBack(texture);
        }
    }

    public void SetTexture(string name, Action<Texture> callBack)
    {
        SetTexture(name, null, callBack);
    }

    public void ClearCache()
    {
        textures.Clear();
    }

    private Texture GetTexture(string name)
    {
        Texture texture;
        if (!textures.TryGetValue(name, out texture) || texture == null)
        {
            texture = Resources.Load(folder + name, typeof(Texture)) as Texture;
            if (texture != null)
            {
                textures[name] = texture;
            }
        }
        return texture;
    }
}
