/*
 * Task panel with one scrolling list and one toggle per tab for the first TabNum values of Tab.
 * SetTaskData receives lists keyed by tab index, refills every list and lights a tab's tip sprite
 * when it holds a finished, unclaimed task. ShowTab shows only the current tab's list and refills
 * it from the stored data. The daily tab is gated by a role limit before switching. Instance is
 * set in InitStatic and read by TaskItem to reach the panel's game object.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskView : BasePanel
{
	public enum Tab{MainTask,DayTask,Achieve,Designation }
	/// <summary>
	/// Only MainTask and DayTask get lists and toggles; prefab children are named "Tab/0",
	/// "TabBtns/0" and so on.
	/// </summary>
	public const int TabNum = 2;

	public StringDelegate onClickBtn;
	GameObject closeBtn;

    /// <summary>
    /// Points to the panel whose InitStatic ran most recently.
    /// </summary>
    public static TaskView Instance;
	//对应tag数组如同对应int值匹配
	Dictionary<Tab, UIToggle> tabToggle;
	List<ClipView> tabList;
    List<UISprite> tipsSprite;

    /// <summary>
    /// Kept so ShowTab can refill the current list without new data.
    /// </summary>
    Dictionary<int, List<TaskSimpleConfig>> taskDicData;
	public Tab currTab{ get; set; }

	public TaskView(GameObject go)
		: base(go)
	{

	}


	protected override void InitStatic()
	{
        Instance = this;
		closeBtn = mTrans.Find("Btn_Close").gameObject;

		tabToggle = new Dictionary<Tab, UIToggle>();
		tabList = new List<ClipView>();
        tipsSprite = new List<UISprite>();
        // The loop index is used both as the child name and as the Tab value, so the prefab order
        // must match the enum order.
        for (int i = 0; i < TabNum; i++)
		{
            ClipView clipView = new ClipView(mTrans.Find("Tab/" + i).gameObject);
            clipView.createItem = CreateItem;
            clipView.Padding = new Vector2(5, 5);
            clipView.MaxPerLine = 1;
            tabList.Add(clipView);

			Tab tab = (Tab)i;
            Transform TabBtns = mTrans.Find("TabBtns/" + i);
			UIToggle toggle = TabBtns.GetComponent<UIToggle>();
			UIChangeEvent.Add(toggle, ToggleTab, tab);
			tabToggle.Add(tab, toggle);

            tipsSprite.Add(TabBtns.Find("Sprite_tips").GetComponent<UISprite>());
            // Tips start hidden until SetTaskData decides them.
            tipsSprite[i].alpha = 0;
		}
		
       
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
       TaskItem item=new TaskItem(itemGO, itemVO);
        return item;
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    void ToggleTab(object tab)
    {
        // The tab arrives boxed, so it is unboxed through int.
        Tab t = (Tab)(int)tab;
        // Toggle changes fire for both on and off; only switching on a different tab does
        // anything.
        if (tabToggle[t].value && currTab != t)
		{
			if(t==Tab.DayTask)
			{
                // A missing DailyTask limit counts as -1. Any value above 0 allows the switch, and
                // exactly 1 also calls SetLimitOpen. Zero or below shows the limit text and turns
                // the previous tab's toggle back on.
                int dayTip = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.DailyTask) ? UIDataManager.Instance.role.LimitDic[LimitIdEum.DailyTask] : -1;
                if (dayTip > 0)
                {
                    if (dayTip == 1)
                    {
                        Cmds1.SetLimitOpen(LimitIdEum.DailyTask);
                    }

				}
				else{

                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.DailyTask).Discribe, 2);
                    tabToggle[currTab].value = true;
						return;
					}
				}
            ShowTab(t, true);
        }
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public void SetTaskItemClickCallback(BaseItem.OnClick callback)
    {
        for (int i = 0, imax = tabList.Count; i < imax; i++)
        {
            tabList[i].onClickItem = callback;
        }
    }

	/// <summary>
	/// A null dictionary or a missing key clears that tab's list.
	/// </summary>
	public void SetTaskData(Dictionary<int, List<TaskSimpleConfig>> taskDic)
    {
		taskDicData = taskDic;
		for (int i = 0, max = tabList.Count; i < max; i++) {
			List<TaskSimpleConfig> tasks = taskDic == null||!taskDic.ContainsKey(i)  ?
				null : taskDic[i];
			tabList[i].ResetAllItem(tasks);
            // Only Finish lights the tip; NewFinish does not.
            tipsSprite[i].alpha = CheckTipsShow(tasks) ? 1 : 0;
		}
    }

    bool CheckTipsShow(List<TaskSimpleConfig> taskList)
    {
        if (taskList != null)
        {
            for (int i = 0, max = taskList.Count; i < max; i++)
            {
                if (taskList[i].IsFinish == TaskTypeEnuem.Finish)
                {
                    return true;
                }
            }
        }
        return false;
    }
	/// <summary>
	/// Each time the panel opens, the current tab is shown again without resetting the scroll.
	/// </summary>
	public override void Show(bool isShow)
	{
		base.Show (isShow);
		if (isShow) {
			ShowTab (currTab);
		}
	}

	/// <summary>
	/// Sets currTab before the loop. With toTop, the shown list scrolls back to the start.
	/// </summary>
	public void ShowTab(Tab tab , bool toTop=false)
	{
        currTab =  tab;
        int t = (int)tab;
        for (int i = 0, imax = tabList.Count; i < imax; i++)
        {
            ClipView clip =  tabList[i];
            if (i == t)
            {
                clip.Show(true);
				List<TaskSimpleConfig> tasks = taskDicData == null||!taskDicData.ContainsKey(i)  ?
					null : taskDicData[i];
                clip.ResetAllItem(tasks);
				if (toTop)
					clip.ScrollValue = 0;
            }
            else
            {
                clip.Show(false);
            }
        }
	}
    int SortTaskByFinish(TaskSimpleConfig a, TaskSimpleConfig b)
    {
        if (a != null && b != null)
        {
            if (a.IsFinish > b.IsFinish)
            {
                return -1;
            }
            else if (a.IsFinish == b.IsFinish)
            {
                if (int.Parse(a._id) > int.Parse(b._id))
                {
                    return -1;
                }
                else if (int.Parse(a._id) < int.Parse(b._id))
                {
                    return 1;
                }
            }
            else if (a.IsFinish < b.IsFinish)
            {
                return 1;
            }
        }
        return 0;
    }
}
