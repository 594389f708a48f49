/*
 * Opens the embattle panel on OPEN_EMBATTLE and closes it on CLOSE_EMBATTLE. Init wraps the
 * "Embattle" object in a plain BasePanel before the base setup.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// 布阵界面：界面逻辑由面板上的 UiEmbattle 组件处理，激活时按当前战斗类型载入阵容
/// </summary>
public class EmbattleMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "EmbattleMediator";

    public EmbattleMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(NotifyDef.OPEN_EMBATTLE);
        list.Add(NotifyDef.CLOSE_EMBATTLE);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_EMBATTLE:
                OpenView();
                break;
            case NotifyDef.CLOSE_EMBATTLE:
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Embattle", UITool.PanelType.Center);
        // The mediator sets up no buttons of its own: a BasePanel, with no view subclass and no
        // AddEvent.
        baseView = new BasePanel(go);
        base.Init();
    }
}
