/*
 * Hosts the popup's five sub-views and shows one at a time, chosen by currTab each time the panel
 * is shown. vo carries the data the chosen tab needs. Clicks on the Mask background are forwarded
 * to the mediator by GameObject name.
 */
using PureMVC.Interfaces;
using UnityEngine;

public class PopBoxView : BasePanel
{
    public Tab currTab { get; set; }
    public object vo;
    public StringDelegate onClickBtn;
    public HeroMenuView heroMenu;
    public HeroSortView heroSort;
    public PartSortView partSort;
    public PartEquipSortView partEquipSort;
    public SellCardView sellCard;

    public PopBoxView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        sellCard = new SellCardView(mTrans.Find("SellCard").gameObject);
        heroMenu = new HeroMenuView(mTrans.Find("HeroMenu").gameObject);
        heroSort = new HeroSortView(mTrans.Find("HeroSort").gameObject);
        partSort = new PartSortView(mTrans.Find("PartSort").gameObject);
        partEquipSort = new PartEquipSortView(mTrans.Find("PartEquipSort").gameObject);
    }

    protected override void AddEvent()
    {
        // A click on the Mask GameObject arrives as "Mask", which PopBoxMediator.OnBtnClicked
        // treats as close.
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject, 1f).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (this.onClickBtn != null)
            onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        // All sub-views are hidden first, so a tab left over from an earlier opening does not stay
        // visible.
        heroMenu.Show(false);
        partSort.Show(false);
        partEquipSort.Show(false);
        heroSort.Show(false);
        sellCard.Show(false);
        switch (tab)
        {
            case Tab.HeroMenu:
                // A body that is not a CardGridItem leaves heroItem null.
                heroMenu.heroItem = vo as CardGridItem;
                heroMenu.Show(true);
                break;
            case Tab.HeroSort:
                heroSort.Show(true);
                break;
            case Tab.PartSort:
                partSort.Show(true);
                break;
            case Tab.PartEquipSort:
                partEquipSort.Show(true);
                break;
            case Tab.SellCard:
                {
                    // The body must be a BagCardView.SellView here. Any other body makes sellView
                    // null, and the next line throws.
                    var sellView = vo as BagCardView.SellView;
                    sellCard.sellList = sellView.selectList;
                    sellCard.price = sellView.Price;
                    sellCard.Show(true);
                }
                break;
        }
    }

    public enum Tab
    {
        HeroMenu,
        HeroSort,
        PartSort,
        PartEquipSort,
        SellCard,
    }
}
