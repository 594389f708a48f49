using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading screen shown while levels and data load, with a tip drawn from the server's tips each time it shows.
/// </summary>
public class ProgressBar : Progress
{
    static ProgressBar instance;

    public List<string> tips;

    ProgressBar(GameObject go) : base(go)
    {
    }

    public static ProgressBar Instance
    {
        get
        {
            if (instance == null || instance.cachedGO == null)
            {
                instance = new ProgressBar(UITool.FindUIGameObject("ProgressBar", UITool.PanelType.Center));
            }
            return instance;
        }
    }

    public override void Show()
    {
        base.Show();
        if (tips != null && tips.Count > 0)
        {
            SetTips(tips[Random.Range(0, tips.Count)]);
        }
    }
}
