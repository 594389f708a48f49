/*
 * Drives one reward cell that shows a hero, hero fragment, stone, equipment, equipment fragment or
 * plain amount. Every typed SetInfo overload first calls SetInfo(int, string). That call writes
 * the count, clears the tips label, hides the stars, resets the background, fragment tag and stone
 * overlays, shows the cell and sets rewardType to Money. The overload then optionally registers a
 * hover tip, overwrites rewardType and loads its icon. The hero and fragment overloads also fill
 * the five-sprite star row when the prefab has one.
 */
using UnityEngine;
using System.Collections.Generic;

//奖励格子
public class RewardGrid : BaseView
{
    public enum Type
    {
        Hero = 0,
        Fragment = 1,
        ZhuLingStone = 2,
        Equipment = 3,
        EquipmentFragment = 4,
        Money = 5,
    }

    public UISprite iconSprite;
    public UISprite iconBg; //卡背 or 装备背
    public RewardGrid.Type rewardType;

    UISprite partTag; //碎片标签
    UISprite stoneSprite;//诛灵石头子（有点多余）
    UILabel countLabel;
    UILabel tipsLabel;

    GameObject starGO; //武将有
    List<UISprite> starList;

    string countTip;//这个属性已废

    public RewardGrid(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        iconBg = mTrans.Find("IconBg").GetComponent<UISprite>();
        partTag = mTrans.Find("PartTag").GetComponent<UISprite>();
        stoneSprite = mTrans.Find("Stone").GetComponent<UISprite>();

        // Count, Tips and Stars are optional children; when one is absent its field stays null and
        // each later use checks for that.
        Transform temp = mTrans.Find("Count");
        if (temp != null)
            countLabel = temp.GetComponent<UILabel>();
        temp = mTrans.Find("Tips");
        if (temp != null)
            tipsLabel = temp.GetComponent<UILabel>();

        temp = mTrans.Find("Stars");
        starList = new List<UISprite>();
        if (temp != null)
        {
            starGO = temp.gameObject;
            // Star0 to Star4 start fully transparent; the hero and fragment overloads decide which
            // to reveal.
            for (int i = 0; i < 5; i++)
            {
                starList.Add(temp.Find("Star" + i).GetComponent<UISprite>());
                starList[i].alpha = 0;
            }
        }
    }

