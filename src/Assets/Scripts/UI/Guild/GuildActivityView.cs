/*
 * Shows the guild activity panel, where one button asks the server for the guild's fatigue grant
 * and the other opens the activity content tab through a notification. InitStatic finds the
 * science config entry and the widgets, AddEvent sends both buttons to OnBtnClicked, which picks
 * the action by the clicked object's name. Show(true) writes the fatigue bonus text from the
 * guild's level in that science.
 */
using PureMVC.Patterns;
using UnityEngine;

public class GuildActivityView : BaseView 
{
    public const string CanbaiskillName = "众志成城";
    public StringDelegate onClickBtn;
    public GameObject canbaiBtn;
    public GameObject kaiqiBtn;
    private UILabel skillDes;
    private SociatyScienceConfig config;

    public GuildActivityView(GameObject go) 
		: base(go)
    { 

    }

	protected override void InitStatic()
	{
        // Find returns null when no entry's Name equals the localized key, and Show reads
        // config._id, so a match must exist before the panel is shown.
        config =
            DataReader.SociatyScienceConfigs.Find( a=> a.Name == Localization.Get(CanbaiskillName));
        canbaiBtn = mTrans.Find("ClipView/Panel/ItemRoot/Item0/Btn_Join").gameObject;
        kaiqiBtn = mTrans.Find("ClipView/Panel/ItemRoot/Item1/Btn_Join1").gameObject;
        skillDes = mTrans.Find("ClipView/Panel/ItemRoot/Item0/LabelEffect").GetComponent<UILabel>();
	}

    protected override void AddEvent()
    {
        MouseClickEvent.Get(canbaiBtn).onClick            = OnBtnClicked;
        MouseClickEvent.Get(kaiqiBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Join":
                UITool.ShowLoading(true, true);
                // Fatigue is read before the request so the callback can work out the gain; for
                // example 40 before and 55 after shows 15, and no rise shows no message.
                var curTili = UIDataManager.Instance.role.RoleInfo.Fatigue;
                Cmds1.GetSociatyFatigue((data) =>
                                       	{
                                       		UITool.ShowLoading(false, true);
                                       		// The role data from the server replaces the cached
                                       		// role as a whole.
                                       		UIDataManager.Instance.role = data;
                                       		var newTili = data.RoleInfo.Fatigue;
                                       		if (newTili > curTili)
                                       		{
                                       			var getTili = newTili - curTili;
                                       			UITool.ShowFloatMsg(string.Format(Localization.Get("获得{0}体力"), getTili), 2f);
                                       		}


                                       	}, null);
                break;
            case "Btn_Join1":
                Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.GuildActivityContent);
                break;
        }
    }


    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            int level = 0;
            string value = string.Empty;
            // Level stays 0 when the guild has no entry for this science, and then only the base
            // fatigue is shown.
            if (UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(config._id))
            {
                level = UIDataManager.Instance.sociatyConfig.SociatyScience[config._id];
            }
         
            
            if (level ==0)
            {
                skillDes.text = string.Format(Localization.Get("提升公会科技可以获得额外的体力"),
                                              UIDataManager.Instance.sociatyConfig.Fatigue);

            }
            else
            {
                // SociatyParame is indexed by the level itself; for example level 2 with Per 5 and
                // base fatigue 10 shows 15.
                skillDes.text = string.Format(Localization.Get("提升公会科技可以获得额外的体力"), config.SociatyParame[level].Per+UIDataManager.Instance.sociatyConfig.Fatigue);
            }
            
            
        }
    }
}
