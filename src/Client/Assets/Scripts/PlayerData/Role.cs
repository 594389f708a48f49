using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// A player's role as the server sends it: its info, cards, fragments, equipment,
/// tasks and opened features. Other players (friends, rivals) come in the same form.
/// </summary>
[ProtoContract]
public class Role
{
    [ProtoMember(1)]
    public string _id;

    /// <summary>
    /// Nickname; a new role has the server's placeholder "未命名" until it is named.
    /// </summary>
    [ProtoMember(2)]
    public string Nick;

    /// <summary>
    /// true: male.
    /// </summary>
    [ProtoMember(3)]
    public bool Sex;

    [ProtoMember(4)]
    public RoleInfo RoleInfo;

    /// <summary>
    /// Cards in the bag.
    /// </summary>
    [ProtoMember(5)]
    public List<HeroSimpleConfig> Bag;

    [ProtoMember(6)]
    public List<FragmentSimpleConfig> Fragments;

    [ProtoMember(7)]
    public List<ZhuLingStoneConfig> ZhuLingStone;

    [ProtoMember(8)]
    public List<EquipmentBag> AllEquipment;

    [ProtoMember(9)]
    public List<EquipmentFragment> AllEquipmentFragment;

    /// <summary>
    /// Opened features: 1 newly opened (its guide still to show), 2 seen.
    /// </summary>
    [ProtoMember(10)]
    public Dictionary<LimitIdEum, int> LimitDic = new Dictionary<LimitIdEum, int>();

    [ProtoMember(11)]
    public RoleTaskConfig CurrTasks;

    [ProtoMember(12)]
    public RoleSevenTask SevenTask;

    [ProtoMember(13)]
    public List<RoleHolidayTask> HolidayTask;

    /// <summary>
    /// The arena line-up.
    /// </summary>
    [ProtoMember(14)]
    public FiefWaveConfig DefaultZhen;

    [ProtoMember(15)]
    public int jjcRank;

    [ProtoMember(16)]
    public int jjcScore;

    [ProtoMember(17)]
    public bool IsBuyFund;

    [ProtoMember(18)]
    public Dictionary<string, int> AllRewardList;

    /// <summary>
    /// Creation time in ticks.
    /// </summary>
    [ProtoMember(19)]
    public long CreateDate;

    /// <summary>
    /// Relation to the player: 0 self or stranger, 1 friend, 2 friend request sent.
    /// </summary>
    [ProtoMember(20)]
    public int relation;

    /// <summary>
    /// Takes off everything the card wears, so the pieces go back to the equipment bag.
    /// </summary>
    public void BackEquipment(HeroConfig card)
    {
        if (card == null)
        {
            return;
        }
        if (AllEquipment != null)
        {
            foreach (EquipmentBag item in AllEquipment)
            {
                if (item.UserCard == card)
                {
                    item.UserCard = null;
                }
            }
        }
        if (card.UseEquipment != null)
        {
            foreach (EquipmentBag item in card.UseEquipment.Values)
            {
                if (item != null)
                {
                    item.UserCard = null;
                }
            }
            card.UseEquipment.Clear();
        }
    }
}
