/*
 * Drives the card detail panel for either an owned hero card or a fragment. A notification
 * supplies the card, or builds one from the fragment's base card config and quality, and then
 * opens the view. Update then pushes the current card, the tab and the arrow visibility into
 * CardDetailView. Button presses arrive from the view as GameObject names through onClickBtn and
 * are dispatched here to the upgrade, evolve, lock, compound, skill or browse actions. Skill
 * levels are applied locally at once but counted in skillAddLevel, and CheckSkillUpgrade sends
 * them in one request on close or before switching to another bag card.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;
public class CardDetailMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "CardDetailMediator";
    public static CardDetailMediator Instance;
    private CardDetailView view;
    /// <summary>
    /// Passed to view.Set on every Update to choose which section of the panel is shown.
    /// </summary>
    public CardDetailView.Tab currTab = CardDetailView.Tab.BagCard;
    private FragmentConfig debrisVO;
    public HeroConfig cardVO;
    private CardsQualityDataConfig levelData;
    /// <summary>
    /// The bag position of the shown card, cached by Update; NextCard starts from it when an arrow
    /// is pressed.
    /// </summary>
    private int cardIndex = 0;
    /// <summary>
    /// The number of skill levels bought locally for the current card that have not yet been sent
    /// to the server.
    /// </summary>
    private int skillAddLevel = 0;

    public CardDetailMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_DEBRIS_DETAIL");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_CARD_DETAIL":
                cardVO = notification.Body as HeroConfig;
                // levelData is kept beside cardVO because upGradeCard reads its MaxLv rather than
                // reading cardVO.LvData.
                levelData=cardVO.LvData;
              
                OpenView();
                break;

            case "OPEN_DEBRIS_DETAIL":
                debrisVO = notification.Body as FragmentConfig;
                CardsConfig vo = UIDataManager.Instance.GetHeroBaseConfigByName(debrisVO.CardsName);

                // A fragment is shown as a full card: the base config is turned into a HeroConfig,
                // and the level data for the fragment's own quality is attached so the view shows
                // that quality.
                cardVO = vo.CardsToSimple().GetHeroConfigFromSimple(true);
                levelData = vo.GetLvDataByQuality(debrisVO.Quality);
                cardVO.LvData = levelData;
               
                OpenView();
                view.debrisDetail.debrisCount = UIDataManager.Instance.GetFragmentConut(debrisVO);
             
                break;

            // Both guide notifications only place a guide marker while the view exists;
            // addNewGuild picks the marker position from the current guide step.
            case "ADD_STRENGTH_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case "ADD_EVOlE_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("CardDetail", UITool.PanelType.Center);
        baseView = view = new CardDetailView(go);
        base.Init();
    }

    protected override void Update()
    {
        // Set must run first, because its call to ShowCard(true) turns both arrows on; the two
        // lines below then hide whichever arrow has no neighbour.
        view.Set(cardVO, currTab);
        view.ShowCollctTips = false;
        view.collectBtnIsCollect = cardVO.Locked;
        cardIndex = UIDataManager.Instance.GetBagIndex(cardVO);
        view.leftBtn.SetActive(cardIndex != 0);
        // With a bag of 5 cards, index 4 hides the right arrow and index 0 hides the left one.
        view.rightBtn.SetActive(cardIndex != UIDataManager.Instance.Bag.Count - 1);
    }

    protected override void Close()
    {
        base.Close();
        // Pending skill levels are sent after the panel closes, so levels bought just before
        // closing are not lost.
        CheckSkillUpgrade();
    }

    protected void CheckSkillUpgrade()
    {
        // skillAddLevel is reset right after the request is issued, not in the callback, so a
        // later call (for example on close after a card switch) cannot send the same levels twice.
        if (skillAddLevel > 0)
        {
            // The coin snapshot is taken after UpgradeSkill has already deducted the cost locally,
            // so it reflects the balance after spending.
            StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
            StatisticsManager.Instance.CoinType = 51;
            Cmds1.HeroSkillUpgrade(cardVO._id, skillAddLevel, data =>
            {
                UIDataManager.Instance.AddRewardData(data, true, true);
                StatisticsManager.Instance.LogUserCoin();
            });
            skillAddLevel = 0;
        }
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Upgrade":
                // During the new-player guide the upgrade only proceeds at the Strength_Step4
                // step, and it also removes the guide marker; at any other guide step the press is
                // ignored.
                if (DataSource.newguide)
                {
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step4)
                    {
                        upGradeCard();
                        NewGuildManager.Instance.removeGuild(view.bagCardDetail.cachedGO, true);
                    }
                }
                else
                {
                    upGradeCard();
                }
                break;
            case "Evolve":
                // A card already at its highest quality only gets a float message and does not
                // open the evolve panel.
                if (UIDataManager.Instance.GetCardReachMaxQuailty(cardVO))
                {
                    UITool.ShowFloatMsg(Localization.Get("卡牌已进化到最大品质"));
                }
                else
                {
                    if (DataSource.newguide)
                    {
                        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step4)
                        {
                            SendNotification("OPEN_EVOLVE", cardVO);
                            NewGuildManager.Instance.removeGuild(view.bagCardDetail.cachedGO, true);
                        }
                    }
                    else
                    {
                        SendNotification("OPEN_EVOLVE", cardVO);
                    }
                }
                break;
            case "UpgradeSkill":
                UpgradeSkill();
                break;
            case "Collect":
               
                // The lock state is toggled on the server by bag index; cardVO.Locked, the button
                // label and the sprite change only in the response callback.
                if (cardVO.Locked)
                {
                    Cmds1.UnLockHero(UIDataManager.Instance.GetBagIndex(cardVO), (data) =>
                    {
                        Log.Wsy("unlocked:" + data);
                        cardVO.Locked = false;
                        view.ShowCollctTips = true;
                        view.collectBtnText = !cardVO.Locked ? "收藏" : "取消收藏";
                        view.collectBtnIsCollect = cardVO.Locked;
                    });
                }
                else
                {
                    Cmds1.LockHero(UIDataManager.Instance.GetBagIndex(cardVO), (data) =>
                    {
                        Log.Wsy("locked:" + data);
                        cardVO.Locked = true;
                        view.collectBtnText = !cardVO.Locked ? "收藏" : "取消收藏";
                        view.ShowCollctTips = false;
                        view.collectBtnIsCollect = cardVO.Locked;
                    });

                }

                break;

            case "Compound":
                int debrisindex = 0;

                FragmentSimpleConfig temp = (UIDataManager.Instance.role.Fragments.Find(a => a.Name == debrisVO.Name));
                debrisindex = UIDataManager.Instance.GetDebrisIndex(temp);

                // For example, if 30 are needed with 25 own fragments and 10 universal ones, 35 ≥
                // 30 passes and 30 − 25 = 5 universal fragments must be confirmed in a message box
                // first.
                if ((view.debrisDetail.debrisCount + view.debrisDetail.wannengSuipanCount) >= DebrisCardDetailView.Compound_Num)
                {
                    int costWannengSuipanCount = -1;
                    costWannengSuipanCount = DebrisCardDetailView.Compound_Num - view.debrisDetail.debrisCount;

                    if (costWannengSuipanCount > 0)
                    {
                        MsgBox.Instance.Show(CompoundHanlder, string.Empty, string.Format(Localization.Get("确定使用{0}个万能碎片合成卡牌?"), costWannengSuipanCount.ToString()), Localization.Get("确定"), Localization.Get("取消"));
                    }
                    else
                    {
                        // The card's own fragments cover the whole cost, so compounding runs
                        // without a confirmation.
                        CompoundHanlder(true);
                    }
                }
                else
                {
                    UITool.ShowFloatMsg("碎片不足");
                }
                break;

            case "Showlian":
                view.ShowLianxie();
                break;
            case "resourceBtn":
                view.ShowCard();
                break;
            case "LeftBtn":
                int currMaxIndex = UIDataManager.Instance.Bag.Count;
                // Both arrows pass Bag.Count − 1 as the upper bound; the direction comes only from
                // the isNext flag.
                NextCard(cardIndex, currMaxIndex - 1, false);
                break;
            case "RightBtn":
                int currMinIndex = UIDataManager.Instance.Bag.Count;
                NextCard(cardIndex, currMinIndex - 1, true);
                break;
        }
    }
    /// <summary>
    /// Moves to the neighbouring bag card, skipping cards whose Leadership is above 900 by
    /// recursing in the same direction. For example, in a bag of 5 at index 2 going right: if index
    /// 3 is skipped, index 4 is tried. If that is skipped too, index 5 is out of range and the
    /// current card stays shown.
    /// </summary>
    private void NextCard(int currIndex, int indexMax, bool isNext)
    {
        int index = 0;
        if (isNext == true)
        {
            index = currIndex + 1;
        }
        else
        {
            index = currIndex - 1;

        }
        if (index >= 0 && index <= indexMax)
        {
            HeroConfig temp = UIDataManager.Instance.Bag[index];
            CardsQualityDataConfig tempQuality = temp.LvData;
            if (tempQuality.Leadership > 900)
            {
                NextCard(index, indexMax, isNext);
                return;
            }
            // Pending skill levels are flushed before cardVO is replaced, because
            // CheckSkillUpgrade sends them under cardVO._id.
            CheckSkillUpgrade();
            cardVO = temp;
            levelData = tempQuality;
            Update();
        }
    }

    /// <summary>
    /// Receives the message box answer, or true directly when no universal fragments are needed;
    /// false does nothing.
    /// </summary>
    private void CompoundHanlder(bool value)
    {
        if (value)
        {
            UITool.ShowLoading(isShow: true);
            Cmds1.FragmentCombining(debrisVO.Name, (RewardConfig data) =>
            {
                UITool.ShowLoading(false);
                view.debrisDetail.buff.Go();
                UITool.ShowFloatMsg(Localization.Get("合成成功"));
                FragmentSimpleConfig temp = (UIDataManager.Instance.role.Fragments.Find(a => a.Name == debrisVO.Name));
                int wannengSummP = 0;
                if (temp != null)
                {
                    // The local counts are corrected by hand: with 25 owned and 30 needed, Count
                    // becomes −5, so 5 is charged to the universal fragments and Count is clamped
                    // to 0.
                    temp.Count -= DebrisCardDetailView.Compound_Num;
                    if (temp.Count < 0)
                    {
                        wannengSummP = Mathf.Abs(temp.Count);
                        temp.Count = 0;
                    }

                }
                
                if (view.debrisDetail.wannengConig != null)
                {
                    view.debrisDetail.wannengConig.Count -= wannengSummP;
                    view.debrisDetail.SetWannengCount();
                }

                UIDataManager.Instance.AddRewardData(data, false, true);

                SendNotification("UPDATE_DEBRIS_BAG");
                // A negative count from GetFragmentConut is shown as 0.
                view.debrisDetail.debrisCount = UIDataManager.Instance.GetFragmentConut(debrisVO) >= 0 ? UIDataManager.Instance.GetFragmentConut(debrisVO) : 0;
                view.debrisDetail.CardSke.gameObject.SetActive(true);
                // Plays the "go" animation once on track 1 and hides the skeleton object again
                // when that animation ends.
                view.debrisDetail.CardSke.state.SetAnimation(1, "go", false).End += delegate (Spine.AnimationState state, int trackindex)
                    {
                        view.debrisDetail.CardSke.gameObject.SetActive(false);
                    };

            });
        }
    }

    private void UpgradeSkill()
    {
        // The skill level must stay below the card level: skill 3 at card level 5 passes (4 < 5),
        // while skill 4 at level 5 shows the limit message.
        if (cardVO.SkillKillLevel + 1 < cardVO.Level)
        {
            // The coin cost is looked up for SkillKillLevel + 2, and the balance is checked before
            // anything changes.
            int currCoin = DataReader.GetSkillLevelUpCoin(cardVO.SkillKillLevel + 2);
            if (currCoin > UIDataManager.Instance.role.RoleInfo.Coin)
            {
                UITool.ShowFloatMsg("金币不足");
                return;
            }
            // The level and coin changes are local only; the server sees them when
            // CheckSkillUpgrade sends skillAddLevel.
            skillAddLevel++;
            cardVO.SkillKillLevel += 1;
            UIDataManager.Instance.role.RoleInfo.Coin -= currCoin;
            SendNotification("UPDATE_ROLE_INFO");
            // Plays "Win" once and queues looping "Idle" after it; if "Win" is already playing, it
            // is not restarted.
            if (view.bagCardDetail.modelAnim.AnimationName != "Win")
            {
                view.bagCardDetail.modelAnim.state.SetAnimation(0, "Win", false);
                view.bagCardDetail.modelAnim.state.AddAnimation(0, "Idle", true, 0f);
            }
            Update();
            if (cardVO.LvData.SkillKill != null)
            {
                int quality = cardVO.LvData.Quality;
                string msg = string.Empty;
                // The "{2}" placeholder in the level description gets Value1 when it is positive,
                // otherwise Value2.
                if (cardVO.LvData.SkillKill.Value1 > 0)
                {
                    msg = cardVO.LvData.SkillKill.LevelDesc.Replace("{2}", cardVO.LvData.SkillKill.Value1.ToString());
                }
                else
                {
                    msg = cardVO.LvData.SkillKill.LevelDesc.Replace("{2}", cardVO.LvData.SkillKill.Value2.ToString());
                }
                UITool.ShowFloatMsg(msg);
            }
        }
        else
        {
            UITool.ShowFloatMsg(Localization.Get("技能等级不可超过武将等级"));
        }
    }

    private void upGradeCard()
    {
        // Opening the upgrade panel needs two things: the card must be below its quality's MaxLv,
        // and its level must not exceed the role level.
        if (cardVO.Level < levelData.MaxLv)
        {
            if (cardVO.Level > UIDataManager.Instance.role.RoleInfo.Level)
            {
                UITool.ShowFloatMsg("卡牌等级大于角色等级，无法强化");
            }
            else
            {
                SendNotification("OPEN_UPGRADE", cardVO);
            }
        }
        else
        {
            UITool.ShowFloatMsg("已达等级上限");
        }
    }
    /// <summary>
    /// The two guide steps use different marker offsets on the same bag card detail object; if
    /// neither step is current, no marker is added.
    /// </summary>
    private void addNewGuild()
    {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step4)
        {
            NewGuildManager.Instance.addGuild(view.bagCardDetail.cachedGO, new Vector3(140f, -276f, 0f), 1, 1.5f);
        }
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step4)
        {
            NewGuildManager.Instance.addGuild(view.bagCardDetail.cachedGO, new Vector3(291f, -278f, 0f), 1, 1.5f);
        }
    }
}
