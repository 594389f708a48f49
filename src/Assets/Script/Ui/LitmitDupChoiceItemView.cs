/*
 * One difficulty slot inside the limited-dungeon choice panel. It binds a ZhenConfig, shows that
 * config's Fatigue value and tints its button white or gray by whether the role's level meets
 * LevelLimit. Button clicks are forwarded to the onClick delegate that the owning view sets. The
 * role level is read from UIDataManager each time the state is recomputed.
 */
using UnityEngine;

public class LitmitDupChoiceItemView : BaseView
{
    /// <summary>
    /// 已完成
    /// 可开启
    /// 未开启
    /// </summary>
    public enum ChannelTab { FINISH, OK, NOT };

    public delegate void OnClick(LitmitDupChoiceItemView param);

    private ZhenConfig vo;

    private ChannelTab changeType = ChannelTab.OK;


    public UIButton button;

    public GameObject buttonObj;

    public OnClick onClick;

    public UILabel LeftPoint;
    public LitmitDupChoiceItemView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        button = mTrans.Find("Button").GetComponent<UIButton>();
        buttonObj = mTrans.Find("Button").gameObject;
        LeftPoint = mTrans.Find("LeftPoint/valueLab").GetComponent<UILabel>();

        // If no VO has been set yet, this returns on the null check; the real state is computed in
        // the VO setter.
        changeState();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(buttonObj).onClick = bgClickHander;
    }

    void bgClickHander(GameObject source)
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "Btn":
                break;
        }
    }
    private bool isReachLv;

    public ZhenConfig VO
    {
        get
        {
            return vo;
        }
        set
        {
            vo = value;
            // A null VO clears the label, which is how the owning view blanks unused slots.
            LeftPoint.text = vo != null ? vo.Fatigue.ToString() : string.Empty;
            changeState();
        }
    }

    public ChannelTab state
    {
        get
        {
            return changeType;
        }
        set { changeState(); }
    }

    public void changeState()
    {
        if (vo == null)
            return;
        // A role level equal to the limit counts as reached: LevelLimit 30 with level 30 gives OK,
        // with level 29 gives NOT. FINISH is never assigned here.
        isReachLv = vo.LevelLimit > UIDataManager.Instance.role.RoleInfo.Level ? false : true;
        changeType = (isReachLv) ? ChannelTab.OK : ChannelTab.NOT;
        button.defaultColor = (changeType != ChannelTab.NOT) ? Color.white : Color.gray;
        button.transform.Find("Sprite").GetComponent<UISprite>().color = (changeType != ChannelTab.NOT) ? Color.white : Color.gray;
    }

    public bool select { set { } }
}
