/*
 * Shows one mail or notice in a popup: title, content, sender and the reward slots built from its
 * gift string. Both buttons are forwarded by GameObject name through onClickBtn, so the owner
 * decides what Close and GetReward do. Whenever the popup is hidden, it recomputes news flag 2
 * from whether any mail in MailList is still unread.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailDetailView : BaseView
{
    public NoticeConfig vo;
    public StringDelegate onClickBtn;
    public UILabel getRewardBtnLabel;
    /// <summary>
    /// These values equal the button GameObject names under "Btns", which OnBtnClicked forwards as
    /// strings.
    /// </summary>
    public const string CLOSE_DETAIL_VIEW = "Close";
    public const string GET_REWARD = "GetReward";

    private GameObject closeBtn;
    private GameObject getRewardBtn;

    private UILabel titleLabel;
    private UILabel contentLabel;
    private UILabel senderLabel;

    private RewardSlotView rewardView;
    private GameObject goRewards;
    private int type;

    public MailDetailView(GameObject go):base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btns/Close").gameObject;
        titleLabel = mTrans.Find("Title").gameObject.GetComponent<UILabel>();
        contentLabel = mTrans.Find("ClipPanel/Label_Content").gameObject.GetComponent<UILabel>();
        senderLabel = mTrans.Find("ClipPanel/Label_Sender").gameObject.GetComponent<UILabel>();
        goRewards = mTrans.Find("Rewards").gameObject;


        getRewardBtn = mTrans.Find("Btns/GetReward").gameObject;
        getRewardBtnLabel = getRewardBtn.transform.Find("Label").GetComponent<UILabel>();
        rewardView = new RewardSlotView(mTrans.Find("Rewards").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(getRewardBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        // Passes the clicked button's name so the owner can match it against the constants above.
        if (onClickBtn != null) onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (!isShow)
        { 
            // Hiding the popup turns news flag 2 on if any mail is still unread and off otherwise.
            MainSceneManager.SetHasNews(2, !IsAllNoticeReaded());
        }
    }

    private bool IsAllNoticeReaded()
    {
        List<NoticeConfig> NoticeList = UIDataManager.Instance.MailList;
        // A list that has not been loaded counts as all read.
        if (NoticeList == null)
            return true;
        for (int i = 0, length = NoticeList.Count; i < length; i++)
        {
            if (NoticeList[i].IsRead == false)          
                return false;
        }
        return true;
    }

    /// <summary>
    /// A null config is ignored. The mediator passes 0 for notices and uses the default 1 for mail.
    /// </summary>
    public void SetVO(NoticeConfig vo,int type =1)
    {
        if (vo== null) return;
        this.type = type;
        this.vo = vo;

      

        titleLabel.text = vo.Title;
        contentLabel.text = vo.Content;
        senderLabel.text = vo.Name;

        rewardView.SetVO(vo.GitSt);
    
        // A read mail or one without gifts gets a close label; the reward area is hidden only when
        // there is no gift string.
        if (vo.IsRead || string.IsNullOrEmpty(vo.GitSt))
        {
            getRewardBtnLabel.text = Localization.Get("关闭");
            if (string.IsNullOrEmpty(vo.GitSt))
            {
                goRewards.SetActive(false);  
            }
            else
            {
                goRewards.SetActive(true);  
            }

        }
        else
        {
            // An unread mail with gifts gets the claim label. The reward area's visibility is left
            // as the previous call set it.
            getRewardBtnLabel.text = Localization.Get("领取");
            
        }

        Show(true);
    }
}
