/*
 * Serializable bottom-bar broadcast entry with a title, a coin name and content text.
 */
using ProtoBuf;
/// <summary>
/// 底栏广播配置
/// </summary>
[ProtoContract]
public class PublicNoticeConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Title { get; set; }

    [ProtoMember(3)]
    public string CoinName { get; set; }

    [ProtoMember(4)]
    public string Content { get; set; }
}
