// Stand-in for Spine's Unity runtime: the asset holding a skeleton's data and its import scale. No data is loaded from it.
public class SkeletonDataAsset : UnityEngine.Object
{
    public float scale = 1f;

    // Drops the loaded skeleton data so that it is read again; nothing is loaded here, so nothing is kept.
    public void Clear()
    {
    }
}
