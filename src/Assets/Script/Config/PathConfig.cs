/*
 * Builds file locations for an Android build: the streaming assets inside the app package as a jar
 * URL, a fixed folder on the sdcard, and the persistent data folder.
 */
using UnityEngine;

public class PathConfig
{
    public static string StreamingAssetsPath
    {
        get { return "jar:file://" + Application.dataPath + "!/assets/"; }
    }

    public static string SdcardPath
    {
        get { return "/sdcard/garnevik/StreamingAssets/"; }
    }

    public static string PersistentDataPath
    {
        get { return Application.persistentDataPath + "/"; }
    }

    /// <summary>
    /// FileVersionName is a const, so it is already set here even though it is declared below.
    /// </summary>
    public static readonly string StreamingFileVersionPath = StreamingAssetsPath + FileVersionName;
    public static readonly string SdcardFileVersionPath = SdcardPath + FileVersionName;

    private const string FileVersionName = "FileVersion.txt";

    public static string AddFilePro(string path)
    {
        if (!path.Contains("file://"))
        {
            return "file://" + path;
        }
        else
        {
            return path;
        }
    }
}
