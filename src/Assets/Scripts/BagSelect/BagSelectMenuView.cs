/*
 * Shows one hero's details with action buttons as a popup. Show(true) fills the icon and labels
 * from vo. Each of the Cancel, Select, Detail and Mask objects reports its GameObject name through
 * onClickBtn and then hides the popup.
 */
using UnityEngine;

public class BagSelectMenuView : BaseView
{
    public HeroConfig vo;
    public StringDelegate onClickBtn;

    private GameObject cancelBtn;
    private GameObject selectBtn;
    private GameObject detailBtn;

    private UILabel nameLabel;
    private UILabel leaderShipLabel;
    private UILabel levelLabel;
    private UILabel jobLabel;
    private UILabel attackLabel;
    private UILabel hpLabel;
    private UILabel skillLabel;
    private UISprite iconSprite;

    //=============================================================================

    public BagSelectMenuView(GameObject go) : base(go) { }

    /// <summary>
    /// Write-only; sets the skill label text directly and is not touched by Show.
    /// </summary>
    public string skillDetail
    {
        set { skillLabel.text = value; }
    }

    protected override void InitStatic()
    {
        cancelBtn = mTrans.Find("Btn/Cancel").gameObject;
        selectBtn = mTrans.Find("Btn/Select").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;

        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        leaderShipLabel = mTrans.Find("Label/LeaderShip").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Label/Level").GetComponent<UILabel>();
        jobLabel = mTrans.Find("Label/Job").GetComponent<UILabel>();
        attackLabel = mTrans.Find("Label/Attack").GetComponent<UILabel>();
        hpLabel = mTrans.Find("Label/Hp").GetComponent<UILabel>();
        skillLabel = mTrans.Find("Label/Skill").GetComponent<UILabel>();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(selectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
        // The mask is wired like the buttons, so clicking it reports the name Mask.
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
        // Hides the popup even when no handler is set.
        Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // vo must be assigned before Show(true), since every label reads it.
            CardsQualityDataConfig data = vo.LvData;

            UITool.SetCardIcon(iconSprite, null, vo.Name, data.Quality);
            leaderShipLabel.text = Localization.Get("领导力：") + data.Leadership;
            nameLabel.text = vo.EnglishName;
            levelLabel.text = "LV." + vo.Level;
            // Character is clamped into JobSign's range; for example, with four entries 9 becomes
            // 3 and -1 becomes 0.
            jobLabel.text ="职业："+ Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
            // Shown attack is the base value plus level times AttackInit; for example, 100 + 10 ×
            // 5 = 150. Life on the next line follows the same rule.
            attackLabel.text = "攻击：" + (vo.CardsBattle.Attack + vo.Level * data.AttackInit);
            hpLabel.text = "生命：" + (vo.CardsBattle.Life + vo.Level * data.LifeInit);
        }
    }
}
