/*
 * Panel with two lists: helper players in clipView, built from AidPlayerItem rows, and the
 * player's own heroes as leader candidates in LeaderClipView, built from LeaderPlayerItem rows. In
 * Show, curTab decides which list is visible and how the title looks. Helper data lives in the
 * static helperDic, so it outlives a single panel instance. It is fetched from the server when
 * missing, when refresh is set, or when older than 30 minutes of server time. Button clicks go out
 * through onClickBtn by button name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AidSelectView : BasePanel
{
    public enum Tab
    {
        AISSELECT,
        LEADERSELECT,
    }

    public bool refresh;
    public StringDelegate onClickBtn;
    public ClipView clipView;
    public ClipView LeaderClipView;
    GameObject confirmBtn;
    GameObject cancelBtn;
    GameObject closeBtn;
    /// <summary>
    /// Keyed by group: GetHelpList puts entries under key 1 first and marks them relation 1, then
    /// appends key 0.
    /// </summary>
    public static Dictionary<int, List<FriendInfo>> helperDic;
    List<HeroConfig> heros = new List<HeroConfig>();
    List<FriendInfo> helpList = new List<FriendInfo>();
    /// <summary>
    /// Server time of this panel's last fetch, used for the 30-minute age check.
    /// </summary>
    DateTime dataServerTime;
    public Tab curTab;
    /// <summary>
    /// False until the helper tab has been shown once. The first show reuses an existing static
    /// helperDic without checking its age.
    /// </summary>
    bool Inited;
    public UISprite TitleSp;

    public AidSelectView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        cancelBtn = mTrans.Find("Btn_Cancel").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
        LeaderClipView = new ClipView(mTrans.Find("LeaderClipView").gameObject);
        LeaderClipView.createItem = CreateItem2;
        LeaderClipView.Padding = new Vector2(5, 5);
        LeaderClipView.MaxPerLine = 1;
        // Clicking a leader row only removes the guide highlight; the chosen leader is read from
        // focusVO on confirm.
        LeaderClipView.onClickItem = LeaderClipViewClckItem;

        TitleSp = mTrans.Find("Sprite_Bg/Title").GetComponent<UISprite>();
    }
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        AidPlayerItem item = new AidPlayerItem(itemGO, itemVO);
        return item;
    }
    private BaseItem CreateItem2(GameObject itemGO, object itemVO)
    {
        LeaderPlayerItem item = new LeaderPlayerItem(itemGO, itemVO);
        return item;
    }

    void LeaderClipViewClckItem(BaseItem source)
    {
        NewGuildManager.Instance.removeGuild(this.cachedGO);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            switch (curTab)
            {
                case Tab.AISSELECT:
                    TitleSp.spriteName = "选择玩家助阵";
                    TitleSp.width = 206; TitleSp.height = 43;
                    // In English, the fixed title size is replaced by the sprite's own pixel size.
                    if (Localization.language == "English")
                        TitleSp.MakePixelPerfect();
                    LeaderClipView.Show(false);
                    // The helper list stays hidden until its data is ready, either right here or
                    // in the fetch callback.
                    clipView.Show(false);
                    clipView.ScrollValue = 0;

                    if (!Inited && helperDic != null)
                    {
                        GetHelpList();
                        clipView.ResetAllItem<FriendInfo>(helpList);
                        clipView.Show(true);
                    }
                    else
                    {
                        if (helperDic == null || refresh)
                            GetHelperDic();
                        else
                        {
                            // Estimates the current server time by shifting local UTC ticks by the
                            // stored server-minus-local offset. For example, if the server was 60
                            // s ahead at sync, 60 s is added.
                            DateTime curTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                            TimeSpan dt = curTime - dataServerTime;
                            // More than 30 minutes since the last fetch triggers a new fetch;
                            // otherwise the cached list is shown as is.
                            if (dt.TotalMinutes > 30)
                                GetHelperDic();
                            else
                                clipView.Show(true);
                        }
                    }
                    Inited = true;
                    break;
                case Tab.LEADERSELECT:
                    TitleSp.spriteName = "设为统帅";
                    TitleSp.width = 137; TitleSp.height = 45;
                    if (Localization.language == "English")
                        TitleSp.MakePixelPerfect();
                    clipView.Show(false);
                    LeaderClipView.Show(true);
                    // The leader list is rebuilt on every show from CardItem.CList, skipping slots
                    // without a hero and aid heroes.
                    if (heros.Count > 0)
                        heros.Clear();
                    foreach (var cardItem in CardItem.CList)
                    {
                        if (cardItem.MyHerosMs.hero != null && !cardItem.IsAidHeros)
                            heros.Add(cardItem.MyHerosMs.hero);
                    }
                    LeaderClipView.ResetAllItem<HeroConfig>(heros);
                    LeaderClipView.ScrollValue = 0;
                    break;
            }

        }
    }
    void GetHelperDic()
    {

        // The loading indicator stays up until the server callback. The callback stores the data,
        // stamps the fetch time, rebuilds and shows the helper list, and clears refresh.
        UITool.ShowLoading(true);
        Cmds1.GetHelperList((data) =>
        {
            UITool.ShowLoading(false);
            helperDic = data;
            dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
            GetHelpList();
            clipView.ResetAllItem<FriendInfo>(helpList);
            clipView.Show(true);
            if (refresh) refresh = false;
        });
    }

    void GetHelpList()
    {
        // Friends under key 1 come first and are flagged relation 1 so AidPlayerItem shows them as
        // friends. Entries under key 0 follow. Missing or null keys are skipped, and a null
        // helperDic leaves the list empty.
        helpList.Clear();
        if (helperDic != null)
        {
            if (helperDic.ContainsKey(1) && helperDic[1] != null)
            {
                var dic = helperDic[1];
                for (int i = 0, imax = dic.Count; i < imax; i++)
                {
                    dic[i].relation = 1;
                }
                helpList.AddRange(dic);
            }
            if (helperDic.ContainsKey(0) && helperDic[0] != null)
                helpList.AddRange(helperDic[0]);
        }
    }
}
