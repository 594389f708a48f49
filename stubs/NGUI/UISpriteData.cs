// Stand-in for NGUI's UISpriteData: one sprite's place and padding in an atlas, in pixels.
public class UISpriteData
{
    public int width;
    public int height;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}
