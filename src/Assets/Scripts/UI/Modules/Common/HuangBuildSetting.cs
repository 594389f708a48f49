using UnityEngine;

/// <summary>
/// The English build of the common screens: their labels' words are changed as in the other builds.
/// </summary>
public class HuangBuildSetting
{
    public static void ChangeWords(GameObject go)
    {
        LandeliaBuildSetting.ChangeWords(go);
    }
}
