/*
 * Mediator registered as TIPSBOXMEDIATOR that puts its UI on the Second layer.
 */
using PureMVC.Interfaces;

public class TipsBoxMediator : BaseMediator
{
    public const string MEDIATORNAME = "TIPSBOXMEDIATOR";
    public TipsBoxView view;

    public TipsBoxMediator() : base(MEDIATORNAME)
    {
        _uiLayer = UIManager.Layer.Second;
    }
}
