using UnityEngine;

/// <summary>
/// The screen that shows the download of new resources at the start.
/// </summary>
public class ResLoadingProgress : Progress
{
    static ResLoadingProgress instance;

    ResLoadingProgress(GameObject go) : base(go)
    {
    }

    public static ResLoadingProgress Instance
    {
        get
        {
            if (instance == null || instance.cachedGO == null)
            {
                instance = new ResLoadingProgress(UITool.FindUIGameObject("ResLoadingProgress", UITool.PanelType.Center));
            }
            return instance;
        }
    }
}
