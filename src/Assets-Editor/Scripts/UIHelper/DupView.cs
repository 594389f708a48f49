/*
 * Dungeon panel that holds the tower and time-limited sub-views and switches between them by tab.
 * Show(true) redisplays currTab, and the close button's name is passed to onClickBtn, which
 * DupMediator sets.
 */
using UnityEngine;
public class DupView : BasePanel
{

    public StringDelegate onClickBtn;
    public NewPataDupView newPataDupView;
    public NewLitmitDupView newLitmitDupView;
    GameObject closeBtn;
    GameObject bg;
    public Tab currTab { get; set; }
    public enum Tab
    {
        PataDup,
        TimeLimitDup,
        DupPrize
    }
    public DupView(GameObject go) : base(go)
    {
    }


    protected override void InitStatic()
    {

        closeBtn = mTrans.Find("Btn_Close").gameObject;

        newPataDupView = new NewPataDupView(mTrans.Find("Tab/NewPataDup").gameObject);
        newLitmitDupView = new NewLitmitDupView(mTrans.Find("Tab/NewLimitDup").gameObject);

        bg = mTrans.Find("Sprite_Bg").gameObject;


    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn, 1f).onClick = OnBtnClicked;
    }



    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }
    /// <summary>
    /// DupPrize acts as an overlay: it shows the tower view and its prize view, then returns before
    /// currTab changes or other views are hidden. For the other tabs, both sub-views are hidden and
    /// then the chosen one is shown.
    /// </summary>
    public void ShowTab(Tab tab)
    {
        if (tab == Tab.DupPrize)
        {
            newPataDupView.Show(true);
            newPataDupView.dupPrizeView.Show(true);
            return;
        }
        currTab = tab;
        newPataDupView.Show(false);
        newLitmitDupView.Show(false);

        switch (tab)
        {
            case Tab.PataDup:
                newPataDupView.Show(true);
                break;
            case Tab.TimeLimitDup:
                newLitmitDupView.Show(true);
                break;
        }

    }


}
