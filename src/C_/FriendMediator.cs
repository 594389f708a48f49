using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using PureMVC.Patterns;

public class FriendMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "FriendMediator";

    public static FriendMediator Instance;

    private FriendView view;

    private int currCount = 0;
    private int countMax = 0;

    public FriendMediator() :base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.First;
    }

    private FriendView.Tab currTab;

    private bool isLoading = false;

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(NotifyDef.OPEN_FRIEND);
        list.Add(NotifyDef.FRIEND_ADD_REQUEST);
        list.Add(NotifyDef.UPDATE_FRIEND);
        list.Add(NotifyDef.UPDATE_ROLE_INFO);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_FRIEND:
                {
                    currTab = (FriendView.Tab)(notification.Body == null ? 0 : (int)notification.Body);
                    OpenView();
                    break;
                }       
            case NotifyDef.FRIEND_ADD_REQUEST:
                {
                    if (UIDataManager.Instance.friendBag == null)
                    {
                        GetFriendList(AddFriendRequest, notification.Body);  
                    }
                    else
                    {
                        AddFriendRequest(notification.Body);
                    }
                    break;
                }

            case NotifyDef.UPDATE_FRIEND:
                {
                    countMax = UIDataManager.Instance.role.RoleInfo.MaxFriend;
                    if (view != null)
                    {
                        currCount = UIDataManager.Instance.friendBag.Friends.Count;
                        view.SetCount(currCount, countMax);
                        view.friendTab.clipView.ResetAllItem<FriendInfo>(UIDataManager.Instance.friendBag.Friends);
                        view.friendReqTab.clipView.ResetAllItem<FriendInfo>(UIDataManager.Instance.friendBag.Invites);
                    }
                    break;
                }
            case NotifyDef.UPDATE_ROLE_INFO:
                {
                    countMax = UIDataManager.Instance.role.RoleInfo.MaxFriend;
                    if(view != null)
                    {
                        if (UIDataManager.Instance.role == null || UIDataManager.Instance.friendBag == null)
                        {
                            return;
                        }

                        currCount = UIDataManager.Instance.friendBag.Friends.Count;
                        view.SetCount(currCount, countMax);
                    }
                 
                    break;
                }
        }
    }   

    private void AddFriendRequest(object target)
    {
        if (currCount >= countMax)
        {
            return;
        }

        var playerRole = target as Role;

        //已经是好友
        if (playerRole.relation == 1)
        {
            return;
        }

        Cmds1.SendInvite(playerRole._id, (FriendBag data) =>
        {
            UITool.ShowFloatMsg(string.Format("你已请求加 {0} 为好友", playerRole.Nick), 2);
        });
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Friend", UITool.PanelType.Center);
        baseView = view = new FriendView(go);
        base.Init();
    }

    protected override void Open()
    {
        view.currTab = currTab;
        base.Open();
    }

    private void GetFriendList(ObjectDelegate callback = null, object param = null)
    {
        if (isLoading)
        {
            return;
        }

        UITool.ShowLoading(true, false);
        isLoading = true;

        Cmds1.GetFriendList((FriendBag data) =>
        {
            isLoading = false;
            UITool.ShowLoading(false, true);
            UIDataManager.Instance.friendBag = data;

            currCount = UIDataManager.Instance.friendBag.Friends.Count;

            if (callback != null)
            {
                callback(param);
            }
        }, (string error) =>
        {
            isLoading = false;
        });
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnCilckBtn;
        view.friendReqTab.onClickBtn = OnFriendReBtnClicked;
        view.friendTab.onClickBtn = OnTabReBtnClicked;
        view.strangerTab.onClickBtn = OnSTabReBtnClicked;
        view.friendFindTab.onClickBtn = OnFrFiBtnClicked;
    }

    private void OnCilckBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                {
                    Close();
                    break;
                }
        }
    }

    private void OnFriendReBtnClicked(string btnName)
    {
        if (view.friendReqTab.clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        FriendInfo friendInfo = view.friendReqTab.clipView.focusVO as FriendInfo;

        switch (btnName)
        {
            case "Btn_Confirm":
                {
                    //检查好友数量
                    if (currCount >= countMax)
                    {
                        UITool.ShowFloatMsg(Localization.Get("好友数量已达上限"));
                        return;
                    }

                    UITool.ShowLoading(true, true);
                    Cmds1.AcceptInvite(friendInfo.PlayID, (data) => {
                        UITool.ShowLoading(false, true);
                        UIDataManager.Instance.friendBag = data;
                    });
                    break;
                }
            case "Btn_Refuse":
                {
                    UITool.ShowLoading(true, true);
                    Cmds1.RefuseInvite(friendInfo.PlayID, (data) => {
                        UITool.ShowLoading(false, true);
                        UIDataManager.Instance.friendBag = data;
                    });
                    break;
                }
        } 
    }

    private void OnTabReBtnClicked(string btnName)
    {
        if (view.friendTab.clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        FriendInfo friendInfo = view.friendTab.clipView.focusVO as FriendInfo;

        switch (btnName)
        {
            case "Delete":
                {
                    //删除好友
                    MsgBox.Instance.Show(DeleteFriend, "提 示", string.Format("确定要将玩家【{0}】从好友列表中删除？", friendInfo.Nick), "确 定", "取 消");
                    break;
                }
            case "Connect":
                {
                    break;
                }
            case "Detail":
                {
                    view.friendTab.scrollToTop = false;
                    UITool.ShowCardDetail(friendInfo.HeadHero.GetHeroConfigFromSimple(), CardAttributelView.Tab.Atlas);
                    break;
                }
        } 
    }

    private void DeleteFriend(bool prarm)
    {
        if (prarm)
        {
            UITool.ShowLoading(true, true);
            Cmds1.RemoveFriend((view.friendTab.clipView.focusVO as FriendInfo).PlayID, (data) =>
            {
                UITool.ShowLoading(false, true);
                UIDataManager.Instance.friendBag = data;
            });
        }
    }

    private void OnSTabReBtnClicked(string btnName)
    {
        if (view.strangerTab.clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        FriendInfo friendInfo = view.strangerTab.clipView.focusVO as FriendInfo;

        switch (btnName)
        {
            case "Add":
                {
                    //检查好友数量
                    if(currCount >= countMax)
                    {
                        UITool.ShowFloatMsg(Localization.Get("好友数量已达上限"));
                        return;
                    }

                    UITool.ShowLoading(true, true);
                    Cmds1.SendInvite(friendInfo.PlayID, (data) => {
  
                        UITool.ShowLoading(false, true);
                        UITool.ShowFloatMsg(Localization.Get("请求已发送"));
                    });
                    break;
                }
            case "Connect":
                {
                 
                    break;
                }
            case "Detail":
                {
                    view.strangerTab.scrollToTop = false;
                    UITool.ShowCardDetail(friendInfo.HeadHero.GetHeroConfigFromSimple(), CardAttributelView.Tab.Atlas);
                    break;
                }
        } 
    }

    private void OnFrFiBtnClicked(string btnName)
    {
        //检查好友数量
        if (currCount >= countMax)
        {
            UITool.ShowFloatMsg(Localization.Get("好友数量已达上限"));
            return;
        }

        UITool.ShowLoading(true, true);
        Cmds1.SendInviteByNick(view.friendFindTab.InputName.value, (data) => {
            UITool.ShowLoading(false, true);  
            UITool.ShowFloatMsg(Localization.Get("请求已发送"));
        });
    }
}
