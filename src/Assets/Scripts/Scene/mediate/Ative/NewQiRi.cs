/*
 * Seven-day activity view with seven day buttons, a detail area and a task list. setinfoData only
 * stores the list. setinfo highlights one day button and calls SHowInfo, which looks up that day's
 * entry by CreateDay and fills in the labels and task rows. SHowInfo also writes the selected day
 * into UIDataManager.qiRiDay, which NewSevenItem reads for both its display and its claim.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewQiRi : BaseView
{
    public StringDelegate onClickBtn;
    private List<GameObject> btnList;
    private List<UISprite> spriteList;
    public UILabel labName;
    public UILabel labTime;
    public UILabel labNeirong;
    public ClipView clipView;
    private List<SevenActivityListConfig> dataSeven;
    public NewQiRi(GameObject go) : base(go)
    {
        
    }
    protected override void InitStatic()
    {

        btnList = new List<GameObject>();
        // The buttons are named SpriteBtn1 to SpriteBtn7, so list index i-1 holds day i.
        // spriteList follows the same order.
        for (int i = 1; i < 8; i++)
        {
            btnList.Add(mTrans.Find("Sprite/SpriteBtn" + i).gameObject);
        }

        spriteList = new List<UISprite>();
        for (int i = 1; i < 8; i++)
        {
            spriteList.Add(mTrans.Find("Sprite/SpriteBtn" + i+"/Sprite").GetComponent<UISprite>());
        }

        labName = mTrans.Find("Detail/Label_name").GetComponent<UILabel>();
        labTime = mTrans.Find("Detail/Label_time").GetComponent<UILabel>();
        labNeirong = mTrans.Find("Detail/Label_neirong").GetComponent<UILabel>();

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        NewSevenItem clipItem = new NewSevenItem(itemGO, itemVO);
        return clipItem;
    }



    protected override void AddEvent()
    {
        MouseClickEvent.Get(btnList[0], 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnList[1], 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnList[2], 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnList[3], 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnList[4], 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnList[5], 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnList[6], 1).onClick = OnBtnClicked;

    }

    void OnBtnClicked(GameObject source)
    {
        // "SpriteBtn" is nine characters long, so Substring(9) leaves the day number; for example,
        // "SpriteBtn3" gives 3.
        int id = int.Parse(source.name.Substring(9));
        setinfo(id);
    }
    /// <summary>
    /// Shows the highlight sprite only for day id, at index id-1. For example, id 1 lights index 0
    /// and hides the other six.
    /// </summary>
    public void setinfo(int id)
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
    public void setinfoData(List<SevenActivityListConfig> data)
    {
        dataSeven = data;
    }
    void SHowInfo(int Index)
    {
        // The entry is matched on CreateDay, so each day number is expected to appear in
        // dataSeven.
        SevenActivityListConfig vo = dataSeven.Find(c => c.CreateDay == Index);
        labName.text = Localization.Get("活动名称") + "：" + vo.Name;
        labTime.text = string.Format(Localization.Get("活动时间：角色建立后第{0}天"),vo.CreateDay);
        Log.Fatlin(string.Format("qiri：  index：{0}，taskday：{1}",Index,UIDataManager.Instance.role.SevenTask.TaskDay)); 
        // While the role's current TaskDay is at or before the shown day, the plain time text is
        // used. A later TaskDay appends a red "expired" note using NGUI colour markup, where
        // [ff0033] opens the colour and [-] closes it.
        if (UIDataManager.Instance.role.SevenTask.TaskDay<=Index)
        {
            labTime.text = string.Format(Localization.Get("活动时间：角色建立后第{0}天"), Index);
        }
        else
        {
            labTime.text = string.Format(Localization.Get("活动时间：角色建立后第{0}天"), Index) + "   [ff0033](" + Localization.Get("该活动已过期") + ")[-]";
        }
        labNeirong.text = Localization.Get("活动规则") + "：" + vo.Desc;
        // This must be set before ResetAllItem, because the rows read qiRiDay while they refresh.
        UIDataManager.Instance.qiRiDay = Index;
        // Scrolls back to the top so that a newly chosen day does not open partway down the list.
        clipView.ScrollValue = 0;
        clipView.ResetAllItem(vo.ActivityList);
    }
}
