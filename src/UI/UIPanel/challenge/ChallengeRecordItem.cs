/*
 * Binds one arena log entry (JjcLogConfig) to a record row. InitStatic finds the child widgets
 * under the row, and UpdateItemVO stores the entry. Update then turns the entry into a win or lose
 * sprite, a localized sentence and a hero icon. Which sentence and icon are used depends on
 * whether the current role was the challenger, that is, whether FromPlayerId equals the
 * UIDataManager role _id. The Again button passes the stored entry to the static
 * ChallengeRecordView held by ChallengeView.
 */
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon.LoadBalancing;

public class ChallengeRecordItem : BaseItem
{

    public UIButton AgainBtn;
    public UILabel MUiLabel;
    public List<GameObject> ShowGO;
    public UISprite WinIcon;
    public UISprite IconSprite;

    private Role _role;
    private JjcLogConfig vo;

    public ChallengeRecordItem(GameObject go, System.Object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        cachedGO.SetActive(true);
        ShowGO = new List<GameObject>();
        ShowGO.Add(mTrans.Find("Win").gameObject);
        // The Win child and the Again button are registered in ShowGO but hidden here, and nothing
        // in this class activates them again.
        mTrans.Find("Win").gameObject.SetActive(false);

        ShowGO.Add(mTrans.Find("Button_Again").gameObject);
        AgainBtn = mTrans.Find("Button_Again").GetComponent<UIButton>();
        mTrans.Find("Button_Again").gameObject.SetActive(false);
        MUiLabel = mTrans.Find("Label_Tip0").GetComponent<UILabel>();
        WinIcon = mTrans.Find("WinIcon").GetComponent<UISprite>();

        IconSprite = mTrans.Find("Icon/Sprite_Icon").GetComponent<UISprite>();//新控件
    }

    protected override void AddEvent()
    {
        EventDelegate.Add(AgainBtn.onClick, AgainBtnCallback);
    }
    protected override void  UpdateItemVO(System.Object itemVO)
    {
        // The cast yields null for any other type, and Update then returns without drawing.
        vo = itemVO as JjcLogConfig;
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo == null)
            return;
        // winNum holds the challenger's result, so SetRecordInfo combines it with who challenged
        // to decide the viewer's outcome.
        bool winState = vo.winNum == 1;
        SetRecordInfo(vo.Nick,
                      vo.InsertDate.ToLocalTime().ToString("MM/dd HH:mm:ss"),
                      winState);
    }
    private void AgainBtnCallback()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        // recordView is static and is only assigned when a ChallengeView runs InitStatic, so a
        // click before that does nothing.
        if (ChallengeView.recordView != null)
        {
            ChallengeView.recordView.AgainBtnDelegate(vo);
        }
    }

    private void SetRecordInfo(string roleName,
                               string dateTime,
                               bool state)
    {
        string winOrLose;
        // The viewer won when they challenged and the challenger won, or when they were challenged
        // and the challenger lost. For example, if someone else challenged with winNum 0, then
        // false == false, which gives "win".
        if (state == (vo.FromPlayerId == UIDataManager.Instance.role._id))
        {
            WinIcon.spriteName = "win";
            // The win sprite is drawn at 149x149 and the lose sprite at 108x108.
            WinIcon.height = 149;
            WinIcon.width = 149;

            winOrLose = Localization.Get("你胜利了");
        }
        else
        {
            WinIcon.spriteName = "lose";
            WinIcon.height = 108;
            WinIcon.width = 108;
            winOrLose = Localization.Get("你失败了");
        }
        HeroConfig configData;
        if (vo.FromPlayerId == UIDataManager.Instance.role._id)
        {
            // As challenger, the viewer sees the opponent's ToNick and ToHeadCard icon. Otherwise
            // the text uses roleName (vo.Nick) and the HeadCard icon.
            MUiLabel.text = string.Format(Localization.Get(" 你在 {0} 挑战了 {1},{2}"), dateTime, vo.ToNick, winOrLose);
            configData = vo.ToHeadCard.GetHeroConfigFromSimple(true, 0);
        }
        else
        {
            MUiLabel.text = string.Format(Localization.Get(" {0} 在 {1} 挑战你, {2}"), roleName, dateTime, winOrLose);
            configData = vo.HeadCard.GetHeroConfigFromSimple(false, 1);
        }
        // If no hero config resolves, IconSprite is left as it was.
        if (configData == null)
            return;
        UITool.SetCardIcon(IconSprite, null, configData.Name, configData.LvData.Quality);
    }
}
