/*
 * Start screen with a server button that shows the current server name and a game-enter button.
 * Both clicks forward the button's object name to onClickBtn. If LoginMediator's logout flag is
 * set when the screen is shown, Show clears the flag and queues a one-shot timer callback that
 * opens the SDK login.
 */
using UnityEngine;

public class LoginStartView : BaseView
{
    public StringDelegate onClickBtn;

    private GameObject serverBtn;
    private GameObject gameEnterBtn;

    private UILabel serverName;

    public LoginStartView(GameObject go) : base(go)
    {
    }

    public string currServerName
    {
        // serverName is assigned in InitStatic, so setting this before then throws.
        set { serverName.text = value; }
    }

    protected override void InitStatic()
    {
        serverBtn = mTrans.Find("Btn/Server").gameObject;
        gameEnterBtn = mTrans.Find("Btn/GameEnter").gameObject;
        serverName = mTrans.Find("Btn/Server/Label").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(serverBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(gameEnterBtn).onClick = OnBtnClicked;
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

        if (LoginMediator.Instance.logout)
        {
            LoginMediator.Instance.logout = false;
            // The flag is cleared first so a later Show does not queue another callback.
            TimerMgr.Instance.AddCallBack(ShowKkkkLogin, TimerMgr.RepeatType.OneSecond);
        }
    }

    void ShowKkkkLogin()
    {
        GameStart.Instance.sdkControl.ShowQUASALIALogin();
        // The callback removes itself on its first run, so the SDK login opens once per logout.
        TimerMgr.Instance.RemoveCallBack(ShowKkkkLogin, TimerMgr.RepeatType.OneSecond);
    }
}
