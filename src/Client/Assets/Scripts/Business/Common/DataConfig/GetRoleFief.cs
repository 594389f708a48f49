/*
 * Protobuf reply bundling a role's fief state, Coin and Num values, a Role and a HarvestConfig
 * reward, numbered from 1.
 */
using DataTable;
using ProtoBuf;

[ProtoContract]
public class GetRoleFief
{
    [ProtoMember(1)]
    public RoleFiefConfig RoleFief { get; set; }

    [ProtoMember(2)]
    public int Coin { get; set; }

    [ProtoMember(3 )]
    public int Num { get; set; }

    [ProtoMember(4)]
    public Role role { get; set; }

    [ProtoMember(5)]
    public HarvestConfig Reward { get; set; }
}
