// Stand-in for NGUI's UIScrollBar: a slider whose bar covers barSize of its length.
using UnityEngine;

public class UIScrollBar : UISlider
{
    float mSize = 1f;

    public float barSize
    {
        get { return mSize; }
        set { mSize = Mathf.Clamp01(value); }
    }
}
