/*
 * PureMVC mediator that owns the task panel. "OPEN_TASK" opens it, and "UPDATE_TASK" refreshes it
 * only while it is open. The two guide notifications place a guide on the panel. Update copies the
 * role's per-tab task lists, sorts them by finish state and pushes them to the view. Init builds
 * the view from the "Task" UI object and gives it the starting tab before base.Init.
 */
using System;
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using Sdk.Protocol;
using Sdk.Protocol.Response;

public class TaskMediator : BaseMediator
{
	/// <summary>
	/// Declared with new to hide the base constant, so this mediator registers under its own name.
	/// </summary>
	public new const string MEDIATOR_NAME = "TaskMediator";

	TaskView view;
	Dictionary<int, List<TaskSimpleConfig>> currTasks;
    public LimitIdEum LimitIdEum;
    
	public static TaskMediator Instance;
	/// <summary>
	/// Starting tab handed to the view in Init.
	/// </summary>
	TaskView.Tab currTab=TaskView.Tab.MainTask;

	public TaskMediator()
		: base(MEDIATOR_NAME)
	{
		Instance = this;
		_uiLayer = UIManager.Layer.First;
		currTasks = new Dictionary<int, List<TaskSimpleConfig>>();
	}


	public override IList<string> ListNotificationInterests()
	{
		List<string> result = new List<string>();
		result.Add("OPEN_TASK");
		result.Add("UPDATE_TASK");
        result.Add("ADD_MAINREWARD_GUILD");
        result.Add("ADD_FIGHT_GUILD");
		return result;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
            case "OPEN_TASK":
                OpenView();
                break;
            case "UPDATE_TASK":
                    // Skipped while closed; Open calls Update anyway.
                    if (view != null && isOpen)
                        Update();
                break;
            case "ADD_MAINREWARD_GUILD":
                if (view != null)
                    addNewGuild();
                break;
            case "ADD_FIGHT_GUILD":
                if (view != null)
                    addNewGuild();
                break;
		}
	}

	protected override void Init()
	{
		go = UITool.FindUIGameObject("Task", UITool.PanelType.Center);
		view = new TaskView(go);
		baseView = view;
		// Set before base.Init, so whatever the base runs already sees the starting tab.
		view.currTab = currTab;
		base.Init();
	}
		
	protected override void Open()
	{
		base.Open();
		Update();
	}

	/// <summary>
	/// Only tabs 0 up to TabNum-1 with a non-null list are copied. The stored lists are the role's
	/// own List instances, so sorting them also reorders the role's data.
	/// </summary>
	void UpdateData()
	{
		currTasks.Clear();
		if (UIDataManager.Instance.role.CurrTasks != null && UIDataManager.Instance.role.CurrTasks.CurrTaskList != null)
		{
			Dictionary<int, List<TaskSimpleConfig>> dataDic = UIDataManager.Instance.role.CurrTasks.CurrTaskList;
			for (int i = 0; i < TaskView.TabNum; i++)
			{
				List<TaskSimpleConfig> tasks = dataDic.ContainsKey (i) ? dataDic [i] : null;
				if (tasks == null)
					continue;
				currTasks.Add (i, tasks);
                if (tasks.Count > 0)
                {
                    tasks.Sort(SortTaskByFinish);
                }
			}
		}
	}

    /// <summary>
    /// Orders tasks by the larger IsFinish enum value first; equal states return 0, and List.Sort
    /// may reorder them.
    /// </summary>
    int SortTaskByFinish(TaskSimpleConfig a, TaskSimpleConfig b)
    {
        if (a != null && b != null)
        {
            if (a.IsFinish < b.IsFinish)
            {
                return 1;
            }
            else if (a.IsFinish > b.IsFinish)
            {
                return -1;
            }
        }
        return 0;
    }

	/// <summary>
	/// Data is rebuilt before the view is filled, so the view always gets freshly sorted lists.
	/// </summary>
	protected override void Update()
	{
		UpdateData ();
		view.SetTaskData (currTasks);
	}

	protected override void AddEvent()
	{
		view.onClickBtn=OnClickBtn;
		view.SetTaskItemClickCallback(OnClickTaskItem);
	}

	void OnClickBtn(string btnName)
	{
		switch(btnName)
		{


		case "Btn_Close":Close();break;
		}

	}

	/// <summary>
	/// Called when [click task item].
	/// </summary>
	/// <param name="source">Source.</param>
	void OnClickTaskItem(BaseItem source)
	{
		// Acts only on tasks still in the Normal state that have a config.
		TaskItem item = source as TaskItem;
		if (item.vo == null || item.simpleVO.IsFinish != TaskTypeEnuem.Normal)
			return;

		// This routing is separate from TaskItem's go-to button; types with no case do nothing.
		switch (item.vo.Taskpermit.PermitType)
		{

            case PermitType.UpgradeCard:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);

                break;
            case PermitType.Evolve:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);

                break;
            case PermitType.Win:
                Facade.Instance.SendNotification("OPEN_BATTLE");
                break;
            case PermitType.AllWin:
                Facade.Instance.SendNotification("OPEN_BATTLE");
                break;
            case PermitType.GetNewCard:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.Charge:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.OneCharge:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.Fatigue:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.WinCycle:
                Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                break;
            case PermitType.WinEnemy:
                Facade.Instance.SendNotification("Open_Boss");
                break;
            case PermitType.WinToFloor:
                Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                break;
            case PermitType.SkillUpdate:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            case PermitType.Combin:
                Facade.Instance.SendNotification("OPEN_DEBRIS_BAG");


                break;

		}
	}
    /// <summary>
    /// Both guide actions add the same guide at the same offset on the panel; any other action adds
    /// nothing.
    /// </summary>
    private void addNewGuild()
    {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards3)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new UnityEngine.Vector3(557.6f, -240.5f, 0
              ), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Fighting1)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new UnityEngine.Vector3(557.6f, -240.5f, 0
              ), 1, 1.5f);
        }
    }

}
