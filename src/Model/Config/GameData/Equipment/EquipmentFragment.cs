using ProtoBuf;

/// <summary>
/// Fragments of one piece of equipment the role owns.
/// </summary>
[ProtoContract]
public class EquipmentFragment
{
    /// <summary>
    /// Name of the equipment config the fragments belong to.
    /// </summary>
    [ProtoMember(1)]
    public string Name;

    [ProtoMember(2)]
    public int Count;
}
