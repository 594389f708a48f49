/*
 * Mail panel with a single-column ClipView of MailItem rows and an embedded MailDetailView. Show
 * switches on currTab: the notice tab hides the list and shows the detail popup, and the mail tab
 * shows the list with the popup hidden. The close button's name is forwarded through onClickBtn.
 */
using UnityEngine;

public class MailView : BasePanel
{
    public VoidDelegate OnClickConfirmBtn;
    public StringDelegate onClickBtn;

    private GameObject CloseBtn;

    private GameObject mainGO;
    public ClipView clipView;

    public MailDetailView mailDetailView;

    
    public MailView(GameObject go) : base(go)
    {
    }

    //逻辑页签切换
    public Tab currTab
    {
        get;set;
    }


    protected override void InitStatic()
    {
        mainGO = mTrans.Find("Main").gameObject;
        CloseBtn = mTrans.Find("Main/Btn_Close").gameObject;

        clipView = new ClipView(mTrans.Find("Main/ClipView").gameObject);
        // ClipView calls this factory for each row, so every row is a MailItem wired to
        // OnItemBtnClicked.
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        // One item per line gives a single vertical column.
        clipView.MaxPerLine = 1;

        mailDetailView = new MailDetailView(mTrans.Find("MailDetail").gameObject);
        
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        var item = new MailItem(itemGO, itemVO);
        item.onClickBtn = OnItemBtnClicked;
        return item;
    }

    private void OnItemBtnClicked(string btnName)
    {
        switch (btnName)
        {
            // The delete button only writes a log message.
            case "Btn_Delete":
                Debug.Log("删除邮件!");
                break;
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            switch (currTab)
            {
                case Tab.Notice:
                    mainGO.SetActive(false);
                    // Notices are shown straight in the detail popup with the list hidden.
                    mailDetailView.Show(true);
                    break;
                case Tab.Mail:
                    mainGO.SetActive(true);
                    mailDetailView.Show(false);
                    break;
            }
        }
        else
        {
            // Hiding the panel also hides the detail popup, which makes MailDetailView refresh the
            // mail news flag.
            mailDetailView.Show(false);
        }
    }

    public enum Tab
    {
        Mail,
        Notice
    }
}
