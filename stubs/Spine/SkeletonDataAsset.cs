// Stand-in for Spine's Unity runtime: the asset holding a skeleton's data: its import scale and the events keyed in its
// animations. No data is loaded from it: blank art keys no events.
using System.Collections.Generic;

public class SkeletonDataAsset : UnityEngine.Object
{
    public float scale = 1f;

    // The events keyed in each animation, by the animation's name.
    public Dictionary<string, List<Spine.Event>> events = new Dictionary<string, List<Spine.Event>>();

    // Drops the loaded skeleton data so that it is read again; nothing is loaded here, so nothing is kept.
    public void Clear()
    {
    }
}
