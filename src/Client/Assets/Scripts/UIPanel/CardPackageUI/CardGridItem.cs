/*
 * Binds a HeroConfig to one card cell in a grid. InitStatic looks up the child widgets once, by
 * paths relative to mTrans, and any child that is absent leaves its field unset, so Update checks
 * each widget before touching it. UpdateItemVO casts the item object into vo. Update then fills
 * the cell from vo: name, level, job icon, stars, portrait, lock, tips marker, and a bottom label
 * whose content depends on vo.sortType. When vo is null, Update clears or hides the same widgets
 * instead. Some sort modes call changeExpeiceShow, which only in the experience game mode replaces
 * that label with an HP bar or a fallen state taken from the first list in
 * DataSource.LilianCardInfoConfig.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 卡片点击Vo
/// </summary>
public class CardGridItem : BaseItem
{
    /// <summary>
    /// 英雄配置
    /// </summary>
    public HeroConfig vo;
    private UILabel name;
    /// <summary>
    /// 卡片等级等
    /// </summary>
    private UILabel m_level;
    /// <summary>
    /// 领导力
    /// </summary>
    private UILabel leader;


    private UILabel leader2;
    /// <summary>
    /// 要显示的细节部分
    /// </summary>
    private GameObject detials;
    private UILabel LV;
    private UILabel LD;
    
    /// <summary>
    /// 星星
    /// </summary>
    private List<UISprite> starList;
    private UISprite iconSprite;
    private UISprite lockSprite;
    private UISprite labelBg;
    private UISprite zhulingSprite;
    private UISprite zhulingBg;
    private UISprite TipsSp;
    private UISprite jobSprite;//职业
    private UILabel level;
    private UILabel DieLab;
    private UILabel stateLabel;
    public GameObject guide;
    private UISprite line1;
    private UISprite line2;
    /// <summary>
    /// IconBg
    /// </summary>
    public UISprite iconBg;
    /// <summary>
    /// 加号
    /// </summary>
    public GameObject plus;

    /// <summary>
    /// HP
    /// </summary>
    public GameObject hp;
    public UISprite hpSp;

    public UISprite yizhenwang;
    public GameObject SelectObj;

    public UISprite zhulingspriteName;
	/// <summary>
	/// The base constructor runs first with the GameObject and item object, and only afterwards is
	/// toggleEnabled turned off for this cell.
	/// </summary>
	public CardGridItem(GameObject go, object itemVO = null) : base(go, itemVO)
    {
        toggleEnabled = false;
    }

    /// <summary>
    /// Each widget is found by a path relative to mTrans. When a lookup returns null the matching
    /// private field stays null, and later code reads that as "this prefab has no such widget". The
    /// public fields keep whatever value they had before.
    /// </summary>
    protected override void InitStatic()
    {
        base.InitStatic();
        Transform temp = null;
        temp = mTrans.Find("Icon");
        if (temp != null) iconSprite = temp.GetComponent<UISprite>();
        temp = mTrans.Find("Label");
        if (temp != null)
            stateLabel = temp.GetComponent<UILabel>();

        temp = mTrans.Find("LabelBg");
        if (temp != null)
            labelBg = temp.GetComponent<UISprite>();
        temp = mTrans.Find("zhulingSprite");
        if (temp != null)
            zhulingspriteName = temp.GetComponent<UISprite>();

        temp = mTrans.Find("Level");
        if (temp != null)
            level = temp.GetComponent<UILabel>();
        temp = mTrans.Find("DieLab");
        if (temp != null)
            DieLab = temp.GetComponent<UILabel>();
        //职业
        temp = mTrans.Find("Sprite_Job");
        if (temp != null)
            jobSprite = temp.GetComponent<UISprite>();
        temp = mTrans.Find("IconBg");
        if (temp != null)
            iconBg = temp.GetComponent<UISprite>();
        temp = mTrans.Find("Sprite_Zhuling");
        if (temp != null)
            zhulingSprite = temp.GetComponent<UISprite>();
        temp = mTrans.Find("ZhulingBg");
        if (temp != null)
            zhulingBg = temp.GetComponent<UISprite>();
        temp = mTrans.Find("Sprite_Lock");
        if (temp != null)
            lockSprite = temp.GetComponent<UISprite>();
        temp = mTrans.Find("Detials/Item3/LD");
        if (temp != null)
            LD = temp.GetComponent<UILabel>();
        temp = mTrans.Find("Detials/Guide");
        if (temp != null)
            guide = temp.gameObject;

        temp = mTrans.Find("yizhenwang");
        if (temp != null)
        {
            yizhenwang = temp.GetComponent<UISprite>();
        }

        temp = mTrans.Find("Detials/Item1/Sprite");
        if (temp != null)
            line1 = temp.GetComponent<UISprite>();
        temp = mTrans.Find("Detials/Item3/Sprite");
        if (temp != null)
            line2 = temp.GetComponent<UISprite>();
        temp = mTrans.Find("Detials/Item1/LV");
        if (temp != null)
            LV = temp.GetComponent<UILabel>();
        temp = mTrans.Find("Detials/Item1/Name");
        if (temp != null)
            name = temp.GetComponent<UILabel>();
        temp = mTrans.Find("Detials/Item1/Level");
        if (temp != null)
            m_level = temp.GetComponent<UILabel>();
        temp = mTrans.Find("Detials/Item2");
        if (temp != null)
        {
            // The list is only built when Detials/Item2 exists, and it then expects exactly five
            // children named Star0 to Star4. Update indexes all five directly.
            starList = new List<UISprite>();
            for (int i = 0; i < 5; i++)
            {
                starList.Add(temp.Find("Star" + i).GetComponent<UISprite>());
            }
        }
        temp = mTrans.Find("Detials/Item3/Leader");
        if (temp != null)
            leader = temp.GetComponent<UILabel>();
        temp = mTrans.Find("Leader2");
        if (temp != null)
            leader2 = temp.GetComponent<UILabel>();
        temp = mTrans.Find("Detials");
        if (temp != null)
            detials = mTrans.gameObject;
        temp = mTrans.Find("plus");
        if (temp != null)
            plus = temp.gameObject;
        temp = mTrans.Find("Hp");
        if (temp != null)
        {
            hp = temp.gameObject;
            // The Hp child holds a nested Hp sprite whose fillAmount changeExpeiceShow later uses
            // as the HP bar.
            hpSp = temp.Find("Hp").GetComponent<UISprite>();
        }
        //布阵提示
        temp = mTrans.Find("TipsSp");
        if (temp != null)
        {
            TipsSp = temp.GetComponent<UISprite>();
            // The placement tips marker starts fully transparent. Update turns it on only when the
            // card has equipment or an evolve material.
            TipsSp.alpha = 0f;
        }
        
        temp = mTrans.Find("SelectObj");
        if (temp != null)
        {
            SelectObj = temp.gameObject;
        }
    }
    protected override void UpdateItemVO(object itemVO)
    {
        // The as cast gives null for any object that is not a HeroConfig, so such an item takes
        // the cleared branch of Update. vo is set before the base call, so the new value is
        // already in place while that call runs.
        vo = itemVO as HeroConfig;
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            // LvData is read without a null check. All quality and leadership values below come
            // from it.
            CardsQualityDataConfig LevelData = vo.LvData;
            if (name != null)
            {
                name.text = vo.EnglishName.ToString();
            }
            if (LV != null)
            {
                LV.text = "Lv.";
            }
            if (m_level != null)
            {
                m_level.text = vo.Level.ToString();
            }
            //职业
            if (jobSprite != null)
            {
                jobSprite.alpha = 1f;
                jobSprite.spriteName = "jobShort" + vo.Character;
            }
            if (leader != null)
            {
                // The leadership values 999 and 998 mark the special cards labelled, through
                // localization keys, as experience cards and gold cards. For these the label shows
                // a red BBCode-tagged name ([ff0000] … [-]) and no combat power. Any other value
                // shows the localized combat-power caption with HeroFightNum.
                if (LevelData.Leadership == 999)
                {
                    LD.text = "[ff0000]" + Localization.Get("经验卡") + "[-]";
                    leader.text = string.Empty;
                }
                else if (LevelData.Leadership == 998)
                {
                    LD.text = "[ff0000]" + Localization.Get("金币卡") + "[-]";
                    leader.text = string.Empty;
                }
                else
                {
                    LD.text = Localization.Get("战力");
                    leader.text = vo.HeroFightNum().ToString();
                }
            }
            int star = 0;
            star = LevelData.Quality;
            // Every two quality steps make one star. For example, Quality 5 gives num 3 and
            // Quality 4 gives num 2, and MaxQuality 10 gives maxNum 5.
            int num = (star + 1) / 2;
            int maxNum = (vo.MaxQuality + 1) / 2;
            if (starList != null)
            {
                // Star 0 always shows star1, even at Quality 0, so the loop starts at index 1.
                starList[0].spriteName = "star1";
                starList[0].alpha = 1f;
                // Example with Quality 4 and MaxQuality 8, which gives num 2 and maxNum 4. Star 1
                // is star1. Star 2 is star0 because it equals num and the quality is even. Star 3
                // is stardesat. Star 4 is hidden. With Quality 5 the parity test fails, so star 2
                // falls through to stardesat.
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1f;
                    if (i < num)
                    {
                        starList[i].spriteName = "star1";
                    }
                    else if (i == num && star % 2 == 0)
                    {
                        starList[i].spriteName = "star0";
                    }
                    else if (i < maxNum)
                    {
                        starList[i].spriteName = "stardesat";
                    }
                    else
                    {
                        starList[i].alpha = 0;
                    }
                }
            }
            UITool.SetCardIcon(iconSprite, iconBg, vo.Name, vo.LvData.Quality, zhulingspriteName, vo.ZhuLingLevel,
zhulingBg, zhulingSprite);
            if (iconSprite != null)
            {
                // A card flagged isUsed gets a dark grey tint on its portrait, and every other
                // card is reset to white. This line changes only the colour, so the alpha the
                // cleared branch set to 0 is left as it is.
                iconSprite.color = vo.isUsed ? new Color(0.3f, 0.3f, 0.3f, 1) : Color.white;
            }
            if (zhulingBg != null)
            {
                zhulingBg.alpha = 1f;
            }
            if (zhulingSprite != null)
            {
                zhulingSprite.alpha = 1f;
            }
            if (leader2 != null)
            {
                leader2.text = LevelData.Leadership.ToString();
            }
            if (level != null)
            {
                // The colour and the HP bar are reset before the switch. Sort modes that never
                // call changeExpeiceShow therefore leave the bar hidden and the text white.
                level.color = Color.white;
                if (hp != null)
                {
                    hp.SetActive(false);
                }
                switch (vo.sortType)
                {
                    case HeroCardSortType.Attack:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            // The check against 900 leaves out the 998 and 999 special cards,
                            // whose leadership is not a real cost, so their label stays empty.
                            if (LevelData.Leadership < 900)
                            {
                                level.text = Localization.Get("领导力") + LevelData.Leadership;
                                // changeExpeiceShow runs after the text is set here. In experience
                                // mode its fallen text or empty text replaces the leadership text.
                                changeExpeiceShow();
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Attack2:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            if (LevelData.Leadership < 900)
                            {
                                level.text = Localization.Get("领导力") + LevelData.Leadership;
                                changeExpeiceShow();
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Career:
                        // Clamp keeps the index inside JobSign. For example, Character 7 with five
                        // entries shows entry 4, and a negative value shows entry 0.
                        level.text = Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
                        break;
                    case HeroCardSortType.CollectTime:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            if (LevelData.Leadership < 900)
                            {
                                level.text = Localization.Get("领导力") + LevelData.Leadership;
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Country:
                        // Country values start at 1, so one is subtracted before clamping. Country
                        // 0 and Country 1 both show entry 0.
                        level.text = Language.CountrySign[Mathf.Clamp((vo.Country - 1), 0, Language.CountrySign.Length - 1)];
                        break;
                    case HeroCardSortType.Quality:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            if (LevelData.Leadership < 900)
                            {
                                level.text = Localization.Get("领导力") + LevelData.Leadership;
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Hp:
                        level.text = "HP" + vo.GetHpData();
                        break;
                    case HeroCardSortType.Level:
                        level.text = "Lv." + vo.Level;
                        break;
                    case HeroCardSortType.Leader:
                        if (LevelData.Leadership < 900)
                        {
                            level.text = Localization.Get("领导力") + LevelData.Leadership;
                            // Cards whose tips equal the localized already-deployed text stay
                            // white. For other cards the label turns red when their cost plus the
                            // current deployed total is more than the role's leadership. For
                            // example, 12 + 40 against 50 turns it red, and 10 + 40 keeps it
                            // white.
                            if (vo.tips != Localization.Get("已上阵"))
                            {
                                level.color = (LevelData.Leadership + DataSource.LeaderValueCurrent) <= UIDataManager.Instance.role.RoleInfo.Leadership ? Color.white : Color.red;
                            }
                            else
                            {
                                level.color = Color.white;
                            }
                            changeExpeiceShow();
                        }
                        else
                        {
                            level.text = string.Empty;
                        }
                        break;
                    case HeroCardSortType.Upload:
                        // changeExpeiceShow runs before the text is set here. The Lv. or
                        // combat-power text written next replaces its text, but the red colour and
                        // the HP bar state it set remain.
                        changeExpeiceShow();
                        level.text = "Lv." + vo.Level;
                        break;
                    case HeroCardSortType.Fight:
                        changeExpeiceShow();
                        level.text = Localization.Get("战力") + vo.HeroFightNum();
                        break;
                    default:
                        break;
                }
                if (labelBg != null)
                {
                    // The label background is visible only while the label has text. This covers
                    // every sort mode, including the ones that leave the text empty.
                    labelBg.alpha = string.IsNullOrEmpty(level.text) ? 0 : 1;
                }
                if (stateLabel != null)
                {
                    stateLabel.text = vo.tips;
                }
                if (lockSprite != null)
                {
                    lockSprite.alpha = vo.Locked ? 1 : 0;
                }
                if (TipsSp != null)
                {
                    // The marker is lit when the card has equipment. Otherwise it is lit when
                    // FindEvolveMaterial returns a HeroConfig. The out string it returns is not
                    // read here.
                    bool flag = false;
                    if (UIDataManager.Instance.CardHasEquip(vo))
                    {
                        flag = true;
                    }
                    else
                    {
                        string needIds;
                        HeroConfig needHeroConfig = UITool.FindEvolveMaterial(vo, out needIds);
                        if (needHeroConfig != null)
                        {
                            flag = true;
                        }
                    }

                    TipsSp.alpha = flag ? 1 : 0;
                }

            }
            if (line1 != null)
            {
                line2.alpha = line1.alpha = 1f;
            }
            if (SelectObj != null)
            {
                // The selection overlay is shown only when Uploaded equals 1, and any other value
                // hides it.
                SelectObj.SetActive(vo.Uploaded == 1 ? true : false);
            }
            if (toggle != null)
            {
                toggle.value = vo.isSelected;
            }
        }
        else
        {
            // An empty cell clears every text, hides the sprites and the HP bar, and unticks the
            // toggle, so a reused cell shows nothing from its last card.
            if (name != null)
                name.text = string.Empty;
            if (m_level != null)
            {
                LV.text = string.Empty;
                m_level.text = string.Empty;
            }
            if (jobSprite != null)
            {
                jobSprite.alpha = 0f;
            }
            if (line1 != null)
            {
                line2.alpha = line1.alpha = 0f;
            }
            if (starList != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    starList[i].GetComponent<UISprite>().alpha = 0f;
                }
            }
            if (leader != null)
            {
                leader.text = string.Empty;
                LD.text = string.Empty;
            }
            if (leader2 != null)
            {
                leader2.text = string.Empty;
            }
            if (toggle != null)
            {
                toggle.value = false;
            }
            if (iconSprite != null)
            {
                iconSprite.alpha = 0f;
            }
            if (zhulingSprite != null)
            {
                zhulingSprite.alpha = 0f;
            }
            if (zhulingBg != null)
            {
                zhulingBg.alpha = 0f;
            }
            if (lockSprite != null)
            {
                lockSprite.alpha = 0f;
            }
            if (level != null)
            {
                level.text = string.Empty;
                if (labelBg != null)
                {
                    labelBg.alpha = 0;
                }
            }
            if (stateLabel != null)
            {
                stateLabel.text = string.Empty;
            }
            if (iconBg != null)
            {
                // The frame is reset to the kuang1 sprite. In the filled branch, SetCardIcon is
                // given the quality, and the frame is not set in this method.
                iconBg.spriteName = "kuang1";
            }
            if (plus != null)
            {
            }
            if (hp != null)
            {
                hp.SetActive(false);
            }
            if (lockSprite != null)
            {
                lockSprite.alpha = 0f;
            }
            if (TipsSp != null)
            {
                TipsSp.alpha = 0f;
            }
            if (zhulingspriteName != null)
            {
                zhulingspriteName.alpha = 0f;
            }
        }
    }

    /// <summary>
    /// 经验卡模式下
    /// </summary>
    private void changeExpeiceShow()
    {
        // Only the experience game mode shows HP and the fallen state. In every other mode the
        // fallen label and the yizhenwang marker are cleared, and the bottom label is left as the
        // caller set it.
        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
        {
            if (hp != null)
            {
                // The bar is shown first. The later branches hide it only when the card has
                // fallen, and keep it visible both when no record matches and when no data exists.
                hp.SetActive(true);
            }
            if (DataSource.LilianCardInfoConfig.Count > 0)
            {
                // Only the first list in LilianCardInfoConfig is searched, and the record is
                // matched to this card by _id.
                List<LiLianCardInfoConfig> configList = DataSource.LilianCardInfoConfig[0];
                LiLianCardInfoConfig config = configList.Find(a => a._id == vo._id);
                if (config != null)
                {
                    // A record with HP of zero or less counts as fallen. The label shows the
                    // localized fallen text in red, the bar is hidden, and the yizhenwang marker
                    // is shown.
                    if (config.HP <= 0)
                    {
                        level.text = Localization.Get("已阵亡");
                        level.color = Color.red;
                        if (hp != null)
                        {
                            hp.SetActive(false);
                        }
                        if (DieLab != null)
                            this.DieLab.text = Localization.Get("已阵亡");
                        if (yizhenwang != null)
                        {
                            yizhenwang.alpha = 1;
                        }
                    }
                    else
                    {
                        if (hp != null)
                        {
                            hp.SetActive(true);
                            level.text = string.Empty;
                            // The fill is the remaining HP divided by the card's full HP. The
                            // float casts keep the result fractional, so 300 of 1200 fills 0.25.
                            hpSp.fillAmount = (float)config.HP / (float)vo.GetHpData();
                            if (DieLab != null)
                                this.DieLab.text = string.Empty;
                            if (yizhenwang != null)
                            {
                                yizhenwang.alpha = 0f;
                            }
                        }
                    }
                }
                else
                {
                    // With no matching record, the label and the fallen marker are cleared. The
                    // bar shown earlier stays visible with whatever fill it had before.
                    level.text = string.Empty;
                    if (DieLab != null)
                        this.DieLab.text = string.Empty;
                    if (yizhenwang != null)
                    {
                        yizhenwang.alpha = 0f;
                    }
                }
            }
            else
            {
                if (DieLab != null)
                    this.DieLab.text = string.Empty;
                if (yizhenwang != null)
                {
                    yizhenwang.alpha = 0;
                }
                // With no data at all, the label is cleared and the bar, which is still visible,
                // is reset to full.
                level.text = string.Empty;
                if (hpSp != null)
                {
                    hpSp.fillAmount = 1f;
                }
            }

        }
        else
        {
            if (DieLab != null)
                DieLab.text = string.Empty;
            if (yizhenwang != null)
            {
                yizhenwang.alpha = 0;
            }
        }
    }

}
