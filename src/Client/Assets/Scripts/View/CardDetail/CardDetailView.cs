/*
 * Wraps the card detail panel's UI objects. InitStatic finds them by fixed hierarchy paths, and
 * AddEvent routes each button click to onClickBtn with the clicked GameObject's name. Set fills
 * the panel for one HeroConfig and tab. The card art is keyed by texRes, and the name of
 * iconTexHD2's GameObject records which key its HD texture currently shows. ShowCard and
 * ShowLianxie switch between the card, the art and the linked skill display, and toggle the arrows
 * and the lock button to match.
 */
using UnityEngine;
public class CardDetailView : BasePanel
{

    /// <summary>
    /// Receives the clicked GameObject's name, such as "Upgrade" or "Compound"; the mediator's
    /// switch matches these names, so renaming objects in the panel hierarchy changes the commands.
    /// </summary>
    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    private GameObject collectBtn;
    private UILabel collectBtnLabel;
    private UITexture iconTexHD1;
    private UITexture iconTexHD2;
    private GameObject cardPanel;
    private UILabel nameLabel;
    private UILabel debrisCountLabel;
    public GameObject leftBtn;
    public GameObject rightBtn;
    private CardItemView card;
    public HeroCardDetailView bagCardDetail;
    public DebrisCardDetailView debrisDetail;
    public CardLianxieSkillView liancaie;
    /// <summary>
    /// When false, collectBtnIsCollect only swaps the sprite and shows no tip.
    /// </summary>
    public bool ShowCollctTips = false;
    private Tab currTab;
    /// <summary>
    /// The texture key of the card currently shown; asynchronous texture callbacks compare against
    /// it to drop stale results.
    /// </summary>
    private string texRes;
    private GameObject CardTexing;
    private GameObject CardJob;
    private Tab cuTab;

    public CardDetailView(GameObject go) : base(go) { }

    public string collectBtnText
    {
        set
        {
            collectBtnLabel.text = value;
        }
    }

    /// <summary>
    /// True shows the locked sprite. The float tip appears only when both the value and
    /// ShowCollctTips are true.
    /// </summary>
    public bool collectBtnIsCollect
    {
        set
        {
            collectBtn.GetComponent<UISprite>().spriteName = value ? "card_locked-" : "card_unlocked";
            if (value && ShowCollctTips)
            {
                UITool.ShowFloatMsg("锁定成功，无法被出售或被吞噬/解锁成功");
            }
        }
    }

    /// <summary>
    /// Transform.Find returns null for a path that does not exist, so any change to these paths in
    /// the panel fails here with a null reference.
    /// </summary>
    protected override void InitStatic()
    {
        card = new CardItemView(mTrans.Find("Card").gameObject);
        closeBtn = mTrans.Find("Btn/Btn_Close").gameObject;
        collectBtn = mTrans.Find("Tab/BagCard/Collect").gameObject;
        collectBtnLabel = collectBtn.transform.Find("Label").GetComponent<UILabel>();
        leftBtn = mTrans.Find("Tab/BagCard/LeftBtn").gameObject;
        rightBtn = mTrans.Find("Tab/BagCard/RightBtn").gameObject;
        bagCardDetail = new HeroCardDetailView(mTrans.Find("Tab/BagCard").gameObject);
        debrisDetail = new DebrisCardDetailView(mTrans.Find("Tab/PartCard").gameObject);
        liancaie = new CardLianxieSkillView(mTrans.Find("Tab/BagCard/Lianxue").gameObject);
        // The linked skill view starts hidden; ShowLianxie is the method that shows it.
        liancaie.Show(false);
        cardPanel = mTrans.Find("CardPanel").gameObject;
        iconTexHD1 = mTrans.Find("CardPanel/BigCard/Icon").GetComponent<UITexture>();

        iconTexHD2 = mTrans.Find("Card/IconHD").GetComponent<UITexture>();

        nameLabel = mTrans.Find("CardPanel/BigCard/Name").GetComponent<UILabel>();
        CardTexing = mTrans.Find("Card/Texing").gameObject;
        CardJob = mTrans.Find("Card/Sprite_Job").gameObject;


    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(card.cachedGO).onClick = OnCardClicked;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.upgradeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.upgradeSkillBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.upgradeSkillBtn).needCheckTime = false;
        TipsManger.Instance.RegisterTips(bagCardDetail.skillHelpBtn, "普通技能：不在技能冷却时间内可以手动进行施放，施放后重新进入技能冷却。\n觉醒技能：怒气值满后将自动施放，攻击和被攻击均会增加怒气值。", Vector3.zero, TipsManger.Layer.NORMAL);
        MouseClickEvent.Get(bagCardDetail.evolveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(collectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.LianxieBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.ResouceBtn).onClick = OnBtnClicked;
        // The compound button is found by path here; its name "Compound" is what the mediator
        // dispatches on.
        MouseClickEvent.Get(mTrans.Find("Tab/PartCard/Compound").gameObject).onClick = OnBtnClicked;
    }
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    private void OnCardClicked(GameObject source)
    {
        // An HD load is requested only when no texture is set yet or the one shown belongs to a
        // different key.
        if (iconTexHD2.mainTexture == null || iconTexHD2.name != "IconHD_" + texRes)
        {
            // texRes is captured, so a load that finishes after the user has moved to another card
            // is ignored.
            string res = texRes;
            TextureManager.Instance.cardHD.SetTexture(texRes, t => { if (res == texRes) GetHDTexture(t); });
        }
    }

