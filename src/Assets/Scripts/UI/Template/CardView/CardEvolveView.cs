/*
 * Shows the evolution preview for one hero card and sends the evolve request. Changing the main
 * card slot fires OnMainCardChange, which rebuilds an equipment-free copy of the hero, works out
 * current and next-quality stats and skill texts, finds a material card and looks up the coin
 * cost. OnBtnClicked relies on the state that method leaves behind (mainVO, materialIDs,
 * costCoinNum, evolveFailTips) before it sends Cmds1.EvolveCard. Show loads the cost table the
 * first time the view opens, and MoeveDetailPanel slides the property panel up or down, driving
 * its clip offset through value.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PureMVC.Patterns;

public class CardEvolveView : BaseView
{
    public CardItemView mainCard;
    public StringDelegate onClickBtn;
    /// <summary>
    /// Only set here, to 1, when the insufficient-coin prompt opens the gold purchase view; it is
    /// public and static so other code can read it.
    /// </summary>
    public static int CardEvolveCount = 0;

    /// <summary>
    /// Holds the rebuilt copy of the selected hero, not the bag instance; BackUpHero keeps the
    /// original object.
    /// </summary>
    private HeroConfig mainVO;
    private HeroConfig effectVO;
    /// <summary>
    /// Created once in the constructor and overwritten field by field on each main card change, so
    /// materialCard always receives this same instance.
    /// </summary>
    private HeroConfig materialShowVO;

    private HeroConfig materialVO;
    private GameObject confirmBtn;

    private CardGridItem materialCard;
    private CardItemView effectCard;
    private UISprite mask;
    private UILabel confirmBtnLabel;

    private UILabel currHp;
    private UILabel nextHp;
    private UILabel currATK;
    private UILabel nextATK;
    private UILabel currSkill;
    private UILabel nextSkill;
    private UILabel currSkill2;
    private UILabel nextSkill2;

    private UILabel costCoin;

    List<int> filterIndex;
    List<string> filterCardId;
    /// <summary>
    /// Holds at most one id. It is cleared and refilled on each main card change, and an empty list
    /// blocks the confirm button.
    /// </summary>
    List<string> materialIDs;
    string evolveFailTips;
    public UILabel skillDetailLabel2;
    float moveDistance = 120f;
    bool isUp = true;

    /// <summary>
    /// Stays 0 while the cost list or level data is missing; Show can fill it in later once the
    /// list has loaded.
    /// </summary>
    int costCoinNum = 0;

    private HeroConfig nextVo;
    private HeroSimpleConfig simpleconfig;

    public UILabel hp;
    public UILabel atk;
    public UILabel defense;
    public UILabel method;
    public UILabel hit;
    public UILabel dodge;
    public UILabel crit;
    public UILabel antiknock;

    public UILabel leftLab1;
    public UILabel leftLab2;
    public UILabel rightLab1;
    public UILabel rightLab2;

    public GameObject PropertyPanel;
    public GameObject moveBtn;
    private GameObject skeletonAnimation;

    private CardsQualityDataConfig currLevelData;
    private List<HeroConfig> teamCardList;
    private HeroConfig BackUpHero;

    public CardEvolveView(GameObject go) : base(go)
    {
        filterIndex = new List<int>();
        filterCardId = new List<string>();
        materialIDs = new List<string>();
        materialShowVO = new HeroConfig();
    }

    protected override void InitStatic()
    {
        // Every path must match the prefab hierarchy; Transform.Find returns null for a missing
        // child, and the following .gameObject or GetComponent access then throws.
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        mainCard = new CardItemView(mTrans.Find("Card/Main").gameObject);
        mainCard.onClick = OnMainCardClicked;

        materialCard = new CardGridItem(mTrans.Find("Card/Material").gameObject);
        effectCard = new CardItemView(mTrans.Find("Card/Effect").gameObject);
        mask = mTrans.Find("Card/Material/Mask").GetComponent<UISprite>();

        currHp = mTrans.Find("Detail/CurrLevel/HP/Label").GetComponent<UILabel>();
        nextHp = mTrans.Find("Detail/NextLevel/HP/Label").GetComponent<UILabel>();
        currATK = mTrans.Find("Detail/CurrLevel/ATK/Label").GetComponent<UILabel>();
        nextATK = mTrans.Find("Detail/NextLevel/ATK/Label").GetComponent<UILabel>();
        currSkill = mTrans.Find("Detail/CurrLevel/Skill/Label").GetComponent<UILabel>();
        nextSkill = mTrans.Find("Detail/NextLevel/Skill/Label").GetComponent<UILabel>();
        currSkill2 = mTrans.Find("Detail/CurrLevel/Skill2/Label").GetComponent<UILabel>();
        nextSkill2 = mTrans.Find("Detail/NextLevel/Skill2/Label").GetComponent<UILabel>();
        skillDetailLabel2 = mTrans.Find("Detail/SkillLab").GetComponent<UILabel>();

        hp = mTrans.Find("Detail1/Property/HP").GetComponent<UILabel>();
        atk = mTrans.Find("Detail1/Property/ATK").GetComponent<UILabel>();
        defense = mTrans.Find("Detail1/Property/Defense").GetComponent<UILabel>();
        method = mTrans.Find("Detail1/Property/Method").GetComponent<UILabel>();
        hit = mTrans.Find("Detail1/Property/Hit").GetComponent<UILabel>();
        dodge = mTrans.Find("Detail1/Property/Dodge").GetComponent<UILabel>();
        crit = mTrans.Find("Detail1/Property/Crit").GetComponent<UILabel>();
        antiknock = mTrans.Find("Detail1/Property/Antiknock").GetComponent<UILabel>();

        costCoin = mTrans.Find("Detail1/Coin/Label").GetComponent<UILabel>();

        leftLab1 = mTrans.Find("Sprite_Left/Sprite/Label_1").GetComponent<UILabel>();
        leftLab2 = mTrans.Find("Sprite_Left/Sprite/Label_2").GetComponent<UILabel>();
        rightLab1 = mTrans.Find("Sprite_Right/Sprite/Label_1").GetComponent<UILabel>();
        rightLab2 = mTrans.Find("Sprite_Right/Sprite/Label_2").GetComponent<UILabel>();

        moveBtn = mTrans.Find("MoveBtn").gameObject;
        PropertyPanel = mTrans.Find("Detail1/Property").gameObject;
        skeletonAnimation = mTrans.Find("New SkeletonAnimation").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn, 1.0f).onClick = OnBtnClicked;
        MouseClickEvent.Get(moveBtn, 1.0f).onClick = OnBtnClick;
        // All recomputation hangs off this hook: every stat label, cost and material lookup is
        // refreshed when the main card's VO changes.
        mainCard.onVOChange = OnMainCardChange;
    }
    void OnBtnClick(GameObject source)
    {
        MoeveDetailPanel();
    }
    void OnMainCardChange(BaseItem source)
    {
        // A null source is ignored outright, while a source with a null itemVO clears the view
        // below.
        if (source == null)
        {
            return;
        }

        mainVO = source.itemVO as HeroConfig;
        // Keeps the original bag object before mainVO is replaced by the rebuilt copy, so it can
        // be written back into the bag at the end.
        BackUpHero = mainVO;
        if (mainVO == null)
        {
            // Empty slot: hides confirm and the animation and resets the Detail labels to bare
            // captions. The Detail1 property labels and the side skill labels keep their old text.
            confirmBtn.SetActive(false);
            NGUITools.SetActive(skeletonAnimation, false);
            currHp.text = "生命：";
            currATK.text = "攻击：";
            currSkill.text = "特性技：";
            currSkill2.text = "统帅技：";
            nextHp.text = "生命：";
            nextATK.text = "攻击：";
            nextSkill.text = "特性技：";
            nextSkill2.text = "统帅技：";
            costCoin.text = string.Empty;

            materialCard.ResetItemVO(null);
            effectCard.ResetItemVO(null);
            return;
        }
        HeroSimpleConfig simpleMainVO = mainVO.HeroToSimlep();
        simpleMainVO.UseEquipment = null; // 进化界面不存储装备信息
        // Every stat and skill value below is read from this rebuilt copy, not from the bag
        // object.
        mainVO = simpleMainVO.GetHeroConfigFromSimple(true, 0);

        confirmBtn.SetActive(true);
        // The material slot shows a card with the main card's id, name, level, character, country
        // and level data.
        materialShowVO.CardId = mainVO.CardId;
        materialShowVO.BaseData = new CardsBaseDataConfig();
        materialShowVO.BaseData.Name = mainVO.Name;
        materialShowVO.BaseData.EnglishName = mainVO.EnglishName;
        materialShowVO.Level = mainVO.Level;
        materialShowVO.BaseData.Character = mainVO.Character;
        materialShowVO.Country = mainVO.Country;
        materialShowVO.LvData = mainVO.LvData;
        materialCard.ResetItemVO(materialShowVO);
        effectCard.ResetItemVO(null);
        currLevelData = mainVO.LvData;
        // The cost index is quality minus one, clamped to the list range. With 5 entries, quality
        // 3 gives index 2, quality 0 gives index 0 and quality 9 gives index 4.
        costCoinNum = UIDataManager.Instance.evolveCostList == null || currLevelData == null ?
             0 : UIDataManager.Instance.evolveCostList[Mathf.Clamp(currLevelData.Quality - 1, 0, UIDataManager.Instance.evolveCostList.Count - 1)].Coin;
        costCoin.text = costCoinNum.ToString();

        // Shown stat = battle base + level × per-level growth of the current quality. For example,
        // Life 500, level 10 and LifeInit 30 give 800.
        currHp.text = "生命：" + (mainVO.CardsBattle.Life + mainVO.Level * currLevelData.LifeInit);
        currATK.text = "攻击：" + (mainVO.CardsBattle.Attack + mainVO.Level * currLevelData.AttackInit);
        currSkill.text = "特性技： Lv." + (mainVO.LvData.SkillCaptain == null ? string.Empty : mainVO.LvData.SkillCaptain.Level.ToString());
        currSkill2.text = "统帅技： Lv." + (mainVO.LvData.SkillCaptain == null ? string.Empty : mainVO.LvData.SkillCaptain.Level.ToString());

        CardsConfig mainBaseConfig = UIDataManager.Instance.GetHeroBaseConfigByName(mainVO.Name);
        // A second copy with Quality raised by one supplies the next-quality battle base values
        // used in the "next" labels.
        HeroSimpleConfig simpleNextVo = mainVO.HeroToSimlep();
        simpleNextVo.Quality = mainVO.LvData.Quality + 1;
        HeroConfig nextHeroVo = simpleNextVo.GetHeroConfigFromSimple(true, 0);

        // Capped at MaxQuality, so at max quality the growth data read here is the current
        // quality's own. For example, quality 5 of max 5 stays 5.
        int nextQuality = Mathf.Clamp(mainVO.LvData.Quality + 1, 0, mainVO.MaxQuality);
        CardsQualityDataConfig nextQualityData = mainBaseConfig.GetLvDataByQuality(nextQuality);
        nextHp.text = "生命：" + (nextHeroVo.CardsBattle.Life + mainVO.Level * nextQualityData.LifeInit);
        nextATK.text = "攻击：" + (nextHeroVo.CardsBattle.Attack + mainVO.Level * nextQualityData.AttackInit);
        nextSkill.text = "特性技： Lv." + (mainVO.LvData.SkillCaptain == null ? string.Empty : mainVO.LvData.SkillCaptain.Level.ToString());
        nextSkill2.text = "统帅技： Lv." + (mainVO.LvData.SkillCaptain == null ? string.Empty : mainVO.LvData.SkillCaptain.Level.ToString());

        // Each line shows the current and next value inside NGUI colour tags with an arrow between
        // them. The (int) cast drops any fraction.
        hp.text = "生命：[e75f5f]" + (int)(mainVO.CardsBattle.Life + mainVO.Level * currLevelData.LifeInit) + "[-]→[76fd5d]"
        + (int)(nextHeroVo.CardsBattle.Life + mainVO.Level * nextQualityData.LifeInit) + "[-]";

        atk.text = "攻击：[e75f5f]" + (int)(mainVO.CardsBattle.Attack + mainVO.Level * currLevelData.AttackInit) + "[-]→[76fd5d]"
         + (int)(nextHeroVo.CardsBattle.Attack + mainVO.Level * nextQualityData.AttackInit) + "[-]";

        defense.text = "防御：[e75f5f]" + (int)(mainVO.CardsBattle.Defense + mainVO.Level * currLevelData.DefenseInit) + "[-]→[76fd5d]"
         + (int)(nextHeroVo.CardsBattle.Defense + mainVO.Level * nextQualityData.DefenseInit) + "[-]";

        method.text = "法强：[e75f5f]" + (int)(mainVO.CardsBattle.Method + mainVO.Level * currLevelData.MethodInit) + "[-]→[76fd5d]"
        + (int)(nextHeroVo.CardsBattle.Method + mainVO.Level * nextQualityData.MethodInit) + "[-]";

        hit.text = "命中：[e75f5f]" + (int)(mainVO.CardsBattle.Hit + mainVO.Level * currLevelData.HitInit) + "[-]→[76fd5d]"
         + (int)(nextHeroVo.CardsBattle.Hit + mainVO.Level * nextQualityData.HitInit) + "[-]";

        dodge.text = "闪避：[e75f5f]" + (int)(mainVO.CardsBattle.Dodge + mainVO.Level * currLevelData.DodgeInit) + "[-]→[76fd5d]"
        + (int)(nextHeroVo.CardsBattle.Dodge + mainVO.Level * nextQualityData.DodgeInit) + "[-]";

        crit.text = "暴击：[e75f5f]" + (int)(mainVO.CardsBattle.Crit + mainVO.Level * currLevelData.CritInit) + "[-]→[76fd5d]"
         + (int)(nextHeroVo.CardsBattle.Crit + mainVO.Level * nextQualityData.CritInit) + "[-]";

        antiknock.text = "抗暴：[e75f5f]" + (int)(mainVO.CardsBattle.Antiknock + mainVO.Level * currLevelData.AntiknockInit) + "[-]→[76fd5d]"
         + (int)(nextHeroVo.CardsBattle.Antiknock + mainVO.Level * nextQualityData.AntiknockInit) + "[-]";

        List<int> skillList;
        bool maxQuality = false;
        // nextVo and simpleconfig are only rebuilt when below max quality, and they are only read
        // in the non-max branches below.
        if (mainVO.LvData.Quality == mainVO.MaxQuality)
        {
            maxQuality = true;
        }
        else
        {
            maxQuality = false;
            simpleconfig = mainVO.HeroToSimlep();
            simpleconfig.Quality = mainVO.LvData.Quality + 1;
            nextVo = simpleconfig.GetHeroConfigFromSimple(true, 0);
        }
        if (mainVO.LvData.SkillVice != null)
        {
            skillList = mainVO.GetSkillViceData();
            if (skillList == null)
            {
                skillList = new List<int>();
            }

            // The description is a format string with up to three placeholders, and missing values
            // become 0. A list of [12] fills {0}=12, {1}=0, {2}=0.
            leftLab1.text = "[cc00ff]" + Localization.Get("特性技") + " [-]" + string.Format(mainVO.LvData.SkillVice.Desc, skillList.Count <= 0 ? 0 : skillList[0],
                skillList.Count <= 1 ? 0 : skillList[1], skillList.Count <= 2 ? 0 : skillList[2]);

            if (maxQuality)
            {
                rightLab1.text = Localization.Get("已升到最高级");
            }
            else
            {
                skillList = nextVo.GetSkillViceData();
                if (skillList == null)
                {
                    skillList = new List<int>();
                }

                rightLab1.text = "[cc00ff]" + Localization.Get("特性技") + " [-]" + string.Format(nextVo.LvData.SkillVice.Desc, skillList.Count <= 0 ? 0 : skillList[0],
                  skillList.Count <= 1 ? 0 : skillList[1], skillList.Count <= 2 ? 0 : skillList[2]);
            }
        }
        else
        {
            // Without a SkillVice, only the right label is set to the bare caption, and leftLab1
            // keeps whatever it showed before.
            rightLab1.text = "[cc00ff]" + Localization.Get("特性技") + " [-]";
        }

        if (mainVO.LvData.SkillCaptain != null)
        {
            skillList = mainVO.GetSkillCaptionData();
            if (skillList == null)
            {
                skillList = new List<int>();
            }
            // Here each list value replaces its literal "{i}" placeholder in turn, so any number
            // of values is accepted and placeholders without a value stay as text. The right side
            // below uses string.Format with three values instead.
            var s = mainVO.LvData.SkillCaptain.Desc;
            int i = 0;
            foreach (var item in skillList)
            {
                s = s.Replace("{" + i + "}", item + "");
                i++;
            }
            leftLab2.text = "[ff0000]" + Localization.Get("统帅技") + " [-]" + s;

            if (maxQuality)
            {
                rightLab2.text = Localization.Get("已升到最高级");
            }
            else
            {
                skillList = nextVo.GetSkillCaptionData();
                if (skillList == null)
                {
                    skillList = new List<int>();
                }
                rightLab2.text = "[ff0000]" + Localization.Get("统帅技") + " [-]" + string.Format(nextVo.LvData.SkillCaptain.Desc, skillList.Count <= 0 ? 0 : skillList[0],
                    skillList.Count <= 1 ? 0 : skillList[1], skillList.Count <= 2 ? 0 : skillList[2]);
            }
        }
        else
        {
            rightLab2.text = "[ff0000]" + Localization.Get("统帅技") + " [-]";
        }
        
        // Cleared first so a failed lookup leaves the list empty. OnBtnClicked then shows the
        // evolveFailTips text that FindEvolveMaterial returned.
        materialIDs.Clear();
        materialVO = UITool.FindEvolveMaterial(mainVO, out evolveFailTips);
        if (materialVO != null)
        {
            // Mask alpha 0 uncovers the material slot and the animation plays when a material was
            // found; alpha 1 covers it when none was found.
            NGUITools.SetActive(skeletonAnimation, true);
            mask.alpha = 0f;
            materialIDs.Add(materialVO._id);
        }
        else
        {
            mask.alpha = 1f;
            NGUITools.SetActive(skeletonAnimation, false);
        }
        
        // Puts the original object back into the bag at the index of the entry with the same _id.
        int num = UIDataManager.Instance.Bag.FindIndex(a => a._id == BackUpHero._id);
        UIDataManager.Instance.Bag[num] = BackUpHero;
    }

    void OnBtnClicked(GameObject source)
    {


        // Checks run in order (main card, material, coins), and the loading indicator and request
        // start only after all of them pass.
        if (mainVO == null)
        {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "进化"), 2f);
            return;
        }

        if (materialIDs.Count <= 0)
        {
            UITool.ShowFloatMsg(evolveFailTips, 2f);
            return;
        }

        if (UIDataManager.Instance.role.RoleInfo.Coin < costCoinNum)
        {
            // When the prompt's callback receives false, the gold purchase view is opened and
            // CardEvolveCount is set. The request is not sent either way.
            MsgBox.Instance.Show((bool state) =>
            {
                if (!state)
                {
                    Facade.Instance.SendNotification("OPEN_BUYGOLD_VIEW");
                    CardEvolveCount = 1;
                }
            }, string.Empty, Localization.Get("金币不足,是否元宝购买？"), Localization.Get("关闭"), Localization.Get("购买金币"));
            return;
        }
        UITool.ShowLoading(true, true);
        // The coin balance is recorded before the request, and StatisticsManager.LogUserCoin is
        // called in the response callback.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 52;
        UseCards1 cmd = new UseCards1();
        cmd.MajorCard = mainVO._id;
        cmd.MaterialCards = materialIDs;
        // On response: return the material's equipment, remove the material from the bag, merge
        // the reward, then re-read the main card from the bag by _id. effectVO is therefore
        // whatever AddRewardData left there, and it feeds the jinHua effect and the effect slot.
        Cmds1.EvolveCard(cmd, (RewardConfig data) =>
        {
            UITool.ShowLoading(false, true);
            UIDataManager.Instance.role.BackEquipment(materialVO);
            UIDataManager.Instance.Bag.Remove(materialVO);
            UIDataManager.Instance.AddRewardData(data, true, true);
            effectVO = UIDataManager.Instance.Bag.FirstOrDefault(t => t._id == mainVO._id);
            UITool.jinHua.Setup(mainVO, effectVO);
            mainCard.ResetItemVO(null);
            materialCard.ResetItemVO(null);
            effectCard.ResetItemVO(effectVO);

            StatisticsManager.Instance.LogUserCoin();


            // Once the evolved card has reached max quality, the forge view is closed through a
            // notification.
            if (UIDataManager.Instance.GetCardReachMaxQuailty(effectVO))
            {
                //关闭界面	
                Facade.Instance.SendNotification("CLOSE_FORGE");
            }
        });
        // Runs right after the request is sent, without waiting for the response.
        NewGuildManager.Instance.removeGuild(cachedGO, true);
    }

    void OnMainCardClicked(BaseItem source)
    {
    }

    /// <summary>
    /// Opening the view only loads the cost table if it is missing. Hiding it clears the main card
    /// slot.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            if (UIDataManager.Instance.evolveCostList == null)
            {
                // The callback computes the cost the same way as OnMainCardChange, giving 0 if no
                // main card has been chosen yet.
                DataReader.ReadEvolvCostList((List<EvolveCardCostConfig> data) =>
                {
                    UIDataManager.Instance.evolveCostList = data;
                    costCoinNum = data == null || currLevelData == null ?
                     0 : data[Mathf.Clamp(currLevelData.Quality - 1, 0, data.Count - 1)].Coin;
                    costCoin.text = costCoinNum.ToString();

                });
            }
            return;
        }
        mainCard.ResetItemVO(null);
    }
    /// <summary>
    /// Toggles the property panel. Going up moves it by moveDistance, capped at local y 195; going
    /// down floors it at 67. For example, y 100 goes up to 195 (220 is over the cap), then back
    /// down to 75.
    /// </summary>
    public void MoeveDetailPanel()
    {
        float targetY;

        if (isUp)
        {
            isUp = false;

            if (PropertyPanel.transform.localPosition.y + moveDistance > 195)
            {
                targetY = 195;
            }
            else
            {
                targetY = PropertyPanel.transform.localPosition.y + moveDistance;
            }
            LeanTween.moveLocalY(PropertyPanel, targetY, 0.3f);

            // Tweens the clip offset from its current y to -moveDistance over 0.3 s, applying each
            // step through value.
            LeanTween.value(PropertyPanel, value, PropertyPanel.GetComponent<UIPanel>().clipOffset.y, -moveDistance, 0.3f);

            // The button is flipped vertically and its collider centre mirrored so that it points
            // and hits on the correct side for the next toggle.
            moveBtn.transform.localScale = new Vector3(1, -1, 1);
            moveBtn.GetComponent<BoxCollider>().center = new Vector3(-147.06f, -35);

        }
        else
        {
            if (PropertyPanel.transform.localPosition.y - moveDistance < 67)
            {
                targetY = 67;
            }
            else
            {
                targetY = PropertyPanel.transform.localPosition.y - moveDistance;
            }
            LeanTween.moveLocalY(PropertyPanel, targetY, 0.3f);
            // The clip offset returns to 0 as the panel moves back down.
            LeanTween.value(PropertyPanel, value, PropertyPanel.GetComponent<UIPanel>().clipOffset.y, 0f, 0.3f);
            isUp = true;
            moveBtn.transform.localScale = new Vector3(1, 1, 1);
            moveBtn.GetComponent<BoxCollider>().center = new Vector3(-147.06f, 35);
        }
    }
    /// <summary>
    /// Called on every tween step. It sets only the clip offset's y, keeping x at 0.
    /// </summary>
    void value(float val)
    {
        PropertyPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, val);
    }
}
