/*
 * Serialized fragment stack that expands into a full FragmentConfig looked up by Name, with this
 * record's Count written over that config's count.
 */
using ProtoBuf;

[ProtoContract]
public class FragmentSimpleConfig
{
    [ProtoMember(1)]
    public string Name { get; set; }

    [ProtoMember(2)]
    public int Count { get; set; }

    [ProtoMember(3)]
    public string TargetHeroName { get; set; }

    /// <summary>
    /// isUsed and sortType have no ProtoMember, so they are client-side state and are not
    /// serialized.
    /// </summary>
    public bool isUsed = false;

    public DebrisCardSortType sortType;

    public FragmentConfig SimpleToTotailFragment()
    {
        FragmentConfig config = UIDataManager.Instance.GetFragmentConfigByFragmentName(Name);
        config.Count = Count;
        return config;
    }
}
