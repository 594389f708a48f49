/*
 * Plain, unserialized tally of rewards for display: integer amounts such as level, coin and
 * diamond, plus string-keyed count dictionaries for fragments, cards, stones, equipment and
 * equipment fragments, tagged with a RewardType.
 */
using System.Collections.Generic;


public class RewardForShow
{
    public int Level;
    public int Leadership;
    public int LvExp;
    public int Coin;
    public int LiLian;
    public int Diamond;
    public int Fatigue;
    public int Exp;
    public int WinCount;
    public int SP;
    public int Point;
    public int Shas;  //战力

    public Dictionary<string, int> FragDic;
    public Dictionary<string, int> CardDic;//卡牌数量。对于区分新卡牌比较好
    public Dictionary<string, int> ZhuLingStoneList;
    public Dictionary<string, int> EquipDic;
    public Dictionary<string, int> EquipFragDic;
    public RewardType RewardType;
    /// <summary>
    /// Creates every dictionary here, so callers can add counts without null checks; the integer
    /// totals start at zero.
    /// </summary>
    public RewardForShow()
    {
        this.FragDic = new Dictionary<string, int>();
        this.CardDic = new Dictionary<string, int>();
        ZhuLingStoneList = new Dictionary<string, int>();
        EquipDic = new Dictionary<string, int>();
        EquipFragDic = new Dictionary<string, int>();
    }

}
