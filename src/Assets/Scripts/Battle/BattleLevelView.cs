/*
 * Runs the battle chapter-select page. It builds one LevelChapterView per chapter from child
 * objects, scrolls a clipped panel between them with the left and right buttons, and switches
 * between normal and hard progress. Show reads the player's progress for the current mode and sets
 * the toggles and title backgrounds. On the first open it defers centering by a one-tenth-second
 * timer callback; later opens center at once. When a centering move ends, OnPanelStopMove works
 * out the current chapter from the panel offset and refreshes the arrows, title and star reward.
 * Hard-mode chapter ids are the chapter number plus 50.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗系统常规关卡页面UI
/// </summary>
public class BattleLevelView : BaseView
{
	/// <summary>
	/// 每章节最大节数，如第5章最大为8节 
	/// </summary>
	public const int sectionMax = 8;
	
	/// <summary>
	/// 章节最大值，如目前游戏是18章 
	/// </summary>
	public const int chapterMax = 18;
	/// <summary>
	/// Set by the constructor to the newest instance. ShowPassReward and OnClickHardBtn pass its
	/// cachedGO to NewGuildManager.removeGuild.
	/// </summary>
	public static BattleLevelView instace;
	/// <summary>
	/// 当前所在章节数 
	/// </summary>
	private int mChapter = 0;
	public List<string> RewardStrList;
	public List<string> RewardSpList;
	/// <summary>
	/// Holds the config from the most recent lookup in ShowPassReward or SetRewardStarShow. Each
	/// lookup overwrites it, and it may be null after a miss.
	/// </summary>
	public StarPasssConfig StarPasssConfig;
	public BattlePassReward PassReward;

	/// <summary>
	/// 储存单章节对象列表 
	/// </summary>
	private List<LevelChapterView> chapterList;


	#region 变量声明

	/// <summary>
	/// 自己的控件--领取奖励按钮
	/// </summary>
	private GameObject PassRewardBtn;

	/// <summary>
	/// 自己的控件--普通按钮 
	/// </summary>
	private GameObject NormalBtn;

	/// <summary>
	/// 自己的控件--困难按钮 
	/// </summary>
	private GameObject HardBtn;

	/// <summary>
	/// 自己的控件--困难双倍提示
	/// </summary>
	private GameObject hardDoubleTips;

	/// <summary>
	/// 自己的控件--精英标题 
	/// </summary>
	private GameObject JYBG;

	/// <summary>
	/// 自己的控件--普通标题 
	/// </summary>
	private GameObject PTBG;

	/// <summary>
	/// 自己的控件--左按钮 
	/// </summary>
	private GameObject BtnLeft;

	/// <summary>
	/// 自己的控件--右按钮 
	/// </summary>
	private GameObject BtnRight;

	/// <summary>
	/// 自己的变量--章节放置panel控件 
	/// </summary>
	private Transform panelTrans;

	/// <summary>
	/// 自己的变量--unity的panel组件 
	/// </summary>
	private UIPanel Mypanel;

	/// <summary>
	/// 自己的变量--章节标题 
	/// </summary>
	private UISprite titleSprite;
	
	/// <summary>
	/// 自己的控件--累计获得星数label 
	/// </summary>
	private UILabel StarGetAmount;

    /// <summary>
    /// panel移动组件，用来右页面移动位置
    /// </summary>
    private SpringPanel mapPanel;

	/// <summary>
	/// 自己的变量--unity的panel自动移动组件 
	/// </summary>
	private UICenterOnChild centerOnChild;

	/// <summary>
	/// 章节面板初始x轴坐标 
	/// </summary>
	private float startPos;

	/// <summary>
	/// 困难是否解锁 
	/// </summary>
	private bool hardOpen = false;

	/// <summary>
	/// 标志进度加载状态 
	/// </summary>
	private bool isLoading = false;

	/// <summary>
	/// 章节最后关卡 
	/// </summary>
	private int lastStage = 0;

	/// <summary>
	/// 当前最大解锁章节 
	/// </summary>
	private int lastChapter = 0;

	/// <summary>
	/// 每章节对应的名字 
	/// </summary>
	private string[] levelNames = new string[]{
		"第1章-初到乱世",
		"第2章-董卓讨伐",
		"第3章-下邳之战",
		"第4章-官渡之战",
		"第5章-火烧新野",
		"第6章-长坂坡之战",
		"第7章-赤壁之战1",
		"第8章-赤壁之战2",
		"第9章-合肥之战",
		"第10章-潼关之战",
		"第11章-汉中之战",
		"第12章-襄樊之战",
		"第13章-荆州之战",
		"第14章-夷陵之战",
		"第15章-六出祁山",
		"第16章-卷土重来",
		"第17章-西楚霸王",
		"第18章-穿越大战",
	};

	/// <summary>
	/// Starts true and is set again by RecordUpdateProgress. CenterToTaskChapter clears it after
	/// running UpdateProgress, so each record causes one refresh.
	/// </summary>
	private bool updateProgress = true;

	/// <summary>
	/// Only the first Show(true) takes the deferred timer path.
	/// </summary>
	private bool firstOpen = true;

	/// <summary>
	/// Last chapter that OnPanelStopMove fully handled. The -1 makes sure the first stop always
	/// refreshes.
	/// </summary>
	private int mychapter = -1;
	#endregion

	#region 扩展属性

	/// <summary>
	/// 当前章节数 
	/// </summary>
	public int currChapter
	{
		// One-based chapter number, written only by OnPanelStopMove. It stays 0 until the first
		// centering move finishes.
		get { return mChapter; }
	}

	#endregion

	#region 构造函数
	
	/// <summary>
	///  构造函数,当创建对象时，被创建的对象作为参数传入给构造函数
	/// </summary>
	/// <param name="go">An object.</param>
	public BattleLevelView(GameObject go) : base(go) { instace=this; }
	#endregion
	#region 重写BaseView函数
	
	/// <summary>
	/// 获取元件中相关对象 
	/// </summary>
	protected override void InitStatic()
	{
		PTBG = mTrans.Find("Title/PTBG").gameObject;
		JYBG = mTrans.Find("Title/JYBG").gameObject;
        PassReward = mTrans.Find("PassReward").GetComponent<BattlePassReward>();
        PassReward.Init();
        PassRewardBtn = mTrans.Find("ModeBtn/Reword/RewardSprite").gameObject;
		NormalBtn = mTrans.Find("ModeBtn/NormalBtn").gameObject;
		HardBtn = mTrans.Find("ModeBtn/HardBtn").gameObject;
		hardDoubleTips = HardBtn.transform.Find("DoubleTips").gameObject;
		StarGetAmount = mTrans.Find("ModeBtn/Reword/StarAmount").GetComponent<UILabel>();
		titleSprite = mTrans.Find("Title/Title").GetComponent<UISprite>();

		BtnLeft = mTrans.Find("Title/BtnShow/Btn_Left").gameObject;
		BtnRight = mTrans.Find("Title/BtnShow/Btn_Right").gameObject;
		chapterList = new List<LevelChapterView>();
		panelTrans = mTrans.Find("ClipView/Panel");
		// Captured before any scrolling, because OnPanelStopMove measures the chapter from this
		// starting x position.
		startPos = panelTrans.localPosition.x;
        mapPanel = panelTrans.gameObject.AddComponent<SpringPanel>();
		Mypanel = panelTrans.GetComponent<UIPanel>();
		centerOnChild = panelTrans.GetComponent<UICenterOnChild>();
		// Child "Chapter" + i becomes chapter i + 1, so everywhere in this class the list index
		// equals the chapter number minus 1.
		for (int i = 0; i < chapterMax; i++)
		{//初始化填装各章节所对应的列表单例
			chapterList.Add(new LevelChapterView(panelTrans.Find("Chapter" + i).gameObject, i + 1));
		}
	}

	/// <summary>
	/// 事件监听 
	/// </summary>
	protected override void AddEvent()
	{//UI交互事件监听
		MouseClickEvent.Get(BtnLeft).onClick = OnClickBtnLeft;
		MouseClickEvent.Get(BtnRight).onClick = OnClickBtnRight;
		MouseClickEvent.Get(NormalBtn).onClick = OnClickNormalBtn;
		MouseClickEvent.Get(HardBtn).onClick = OnClickHardBtn;
		MouseClickEvent.Get(PassRewardBtn).onClick = OnClickPassRewardBtn;
		// Fires after every centering move. It re-enables the arrow colliders that the click
		// handlers turn off.
		centerOnChild.onFinished += OnPanelStopMove;
	}

	/// <summary>
	/// 按钮点击中间领取奖励按钮
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickPassRewardBtn(GameObject ob)
	{
		// Hard mode passes the config chapter id, so chapter 3 becomes 53.
		switch (UIDataManager.Instance.Battle_Type)
		{
			case UIDataManager.BattleType.Normal:
                ShowPassReward(currChapter);
				break;
			case UIDataManager.BattleType.Hard:
                ShowPassReward(currChapter + 50);
				break;
		}
	}

    /// <summary>
    /// Pass_chapter is a config id, 1–18 in normal mode or 51–68 in hard mode. The list index is
    /// recovered by subtracting 1 or 51, so hard id 54 maps to index 3. If the battle type matches
    /// neither case, starAmount stays 0.
    /// </summary>
    public void ShowPassReward(int Pass_chapter)
	{
        int starAmount = 0;
		switch (UIDataManager.Instance.Battle_Type)
		{
			case UIDataManager.BattleType.Normal:
                starAmount = chapterList[Pass_chapter - 1].GetStarAmount(Pass_chapter);
				break;
			case UIDataManager.BattleType.Hard:
                starAmount = chapterList[Pass_chapter-51].GetStarAmount(Pass_chapter);
				break;
		}
        PassReward.gameObject.SetActive(true);
        PassReward.starAmount=starAmount; 
        PassReward.Pass_chapter = Pass_chapter;
        StarPasssConfig = DataReader.StarPasssConfigs.Find(p => p.Chapter == Pass_chapter);
        PassReward.SetVO(StarPasssConfig);
        NewGuildManager.Instance.removeGuild(instace.cachedGO, true);
    }
    /// <summary>
    /// 设置最上面caine的奖励星星显示，需要在自动移动完成之后
    /// </summary>
    /// <param name="m_chapter">M chapter.</param>
    public void SetRewardStarShow(int m_chapter)
    {
        // Takes the one-based chapter shown on screen and converts it to the config id for star
        // queries. In hard mode, chapter 4 becomes id 54 while the list index stays 3.
        int chapter =m_chapter;
        if (UIDataManager.Instance.Battle_Type == UIDataManager.BattleType.Hard)
        {
            chapter = m_chapter + 50;
        }
        StarPasssConfig = DataReader.StarPasssConfigs.Find(p => p.Chapter == chapter);
        // With no config for this id, the label and sprite keep their previous state.
        if(StarPasssConfig==null)return;
        // Shows earned stars over the required count, for example "12/24".
        StarGetAmount.text =  string.Format("{0}/{1}",chapterList[m_chapter - 1].GetStarAmount(chapter),StarPasssConfig.Condition);

        // Chooses one of three sprites: the condition is not yet met; it is met and
        // checkHasGetALLStar returns true; or it is met and that check returns false.
        if (StarPasssConfig.Condition > chapterList[m_chapter-1].GetStarAmount(chapter))
        {
            PassRewardBtn.GetComponent<UISprite>().spriteName = "1_0001_gold1";
        }
        else
        {
            if (BattlePassReward.checkHasGetALLStar(chapter))
            {
                PassRewardBtn.GetComponent<UISprite>().spriteName = "1_0002_gold3";
            }
            else
            {
                PassRewardBtn.GetComponent<UISprite>().spriteName = "1_0004_gold2";
            }
        }
    }

	/// <summary>
	/// 按钮普通模式点击处理
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickNormalBtn(GameObject ob)
	{//设置当前模式，普通
		UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
		// The mode's progress must be loaded before UpdateProgress runs. MoveToLastChapter makes
		// that call center on the progress chapter.
		lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
		lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
        UIDataManager.Instance.MoveToLastChapter = true;
        UpdateProgress();
		PTBG.SetActive(true);
		JYBG.SetActive(false);
	}
	
	/// <summary>
	/// 按钮困难模式点击处理
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickHardBtn(GameObject ob)
	{//设置当前模式，困难
		UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Hard;
		lastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
		lastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
        UIDataManager.Instance.MoveToLastChapter = true;
        UpdateProgress();
		PTBG.SetActive(false);
		JYBG.SetActive(true);
        NewGuildManager.Instance.removeGuild(instace.cachedGO, true);
	}

	/// <summary>
	/// 点击左边按钮 
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickBtnLeft(GameObject ob)
	{
		// Blocks repeated clicks while the panel moves. OnPanelStopMove turns the collider back
		// on.
		BtnLeft.GetComponent<Collider>().enabled = false;
		// currChapter is one-based, so currChapter - 2 is the previous chapter's index: on chapter
		// 5 this centers index 3, which is chapter 4. The right button's currChapter is likewise
		// the next chapter's index.
		CenterToChapter(currChapter - 2);
	}

	/// <summary>
	/// 点击右边按钮 
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickBtnRight(GameObject ob)
	{
		BtnRight.GetComponent<Collider>().enabled = false;
		CenterToChapter(currChapter);
	}

	/// <summary>
	/// 移动到某一章节
	/// </summary>
	/// <param name="chapterIndex">Chapter index.</param>
	private void CenterToChapter(int chapterIndex)
	{
		// Keeps the index within 0–17, so a request for -1 centers chapter 1 instead.
		chapterIndex = Mathf.Clamp(chapterIndex, 0, chapterMax - 1);
        // Updates the star display for the target right away. OnPanelStopMove sets it again once
        // the move ends.
        SetRewardStarShow(chapterIndex + 1);
		centerOnChild.CenterOn(chapterList[chapterIndex].cachedTrans);
        Mypanel.Refresh();
	}
	#endregion
	#region 重写显示函数
	
	/// <summary>
	/// 是否显示此界面
	/// </summary>
	/// <param name="isShow">是否显示标志</param>
	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if(isShow)
		{
			// Hard mode counts as unlocked when the role's LimitDic contains the HardStage key.
			hardOpen = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.HardStage);

			HardBtn.SetActive(hardOpen);
            if (hardOpen)
            {
                // hardDouble is a cached flag: above 0 shows the tip, 0 hides it, and below 0
                // means not yet known. The callback stores 1 or 0, so later opens skip the query.
                hardDoubleTips.SetActive(UIDataManager.Instance.hardDouble > 0);
                if (UIDataManager.Instance.hardDouble < 0)
                {
                    Cmds1.IsShowWeekendDouble((rusult) =>
                                          {
                        Log.Wsy("双倍掉落="+rusult);
                        UIDataManager.Instance.hardDouble = rusult ? 1 : 0;
                        hardDoubleTips.SetActive(rusult);
                    }, null);
                }
            }
			// Only the progress fields are set here. UpdateProgress itself runs later through
			// CenterToTaskChapter.
			switch (UIDataManager.Instance.Battle_Type)
			{
				case UIDataManager.BattleType.Normal:
					lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
					lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
					NormalBtn.GetComponent<UIToggle>().value = true;
					HardBtn.GetComponent<UIToggle>().value = false;
					PTBG.SetActive(true);
					JYBG.SetActive(false);
                    SetRewardStarShow(currChapter);
					break;
				case UIDataManager.BattleType.Hard:
					lastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
					lastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
					NormalBtn.GetComponent<UIToggle>().value = false;
					HardBtn.GetComponent<UIToggle>().value = true;
					PTBG.SetActive(false);
					JYBG.SetActive(true);
                    SetRewardStarShow(currChapter);
					break;
			}
            if(firstOpen)
            {
                // InitProgress removes its own callback, so this deferred centering runs once.
                TimerMgr.Instance.AddCallBack(InitProgress, TimerMgr.RepeatType.OneTenthSecond);
                firstOpen = false;
            }
            else
            {
                CenterToTaskChapter();
            }
		}
	}

    void CenterToTaskChapter()
    {
        // A pending task jump takes priority. A hard id such as 56 becomes chapter 6 and then
        // index 5, and isTask is cleared so the jump happens only once.
        if (UIDataManager.Instance.isTask)
        {
			UpdateProgress ();
            int chapterIndex = UIDataManager.Instance.taskChapter;
            if (chapterIndex > 50)
            {
                chapterIndex -= 50;
            }
            CenterToChapter(chapterIndex-1);
            UIDataManager.Instance.isTask = false;
        }
        else if (updateProgress)
        {
            UpdateProgress();
            updateProgress = false;
        }
    }

	void InitProgress()
	{
        TimerMgr.Instance.RemoveCallBack (InitProgress, TimerMgr.RepeatType.OneTenthSecond);
        CenterToTaskChapter();
	}

    //记录章节战斗通过后，需要强制刷新进度条
    public void RecordUpdateProgress(int chapter)
    {
        // Only sets the flag. The refresh happens on a later Show that goes through
        // CenterToTaskChapter.
        updateProgress = true;
    }

	/// <summary>
	/// 更新章节进度
	/// </summary>
	void UpdateProgress()
	{
		// Normalizes the field itself: hard ids above 50 lose 50, and 0 becomes chapter 1.
		if (lastChapter > 50)
		{
			lastChapter -= 50;
		}
		if (lastChapter == 0)
		{
			lastChapter = 1;
		}
		// Zero-based index of the frontier chapter. With lastChapter 5 and lastStage 3 it is 4
		// (chapter 5). With lastStage 8 (chapter finished) it is 5, the next chapter. At
		// lastChapter 18 it is 18, so the loop unlocks every chapter and CenterToChapter clamps
		// the index to 17.
		int curChapter = (lastChapter >= chapterMax || lastStage == sectionMax) ? lastChapter : lastChapter - 1;

		int curStage = lastStage;
        //由UpdateProgress 进度状态控制解锁关卡
        if (UIDataManager.Instance.MoveToLastChapter)
        {
            Log.Cly("UIDataManager.Instance.MoveToLastChapter:" + UIDataManager.Instance.MoveToLastChapter);
            CenterToChapter(curChapter);
        }
        // Uses currChapter from the previous stop. OnPanelStopMove recomputes the arrows once the
        // move finishes.
        ShowBtN(lastChapter, lastStage);
        for (int i = 0; i < chapterMax; i++)
		{
			LevelChapterView chapter = chapterList[i];
			bool isUnlocked = false;
			// Chapters up to the frontier get all sections unlocked and show their stars. The star
			// id is i + 51 in hard mode and i + 1 otherwise.
			if (i <= curChapter)
			{
				isUnlocked = true;
				chapter.UnlockSection(sectionMax);
                //更具主界面的难度显示，对应关卡上的星星显示
                chapter.ShowStar((int)UIDataManager.Instance.Battle_Type != 0 ? i + 51 : i + 1);
			}
			chapter.Show(isUnlocked);
            // A finished stage count resets to 0 on the first pass. The frontier chapter, which is
            // the next chapter, then unlocks with 0 sections. The field itself is changed as well.
            if (lastStage == sectionMax)
            {
                lastStage = 0;
            }
		
			// The frontier chapter was fully unlocked above, so this call narrows it back to
			// lastStage sections.
			if (i == curChapter)
			{
				chapter.UnlockSection(lastStage);
				//引导时隐藏第一步点击展示  ps.这里特殊判断，因为第一关和最后一关引导会一起配置，而第一关的引导没有，直接刷新会直接跳转到下一步
				if(NewGuildManager.isGuilding && NewGuildManager.Instance.CurGuildConfig!=null && NewGuildManager.Instance.CurGuildConfig.NextGuide!=string.Empty )
				{
					continue;
				}
				chapter.TipsShow(lastStage);
			}
		}

		if (BattleMediator.Instance.needBackTofirst)
		{
			BattleMediator.Instance.needBackTofirst = false;
			// lastChapter is already normalized here, so lastChapter - 1 is that chapter's index.
			CenterToChapter(lastChapter - 1);
            Log.Cly(curStage + "sectionMax. .curStage:" + sectionMax);
		}
		Mypanel.Refresh();
	}

    private void ShowBtN(int lastChapter, int lastStage)
    {
        // The left arrow is hidden on chapter 1. The right arrow shows below the last chapter, or
        // on the last chapter once all 8 sections are done: last chapter 5 at stage 8 shows it on
        // chapter 5.
        BtnLeft.SetActive(currChapter == 1 ? false : true);
        BtnRight.SetActive(currChapter < lastChapter || (lastStage == sectionMax && currChapter == lastChapter));
    }

	/// <summary>
	/// panel对象中心移动回调 
	/// </summary>
	public void OnPanelStopMove()
    {
		BtnLeft.GetComponent<Collider>().enabled = true;
		BtnRight.GetComponent<Collider>().enabled = true;
		// Each chapter is 990 units wide. An offset of 1980 gives 1980 / 990 + 1 = 3, and the
		// float result is truncated to an int.
		mChapter = (int)(Mathf.Abs(panelTrans.localPosition.x - startPos) / 990 + 1);

        // The colliders are already back on, so a repeated stop on the same chapter skips only the
        // refresh.
        if (mychapter == currChapter)
        {    
            return;
        }
        mychapter = currChapter;

        switch (UIDataManager.Instance.Battle_Type)
		{
			case UIDataManager.BattleType.Normal:
				int normalChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
				int normalStage = UIDataManager.Instance.role.RoleInfo.LastStage;
                ShowBtN(normalChapter, normalStage);
				break;
			case UIDataManager.BattleType.Hard:
				int hardChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
				int hardStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                // Hard progress is stored as an id, so 50 is subtracted before comparing with
                // currChapter.
                ShowBtN(hardChapter - 50, hardStage);
                break;
		}
		// Title sprite names come from levelNames, indexed by currChapter - 1.
		titleSprite.spriteName = levelNames[currChapter - 1];
        SetRewardStarShow(currChapter);
	}
	#endregion
}
