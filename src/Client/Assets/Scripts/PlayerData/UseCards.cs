using PF;
using ProtoBuf;
using System.Collections.Generic;
using System;
using UnityEngine;

[ProtoContract]
public class UseCards
{
    /// <summary>
    /// 主卡  
    /// </summary>
    [ProtoMember(1)]
    public int MajorCard;
    /// <summary>
    /// 素材卡
    /// </summary>
    [ProtoMember(2)]
    public List<int> MaterialCards;
    /// <summary>
    /// 消耗的卡类型
    /// 0：吞噬卡牌
    /// 1：消耗物品
    /// </summary>
    [ProtoMember(3)]
    public int Type;
    public UseCards ()
    {
        // MaterialCards starts empty so a request carrying only a major card needs no null
        // handling.
        MaterialCards = new List<int> ();
    }
}
