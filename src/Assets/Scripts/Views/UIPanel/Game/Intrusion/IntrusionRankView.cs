/*
 * Ranking panel of the invasion screen. It holds a one-column ClipView of IntrusionRankItem rows,
 * the player's own card, rank and merit, and the total merit. The rule button's name is forwarded
 * through onClickBtn, which IntrusionMediator points at its own click handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class IntrusionRankView : BaseView
{
    public StringDelegate onClickBtn;
    private GameObject questionBtn;
    public ClipView clipView;
    private CardGridItem cardGrid;
    private UILabel NameLab;
    private UILabel GongxuLab;
    private UILabel GongxuTotalLab;

    public IntrusionRankView(GameObject go) :
        base(go)
    {

    }

    /// <summary>
    /// 初始化静态子元素
    /// </summary>
    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;

        cardGrid = new CardGridItem(mTrans.Find("MyInfo/Icon").gameObject, null);
        NameLab = mTrans.Find("MyInfo/Name/Label").GetComponent<UILabel>();
        GongxuLab = mTrans.Find("MyInfo/Rank/Label").GetComponent<UILabel>();
        GongxuTotalLab = mTrans.Find("AllGognxu/Value").GetComponent<UILabel>();
        questionBtn = mTrans.Find("Button_Rule").gameObject;

    }
    /// <summary>
    /// Assigned as the ClipView's createItem. It builds an IntrusionRankItem from the given row
    /// object and its value.
    /// </summary>
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        IntrusionRankItem item = new IntrusionRankItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        
        MouseClickEvent.Get(questionBtn).onClick = OnBtnClicked;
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

        }
    }

	public void SetRank(List<NanManRoleConfig> data){
		clipView.ResetAllItem<NanManRoleConfig>(data);
	}

    public void SetMyinfo(HeroConfig config, int rank,int gognxunTotal)
    {
        cardGrid.ResetItemVO(config);
        // A negative rank is shown as 0, so -1 displays 0. The number is wrapped in NGUI color
        // markup.
        rank = rank >= 0 ? rank : 0;
        NameLab.text = Localization.Get("我的排名:") + "[32CD32] " + rank + "[-]";
        GongxuLab.text = gognxunTotal.ToString();
    }

    public void SetTotalGognxu(int value)
    {
        GongxuTotalLab.text = Localization.Get("总功勋值:") + "[32CD32] " + value + "[-]";
    }
}
