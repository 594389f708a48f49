/*
 * A three-step emblem picker in which the same 16 grid buttons show icon shapes, then shade
 * patterns, then colors, with the type field recording the current step. Confirm moves from Icon
 * to Shade to Color and the back button steps the other way. On the last step, confirm joins
 * ioncId into an "a,b,c" string and either creates a guild or modifies the current one. setVO is
 * the entry point: it picks the mode, resets to the Icon step and shows a saved emblem string.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;

public class GuildIconSettingView : BasePanel
{

    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    private GameObject confirmBtn;
    private GameObject preBtn;

    private UILabel titleLabel;
    private UILabel confirmLabel;
    private UISprite mColor;
    private UISprite Icon;
    private UISprite Shade;
    /// <summary>
    /// The 16 grid buttons, found by the names Btn0 to Btn15. ShowIcon rewrites their sprites and
    /// tints for each step.
    /// </summary>
    private List<UISprite> spriteList;
    private List<UISprite> colorList;
    private List<Config> colornum;


    /// <summary>
    /// Current step of the picker. ShowIcon sets it, and the click handlers branch on it.
    /// </summary>
    private Type type;
    /// <summary>
    /// Decides what the final confirm does and, on the Icon step, whether the back button is
    /// visible.
    /// </summary>
    public OpenType openType = OpenType.Setting;
    /// <summary>
    /// The index picked at each step: [0] icon, [1] shade, [2] color.
    /// </summary>
    public int[] ioncId = new int[3];
    public enum OpenType
    {
        Setting,
        CreatRole
    }
    public GuildIconSettingView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        preBtn = mTrans.Find("Btn_pre").gameObject;

        mColor = mTrans.Find("Icon/Color").GetComponent<UISprite>();
        Icon = mTrans.Find("Icon/Icon").GetComponent<UISprite>();
        Shade = mTrans.Find("Icon/Shade").GetComponent<UISprite>();

       titleLabel = mTrans.Find("Label_Title").GetComponent<UILabel>();
       confirmLabel = mTrans.Find("Btn_Confirm/Label").GetComponent<UILabel>();

        spriteList = new List<UISprite>();
        colorList = new List<UISprite>();
        // The grid size is fixed at 16 here, in AddEvent and in every ShowIcon branch, so the
        // prefab must hold Btn0 through Btn15.
        for (int i = 0; i < 16; i++)
        {
            spriteList.Add(mTrans.Find("IconStyle/Btn/Btn" + i).GetComponent<UISprite>());
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnConfirmClicked;
        MouseClickEvent.Get(preBtn).onClick = OnBtnPreClicked;
        for (int i = 0; i < 16; i++)
        {
            MouseClickEvent.Get(spriteList[i].gameObject).onClick = OnIconBtnClicked;
        }
    }

    private void OnBtnPreClicked(GameObject source)
    {
        // Going back from the Icon step leaves the picker and reopens the guild screen on its
        // creation tab. From later steps it goes back one step.
        switch (type)
        {
            case Type.Icon:
                Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.CreatGuild);
                Show(false);
                break;
            case Type.Shade:
                type = Type.Icon;
                ShowIcon(type);
                break;
            case Type.Color:
                type = Type.Shade;
                ShowIcon(type);
                break;
        }
    }

    private void OnIconBtnClicked(GameObject source)
    {
        // Button names are "Btn" followed by the index, so Substring(3) yields the number; for
        // example "Btn12" gives 12.
        int index = int.Parse(source.name.Substring(3));
        switch (type)
        {
            case Type.Icon:
                Icon.spriteName = "gonghui_icon" + index;
                ioncId[0] = index;
                break;
            case Type.Shade:
                Shade.spriteName = "gonghui_icontext" + index;
                ioncId[1] = index;
                break;
            case Type.Color:
                // On the Color step each grid button was tinted with Config.GetColor of its index,
                // so copying that tint previews the color the index stands for.
                mColor.color = spriteList[index].color;
                ioncId[2] = index;
                break;
        }
    }

    private void OnBtnClicked(GameObject source)
    {
        Show(false);
    }

    private void OnBtnConfirmClicked(GameObject source)
    {
        switch (type)
        {
            case Type.Icon:
                type = Type.Shade;
                ShowIcon(type);
                break;
            case Type.Shade:
                type = Type.Color;
                ShowIcon(type);
                break;
            case Type.Color:
                string icon =
                          ioncId[0].ToString()
                          + "," + ioncId[1].ToString()
                          + "," + ioncId[2].ToString();
                switch (openType)
                {
                    case OpenType.CreatRole:
                        CearGuildVO.Instance.creatGuilDIcon = icon;
                        UITool.ShowLoading(true, true, "");
                        // The current coin count and the reason are stored before the request so
                        // that LogUserCoin in the callback can report the change.
                        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
                        StatisticsManager.Instance.CoinType = CoinType.CreateSociaty;
                        Cmds1.CreateSociaty(CearGuildVO.Instance.creatGuildName, "", CearGuildVO.Instance.creatGuilDes, CearGuildVO.Instance.creatGuilDIcon,
                            (data) =>
                            {
                                Debug.Log("返回创建公会");
                                UITool.ShowLoading(false, true, "");
                                UIDataManager.Instance.sociatyConfig = data.Key;
                                UIDataManager.Instance.AddRewardData(data.Value, false);
                                Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                                Show(false);
                                /* 创建成功  进去我的公会界面 刷新数据 */
                                Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                                StatisticsManager.Instance.LogUserCoin();
                            }, null);
                        break;
                    case OpenType.Setting:
                        UITool.ShowLoading(true, true, "");
                        Cmds1.ModifySociatyInfo("", UIDataManager.Instance.sociatyConfig.Desc, icon, (data) =>
                        {
                            UIDataManager.Instance.sociatyConfig = data;
                            UITool.ShowLoading(false, true, "");
                            Show(false);
                            /* 修改成功  进去我的公会 刷新数据 */
                            Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                        }, null);
                        break;
                }
                break;
        }
    }


    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
        }
    }

    /// <summary>
    /// Expects value.iconStr as icon index, shade index and color index, separated by commas. For
    /// example, "3,7,12" shows gonghui_icon3, gonghui_icontext7 and Config.GetColor(12). The third
    /// part goes through int.Parse, so it must be a number.
    /// </summary>
    public void setVO(SetGuildIconVO value)
    {
        // The mode is set before ShowIcon so that the Icon step can decide the back button from
        // it.
        openType = value.type;
        ShowIcon(Type.Icon);

        string[] parts = value.iconStr.Split(',');
        Icon.spriteName = "gonghui_icon" + parts[0];
        Shade.spriteName = "gonghui_icontext" + parts[1];
        mColor.color = Config.GetColor(int.Parse(parts[2]));
    }

    private void ShowIcon(Type type)
    {
        this.type = type;
        switch (type)
        {
            case Type.Icon:
			// On the first step the back button appears only when creating a guild, because going
			// back from there returns to the creation tab.
			NGUITools.SetActive(preBtn,openType == OpenType.CreatRole);
                titleLabel.text = Localization.Get("图标选择");
                confirmLabel.text = Localization.Get("下一步");
                for (int i = 0; i < 16; i++)
                {
                    spriteList[i].spriteName = "gonghui_icon" + i;
                    spriteList[i].color = Color.white;
                }
                break;
            case Type.Shade:
                NGUITools.SetActive(preBtn,true);
                titleLabel.text = Localization.Get("底纹选择");
                confirmLabel.text = Localization.Get("下一步");
                for (int i = 0; i < 16; i++)
                {
                    spriteList[i].spriteName = "gonghui_icontext" + i;
                    spriteList[i].color = Color.white;
                }
                break;
            case Type.Color:
                titleLabel.text = Localization.Get("颜色选择");
                // Only the final step's confirm label depends on the mode.
                switch (openType)
                {
                    case OpenType.Setting:
                        confirmLabel.text = Localization.Get("确定修改");
                        break;
                    case OpenType.CreatRole:
                        confirmLabel.text = Localization.Get("确定");
                        break;
                }

                for (int i = 0; i < 16; i++)
                {
                    // Every color button uses the same texture, so only the index-based tint tells
                    // them apart.
                    spriteList[i].spriteName = "gonghui_icon_texture";
                    spriteList[i].color = Config.GetColor(i);
                }
                break;
        }
    }

    public enum Type
    {
        Icon,
        Shade,
        Color,
    }
}
