/*
 * The holiday panel view. It wires the close button and three tab buttons to forward their
 * GameObject names through onClickBtn. It shows one holiday config at a time in a one-column
 * ClipView of NewSingleItem rows. Choosing a tab looks up the config by numeric id, writes its
 * date range label, stores the tab as the shared selected day and rebinds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SinglePanel : BasePanel
{
    public StringDelegate onClickBtn;
    public GameObject closeBtn;
    public GameObject btnOne;
    public GameObject btnTwo;
    public GameObject btnThree;

    public UILabel label_time;


    /// <summary>
    /// Set by the mediator before any setinfo call; SHowInfo searches it.
    /// </summary>
    public List<HolidayListConfig> singleList;

    public ClipView clipView;
    public SinglePanel(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Button_Close").gameObject;
        btnOne = mTrans.Find("Sprite/TabBtn/ActivityOne").gameObject;
        btnTwo = mTrans.Find("Sprite/TabBtn/ActivityTwo").gameObject;
        btnThree = mTrans.Find("Sprite/TabBtn/ActivityThree").gameObject;
        label_time = mTrans.Find("Sprite/SpriteTitle/Label_time").GetComponent<UILabel>();

        clipView = new ClipView(mTrans.Find("Sprite/ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(-20, 1);
        clipView.MaxPerLine = 1;
    }
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        NewSingleItem item = new NewSingleItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnOne).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnTwo).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnThree).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Because the name is forwarded, the button object names must match the mediator's cases.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public void setinfo(int id)
    {
            SHowInfo(id);
    }

    private void SHowInfo(int Index)
    {
        // Each entry's _id is parsed as an integer until one matches; a non-numeric id makes
        // int.Parse throw, and no match leaves taskList null.
        HolidayListConfig taskList = singleList.Find(c => int.Parse(c._id) == Index);
        // Keeps only the text before the first space of each time value, so the label shows start
        // and end without the time of day.
        string[] Time = taskList.OpenTime.Split(' ');
        string[] endTime = taskList.EndTime.Split(' ');
        label_time.text = Localization.Get("活动时间") + ":" + Time[0] + "-" + endTime[0];
        clipView.ScrollValue = 0;
        // Publishes the tab as the selected day, which NewSingleItem uses for HolidayTask[day - 1]
        // and for claims.
        UIDataManager.Instance.singleDay = Index;
        clipView.ResetAllItem<HolidayTask>(taskList.ActivityList);
    }
}
