/*
 * Shows one reward batch as a row: a batch number drawn with digit sprites, coin and experience
 * labels, and five icon cells. DropRewardItem parses its string item value into a RewardForShow
 * through UIDataManager. Its Update pushes the fields into the labels and calls SetReward, which
 * lays cards, fragments, zhuling stones, equipment and equipment fragments into the cells in that
 * fixed order. Each DropAwardGrid wraps one cell: it sets the icon and frame for the given config
 * type, registers a tooltip, and toggles a part tag overlay.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// One icon cell. The Icon, PartTag and Stone children are required; Num is optional.
/// </summary>
public class DropAwardGrid :BaseView{
    
    UISprite iconSprite;//卡图标
    UISprite iconBg;//卡边框
    UISprite partTag;
    UISprite stoneSprite;
    UILabel numLabel;

    public DropAwardGrid(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        iconBg = mTrans.GetComponent<UISprite>();
        partTag = mTrans.Find("PartTag").GetComponent<UISprite>();
        stoneSprite = mTrans.Find("Stone").GetComponent<UISprite>();
        // Some cells have no Num child; numLabel then stays null and SetNum does nothing.
        Transform numTrans = mTrans.Find("Num");
        if(numTrans!=null)
        {
            numLabel = numTrans.GetComponent<UILabel>();
        }
    }

    public void SetNum(int num)
    {
        if (numLabel != null)
        {
            // Counts of 1 or less show nothing; a count of 3 shows as x3.
            numLabel.text = num <= 1 ? string.Empty : "x" + num;
        }
    }

    /// <summary>
    /// Every SetVO overload registers a tooltip at the same offset and hides the stone overlay. The
    /// part tag is shown only for fragments, or for equipment when isPart is true.
    /// </summary>
    public void SetVO(HeroConfig vo)
    {
        TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1f, 370f, 0f),TipsManger.Layer.NORMAL);
        UITool.SetCardIcon(iconSprite, iconBg, vo.Name, vo.LvData.Quality);
        partTag.alpha = 0f;
        stoneSprite.alpha = 0f;
    }

    public void SetVO(FragmentConfig vo)
    {
        TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1f, 370f, 0f),TipsManger.Layer.NORMAL);
        // A fragment's icon comes from the card it belongs to, using that card's LvData entry with
        // the fragment's quality.
        CardsConfig CardsToSimple = UIDataManager.Instance.GetHeroBaseConfigByName(vo.CardsName);
        if (CardsToSimple != null)
        { 
            var cp = CardsToSimple.LvData.Find(o => o.Quality == vo.Quality);
            UITool.SetCardIcon(iconSprite, iconBg, CardsToSimple, cp.Quality);
        }
        else
        {
            // When the card is unknown the icon keeps what it showed before, and only a log line
            // is written.
            Log.Wsy("没有找到碎片数据，" + vo.CardsName);
        }
            
        partTag.alpha = 1f;
        stoneSprite.alpha = 0f;
    }

    public void SetVO(ZhuLingStoneConfig vo)
    {
        TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1f, 370f, 0f),TipsManger.Layer.NORMAL);
        UITool.SetZhuLingStoneIcon(iconSprite, iconBg, vo);
        partTag.alpha = 0f;
        stoneSprite.alpha = 0f;
    }

    public void SetVO(EquipmentConfig vo, bool isPart = false)
    {
        TipsManger.Instance.RegisterTips(cachedGO, vo, new Vector3(1f, 370f, 0f),TipsManger.Layer.NORMAL);
        UITool.SetEquipIcon(iconSprite, iconBg, vo);
        partTag.alpha = (isPart ? 1 : 0);
        stoneSprite.alpha =  0f;

    }
};

public class DropRewardItem: BaseItem {

    /// <summary>
    /// Fixed number of cells; entries beyond five in total across all categories are not shown.
    /// </summary>
    const int awardGridNum = 5;//显示奖品的格子数
    /// <summary>
    /// First digit of the batch number; titleNum2 holds the second digit when there is one.
    /// </summary>
    UISprite titleNum;//第几批
    UISprite titleNum2;//第几批
    UISprite ExpSp;//spirite in exp label
    UILabel coinLabel;
    UILabel expLabel;
    DropAwardGrid[] awardGridList;
    RewardForShow vo;
    int Myindex = 0;
    public DropRewardItem(GameObject go, object itemVO = null) : base(go, itemVO) {

    }

    protected override void InitStatic()
    {
        base.InitStatic();
        // The title digits, coin and exp children are each optional. Their fields stay null when a
        // child is absent, and Update skips them.
        Transform trans = mTrans.Find("Title/Sprite_Num");
        if (trans != null)
        {
            titleNum = trans.GetComponent<UISprite>();
        }
        trans = mTrans.Find("Title/Sprite_Num2");
        if (trans != null)
        {
            titleNum2 = trans.GetComponent<UISprite>();
        }
        trans = mTrans.Find("Coin");
        if (trans != null)
        {
            coinLabel = trans.GetComponent<UILabel>();
        }
        trans = mTrans.Find("Exp");
        if (trans != null)
        {
            expLabel = trans.GetComponent<UILabel>();
            // Whenever Exp exists it must have a Sprite child.
            ExpSp = trans.Find("Sprite").GetComponent<UISprite>();
        }

        DropAwardGrid grid = null;
        GameObject awardGO = null;
        Vector3 gridSrtPos = Vector3.zero;
        awardGridList = new DropAwardGrid[awardGridNum];
        for (int i = 0; i < awardGridNum; i++)
        {
            // The first pass wraps the existing Award object and records its position. Later
            // passes clone it under the same parent, spaced 105 units along x, so cell 3 sits 315
            // units to the right of cell 0.
            if (awardGO == null)
            {
                awardGO = mTrans.Find("Award").gameObject;
                grid = new DropAwardGrid(awardGO);
                gridSrtPos = awardGO.transform.localPosition;
            }
            else
            {
                GameObject newAwardGO = GameObject.Instantiate(awardGO) as GameObject;
                UITool.AddChild(newAwardGO, awardGO.transform.parent.gameObject);
                newAwardGO.transform.localPosition = gridSrtPos + new Vector3(i * 105, 0, 0);
                grid = new DropAwardGrid(newAwardGO);
            }
            awardGridList[i] = grid;
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The item value must be a reward string; it is parsed here and kept in vo for Update.
        vo = UIDataManager.Instance.GetRewardFromString((string)itemVO);
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {

        if (vo != null)
        {
            if (expLabel != null)
            {
                // Experience takes precedence over SP. When neither is positive the label reads 0
                // and the sprite keeps its previous name.
                if (vo.Exp > 0)
                {
                    expLabel.text = vo.Exp.ToString();
                    ExpSp.spriteName = "EXP2";
                }
                else
                    if (vo.SP > 0)
                    {
                        expLabel.text = vo.SP.ToString();
                        ExpSp.spriteName = "tianfudian";
                    }
                    else
                        expLabel.text = "0";
            }

            if (coinLabel != null)
            {
                coinLabel.text = vo.Coin.ToString();
            }
            if (titleNum != null)
            {
                // The batch number is voIndex + 1, drawn digit by digit. Example: voIndex 9 gives
                // 10, so titleNum shows the 1 sprite and titleNum2 the 0 sprite; voIndex 4 gives 5
                // on titleNum and clears titleNum2.
                if (voIndex > 8)
                {
                    titleNum.spriteName = "lianxIcon" + (voIndex + 1).ToString().Substring(0, 1);
                    if (titleNum2 != null)
                    {
                        titleNum2.spriteName = "lianxIcon" + (voIndex + 1).ToString().Substring(1, 1);
                    }
                }
                else
                {
                    titleNum.spriteName = "lianxIcon" + (voIndex + 1);
                    if (titleNum2 != null)
                    {
                        titleNum2.spriteName = string.Empty;
                    }
                }

            }
            SetReward(vo);
        }
    }

    /// <summary>
    /// Each category's Keys and Values lists come from the same unmodified dictionary, so position
    /// k in both lists refers to one entry. Cells are filled using running offsets. With 2 cards, 1
    /// fragment and 3 stones: cells 0-1 get cards, cell 2 the fragment, cells 3-4 the first two
    /// stones, and the third stone is not shown. Unused cells are hidden.
    /// </summary>
    public void SetReward(RewardForShow reward)
    {
        var cardNames = reward.CardDic.Keys.ToList();
        var cardNums = reward.CardDic.Values.ToList();
        var fragNames = reward.FragDic.Keys.ToList();
        var fragNums = reward.FragDic.Values.ToList();
        var zhuLingNames = reward.ZhuLingStoneList.Keys.ToList();
        var zhuLingNums = reward.ZhuLingStoneList.Values.ToList();
        //装备
        var equipNames = reward.EquipDic.Keys.ToList();
        var equipNums = reward.EquipDic.Values.ToList();
        //装备碎片
        var equipPartNames = reward.EquipFragDic.Keys.ToList();
        var equipPartNums = reward.EquipFragDic.Values.ToList();
        int cardNums1 = cardNames.Count;
        int fragNums1 = fragNames.Count;
        int zhuLingNums1 = zhuLingNames.Count;
        int equipNums1 = equipNames.Count;
        int equipPartNums1 = equipPartNames.Count;

        int Myindex = 0;
        for (int i = 0; i < awardGridNum; i++)
        {
            DropAwardGrid grid = awardGridList[i];
            if (i < cardNums1)
            {
                Myindex = i;
                // A card key may carry extra parts after an ASCII or full-width comma; only the
                // first part is used as the card name.
                var nameStringArr = cardNames[Myindex].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
                // The card is rebuilt through its simple form to get a HeroConfig the cell can
                // display.
                HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(nameStringArr[0]).CardsToSimple().GetHeroConfigFromSimple(true);
                grid.Show(true);
                grid.SetVO(card);
                grid.SetNum(cardNums[Myindex]);
            }
            else if (i < cardNums1 + fragNums1)
            {
                Myindex = i - cardNums1;
                FragmentConfig frag = UIDataManager.Instance.GetFragmentConfigByName(fragNames[Myindex]);
                grid.Show(true);
                grid.SetVO(frag);
                grid.SetNum(fragNums[Myindex]);
            }
            else if (i < cardNums1 + fragNums1 + zhuLingNums1)
            {
                Myindex = i - cardNums1 - fragNums1;
                ZhuLingStoneConfig zhuLing = UIDataManager.Instance.GetZhuLingConfig(zhuLingNames[Myindex]);
                grid.Show(true);
                grid.SetVO(zhuLing);
                grid.SetNum(zhuLingNums[Myindex]);
            }
            else if (i < cardNums1 + fragNums1 + zhuLingNums1 + equipNums1)
            {
                Myindex = i - cardNums1 - fragNums1 - zhuLingNums1;
                // Equipment names must be keys of DataReader.equipmentNameDic; its indexer throws
                // KeyNotFoundException for a missing name.
                EquipmentConfig ec = DataReader.equipmentNameDic[equipNames[Myindex]];
                grid.Show(true);
                grid.SetVO(ec);
                grid.SetNum(equipNums[Myindex]);
            }
            else if (i < cardNums1 + fragNums1 + zhuLingNums1 + equipNums1 + equipPartNums1)
            {
                Myindex = i - cardNums1 - fragNums1 - zhuLingNums1 - equipNums1;
                EquipmentConfig ec = DataReader.equipmentNameDic[equipPartNames[Myindex]];
                grid.Show(true);
                // Equipment fragments reuse the equipment icon, with the part tag shown.
                grid.SetVO(ec,true);
                grid.SetNum(equipPartNums[Myindex]);
            }
            else
            {
                grid.Show(false);
            }


        }
    }

   
}
