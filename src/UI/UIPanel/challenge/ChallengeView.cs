/*
 * The main arena panel. InitStatic collects the buttons in a fixed order, six rank digit sprites,
 * the rule popup and the record popup (published in the static recordView). It also builds five
 * opponent slots cloned from one template and the defence lineup view. Callers push data in
 * through SetMainViewInfo and SetChallengeRoles. Button handlers play a sound and either send
 * PureMVC notifications or open subviews. Buying extra challenges goes through a confirm box whose
 * accept path checks remaining buy times and gold before calling Cmds1.BuyShopItem.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Linq;

public class ChallengeView : BasePanel
{
    private GameObject closeBtn;
    /// <summary>
    /// Invoked with the name of the clicked close button GameObject.
    /// </summary>
    public StringDelegate onClickBtn;
    public GameObject MainViewGO;
    public List<UIButton> ArenaBtns = new List<UIButton>();
    public UILabel MyRankingUiLabel;
    private List<UISprite> numbers;
    public UILabel MyChallengeTimeUiLabel;
    public UILabel MyFightUiLabel;
    public List<ChallengeRoleItem> ChallengeRoles = new List<ChallengeRoleItem>();
    public GameObject RuleGO;
    public UILabel RuleUiLabel;
    public GameObject RuleCloseBtn;
    /// <summary>
    /// Static so ChallengeRecordItem rows can reach AgainBtnDelegate without holding a reference.
    /// Each ChallengeView that initialises replaces it.
    /// </summary>
    public static ChallengeRecordView recordView;
    DefendCardItemView defendView;
    UISprite recordTips;
  
    public ChallengeView(GameObject go) : base(go)
    {
        // The shop entry for buying challenge times supplies the price, amount and effect text
        // used in buyChanceBtn and RefreshData.
        bagGridProp = DataReader.GetShopConfig(BuyShopItemType.BuyJJCNum.ToString());
    }

    protected override void InitStatic()
    {
        MainViewGO = mTrans.Find("Center/MainView").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        // ArenaBtns order is 0 rule, 1 ranking, 2 record, 3 set cards, 4 buy chance, 5 refresh.
        // AddEvent binds by these indexes, so inserting a button shifts every later handler.
        UIButton tuiJianBtn = MainViewGO.transform.Find("MyRoleInfo/Btns/Button_Rule").gameObject.GetComponent<UIButton>();
        ArenaBtns.Add(tuiJianBtn);
        UIButton arenaRankBtn = MainViewGO.transform.Find("MyRoleInfo/Btns/Button_Ranking").gameObject.GetComponent<UIButton>();
        ArenaBtns.Add(arenaRankBtn);
        UIButton arenaRecardBtn = MainViewGO.transform.Find("MyRoleInfo/Btns/Button_Record").gameObject.GetComponent<UIButton>();
        recordTips = MainViewGO.transform.Find("MyRoleInfo/Btns/Button_Record/Tips").gameObject.GetComponent<UISprite>(); ;
        ArenaBtns.Add(arenaRecardBtn);
        UIButton cardsSetBtn = MainViewGO.transform.Find("Defend/Button_SetCards").gameObject.GetComponent<UIButton>();
        ArenaBtns.Add(cardsSetBtn);

        UIButton buyChanceBtn = MainViewGO.transform.Find("MyRoleInfo/Btns/Button_buychance").gameObject.GetComponent<UIButton>();
        ArenaBtns.Add(buyChanceBtn);
        UIButton refresBtn = MainViewGO.transform.Find("MyRoleInfo/Btns/Button_refresh").gameObject.GetComponent<UIButton>();
        ArenaBtns.Add(refresBtn);

        MyRankingUiLabel = MainViewGO.transform.Find("MyRoleInfo/Ranking/Label_Ranking").gameObject.GetComponent<UILabel>();
        numbers = new List<UISprite>();
        // Six sprites means SetMyRankingUiLabel can draw at most six digits.
        for (var i = 0; i < 6; i++)
        {
            numbers.Add(MainViewGO.transform.Find("MyRoleInfo/Ranking/Numbers/Sprite" + i).GetComponent<UISprite>());
        }
        MyChallengeTimeUiLabel = MainViewGO.transform.Find("MyRoleInfo/Chance/Label_Time").gameObject.GetComponent<UILabel>();
        MyFightUiLabel = MainViewGO.transform.Find("MyRoleInfo/Fight/Label_Ranking").gameObject.GetComponent<UILabel>();
        RuleGO = mTrans.Find("Center/Rule").gameObject;
        RuleUiLabel = mTrans.Find("Center/Rule/Panel/Label").gameObject.GetComponent<UILabel>();
        RuleCloseBtn = mTrans.Find("Center/Rule/Btn_Close").gameObject;
        recordView = new ChallengeRecordView(mTrans.Find("Center/Record").gameObject);

        GameObject m_ChallengeRoles = MainViewGO.transform.Find("Challenge/Role").gameObject;
        Vector3 TemPosition = m_ChallengeRoles.transform.localPosition;
        ChallengeRoleItem creMFirstItem = new ChallengeRoleItem(m_ChallengeRoles);
        ChallengeRoles.Add(creMFirstItem);
        // Four clones are placed in 170-unit x steps from the template, giving five slots. For
        // example, slot 3 sits at template x + 510.
        for (var i = 1; i < 5; i++)
        {
            GameObject tempObj = (GameObject)UnityEngine.Object.Instantiate(m_ChallengeRoles);
            UITool.AddChild(tempObj, m_ChallengeRoles.transform.parent.gameObject);
            tempObj.transform.localPosition = TemPosition + new Vector3(i * 170, 0, 0);
            ChallengeRoleItem creMTempItem = new ChallengeRoleItem(tempObj);
            ChallengeRoles.Add(creMTempItem);
        }

        defendView = new DefendCardItemView(MainViewGO.transform.Find("Defend").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(RuleCloseBtn).onClick = ClickRuleClose;

        EventDelegate.Add(ArenaBtns[0].onClick, ClickRuleBtn);
        EventDelegate.Add(ArenaBtns[1].onClick, ClickRankingBtn);
        EventDelegate.Add(ArenaBtns[2].onClick, ClickRecordBtn);
        EventDelegate.Add(ArenaBtns[3].onClick, ClickSetCardsBtn);
        EventDelegate.Add(ArenaBtns[4].onClick, buyChanceBtn);
        EventDelegate.Add(ArenaBtns[5].onClick, refreshChangeler);
    }

    private  void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn.Invoke(source.name);
        }
    }


    void refreshChangeler()
    {
        Facade.Instance.SendNotification("REFRESH_CHALLENGE");
    }
    void buyChanceBtn()
    {
        UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyJJCNum);
        MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, string.Format(Localization.Get("确定花费 [ff0000]{0} [-]元宝购买 [00ff00]{1}[-]个 {2}?"),
                                bagGridProp.currPrice, bagGridProp.effectValue, bagGridProp.effect), Localization.Get("确定"), Localization.Get("取消"));

    }
    /// <summary>
    /// Only the confirm choice proceeds to the purchase. Cancel does nothing.
    /// </summary>
    void EnterRefrashBtn(bool isClick)
    {
        if (isClick)
        {
            RefreshData();
        }
    }
    void RefreshData()
    {
        // The dictionary indexer throws if the role has no BuyJJCNum record.
        BuyTimesRecord limit = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.BuyJJCNum];
        // A true result from either check stops the purchase before any request is sent.
        if (UITool.CheckFrequencyLack(limit.CurrentTime, limit.MaxTime, Localization.Get("亲，购买次数不足，提高VIP等级，可获得更多购买次数！")))
        {
            UITool.ShowLoading(false, true, string.Empty);
            return;
        }
        if (UITool.CheckGoldLack(bagGridProp.currPrice, Localization.Get("元宝不足来一发")))//元宝
        {
            return;
        }
        BuyData data = new BuyData
        {
            BuyShopItemType = bagGridProp._id
        };

        // On success the reward data is applied, the loading indicator is hidden and a float
        // message confirms the purchase.
        Cmds1.BuyShopItem(data, param =>
        {
            UIDataManager.Instance.AddRewardData(param, false,true);
            UITool.ShowLoading(false, true, string.Empty);
            UITool.ShowFloatMsg(Localization.Get("购买成功"), 2);
        }, null);
    }
    private void ClickRuleBtn()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        ShowRuleGO();
    }

    private void ClickRankingBtn()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        Facade.Instance.SendNotification("OPEN_ArenaRank");
    }

    private void ClickRecordBtn()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        ShowRecordGO();
    }

    private void ClickSetCardsBtn()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        UiEmbattle.IsDefence = true;
        SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
        Facade.Instance.SendNotification("OPEN_EMBATTLE");
    }

    private void SetMyRankingUiLabel(string ranking)
    {
        MyRankingUiLabel.text = ranking;
        // All digits are hidden first so a shorter rank leaves no digits from a longer one. For
        // example, "57" after "1234" shows only two sprites.
        foreach (UISprite ui in numbers)
        {
            ui.alpha = 0;
        }
        for (var i = 0; i < ranking.Length; i++)
        {
            var numString = ranking.Substring(i, 1);
            numbers[i].alpha = 1;
            // Each character becomes a sprite name, so "57" uses sprites "5" and "7". A rank
            // longer than six characters would index past numbers.
            numbers[i].spriteName = numString;
        }
    }

    public void SetMyChallengeTimeUiLabel(string time)
    {
        // "0" is coloured red and anything else green. For example, "3" becomes "[32CD32]3[-] /
        // 5", and the maximum is always the literal 5.
        string kong = time == "0"? "[ff0000]" : "[32CD32]";       //0 红色
        MyChallengeTimeUiLabel.text = kong + time + "[-] / 5";
    }

    private void SetMyFightUiLabel(string value)
    {
        MyFightUiLabel.text = value;
    }

    public void SetMainViewInfo(string ranking, string challengeTime)
    {
        SetMyRankingUiLabel(ranking);
        SetMyChallengeTimeUiLabel(challengeTime);

        // Showing the main info also refreshes the defence cards and the fight label.
        SetDefendCards();
    }

    public void SetDefendCards()
    {
        List<HeroConfig> configs = UIDataManager.Instance.GetArenaZhen();
        defendView.SetDefendCards(configs);
        // This must run after defendView.SetDefendCards, which recomputes fight.
        SetMyFightUiLabel(defendView.fight.ToString());
    }

    public void SetChallengeRoles(Dictionary<int, JjcRole> list)
    {
        // Null roles are dropped and the rest are sorted ascending by jjcRank, so slot 0 gets the
        // lowest rank number. At most five roles fit the slots. Slots beyond the list count keep
        // their previous role.
        List<JjcRole> listSortRole = new List<JjcRole>();
        foreach (JjcRole role in list.Values)
        {
            if (role == null)
                continue;
            listSortRole.Add(role);
        }
        listSortRole = listSortRole.OrderBy(role => role.jjcRank).ToList();
        for (var i = 0; i < listSortRole.Count; i++)
        {
            ChallengeRoles[i].ResetItemVO(listSortRole[i]);
        }
    }

    public void ShowRuleGO()
    {
        // The active-state checks avoid toggling the popup when it is already in the requested
        // state.
        if (!NGUITools.GetActive(RuleGO))
        {
            NGUITools.SetActive(RuleGO, true);
        }
        SetRuleUiLabel();
    }

    public void CloseRuleGO()
    {
        if (NGUITools.GetActive(RuleGO))
        {
            NGUITools.SetActive(RuleGO, false);
        }
    }

    private void SetRuleUiLabel(String content=null)
    {
        if (!String.IsNullOrEmpty(content))
        {
            RuleUiLabel.text = content;
        }
    }
    private void ClickRuleClose(GameObject source)
    {
        CloseRuleGO();
    }

    #region 记录界面
    ShopConfig bagGridProp;

    public void ShowRecordGO()
    {
        recordView.Show(true);
    }
    #endregion


    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            SetDefendCards();
        }
        // This runs on both show and hide. HasNews key 3 set to true lights the record tip, while
        // false or a missing key hides it.
        if (MainSceneManager.HasNews.ContainsKey(3))
        {
            setRecordTips = MainSceneManager.HasNews[3] ? 1 : 0;
        }
        else
        {
            setRecordTips = 0;
        }
    }
    /// <summary>
    /// Write-only: the value is used directly as the tip alpha, so 1 shows it and 0 hides it.
    /// </summary>
    public int setRecordTips
    {
        set
        {
            recordTips.alpha = value;
        }
    }
}
