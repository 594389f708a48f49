/*
 * Singleton panel with a single button, found under the child "PassGuid"; a click hides the panel
 * and then calls NewGuildManager.Instance.OverGuild(). At construction the panel's depth is set to
 * the top depth of the MessageBox layer, so it draws above other panels.
 */
using UnityEngine;

public class GuildBtn : BasePanel
{
    static GuildBtn instance;

    GameObject confirmBtn;
    
    bool closeNeedCallBack = true;


    GuildBtn(GameObject go) : base(go)
    {
        mainPanel.depth = UIManager.Instance.GetLayerTopDepth(UIManager.Layer.MessageBox);
    }

    public static GuildBtn Instance
    {
        get
        {
            if (instance == null)
                instance = new GuildBtn(UITool.FindUIGameObject("GuildBtn", UITool.PanelType.Center));
            // A new instance is also built when the cached one's cachedGO reads as null, so a
            // panel whose GameObject was destroyed is looked up again.
            if (instance.cachedGO == null)
                instance = new GuildBtn(UITool.FindUIGameObject("GuildBtn", UITool.PanelType.Center));
            return instance;
        }
    }

    protected override void InitStatic()
    {
        confirmBtn = mTrans.Find("PassGuid").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        Show(false);
        NewGuildManager.Instance.OverGuild();
    }
}
