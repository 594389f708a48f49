/*
 * The login panel, which builds six subviews from children under Tab/ along with an optional logo
 * and two background textures. It shows at most one subview at a time, the one for currTab.
 * Show(true) applies currTab again, so it must be set before the panel opens.
 */
using UnityEngine;

public class LoginView : BasePanel
{
    public enum Tab
    {
        None,
        AccountLogin,
        RegisterAccount,
        LoginStart,
        ServerList,
        RegisterName,
        Select,
        ActiveCode,
    }
    public AccountLoginView accountLoginView;
    public LoginStartView loginStartView;
    public ServerListView serverListView;
    public RegisterNameView registerNameView;
    public LoginSelectView loginselectView;
    public ActivationCodeView activationCodeView;
    private GameObject logo;

    public UITexture xuanzheBG, textBG;

    public Tab currTab { get; set; }

    public LoginView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        loginselectView = new LoginSelectView(mTrans.Find("Tab/Select").gameObject);
        accountLoginView = new AccountLoginView(mTrans.Find("Tab/AccountLogin").gameObject);
        loginStartView = new LoginStartView(mTrans.Find("Tab/LoginStart").gameObject);
        serverListView = new ServerListView(mTrans.Find("Tab/ServerList").gameObject);
        registerNameView = new RegisterNameView(mTrans.Find("Tab/RegisterName").gameObject);
        activationCodeView = new ActivationCodeView(mTrans.Find("Tab/ActivationCode").gameObject);

        Transform logoTrans = mTrans.Find("Logo");
        xuanzheBG= mTrans.Find("Sprite_bg").GetComponent<UITexture>();
        textBG = mTrans.Find("Texture").GetComponent<UITexture>();
        // The logo is optional; when the Logo child is missing, ShowTab skips it.
        if (logoTrans != null)
        {
            logo = logoTrans.gameObject;
        }
    }

    protected override void AddEvent()
    {

    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }

    /// <summary>
    /// Hides every subview, then shows the one for tab; None and RegisterAccount leave all of them
    /// hidden. The logo, when present, is hidden on ServerList and Select and shown otherwise.
    /// </summary>
    public void ShowTab(Tab tab)
    {
        currTab = tab;
        accountLoginView.Show(false);
        registerNameView.Show(false);
        loginStartView.Show(false);
        serverListView.Show(false);
        loginselectView.Show(false);
        activationCodeView.Show(false);
        switch (tab)
        {
            case Tab.AccountLogin:
                accountLoginView.Show(true);
                break;
            case Tab.LoginStart:
                loginStartView.Show(true);
                break;
            case Tab.ServerList:
                serverListView.Show(true);
                break;
            case Tab.RegisterName:
                registerNameView.Show(true);
                break;
            case Tab.Select:
                loginselectView.Show(true);
                break;
            case Tab.ActiveCode:
                activationCodeView.Show(true);
                break;
        }
        if (logo != null)
        {
            NGUITools.SetActiveSelf(logo, tab != Tab.ServerList && tab != Tab.Select);
        }
    }
}
