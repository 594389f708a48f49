/*
 * Drives the guild emblem picker through notifications. An open request carries a SetGuildIconVO,
 * which is stored and passed to GuildIconSettingView: at once if the view already exists,
 * otherwise from Init once the view is built. A close request hides the panel. For button names
 * sent by the view, confirm joins the three chosen indices into an "a,b,c" string and either
 * creates a guild or edits the current one. On success the guild screen reopens on its own-guild
 * tab.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class GuildIconSettingMediator : BaseMediator
{

    public new const string MEDIATOR_NAME = "GuildIconSettingMediator";
    public static GuildIconSettingMediator Instance;

    private GuildIconSettingView view;

    private int iconCode;
    /// <summary>
    /// Last value received with the open request. It is kept so Init can apply it when the view is
    /// created after the notification.
    /// </summary>
    private SetGuildIconVO setIconVo;

    public GuildIconSettingMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        /*  界面层级 */
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notifications = new List<string>();


        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_GUILD_ICON_SETTING":
                setIconVo = (SetGuildIconVO)notification.Body;
                // If the panel was built earlier, it is refreshed before showing. On the first
                // open the view is null here, and Init applies setIconVo instead.
                if (view != null)
                {
                    view.setVO(setIconVo);
                }
                OpenView();
                break;
            case "CLOSE_GUILD_ICON_SETTING":
                CloseView();
                break;
        }
    }

    protected override void Init()
    {

        go = UITool.FindUIGameObject("GuildIconSetting", UITool.PanelType.Center);
        baseView = view = new GuildIconSettingView(go);
        base.Init();
        view.setVO(setIconVo);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Btn_Confirm":
                // Joins the three selected indices; for example {3, 7, 12} gives "3,7,12", the
                // same comma layout that setVO splits.
                string icon =
                          view.ioncId[0].ToString()
                          + "," + view.ioncId[1].ToString()
                          + "," + view.ioncId[2].ToString();
                switch (view.openType)
                {
                    case GuildIconSettingView.OpenType.CreatRole:
                        CearGuildVO.Instance.creatGuilDIcon = icon;
                        UITool.ShowLoading(true, true, "");
                        // The loading overlay stays up until the callback. The reply's Key becomes
                        // the stored guild config, and its Value is added as reward data.
                        Cmds1.CreateSociaty(CearGuildVO.Instance.creatGuildName, "", CearGuildVO.Instance.creatGuilDes, CearGuildVO.Instance.creatGuilDIcon,
                            (data) =>
                            {
                                Debug.Log("返回创建公会");
                                UITool.ShowLoading(false, true, "");
                                UIDataManager.Instance.sociatyConfig = data.Key;
                                UIDataManager.Instance.AddRewardData(data.Value, false);
                                SendNotification("UPDATE_ROLE_INFO");
                                CloseView();
                                /* 创建成功  进去我的公会界面 刷新数据 */
                                SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                            }, null);
                        break;
                    case GuildIconSettingView.OpenType.Setting:
                        UITool.ShowLoading(true, true, "");
                        // The name is passed empty and the current description is resent, so only
                        // the icon string changes in this request.
                        Cmds1.ModifySociatyInfo("", UIDataManager.Instance.sociatyConfig.Desc, icon, (data) =>
                        {
                            UIDataManager.Instance.sociatyConfig = data;
                            UITool.ShowLoading(false, true, "");
                            CloseView();
                            /* 修改成功  进去我的公会 刷新数据 */
                            SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                        }, null);
                        break;
                }
                break;
        }
    }
}
