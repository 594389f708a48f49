// Stand-in for NGUI's UIDrawCall: the batch a widget is drawn in, with its render queue (nothing is drawn).
public class UIDrawCall
{
    public int renderQueue;
}
