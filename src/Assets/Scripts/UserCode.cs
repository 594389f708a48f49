using ProtoBuf;

/// <summary>
/// An activation code sent for an account.
/// </summary>
[ProtoContract]
public class UserCode
{
    [ProtoMember(1)]
    public string UserId;

    [ProtoMember(2)]
    public string Code;
}
