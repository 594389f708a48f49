/*
 * Collects a new guild's name and description, checks that the player can pay, stores both on
 * CearGuildVO.Instance and hands over to the guild icon editor in creation mode. A live counter
 * shows the description length against 50, and Show refreshes the current coin label.
 */
using UnityEngine;
using PureMVC.Patterns;
using DataTable;

public class CreatGuildView : BaseView
{
    public GameObject closeBtn;
    public UILabel inputNameLab;
    public UILabel inputDesLab;
    public GameObject nextBtn;
    public UILabel curLabel_Copper;
    public UILabel pageLabel;

    public UIInput desInput;

    /// <summary>
    /// Price checked against the role's Diamond value before the flow continues.
    /// </summary>
    int costCoin = 100;

    public CreatGuildView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        inputNameLab = mTrans.Find("Input_Name/Label").gameObject.GetComponent<UILabel>();
        inputDesLab = mTrans.Find("Input_Description/Label").gameObject.GetComponent<UILabel>();
        nextBtn = mTrans.Find("Button").gameObject;
        curLabel_Copper = mTrans.Find("Label_Copper").gameObject.GetComponent<UILabel>();
        pageLabel = mTrans.Find("Label_page").gameObject.GetComponent<UILabel>();
        desInput = mTrans.Find("Input_Description").gameObject.GetComponent<UIInput>();

    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(nextBtn).onClick = OnBtnClicked;
        EventDelegate.Add(desInput.onChange, changeHander);
    }

    /// <summary>
    /// Runs on every edit of the description input; for example, 12 characters show as 12/50.
    /// </summary>
    void changeHander()
    {
        pageLabel.text = desInput.text.Length + "/50";
    }

    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Close":
                Debug.Log("clsoe creatguild...........");
                Show(false);
                break;
            case "Button":
                // Checks run in order and stop at the first failure: funds, then name, then
                // description. An input whose label still holds its localized prompt text counts
                // as empty.
                int diamond = UIDataManager.Instance.role.RoleInfo.Diamond;
                if (diamond < costCoin)
                {
                    UITool.ShowFloatMsg(Localization.Get("元宝不足"), 2);
                    return;
                }
                if (inputNameLab.text == Localization.Get("请输入公会名称"))
                {
                    UITool.ShowFloatMsg(Localization.Get("请输入公会名称"), 2);
                    return;
                }
                if (inputDesLab.text == Localization.Get("公会描述不超过50个字"))
                {
                    UITool.ShowFloatMsg(Localization.Get("请输入公会描述"), 2);
                    return;
                }

                CearGuildVO.Instance.creatGuildName = inputNameLab.text;
                CearGuildVO.Instance.creatGuilDes = inputDesLab.text;

                // The icon editor opens in CreatRole mode with a default 0,0,0 icon string. This
                // panel hides itself first, and no creation request is sent from this method.
                SetGuildIconVO vo = new SetGuildIconVO();
                vo.type = GuildIconSettingView.OpenType.CreatRole;
                vo.iconStr = "0,0,0";

                Show(false);
                Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD_ICON_SETTING, vo);
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            curLabel_Copper.text = Localization.Get("当前铜币") + ":" + UIDataManager.Instance.role.RoleInfo.Coin;
        }
    }
}
