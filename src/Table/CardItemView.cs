/*
 * Draws one hero card cell from a HeroConfig: the star row, the name (per-character sprites, or
 * one name sprite in English), the portrait, a frame and badges tiered by ZhuLingLevel, the job
 * sprites, the class badge and leadership. InitStatic looks up the child widgets by path, and many
 * of them are optional. UpdateItemVO stores the config and calls Update, and Show also calls
 * Update, so the cell is always redrawn from the last stored vo. Update reads starList, names,
 * foreignName and job, so it needs InitStatic to have run first. When vo is null, Update only
 * resets the optional widgets to their empty-slot look.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CardItemView : BaseItem
{

    /// <summary>
    /// Frame texture, swapped by the ZhuLingLevel tier in Update.
    /// </summary>
    private UITexture bgTex;

    /// <summary>
    /// Portrait texture, loaded by the key "C" + CardId + star count.
    /// </summary>
    private UITexture iconTex;
    //名字
    private GameObject nameLabel;

    /// <summary>
    /// Optional; it stays null if the prefab has no "LeaderShip" child, and every use checks for
    /// that.
    /// </summary>
    private UILabel leaderShipLabel;

    /// <summary>
    /// Optional empty-slot overlay: alpha 1 when no card is bound, 0 when one is.
    /// </summary>
    private UIWidget cardBg;

    /// <summary>
    /// Required widget; Update writes "job" + Character to it without a null check.
    /// </summary>
    private UISprite job;

    //主灵
    private  UISprite zhulingSprite;
    //练体
    private  UISprite sprite_biankuang;

    /// <summary>
    /// Optional short job sign, filled with "jobShort" + Character.
    /// </summary>
    private UISprite jobSprite;

    public CardItemView(GameObject go,object itemVO = null) : base(go, itemVO)
    {
     
    }

    /// <summary>
    /// 仅处理一次
    /// </summary>
    protected override void InitStatic()
    {
        base.InitStatic();

        // These lookups have no null check, so the prefab must contain Background, Icon, Name and
        // ForeignName.
        bgTex = mTrans.Find("Background").GetComponent<UITexture>();

        iconTex = mTrans.Find("Icon").GetComponent<UITexture>();
        //名字
        nameLabel = mTrans.Find("Name").gameObject;
        // ForeignName is looked up for every language, because Update uses it when the language is
        // English.
        foreignName = mTrans.Find("ForeignName").GetComponent<UISprite>();
        // English shows the whole name as one sprite. Other languages spell the name with one
        // sprite per character, so names stays null in English; Update never reads it on that
        // path.
        if (Localization.language == "English")
        {
            nameLabel.gameObject.SetActive(false);
            foreignName.gameObject.SetActive(true);
        }
        else
        {
            nameLabel.gameObject.SetActive(true);
            foreignName.gameObject.SetActive(false);
            // If Name/Name1 is missing, names stays empty, and Update's names.Count > 0 check then
            // skips drawing the name.
            names = new List<UISprite>();
            if (mTrans.Find("Name/Name1") != null)
            {
                // Exactly four character slots, Name1 to Name4.
                for (int i = 0; i < 4; i++)
                {
                    names.Add(mTrans.Find("Name/Name" + (i + 1)).GetComponent<UISprite>());
                }
            }
        }
        job = mTrans.Find("Sprite_Job").GetComponent<UISprite>();
        starList = new List<UISprite>();
        // Star children are numbered from zero (star0 to star4), unlike the name slots.
        for (int i = 0; i < 5; i++)
        {
            starList.Add(mTrans.Find("Star/star" + i).GetComponent<UISprite>());
        }

        // The first star is always lit, whatever the quality.
        starList[0].spriteName = "star1";
        // temp is reused for each optional child; a null result just leaves that field null.
        Transform temp = mTrans.Find("LeaderShip");
        if(temp!=null)
        {
            leaderShipLabel = temp.GetComponent<UILabel>();
        }
          temp = mTrans.Find("CardBg");
        if(temp!=null)
        {
            cardBg = temp.GetComponent<UIWidget>();
        }
        temp = mTrans.Find("Texing");

        if (temp != null)
        {
            // When Texing exists it must contain both "sprite" and "Label", or SetSpecialType has
            // nothing to show.
            SpecialImage = temp.Find("sprite").GetComponent<UISprite>();
            SpecialDes = temp.Find("Label").GetComponent<UILabel>();
        }

        temp = mTrans.Find("Sprite_JobSign");
        if(temp!=null)
        {
            jobSprite = temp.GetComponent<UISprite>();
        }

        //主灵
        temp = mTrans.Find("Sprite_Zhuling");
        if (temp != null)
        {
            zhulingSprite = temp.GetComponent<UISprite>();
        }

        //练体
        temp = mTrans.Find("sprite_biankuang");
        if (temp != null)
        {
            sprite_biankuang = temp.GetComponent<UISprite>();
        }

    }

    public override void Show(bool isShow = true)
    {
        // Redraws after the base show, so a reopened cell shows its current vo.
        base.Show(isShow);

        Update();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        base.UpdateItemVO(itemVO);
        // vo becomes null when itemVO is not a HeroConfig, which sends Update down the empty-slot
        // branch.
        vo = itemVO as HeroConfig;
        Update();
    }

    //名字
    List<UISprite> names;
    private UISprite foreignName;
    //星际
    List<UISprite> starList;

    public UISprite SpecialImage;

    private UILabel SpecialDes;

    HeroConfig vo;

    public override void Update()
    {
        if (vo != null)
        {

            CardsQualityDataConfig quaData = vo.LvData;
            // Quality counts half steps, and two quality points make one star. For example,
            // quality 5 gives (5+1)/2 = 3 lit stars, and quality 6 also gives 3, plus a "star0"
            // sprite in slot 3 because 6 is even.
            int star = quaData.Quality;
            int cardStar = (star + 1)/2;

            // Slots from cardStar up to maxStar show "stardesat"; slots past the cap are hidden.
            // For example, MaxQuality 7 gives maxStar 4, so slot 4 gets alpha 0.
            int maxStar = ((vo.MaxQuality + 1)/2);
            if (starList != null)
            {
                starList[0].spriteName = "star1";
                starList[0].alpha = 1;
                // Slot 0 was set above, so the loop starts at 1. Every slot's alpha is reset to 1
                // first, because a card bound earlier may have hidden it.
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1;
                    if (i < cardStar)
                    {
                        starList[i].spriteName = "star1";
                    }
                    else if (i == cardStar && star%2==0)
                    {
                        starList[i].spriteName = "star0";
                    }
                    else if (i < maxStar)
                    {
                        starList[i].spriteName = "stardesat";

                    }
                    else
                    {
                        starList[i].alpha = 0;
                    }
                }
            }

            if (jobSprite != null)
            {
                jobSprite.spriteName = "jobShort" + vo.Character;
            }


            
          

            if (Localization.language == "English")
            {
                foreignName.spriteName = vo.Name;
                foreignName.MakePixelPerfect();
            }
            else if (names.Count > 0)
            {
                // Each character of Name becomes one sprite name. For example, a 3-character name
                // fills slots 0 to 2 and clears slot 3. Characters past the fourth are not shown.
                int len = vo.Name.Length;
                int max = names.Count;
                for (int i = 0; i < max; i++)
                {
                    if (i < len)
                    {
                        names[i].spriteName = vo.Name.Substring(i, 1);
                    }
                    else
                    {
                        names[i].spriteName = string.Empty;
                    }
                }
            }

            // Names flagged by Config.GetIsFirstCardName use the three-star portrait while at two
            // stars. For example, CardId 12 at 2 stars loads "C123".
            if (Config.GetIsFirstCardName(vo.Name) && cardStar == 2)
                cardStar = 3;
            TextureManager.Instance.card.SetTexture("C" + vo.CardId + cardStar, iconTex);

            int ZhuLing = vo.ZhuLingLevel;
            // Frame tiers by ZhuLingLevel: below 1 uses the base frame, then 1–2, 3–5, 6–9, 10–14
            // and 15–19 use frames 1 to 5. Above 19, no branch matches and bgTex keeps its
            // previous texture.
            if (ZhuLing < 1)
            {
                string background = ZhuLing == 0 ? "kapai_paikuang" : "kapai_paikuang";
                TextureManager.Instance.cardBg.SetTexture(background, bgTex);
            }
            else if (ZhuLing > 0 && ZhuLing <= 2)
            {
                string background = ZhuLing != 0 ? "kapai_paikuang1" : "kapai_paikuang";
                TextureManager.Instance.cardBg.SetTexture(background, bgTex);
            }
            else if (ZhuLing > 2 && ZhuLing <= 5)
            {
                string background = ZhuLing != 0 ? "kapai_paikuang2" : "kapai_paikuang";
                TextureManager.Instance.cardBg.SetTexture(background, bgTex);
            }
            else if (ZhuLing > 5 && ZhuLing <= 9)
            {
                string background = ZhuLing != 0 ? "kapai_paikuang3" : "kapai_paikuang";
                TextureManager.Instance.cardBg.SetTexture(background, bgTex);
            }
            else if (ZhuLing > 9 && ZhuLing <= 14)
            {
                string background = ZhuLing != 0 ? "kapai_paikuang4" : "kapai_paikuang";
                TextureManager.Instance.cardBg.SetTexture(background, bgTex);
            }
            else if (ZhuLing > 14 && ZhuLing <= 19)
            {
                string background = ZhuLing != 0 ? "kapai_paikuang5" : "kapai_paikuang";
                TextureManager.Instance.cardBg.SetTexture(background, bgTex);
            }
            job.spriteName = "job" + vo.Character;


            // Class badge and text; this call throws for an unknown HeroType.
            SetSpecialType(vo);
            if (leaderShipLabel != null)
            {
                NGUITools.SetActive(leaderShipLabel.cachedGameObject, true);
                leaderShipLabel.text = quaData.Leadership.ToString();
            }
            if (cardBg != null)
            {
                // Hides the empty-slot overlay now that a card is bound.
                cardBg.alpha = 0;
            }
            //判断是否有主灵
            if (zhulingSprite != null)
            {
                // Same tier boundaries as the frame, giving zhuling1 to zhuling6. Above 19, the
                // sprite keeps its previous name.
                zhulingSprite.alpha = 1;
                if (ZhuLing < 1)
                {
                    zhulingSprite.spriteName = "zhuling1";
                }
                else if (ZhuLing > 0 && ZhuLing <= 2)
                {
                    zhulingSprite.spriteName = "zhuling2";
                }

                else if (ZhuLing > 2 && ZhuLing <= 5)
                {
                    zhulingSprite.spriteName = "zhuling3";
                }

                else if (ZhuLing > 5 && ZhuLing <= 9)
                {
                    zhulingSprite.spriteName = "zhuling4";
                }

                else if (ZhuLing > 9 && ZhuLing <= 14)
                {
                    zhulingSprite.spriteName = "zhuling5";
                }


                else if (ZhuLing > 14 && ZhuLing <= 19)
                {
                    zhulingSprite.spriteName = "zhuling6";
                }

            }
            if (sprite_biankuang != null)
            {
                // Hidden by default, so levels that match no case (0, 1, 3, 6, 10, 15, and
                // anything above 19) show no overlay.
                sprite_biankuang.alpha = 0;
                // The overlay number is the level minus the first level of its tier. For example,
                // 12 lies in tier 10–14, so 12 − 10 = 2 selects "NoteLingSpriteName2". The first
                // level of each tier gives 0, which leaves the overlay hidden.
                switch (ZhuLing)
                {
                    case 2:
                    case 4:
                    case 7:
                    case 11:
                    case 16:
                        sprite_biankuang.spriteName = "NoteLingSpriteName1";
                        sprite_biankuang.alpha = 1;
                        break;
                    case 5:
                    case 8:
                    case 12:
                    case 17:
                        sprite_biankuang.spriteName = "NoteLingSpriteName2";
                        sprite_biankuang.alpha = 1;
                        break;
                    case 9:
                    case 13:
                    case 18:
                        sprite_biankuang.spriteName = "NoteLingSpriteName3";
                        sprite_biankuang.alpha = 1;
                        break;
                    case 14:
                    case 19:
                        sprite_biankuang.spriteName = "NoteLingSpriteName4";
                        sprite_biankuang.alpha = 1;
                        break;
                }

            }
        }
        else
        {
            // Empty-slot look: hides leadership, shows the overlay, shows the lowest zhuling badge
            // and hides the frame overlay. Stars, name and portrait are left as they were.
            if  (leaderShipLabel!=null)
            {
                NGUITools.SetActive(leaderShipLabel.cachedGameObject, false);
            }
            if(cardBg!=null)
            {
                cardBg.alpha = 1;
            }
            if (zhulingSprite != null)
            {
                zhulingSprite.spriteName = "zhuling1";
            }
            if (sprite_biankuang != null)
            {
                sprite_biankuang.alpha = 0;
            }
        }
    }

    /// <summary>
    /// Does nothing unless both optional Texing widgets were found. Both are re-enabled on every
    /// call, because the undefined type turns them off. The text is a localized role key followed
    /// by a localized grade key in parentheses, and the sprite HeroClass1 to HeroClass5 depends
    /// only on the role.
    /// </summary>
    private void SetSpecialType(HeroConfig config)
    {
        if (SpecialDes == null || SpecialImage == null)
        {
            return;
        }
        SpecialDes.enabled = true;
        SpecialImage.enabled = true;
        switch ((HeroType)config.BaseData.HeroType)
        {
            case HeroType.weidin:
                // Undefined type: logs and hides the badge and its text instead of throwing.
                Debug.Log("----------该卡片未定义------------");
                SpecialDes.enabled = false;
                SpecialImage.enabled = false;
                break;
            case HeroType.RoudunLow:
                SpecialDes.text = Localization.Get("肉盾") + "(" + Localization.Get("初级") + ")";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.RoudunNormal:
                SpecialDes.text = Localization.Get("肉盾") + "(" + Localization.Get("中级") + ")";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.RoudunHeight:
                SpecialDes.text = Localization.Get("肉盾") + "(" + Localization.Get("高级") + ")";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.FuzhuLow:
                SpecialDes.text = Localization.Get("辅助") + "(" + Localization.Get("初级") + ")";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.FuzhuNormal:
                SpecialDes.text = Localization.Get("辅助") + "(" + Localization.Get("中级") + ")";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.Fuzhuheight:
                SpecialDes.text = Localization.Get("辅助") + "(" + Localization.Get("高级") + ")";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.QungongLow:
                SpecialDes.text = Localization.Get("群攻") + "(" + Localization.Get("初级") + ")";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.QungongNormal:
                SpecialDes.text = Localization.Get("群攻") + "(" + Localization.Get("中级") + ")";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.QungongHeight:
                SpecialDes.text = Localization.Get("群攻") + "(" + Localization.Get("高级") + ")";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.ZhiliaoLow:
                SpecialDes.text = Localization.Get("治疗") + "(" + Localization.Get("初级") + ")";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.ZhiliaoNormal:
                SpecialDes.text = Localization.Get("治疗") + "(" + Localization.Get("中级") + ")";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.ZhiliaoHeight:
                SpecialDes.text = Localization.Get("治疗") + "(" + Localization.Get("高级") + ")";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.MengjiangLow:
                SpecialDes.text = Localization.Get("虎将") + "(" + Localization.Get("初级") + ")";
                SpecialImage.spriteName = "HeroClass5";
                break;
            case HeroType.MengjiangNormal:
                SpecialDes.text = Localization.Get("虎将") + "(" + Localization.Get("中级") + ")";
                SpecialImage.spriteName = "HeroClass5";
                break;
            case HeroType.MengjiangHeight:
                SpecialDes.text = Localization.Get("虎将") + "(" + Localization.Get("高级") + ")";
                SpecialImage.spriteName = "HeroClass5";
                break;
            default:
                // Any value outside the listed types throws here and escapes Update.
                throw new ArgumentOutOfRangeException();
        }
    }
}