    /// <summary>
    /// 显示武将
    /// </summary>
    public void SetInfo(HeroConfig vo, int count = 0, bool addTips = true)
    {
        // Called first because it resets the fragment tag, stars and tips label; calling it later
        // would wipe what this overload sets.
        SetInfo(count);

        //是否添加Tips
        if (addTips)
            TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1, 370), TipsManger.Layer.NORMAL);

        //设置显示类型
        rewardType = Type.Hero;

        //加载UI
        UITool.SetCardIcon(iconSprite, iconBg, vo.Name, vo.LvData.Quality);

        //星级
        if (starGO != null)
        {
            starGO.SetActive(true);
            int quality = vo.LvData.Quality;
            // Each pair of quality levels maps to one star slot. Example: quality 6 with
            // MaxQuality 9 gives quality2 3 and max 5; slots 0 to 2 get star1, slot 3 gets star0
            // because 6 is even, and slot 4 gets stardesat because 4 < 5. With quality 5, slot 3
            // would get stardesat instead.
            int quality2 = (quality + 1) / 2;
            int max = (vo.MaxQuality + 1) / 2;
            if (starList != null)
            {
                starList[0].spriteName = "star1";
                starList[0].alpha = 1;
                // Slots not covered by the quality and at or beyond max are hidden, so MaxQuality
                // 5 (max 3) leaves at most slots 0 to 2 for lower qualities.
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1;
                    if (i < quality2)
                        starList[i].spriteName = "star1";
                    else if (i == quality2 && quality % 2 == 0)
                        starList[i].spriteName = "star0";
                    else if (i < max)
                        starList[i].spriteName = "stardesat";
                    else
                        starList[i].alpha = 0;
                }
            }
        }
    }

    /// <summary>
    /// 设置武将碎片
    /// </summary>
    /// <param name="vo"></param>
    /// <param name="count"></param>
    /// <param name="addTips"></param>
    public void SetInfo(FragmentConfig vo, int count = 0, bool addTips = true)
    {
        SetInfo(count);

        //是否添加Tips
        if (addTips)
            TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1, 370), TipsManger.Layer.NORMAL);

        //设置显示类型
        rewardType = Type.Fragment;

        // The fragment's CardsName picks the hero whose art and level data are used; when none is
        // found, the icon and stars are skipped and only a log line is written.
        var heroCard = UIDataManager.Instance.GetHeroBaseConfigByName(vo.CardsName);
        if (heroCard != null)//有时没找到
        {
            //加载UI
            HeroConfig temp = heroCard.CardsToSimple().GetHeroConfigFromSimple();
            temp.LvData = heroCard.GetLvDataByQuality(vo.Quality);
            UITool.SetCardIcon(iconSprite, iconBg, heroCard, temp.LvData.Quality);

            //星级
            if (starGO != null)
            {
                starGO.SetActive(true);
                int quality = temp.LvData.Quality;
                // This one name forces quality 9, which gives quality2 5 and so puts star1 in all
                // five slots.
                if (vo.Name == "万能碎片") quality = 9;
                int quality2 = (quality + 1) / 2;
                int max = (temp.MaxQuality + 1) / 2;
                starList[0].spriteName = "star1";
                starList[0].alpha = 1;
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1;
                    if (i < quality2)
                        starList[i].spriteName = "star1";
                    else if (i == quality2 && quality % 2 == 0)
                        starList[i].spriteName = "star0";
                    else if (i < max)
                        starList[i].spriteName = "stardesat";
                    else
                        starList[i].alpha = 0;
                }
            }
        }else{
             Log.Fenmetro("没有找到碎片数据，" + vo.CardsName);   
        }

        //是否是碎片
        partTag.alpha = 1;
    }

    /// <summary>
    /// 显示诛灵石
    /// </summary>
    public void SetInfo(ZhuLingStoneConfig vo, int count = 0, bool addTips = true)
    {
        SetInfo(count);
        //是否添加Tips
        if (addTips)
            TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1, 370), TipsManger.Layer.NORMAL);
        //设置显示类型
        rewardType = Type.ZhuLingStone;

        UITool.SetZhuLingStoneIcon(iconSprite, iconBg, vo);
    }

    /// <summary>
    /// 装备
    /// </summary>
    public void SetInfo(EquipmentConfig vo, bool isPart = false, int count = 0, bool addTips = true)
    {
        SetInfo(count);

        //是否添加Tips
        if (addTips)
            TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1, 370), TipsManger.Layer.NORMAL);

        //设置显示类型
        rewardType = isPart ? Type.EquipmentFragment : Type.Equipment;
        // Only prefabs without a count label use the tips label, for the part of the name from the
        // last '+'. For example, "Blade+3" shows "+3", and a name without '+' shows nothing. This
        // overrides the clearing done by SetInfo(count).
        if (countLabel == null && tipsLabel != null)
        {   //打造在物品上显示标签
            int index = vo.Name.LastIndexOf('+');
            tipsLabel.text = index == -1 ? string.Empty : vo.Name.Substring(index);
        }
        //加载UI
        UITool.SetEquipIcon(iconSprite, iconBg, vo);

        //是否是碎片
        if (isPart) partTag.alpha = 1;
    }

    //钻石&精力
    public void SetInfo(RewardType type, int count = 0)
    {
        SetInfo(count);

        // Types other than Diamond and Fatigue leave the icon unchanged, and rewardType stays
        // Money.
        switch (type)
        {
            case RewardType.Diamond:
                UITool.SetDiamondOrFatigueIcon(RewardType.Diamond, iconSprite, iconBg);
                break;
            case RewardType.Fatigue:
                UITool.SetDiamondOrFatigueIcon(RewardType.Fatigue, iconSprite, iconBg);
                break;
        }
    }

    //设置数值
    public void SetInfo(int count, string countTip = "")
    {
        if (countLabel != null)
        {
            // Counts of 10000 and above are shortened by integer division: 25000 shows "x25K" in
            // English and "x2万" otherwise, while 9999 shows "x9999". Zero or negative counts show
            // only countTip.
            if (count > 0)
            {
                if (Localization.language == "English")
                {
                    countLabel.text = countTip + (count >= 10000 ? string.Format("x{0}K", count / 1000) : string.Format("x{0}", count));
                }
                else
                {
                    countLabel.text = countTip + (count >= 10000 ? string.Format("x{0}万", count / 10000) : string.Format("x{0}", count));
                }
            }
            else
            {
                countLabel.text = countTip;
            }
        }

        if (tipsLabel != null)
            tipsLabel.text = "";

        if (starGO != null)
            starGO.SetActive(false);

        //重置参数
        iconBg.alpha = 1;
        partTag.alpha = 0;
        stoneSprite.alpha = 0;

        //显示
        Show();

        //更新类型
        rewardType = Type.Money;
    }

}
