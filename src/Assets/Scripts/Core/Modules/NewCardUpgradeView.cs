/*
 * Drives a card-strengthening screen where one main card absorbs up to five material cards as
 * experience. The five material slots hold the selection: when they change, UpdateMaterialInfo
 * rebuilds the parallel lists of configs, bag indices and ids and sums the material exp.
 * SetCostMoney then turns that sum into a coin cost and a level preview through
 * UpdateAddLevelInfo. Slots are filled by hand through the bag multi-select, or automatically from
 * the bag, where each candidate is checked so the simulated level stays at or below the player's
 * level. Confirming sends the main id, the material ids and the mode to the server; on success the
 * materials leave the bag and the slots are cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewCardUpgradeView : BaseView {
    /// <summary>
    /// Number of material slots; InitStatic expects Card/Material/Item0 to Item4, and
    /// auto-selection stops after this many candidates.
    /// </summary>
    public const int metarial_MAX = 5;
    public CardAttributelView parentView;
    public StringDelegate onClickBtn;
    /// <summary>
    /// Levels the current material exp would add to the main card; UpdateAddLevelInfo recomputes it
    /// and shows it as the "+n" on the level label.
    /// </summary>
    private int addLevel = 1;
    private HeroConfig mainVO;
    private GameObject confirmBtn;
    private GameObject choiceBtn;
    private GameObject MoveBtn;
    private GameObject PropertyPanel;
    /// <summary>
    /// materialVOList, materialIndex and materialID mirror the filled material slots in slot order;
    /// they are rebuilt together by UpdateMaterialInfo or auto-selection and cleared together by
    /// ClearMaterials.
    /// </summary>
    private List<HeroConfig> materialVOList;
    private List<BaseItem> materialCards;
    private UILabel costCoin;
    private UILabel currLevel;
    private UILabel currHp;
    private UILabel currATK;
    private UILabel MethodLab;
    private UILabel DefenseLab;
    private UILabel CritLab;
    private UILabel AntiknockLab;
    private UILabel HitLab;
    private UILabel DodgeLab;
    private UILabel expLabel;
    private UILabel expTipsLabel;
    private UISlider progressBar;
    private List<string> materialID;
    private List<int> materialIndex;
    private List<int> filterIndex;
    private List<int> levelUpExp;
    private bool menuShow;
    private string mainID;
    private int mainIndex;
    /// <summary>
    /// Sum of GetMaterialCardScar over the filled slots; the coin cost and the level preview are
    /// derived from it.
    /// </summary>
    private int materialTotalExp;
    /// <summary>
    /// Value 0, 1 or 2 selects the cost rule in SetCostMoney and is sent as the request Type; Show
    /// resets it to 0.
    /// </summary>
    private int upgradeMode;
    private TweenPosition menuTween;
    private float moveDistance = 35;
    /// <summary>
    /// True while the property panel sits in its lower position; MoeveDetailPanel flips it on each
    /// press.
    /// </summary>
    private bool isUp = true;
    private List<GameObject> evoluEffetGoList;
    private GameObject evoluEffCard;
    public CardGridItem mainCard;
    private int lastSlectTootle;
    /// <summary>
    /// Scratch state for checkReachMaxLv: autoMateriaExp sums the exp of the candidates accepted so
    /// far during auto-selection, and autoAddLv holds the last simulated level gain.
    /// </summary>
    private int autoAddLv;
    private double autoMateriaExp;
    /// <summary>
    /// Preview copy of the main card at Level + addLevel, used only to read the boosted stats.
    /// </summary>
    private HeroSimpleConfig changeSimpleconfig;
    private HeroConfig changeConfig;

    public NewCardUpgradeView(GameObject go)
        : base(go) {

        materialIndex = new List<int>();
        filterIndex = new List<int>();
        materialID = new List<string>();
    }

    protected override void InitStatic() {
        confirmBtn = mTrans.Find("Btn/Btn_Confirm").gameObject;
        choiceBtn = mTrans.Find("Btn/Btn_Choice").gameObject;
        MoveBtn = mTrans.Find("Btn/MoveBtn").gameObject;
        PropertyPanel = mTrans.Find("Detail/Property").gameObject;
        materialCards = new List<BaseItem>();
        materialVOList = new List<HeroConfig>();
        evoluEffetGoList = new List<GameObject>();

        // Each slot gets a CardGridItem and an explosion effect; evoluEffetGoList is indexed in
        // step with materialCards, so PlayFx pairs slot i with effect i.
        for (int i = 0; i < metarial_MAX; i++) {
            // Pre-fills five null entries; the whole list is replaced whenever the selection is
            // rebuilt.
            materialVOList.Add(null);
            GameObject strengthenExplosion = mTrans.Find("Card/Material/Item" + i + "/StrengthenExplosion").gameObject;
            if (strengthenExplosion) {
                evoluEffetGoList.Add(strengthenExplosion);
            }
            materialCards.Add(CreateItem(mTrans.Find("Card/Material/Item" + i).gameObject, null));
            materialCards[i].onClick = OnMaterialCardClicked;
        }

        mainCard = CreateItem(mTrans.Find("Card/MainCard").gameObject, null) as CardGridItem;
        mainCard.onClick = OnMainCardClicked;
        // onVOChange fires when the main card's data is set or cleared, which rebinds mainVO and
        // refreshes the preview.
        mainCard.onVOChange = OnMainCardChange;

        costCoin = mTrans.Find("Detail/Coin").GetComponent<UILabel>();
        costCoin.text = "0";

        currHp = mTrans.Find("Detail/Property/HP").GetComponent<UILabel>();
        currATK = mTrans.Find("Detail/Property/ATK").GetComponent<UILabel>();
        MethodLab = mTrans.Find("Detail/Property/Method").GetComponent<UILabel>();
        DefenseLab = mTrans.Find("Detail/Property/Defense").GetComponent<UILabel>();
        CritLab = mTrans.Find("Detail/Property/Crit").GetComponent<UILabel>();
        AntiknockLab = mTrans.Find("Detail/Property/Antiknock").GetComponent<UILabel>();
        HitLab = mTrans.Find("Detail/Property/Hit").GetComponent<UILabel>();
        DodgeLab = mTrans.Find("Detail/Property/Dodge").GetComponent<UILabel>();
        currLevel = mTrans.Find("Detail/Level").GetComponent<UILabel>();
        expLabel = mTrans.Find("Detail/Exp/Label").GetComponent<UILabel>();
        expTipsLabel = mTrans.Find("Detail/Exp/Tips").GetComponent<UILabel>();
        progressBar = mTrans.Find("Detail/ProgressBar").GetComponent<UISlider>();


    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO) {
        BaseItem item = new CardGridItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(confirmBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(choiceBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(MoveBtn, 1).onClick = OnBtnClicked;
    }

    /// <summary>
    /// All three buttons share this handler and are told apart by GameObject name, so renaming them
    /// in the prefab breaks the switch.
    /// </summary>
    private void OnBtnClicked(GameObject source) {

        switch (source.name) {
            case "Btn_Confirm":
                NewGuildManager.Instance.removeGuild(cachedGO, true);
                UpgradeCard();
                break;
            case "Btn_Choice":
                NewGuildManager.Instance.removeGuild(cachedGO, true);
                autuoSelectMatria();
                break;
            case "MoveBtn":
                MoeveDetailPanel();
                break;
        }

    }

    /// <summary>
    /// Refills all five slots from the bag. It clears the current selection, walks the bag in
    /// order, rejects ineligible cards and cards that would push the main card past the player's
    /// level, and takes the first five that remain. It needs a main card and a player level
    /// strictly above the main card's level.
    /// </summary>
    private void autuoSelectMatria() {

        if (mainVO == null) {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"), 2f);
            return;
        }
        if (UIDataManager.Instance.role.RoleInfo.Level <= mainVO.Level) {
            UITool.ShowFloatMsg(Localization.Get("卡牌等级不能大于主角等级"), 2f);
            return;
        }
        // autoMateriaExp must start at zero because checkReachMaxLv adds each accepted candidate's
        // exp to it.
        autoMateriaExp = 0;
        materialTotalExp = 0;
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();

        foreach (BaseItem item in materialCards) {
            item.ResetItemVO(null);
        }
        bool isDantiExp = false;
        List<HeroConfig> tempMaterialVOList = new List<HeroConfig>();
        for (int i = 0; i < UIDataManager.Instance.Bag.Count; i++) {

            HeroConfig vo = UIDataManager.Instance.Bag[i];
            CardsQualityDataConfig cardQulityCongig = vo.LvData;
            // Skips bag entries whose id has already been taken in this pass.
            if (materialID.Contains(vo._id)) {
                continue;
            }

            // Cards whose LvData.Leadership is 999 bypass every exclusion here. Any other card is
            // skipped if it is locked, above quality 2, has Leadership 998, is tagged as deployed
            // or assisting by its localized tips text, or is the main card itself.
            if ((cardQulityCongig.Leadership != 999) && (vo.Locked || cardQulityCongig.Quality > 2 || cardQulityCongig.Leadership == 998 || vo.tips == Localization.Get("已上阵") || mainVO._id == vo._id || vo.tips == Localization.Get("援助"))) {
                continue;
            }

            // A card that would overshoot the player's level is skipped but does not end the scan,
            // so a smaller card later in the bag can still be taken; the flag picks which message
            // to show if nothing fits.
            if (!checkReachMaxLv(vo)) {
                isDantiExp = true;
                continue;
            }

            tempMaterialVOList.Add(vo);
            if (tempMaterialVOList.Count == metarial_MAX) {
                break;
            }

        }

        // With no candidates, the first case returns early; the second only warns and falls
        // through, so the preview is refreshed with zero exp.
        if (isDantiExp && tempMaterialVOList.Count == 0) {
            UITool.ShowFloatMsg(Localization.Get("素材卡经验过高"), 2f);
            return;
        } else if (tempMaterialVOList.Count == 0) {
            UITool.ShowFloatMsg(Localization.Get("暂无低级素材卡"), 2f);
        }
        int templateCardIndex = 0;
        // Every slot was just emptied, so candidates fill slots 0, 1, 2 and so on in bag order
        // until the list runs out.
        foreach (BaseItem item in materialCards) {
            if (item.itemVO == null) {
                if (templateCardIndex >= tempMaterialVOList.Count) {
                    break;
                }
                HeroConfig vo = tempMaterialVOList[templateCardIndex];
                materialTotalExp += vo.GetMaterialCardScar();
                materialVOList.Add(vo);
                materialIndex.Add(UIDataManager.Instance.GetBagIndex(vo));
                materialID.Add(vo._id);
                item.ResetItemVO(vo);
                templateCardIndex++;
            }
        }
        SetCostMoney();
    }

    /// <summary>
    /// 检查目标卡牌是否达到最大等级
    /// </summary>
    public bool checkReachMaxLv(HeroConfig config) {
        // Adds this card's exp to the running total on trial, simulates the level-ups, and returns
        // whether the resulting level stays at or below the player's level. On false it subtracts
        // the card's exp again, so the total only counts accepted cards.
        autoMateriaExp += config.GetMaterialCardScar();
        autoAddLv = 0;
        CardsQualityDataConfig mainCardQulityCongig = mainVO.LvData;
        double mateiralExp = mainVO.Exp + autoMateriaExp;
        double lastExp = UIDataManager.Instance.GetLevelUpExp(mainVO.Level, mainCardQulityCongig.Quality);
        // Each pass pays the exp cost of the current level and advances one level. It stops at
        // MaxLv, when exp runs short, or when the table gives a non-positive cost, which would
        // otherwise loop forever. Example: Level 10, MaxLv 20, Exp 30, material 100, costs
        // 50/60/70 for levels 10/11/12. The exp goes 130 to 80 (+1), then 80 to 20 (+2), and 20 <
        // 70 stops the loop, so the gain is 2.
        while (((mainVO.Level + autoAddLv) < mainCardQulityCongig.MaxLv) && mateiralExp >= lastExp && lastExp > 0) {
            mateiralExp -= lastExp;
            autoAddLv++;
            lastExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp((mainVO.Level + autoAddLv), mainVO.Level, mainCardQulityCongig.MaxLv), mainCardQulityCongig.Quality);
        }
        lastExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp((mainVO.Level + autoAddLv + 1), mainVO.Level, mainCardQulityCongig.MaxLv), mainCardQulityCongig.Quality);
        int level = Mathf.Clamp((mainVO.Level + autoAddLv), mainVO.Level, mainCardQulityCongig.MaxLv);
        // updateLevel equals the clamped level in both branches; comparing it with the player's
        // level decides whether the card is accepted.
        bool isLvUp = (level < mainCardQulityCongig.MaxLv);
        int updateLevel = isLvUp ? level : mainCardQulityCongig.MaxLv;

        if (updateLevel <= UIDataManager.Instance.role.RoleInfo.Level) {
            return true;
        } else {
            autoMateriaExp -= config.GetMaterialCardScar();
            return false;
        }
    }

    /// <summary>
    /// 检查目标卡牌是否能达到最大等级
    /// </summary>
    public bool checkReachMaxLv(List<HeroConfig> configs) {
        // Runs the same simulation as the single-card overload, but sums the whole list afresh and
        // leaves autoMateriaExp untouched; only autoAddLv is overwritten.
        int selectTotalExp = 0;
        foreach (HeroConfig config in configs) {
            selectTotalExp += config.GetMaterialCardScar();
        }
        autoAddLv = 0;
        CardsQualityDataConfig mainCardQulityCongig = mainVO.LvData;
        double mateiralExp = mainVO.Exp + selectTotalExp;
        double lastExp = UIDataManager.Instance.GetLevelUpExp(mainVO.Level, mainCardQulityCongig.Quality);
        while (((mainVO.Level + autoAddLv) < mainCardQulityCongig.MaxLv) && mateiralExp >= lastExp && lastExp > 0) {
            mateiralExp -= lastExp;
            autoAddLv++;
            lastExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp((mainVO.Level + autoAddLv), mainVO.Level, mainCardQulityCongig.MaxLv), mainCardQulityCongig.Quality);
        }
        lastExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp((mainVO.Level + autoAddLv + 1), mainVO.Level, mainCardQulityCongig.MaxLv), mainCardQulityCongig.Quality);
        int level = Mathf.Clamp((mainVO.Level + autoAddLv), mainVO.Level, mainCardQulityCongig.MaxLv);
        bool isLvUp = (level < mainCardQulityCongig.MaxLv);
        int updateLevel = isLvUp ? level : mainCardQulityCongig.MaxLv;

        if (updateLevel <= UIDataManager.Instance.role.RoleInfo.Level) {
            return true;
        } else {
            return false;
        }
    }

    private void OnMainCardClicked(BaseItem source) {
    }

    /// <summary>
    /// Caches the id and bag index of the new main card. When the card is cleared, it sets
    /// mainIndex to -1 and resets the level, HP and attack labels. Either way it recomputes the
    /// preview with the current material exp.
    /// </summary>
    private void OnMainCardChange(BaseItem source) {
        if (source == null) {
            return;
        }
        mainVO = source.itemVO as HeroConfig;
        if (mainVO != null) {
            mainID = mainVO._id;
            mainIndex = UIDataManager.Instance.GetBagIndex(mainVO);
            CardsQualityDataConfig mainCardQulityCongig = mainVO.LvData;
        } else {
            mainID = null;
            mainIndex = -1;
            currHp.text = "生命：";
            currATK.text = "攻击：";
            currLevel.text = "LV.?";

        }
        UpdateAddLevelInfo(materialTotalExp);

    }

    /// <summary>
    /// A click on a filled slot empties it. A click on an empty slot opens the bag multi-select,
    /// passing the main card's bag index and the current material indices as the filter list, plus
    /// all slot items; OnMaterialCardChange runs when the selection returns.
    /// </summary>
    private void OnMaterialCardClicked(BaseItem source) {
        CardGridItem target = source as CardGridItem;
        if (target.vo != null) {
            target.ResetItemVO(null);
            OnMaterialCardChange();
        } else {
            filterIndex.Clear();
            filterIndex.Add(mainIndex);
            if (materialIndex.Count > 0) {
                filterIndex.AddRange(materialIndex);
            }
            UITool.OpenBagMultiSelect(filterIndex, null, materialCards, BagSelectMediator.Type.BagUpgradeMaterial, OnMaterialCardChange);
        }
    }

    private void OnMaterialCardChange() {
        materialTotalExp = UpdateMaterialInfo();
        SetCostMoney();
    }

    /// <summary>
    /// Each showing starts in mode 0 with empty slots and hidden effects. If
    /// DataReader.levelDataConfig is still null, the refresh waits for the ReadLevelData callback
    /// instead of running at once.
    /// </summary>
    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) {
            upgradeMode = 0;
            ClearMaterials();
            ResetFx();
            if (DataReader.levelDataConfig == null) {
                DataReader.ReadLevelData((List<LevelDataConfig> data) => {
                    materialTotalExp = UpdateMaterialInfo();
                    UpgradeModeChange();
                });
            } else {
                UpgradeModeChange();
            }
        }
    }

    /// <summary>清空材料卡</summary>
    public void Reset() {
        ClearMaterials();
        SetCostMoney();
    }

    /// <summary>更新输入材料</summary>
    private int UpdateMaterialInfo() {
        // Rebuilds the three mirror lists from the slots and skips empty ones, so the lists are
        // compact even when the slots have gaps; returns the summed exp.
        int total = 0;
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();

        for (int i = 0, imax = materialCards.Count; i < imax; i++) {
            HeroConfig vo = materialCards[i].itemVO as HeroConfig;

            if (vo != null) {
                total += vo.GetMaterialCardScar();
                materialVOList.Add(vo);
                materialIndex.Add(UIDataManager.Instance.GetBagIndex(vo));
                materialID.Add(vo._id);
            }
        }
        return total;
    }

    /// <summary>计算出总经验可提升的等级</summary>
    /// <param name="materialExp">总经验</param>
    private void UpdateAddLevelInfo(double materialExp) {
        // Without a main card only the bar and the exp label are reset; the stat labels keep
        // whatever was last written.
        if (mainVO == null) {
            progressBar.value = 0f;
            expLabel.text = Localization.Get("获得经验:") + "[32CD32]0[-]";
            return;
        }
        // Runs the same level simulation as checkReachMaxLv, with addLevel as the counter.
        addLevel = 0;
        CardsQualityDataConfig cardQulityCongig = mainVO.LvData;
        double mateiralExp = mainVO.Exp + materialExp;
        int lastExp = UIDataManager.Instance.GetLevelUpExp(mainVO.Level, cardQulityCongig.Quality);

        while (((mainVO.Level + addLevel) < cardQulityCongig.MaxLv) && mateiralExp >= lastExp && lastExp > 0) {
            mateiralExp -= lastExp;
            addLevel++;
            lastExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp((mainVO.Level + addLevel), mainVO.Level, cardQulityCongig.MaxLv), cardQulityCongig.Quality);
        }
        // After the loop, lastExp is fetched for the level one above the reached level. The bar
        // shows materialExp against that cost minus the main card's current exp, and drops to 0
        // once MaxLv is reached.
        lastExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp((mainVO.Level + addLevel + 1), mainVO.Level, cardQulityCongig.MaxLv), cardQulityCongig.Quality);
        int level = Mathf.Clamp((mainVO.Level + addLevel), mainVO.Level, cardQulityCongig.MaxLv);
        bool isLvUp = (level < cardQulityCongig.MaxLv);
        double lostExp = lastExp - mateiralExp;
        progressBar.value = isLvUp ? ((float)materialExp) / (lastExp - (float)mainVO.Exp) : 0;
        expLabel.text = Localization.Get("获得经验:") + "[32CD32]" + materialExp + "/" + (lastExp - mainVO.Exp) + "[-]";
        // A simple copy raised by addLevel is turned back into a full config, so the after-upgrade
        // stats can be read without changing mainVO.
        changeSimpleconfig = mainVO.HeroToSimlep();
        changeSimpleconfig.Level += addLevel;
        changeConfig = changeSimpleconfig.GetHeroConfigFromSimple(true, 0);

        // Colour tags: [e66e6e] marks the current value, [32CD32] the gain or new value, and [-]
        // closes a colour.
        if (addLevel != 0) {
            currLevel.text = Localization.Get("等级:") + "[e66e6e]" + mainVO.Level + "[-]" + "[32CD32]+" + addLevel + "[-]";
            currATK.text = "攻击：[e66e6e]" + (int)mainVO.CardsBattle.Attack + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Attack + "[-]";
            currHp.text = "生命：[e66e6e]" + (int)mainVO.CardsBattle.Life + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Life + "[-]";
            MethodLab.text = Localization.Get("法强:") + "[e66e6e]" + (int)mainVO.CardsBattle.Method + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Method + "[-]";
            DefenseLab.text = Localization.Get("防御:") + "[e66e6e]" + (int)mainVO.CardsBattle.Defense + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Defense + "[-]";
            CritLab.text = Localization.Get("暴击:") + "[e66e6e]" + (int)mainVO.CardsBattle.Crit + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Crit + "[-]";
            AntiknockLab.text = Localization.Get("抗暴:") + "[e66e6e]" + (int)mainVO.CardsBattle.Antiknock + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Antiknock + "[-]";
            HitLab.text = Localization.Get("命中:") + "[e66e6e]" + (int)mainVO.CardsBattle.Hit + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Hit + "[-]";
            DodgeLab.text = Localization.Get("闪避:") + "[e66e6e]" + (int)mainVO.CardsBattle.Dodge + "[-]" + "[32CD32]→" + (int)changeConfig.CardsBattle.Dodge + "[-]";
        } else {
            InintProperty();
        }

    }

    /// <summary>
    /// Writes current values only and reads mainVO, so it is only reached with a main card set.
    /// </summary>
    private void InintProperty() {
        currLevel.text = Localization.Get("等级:") + "[e66e6e]" + mainVO.Level + "[-]";
        currATK.text = "攻击：[e66e6e]" + (int)mainVO.CardsBattle.Attack + "[-]";
        currHp.text = "生命：[e66e6e]" + (int)mainVO.CardsBattle.Life + "[-]";
        MethodLab.text = Localization.Get("法强:") + "[e66e6e]" + (int)mainVO.CardsBattle.Method + "[-]";
        DefenseLab.text = Localization.Get("防御:") + "[e66e6e]" + (int)mainVO.CardsBattle.Defense + "[-]";
        CritLab.text = Localization.Get("暴击:") + "[e66e6e]" + (int)mainVO.CardsBattle.Crit + "[-]";
        AntiknockLab.text = Localization.Get("抗暴:") + "[e66e6e]" + (int)mainVO.CardsBattle.Antiknock + "[-]";
        HitLab.text = Localization.Get("命中:") + "[e66e6e]" + (int)mainVO.CardsBattle.Hit + "[-]";
        DodgeLab.text = Localization.Get("闪避:") + "[e66e6e]" + (int)mainVO.CardsBattle.Dodge + "[-]";
    }

    /// <summary>
    /// Empties every slot and the mirror lists without refreshing labels; Reset follows it with
    /// SetCostMoney.
    /// </summary>
    private void ClearMaterials() {
        for (int i = 0, imax = materialCards.Count; i < imax; i++) {
            materialCards[i].ResetItemVO(null);
        }
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();
        materialTotalExp = 0;
    }

    private void UpgradeModeChange() {
        SetCostMoney();
    }


    /// <summary>
    /// Mode 0 costs 2 coins per exp point and mode 1 costs 4, both previewing the raw exp; mode 2
    /// is free and previews 1.5 times the exp, floored. Example with 75 exp: 150 coins, 300 coins,
    /// or free with a 112-exp preview. Any other mode value leaves the labels unchanged.
    /// </summary>
    private void SetCostMoney() {
        switch (upgradeMode) {
            case 0:
                costCoin.text = (2 * materialTotalExp).ToString();
                UpdateAddLevelInfo(materialTotalExp);
                break;
            case 1:
                costCoin.text = (4 * materialTotalExp).ToString();
                UpdateAddLevelInfo(materialTotalExp);
                break;
            case 2:
                costCoin.text = "0";
                UpdateAddLevelInfo(Mathf.FloorToInt(1.5f * materialTotalExp));
                break;
        }
    }

    /// <summary>
    /// Checks run in order: level cap, player level, main card chosen, at least one material. With
    /// no main card the first two checks are skipped and the id check reports it.
    /// </summary>
    private void UpgradeCard() {
        if (mainVO != null && mainVO.Level >= mainVO.LvData.MaxLv) {
            UITool.ShowFloatMsg("已达等级上限", 2f);
            return;
        }
        if (mainVO != null && UIDataManager.Instance.role.RoleInfo.Level < mainVO.Level) {
            UITool.ShowFloatMsg(Localization.Get("卡牌等级不能大于主角等级"), 2f);
            return;
        }

        if (string.IsNullOrEmpty(mainID)) {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"), 2f);
            return;
        }

        if (materialID.Count <= 0) {
            UITool.ShowFloatMsg(string.Format("请选择{0}的素材卡", "强化"), 2f);
            return;
        }

        UITool.ShowLoading(true,true,string.Empty);

        // The coin balance before the request and a coin type are recorded so
        // StatisticsManager.LogUserCoin can log them after success.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 53;

        UseCards1 vo = new UseCards1();
        vo.Type = upgradeMode;
        vo.MajorCard = mainID;
        vo.MaterialCards = materialID;
        // On success the effects start first, because Reset empties the slots and PlayFx only
        // lights slots that still hold a card. Each consumed material then goes through
        // BackEquipment and is removed from the bag, the rewards are applied, and the parent view
        // refreshes.
        Cmds1.UpgradeCard(vo, (RewardConfig data) => {
            PlayFx();
            UITool.ShowLoading(false, true, string.Empty);
            for (int i = 0, imax = materialVOList.Count; i < imax; i++) {
                UIDataManager.Instance.role.BackEquipment(materialVOList[i]);
                UIDataManager.Instance.Bag.Remove(materialVOList[i]);
            }
            UIDataManager.Instance.AddRewardData(data,true,true);
            Reset();
            parentView.UpdateVo();
            StatisticsManager.Instance.LogUserCoin();
        } , null);
    }

   

    /// <summary>
    /// Activates the explosion effect on every filled slot; ResetFx, run from Show, hides them
    /// again.
    /// </summary>
    private void PlayFx() {
        for (int i = materialCards.Count - 1; i >= 0; i--) {
            if (materialCards[i].itemVO != null && evoluEffetGoList[i]) {
                evoluEffetGoList[i].SetActive(true);
            }
        }
    }

    private void ResetFx() {
        for (int i = 0, max = evoluEffetGoList.Count; i < max; i++) {
            GameObject go = evoluEffetGoList[i];
            if (go.activeSelf) {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Toggles the property panel. The first press raises it by moveDistance, but not above y =
    /// -141, and tweens its clip offset to -moveDistance. The next press lowers it by moveDistance,
    /// but not below -179, and tweens the offset back to 0. Example from y = -176: up gives -141,
    /// then down gives -176. The button is flipped vertically and its collider center mirrored to
    /// match.
    /// </summary>
    private void MoeveDetailPanel() {
        float end;
        if (isUp) {
            isUp = false;
            Vector3 vector3 = PropertyPanel.transform.localPosition;
            end = (vector3.y + moveDistance <= -141) ? PropertyPanel.transform.localPosition.y + moveDistance : -141;
            LeanTween.moveLocalY(PropertyPanel, end, 0.4f);
            LeanTween.value(PropertyPanel, new System.Action<float>(value), PropertyPanel.GetComponent<UIPanel>().clipOffset.y, -moveDistance, 0.4f);

            MoveBtn.transform.localScale = new Vector3(1, -1, 1);
            MoveBtn.GetComponent<BoxCollider>().center = new Vector3(-237.6f, -30.8f, 0);
        } else {
            Vector3 vector3 = PropertyPanel.transform.localPosition;
            end = (vector3.y - moveDistance >= -179) ? PropertyPanel.transform.localPosition.y - moveDistance : -179;
            LeanTween.moveLocalY(PropertyPanel, end, 0.4f);
            LeanTween.value(PropertyPanel, new System.Action<float>(value), PropertyPanel.GetComponent<UIPanel>().clipOffset.y, 0, 0.4f);
            isUp = true;
            MoveBtn.transform.localScale = new Vector3(1, 1, 1);
            MoveBtn.GetComponent<BoxCollider>().center = new Vector3(-237.6f, 30.8f, 0);
        }

    }


    /// <summary>
    /// Tween callback that applies the animated value as the panel's vertical clip offset.
    /// </summary>
    private void value(float val) {
        PropertyPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, val);

    }
}
