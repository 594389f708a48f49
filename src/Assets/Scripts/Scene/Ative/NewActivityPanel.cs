/*
 * Drives the activity window: it finds the tab buttons, red-dot sprites and eight content areas
 * under the panel's transform, and builds one sub-view for each content area. Every button click
 * is handed on as the button's GameObject name through onClickBtn, so tab switching is decided by
 * whoever sets that delegate. showVipTapy shows one sub-view at a time. creatActivity stores the
 * activity list and feeds the first-purchase view. InitTiliView reads the same stored list, so
 * creatActivity must run first with real data. The seven-day list reaches NewQiRi only through
 * creatSeven.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewActivityPanel : BasePanel
{
    /// <summary>
    /// Receives the clicked object's name, for example "Btn_Close" or "Button_Left". When it is
    /// unset, clicks do nothing.
    /// </summary>
    public StringDelegate onClickBtn;
    private NewActivityActivation newActivityActivation;
    public NewfirstPunch newfirstPunch;
    public NewLevelbg newLevelbg;
    public NewQiRi newQiRi;
    public NewTili newTili;
    public NewLeiJi newLeiJi;
    public NewSingView newSingView;
    public WishTreeView wishTreeView;

    private GameObject leftBtn;
    private GameObject rightBtn;
    private GameObject closeBtn;

    private GameObject itemfirstPunchBtn;
    private GameObject itemtiliBtn;
    private GameObject itemlevelBtn;
    private GameObject itemqiriBtn;
    private GameObject itemjihuomaBtn;
    private GameObject itemleijiBtn;
    private GameObject itemSingBtn;
    private GameObject wishTreeBtn;

    public GameObject panel;
    /// <summary>
    /// Content containers, numbered in lookup order rather than tab order; for example go2
    /// (Activation) is shown as tab 4 and go3 (tili) as tab 1.
    /// </summary>
    private GameObject go1, go2, go3, go4, go5, go6, go7, go8;
    int curTime = 0;

    public GameObject sprite_red;
    public GameObject sprite_redLeiji;
    public GameObject sprite_redSingle;
    public GameObject sprite_redQiri;
    public GameObject sprite_redShouChong;
    public GameObject sprite_redXuYuan;

    private List<ActivityConfig> data;
    private List<SevenActivityListConfig> dataSeven;

    /// <summary>
    /// The numeric values 0–7 match the case numbers in showVipTapy, which takes a plain int rather
    /// than this enum.
    /// </summary>
    public enum NewActivityType
    {
        ONE = 0,
        TWO = 1,
        THREE = 2,
        FOUR = 3,
        FIVE = 4,
        SXS = 5,
        SEVEN = 6,
        WISH_TREE = 7,
    }
    public NewActivityPanel(GameObject go) : base(go)
    {
    }
    protected override void InitStatic()
    {
        
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        itemfirstPunchBtn = mTrans.Find("Panel/item_firstPunch/Btn_firstPunch").gameObject;
        itemtiliBtn = mTrans.Find("Panel/item_tili/Btn_tili").gameObject;
        itemlevelBtn = mTrans.Find("Panel/item_level/Btn_level").gameObject;
        itemqiriBtn = mTrans.Find("Panel/item_qiri/Btn_qiri").gameObject;
        itemjihuomaBtn = mTrans.Find("Panel/item_jihuoma/Btn_jihuoma").gameObject;
        itemleijiBtn = mTrans.Find("Panel/item_leiji/Btn_leiji").gameObject;
        itemSingBtn = mTrans.Find("Panel/item_single/Btn_single").gameObject;
        wishTreeBtn = mTrans.Find("Panel/item_wishTree/Btn_wishTree").gameObject;
        
        leftBtn = mTrans.Find("Button_Left").gameObject;
        rightBtn = mTrans.Find("Button_Right").gameObject;

        go1 = mTrans.Find("firstPunch").gameObject;
        go2 = mTrans.Find("Activation").gameObject;
        go3 = mTrans.Find("tili").gameObject;
        go4 = mTrans.Find("levelbg").gameObject;
        go5 = mTrans.Find("qiri").gameObject;
        go6 = mTrans.Find("leiji").gameObject;
        go7 = mTrans.Find("single").gameObject;
        go8 = mTrans.Find("wishTree").gameObject;
        panel = mTrans.Find("Panel").gameObject;

        // This is the stamina tab's red dot. The same object is handed to newTili.SetTIleTIps
        // below and is toggled by InitTiliView.
        sprite_red = mTrans.Find("Panel/item_tili/Btn_tili/Sprite_red").gameObject;
        // The sub-views must exist before the showVipTapy(0) call at the end, because that call
        // runs Show on every one of them.
        newActivityActivation = new NewActivityActivation(go2);
        newfirstPunch = new NewfirstPunch(go1);
        newLevelbg = new NewLevelbg(go4);
        newQiRi = new NewQiRi(go5);
        newTili = new NewTili(go3);
        newLeiJi = new NewLeiJi(go6);
        newSingView = new NewSingView(go7);
        wishTreeView = new WishTreeView(go8);

        newTili.SetTIleTIps(mTrans.Find("Panel/item_tili/Btn_tili/Sprite_red").gameObject);
        sprite_redLeiji = mTrans.Find("Panel/item_leiji/Btn_leiji/Sprite_red").gameObject;
        sprite_redSingle = mTrans.Find("Panel/item_single/Btn_single/Sprite_red").gameObject;
        sprite_redQiri = mTrans.Find("Panel/item_qiri/Btn_qiri/Sprite_red").gameObject;
        sprite_redShouChong = mTrans.Find("Panel/item_firstPunch/Btn_firstPunch/Sprite_red").gameObject;
        sprite_redXuYuan = mTrans.Find("Panel/item_wishTree/Btn_wishTree/Sprite_red").gameObject;
        showVipTapy(0);
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemfirstPunchBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemtiliBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemlevelBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemqiriBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemjihuomaBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemleijiBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemSingBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(wishTreeBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn, 1).onClick = OnBtnClicked;
        MouseClickEvent.Get(rightBtn, 1).onClick = OnBtnClicked;
    }

    /// <summary>
    /// All eleven buttons, including close and the left/right arrows, share this handler.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    /// <summary>
    /// Hides all eight views first so that at most one stays visible. A lab outside 0–7 leaves
    /// every view hidden.
    /// </summary>
    public void showVipTapy(int lab)
    {
        wishTreeView.Show(false);
        newfirstPunch.Show(false);
        newActivityActivation.Show(false);
        newLevelbg.Show(false);
        newQiRi.Show(false);
        newTili.Show(false);
        newLeiJi.Show(false);
        newSingView.Show(false);
        switch (lab)
        {
            case 0:
                newfirstPunch.Show(true);
                break;
            case 1:
                newTili.Show(true);
                break;
            case 2:
                newLevelbg.Show(true);
                break;
            case 3:
                newQiRi.Show(true);
                break;
            case 4:
                newActivityActivation.Show(true);
                break;
            case 5:
                newLeiJi.Show(true);
                break;
            case 6:
                newSingView.Show(true);
                break;
            case 7:
                wishTreeView.Show(true);
                break;
        }

        
    }
    public void creatActivity(List<ActivityConfig> value = null)
    {
        // The list is stored even when it is null. In that case the method returns before any view
        // is touched.
        data = value;
        if (value == null)
        {
            return;
        }

        ActivityConfig config6 = data.Find(a => a.Type == 7);//shouchong
        newfirstPunch.SetVO(config6);
        // When the mediator's num is 3, the panel jumps to the seven-day tab on day 1. The
        // renderQiriList flag pushes the seven-day list to NewQiRi only once, and this must happen
        // before setinfo(1), which looks the day up in that list.
        if (NewActivityMediator.Instance.num == 3)
        {
            if (NewActivityMediator.Instance.renderQiriList == false)
            {
                NewActivityMediator.Instance.renderQiriList = true;
                
                creatSeven(NewActivityMediator.Instance.sevenActivityList);
            }

            showVipTapy(3);
            newQiRi.setinfo(1);
        }
        
    }
    public void InitTiliView()
    {
        // Only configs with Type 3 go to the stamina view.
        newTili.SetVO(data.FindAll(a => a.Type == 3));

        List<ActivityConfig> config7 = data.FindAll(a => a.Type == 3);

        // Lights the red dot if any Type-3 config has IsRewardCanGet 2, and break keeps it lit.
        // For example, values 1, 2, 1 switch it off, then on, then stop. An empty list leaves the
        // dot as it was.
        for (int i = 0; i < config7.Count; i++)
        {
            ActivityConfig config = config7[i];
            if (config.IsRewardCanGet == 2)
            {
                sprite_red.SetActive(true);
                break;
            }
            else
            {
                sprite_red.SetActive(false);
            }
        }
 
    }
    /// <summary>
    /// NewQiRi only stores this list and reads it later, each time a day is shown.
    /// </summary>
    public void creatSeven(List<SevenActivityListConfig> value = null)
    {
        dataSeven = value;
       
        newQiRi.setinfoData(dataSeven);
    }
}
