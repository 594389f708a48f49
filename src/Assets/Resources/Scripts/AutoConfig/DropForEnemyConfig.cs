/*
 * Protobuf config entry carrying one display string for an enemy drop.
 */
using ProtoBuf;

[ProtoContract]
public class DropForEnemyConfig : ConfigBaseItem
{
	/// <summary>
	/// 用于显示的字段，格式统一
	/// </summary>
	[ProtoMember(2)]
	public string DropStForShow;
}
