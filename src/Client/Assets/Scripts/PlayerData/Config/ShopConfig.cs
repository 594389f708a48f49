/*
 * Describes a shop entry whose price depends on how often the player has bought it. currPrice
 * reads the purchase count for this entry's type from the role's BuyTimesRecordsDic and passes it
 * to GetCostByTimes, which finds the matching range in priceSt. effect and effectValue split GitSt
 * into a name and a number.
 */
using System;
using PF;
using ProtoBuf;

[ProtoContract]
public class ShopConfig : ConfigBaseItem
{

    [ProtoMember(2)]
    public string name;
    [ProtoMember(3)]
    public string GitSt;
    [ProtoMember(4)]
    public string desc;
    [ProtoMember(5)]
    public string priceSt;

    /// <summary>
    /// 获取当前购买次数价格
    /// </summary>
    public int currPrice
    {
        get
        {

            // _id must be the name of a BuyShopItemType value, or Enum.Parse throws.
            BuyShopItemType type = (BuyShopItemType)Enum.Parse(typeof(BuyShopItemType), _id);
            // With no record yet, the price is looked up for a count of 1.
            if (UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic.ContainsKey(type))
            {
                //获取当前购买过几次
                int Currjjc = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[type].CurrentTime;
                return GetCostByTimes(Currjjc);
            }
            else //默认值为第1次
                return GetCostByTimes(1);
        }
    }

    /// <summary>
    /// 通过购买次数获取价格
    /// </summary>
    /// <param name="buynum"></param>
    /// <returns></returns>
    public int GetCostByTimes(int buynum)
    {
        //[(1,1,20),(2,2,30),(3,4,40),(5,9,50),(10,14,50),(15,19,50),(20,29,50)]
        string[] path = priceSt.Split(new string[] { "[(", "),(", ")]", "[（", "）]", "），（" }, StringSplitOptions.RemoveEmptyEntries);//将字符串进行截取。
        // Each tuple is (start, end, price), and the first one whose range holds buynum + 1 wins.
        // With the ranges above, buynum 3 gives 4, which falls in (3,4,40), so the price is 40.
        // Both ASCII and full-width brackets and commas are accepted.
        foreach (var p in path)
        {
            string[] vector = p.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            ///判断 buynum+1 是否在第一个值与第二个值之间
            int startValue = System.Convert.ToInt32(vector[0]);
            int endValue = System.Convert.ToInt32(vector[1]);
            int priceValue = System.Convert.ToInt32(vector[2]);

            // Negative counts are treated as 0, so they match the range containing 1.
            if (buynum < 0)
            {
                buynum = 0;
            }
            if ((buynum + 1) >= startValue && (buynum + 1) <= endValue)
            {
                return priceValue;
            }
        }
        // A count beyond every range throws instead of returning a price.
        throw new Exception("购买次数不在范围内：" + buynum + 1);//如果大于最大次数退出
    }

    /// <summary>
    /// 购买效果
    /// </summary>
    public string effect
    {
        get
        {

            if (!string.IsNullOrEmpty(GitSt))
            {
                // GitSt is split on ASCII or full-width parentheses, so "X(5)" yields effect "X"
                // and effectValue 5.
                string[] path = GitSt.Split(new string[] { "(", ")", "（", "）" }, StringSplitOptions.RemoveEmptyEntries);
                return path[0];
            }
            return null;
        }
    }

    /// <summary>
    /// 购买效果的 值
    /// </summary>
    public int effectValue
    {
        get
        {
            if (!string.IsNullOrEmpty(GitSt))
            {
                string[] path = GitSt.Split(new string[] { "(", ")", "（", "）" }, StringSplitOptions.RemoveEmptyEntries);
                return Convert.ToInt32(path[1]);
            }
            return 0;
        }
    }


    public ShopConfig() { }
}
