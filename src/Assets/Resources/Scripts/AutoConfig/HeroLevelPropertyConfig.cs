/*
 * Protobuf config entry HeroUpGradeConfig holding the HpDelt and AtkDelt integers.
 */
using ProtoBuf;



[ProtoContract]
public class HeroUpGradeConfig : ConfigBaseItem
{
	[ProtoMember(2)]
	public int HpDelt;
	[ProtoMember(3)]
	public int AtkDelt;
}
