/*
 * Edits the guild description. Confirm sends the label text as the new description, together with
 * the current icon info and an empty first argument, then stores the returned guild config,
 * closes, and reopens the guild view on its MyGuild tab.
 */
using PureMVC.Patterns;
using UnityEngine;

public class GuildDesSettingView : BaseView
{
    public GameObject closeBtn;
    public GameObject confirmBtn;
    public UILabel inputeLbel;
    public GuildDesSettingView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        inputeLbel = mTrans.Find("Input_Description/Label").gameObject.GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        var name = source.name;
        switch (name)
        {
            case "Btn_Close":
                Show(false);
                break;
            case "Btn_Confirm":
                // Text equal to the localized placeholder counts as no input, so no request is
                // sent.
                if (inputeLbel.text == Localization.Get("公会描述不超过50个字"))
                {
                    UITool.ShowFloatMsg(Localization.Get("请输入公会描述"));
                    return;
                }
                    // The loading indicator is hidden only inside the success callback, after the
                    // new config has been stored.
                    UITool.ShowLoading(true,true,string.Empty);
                    Cmds1.ModifySociatyInfo(string.Empty,inputeLbel.text,UIDataManager.Instance.sociatyConfig.IcoInfo, 
                        data =>
                            {
                                UIDataManager.Instance.sociatyConfig = data;
                                UITool.ShowLoading(false, true, string.Empty);
                                Show(false);
                                Facade.Instance.SendNotification("OPEN_GUID",GuildView.Tab.MyGuild);
                        
                            });
                break;
        }
    }
    
}
