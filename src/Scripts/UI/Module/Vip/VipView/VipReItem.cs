/*
 * Renders one recharge entry in the VIP shop: its name, a description picked from the player's
 * charge records, an icon, a recommend badge and a price drawn as up to four digit sprites.
 * InitStatic looks up child widgets once and leaves a field null when its child is missing.
 * UpdateItemVO stores the entry's ChargeConfig in vo, and Update redraws everything from vo
 * together with the shared UIDataManager charge record. Update does nothing until vo is set.
 */
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// VIP充值条目
/// </summary>
public class VipReItem : BaseItem
{
    /// <summary>
    /// Click callback exposed to the owner; nothing in this class invokes it.
    /// </summary>
    public StringDelegate onClickBtn;

    /// <summary>
    /// Entry data; null whenever the item was given something other than a ChargeConfig.
    /// </summary>
    public ChargeConfig vo;

    // 图标
    private UISprite iconSprite;
    //名称
    private UILabel name;

    /// <summary>
    /// content1 receives the description; content2 is looked up but never written here.
    /// </summary>
    private UILabel content1;
    private UILabel content2;

    /// <summary>
    /// Four digit sprites for the price, left to right: sprite1 is thousands, sprite4 is units, so
    /// the number is right-aligned on sprite4.
    /// </summary>
    private UISprite sprite1;
    private UISprite sprite2;
    private UISprite sprite3;
    private UISprite sprite4;

    /// <summary>
    /// Recommend badge, shown or hidden by vo.ShowType.
    /// </summary>
    private UISprite tuijian;
    private UILabel label;
    private UISprite labelUisprite;
    private UISprite SpriteYuan;

    private bool isLoading;

    /// <summary>
    /// Scratch values for the price split: nub holds the whole amount and num the current
    /// one-character digit string.
    /// </summary>
    private int nub;
    private string num = string.Empty;

    /**	充值礼包条目	*/

