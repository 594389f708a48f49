/*
 * Protobuf record for a gift: name, content, description, a price, a discount price and a
 * BuyFatigue amount, numbered from 2.
 */
using ProtoBuf;
using DataTable;

[ProtoContract]//protobuf 特性
public class VIPGiftConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;

    [ProtoMember(3)]
    public string Content;

    [ProtoMember(4)]
    public int Prices;

    [ProtoMember(5)]
    public int DiscountPrice;

    [ProtoMember(6)]
    public int BuyFatigue;

    [ProtoMember(7)]
    public string Description;
}
