using System;
using UnityEngine;

/// <summary>
/// One resource load: a prefab from the game's Resources, or a file of the resource folders read through WWW.
/// </summary>
public class ResLoader
{
    public enum ResType
    {
        RESOURCE,
        WWW,
    }

    /// <summary>
    /// The kinds of load under the name the older views use.
    /// </summary>
    public static class RESTYPE
    {
        public const ResType WWW = ResType.WWW;
    }

    /// <summary>
    /// The resource's path under the resource folders (or under Resources).
    /// </summary>
    public string Url;
    public ResType resType;
    public WWW www;
    public GameObject gameObj;
    public bool loadError;

    // Called once the load ends.
    public Action<ResLoader> onLoaded;
}
