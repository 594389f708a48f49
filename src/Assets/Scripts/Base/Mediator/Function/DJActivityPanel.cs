/*
 * Panel with seven day buttons and a one-column list of reward rows. Picking a day highlights its
 * button, stores the day in UIDataManager.Instance.DJDay and refills the list with that day's
 * targets. Each row is a DJItem that reads the same stored day.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class DJActivityPanel : BasePanel
{
    public StringDelegate onClickBtn;
    GameObject closeBtn;
    List<GameObject> btnList;
    List<UISprite> spriteList;
    public UILabel labTime;
    public UILabel labNeirong;

    public ClipView clipView;
    public DJActivityPanel(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {

        closeBtn = mTrans.Find("Btn_Close").gameObject;
        btnList = new List<GameObject>();
        // Buttons are named SpriteBtn1 to SpriteBtn7, so list index 0 holds day 1.
        for (int i = 1; i < 8; i++)
        {
            btnList.Add(mTrans.Find("qiri/Sprite/SpriteBtn" + i).gameObject);
        }

        spriteList = new List<UISprite>();
        for (int i = 1; i < 8; i++)
        {
            spriteList.Add(mTrans.Find("qiri/Sprite/SpriteBtn" + i + "/Sprite").GetComponent<UISprite>());
        }

        labTime = mTrans.Find("qiri/Detail/Label_time").GetComponent<UILabel>();

        clipView = new ClipView(mTrans.Find("qiri/ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }
    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        DJItem item = new DJItem(itemGO, itemVO);
        return item;
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn, 1f).onClick = OnBtnClicked;

        MouseClickEvent.Get(btnList[0], 1f).onClick = OnBtnClickBtned;
        MouseClickEvent.Get(btnList[1], 1f).onClick = OnBtnClickBtned;
        MouseClickEvent.Get(btnList[2], 1f).onClick = OnBtnClickBtned;
        MouseClickEvent.Get(btnList[3], 1f).onClick = OnBtnClickBtned;
        MouseClickEvent.Get(btnList[4], 1f).onClick = OnBtnClickBtned;
        MouseClickEvent.Get(btnList[5], 1f).onClick = OnBtnClickBtned;
        MouseClickEvent.Get(btnList[6], 1f).onClick = OnBtnClickBtned;
    }
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    void OnBtnClickBtned(GameObject source)
    {
        // The day number is the text after the nine-character "SpriteBtn" prefix, e.g.
        // "SpriteBtn4" gives 4.
        var b = int.Parse(source.name.Substring(9));
        showDJ(b);

    }
    /// <summary>
    /// id is 1-based: only the sprite at id - 1 is made visible, so id 1 lights the first button.
    /// </summary>
    public void showDJ(int id)
    {
        for (int i = 0; i < spriteList.Count; i++)
        {
            if (i == id - 1)
            {
                spriteList[i].alpha = 1;
            }
            else
            {
                spriteList[i].alpha = 0;
            }
        }
        SHowInfo(id);
    }
    void SHowInfo(int Index)
    {
        // Expects an entry whose StartDay equals Index. DJDay is set before the list is reset so
        // the new rows read that day's claim state, and the scroll returns to the top.
        StartSevenConfig config = DataReader.RoleStartSevenConfig.StartSevenList.Find(c => c.StartDay == Index);
        UIDataManager.Instance.DJDay = Index;
        clipView.ScrollValue = 0;
        clipView.ResetAllItem<TargetReward>(config.TargetReward);
    }

}
