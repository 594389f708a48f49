/*
 * Displays one mail entry from a NoticeConfig. InitStatic caches the delete button and labels, and
 * AddEvent hooks that button so its name is forwarded through onClickBtn. Update then writes the
 * title, read state and day text whenever a record is bound.
 */
using UnityEngine;

/// <summary>
/// 邮件条目
/// </summary>
public class MailItem : BaseItem
{
    /// <summary>
    /// 点击回调
    /// </summary>
    public StringDelegate onClickBtn;

    private GameObject deleteBtn;
    //详情
    private UILabel detaillLabel;
    //状态
    private UILabel stateLabel;
    //时间
    private UILabel timeLabel;
    //发送者
    private UILabel senderLabel;

    private NoticeConfig vo;

    public MailItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        // The cast yields null for anything that is not a NoticeConfig, and Update then leaves the
        // labels as they are.
        vo = itemVO as NoticeConfig;		
    }

    protected override void InitStatic()
    {
        base.InitStatic(); 

        deleteBtn = mTrans.Find("Btn_Delete").gameObject;
        detaillLabel = mTrans.Find("Detail/Label").GetComponent<UILabel>();
        timeLabel = mTrans.Find("Time/Label").GetComponent<UILabel>();
        stateLabel = mTrans.Find("State/Label").GetComponent<UILabel>();
        senderLabel = mTrans.Find("Sender/Label").GetComponent<UILabel>();

    }

    protected override void AddEvent()
    {
        base.AddEvent();

        MouseClickEvent.Get(deleteBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            // Listeners receive the clicked object's name, not the mail record.
            onClickBtn(source.name);
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // Replaced before the base call, so any refresh the base runs reads the new record.
        vo = itemVO as NoticeConfig;
		base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            detaillLabel.text = vo.Title;

            stateLabel.text = vo.IsRead ? Localization.Get("已读") : Localization.Get("未读");
            stateLabel.color = vo.IsRead ? Color.green : Color.red;
            timeLabel.text = vo.ShowDay;
        }
    }
}
