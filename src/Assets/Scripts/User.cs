using ProtoBuf;

/// <summary>
/// The account the server answers a login with.
/// </summary>
[ProtoContract]
public class User
{
    [ProtoMember(1)]
    public string _id;

    /// <summary>
    /// Account name.
    /// </summary>
    [ProtoMember(2)]
    public string name;

    /// <summary>
    /// Whether the account has entered its activation code (asked for only when the game needs activation).
    /// </summary>
    [ProtoMember(3)]
    public bool IsActivation;
}
