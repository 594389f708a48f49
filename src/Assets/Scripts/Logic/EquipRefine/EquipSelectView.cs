/*
 * Runs the hero picker for the refine feature. Show(true) copies the bag from UIDataManager,
 * removes heroes whose Leadership is above 900, and loads the rest into a four-column ClipView
 * scrolled to the top. Each entry is a CardGridItem created by CreateItem. Tapping an entry sends
 * a "SELECT_EquipRefine" notification carrying its HeroConfig, and the close button passes its
 * name through onClickBtn.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EquipSelectView : BasePanel {

    public StringDelegate onClickBtn;

    public ClipView clipView;
    private GameObject closeBtn;
    private UIScrollBar myscrollBar;
    private GameObject Panel;

    private List<HeroConfig> data = new List<HeroConfig>();


    public EquipSelectView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Select_Close").gameObject;
        clipView = new ClipView(mTrans.Find("Bag/ClipView").gameObject);

        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(9, 44);
        clipView.MaxPerLine = 4;


        myscrollBar = mTrans.Find("Bag/ClipView/ScrollBar").GetComponent<UIScrollBar>();

        Panel = mTrans.Find("Bag/ClipView/Panel").gameObject;
    }

    /// <summary>
    /// ClipView calls this factory for each visible cell; the toggle is switched off on every new
    /// card.
    /// </summary>
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        CardGridItem mEquipGridItem = new CardGridItem(itemGO, itemVO);
        mEquipGridItem.toggleValue = false;
        return mEquipGridItem;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        clipView.onClickItem = OnClickBagItem;
    }
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    void OnClickBagItem(BaseItem source)
    {
        // Cells with no bound hero are ignored, so no notification is sent with a null payload.
        if (source.itemVO == null)
            return;
        HeroConfig mHeroConfig = source.itemVO as HeroConfig;
        Facade.Instance.SendNotification("SELECT_EquipRefine", mHeroConfig);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // The list is rebuilt on each show, so bag changes made while the panel was hidden
            // appear.
            data.Clear();
            data.AddRange(UIDataManager.Instance.Bag);

            for (int i = 0; i < data.Count; i++)
            {
                HeroConfig item = data[i];
                if (item.LvData.Leadership > 900)
                {
                    // Stepping i back after RemoveAt makes the loop test the element that moved
                    // into this index. With [950, 950, 10], both 950 entries are removed and 10 is
                    // kept.
                    data.RemoveAt(i);
                    i--;
                }
            }

            clipView.ResetAllItem(data);
            moveToTop();
        }
    }
    void moveToTop()
    {
        clipView.ScrollValue = 0;
    }
}
