/*
 * A popup that lists the arena log in a one-column ClipView whose rows are ChallengeRecordItem.
 * Each time it is shown, it hides the list, shows a loading indicator and requests the entries
 * through Cmds1.Revenge. The callback clears the indicator and rebuilds the rows. Rows call
 * AgainBtnDelegate, which uses UiGameInfo.GAME_STATE 5 as a busy flag while a revenge request is
 * pending.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ChallengeRecordView : BaseView
{
    private GameObject closeBtn;
    private ClipView clipView;
    bool Init = true;

    public ChallengeRecordView(GameObject go) : base(go)
    {
    }

    protected override void  InitStatic()
    {
        closeBtn = mTrans.Find("Button_Close").gameObject;
        MouseClickEvent.Get(closeBtn).onClick = ClickCloseBtn;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(0, 130);
        // One item per line makes the records a single vertical column, separated by the 130
        // padding.
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
    {
        ChallengeRecordItem record = new ChallengeRecordItem(itemGO, itemVO);
        record.toggleValue = false;
        return record;
    }

    private void ClickCloseBtn(GameObject itemGO)
    {
        Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            Init = false;
            UITool.ShowLoading(true, true, string.Empty);
            // Rows from a previous opening stay hidden until the new list arrives.
            clipView.Show(false);
            Cmds1.Revenge(list =>
            {
                UITool.ShowLoading(false, true, string.Empty);
                clipView.Show(true);
                clipView.ResetAllItem(list);
            }, null);
        }
    }

    public void AgainBtnDelegate(JjcLogConfig jjcSaveConfig)
    {
        // A value of 5 marks a request already in flight, so a second click only logs and returns.
        if (UiGameInfo.GAME_STATE == 5)
        {
            Debug.Log("正在连接服务器!");
            return;
        }
        UiGameInfo.GAME_STATE = 5;
        Debug.Log("向 " + jjcSaveConfig + "发起复仇!");
    }
    /// <summary>
    /// The flag is reset only when it is still 5, so other game states are left alone. A null role
    /// still clears the flag before returning, so the Again buttons are not left blocked.
    /// </summary>
    private void AgainCallback(JjcRole role)
    {
        if (UiGameInfo.GAME_STATE == 5)
        {
            UiGameInfo.GAME_STATE = 0;
        }
        if (role == null)
        {
            Debug.Log("get role from id. role is null!");
            return;
        }
        // The challenged role, game mode and battle type are all set, and this popup is hidden,
        // before OPEN_EMBATTLE is sent.
        Global.ChallengeRole = role;
        GameManager.GAMEMODE = GameManager.GameMODE.EXPERIENCE;
        Show(false);
        SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
        Facade.Instance.SendNotification("OPEN_EMBATTLE");
    }
}
