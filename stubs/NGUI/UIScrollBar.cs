// Stand-in for NGUI's UIScrollBar: a slider whose bar covers barSize of its length.
public class UIScrollBar : UISlider
{
    public float barSize;
}
