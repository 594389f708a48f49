/*
 * Builds the national war panel: two territory tabs, four pop-up subviews and a defence lineup
 * strip. Clicks are forwarded as button names. Close and set-cards go up to the mediator through
 * onClickBtn, while clicks from the territory subviews are handled here to switch tabs or open the
 * plunder and revenge pop-ups. Showing the panel refreshes the guild science factor, hides the
 * pop-ups, restores the last tab and fills the defence strip. If FengFieldData has no role fief
 * data yet, it loads that from the server first.
 */
using UnityEngine;

public class NationalWarView : BasePanel
{
    /// <summary>
    /// Survives hiding, so reopening the panel shows the last tab.
    /// </summary>
    Tab currTab = Tab.My;
    public StringDelegate onClickBtn;

    GameObject closeBtn;
    public GameObject setCardsBtn;

    GameObject go1;
    GameObject go2;
    GameObject go3;
    GameObject go4;
    GameObject go5;
    GameObject go6;

    public MyTerritoryView myTerritoryView;
    public NeutralTerritoryView neutralTerritoryView;
    public PlunderView plunderView;
    public RevengeView revengeView;
    public ManagementView managementView;
    public NeutralMineView neutralMineView;
    DefendCardItemView defendView;

    public enum Tab
    {
        My,
        Neutral,
    }

    public NationalWarView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        setCardsBtn = mTrans.Find("Defend/Button_SetCards").gameObject;
        // The defence strip is shared with the own territory view through its defendView field.
        defendView = new DefendCardItemView(mTrans.Find("Defend").gameObject,true);

        go1 = mTrans.Find("MyTerritory").gameObject;
        go2 = mTrans.Find("NeutralTerritory").gameObject;
        go3 = mTrans.Find("Plunder").gameObject;
        go4 = mTrans.Find("Revenge").gameObject;
        go5 = mTrans.Find("Management").gameObject;
        go6 = mTrans.Find("NeutralMine").gameObject;

        myTerritoryView = new MyTerritoryView(go1);
        myTerritoryView.defendView = defendView;
        neutralTerritoryView = new NeutralTerritoryView(go2);
        plunderView = new PlunderView(go3);
        revengeView = new RevengeView(go4);
        managementView = new ManagementView(go5);
        neutralMineView = new NeutralMineView(go6);
        // The management and neutral mine subviews are handed to their territory views; CloseOther
        // hides them whenever the panel opens.
        myTerritoryView.managementView = managementView;
        neutralTerritoryView.neutralMineView = neutralMineView;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(setCardsBtn).onClick = OnBtnClicked;
        myTerritoryView.onClickBtn = OnClickBtn;
        neutralTerritoryView.onClickBtn = OnClickBtn;
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }



    void OnClickBtn(string btnName)
    {
        // Clicking the own territory item switches to the neutral tab, and clicking the neutral
        // item switches back.
        switch (btnName)
        {
            case "itemMy":
                ShowTab(Tab.Neutral);
                break;

            case "itemNeutral":
                ShowTab(Tab.My);
                break;

            case "Button_Plunder":
                plunderView.Show(true);
                break;

            case "Button_Revencge":
                revengeView.Show(true);
                break;

        }
    }

    void CloseOther()
    {
        plunderView.Show(false);
        revengeView.Show(false);
        managementView.Show(false);
        neutralMineView.Show(false);
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        switch (tab)
        {
            case Tab.My:
                myTerritoryView.Show(true);
                neutralTerritoryView.Show(false);
                break;

            case Tab.Neutral:
                myTerritoryView.Show(false);
                neutralTerritoryView.Show(true);
                break;
        }

    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // per is refreshed first because setMyInformation below reads it.
            FengFieldData.Instance.GetPer();
            CloseOther();
            ShowTab(currTab);
            defendView.Show(false);
            // GetFieldZhen reads myRoleFiefConfig, so the defence strip is filled only after the
            // config has arrived; a loading indicator covers the request.
            if (FengFieldData.Instance.myRoleFiefConfig == null)
            {
                UITool.ShowLoading(true);
                Cmds1.HandleRoleFiefList((data) =>
                    {
                        UITool.ShowLoading(false);
                        FengFieldData.Instance.myRoleFiefConfig = data;
                        myTerritoryView.setMyInformation(data, FengFieldData.Instance.per);
                        defendView.Show(true);
                        defendView.SetDefendCards(FengFieldData.Instance.GetFieldZhen());
                    });
            }
            else
            {
                // With data already cached, the timer is added and the strip refilled, but
                // setMyInformation is not called here.
                myTerritoryView.AddTimer();
                defendView.Show(true);
                defendView.SetDefendCards(FengFieldData.Instance.GetFieldZhen());
            }
        }
        else
        {
            // Hiding the panel removes both territory timers.
            neutralTerritoryView.RemoveTimer();
            myTerritoryView.RemoveTimer();
        }

    }
}
