/*
 * Serializable refresh cooldown record: last refresh tick, wait length, count and price.
 */
using ProtoBuf;
[ProtoContract]
public class StrongEnemyCDConfig : ConfigBaseItem
{
    //最后刷新
    [ProtoMember(2)]
    public long LastRefurbishTick;
    //等待秒数
    [ProtoMember(3)]
    public int CDminute;
    //次数
    [ProtoMember(4)]
    public int Count;
    //消耗钻石数
    [ProtoMember(5)]
    public int CDPrice ;
}
