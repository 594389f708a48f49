/*
 * Fills a hero card display from a HeroConfig. Setup clears the previous state, then sets the
 * portrait, country, job and name sprites, a frame chosen by ZhuLingLevel, stars from MaxQuality
 * and Quality, leadership, and a role label. Several fields are optional (SpecialDes,
 * SpecialImage, Frame, zhulingSprite, jobSprite, ZhuLingFlag, Leadship, Suipian) and are skipped
 * when unassigned. SetupMarCard is a lighter path that only sets stars and fixed country and job
 * sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CardMsLoad : MonoBehaviour
{

    public UILabel _Message;

    public UITexture Hero;

    public UITexture Frame;

    public UISprite Charecter;

    public UISprite County;

    public UISprite ZhuLingFlag;

    public UIGrid StarGrid;

    public UILabel Leadship;

    public List<GameObject> Stars;

    public List<UISprite> Names;
    public GameObject Name;
    public UISprite ForeignName;
    public UILabel SpecialDes;
    public UISprite SpecialImage;

    public UISprite zhulingSprite;

    public UISprite jobSprite;

    public GameObject Suipian;

    public Texture2D[] MyTexture;

    /// <summary>
    /// With needGridStart false, the Hero texture's active state and the fragment marker are left
    /// as they were.
    /// </summary>
    public void Setup(HeroConfig config, bool bSuipian = false, bool needGridStart = true)
    {
        Reset();
        SetSimpleInfo(config);
        SetStar(config, false);
        SetLeaderShip(config);
        SetSpecialType(config);

        if (!needGridStart)
        {
            return;
        }
        Hero.gameObject.SetActive(true);

        this.SuipianEnable(bSuipian);
    }

    /// <summary>
    /// Each HeroType maps to a localized role key plus a level key, shown as "role(level)". All
    /// three levels of a role share one class sprite. weidin hides both widgets. Any other value
    /// throws ArgumentOutOfRangeException, which escapes Setup.
    /// </summary>
    private void SetSpecialType(HeroConfig config)
    {
        if (SpecialDes == null || SpecialImage == null)
        {
            return;
        }
        switch ((HeroType)config.BaseData.HeroType)
        {
            case HeroType.weidin:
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
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// The role widgets are disabled here; Reset is what turns them back on.
    /// </summary>
    public void SetupMarCard(HeroConfig config)
    {

        if (SpecialDes != null && SpecialImage != null)
        {
            SpecialDes.enabled = false;
            SpecialImage.enabled = false;
        }

        if (Hero == null)Hero = transform.FindChild("Hero").GetComponent<UITexture>();

        SetStar(config, true);

        County.spriteName = "country3";
        Charecter.spriteName = "job0";
    }

    /// <summary>
    /// Stars are hidden and name sprites blanked so a reused card shows nothing from its previous
    /// hero.
    /// </summary>
    public void Reset()
    {
        foreach (var s in Stars)
        {
            s.SetActive(false);
        }
        foreach (var name in Names)
        {
            name.spriteName = string.Empty;
        }
        ForeignName.spriteName = string.Empty;
        if (SpecialDes == null || SpecialImage == null)
        {
            return;
        }
        SpecialDes.enabled = true;
        SpecialImage.enabled = true;
        SpecialDes.text = string.Empty;
    }

    private void SetSimpleInfo(HeroConfig config)
    {
        var cardRes = UITool.GetCardResName(config.Name, config.LvData.Quality);
        // The country sprite index is one below Country, so Country 1 gives "country0".
        var countryName = "country" + (config.Country - 1);
        var charactorName = "job" + config.BaseData.Character;
        var zhuling1 = config.ZhuLingLevel;

        TextureManager.Instance.card.SetTexture(cardRes, Hero, null);
        County.spriteName = countryName;
        Charecter.spriteName = charactorName;

        // MyTexture is indexed by ZhuLingLevel, so when it is non-empty it needs an entry for
        // every level that can occur.
        if (MyTexture.Length > 0)
        {
            gameObject.GetComponent<UITexture>().mainTexture = MyTexture[config.ZhuLingLevel];
        }

        if (jobSprite != null)
        {
            jobSprite.spriteName = "jobShort" + config.Character;
        }

        if (Frame != null && zhulingSprite != null)
        {
            var fName = "kapai_paikuang";
            var zName = "zhuling1";

            // These are independent checks, so the highest threshold passed wins. Level 0 keeps
            // the defaults; levels 1–2 use frame 1, 3–5 frame 2, 6–9 frame 3, 10–14 frame 4, and
            // 15 and up frame 5. For example, level 7 passes >0, >2 and >5 and ends on
            // kapai_paikuang3 with zhuling4.
            if (zhuling1 > 0)
            {
                fName = "kapai_paikuang1";
                zName = "zhuling2";
            }
            if (zhuling1 > 2)
            {
                fName = "kapai_paikuang2";
                zName = "zhuling3";
            }
            if (zhuling1 > 5)
            {
                fName = "kapai_paikuang3";
                zName = "zhuling4";
            }

            if (zhuling1 > 9)
            {
                fName = "kapai_paikuang4";
                zName = "zhuling5";
            }

            if (zhuling1 > 14)
            {
                fName = "kapai_paikuang5";
                zName = "zhuling6";
            }



            TextureManager.Instance.cardBg.SetTexture(fName, Frame, null);
            zhulingSprite.spriteName = zName;
           
        }

        if (ZhuLingFlag != null)
        {
            // The flag stays transparent unless the level is listed. Flag N marks the level N
            // steps past the first level of its frame tier (tiers start at 1, 3, 6, 10 and 15).
            // For example, 7 is one past 6 and gets flag 1, while 9 is three past 6 and gets flag
            // 3. First levels of a tier get no flag.
            ZhuLingFlag.alpha = 0.0f;
            switch (zhuling1)
            {
                case 2:
                case 4:
                case 7:
                case 11:
                case 16:
                    ZhuLingFlag.spriteName = "NoteLingSpriteName1";
                    ZhuLingFlag.alpha = 1.0f;
                    break;
                case 5:
                case 8:
                case 12:
                case 17:
                    ZhuLingFlag.spriteName = "NoteLingSpriteName2";
                    ZhuLingFlag.alpha = 1.0f;
                    break;
                case 9:
                case 13:
                case 18:
                    ZhuLingFlag.spriteName = "NoteLingSpriteName3";
                    ZhuLingFlag.alpha = 1.0f;
                    break;
                case 14:
                case 19:
                    ZhuLingFlag.spriteName = "NoteLingSpriteName4";
                    ZhuLingFlag.alpha = 1.0f;
                    break;
                default:
                    break;
            }

        }

        // English uses one sprite named after the whole name. Other languages use one sprite per
        // character: a 3-character name in 4 slots fills 3 and blanks the last, and characters
        // beyond the slot count are dropped.
        if (Localization.language == "English")
        {
            Name.SetActive(false);
            ForeignName.gameObject.SetActive(true);
            ForeignName.spriteName = config.Name;
            ForeignName.MakePixelPerfect();
        }
        else
        {
            Name.SetActive(true);
            ForeignName.gameObject.SetActive(false);
            if (Names.Count > 0)
            {
                var nameLength = config.Name.Length;
                var nameCharLength = Names.Count;
                for (int i = 0; i < nameCharLength; i++)
                {
                    if (i < nameLength)
                    {
                        Names[i].spriteName = config.Name.Substring(i, 1);
                    }
                    else
                    {
                        Names[i].spriteName = string.Empty;
                    }
                }
            }
        }
    }

    private void SetLeaderShip(HeroConfig config)
    {
        if (Leadship)
        {
            Leadship.text = config.LvData.Leadership.ToString();
        }

    }

    private void SetStar(HeroConfig config, bool bSpe)
    {
        int i = 0;
        // Stars must hold at least five entries.
        for (i = 0; i < 5; i++)
        {
            Stars[i].SetActive(false);
        }

        // Outline stars: MaxQuality 9 shows (9 + 1) / 2 = 5.
        int Number = (config.MaxQuality + 1) / 2;

        for (int j = 0; j < Number; j++)
        {
            Stars[j].GetComponent<UISprite>().spriteName = "stardesat";
            Stars[j].SetActive(true);
        }

        var numDengJi = 0;
        var quliaty = 0;
        quliaty = config.LvData.Quality;

        bool changeType = false;
        // An odd Quality fills (q + 1) / 2 stars. An even Quality fills q / 2 stars and marks the
        // next star with star0. For example, Quality 5 fills stars 0–2, while Quality 4 fills 0–1
        // and marks star 2.
        if (quliaty % 2 == 0)
        {
            changeType = true;
            numDengJi = quliaty / 2;
        }
        else
        {
            numDengJi = (quliaty + 1) / 2;
        }

        for (int i1 = 0; i1 < numDengJi; i1++)
        {
            Stars[i1].GetComponent<UISprite>().spriteName = "star1";
        }

        if (changeType)
        {
            Stars[numDengJi].GetComponent<UISprite>().spriteName = "star0";
        }

        StarGrid.GetComponent<UIGrid>().repositionNow = true;

    }

    /// <summary>
    /// Sets up from element i with default options.
    /// </summary>
    public void SetSuipian(List<HeroConfig> mysuipianList, int i)
    {
        this.Setup(mysuipianList[i]);
    }

    public void SuipianEnable(bool ena)
    {
        if(Suipian)
        {
            Suipian.SetActive(ena);
        }
    }
}
