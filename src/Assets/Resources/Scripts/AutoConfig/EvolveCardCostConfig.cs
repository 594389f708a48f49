/*
 * Protobuf config entry holding a single coin amount, Coin.
 */
using ProtoBuf;

[ProtoContract]
public class EvolveCardCostConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Coin;
}
