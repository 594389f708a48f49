/*
 * A PureMVC mediator for the holiday panel. It reacts to OPEN_SINGLE and CLOSE_SINGLE, builds a
 * SinglePanel in Init, and maps the panel's button names either to closing or to tabs 1 to 3.
 * Holiday data from DataReader is loaded once into both Data and the panel, after which tab 1 is
 * shown.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
/// <summary>
///活动mediator
/// </summary>
public class SingleMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "SingleMediator";
    /// <summary>
    /// Set to the most recently constructed mediator; NewSingleItem reads Data through it.
    /// </summary>
    public static SingleMediator Instance = null;

    private SinglePanel view;

    public List<HolidayListConfig> Data;

    public SingleMediator()
        : base(MEDIATOR_NAME)
    {
        this._uiLayer = UIManager.Layer.Second;
        Instance = this;
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_SINGLE");
        list.Add("CLOSE_SINGLE");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_SINGLE":
                OpenView();
                if (view != null)
                {
                    // CheckData acts only while both lists are null, so repeated opens do not
                    // reset the selected tab.
                    CheckData();
                }
                break;
            case "CLOSE_SINGLE":
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Single", UITool.PanelType.Center);
        baseView = view = new SinglePanel(go);
        base.Init();
        CheckData();
    }
    void CheckData()
    {
        // Guarded on both fields, so the first call loads the data and shows tab 1, and later
        // calls do nothing.
        if (view.singleList == null && Data == null)
        {
            Data = DataReader.holidayListConfig;

            view.singleList = DataReader.holidayListConfig;
            view.setinfo(1);
        }
    }
    #region 按钮事件
    protected override void AddEvent()
    {
        // The panel reports clicks by GameObject name, which is matched below.
        view.onClickBtn = new StringDelegate(OnBtnClicked);
    }

    /// <summary>
    /// Tab numbers are passed to setinfo and become the one-based day the items use.
    /// </summary>
    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Button_Close":
                this.Close();
                break;
            case "ActivityOne":
                view.setinfo(1);
                break;
            case "ActivityTwo":
                view.setinfo(2);
                break;
            case "ActivityThree":
                view.setinfo(3);
                break;
        }
    }
    #endregion
}
