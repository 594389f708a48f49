/*
 * Protobuf-serializable container that pairs a list of fund entries with a string-keyed map of
 * flags; the constructor creates both empty so they start non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class RoleFundConfig : ConfigBaseItem
{
    public RoleFundConfig()
    {
        FundList = new List<FundConfig>();
        IsGetFundList = new Dictionary<string, bool>();
    }

    [ProtoMember(2)]
    public List<FundConfig> FundList { get; set; }

    [ProtoMember(3)]
    public Dictionary<string, bool> IsGetFundList;
}
