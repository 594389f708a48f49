/*
 * Protobuf config for an NPC's dialog: a list of DialogConfig lines, each with a name, a message
 * and a card id.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class NpcDialogConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public List<DialogConfig> DialogList;

    public NpcDialogConfig()
    {
        // Creates the list up front, so code reading an entry with no dialog lines sees an empty
        // list rather than null.
        this.DialogList = new List<DialogConfig>();
    }
}

[ProtoContract]
public class DialogConfig
{
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public string Message;
    [ProtoMember(4)]
    public string Cardid;
}
