/*
 * Displays one cell of the daily login reward grid. UpdateItemVO parses the config's reward
 * string. Update draws the VIP badge and sets the icon and size for the reward type. It also
 * builds showNum, the text the detail popup shows as the reward name, and keeps the hero or
 * fragment config for that popup's icon click. Update also sets the claimed tick, the gray tint
 * and the glow from the shared daily-login record dictionary, which the detail popup updates on a
 * claim.
 */
using UnityEngine;
using System.Linq;


public class LoginAwardItem : BaseItem
{
    /// <summary>
    /// Daily login reward config for this cell; cast from itemVO in both UpdateItemVO and Update.
    /// </summary>
    public DailyLoginRewardsConfig vo;
    
    public UILabel day;
    /// <summary>
    /// Glow shown only while the reward is claimable.
    /// </summary>
    public GameObject buff;
    public GameObject tick;
    public GameObject vip;
    
    public RewardGrid rewardGrid;

    /// <summary>
    /// Text such as "&lt;name&gt; x&lt;count&gt;" that the detail popup uses as its title and as
    /// the claimed-item label.
    /// </summary>
    public string showNum;
    private RewardForShow reward;
    /// <summary>
    /// Only filled for fragment and card rewards; the detail popup uses them to open a card page.
    /// </summary>
    public FragmentConfig fragmentConfig;
    public HeroConfig heroConfig;
    bool is_tick = false;


    public LoginAwardItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {

    }

