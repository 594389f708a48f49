/*
 * Mediates the card attribute screen. Open notifications carry a HeroConfig body, which is stored
 * as cardVO together with the chosen tab, and Update pushes that card, its bag index and its lock
 * state into CardAttributelView. Clicks from the view and from its equipment sub-view share
 * OnClickBtn: close, evolve, skill upgrade, lock toggle, left-tab switches, previous/next browsing
 * and tab changes. The Atlas tab blocks the actions that change a card. A skill upgrade checks
 * level and coins and then sends a request, and SendSkill blocks repeats until the callback.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class CardAttributeMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "CardAttributeMediator";

    public static CardAttributeMediator Instance;

    public CardAttributelView view;

    /// <summary>
    /// When this is Atlas, evolve, skill upgrade, collect, noteling and tab switches show a message
    /// and do nothing else.
    /// </summary>
    public CardAttributelView.Tab currTab;

    public HeroConfig cardVO;

    /// <summary>
    /// Static copy of the card passed to the evolve screen.
    /// </summary>
    public static HeroConfig cardEvolve;

    CardsQualityDataConfig levelData;

    /// <summary>
    /// Bag index of cardVO, recomputed in Update; NextCard steps from it.
    /// </summary>
    int cardIndex;
    /// <summary>
    /// True from the skill request until its callback starts; UpgradeSkill returns while it is set.
    /// </summary>
    bool SendSkill;

    int levelUpCoin;
    /// <summary>
    /// Third skill-kill value before the upgrade; the callback subtracts it from the new value to
    /// show the gain.
    /// </summary>
    int lastSkillValeue;

    public CardAttributeMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        var tempValue = new List<string>();
        tempValue.Add("OPEN_CARD_DETAIL");
        tempValue.Add("OPEN_UPGRADE");
        tempValue.Add("UPDATE_BAG");
        tempValue.Add("ADD_STRENGTH_GUILD");
        tempValue.Add("ADD_EVOlE_GUILD");
        tempValue.Add("ADD_EQUIMENT_GUILD");
        tempValue.Add("OPEN_CARD_SKILL");
        return tempValue;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_CARD_SKILL":
                Debug.Log("打开技能升级界面");
                // The body must be a HeroConfig; otherwise the as-cast yields null and reading
                // LvData throws.
                cardVO = notification.Body as HeroConfig;
                levelData = cardVO.LvData;
                currTab = CardAttributelView.Tab.Equipment;
                OpenView();
                view.ShowLeftTab(CardAttributelView.LeftTab.Skill );
                break;
            case "OPEN_CARD_DETAIL":
                cardVO = notification.Body as HeroConfig;
                levelData = cardVO.LvData;
                // Atlas mode survives repeated detail openings. Any other tab becomes Upgrade, and
                // only OPEN_UPGRADE or OPEN_CARD_SKILL replace Atlas.
                currTab = (currTab == CardAttributelView.Tab.Atlas ? CardAttributelView.Tab.Atlas : CardAttributelView.Tab.Upgrade);
                OpenView();

                view.ShowLeftTab( CardAttributelView.LeftTab.Card );
                break;
            case "OPEN_UPGRADE":
                currTab = CardAttributelView.Tab.Upgrade;
                cardVO = notification.Body as HeroConfig;
                levelData = cardVO.LvData;
                OpenView();
                view.ShowLeftTab( CardAttributelView.LeftTab.Card );
                break;
            case "UPDATE_BAG":
                // If the bag no longer holds this instance, cardVO is rebound to the bag entry
                // with the same _id, or to null if none exists.
                if (cardVO != null && !UIDataManager.Instance.Bag.Contains(cardVO))
                {
                    cardVO = UIDataManager.Instance.Bag.Find(t => t._id == cardVO._id);
                }
                break;
            case "ADD_STRENGTH_GUILD":
            case "ADD_EVOlE_GUILD":
            case "ADD_EQUIMENT_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;




        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("CardAttribute", UITool.PanelType.Center); baseView = view = new CardAttributelView(go);
        base.Init();
    }

    protected override void Update()
    {
        // Runs the bag lookup first so that the view's index is set before view.Set draws the
        // card.
        cardIndex = UIDataManager.Instance.GetBagIndex(cardVO);
        view.cardIndex = cardIndex;
        view.Set(cardVO, currTab);
        view.ShowCollctTips = false;
        view.collectBtnIsCollect = cardVO.Locked;
    }

    protected void CheckSkillUpgrade()
    {
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 51;
        UITool.ShowLoading(true);
        // Set before sending so that clicks made while the request is pending are ignored.
        SendSkill = true;
        Cmds1.HeroSkillUpgrade(cardVO._id, 1, data =>
        {
            SendSkill = false;
            if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step9)
            {
                NewGuildManager.Instance.removeGuild(view.cachedGO, true);

            }
            UITool.ShowLoading(false);
            UIDataManager.Instance.AddRewardData(data, true, true);
            StatisticsManager.Instance.LogUserCoin();
            Log.Cly("减少金币:" + levelUpCoin);

       

            //播放胜利动画
            if (view.cardEquipemtView.modelAnim.AnimationName != "Win")
            {
                // The win animation plays once, and the looping idle animation is queued after it;
                // nothing is queued when "Win" is already playing.
                view.cardEquipemtView.modelAnim.state.SetAnimation(0, "Win", false);
                //加载IDLE动画。
                view.cardEquipemtView.modelAnim.state.AddAnimation(0, "Idle", true, 0f);
            }


            view.UpdateVo();

            if (cardVO.LvData.SkillKill != null)
            {
                List<int> kValues = cardVO.GetSkillKillData();
                // New third skill-kill value minus the saved one; e.g. 120 before and 150 after
                // put 30 in place of "{2}". kValues needs at least three entries.
                var plus = kValues == null ? 0 : kValues[2] - lastSkillValeue;
                var str = cardVO.LvData.SkillKill.LevelDesc.Replace("{2}", plus.ToString());
                UITool.ShowFloatMsg(str, 2f);
            }
        }
        , null
        );
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
        // The main view and the equipment sub-view both report to the same switch, so their button
        // names must not overlap unless they mean the same action.
        view.cardEquipemtView.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                //新手引导
                PureMVC.Patterns.Facade.Instance.SendNotification("UP_FIGHT");
                if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step7)
                {//新手引导强化(收藏)
                    NewGuildManager.Instance.removeGuild(view.cardUpgradeView.cachedGO, true);
                    SendNotification("CLOSE_CHARACTAR");
                }
                else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP5)
                {
                    NewGuildManager.Instance.removeGuild(view.cardEquipemtView.cachedGO, true);
                    SendNotification("CLOSE_CHARACTAR");
                }
                // Cleared on close, so the next opening must supply the card in its notification
                // body.
                cardVO = null;
                break;
            case "Btn_Evole":
                    if (currTab == CardAttributelView.Tab.Atlas)
                    {
                        UITool.ShowFloatMsg(Localization.Get("图鉴模式不可用"),2f);
                        return;
                    }

                    if (UIDataManager.Instance.GetCardReachMaxQuailty(cardVO))
                    {
                        UITool.ShowFloatMsg(Localization.Get("卡牌已进化到最大品质"), 2f);
                        return;
                    }
                //新手引导进化(进化)
                if (NewGuildManager.isGuilding)
                {
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step4)
                    {
                        SendNotification("OPEN_EVOLVE", cardVO);
                        cardEvolve = cardVO;
                        NewGuildManager.Instance.removeGuild(view.cachedGO, true);
                    }
                }
                else
                {
                    SendNotification("OPEN_EVOLVE", cardVO);
                    cardEvolve = cardVO;
                }
                break;
            case "UpgradeSkill":
                if (currTab == CardAttributelView.Tab.Atlas)
                {
                    UITool.ShowFloatMsg(Localization.Get("图鉴模式不可用"), 2f);
                    return;
                }
                UpgradeSkill();
                break;
            case "Btn_Collect":
                if (currTab == CardAttributelView.Tab.Atlas)
                {
                    UITool.ShowFloatMsg(Localization.Get("图鉴模式不可用"), 2f);
                    return;
                }
                if (cardVO.Locked)
                {
                    // The lock state, tip and button text change only in the server callbacks, so
                    // the local state follows the server reply.
                    Cmds1.UnLockHero(UIDataManager.Instance.GetBagIndex(cardVO), data =>
                    {
                        cardVO.Locked = false;
                        view.ShowCollctTips = false;
                        view.collectBtnText = (!cardVO.Locked) ? "收藏" : "取消收藏";
                        view.collectBtnIsCollect = cardVO.Locked;
                    }
                    , null);
                }
                else
                {
                    Cmds1.LockHero(UIDataManager.Instance.GetBagIndex(cardVO), data =>
                    {
                        cardVO.Locked = true;
                        view.collectBtnText = (!cardVO.Locked) ? "收藏" : "取消收藏";
                        view.ShowCollctTips = true;
                        view.collectBtnIsCollect = cardVO.Locked;
                    }
                    , null);
                }

                break;
            case "Btn_LianXue":
                view.ShowLeftTab(CardAttributelView.LeftTab.Lianxue);
                break;
            case "Btn_Attribute":
                view.cardEquipemtView.Btn_AttributeSp.spriteName = "huatubiao";
                // Renaming the button sends its next click to the "Btn_Yuanhua" case, which shows
                // the Card tab. That case does not rename it back.
                view.cardEquipemtView.Btn_Attribute.name = "Btn_Yuanhua";
                view.ShowLeftTab(CardAttributelView.LeftTab.Attribute);
                break;
            case "Btn_Yuanhua":
                view.ShowLeftTab(CardAttributelView.LeftTab.Card);
                break;
            case "LeftBtn":
                int maxb = UIDataManager.Instance.Bag.Count;
                // The last valid index is bag count minus 1, so NextCard stops at either end of
                // the bag.
                NextCard(cardIndex, maxb - 1, false);
                break;
            case "RightBtn":
                int maxN = UIDataManager.Instance.Bag.Count;
                NextCard(cardIndex, maxN - 1, true);
                break;
            case "Btn_Noteling":
                if (currTab == CardAttributelView.Tab.Atlas)
                {
                    UITool.ShowFloatMsg(Localization.Get("图鉴模式不可用"), 2f);
                    return;
                }
                SendNotification("OPEN_NOTELING_VIEW", cardVO);
                break;
            case "Btn_Skill":
                view.ShowLeftTab(CardAttributelView.LeftTab.Skill);
                break;
            case "TabBtn_Upgrade":
                if (currTab == CardAttributelView.Tab.Atlas)
                {
                    UITool.ShowFloatMsg(Localization.Get("图鉴模式不可用"), 2f);
                    return;
                }
                view.Set(cardVO, CardAttributelView.Tab.Upgrade);
                // This removes the guide marker whatever the current guide step is.
                NewGuildManager.Instance.removeGuild(view.cachedGO, true);
                break;
            case "TabBtn_Equipment":
                if (currTab == CardAttributelView.Tab.Atlas)
                {
                    UITool.ShowFloatMsg(Localization.Get("图鉴模式不可用"), 2f);
                    return;
                }
                view.Set(cardVO, CardAttributelView.Tab.Equipment);
                break;
        }
    }


    /// <summary>
    /// Steps one index in the chosen direction and recursively skips cards with Leadership above
    /// 900 or Quality below 3. If it leaves the range, the current card stays shown; e.g. from
    /// index 4 in a bag of 6, if index 5 is skipped, index 6 is out of range and nothing changes.
    /// </summary>
    private void NextCard(int currIndex, int indexMax, bool isNext)
    {
        var tempValue = 0;
        tempValue = currIndex + (isNext ? 1 : -1);
        if (tempValue >= 0 && tempValue <= indexMax)
        {
            HeroConfig hero = UIDataManager.Instance.Bag[tempValue];
            CardsQualityDataConfig lv = hero.LvData;
            if (lv.Leadership > 900 || lv.Quality < 3)
            {
                NextCard(tempValue, indexMax, isNext);
                return;
            }
            else {
                cardVO = UIDataManager.Instance.Bag[tempValue];
                levelData = lv;
                // Keeps the tab that the view is showing while browsing.
                currTab = view.currTab ;
                Update();
            }
        }
    }

    private void CompoundHanlder(bool value)
    {

    }

    //武将技能升级
    private void UpgradeSkill()
    {
        if (SendSkill)
        {
            return;
        }

        // Upgrading is allowed only while the skill level plus one is below the hero level. E.g. a
        // level 10 hero with skill level 8 passes (9 < 10), but skill level 9 is refused. The cost
        // is looked up for skill level plus two, so key 10 in that case.
        if (cardVO.SkillKillLevel + 1 < cardVO.Level)
        {
            List<int> kValues = cardVO.GetSkillKillData();
            lastSkillValeue = kValues == null ? 0 : kValues[2];
            levelUpCoin = DataReader.GetSkillLevelUpCoin(cardVO.SkillKillLevel + 2);
            Log.Cly("levelUpCoin:" + levelUpCoin);
            // Coins are checked on the client before the request is sent.
            if (levelUpCoin > UIDataManager.Instance.role.RoleInfo.Coin)
            {
                UITool.ShowFloatMsg("金币不足",2f);
                return;
            }
            CheckSkillUpgrade();
        }
        else {
            UITool.ShowFloatMsg(Localization.Get("技能等级不可超过武将等级"),2f);
        }

    }

    //添加新手引导
    private void addNewGuild()
    {
        // Each guide step puts one marker at a fixed position on the view, or on the upgrade or
        // equipment sub-view that the step points to. Steps not listed add nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step4)
        {//新手引导强化(兵线等级)
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(426f, -445f, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step4)
        {//新手引导进化(进化)
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(264f, -574f, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step5)
        {//新手引导强化(强化)
            NewGuildManager.Instance.addGuild(view.cardUpgradeView.cachedGO, new Vector3(345f, 109f, 0f), 2, 1.5f);//onlystate 1＝出现的光，不动  2＝手指  3＝手指移动先出出现光，再移动
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step6)
        {//新手引导强化(退出)
            NewGuildManager.Instance.addGuild(view.cardUpgradeView.cachedGO, new Vector3(524f, -278f, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step7)
        {//新手引导强化(收藏)
            NewGuildManager.Instance.addGuild(view.cardUpgradeView.cachedGO, new Vector3(637f, -46f, 0f), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP3)
        {
            NewGuildManager.Instance.addGuild(view.cardEquipemtView.cachedGO, new Vector3(120f, -137f, 0f), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP4)
        {
            NewGuildManager.Instance.addGuild(view.cardEquipemtView.cachedGO, new Vector3(-219f, -107.66f, 0f), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP5)
        {
            NewGuildManager.Instance.addGuild(view.cardEquipemtView.cachedGO, new Vector3(635f, -43f, 0f), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP10)
        {
            NewGuildManager.Instance.addGuild(view.cardEquipemtView.cachedGO, new Vector3(-272f, -115f, 0f), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step9)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-114f, -216f, 0f), 1, 1.5f);
        }
    }


}