    private void GetHDTexture(Texture tex)
    {
        // Rechecked because several requests for the same key can finish; only the first applies
        // the texture.
        if (iconTexHD2.mainTexture == null || iconTexHD2.name != "IconHD_" + texRes)
        {
            iconTexHD1.mainTexture = tex;
            iconTexHD2.mainTexture = tex;
            NGUITools.SetActive(iconTexHD2.gameObject, true);
            // The object name is the marker that Set and OnCardClicked compare against "IconHD_" +
            // texRes.
            iconTexHD2.name = "IconHD_" + texRes;
        }
    }

    /// <summary>
    /// Fills the panel for one card. It picks the art key from the card id and display quality,
    /// chooses where the texture comes from, and then shows the section for the tab.
    /// </summary>
    public void Set(HeroConfig vo, Tab tab)
    {
        Log.Cly(tab + " ----------tab");
        cuTab = tab;
        cardPanel.SetActive(false);
        // A null card still records the tab and hides the big card panel, but leaves every other
        // widget as it was.
        if (vo == null)
            return;
        card.ResetItemVO(vo);
        int quality = vo.LvData.Quality;
        if (Config.GetIsFirstCardName(vo.Name) && quality == 4)
        {
            quality = 5;
        }
        // For example, quality 4 gives 5 / 2 = 2; a first-named card at quality 4 is raised to 5
        // and gives 3. CardId 12 at display quality 3 gives the key "C123".
        int tempCardQuality = (quality + 1) / 2;//显示卡牌的枚举比 这这里的品质要经除以2上取整
        texRes = "C" + vo.CardId + tempCardQuality.ToString();
        // There are three cases: an HD texture exists for a new key, so it is loaded; the HD
        // texture for this key is already set, so it is just shown; otherwise HD is hidden and the
        // normal card texture is set on iconTexHD1.
        if (TextureManager.Instance.cardHD.HasTexture(texRes) && iconTexHD2.name != "IconHD_" + texRes)
        {
            string res = texRes;
            TextureManager.Instance.cardHD.SetTexture(texRes, t => { if (res == texRes) GetHDTexture(t); });
        }
        else if (iconTexHD2.mainTexture != null && iconTexHD2.name == "IconHD_" + texRes)
            NGUITools.SetActive(iconTexHD2.gameObject, true);
        else
        {
            NGUITools.SetActive(iconTexHD2.gameObject, false);
            TextureManager.Instance.card.SetTexture(texRes, iconTexHD1);
        }

        nameLabel.text = vo.EnglishName;
        // Both detail sections are hidden first, so only the one matching the tab ends up visible.
        bagCardDetail.Show(false);
        debrisDetail.Show(false);
        // This forces the card view and enables both arrows; the mediator's Update narrows the
        // arrows afterwards.
        ShowCard(true);
        switch (tab)
        {
            // BagCard is the only tab that shows the action buttons, the lock button and the coin
            // display.
            case Tab.BagCard:
                bagCardDetail.Show();
                bagCardDetail.btnRoot.SetActive(true);
                collectBtn.SetActive(true);
                bagCardDetail.Set(vo);
                liancaie.setLianXieSkillConfig(DataReader.GetLianXieSkillConfig(vo.Name), vo);
                CardTexing.SetActive(true);
                CardJob.SetActive(true);
                bagCardDetail.CoinObj.SetActive(true);
                break;
            case Tab.Atlas:
                bagCardDetail.Show();
                bagCardDetail.btnRoot.SetActive(false);
                collectBtn.SetActive(false);
                bagCardDetail.Set(vo);
                liancaie.setLianXieSkillConfig(DataReader.GetLianXieSkillConfig(vo.Name), vo);
                CardTexing.SetActive(true);
                CardJob.SetActive(true);
                bagCardDetail.CoinObj.SetActive(false);
                break;
            // The fragment tab uses the debris section and hides the card's trait and job icons.
            case Tab.BagDebris:
                debrisDetail.Set(vo);
                debrisDetail.Show();

                CardTexing.SetActive(false);
                CardJob.SetActive(false);
                break;
            case Tab.Card:
                bagCardDetail.Show();
                bagCardDetail.btnRoot.SetActive(false);
                collectBtn.SetActive(false);
                bagCardDetail.Set(vo);
                liancaie.setLianXieSkillConfig(DataReader.GetLianXieSkillConfig(vo.Name), vo);
                CardTexing.SetActive(true);
                CardJob.SetActive(true);
                bagCardDetail.CoinObj.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Without an argument this toggles between the card and the full art, and the resource button
    /// sprite and width follow the state; true always shows the card.
    /// </summary>
    public void ShowCard(bool showCard = false)
    {
        liancaie.Show(false);
        if (!card.show || showCard)
        {
            card.Show();
            rightBtn.SetActive(true);
            leftBtn.SetActive(true);
            // The lock button follows the upgrade button's active flag instead of always being
            // shown.
            collectBtn.SetActive(bagCardDetail.upgradeBtn.active);
            
            bagCardDetail.resourceBtnSp.spriteName = "详细信息";
            bagCardDetail.resourceBtnSp.width = 130;
        }
        else
        {
            card.Show(false);
            rightBtn.SetActive(false);
            leftBtn.SetActive(false);
            collectBtn.SetActive(false);
            bagCardDetail.resourceBtnSp.spriteName = "原画";
            bagCardDetail.resourceBtnSp.width = 69;
        }
    }
    /// <summary>
    /// Shows the linked skill view in place of the card and hides the lock button; ShowCard hides
    /// this view again.
    /// </summary>
    public void ShowLianxie()
    {
        liancaie.Show();
        card.Show(false);
        collectBtn.SetActive(false);
    }

    /// <summary>
    /// Set has cases for BagCard, BagDebris, Card and Atlas; Debris matches none of them, so both
    /// detail sections stay hidden.
    /// </summary>
    public enum Tab
    {
        BagCard,
        BagDebris,
        Debris,
        Card,
        Atlas
    }
}
