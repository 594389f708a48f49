/*
 * Shows the upgrade screen for one hero card's 注灵 level: its stats now and after the next level,
 * the stone tier art for both levels, and the player's stock of stones in tiers 1 to 4.
 * OnMainCardChange does the work. It builds a preview of the next level and picks sprites by
 * level. It then reads the role's stone list to fill the counts and the progress bar, and ends by
 * copying those counts into the synthesis sub-view through upDataSingleView. Button clicks are not
 * handled here; each is passed on as its GameObject name through onClickBtn. sendSingle checks
 * stone counts, requests a combine, and on success looks the hero up again by setId and refreshes
 * the whole view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A BasePanel that overrides InitStatic to look up child widgets by path and AddEvent to attach
/// click handlers.
/// </summary>
public class NoteLingView : BasePanel
{

    #region Fields
    /// <summary>
    /// Gets the GameObject name of the clicked button (for example "Btn_Close" or "Btn1_SyTen"), so
    /// renaming a node in the prefab changes the string the listener receives.
    /// </summary>
    public StringDelegate onClickBtn;

    public GameObject closeBtn;
    // main
    public CardItemView mainCard;
    private HeroConfig mainVO;
    /// <summary>
    /// 生命数值
    /// </summary>
    private UILabel currHp;
    /// <summary>
    /// 攻击数值
    /// </summary>
    private UILabel currATK;

    /// <summary>
    /// The stat labels below each show an "old→new" pair, filled by OnMainCardChange, for the stat
    /// named by the label's node.
    /// </summary>
    private UILabel MethodLab;
    private UILabel DefenseLab;
    private UILabel CritLab;
    private UILabel AntiknockLab;
    private UILabel HitLab;
    private UILabel DodgeLab;
    /// <summary>
    /// 转化前灵石等级
    /// </summary>
    public UISprite currName;
    public UISprite currSpriteIcon;
    public UILabel currGold;

    public UISprite currIcon;
    public UISprite currGoldIcon;
    public UILabel currGoldILab;
    /// <summary>
    /// 生命数值
    /// </summary>
    public UILabel nextHp;
    /// <summary>
    /// 攻击数值
    /// </summary>
    public UILabel nextATK;
    /// <summary>
    /// 转化后灵石等级
    /// </summary>
    public UISprite nextName;
    public UISprite nextSpriteIcon;
    public UILabel currCoin;
    public UISprite nextIcon;
    /// <summary>
    /// Combat power shown as "current → next", built from HeroFightNum.
    /// </summary>
    public UILabel combatLab;
    /// <summary>
    /// Text beside the progress bar, either "owned/needed" or empty at max level.
    /// </summary>
    public UILabel pageLab;
    /// <summary>
    /// Shows the count of "1级" stones, despite the name; coinLab, conutLab and conutLab4 show tiers
    /// 2, 3 and 4 in that order.
    /// </summary>
    public UILabel goldLab;
    public UILabel coinLab;
    public UILabel conutLab;
    public UILabel conutLab4;
    public UILabel labName;

    public UISprite progressBarIcon;
    public GameObject btn0;

    /// <summary>
    /// 转化按钮
    /// </summary>
    public GameObject btn;
    public GameObject noteLingBtn;
    /// <summary>
    /// Filled with owned/needed stones for the next level, set to 1 at max level, and to 0 when the
    /// role has no stone list.
    /// </summary>
    public UISlider progressBar;
    // grids
    private List<int> filterIndex;

    private List<int> materialIndex;
    /// <summary>
    /// mainIndex and mainID are only reset, to -1 and null, when OnMainCardChange is given a null
    /// hero.
    /// </summary>
    private int mainIndex;
    private string mainID;

    /// <summary>
    /// Built in InitStatic over the "Tab/BackSprite" node; clicking the main card shows it.
    /// </summary>
    public NoteLingItemView noteLingItemView;
    public NoteLingComeCopy noteLingComeCopy;
    private GameObject go;
    private GameObject go1;

    /// <summary>
    /// The four stone icons get hover tips from TipsManger, registered again on each
    /// OnMainCardChange call.
    /// </summary>
    private GameObject goldIcon;
    private GameObject coinIcon;
    private GameObject countIcon;
    private GameObject count4Icon;

    
    public ZhuLingBuff buff;
    #endregion

    #region Methods

    /// <summary>
    /// The hero whose levels are shown, stored on each non-null OnMainCardChange call.
    /// </summary>
    public HeroConfig hero;
    public GameObject moveBtn;
    public GameObject PropertyPanel;
    public GameObject mainCardGo;
    public GameObject synthesisView;
    public GameObject BtnSynthesis;
    public GameObject btnClose;
    /// <summary>
    /// The synthesis sub-view's copies of the four stone counts; sendSingle checks them against the
    /// rates in lab1 to lab3.
    /// </summary>
    public UILabel singlegold;
    public UILabel singlecoin;
    public UILabel singleconut;
    public UILabel singleconut4;
    /// <summary>
    /// lab1, lab2 and lab3 hold the ChangeRate of stone config entries 1, 2 and 3. sendSingle uses
    /// them as the per-item cost when the target level is 2, 3 or 4.
    /// </summary>
    public UILabel lab1;
    public UILabel lab2;
    public UILabel lab3;
    /// <summary>
    /// Buttons to combine one or ten stones, for each of three target tiers; the clicks reach the
    /// listener only by name.
    /// </summary>
    public GameObject btn1_SyOne;
    public GameObject btn1_SyTen;
    public GameObject btn2_SyOne;
    public GameObject btn2_SyTen;
    public GameObject btn3_SyOne;
    public GameObject btn3_SyTen;

    /// <summary>
    /// "Num" sprites show a lianxIcon step within a tier, and "Jia" sprites sit beside them; both
    /// are shown or hidden through alpha.
    /// </summary>
    private UISprite nextSpriteNum;
    private UISprite nextSpriteJia;
    private UISprite CurrSpriteNum;
    private UISprite CurrSpriteJia;
    /// <summary>
    /// Starts false and is never changed here; sendSingle passes it to UITool.ShowLoading.
    /// </summary>
    private bool isLoading = false;
    /// <summary>
    /// The _id of the hero on show; after a combine the Bag is searched by it to reload the view.
    /// </summary>
    public string setId;
    /// <summary>
    /// Shown only when the owned stone count reaches the amount the next level needs.
    /// </summary>
    public GameObject animation;

    /// <summary>
    /// Sets up the two index lists after the base constructor has run with the panel root.
    /// </summary>
    public NoteLingView(GameObject go)
        : base(go)
    {
        materialIndex = new List<int>();
        filterIndex = new List<int>();
    }

    /// <summary>
    /// Each lookup uses a path under mTrans. If a node is renamed or moved, Find returns null and
    /// the following .gameObject or GetComponent call throws.
    /// </summary>
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        // mainCard wraps the same node that mainCardGo holds, and its click opens
        // noteLingItemView.
        mainCard = new CardItemView(mTrans.Find("Tab/Upgrade/Card/Main").gameObject);
        mainCardGo = mTrans.Find("Tab/Upgrade/Card/Main").gameObject;
        mainCard.onClick = OnMainCardClicked;
        currName = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/Sprite").GetComponent<UISprite>();
        currSpriteIcon = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/SpriteIcon").GetComponent<UISprite>();
        currIcon = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/Icon").GetComponent<UISprite>();
        // currGold and goldLab, like currCoin and coinLab, point at the same label; writing one
        // changes what the other shows.
        currGold = mTrans.Find("Tab/Upgrade/Detail/Gold").GetComponent<UILabel>();
        currGoldIcon = mTrans.Find("Tab/Upgrade/Detail/Gold/Icon").GetComponent<UISprite>();
        currGoldILab = mTrans.Find("Tab/Upgrade/Detail/Gold/Label").GetComponent<UILabel>();
        nextHp = mTrans.Find("Tab/Upgrade/Detail/NextLevel/HP").GetComponent<UILabel>();
        nextATK = mTrans.Find("Tab/Upgrade/Detail/NextLevel/ATK").GetComponent<UILabel>();
        nextName = mTrans.Find("Tab/Upgrade/Detail/NextLevel/Sprite").GetComponent<UISprite>();
        nextSpriteIcon = mTrans.Find("Tab/Upgrade/Detail/NextLevel/SpriteIcon").GetComponent<UISprite>();
        nextIcon = mTrans.Find("Tab/Upgrade/Detail/NextLevel/Icon").GetComponent<UISprite>();
        currCoin = mTrans.Find("Tab/Upgrade/Detail/Coin").GetComponent<UILabel>();
        combatLab = mTrans.Find("Tab/Upgrade/Detail/Label_Combat").GetComponent<UILabel>();
        pageLab = mTrans.Find("Tab/Upgrade/Detail/ProgressBar/Label_page").GetComponent<UILabel>();
        progressBarIcon = mTrans.Find("Tab/Upgrade/Detail/ProgressBar/Icon").GetComponent<UISprite>();
        labName = mTrans.Find("Tab/Upgrade/Detail/ProgressBar/Label_Name").GetComponent<UILabel>();
        btn0 = mTrans.Find("Tab/Upgrade/ModeSelect/Btn0").gameObject;

        btn = mTrans.Find("Tab/Upgrade/Detail/Button").gameObject;
        noteLingBtn = mTrans.Find("Tab/Upgrade/Detail/Button_NoteLing").gameObject;
        goldLab = mTrans.Find("Tab/Upgrade/Detail/Gold").GetComponent<UILabel>();
        coinLab = mTrans.Find("Tab/Upgrade/Detail/Coin").GetComponent<UILabel>();
        conutLab = mTrans.Find("Tab/Upgrade/Detail/Count").GetComponent<UILabel>();
        conutLab4 = mTrans.Find("Tab/Upgrade/Detail/Count4").GetComponent<UILabel>();
        progressBar = mTrans.Find("Tab/Upgrade/Detail/ProgressBar").GetComponent<UISlider>();
        // buff and animation sit directly under the panel root, not under "Tab".
        buff = mTrans.Find("ZhuLing").GetComponent<ZhuLingBuff>();
        animation = mTrans.Find("New SkeletonAnimation").gameObject;

        // The item view and the copy view are built over these two nodes; each gets its own helper
        // object.
        go = mTrans.Find("Tab/BackSprite").gameObject;
        go1 = mTrans.Find("Tab/ComeCopy").gameObject;
        noteLingItemView = new NoteLingItemView(go);
        noteLingComeCopy = new NoteLingComeCopy(go1);
        goldIcon = mTrans.Find("Tab/Upgrade/Detail/Gold/Icon").gameObject;
        coinIcon = mTrans.Find("Tab/Upgrade/Detail/Coin/Icon").gameObject;
        countIcon = mTrans.Find("Tab/Upgrade/Detail/Count/Icon").gameObject;
        count4Icon = mTrans.Find("Tab/Upgrade/Detail/Count4/Icon").gameObject;

        moveBtn = mTrans.Find("Tab/Upgrade/Detail/MoveBtn").gameObject;
        PropertyPanel = mTrans.Find("Tab/Upgrade/Detail/Property").gameObject;
        // The stat labels are children of the Property node that MoeveDetailPanel slides and
        // clips.
        currHp = mTrans.Find("Tab/Upgrade/Detail/Property/HP").GetComponent<UILabel>();
        currATK = mTrans.Find("Tab/Upgrade/Detail/Property/ATK").GetComponent<UILabel>();

        MethodLab = mTrans.Find("Tab/Upgrade/Detail/Property/Method").GetComponent<UILabel>();
        DefenseLab = mTrans.Find("Tab/Upgrade/Detail/Property/Defense").GetComponent<UILabel>();
        CritLab = mTrans.Find("Tab/Upgrade/Detail/Property/Crit").GetComponent<UILabel>();
        AntiknockLab = mTrans.Find("Tab/Upgrade/Detail/Property/Antiknock").GetComponent<UILabel>();
        HitLab = mTrans.Find("Tab/Upgrade/Detail/Property/Hit").GetComponent<UILabel>();
        DodgeLab = mTrans.Find("Tab/Upgrade/Detail/Property/Dodge").GetComponent<UILabel>();

        synthesisView = mTrans.Find("Tab/Upgrade/Detail/synthesisView").gameObject;
        BtnSynthesis = mTrans.Find("Tab/Upgrade/Detail/Button_Synthesis").gameObject;
        btnClose = mTrans.Find("Tab/Upgrade/Detail/synthesisView/BtnClose").gameObject;
        singlegold = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Gold").GetComponent<UILabel>();
        singlecoin = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Coin").GetComponent<UILabel>();
        singleconut = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Count").GetComponent<UILabel>();
        singleconut4 = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Count4").GetComponent<UILabel>();
        lab1 = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Label_1").GetComponent<UILabel>();
        lab2 = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Label_4").GetComponent<UILabel>();
        lab3 = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Label_5").GetComponent<UILabel>();
        btn1_SyOne = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Btn1_SyOne").gameObject;
        btn1_SyTen = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Btn1_SyTen").gameObject;
        btn2_SyOne = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Btn2_SyOne").gameObject;
        btn2_SyTen = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Btn2_SyTen").gameObject;
        btn3_SyOne = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Btn3_SyOne").gameObject;
        btn3_SyTen = mTrans.Find("Tab/Upgrade/Detail/synthesisView/Panel/Btn3_SyTen").gameObject;
        // The Num and Jia sprites exist for both columns; OnMainCardChange sets their alpha for
        // each level.
        nextSpriteNum = mTrans.Find("Tab/Upgrade/Detail/NextLevel/SpriteNum").GetComponent<UISprite>();
        nextSpriteJia = mTrans.Find("Tab/Upgrade/Detail/NextLevel/SpriteJia").GetComponent<UISprite>();
        CurrSpriteNum = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/SpriteNum").GetComponent<UISprite>();
        CurrSpriteJia = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/SpriteJia").GetComponent<UISprite>();
    }
    /// <summary>
    /// How far, in local units, MoeveDetailPanel slides the property panel per toggle.
    /// </summary>
    float moveDistance = 35f;
    /// <summary>
    /// Set true on each OnMainCardChange with a hero, and false when that hero is at the top level.
    /// Callers read it to decide whether the upgrade button applies.
    /// </summary>
    public bool showBtn = true;
    /// <summary>
    /// True while the property panel is in its lower position; each MoeveDetailPanel call flips it.
    /// </summary>
    private bool isUp = true;
    /// <summary>
    /// All thirteen buttons share one handler, so the listener tells them apart only by GameObject
    /// name.
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn0).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnClose).onClick = OnBtnClicked;
        MouseClickEvent.Get(BtnSynthesis).onClick = OnBtnClicked;
        MouseClickEvent.Get(noteLingBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(moveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn1_SyOne).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn1_SyTen).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn2_SyOne).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn2_SyTen).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn3_SyOne).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn3_SyTen).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Does nothing when no listener is attached.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    /// <summary>
    /// Hides the item view for the name "Button_close"; any other name is ignored.
    /// </summary>
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Button_close":
                noteLingItemView.Show(false);
                break;
        }

    }

    void OnMainCardClicked(BaseItem source)
    {
        noteLingItemView.Show(true);
    }
    /// <summary>
    /// Runs the base show or hide first. It refreshes the UIPanel only when opening and
    /// newBattleWin.newBattleWinLab equals 1.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow && newBattleWin.newBattleWinLab == 1)
        {
            cachedGO.GetComponent<UIPanel>().Refresh();
        }
    }
    /// <summary>
    /// Fills every label, sprite, bar and tip for a hero; a null hero clears the HP and ATK labels
    /// instead. It is also the refresh path after a combine, called with the hero found again in
    /// the Bag.
    /// </summary>
    public void OnMainCardChange(HeroConfig source)
    {
        if (source != null)
        {
            // The preview is built by converting the hero to its simple form, raising ZhuLingLevel
            // by one, and converting back. The stats shown come from the rebuilt config, not from
            // the stored hero.
            var nextnextDetail = source.HeroToSimlep();
            // 19 is the ceiling. At level 19 nextDetail keeps level 19, so the check below takes
            // the "no change" branch.
            if (nextnextDetail.ZhuLingLevel != 19)
            {
                nextnextDetail.ZhuLingLevel += 1;
            }
            var nextDetail = nextnextDetail.GetHeroConfigFromSimple();
            // currDetail goes through the same simple-form round trip as nextDetail, so both sides
            // of each arrow are computed the same way.
            var currDetail = source.HeroToSimlep().GetHeroConfigFromSimple();
            hero = source;
            mainCard.ResetItemVO(source);
            showBtn = true;
            setId = source._id;
            // True for any level below 19. For example, level 4 compares against 5 and shows
            // "current→level 5" values. At 19 the next value equals the current one.
            if (source.ZhuLingLevel < nextDetail.ZhuLingLevel)
            {
                // NGUI color markup: [FF6347] colors the current value, [82e855] the next, and [-]
                // ends a color. Values are cast to int, so fractions are dropped.
                this.currHp.text = Localization.Get("生命") + "：[FF6347]" + (int)currDetail.CardsBattle.Life + "[-][82e855]→" + (int)nextDetail.CardsBattle.Life + "[-]";
                this.currATK.text = Localization.Get("攻击") + "：[FF6347]" + (int)currDetail.CardsBattle.Attack + "[-][82e855]→" + (int)nextDetail.CardsBattle.Attack + "[-]";
                this.MethodLab.text = Localization.Get("法强") + "：[FF6347]" + (int)currDetail.CardsBattle.Method + "[-][82e855]→" + (int)nextDetail.CardsBattle.Method + "[-]";
                this.DefenseLab.text = Localization.Get("防御") + "：[FF6347]" + (int)currDetail.CardsBattle.Defense + "[-][82e855]→" + (int)nextDetail.CardsBattle.Defense + "[-]";
                this.CritLab.text = Localization.Get("暴击") + "：[FF6347]" + (int)currDetail.CardsBattle.Crit + "[-][82e855]→" + (int)nextDetail.CardsBattle.Crit + "[-]";
                this.AntiknockLab.text = Localization.Get("抗暴") + "：[FF6347]" + (int)currDetail.CardsBattle.Antiknock + "[-][82e855]→" + (int)nextDetail.CardsBattle.Antiknock + "[-]";
                this.HitLab.text = Localization.Get("命中") + "：[FF6347]" + (int)currDetail.CardsBattle.Hit + "[-][82e855]→" + (int)nextDetail.CardsBattle.Hit + "[-]";
                this.DodgeLab.text = Localization.Get("闪避") + "：[FF6347]" + (int)currDetail.CardsBattle.Dodge + "[-][82e855]→" + (int)nextDetail.CardsBattle.Dodge + "[-]";
                // The current side is printed as returned by HeroFightNum, while the next side is
                // floored and cast to int.
                combatLab.text = "[FF6347]" + currDetail.HeroFightNum() + "[-] [82e855]→ " + (int)Mathf.Floor((float)nextDetail.HeroFightNum()) + "[-]";
            }
            else
            {
                // At the top level both sides of each arrow show the current value.
                this.currHp.text = Localization.Get("生命") + "：[FF6347]" + (int)currDetail.CardsBattle.Life + "[-][82e855]→" + (int)currDetail.CardsBattle.Life + "[-]";
                this.currATK.text = Localization.Get("攻击") + "：[FF6347]" + (int)currDetail.CardsBattle.Attack + "[-][82e855]→" + (int)currDetail.CardsBattle.Attack + "[-]";
                this.MethodLab.text = Localization.Get("法强") + "：[FF6347]" + (int)currDetail.CardsBattle.Method + "[-][82e855]→" + (int)currDetail.CardsBattle.Method + "[-]";
                this.DefenseLab.text = Localization.Get("防御") + "：[FF6347]" + (int)currDetail.CardsBattle.Defense + "[-][82e855]→" + (int)currDetail.CardsBattle.Defense + "[-]";
                this.CritLab.text = Localization.Get("暴击") + "：[FF6347]" + (int)currDetail.CardsBattle.Crit + "[-][82e855]→" + (int)currDetail.CardsBattle.Crit + "[-]";
                this.AntiknockLab.text = Localization.Get("抗暴") + "：[FF6347]" + (int)currDetail.CardsBattle.Antiknock + "[-][82e855]→" + (int)currDetail.CardsBattle.Antiknock + "[-]";
                this.HitLab.text = Localization.Get("命中") + "：[FF6347]" + (int)currDetail.CardsBattle.Hit + "[-][82e855]→" + (int)currDetail.CardsBattle.Hit + "[-]";
                this.DodgeLab.text = Localization.Get("闪避") + "：[FF6347]" + (int)currDetail.CardsBattle.Dodge + "[-][82e855]→" + (int)currDetail.CardsBattle.Dodge + "[-]";
                combatLab.text = "[FF6347]" + currDetail.HeroFightNum() + "[-] [82e855]→ " + (int)Mathf.Floor((float)currDetail.HeroFightNum()) + "[-]";
            }
            // Maps the level to tier art for the current and next columns. Tiers begin at levels
            // 1, 3, 6, 10 and 15. At levels 0, 2, 5, 9 and 14 the next column shows the following
            // tier, for example level 5 shows tier 3 → tier 4. Level 15 and above, and any level
            // not matched above, show tier 6 on both sides.
            if (source.ZhuLingLevel == 0)
            {
                currName.spriteName = "NoteLing01";
                currIcon.spriteName = "NoteLing1";
                currSpriteIcon.spriteName = "kuang1";
                nextName.spriteName = "NoteLing02";
                nextIcon.spriteName = "NoteLing2";
                nextSpriteIcon.spriteName = "kuang2";
            }
            else if (source.ZhuLingLevel == 1)
            {
                currName.spriteName = "NoteLing02";
                currIcon.spriteName = "NoteLing2";
                currSpriteIcon.spriteName = "kuang2";
                nextName.spriteName = "NoteLing02";
                nextIcon.spriteName = "NoteLing2";
                nextSpriteIcon.spriteName = "kuang2";
            }
            else if (source.ZhuLingLevel == 2)
            {
                currName.spriteName = "NoteLing02";
                currIcon.spriteName = "NoteLing2";
                currSpriteIcon.spriteName = "kuang2";
                nextName.spriteName = "NoteLing03";
                nextIcon.spriteName = "NoteLing3";
                nextSpriteIcon.spriteName = "kuang3";
            }
            else if (source.ZhuLingLevel >= 3 && source.ZhuLingLevel < 5)
            {
                currName.spriteName = "NoteLing03";
                currIcon.spriteName = "NoteLing3";
                currSpriteIcon.spriteName = "kuang3";
                nextName.spriteName = "NoteLing03";
                nextIcon.spriteName = "NoteLing3";
                nextSpriteIcon.spriteName = "kuang3";
            }
            else if (source.ZhuLingLevel == 5)
            {
                currName.spriteName = "NoteLing03";
                currIcon.spriteName = "NoteLing3";
                currSpriteIcon.spriteName = "kuang3";
                nextName.spriteName = "NoteLing04";
                nextIcon.spriteName = "NoteLing4";
                nextSpriteIcon.spriteName = "kuang4";
            }
            else if (source.ZhuLingLevel >= 6 && source.ZhuLingLevel < 9)
            {
                currName.spriteName = "NoteLing04";
                currIcon.spriteName = "NoteLing4";
                currSpriteIcon.spriteName = "kuang4";
                nextName.spriteName = "NoteLing04";
                nextIcon.spriteName = "NoteLing4";
                nextSpriteIcon.spriteName = "kuang4";
            }
            else if (source.ZhuLingLevel == 9)
            {
                currName.spriteName = "NoteLing04";
                currIcon.spriteName = "NoteLing4";
                currSpriteIcon.spriteName = "kuang4";
                nextName.spriteName = "NoteLing05";
                nextIcon.spriteName = "NoteLing5";
                nextSpriteIcon.spriteName = "kuang5";
            }
            else if (source.ZhuLingLevel >= 10 && source.ZhuLingLevel < 14)
            {
                currName.spriteName = "NoteLing05";
                currIcon.spriteName = "NoteLing5";
                currSpriteIcon.spriteName = "kuang5";
                nextName.spriteName = "NoteLing05";
                nextIcon.spriteName = "NoteLing5";
                nextSpriteIcon.spriteName = "kuang5";
            }
            else if (source.ZhuLingLevel == 14)
            {
                currName.spriteName = "NoteLing05";
                currIcon.spriteName = "NoteLing5";
                currSpriteIcon.spriteName = "kuang5";
                nextName.spriteName = "NoteLing06";
                nextIcon.spriteName = "NoteLing6";
                nextSpriteIcon.spriteName = "kuang6";
            }
            else
            {
                currName.spriteName = "NoteLing06";
                currIcon.spriteName = "NoteLing6";
                currSpriteIcon.spriteName = "kuang6";
                nextName.spriteName = "NoteLing06";
                nextIcon.spriteName = "NoteLing6";
                nextSpriteIcon.spriteName = "kuang6";
            }

            // Marks the step within a tier. At a tier's first level (1, 3, 6, 10, 15) only the
            // next column shows lianxIcon1. On the last level before a new tier (2, 5, 9, 14) only
            // the current column shows a number, because the next column begins a new tier.
            // Otherwise both show, for example level 8 shows 2 → 3.
            if (source.ZhuLingLevel == 1 || source.ZhuLingLevel == 3 || source.ZhuLingLevel == 6 || source.ZhuLingLevel == 10 || source.ZhuLingLevel == 15)
            {
                nextSpriteNum.spriteName = "lianxIcon1";
                nextSpriteNum.alpha = 1;
                CurrSpriteNum.alpha = 0;
                nextSpriteJia.alpha = 1;
                CurrSpriteJia.alpha = 0;
            }
            else if (source.ZhuLingLevel == 2)
            {
                nextSpriteNum.spriteName = "lianxIcon2";
                CurrSpriteNum.spriteName = "lianxIcon1";
                nextSpriteNum.alpha = 0;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 0;
                CurrSpriteJia.alpha = 1;
            }
            else if (source.ZhuLingLevel == 4 || source.ZhuLingLevel == 7 || source.ZhuLingLevel == 11 || source.ZhuLingLevel == 16)
            {
                nextSpriteNum.spriteName = "lianxIcon2";
                CurrSpriteNum.spriteName = "lianxIcon1";
                nextSpriteNum.alpha = 1;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 1;
                CurrSpriteJia.alpha = 1;
            }
            else if (source.ZhuLingLevel == 5)
            {
                nextSpriteNum.spriteName = "lianxIcon3";
                CurrSpriteNum.spriteName = "lianxIcon2";
                nextSpriteNum.alpha = 0;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 0;
                CurrSpriteJia.alpha = 1;
            }
            else if (source.ZhuLingLevel == 8 || source.ZhuLingLevel == 12 || source.ZhuLingLevel == 17)
            {
                nextSpriteNum.spriteName = "lianxIcon3";
                CurrSpriteNum.spriteName = "lianxIcon2";
                nextSpriteNum.alpha = 1;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 1;
                CurrSpriteJia.alpha = 1;
            }
            else if (source.ZhuLingLevel == 9)
            {
                nextSpriteNum.spriteName = "lianxIcon3";
                CurrSpriteNum.spriteName = "lianxIcon3";
                nextSpriteNum.alpha = 0;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 0;
                CurrSpriteJia.alpha = 1;
            }
            else if (source.ZhuLingLevel == 13 || source.ZhuLingLevel == 18)
            {
                nextSpriteNum.spriteName = "lianxIcon4";
                CurrSpriteNum.spriteName = "lianxIcon3";
                nextSpriteNum.alpha = 1;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 1;
                CurrSpriteJia.alpha = 1;
            }
            else if (source.ZhuLingLevel == 14)
            {
                nextSpriteNum.spriteName = "lianxIcon4";
                CurrSpriteNum.spriteName = "lianxIcon4";
                nextSpriteNum.alpha = 0;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 0;
                CurrSpriteJia.alpha = 1;
            }
            else if (source.ZhuLingLevel == 19)
            {
                nextSpriteNum.spriteName = "lianxIcon4";
                CurrSpriteNum.spriteName = "lianxIcon4";
                nextSpriteNum.alpha = 1;
                CurrSpriteNum.alpha = 1;
                nextSpriteJia.alpha = 1;
                CurrSpriteJia.alpha = 1;
            }
            else
            {
                nextSpriteNum.alpha = 0;
                CurrSpriteNum.alpha = 0;
                nextSpriteJia.alpha = 0;
                CurrSpriteJia.alpha = 0;
            }

            // The role's stone list; when it is null, every count, the bar and the page text fall
            // back to zero.
            var list = UIDataManager.Instance.role.ZhuLingStone;
            if (list == null)
            {
                coinLab.text = "0";
                goldLab.text = "0";
                conutLab.text = "0";
                conutLab4.text = "0";
                pageLab.text = "0/0";
                progressBar.value = 0;
                // The copy view is pointed at tier 1 when no stone data exists.
                noteLingComeCopy.ShowCardChange("1", 1);
                NGUITools.SetActive(animation, false);
            }
            else
            {
                // Stones are matched here by Name ("1级" to "4级"). A missing tier shows "0".
                var yilingshi = UIDataManager.Instance.role.ZhuLingStone.Find(a => a.Name == "1级");
                if (yilingshi != null)
                {
                    goldLab.text = yilingshi.Count.ToString();
                }
                else
                {
                    goldLab.text = "0";
                }

                var erlingshi = UIDataManager.Instance.role.ZhuLingStone.Find(a => a.Name == "2级");
                if (erlingshi != null)
                {
                    coinLab.text = erlingshi.Count.ToString();
                }
                else
                {
                    coinLab.text = "0";
                }

                var sanlingshi = UIDataManager.Instance.role.ZhuLingStone.Find(a => a.Name == "3级");
                if (sanlingshi != null)
                {
                    conutLab.text = sanlingshi.Count.ToString();
                }
                else
                {
                    conutLab.text = "0";
                }

                var silingshi = UIDataManager.Instance.role.ZhuLingStone.Find(a => a.Name == "4级");

                if (silingshi != null)
                {
                    conutLab4.text = silingshi.Count.ToString();
                }
                else
                {
                    conutLab4.text = "0";
                }

                // Looks up the cost of reaching the next level. The stone needed for it is found
                // by _id, which must equal the config's Type as a string.
                var conversionConfig = UIDataManager.Instance.GetZhuLingUpgradeConfig(source.ZhuLingLevel + 1);
                int count = 0;
                if (conversionConfig != null)
                {
                    // count stays 0 if there is no config or the player owns none of that stone.
                    var tempStone = UIDataManager.Instance.role.ZhuLingStone.Find(o => o._id == conversionConfig.Type.ToString());

                    if (tempStone != null)
                    {
                        count = tempStone.Count;
                    }
                }

                // Same not-at-max test as the stat labels above.
                if (source.ZhuLingLevel < nextDetail.ZhuLingLevel)
                {
                    // Float division fills the bar. For example, 3 owned of 5 needed gives 0.6 and
                    // the text "3/5".
                    progressBar.value = (float)count / conversionConfig.Count;
                    pageLab.text = count.ToString() + "/" + conversionConfig.Count.ToString();
                    progressBarIcon.spriteName = "NoteLingSprite" + conversionConfig.Type;
                    labName.text = string.Format(Localization.Get("{0}级灵石"), conversionConfig.Type);
                    NGUITools.SetActive(animation, false);
                    // The animation plays only when enough stones are owned; the count != 0 check
                    // keeps it off when both values are zero.
                    if (count >= conversionConfig.Count && count != 0)
                    {
                        NGUITools.SetActive(animation, true);
                    }
                }
                else
                {
                    // At max level the bar shows full with "Max", and showBtn tells callers no
                    // upgrade remains.
                    progressBar.value = 1;
                    pageLab.text = string.Empty;
                    NGUITools.SetActive(animation, false);
                    progressBarIcon.spriteName = string.Empty;
                    labName.text = "Max";
                    showBtn = false;
                }
                // The copy view changes to the required stone's tier whenever a next-level config
                // exists, including at max level.
                if(conversionConfig != null)
                {
                    noteLingComeCopy.ShowCardChange(conversionConfig.Type.ToString(), conversionConfig.Type);
                }
            }


        }
        else
        {
            // With no hero, only HP and ATK are reset. The other labels and sprites keep what the
            // last hero left in them.
            mainID = null;
            mainIndex = -1;
            this.currHp.text = "生命：";
            this.currATK.text = "攻击：";
        }

        ///转化提示
        var item = UIDataManager.Instance.GetZhuLingConfig("1级");
        var item1 = UIDataManager.Instance.GetZhuLingConfig("2级");
        var item2 = UIDataManager.Instance.GetZhuLingConfig("3级");
        var item3 = UIDataManager.Instance.GetZhuLingConfig("4级");
        // Registers a tip of each stone tier's config on its icon. This runs even when the hero is
        // null.
        TipsManger.Instance.RegisterTips(goldIcon, item, Vector3.zero, TipsManger.Layer.NORMAL);
        TipsManger.Instance.RegisterTips(coinIcon, item1, Vector3.zero, TipsManger.Layer.NORMAL);
        TipsManger.Instance.RegisterTips(countIcon, item2, Vector3.zero, TipsManger.Layer.NORMAL);
        TipsManger.Instance.RegisterTips(count4Icon, item3, Vector3.zero, TipsManger.Layer.NORMAL);
        // Must run after the counts above, since it copies the text now in goldLab, coinLab,
        // conutLab and conutLab4.
        upDataSingleView();
    }

    /// <summary>
    /// Toggles the property panel between two positions with a 0.4 second tween. The panel moves by
    /// moveDistance while its clip offset tweens the opposite way, between 0 and -moveDistance. The
    /// arrow button is flipped and its collider moved to match.
    /// </summary>
    public void MoeveDetailPanel()
    {

        float y;
        if (isUp)
        {
            isUp = false;
            // Clamps the raised position at 50. For example, from y 17 the target would be 52, so
            // it becomes 50.
            if (PropertyPanel.transform.localPosition.y + moveDistance > 50)
            {
                y = 50;
            }
            else
            {
                y = PropertyPanel.transform.localPosition.y + moveDistance;
            }
            LeanTween.moveLocalY(PropertyPanel, y, 0.4f);
            // Tweens the clip offset from its present y to -35 through value, at the same time as
            // the position tween.
            LeanTween.value(PropertyPanel, value, PropertyPanel.GetComponent<UIPanel>().clipOffset.y, -moveDistance, 0.4f);
            // Mirrors the button vertically and moves its collider to the other side so the hit
            // area follows the flipped art.
            moveBtn.transform.localScale = new Vector3(1, -1, 1);
            moveBtn.GetComponent<BoxCollider>().center = new Vector3(-237.6f, -35, 0);
        }
        else
        {       
            // Clamps the lowered position at 17. For example, from 50 the target is 15, so it
            // becomes 17.
            if (PropertyPanel.transform.localPosition.y - moveDistance < 17)
            {
                y = 17;
            }
            else
            {
                y = PropertyPanel.transform.localPosition.y - moveDistance;
            }

            LeanTween.moveLocalY(PropertyPanel, y, 0.4f);
            // Returns the clip offset to 0, undoing the shift from the upward move.
            LeanTween.value(PropertyPanel, value, PropertyPanel.GetComponent<UIPanel>().clipOffset.y, 0, 0.4f);
            isUp = true;
            moveBtn.transform.localScale = new Vector3(1, 1, 1);
            moveBtn.GetComponent<BoxCollider>().center = new Vector3(-237.6f, 35, 0);
        }

    }
    /// <summary>
    /// Tween callback that writes the clip offset; x is always set to 0.
    /// </summary>
    void value(float val)
    {
        PropertyPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, val);
    }
    /// <summary>
    /// Mirrors the four stone counts into the synthesis view and loads the three conversion rates.
    /// sendSingle parses these labels, so they must hold plain integers.
    /// </summary>
    public void upDataSingleView()
    {
        singlegold.text = goldLab.text;
        singlecoin.text = coinLab.text;
        singleconut.text = conutLab.text;
        singleconut4.text = conutLab4.text;
        // Reads config entries 1, 2 and 3 by index, for the costs of making tiers 2, 3 and 4.
        lab1.text = DataReader.zhuLingStoneConfig[1].ChangeRate.ToString();
        lab2.text = DataReader.zhuLingStoneConfig[2].ChangeRate.ToString();
        lab3.text = DataReader.zhuLingStoneConfig[3].ChangeRate.ToString();
    }
    /// <summary>
    /// Requests combining tagetNum stones into tier targetLevel. It first checks the count of the
    /// tier below against rate × number, for example a rate of 3 and 10 items needs 30. Target
    /// levels other than 2, 3 and 4 skip the check.
    /// </summary>
    public void sendSingle(int targetLevel, int tagetNum)
    {
        if (targetLevel == 2)
        {
            // A short stock shows a two-second float message and stops before any request is made.
            if (int.Parse(singlegold.text) < int.Parse(lab1.text) * tagetNum)
            {
                UITool.ShowFloatMsg(Localization.Get("1级灵石不足"), 2);
                return;
            }
        }
        else if (targetLevel == 3)
        {
            if (int.Parse(singlecoin.text) < int.Parse(lab2.text) * tagetNum)
            {
                UITool.ShowFloatMsg(Localization.Get("2级灵石不足"), 2);
                return;
            }
        }
        else if (targetLevel == 4)
        {
            if (int.Parse(singleconut.text) < int.Parse(lab3.text) * tagetNum)
            {
                UITool.ShowFloatMsg(Localization.Get("3级灵石不足"), 2);
                return;
            }
        }
        // Turns the loading overlay on, then calls ShowLoading again with isLoading (false unless
        // changed) before the request.
        UITool.ShowLoading(true, true);
        UITool.ShowLoading(isLoading, true);
        // The success callback adds the returned rewards to the data manager and reloads the view.
        // The failure callback is null.
        Cmds1.ZhulingCombining(targetLevel, tagetNum, talents =>
        {
            UITool.ShowFloatMsg(Localization.Get("合成成功"), 2);
            UIDataManager.Instance.AddRewardData(talents);
            // Finds the shown hero again in the Bag by setId. If it is not found, OnMainCardChange
            // takes its null path.
            var item = UIDataManager.Instance.Bag.Find(a => a._id == setId);
            OnMainCardChange(item);
            UITool.ShowLoading(false, true);
        }
        , null);
    }
    #endregion

}
