using System;
using UnityEngine;

/// <summary>
/// Where the game's files are: the resource paths under the resource folders and the saved data files,
/// and a few fixed settings.
/// </summary>
public class Config
{
    /// <summary>
    /// The list of game servers.
    /// </summary>
    public const string ServerListXml = "Res/Xml/ServerList.xml";

    // The heroes offered as the first card: their best art stands for one quality more.
    static readonly string[] firstCardNames = { "刘备", "曹操", "孙权" };

    // The colours that a guild's icon can take.
    static readonly Color[] colors =
    {
        new Color(1f, 1f, 1f),
        new Color(1f, 0.25f, 0.25f),
        new Color(1f, 0.55f, 0.15f),
        new Color(1f, 0.85f, 0.2f),
        new Color(0.6f, 0.9f, 0.2f),
        new Color(0.2f, 0.75f, 0.3f),
        new Color(0.2f, 0.8f, 0.7f),
        new Color(0.25f, 0.75f, 1f),
        new Color(0.25f, 0.45f, 1f),
        new Color(0.45f, 0.3f, 0.9f),
        new Color(0.7f, 0.3f, 0.9f),
        new Color(1f, 0.4f, 0.8f),
        new Color(0.65f, 0.45f, 0.25f),
        new Color(0.6f, 0.6f, 0.6f),
        new Color(0.3f, 0.3f, 0.3f),
        new Color(0.85f, 0.7f, 0.45f),
    };

    public static string GetDataFloderPath()
    {
        return "Data/";
    }

    /// <summary>
    /// A data file that the game keeps under the local resource folder.
    /// </summary>
    public static string GetDataPath(string fileName)
    {
        return GetDataFloderPath() + fileName;
    }

    public static string GetMusicPath(string fileName)
    {
        return "Res/Music/" + fileName;
    }

    public static string GetSoundPath(string fileName)
    {
        return "Res/Sound/" + fileName;
    }

    public static string GetHeroPath(string cardId)
    {
        return "Res/Hero/Hero_" + cardId + ".assetbundle";
    }

    /// <summary>
    /// The asset bundle of a chapter's battle scenes.
    /// </summary>
    public static string GetScenePath(int chapter)
    {
        return "Res/Scene/Scene_" + chapter + ".assetbundle";
    }

    /// <summary>
    /// A stage's scene in its chapter's asset bundle.
    /// </summary>
    public static string GetScenePrefab(int stage)
    {
        return "Stage_" + stage;
    }

    public static bool GetIsFirstCardName(string name)
    {
        return Array.IndexOf(firstCardNames, name) >= 0;
    }

    public static Color GetColor(int index)
    {
        return colors[Mathf.Clamp(index, 0, colors.Length - 1)];
    }
}