    public VipReItem(GameObject go, object itemVO) : base(go, itemVO)
    {
        toggleEnabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();

        // Each lookup is guarded, so a prefab missing a child only leaves that field null; note
        // Update later uses tuijian, labelUisprite, SpriteYuan and sprite1-4 without null checks,
        // so those children must exist.
        Transform tmpTrans = mTrans.Find("Spritebg/Icon");
        if (tmpTrans != null)
        {
            iconSprite = tmpTrans.GetComponent<UISprite>();
        }

        tmpTrans = mTrans.Find("Spritebg/Sprite/Label_name");
        if (tmpTrans != null)
        {
            name = tmpTrans.GetComponent<UILabel>();
        }

        tmpTrans = mTrans.Find("Spritebg/Sprite/Label1");
        if (tmpTrans != null)
        {
            content1 = tmpTrans.GetComponent<UILabel>();
        }

        tmpTrans = mTrans.Find("Spritebg/Sprite/Label2");
        if (tmpTrans != null)
        {
            content2 = tmpTrans.GetComponent<UILabel>();
        }

        tmpTrans = mTrans.Find("Spritebg/Sprite1");
        if (tmpTrans != null)
        {
            sprite1 = tmpTrans.GetComponent<UISprite>();
        }

        tmpTrans = mTrans.Find("Spritebg/Sprite2");
        if (tmpTrans != null)
        {
            sprite2 = tmpTrans.GetComponent<UISprite>();
        }

        tmpTrans = mTrans.Find("Spritebg/Sprite3");
        if (tmpTrans != null)
        {
            sprite3 = tmpTrans.GetComponent<UISprite>();
        }

        tmpTrans = mTrans.Find("Spritebg/Sprite4");
        if (tmpTrans != null)
        {
            sprite4 = tmpTrans.GetComponent<UISprite>();
        }

        tmpTrans = mTrans.Find("Spritebg/tuijian");
        if (tmpTrans != null)
        {
            tuijian = tmpTrans.GetComponent<UISprite>();
        }

        tmpTrans = mTrans.Find("Spritebg/Label");
        if (tmpTrans != null)
        {
            label = tmpTrans.GetComponent<UILabel>();
        }

        tmpTrans = mTrans.Find("Spritebg/LabelSprite");
        if (tmpTrans != null)
        {
            labelUisprite = tmpTrans.GetComponent<UISprite>();
        }

        tmpTrans = mTrans.Find("Spritebg/SpriteYuan");
        if (tmpTrans != null)
        {
            SpriteYuan = tmpTrans.GetComponent<UISprite>();
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The as-cast yields null for any other type, and Update then draws nothing.
        vo = itemVO as ChargeConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            if (name != null)
            {
                name.text = vo.Name;
            }

            if (content1 != null)
            {
                // Base text: FirstDes until the player has charged once, ItemInfo afterwards; the
                // two record checks below can then overwrite it, so their order matters.
                if (UIDataManager.Instance.roleChargeRecordConfig.IsCharge == false)
                {
                    content1.text = vo.FirstDes;
                }
                else
                {
                    content1.text = vo.ItemInfo;
                }

              
                    // Record "1" with RewardCounts above zero replaces the text for entry "1" with
                    // the days left, e.g. RewardCounts 12 gives "...剩余12天".
                    if (UIDataManager.Instance.roleChargeRecordConfig.ChargeRecordDic.ContainsKey("1"))
                    {
                        ChargeRecordConfig configVo = UIDataManager.Instance.roleChargeRecordConfig.ChargeRecordDic["1"];

                        if (vo._id == "1" && configVo.RewardCounts > 0)
                       {
                            content1.text = string.Format(Localization.Get("这个月已购买\n月卡特权剩余[CC0000]{0}[-]天"), configVo.RewardCounts);
                       }
                    }

                 //终身卡
                    if (UIDataManager.Instance.roleChargeRecordConfig.ChargeRecordDic.ContainsKey("2"))
                    {
                        ChargeRecordConfig configVo = UIDataManager.Instance.roleChargeRecordConfig.ChargeRecordDic["2"];

                        // Entry "2" switches to the fixed purchased text once its record shows at
                        // least one buy.
                        if (vo._id == "2" && configVo.BuyCounts >= 1)
                        {
                            content1.text = "每日赠送[63B8FF]200[-]元宝，终身有效终身卡和月卡效果可以叠加[CC0000](已购买)[-]";
                        }
                    }
            }

            // Icon sprite name is "C" followed by the item icon id.
            UITool.SetCardIcon(iconSprite, "C" + vo.ItemIco);

            // Only ShowType 0 and 1 are handled; any other value leaves the badge alpha as the
            // previous Update left it.
            if (vo.ShowType == 0)
            {
                tuijian.alpha = 0;
            }
            else if (vo.ShowType == 1)
            {
                tuijian.alpha = 1;
            }

            // All digit sprites are hidden first so a shorter price after a longer one leaves no
            // stale digits; a price of 10000 or more therefore shows no digits at all.
            labelUisprite.alpha = 0;
            SpriteYuan.alpha = 1;
            sprite1.alpha = 0;
            sprite2.alpha = 0;
            sprite4.alpha = 0;
            sprite3.alpha = 0;

            if (vo.money < 10)
            {
                // Single digit: only the units sprite is shown, named after the amount, e.g. 6
                // gives sprite4 "6".
                nub = vo.money;

                sprite4.alpha = 1;
                for (int i = 0; i < nub.ToString().Length; i++)
                {
                    sprite4.spriteName = nub.ToString();
                }
            }
            else if (vo.money < 100 && vo.money >= 10)
            {
                // Two digits: first character goes to sprite3, second to sprite4, e.g. 68 gives
                // "6" and "8".
                nub = vo.money;

                sprite4.alpha = 1;
                sprite3.alpha = 1;
                for (int i = 0; i < nub.ToString().Length; i++)
                {
                    num = nub.ToString().Substring(i, 1);
                    if (i == 0)
                    {
                        sprite3.spriteName = num.ToString();
                    }
                    else
                    {
                        sprite4.spriteName = num.ToString();
                    }
                }
            }
            else if (vo.money >= 100 && vo.money < 1000)
            {
                // Three digits: characters 0, 1, 2 map to sprite2, sprite3, sprite4, e.g. 328
                // gives "3", "2", "8".
                nub = vo.money;

                sprite4.alpha = 1;
                sprite3.alpha = 1;
                sprite2.alpha = 1;
                for (int i = 0; i < nub.ToString().Length; i++)
                {
                    num = nub.ToString().Substring(i, 1);
                    if (i == 0)
                    {
                        sprite2.spriteName = num.ToString();
                    }
                    else if (i == 1)
                    {
                        sprite3.spriteName = num.ToString();
                    }
                    else if (i == 2)
                    {
                        sprite4.spriteName = num.ToString();
                    }
                }
            }
            else if (vo.money >= 1000 && vo.money < 10000)
            {
                // Four digits fill sprite1 through sprite4 in order, e.g. 1998 gives "1", "9",
                // "9", "8".
                nub = vo.money;

                sprite4.alpha = 1;
                sprite3.alpha = 1;
                sprite2.alpha = 1;
                sprite1.alpha = 1;
                for (int i = 0; i < nub.ToString().Length; i++)
                {
                    num = nub.ToString().Substring(i, 1);
                    if (i == 0)
                    {
                        sprite1.spriteName = num.ToString();
                    }
                    else if (i == 1)
                    {
                        sprite2.spriteName = num.ToString();
                    }
                    else if (i == 2)
                    {
                        sprite3.spriteName = num.ToString();
                    }
                    else if (i == 3)
                    {
                        sprite4.spriteName = num.ToString();
                    }
                }
            }
        }
    }
}
