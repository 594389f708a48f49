// Stand-in for NGUI's UILabel: a text widget holding its text and gradient colours.
using UnityEngine;

public class UILabel : UIWidget
{
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}
