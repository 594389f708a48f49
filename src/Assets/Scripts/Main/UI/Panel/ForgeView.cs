/*
 * Forge panel with a single tab that holds the card-evolve subview. ShowTab first hides the evolve
 * subview, then for Evolve sets its main card from the given info and shows it. Show re-runs
 * ShowTab with the stored tab and no info, so the main card is given null each time the panel is
 * shown again.
 */
using UnityEngine;
public class ForgeView : BasePanel
{
    public StringDelegate onClickBtn;
    public CardEvolveView evolveView;
    private GameObject item;
    private GameObject closeBtn;
    public ForgeView(GameObject go)
        : base(go)
    {

    }
    public Tab currTab { get; set; }
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        evolveView=new CardEvolveView(mTrans.Find("Tab/Evolve").gameObject);
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
    }
    private void OnBtnClicked(GameObject source)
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


    public void ShowTab(Tab tab,object info= null)
    {
        currTab = tab;
        evolveView.Show(false);
        switch (tab)
        {
            case Tab.Evolve:
                evolveView.mainCard.ResetItemVO(info);
                evolveView.Show(true);
                break;
        }
    }




    public enum Tab
    { 
        Evolve
    }








}
