/*
 * Small label box for strength, coin or gold, reached through a singleton created on first access
 * and bound to the TipsBox object. ShowTab shows it, stores the tab and position, and places it at
 * a fixed spot for each tab. Clicking its background hides it.
 */
using UnityEngine;

public class TipsBoxView : BasePanel
{
    private static TipsBoxView instance;
    public static TipsBoxView Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new TipsBoxView(UITool.FindUIGameObject("TipsBox", UITool.PanelType.Center));
            }
            return instance;
        }
    }

    UILabel label;
    public enum Tab
    {
        strength,
        coin,
        gold,
    };
    public Tab curTab { get; set; }

    public Vector3 Pos { get; set; }

    GameObject bg;
    public TipsBoxView(GameObject go):base(go)
    {
        
    }

    protected override void InitStatic()
    {
        label = mTrans.Find("BG/Label").GetComponent<UILabel>();
        bg = mTrans.Find("BG").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(bg).onClick = OnBtnClick;
    }

    void OnBtnClick(GameObject ob)
    {
        instance.Show(false);
    }

    public void ShowTab(Tab tab, Vector3 pos)
    {
        // Calls the base Show rather than the override, because the override calls ShowTab and
        // would recurse.
        base.Show(true);
        Pos = pos;
        curTab = tab;
        // The placement depends on the tab alone; the pos argument is only stored in Pos.
        switch (tab)
        {
            case Tab.strength:
                label.text = Localization.Get("体力");
                mTrans.localPosition = new Vector3(-40f, 264f, 0f);
                break;
            case Tab.coin:
                label.text = Localization.Get("金钱");
                mTrans.localPosition = new Vector3(-370f, 264f, 0f);
                break;
            case Tab.gold:
                label.text = Localization.Get("元宝");
                mTrans.localPosition = new Vector3(-204f, 264f, 0f);
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if(isShow)
        {
            // Reopening redraws the last tab, so a plain Show(true) still gets the right text and
            // place.
            ShowTab(curTab, Pos);
        }
    }

}
