/*
 * Builds the bag selection panel: a scrolling grid of card items, three per line, plus a title,
 * close, filter and confirm buttons, and a multi-select subpanel showing the selected count out of
 * countMax. Button clicks are forwarded by GameObject name through onClickBtn, and card clicks go
 * through clipView.onClickItem, which the mediator sets. The multi-selection lives in
 * MultiModeView.selectList, which the mediator edits directly and refreshes with UpdateCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagSelectView : BasePanel
{
    public class MultiModeView : BaseView
    {
        /// <summary>
        /// Heroes selected in multi mode, in click order; this order decides which target slot each
        /// hero fills on confirm.
        /// </summary>
        public List<HeroConfig> selectList;
        public int countMax;
        private UILabel countLabel;

        public MultiModeView(GameObject go) : base(go)
        {
            selectList = new List<HeroConfig>();
        }

        protected override void InitStatic()
        {
            countLabel = mTrans.Find("Count").GetComponent<UILabel>();
        }

        public void UpdateCount()
        {
            // Shown as count/max, for example 2/5.
            countLabel.text = selectList.Count + "/" + countMax;
        }

        public void ClearSelect()
        {
            // Clears the tags on every selected hero before emptying the list.
            for (int i = 0, len = selectList.Count; i < len; i++)
            {
                HeroConfig o = selectList[i];
                o.tips = string.Empty;
                o.isUsed = false;
                o.isSelected = false;
            }
            selectList.Clear();
        }

        public void ResetMulti(List<HeroConfig> selectList)
        {
            // Copies the given heroes, so later changes to the caller's list don't affect this
            // one.
            this.selectList.Clear();
            this.selectList.AddRange(selectList);
            UpdateCount();
        }
    }

    public StringDelegate onClickBtn;
    public ClipView clipView;
    public MultiModeView multiModeView;

    private List<HeroConfig> mData;

    private GameObject closeBtn;
    private GameObject filterBtn;
    private GameObject confirmBtn;

    public UILabel titleLabel;
    private UILabel multiBtnLabel;

    /// <summary>
    /// Starts true, so assigning true first does nothing, while assigning false first hides the
    /// multi-select panel and disables the item toggles.
    /// </summary>
    private bool _isMulti = true;

    //=============================================================================

    public BagSelectView(GameObject go) : base(go)
    {
        mData = new List<HeroConfig>();
    }

    public List<HeroConfig> dataSource
    {
        set
        {
            // Keeps the given list itself, not a copy, and rebuilds all grid items from it.
            mData = value;
            clipView.ResetAllItem(mData);
        }
    }

    public bool isMulti
    {
        get { return _isMulti; }
        set
        {
            // Acts only on a change: shows or hides the multi-select panel and sets every item's
            // toggle to match.
            if (_isMulti != value)
            {
                multiModeView.Show(value);
                _isMulti = value;
                for (int i = 0, len = clipView.itemList.Count; i < len; i++)
                {
                    BaseItem item = clipView.itemList[i];
                    item.toggleEnabled = _isMulti;
                }
            }
        }
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        filterBtn = mTrans.Find("Btn_Filter").gameObject;
        confirmBtn = mTrans.Find("MultiMode/Btn_Confirm").gameObject;
        multiModeView = new MultiModeView(mTrans.Find("MultiMode").gameObject);

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(12,12);
        clipView.MaxPerLine = 3;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        BaseItem item = new CardGridItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        // The close button uses UIEventListener while the others use MouseClickEvent; all three
        // report their GameObject name.
        UIEventListener.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public void ResetMulti()
    {
        // Does nothing outside multi mode; otherwise enables toggles only on items that hold data.
        if (!_isMulti) return;
        for (int i = 0, len = clipView.itemList.Count; i < len; i++)
        {
            BaseItem item = clipView.itemList[i];
            if (item.itemVO != null)
            {
                item.toggleEnabled = _isMulti;
            }
            else
            {
                item.toggleEnabled = false;
            }
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(true);
            // Each show scrolls the grid back to the start.
            clipView.ScrollValue = 0;
        }
    }
}
