/*
 * Opens the forge panel on its evolve tab for a hero, closes it, and places tutorial guide markers
 * on it. Every notification's body is first cast to HeroConfig, so vo is null when the body is not
 * a hero. OPEN_EVOLVE opens the view and then passes vo to the evolve tab. The close button closes
 * the panel and then removes the guide marker attached to the panel's GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ForgeMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "ForgeMediator";
    public static ForgeMediator Instance;
    public ForgeView view;
    //主卡
    private int mainCard;
    //消耗卡
    private List<int> materialCard;
    private ForgeView.Tab currTab;
    private HeroConfig vo;
    private string title;
    public ForgeMediator()
        : base(MEDIATOR_NAME)
    {
        Instance = this;
        _uiLayer = UIManager.Layer.Second;
        materialCard = new List<int>();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>();
        interests.Add("OPEN_EVOLVE");
        interests.Add("ADD_EVOlE_GUILD");
        interests.Add("CLOSE_FORGE");
        return interests;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        vo = notification.Body as HeroConfig;
        switch (notification.Name)
        {
            case "OPEN_EVOLVE":
                OpenView();
                view.ShowTab(ForgeView.Tab.Evolve, vo);
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
            case "ADD_EVOlE_GUILD":
                // Guide markers are added only while the view exists.
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case "CLOSE_FORGE":
                Close();
                break;
        }
    }

    private void UpdateData()
    {
        if (view != null)
        {
            
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Forge", UITool.PanelType.Center);
        baseView = view = new ForgeView(go);
        base.Init();
        UpdateData();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                NewGuildManager.Instance.removeGuild(view.cachedGO.gameObject);
                break;
        }
    }

   
    /// <summary>
    /// For guide step 5 a marker is placed on the evolve subview, and for step 6 on the whole
    /// panel, each with its own offset and 4 as the last argument; other guide steps add nothing.
    /// </summary>
    private void addNewGuild()
    {
        if (NewGuildManager.Instance.GuideAction==NewGuildConfig.GuideAction.EVOlE_Step5)
        {
            NewGuildManager.Instance.addGuild(view.evolveView.cachedGO, new Vector3(-36, -360, 0), 4);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step6)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(380.3238f, 107.0143f, 0), 4);
        }
    }
}