    protected override void InitStatic()
    {
        base.InitStatic();
        day = mTrans.Find("day").GetComponent<UILabel>();
        vip = mTrans.Find("Vip").gameObject;
        tick = mTrans.Find("Get").gameObject;
        buff = mTrans.Find("AutoEfs_2").gameObject;
        // Wraps the cell's "Grid" child, which supplies the icon sprite, its background and
        // SetInfo.
        rewardGrid = new RewardGrid( mTrans.Find("Grid").gameObject);
        NGUITools.SetActive(buff, false);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as DailyLoginRewardsConfig;
        // The reward is parsed only here; Update reads this cached value, so a new reward string
        // takes effect only through UpdateItemVO.
        reward = UIDataManager.Instance.GetRewardFromString(vo.RewardSt);
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    { 
        // Resets the tint first so a recycled cell that showed a claimed reward does not stay
        // gray.
        rewardGrid.iconSprite.color = new Color32(255, 255, 255, 255);
        vo = itemVO as DailyLoginRewardsConfig;
        // A positive VipLevel shows the badge and a "Vip<level>" label; level 0 clears both.
        if (vo.VipLevel > 0)
        {
            day.text = "Vip" + vo.VipLevel;
            vip.SetActive(true);
        }
        else
        {
            day.text = string.Empty;
            vip.SetActive(false);
        }

        
       switch (reward.RewardType)
        {
            case RewardType.FragDic:
                // Only the first key and first value of the dictionary are shown.
                var name11 = reward.FragDic.Keys.ToList()[0];
                var num11 = reward.FragDic.Values.ToList()[0];
                fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(name11);

                rewardGrid.SetInfo(fragmentConfig, num11);

                // Fragment and card icons are forced to 95x95.
                rewardGrid.iconSprite.width = 95;
                rewardGrid.iconSprite.height = 95;

                

                showNum = name11 + Localization.Get("碎片") + " x" + num11;
                break;
            case RewardType.CardDic:
                // The card key holds a name and a tame id separated by an ASCII or full-width
                // comma, e.g. "Name,3" gives name "Name" and tameId 3; the key must contain at
                // least two parts.
                var cardparamter = reward.CardDic.Keys.ToList()[0].Split(new[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
                var name = cardparamter[0];
                var num = reward.CardDic.Values.ToList()[0];
                var tameId = System.Convert.ToInt32(cardparamter[1]);

               
                heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(name, tameId);

                rewardGrid.SetInfo(heroConfig, num);

                rewardGrid.iconSprite.width = 95;
                rewardGrid.iconSprite.height = 95;

                showNum = name + Localization.Get("卡牌") + " x" + num;
                break;
            // Stones, equipment and equipment fragments all take their name and count from
            // ZhuLingStoneList.
            case RewardType.ZhuLingStone:
                name11 = reward.ZhuLingStoneList.Keys.ToList()[0];
                num11 = reward.ZhuLingStoneList.Values.ToList()[0];
                rewardGrid.SetInfo(UIDataManager.Instance.GetZhuLingConfig(name11), num11);
                showNum = name11 + Localization.Get("灵石") + " x" + num11;
                break;
            case RewardType.Equip:

                name11 = reward.ZhuLingStoneList.Keys.ToList()[0];
                num11 = reward.ZhuLingStoneList.Values.ToList()[0];
                // The bool argument is false here and true for equipment fragments below.
                rewardGrid.SetInfo(DataReader.equipmentNameDic[name11], false, num11);
                showNum = name11 + Localization.Get("装备") + " x" + num11;
                break;

            case RewardType.EquipFrag:
                name11 = reward.ZhuLingStoneList.Keys.ToList()[0];
                num11 = reward.ZhuLingStoneList.Values.ToList()[0];
                rewardGrid.SetInfo(DataReader.equipmentNameDic[name11], true, num11);
                showNum = name11 + Localization.Get("装备碎片") + " x" + num11;
                break;
            case RewardType.Coin:
                // Currency-like rewards use a fixed sprite name and show only the amount.
                UITool.SetItemIcon(rewardGrid.iconSprite, "new_coin", rewardGrid.iconBg);
                rewardGrid.SetInfo(reward.Coin, string.Empty);
                showNum = reward.Coin.ToString() + Localization.Get("金币");
                break;
            case RewardType.Diamond:
                UITool.SetItemIcon(rewardGrid.iconSprite, "new_yuanbao", rewardGrid.iconBg);
                rewardGrid.SetInfo(reward.Diamond, string.Empty);
                showNum = reward.Diamond.ToString() + Localization.Get("元宝");
                break;
            case RewardType.Exp:
                UITool.SetItemIcon(rewardGrid.iconSprite, "task_Exp", rewardGrid.iconBg);
                rewardGrid.SetInfo(reward.Exp, string.Empty);
                showNum = reward.Exp.ToString() + Localization.Get("经验");
                break;
            case RewardType.Fatigue:
                UITool.SetItemIcon(rewardGrid.iconSprite, "tili", rewardGrid.iconBg);
                rewardGrid.SetInfo(reward.Fatigue, string.Empty);
                showNum = reward.Fatigue.ToString() + Localization.Get("体力");
                break;
            case RewardType.Point:
                UITool.SetItemIcon(rewardGrid.iconSprite, "frdpoint", rewardGrid.iconBg);
                rewardGrid.SetInfo(reward.Point, string.Empty);
                showNum = reward.Point.ToString() + Localization.Get("友情点");
                break;
            case RewardType.LiLian:
                UITool.SetItemIcon(rewardGrid.iconSprite, "lilianbi", rewardGrid.iconBg);
                rewardGrid.SetInfo(reward.LiLian, string.Empty);
                showNum = reward.LiLian.ToString() + Localization.Get("历练币");
                break;
            case RewardType.WinCount:
                UITool.SetItemIcon(rewardGrid.iconSprite, "shengdian", rewardGrid.iconBg);
                rewardGrid.SetInfo(reward.WinCount, string.Empty);
                showNum = reward.WinCount.ToString() + Localization.Get("胜点");
                break;
            
        }

        // The tick starts hidden and is turned on only for a claimed reward.
        tick.SetActive(false);

        var vos = int.Parse(vo._id);
        
        // The record dictionary is keyed by the numeric id; ids absent from it are drawn with no
        // glow and no tick.
        if(UIDataManager.Instance.roleDailyLoginRewRecordConfig.DailiyRewRecordsDic.ContainsKey(vos))
        {
            var type =  UIDataManager.Instance.roleDailyLoginRewRecordConfig.DailiyRewRecordsDic[vos] ;
            if (type == DailyRewardType.couldReward)
            {
                rewardGrid.iconSprite.color = new Color32(255, 255, 255, 255);
                NGUITools.SetActive(buff, true);
            }
            else if (type == DailyRewardType.Rewarded)
            {
                tick.SetActive(true);
                // Claimed rewards get a dark tint, the tick and no glow.
                rewardGrid.iconSprite.color = new Color32(54, 54, 54, 255);
                NGUITools.SetActive(buff, false);
            }
        }
        else
        {
            NGUITools.SetActive(buff, false);
        }

    }
}
