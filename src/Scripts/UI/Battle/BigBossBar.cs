/*
 * Lazily created singleton Progress bar bound to the "BigBossBar" UI object, found in the Center
 * panel. Unlike the panels above, it is not rebuilt when its object is destroyed.
 */
using UnityEngine;

public class BigBossBar : Progress
{

    static BigBossBar instance;
    BigBossBar(GameObject go)
        : base(go)
    {
    }

    public static BigBossBar Instance
    {
        get
        {
            if (instance == null)
                instance = new BigBossBar(UITool.FindUIGameObject("BigBossBar", UITool.PanelType.Center).gameObject);
            return instance;
        }
    }
}
