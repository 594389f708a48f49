/*
 * Shows one HeroConfig as a card detail panel: a card texture, name, level and fight value, one
 * right-hand tab (equipment, upgrade, or atlas) and one left-hand sub-view. Set is the entry
 * point: it stores the config and tab, picks the card texture, and shows the chosen tab and left
 * view, while ShowLeftTab swaps the left views and builds the upgrade, skill, attribute and
 * Lianxue views from Resources prefabs the first time they are needed. Button clicks and tab
 * toggles are forwarded by object name through onClickBtn, so the owner of this view decides what
 * they do. UpdateVo refreshes the stored config, pushes it into the current tab and left view, and
 * animates the fight value change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SampleClassLibrary;


public class CardAttributelView : BasePanel
{
    /// <summary>
    /// Right-hand content chosen by Set; Atlas reuses the equipment view with SetVO's second
    /// argument true and hides the paging and collect buttons.
    /// </summary>
    public enum Tab
    {
        Equipment = 0,
        Upgrade = 1,
        Atlas = 2,
    }

    /// <summary>
    /// Left-hand sub-view chosen by ShowLeftTab; kept in curLeftTab so UpdateVo knows which view to
    /// refresh.
    /// </summary>
    public enum LeftTab
    {
        Equipment = 0,
        Attribute = 1,
        Lianxue = 2,
        Skill = 3,
        Card = 4,
    }

    public Tab currTab;
    /// <summary>
    /// Receives the GameObject name of whatever was clicked; it is copied into the upgrade and
    /// skill views when they are created, so reassigning it later does not reach views that already
    /// exist.
    /// </summary>
    public StringDelegate onClickBtn;
    GameObject closeBtn, collectBtn;
    public GameObject leftBtn ,rightBtn;
    public GameObject EqupmentBtn;
    public GameObject UpGradeBtn;
    public GameObject skillBtn;
	public GameObject Btn_Evole,Btn_Noteling,Btn_LianXue;
    GameObject cardPanel;
    UILabel nameLabel;
    UITexture iconTexHD1, iconTexHD2;
    CardItemView card;
    public CardLianxieSkillView liancaie;
    public CardAttributeDetailView attributeView;
    public CardSkillView cardSkillView;
    /// <summary>
    /// When true, locking through collectBtnIsCollect also shows a floating message.
    /// </summary>
    public bool ShowCollctTips = false;
    /// <summary>
    /// Texture key for the current card, built in Set; asynchronous texture callbacks compare
    /// against it so a load for a card that is no longer shown is dropped.
    /// </summary>
    string texRes;
    GameObject CardTexing,CardJob;
    public NewCardUpgradeView cardUpgradeView;
    public CardEquipemtView cardEquipemtView;
    public UILabel NameLabel, FightLabel, LevelLabel,TeamFightAddLabel;
    /// <summary>
    /// Position of the shown card in UIDataManager.Instance.Bag, set by the owner; Set hides the
    /// left arrow at 0 and the right arrow at Count - 1.
    /// </summary>
    public int cardIndex = 0;
    HeroConfig vo;
    public UISprite evolveTipSp;
    /// <summary>
    /// Only Equipment and Upgrade are added in InitStatic, so indexing with Atlas would throw
    /// KeyNotFoundException; Set selects the Equipment toggle for Atlas instead.
    /// </summary>
    public Dictionary<Tab, UIToggle> tabToggle;
    /// <summary>
    /// Newest fight value and the value last shown; their difference is what setFightLabMove
    /// animates.
    /// </summary>
    private int TeamFightValue = 0;
    private int lastTeamFightValue = 0;
    public LeftTab curLeftTab;
    public CardAttributelView(GameObject go)
        : base(go)
    {

    }
    public string collectBtnText
    {
        set
        {
        }
    }
    /// <summary>
    /// Writes the lock state to UIDataManager.Instance.HeadCard, not to vo, and swaps the collect
    /// button sprite to match.
    /// </summary>
    public bool collectBtnIsCollect
    {
        set
        {
            collectBtn.GetComponent<UISprite>().spriteName = value == false ? "card_unlocked" : "card_locked-";

            if (value)
            {
                UIDataManager.Instance.HeadCard.Locked = true;
            }
            else
            {
                UIDataManager.Instance.HeadCard.Locked = false;
            }

            // The message appears only when locking with ShowCollctTips set; unlocking is silent.
            if (value == true && ShowCollctTips == true)
            {
                UIDataManager.Instance.HeadCard.Locked = true;
                UITool.ShowFloatMsg(Localization.Get("锁定成功，无法被出售或被吞噬"), 2);
            }
        }
    }

    /// <summary>
    /// Looks up children by fixed paths; a missing path makes Find return null and the .gameObject
    /// or GetComponent call throw. The equipment view is built here, while the other tab views are
    /// built lazily.
    /// </summary>
    protected override void InitStatic()
    {

        card = new CardItemView(mTrans.Find("LeftTab/Card").gameObject);
        closeBtn = mTrans.Find("Btn/Btn_Close").gameObject;
        collectBtn = mTrans.Find("Btn/Btn_Collect").gameObject;
        leftBtn = mTrans.Find("Btn/LeftBtn").gameObject;
        rightBtn = mTrans.Find("Btn/RightBtn").gameObject;
        EqupmentBtn = mTrans.Find("Btn/TabBtn_Equipment").gameObject;
        UpGradeBtn = mTrans.Find("Btn/TabBtn_Upgrade").gameObject;
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Equipment,mTrans.Find("Btn/TabBtn_Equipment").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Upgrade, mTrans.Find("Btn/TabBtn_Upgrade").GetComponent<UIToggle>());
        skillBtn = mTrans.Find("Btn/Btn_Skill").gameObject;
        Btn_Evole = mTrans.Find("Btn/Btn_Evole").gameObject;
        Btn_Noteling = mTrans.Find("Btn/Btn_Noteling").gameObject;
        Btn_LianXue = mTrans.Find("Btn/Btn_LianXue").gameObject;
        evolveTipSp = mTrans.Find("Btn/Btn_Evole/TipSp").GetComponent<UISprite>();
        cardPanel = mTrans.Find("CardPanel").gameObject;
        iconTexHD1 = mTrans.Find("CardPanel/BigCard/Icon").GetComponent<UITexture>();
        iconTexHD2 = mTrans.Find("LeftTab/Card/IconHD").GetComponent<UITexture>();
        nameLabel = mTrans.Find("CardPanel/BigCard/Name").GetComponent<UILabel>();
        CardTexing = mTrans.Find("LeftTab/Card/Texing").gameObject;
        CardJob = mTrans.Find("LeftTab/Card/Sprite_Job").gameObject;
        cardEquipemtView = new CardEquipemtView(mTrans.Find("Tab/Equipment").gameObject);
        cardEquipemtView.partentView = this;
        NameLabel = mTrans.Find("InfoSprite/name").GetComponent<UILabel>();
        FightLabel = mTrans.Find("InfoSprite/Fighting").GetComponent<UILabel>();
        LevelLabel = mTrans.Find("InfoSprite/Level").GetComponent<UILabel>();
        TeamFightAddLabel = mTrans.Find("InfoSprite/AddFighting").GetComponent<UILabel>();
    }


    /// <summary>
    /// Every button goes through OnBtnClicked, so handlers are told apart only by GameObject name.
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(card.cachedGO).onClick = OnCardClicked;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn).needCheckTime = false;
        MouseClickEvent.Get(rightBtn).needCheckTime = false;
        MouseClickEvent.Get(collectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(Btn_Evole).onClick = OnBtnClicked;
        MouseClickEvent.Get(Btn_Noteling).onClick = OnBtnClicked;
        MouseClickEvent.Get(Btn_LianXue).onClick = OnBtnClicked;
        MouseClickEvent.Get(skillBtn).onClick = OnBtnClicked;
        // The Tab value passed here is handed back to ToggleTab as its object argument.
        UIChangeEvent.Add(tabToggle[Tab.Equipment], ToggleTab, Tab.Equipment);
        UIChangeEvent.Add(tabToggle[Tab.Upgrade], ToggleTab, Tab.Upgrade);
    }

    /// <summary>
    /// Forwards only when the toggle has become on, so a change of tab forwards just the newly
    /// selected tab's button name.
    /// </summary>
    void ToggleTab(object tab)
    {
        Tab t = (Tab)tab;
        if (tabToggle[t].value)
        {
            Log.Fenritia(t);
            switch (t)
            {
                case Tab.Equipment:
                    if (onClickBtn != null)
                        onClickBtn(EqupmentBtn.name);
                    break;
                case Tab.Upgrade:
                    if (onClickBtn != null)
                        onClickBtn(UpGradeBtn.name);
                    break;
            }
        }
    }

    void OnBtnClicked(GameObject source)
    {
        Log.Fenritia(source.name);
        if (onClickBtn != null)
            onClickBtn(source.name);
    }

    /// <summary>
    /// Requests the HD texture unless iconTexHD2 already holds the one for texRes; res is captured
    /// so the callback ignores a result if another card was set meanwhile.
    /// </summary>
    void OnCardClicked(GameObject source)
    {

        if (iconTexHD2.mainTexture == null || iconTexHD2.name != "IconHD_" + texRes)
        {
            string res = texRes;
            TextureManager.Instance.cardHD.SetTexture(texRes, t => { if (res == texRes) GetHDTexture(t); });
        }
        cardEquipemtView.model.SetActive(false);
    }

    /// <summary>
    /// Re-checks because several requests for the same key can be outstanding; the object name of
    /// iconTexHD2 marks which texture it holds, e.g. "IconHD_C1013" for key "C1013".
    /// </summary>
    void GetHDTexture(Texture tex)
    {
        if (iconTexHD2.mainTexture == null || iconTexHD2.name != "IconHD_" + texRes)
        {
            iconTexHD1.mainTexture = tex;
            iconTexHD2.mainTexture = tex;
            NGUITools.SetActive(iconTexHD2.gameObject, true);
            iconTexHD2.name = "IconHD_" + texRes;
        }
    }

    /// <summary>
    /// Builds the upgrade view from a prefab under Tab on first use; when the language is English,
    /// LandeliaBuildSetting.ChangeWords is run on the new object.
    /// </summary>
    void CreatUpgradeView()
    {
        GameObject go = Resources.Load("UI/CardAttribute/CardUpgrade") as GameObject;
        go = GameObject.Instantiate(go) as GameObject;
        UITool.AddChild(go, mTrans.Find("Tab").gameObject);
        cardUpgradeView = new NewCardUpgradeView(go);
        cardUpgradeView.parentView = this;
        cardUpgradeView.onClickBtn = onClickBtn;
        if (Localization.language == "English")
        {
            LandeliaBuildSetting.ChangeWords(go.gameObject);
        }
    }

    void CreatSkillView()
    {
        GameObject go = Resources.Load("UI/CardAttribute/Skill") as GameObject;
        go = GameObject.Instantiate(go) as GameObject;
        UITool.AddChild(go, mTrans.Find("LeftTab").gameObject);
        // Position is set after AddChild so it is relative to LeftTab.
        go.transform.localPosition = new Vector3(-256, -18, 0);
        cardSkillView = new CardSkillView(go);
        cardSkillView.Show(false);
        cardSkillView.onClickBtn = onClickBtn;
        if (Localization.language == "English")
        {
            LandeliaBuildSetting.ChangeWords(go.gameObject);
        }
    }

    void CreatAttributelView()
    {
        GameObject go = Resources.Load("UI/CardAttribute/Attribute") as GameObject;
        go = GameObject.Instantiate(go) as GameObject;
        UITool.AddChild(go, mTrans.Find("LeftTab").gameObject);
        go.transform.localPosition = new Vector3(-398, 0, 0);
        attributeView = new CardAttributeDetailView(go);
        attributeView.Show(false);
        if (Localization.language == "English")
        {
            LandeliaBuildSetting.ChangeWords(go.gameObject);
        }
    }

    void CreatLianxulView()
    {
        GameObject go = Resources.Load("UI/CardAttribute/Lianxue") as GameObject;
        go = GameObject.Instantiate(go) as GameObject;
        UITool.AddChild(go, mTrans.Find("LeftTab").gameObject);
        go.transform.localPosition = new Vector3(73.3f,  -17f, 0);
        liancaie = new CardLianxieSkillView(go);
        liancaie.Show(false);
        if (Localization.language == "English")
        {
            LandeliaBuildSetting.ChangeWords(go.gameObject);
        }
    }

    /// <summary>
    /// With a null vo, only currTab, vo and cardPanel change; the labels and views keep showing the
    /// previous card.
    /// </summary>
    public void Set(HeroConfig vo, Tab tab)
    {
        currTab = tab;

        this.vo = vo;

        cardPanel.SetActive(false);

        if (vo == null)
            return;

        // Quality picks the texture variant: a quality of 4 on a card matching
        // Config.GetIsFirstCardName is raised to 5 first.
        int qual = vo.LvData.Quality;
        if (Config.GetIsFirstCardName(vo.Name))
        {
            if (qual == 4)
            {
                qual = 5;
            }
        }


        // Integer division pairs qualities: 1-2 give 1, 3-4 give 2, 5-6 give 3; e.g. CardId 101 at
        // raised quality 5 gives key "C1013".
        int i = (qual + 1) / 2;
        texRes = "C" + vo.CardId + i;
        // Three cases: an HD texture exists and is not yet shown, so it is loaded asynchronously;
        // it is already shown, so it is just made visible; otherwise the HD image is hidden and
        // the regular card texture goes into iconTexHD1.
        if (TextureManager.Instance.cardHD.HasTexture(texRes) && iconTexHD2.name != "IconHD_" + texRes)
        {
            string res = texRes;
            TextureManager.Instance.cardHD.SetTexture(texRes, t => { if (res == texRes) GetHDTexture(t); });
        }
        else if (iconTexHD2.mainTexture != null && iconTexHD2.name == "IconHD_" + texRes)
        {
            NGUITools.SetActive(iconTexHD2.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(iconTexHD2.gameObject, false);
            TextureManager.Instance.card.SetTexture(texRes, iconTexHD1, null);
        }
        nameLabel.text = vo.EnglishName;





        // Country is 1-based and clamped, so 0 or an out-of-range country uses the first or last
        // sign; country 1 uses index 0.
        NameLabel.text = Language.CountrySign[Mathf.Clamp(vo.BaseData.Country - 1, 0, Language.CountrySign.Length - 1)] + "." + vo.EnglishName;
        // Level 0 is shown as LV.1 here, while UpdateVo writes the raw level.
        if (vo.Level == 0)
        {
            LevelLabel.text = "LV.1";
        }
        else
        {
            LevelLabel.text = "LV." + vo.Level;
        }
        FightLabel.text = Localization.Get("战斗力:") + vo.HeroFightNum();
        // Baseline for the fight value animation started by UpdateVo.
        lastTeamFightValue = (int)vo.HeroFightNum();
        evolveTipSp.alpha = 0;
        // The evolve tip shows if any material, scanned from the end, has a level at or below
        // vo.Level and is not the HeadCard; the scan stops at the first such material.
        List<HeroConfig> lhc = UITool.FindEvolveMaterials(vo);
        if (lhc != null)
        {
            for (int i1 = lhc.Count - 1; i1 >= 0; i1--)
            {
                HeroConfig hc = lhc[i1];
                if (vo.Level >= hc.Level)
                {
                    if (UIDataManager.Instance.HeadCard == hc)
                        continue;

                    evolveTipSp.alpha = 1;
                    break;
                }
            }
        }

        // Both right-hand views are hidden first so only the chosen tab's view remains visible.
        cardEquipemtView.Show(false);
        if (cardUpgradeView != null)
            cardUpgradeView.Show(false);
        switch (tab)
        {
            case Tab.Equipment:
                CardTexing.SetActive(true);
                CardJob.SetActive(true);
                cardEquipemtView.Show(true);
                cardEquipemtView.SetVO(vo, false);
                // E.g. cardIndex 0 hides the left arrow; with 5 cards in Bag, cardIndex 4 hides
                // the right arrow.
                leftBtn.SetActive(cardIndex != 0);
                rightBtn.SetActive(cardIndex != (UIDataManager.Instance.Bag.Count - 1));
                ShowLeftTab(LeftTab.Card);
                tabToggle[Tab.Equipment].value = true;
                break;
            case Tab.Atlas:
                CardTexing.SetActive(true);
                CardJob.SetActive(true);
                leftBtn.SetActive(false);
                rightBtn.SetActive(false);
                cardEquipemtView.Show(true);
                cardEquipemtView.SetVO(vo, true);
                ShowLeftTab(LeftTab.Card);
                // Must follow ShowLeftTab, which turns collectBtn back on for the Card view.
                collectBtn.SetActive(false);
                tabToggle[Tab.Equipment].value = true;
                break;
            case Tab.Upgrade:
                CardTexing.SetActive(true);
                CardJob.SetActive(true);
                // The upgrade view is created on the first Upgrade visit and reused afterwards.
                if (cardUpgradeView == null)
                    CreatUpgradeView();
                cardUpgradeView.mainCard.ResetItemVO(vo);
                cardUpgradeView.Show(true);
                leftBtn.SetActive(cardIndex != 0);
                rightBtn.SetActive(cardIndex != UIDataManager.Instance.Bag.Count - 1);
                ShowLeftTab(LeftTab.Skill);
                tabToggle[Tab.Upgrade].value = true;
                break;
        }
    }

    /// <summary>
    /// Tweens the label from 0 to the change over 0.8 seconds, adding "+" for gains; losses show
    /// their own minus sign, e.g. 1200 to 1350 counts +0 to +150. FightLabel keeps the old value
    /// until setFightComplete runs.
    /// </summary>
    void setFightLabMove()
    {

        int reslustvalue = TeamFightValue - lastTeamFightValue;
        lastTeamFightValue = TeamFightValue;
        LeanTween.value(cachedGO, delegate(float x)
        {
            TeamFightAddLabel.text = (reslustvalue > 0 ? "+" : "") + ((int)x).ToString();
            return;
        }, 0, reslustvalue, 0.8f).onComplete = setFightComplete;
    }
    /// <summary>
    /// Called when the tween finishes; writes the new fight value and clears the change label.
    /// </summary>
    void setFightComplete()
    {
        FightLabel.text = Localization.Get("战斗力:") + vo.HeroFightNum();
        TeamFightAddLabel.text = "";

    }

    /// <summary>
    /// Hides every left view, skipping those not yet built, then shows one; collectBtn stays
    /// visible only for the Card view.
    /// </summary>
    public void ShowLeftTab(LeftTab tab)
    {
        curLeftTab = tab;
        if (liancaie != null)
            liancaie.Show(false);
        if (attributeView != null)
            attributeView.Show(false);
        card.Show(false);
        collectBtn.SetActive(false);
        cardEquipemtView.equipBag.Show(false);
        if (cardSkillView != null)
            cardSkillView.Show(false);
        switch (tab)
        {
            case LeftTab.Attribute:
                if (attributeView == null)
                    CreatAttributelView();
                attributeView.SetVo(vo);
                attributeView.Show(true);
                break;
            case LeftTab.Card:
                card.Show(true);
                card.ResetItemVO(vo);
                collectBtn.SetActive(true);
                // The attribute button is reset to its default sprite and name, and since clicks
                // are forwarded by name, the owner will see "Btn_Attribute".
                cardEquipemtView.Btn_AttributeSp.spriteName = "shuxinganniu";
                cardEquipemtView.Btn_Attribute.name = "Btn_Attribute";
                break;
            case LeftTab.Lianxue:
                if (liancaie == null)
                    CreatLianxulView();
                liancaie.setLianXieSkillConfig(DataReader.GetLianXieSkillConfig(vo.Name), vo);
                liancaie.Show(true);
                break;
            case LeftTab.Equipment:
                cardEquipemtView.equipBag.Show(true);
                break;
            case LeftTab.Skill:
                if (cardSkillView == null)
                    CreatSkillView();
                cardSkillView.SetVO(vo);
                cardSkillView.Show(true);
                break;
        }
    }

    /// <summary>
    /// Needs a non-null vo. The Attribute, Lianxue and Skill cases skip null checks because
    /// curLeftTab only takes those values through ShowLeftTab, which creates the view first.
    /// </summary>
    public void UpdateVo()
    {
        vo.ReFreshHeroConfig();
        switch (currTab)
        {
            case Tab.Equipment:
                cardEquipemtView.SetVO(vo, false);
                break;
            case Tab.Atlas:
                cardEquipemtView.SetVO(vo, true);
                break;
            case Tab.Upgrade:
                if (cardUpgradeView != null)
                    cardUpgradeView.mainCard.ResetItemVO(vo);
                break;
        }

        switch (curLeftTab)
        {
            case LeftTab.Attribute:
                attributeView.SetVo(vo);
                break;
            case LeftTab.Card:
                card.ResetItemVO(vo);
                break;
            case LeftTab.Lianxue:
                liancaie.setLianXieSkillConfig(DataReader.GetLianXieSkillConfig(vo.Name), vo);
                break;
            case LeftTab.Equipment:
                break;
            case LeftTab.Skill:
                cardSkillView.SetVO(vo);
                break;
        }
        LevelLabel.text = "LV." + vo.Level;
        TeamFightValue = (int)vo.HeroFightNum();
        setFightLabMove();
    }
    /// <summary>
    /// Pushes a config into the equipment view with SetVO's second argument false, as Set does for
    /// the Equipment tab.
    /// </summary>
    void SetEquipTabInfo(HeroConfig vo)
    {
        cardEquipemtView.SetVO(vo, false);
    }

    void SetUpgradeTabInfo(HeroConfig vo)
    {

    }
}
