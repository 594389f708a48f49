using ProtoBuf;

/// <summary>
/// One piece of equipment the role owns.
/// </summary>
[ProtoContract]
public class EquipmentBag
{
    /// <summary>
    /// Id of this piece.
    /// </summary>
    [ProtoMember(1)]
    public string Id;

    /// <summary>
    /// Name of its equipment config.
    /// </summary>
    [ProtoMember(2)]
    public string Name;

    /// <summary>
    /// The card wearing it; null while it lies in the bag.
    /// </summary>
    public HeroConfig UserCard;

    public EquipmentConfig GetEquipmentConfig()
    {
        return DataReader.GetEquipByName(Name);
    }
}
