// Stand-in for NGUI's UIRoot: the top of the UI, holding the height the UI is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    // UI units per screen pixel: the UI is laid out manualHeight units tall whatever the screen's height.
    public float pixelSizeAdjustment
    {
        get
        {
            int screenHeight = Screen.height;
            if (screenHeight <= 0)
                return 1f;
            // Unlike NGUI, this stub never applies minimumHeight or maximumHeight.
            return (float)manualHeight / screenHeight;
        }
    }
}
