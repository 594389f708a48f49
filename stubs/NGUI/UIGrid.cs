// Stand-in for NGUI's UIGrid: lays out its active children in cells, line by line, in their sibling order.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    // Cells in a line before the next line starts; 0 keeps all in one line.
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    bool mReposition;

    // Setting it lays the children out again at the next update.
    public bool repositionNow
    {
        get { return mReposition; }
        set { mReposition = value; }
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (mReposition)
            Reposition();
    }

    // Horizontal: lines run right and follow each other downwards; vertical: lines run down and follow each other to the right.
    public void Reposition()
    {
        mReposition = false;
        Transform t = transform;
        int x = 0;
        int y = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, cellHeight * -y, z)
                : new Vector3(cellWidth * y, cellHeight * -x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
