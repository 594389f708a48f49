/*
 * Protobuf config entry with three strings, one per star tier from Point5Hero down to Point3Hero.
 */
using ProtoBuf;
/// <summary>
///  军团,显示五星四星，三星的武将
/// </summary>
[ProtoContract]
public class ShowCardConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Point5Hero { get; set; }
    [ProtoMember(3)]
    public string Point4Hero { get; set; }
    [ProtoMember(4)]
    public string Point3Hero { get; set; }

}
