/**********************************************
    Summary:章节阵容展示界面
**********************************************/
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// 要显示的类
/// </summary>
public class LevelChapterView : BaseView
{

    /// <summary>
    /// Number of section buttons per chapter, named item0..item7 under "Sections".
    /// </summary>
    public const int sectionMax = 8;
    public const int chapterMax = 18;
    public List<SectionView> sectionList;
    
    private int starAmount = 0;//星星的总数
    public int chapter = 1;
    /// <summary>
    /// Private copy of the section count, compared against lastStage in UnlockSection.
    /// </summary>
    private int SectionMax = 8;

    public LevelChapterView(GameObject go, int chapter)
		:base(go)
	{
        this.chapter = chapter;
	}

    protected override void InitStatic()
    {
        sectionList = new List<SectionView>();
        //初始化按钮,总共8关
        for (int i = 0; i < sectionMax; i++)
        {
            // Each button's GameObject name encodes its 0-based index, which GetSection reads back
            // from the name.
            SectionView section = new SectionView(mTrans.Find("Sections/item" + i.ToString()).gameObject);
            MouseClickEvent.Get(section.cachedGO).onClick = OnSectionItemClick;
            sectionList.Add(section);
        }
    }

    #region 章节界面显示星星和锁
    /// <summary>
    /// 显示星星数量
    /// </summary>
    /// <param name="chapter"></param>
    public void ShowStar(int chapter)
    {
        UIDataManager.Instance.GetChapterStar(chapter, list =>
        {
            // The callback's list index i maps directly to sectionList[i], so the list must not
            // hold more than eight entries.
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                int starCount = list[i];
                sectionList[i].SetStar(starCount);
            }
        });
    }

    /// <summary>
    /// 关卡是否解锁
    /// </summary>
    /// <param name="lastStage">玩家通关的最后一关</param>
    public void UnlockSection(int lastStage)
    {
        int i = 0;
        // For example, lastStage 3 gives unlockStage 4, so sections 0..3 are enabled. lastStage 8
        // stays 8, so all eight are enabled.
        int unlockStage = (lastStage == SectionMax) ? lastStage : lastStage + 1;//确定需要解锁的关卡
        for (; i < LevelChapterView.sectionMax; i++)
        {
            var section = sectionList[i];
            bool isUnLock = false;
            //特殊情况，玩家第一次进入关卡界面，还没通关，需将第一关开放
            if ((i == 0) && (lastStage == 0) || (i < unlockStage))
            {
                isUnLock = true;
            }
            section.Enabled(isUnLock);
            section.ShowTips(false);//默认情况下，所有的关卡提示ICON都是隐藏的
        }
    }

    /// <summary>
    /// 当前关卡，闪烁感叹号
    /// </summary>
    public void TipsShow(int lastStage)
    {
        //多数数组防止超出索引
        lastStage = Mathf.Clamp(lastStage, 0, sectionMax - 1);
        // Indexes are 0-based, so lastStage 3 highlights the fourth button, the one after the last
        // cleared stage. A lastStage of 8 is clamped to 7.
        sectionList[lastStage].ShowTips(true);
    }

    /// <summary>
    /// 获取该章获得星级的总数
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
   public int GetStarAmount(int chapter)
    {
        //第一章获取星级总数
        UIDataManager.Instance.GetChapterStar(chapter, list =>
        {
            // The sum is written to starAmount inside the callback. The method returns whatever
            // starAmount holds at the moment the call returns.
            starAmount = 0;
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                int starCount = list[i];
                starAmount += list[i];
            }
        });
        return starAmount;
    }

    #endregion

    #region Section item按钮点击事件，显示遮罩，副本显示面板
    /// <summary>
    /// 点击section按钮事件
    /// </summary>
    /// <param name="ob"></param>
    private void OnSectionItemClick(GameObject ob)
    {
        switch (UIDataManager.Instance.Battle_Type)//判断进入那个副本
        {
            case UIDataManager.BattleType.Normal:
                GetSection(chapter, ob);
                break;
            case UIDataManager.BattleType.Hard:
                // Hard mode uses chapter numbers offset by 50; for example, chapter 3 is requested
                // as 53.
                GetSection(chapter + 50, ob);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取章节数据
    /// </summary>
    /// <param name="m_chapter">章节</param>
    /// <param name="ob">小关卡按钮</param>
    private void GetSection(int m_chapter, GameObject ob)
    {
        UIDataManager.Instance.chapterSelected = m_chapter;
        // The name "item3" gives Substring(4) "3", which becomes section 4; the stored section
        // number is 1-based.
        UIDataManager.Instance.sectionSelected = int.Parse(ob.name.Substring(4)) + 1;
        // The loading indicator shown here is hidden as soon as the stage info callback runs.
        UITool.ShowLoading(true, true, string.Empty);
        UIDataManager.Instance.GetStageInfo(UIDataManager.Instance.chapterSelected,
            UIDataManager.Instance.sectionSelected, (ZhenConfig param) =>
        {

            UITool.ShowLoading(false, true, string.Empty);

            int levelLimit = param.LevelLimit;
            // A stage above the role's level only shows a message; the map is not opened.
            if (UIDataManager.Instance.role.RoleInfo.Level < levelLimit)
            {
                UITool.ShowFloatMsg(string.Format(Localization.Get("开启关卡"), levelLimit), 2);
            }
            else
            {
                //地图显示关卡星级会去读DataSource.
                DataSource.Map_isShowCenter = false;
                SceneControl.Instance.battleType = SceneControl.BattleType.Level;

                Log.Wsy("进入的章和关是" + UIDataManager.Instance.chapterSelected + " ------" + UIDataManager.Instance.sectionSelected);

                // Sets the selected chapter and section first, then the battle type and the map
                // flag, before the map is opened through this notification.
                Facade.Instance.SendNotification(NotifyDef.OPEN_MAP_MESSAGE);

                NewGuildManager.Instance.removeGuild(BattleLevelView.instace.cachedGO,true);
            }
        });
    }
    #endregion

    #region SectionView 封装一个小关卡按钮
    /// <summary>
    /// 小关卡按钮，对按钮封装，包括状态显示
    /// </summary>
    public class SectionView : BaseView
    {

        private const int starNum = 3;//星级数量
        private GameObject tipsGO;
        private UISprite[] starSprites = null;//三颗星星图标
        private UISprite iconSprite;//小关卡按钮图标
        private BoxCollider boxCollider;//按钮碰撞器

        public SectionView(GameObject go)
            : base(go)
        {
        }
        protected override void InitStatic()
        {
            iconSprite = mTrans.GetComponent<UISprite>();
            boxCollider = mTrans.GetComponent<BoxCollider>();

            tipsGO = mTrans.Find("tips").gameObject;
            tipsGO.SetActive(false);//默认情况下，所有的关卡提示ICON都是隐藏的

            starSprites = new UISprite[starNum];
            for (int i = 0; i < starNum; i++)
            {
                starSprites[i] = mTrans.Find("star/star" + i.ToString()).GetComponent<UISprite>();
            }
        }
        /// <summary>
        /// 锁定和解锁
        /// </summary>
        /// <param name="enabled">ture是解锁，false是锁定</param>
        public void Enabled(bool enabled)
        {
            // Disabling the collider stops the button from receiving clicks, and the grey tint
            // marks it as locked.
            boxCollider.enabled = enabled;
            iconSprite.color = enabled ? new Color32(255, 255, 255, 255) : new Color32(122, 122, 122, 255);
        }
        /// <summary>
        /// 显示或者隐藏感叹号
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowTips(bool isShow)
        {
            // SetActive is called only when the state actually changes.
            if (tipsGO.activeSelf != isShow)
            {
                tipsGO.SetActive(isShow);
            }
        }
        /// <summary>
        /// 设置该关卡的星级
        /// </summary>
        /// <param name="num"></param>
        public void SetStar(int num)
        {
            for (int i = 0; i < starNum; i++)
            {
                // For example, num 2 shows stars 0 and 1 and hides star 2. Any num of 3 or more
                // shows all three, and 0 or less shows none.
                starSprites[i].alpha = (i < num) ? 1 : 0;
            }
        }
    } 
    #endregion

}
