/*
 * Draws the trial map: five chapters of three stages each (15 in all), a chapter picker, six
 * progress-line segments and a 14-slot enemy path. Each slot holds the player, one of the
 * chapter's stage enemies from server data, or a random filler card. Progress comes from
 * MaxLiLian, the count of cleared stages: SetMaxStage derives the current chapter, SetChapter
 * guards and selects a chapter, setStage fills the lines and ShowIocn fills the slots. Server data
 * arrives through setData. After a win, setTips and Show choose between the prize popup and the
 * gold reward box, and ShowProgeeEffct plays a timed effect before redrawing.
 */
using Fighting;
using UnityEngine;
using System.Collections.Generic;
using Net;
using KXSGCodec;

public class NewExperienceView : BasePanel
{
    /// <summary>
    /// Receives the GameObject name of the close, restart, rule, rule-close and change buttons. The
    /// mediator's switch depends on those names.
    /// </summary>
    public StringDelegate onClickBtn;
    GameObject closeBtn;
    public GameObject Rule;
    public GameObject ruleBtn;
    public GameObject reStartbtn;
    public GameObject ruleCloseBtn;
    public GameObject changeBtn;
    public UILabel experienceNumLab;
    public GameObject rewardBox;
    NewExperiencePrizeView experiencePrizeView;
    NewExperienceDetailView experienceDetailView;
    /// <summary>
    /// Stage count over all chapters. With onePage at 3 it gives the five chapters that SetMaxStage
    /// loops over.
    /// </summary>
    const int taotalStage = 15;

    List<GameObject> StageButtons;
    List<UISprite> FinishSprites;
    List<GameObject> ProgressEffects;
    List<UISprite> ButtonsSprite;
    List<UISprite> ProcessSprites;
    #region 选关界面
    private List<ZhenConfig> data;
    List<GameObject> IconObjs;
    List<UISprite> ItemIcons;
    List<UILabel> ItemLabs;
    List<UISprite> ItemQuestion;
    List<GameObject> ItemEffect;
    List<UISprite> IconPoshui;
    /// <summary>
    /// SelectChapter is the 1-based chapter on screen and stays 0 until the first SetChapter.
    /// curStage is the cleared-stage count and curChapter the chapter holding the next stage;
    /// SetMaxStage sets both.
    /// </summary>
    int SelectChapter;
    int curStage;
    int curChapter;
    /// <summary>
    /// One title and one description per chapter, indexed chapter - 1 by SetChapter.
    /// </summary>
    string[] chapterTitles = new string[] { "风之秘境", "林之秘境", "火之秘境", "山之秘境", "魂之秘境" };
    string[] chapterContents = new string[] { "只要干掉你，我就能当上总统帅，出任总司马，迎娶乔妹妹，想想还有点小激动呢。", 
                                              "拼爹拼不过，只能酱油路过。人参啊~~~总是这样大起大伏！汪汪汪~", 
                                              "主公居然赐了我一套强10草根套装，让我试试威能。这场战争结束后我就回老家结婚！", 
                                              "人参总是那么残忍！沙包不可怕，可怕的是队友全磕了金克拉！", 
                                              "想起那天下午夕阳下的割草，那是我逝去的青春....." };//历练秘境各章节的简介
    const int MaxChapter = 5;//建打开的历练秘境章节数
    UITexture Bg;
    /// <summary>
    /// Pool for random filler icons: shown cards whose first-level Leadership is none of four
    /// excluded values. As a field initializer it is filled before the constructor body draws from
    /// it.
    /// </summary>
    List<CardsConfig> sourceCars = DataReader.baseCards.FindAll(a => a.BaseData.IsShow == 1 && a.LvData[0].Leadership != 997 && a.LvData[0].Leadership != 999 && a.LvData[0].Leadership != 998&&a.LvData[0].Leadership!=2);
    List<CardsConfig> ramdomcards = new List<CardsConfig>();
    GameObject LastSelectChapterBtn;
    List<string> ramdomNames = new List<string>();
    UILabel ChapterTitle;
    UILabel ChapterDes;
    GameObject Light;
    #endregion
    public NewExperienceView(GameObject go)
        : base(go)
    {

        // 70 = 14 slots × 5 chapters. ShowIocn reads index slot + (chapter - 1) * 14, which is at
        // most 13 + 56 = 69. Picks are made once, so filler enemies stay the same while this view
        // lives.
        for (int i = 0; i < 70; i++)
        {
            ramdomcards.Add(CreatSimplecard());
            ramdomNames.Add(RandomName.showRandLoginName());
        }
    }
    protected override void InitStatic()
    {
        Bg = mTrans.Find("Sprite_Bg/Texture").GetComponent<UITexture>();
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        Rule = mTrans.Find("Rule").gameObject;
        reStartbtn = mTrans.Find("Reword/Button_Restart").gameObject;
        ruleBtn = mTrans.Find("Reword/Button_Rule").gameObject;
        ruleCloseBtn = mTrans.Find("Rule/Button_Close").gameObject;
        changeBtn = mTrans.Find("Reword/Button_Change").gameObject;
        ChapterDes = mTrans.Find("Reword/Label2").GetComponent<UILabel>(); ;
        ChapterTitle = mTrans.Find("Reword/Label1").GetComponent<UILabel>();
        experienceNumLab = mTrans.Find("Reword/ExperienceNum/value").GetComponent<UILabel>();
        // Constructing the prize view sets NewExperiencePrizeView.Instace, which Show relies on.
        experiencePrizeView = new NewExperiencePrizeView(mTrans.Find("Reward").gameObject);//领取奖励界面
        experienceDetailView = new NewExperienceDetailView(mTrans.Find("Detail").gameObject);//详情界面
        experienceDetailView.Show(false);

        StageButtons = new List<GameObject>();
        FinishSprites = new List<UISprite>();
        ButtonsSprite = new List<UISprite>();
        // Children Button1..Button5 map to chapters 1..5, and the list index is chapter - 1.
        for (int i = 0; i < MaxChapter; i++)
        {
            StageButtons.Add(mTrans.Find("Container/Button" + (i + 1)).gameObject);
            FinishSprites.Add(mTrans.Find("Container/Button" + (i + 1) + "/Over").GetComponent<UISprite>());
            ButtonsSprite.Add(mTrans.Find("Container/Button" + (i + 1) + "/Background").GetComponent<UISprite>());
        }
        ProgressEffects = new List<GameObject>();
        ProcessSprites = new List<UISprite>();
        // Six line segments and six effect objects. setStage lights segments 0-2 for one cleared
        // stage and all six for two. ShowProgeeEffct uses effects 0-3 and 4-5.
        for (int i = 0; i < 6; i++)
        {
            ProcessSprites.Add(mTrans.Find("Container1/hongxian" + (i + 1)).GetComponent<UISprite>());
            ProgressEffects.Add(mTrans.Find("Container2/NewSkeletonAnimation" + (i + 1)).gameObject);
            ProgressEffects[i].SetActive(false);
        }
        //选关界面
        IconObjs = new List<GameObject>();
        ItemIcons = new List<UISprite>();
        ItemLabs = new List<UILabel>();
        ItemQuestion = new List<UISprite>();
        ItemEffect = new List<GameObject>();
        IconPoshui = new List<UISprite>();
        // Slots follow the path. ShowIocn puts the player in 0, 8 and 12, and the chapter's stage
        // enemies in 1, 2 and 4, then 9 and 10, then 13.
        for (int i = 0; i < 14; i++)
        {
            IconObjs.Add(mTrans.Find("Container2/IconBg" + (i + 1)).gameObject);
            ItemIcons.Add(IconObjs[i].transform.Find("Icon").GetComponent<UISprite>());
            ItemIcons[i].spriteName = string.Empty;
            ItemLabs.Add(IconObjs[i].transform.Find("Label").GetComponent<UILabel>());
            ItemQuestion.Add(IconObjs[i].transform.Find("wenhao").GetComponent<UISprite>());
            ItemEffect.Add(IconObjs[i].transform.Find("AutoEfs_2").gameObject);
            IconPoshui.Add(IconObjs[i].transform.Find("posui").GetComponent<UISprite>());
            IconPoshui[i].alpha = 0;
            ItemEffect[i].SetActive(false);
        }
        rewardBox = mTrans.Find("rewardBox").gameObject;
        Light = mTrans.Find("Light").gameObject;
        Light.SetActive(false);
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn, 1f).onClick = OnBtnClicked;
        MouseClickEvent.Get(reStartbtn, 1f).onClick = OnBtnClicked;
        MouseClickEvent.Get(ruleBtn, 1f).onClick = OnBtnClicked;
        MouseClickEvent.Get(ruleCloseBtn, 1f).onClick = OnBtnClicked;
        MouseClickEvent.Get(changeBtn, 1f).onClick = OnBtnClicked;
        for (int i = 0; i <StageButtons.Count; i++)
        {
            MouseClickEvent.Get(StageButtons[i], 1f).onClick = StagebuttonClickHnader;
        }
        #region 选关界面
        for (int i = 0; i < IconObjs.Count; i++)
        {
            MouseClickEvent.Get(IconObjs[i], 1f).onClick = OnItemClicked;
        }
        MouseClickEvent.Get(rewardBox, 1f).onClick = showRewad;
        #endregion
    }
    void StagebuttonClickHnader(GameObject parame)
    {
        // Index 0 becomes chapter 1. Chapters 1-3 only face the progress check inside SetChapter.
        // Chapters 4 and 5 also need their unlock key in LimitDic, or else the limit description
        // is shown.
        int Chapter = StageButtons.IndexOf(parame)+1;
        if (Chapter >3)
        {
            switch (Chapter )
            {
                case 4://董卓
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LilianMiJin4))
                    {
                        SetChapter(Chapter);
                    }
                    else
                    {
                        UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LilianMiJin4).Discribe, 2f);
                    }
                    break;
                case 5://袁术
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LilianMiJin5))
                    {
                        SetChapter(Chapter);
                    }
                    else
                    {
                        UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LilianMiJin5).Discribe, 2f);
                    }
                    break;
            }
        }
        else
        {
            SetChapter(Chapter);
        }
    }
    void OnBtnClicked(GameObject source)
    {
        // Nothing happens until the mediator assigns onClickBtn in its AddEvent.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }

    }

    #region 选关方法
    void OnItemClicked(GameObject source)
    {
        int index = IconObjs.IndexOf(source);
        // Clicks before data arrives are ignored. So are clicks on any slot whose effect is off,
        // because only the slot for the next stage has its effect on.
        if (data == null)
        {
            Log.Cly("历练当前的敌人为空", string.Empty);
            return;
        }
        if (!ItemEffect[index].activeSelf)
        {
            return;
        }
        // curStage counts cleared stages, so data[curStage] is the next one: with 4 cleared it
        // takes data[4] and asks for stage 5's cards.
        DataSource.CurrentEnemyZhen = data[curStage];
        GameManager.GAMEMODE = GameManager.GameMODE.EXPERIENCE;
        SceneControl.Instance.battleType = SceneControl.BattleType.Experience;
        // No new request is sent while the detail panel is open.
        if (!experienceDetailView.show)
        {
            UITool.ShowLoading(true, true);
            Cmds1.GetLiLianCardsInfo(curStage+1, (list) =>
               {
                   UITool.ShowLoading(false, true);
                   DataSource.LilianCardInfoConfig = list;
                   experienceDetailView.setInfo(curStage + 1);
               });
        }
    }
    #endregion
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Stage data is requested only once. The reply goes through setData, which redraws the
            // map.
            if (data == null)
            {
                Cmds1.GetAllLiLianList((List<ZhenConfig> list)=>{
                    UITool.ShowLoading(false, true);
                    setData = list;
                });
            }
            // showTipsStage is set by setTips after a win. A mid-chapter win (stage % 3 not 0)
            // clears it and opens the prize popup. A chapter-final win keeps it, so showRewad can
            // open the box; the map is redrawn without unlock checks and the box is lit.
            if (showTipsStage != -1)
            {
                Log.Cly(showTipsStage + " showTipsStage: " + showTipsStage % 3);
                if (showTipsStage % 3 != 0)
                {
                    showTipsStage = -1;
                    NewExperiencePrizeView.Instace.Show(true);
                }
                else
                {
                    SetMaxStage(UIDataManager.Instance.role.RoleInfo.MaxLiLian, false);
                    // With MaxLiLian at 6, curChapter is 3 and the map moves back to chapter 2,
                    // whose last stage was just won. With all 15 cleared, curChapter is clamped to
                    // 5 and chapter 5 stays selected.
                    if (curStage != taotalStage)
                    {
                        SetChapter(curChapter-1, true);    
                    }
                    Light.SetActive(true);
                    rewardBox.GetComponent<UISprite>().spriteName = "1_0004_gold2";
                }
            }
        }
    }
    public void SetChapter(int chapter, bool checksameChapter = true)//接受当前的章节
    {
        // Passing checksameChapter as false forces a redraw of the already selected chapter, which
        // SetMaxStage does after progress changes.
        if (SelectChapter == chapter)
        {
            if (checksameChapter)
            {
                return;
            }
        }
        // A chapter opens only if its first stage is reachable. With curStage 5, chapter 3 needs 6
        // > 5 and is refused, while chapter 2 needs 3 and is allowed.
        if ((chapter-1)*onePage > curStage)
        {
            UITool.ShowFloatMsg("请通关前置关卡", 2f);
            return;
        }
        if (LastSelectChapterBtn != null)
        {
            LastSelectChapterBtn.transform.localScale = Vector3.one;
        }
        // Only one button is enlarged at a time, so the previous one is reset first.
        StageButtons[chapter - 1].transform.localScale=new Vector3(1.4f,1.4f,1.4f);
        LastSelectChapterBtn = StageButtons[chapter - 1];
        SelectChapter = chapter;
       TextureManager.Instance.loadingBg.SetTexture("lilianText" + SelectChapter, Bg);
        // The arrays are indexed chapter - 1, so chapter must be 1 to 5.
        ChapterTitle.text = chapterTitles[chapter - 1];
        ChapterDes.text = chapterContents[chapter - 1];
        // setStage receives the chapter's last stage number, for example 6 for chapter 2.
        int stage = chapter * onePage;
        setStage(stage);
    }
    public List<ZhenConfig> setData
    {
        set
        {
            // Every config gets the same Name and Describest in place, and then the map is redrawn
            // with unlock checks. A null list throws in the foreach.
            data = value;
            foreach (var item in data)
            {
                item.Name = "历练";
                item.Describest = "历练可以获取更多的历练币哦";
            }
            SetMaxStage(UIDataManager.Instance.role.RoleInfo.MaxLiLian, true);
        }
        get
        {
            return data;
        }
    }
    public void SetMaxStage(int stage, bool checkedContidon = true)
    {
        // stage is the cleared count. 7 gives chapter 7 / 3 + 1 = 3. 15 gives 6, which is clamped
        // to 5 after the loop so that all five buttons show as finished.
        curStage = stage;
        curChapter = stage / onePage + 1;
        Log.Cly(curChapter + " map");
        for (int i = 0; i < taotalStage / onePage; i++)
        {
            // Chapters before curChapter get the finished mark. Chapters up to curChapter are
            // white and later ones are gray.
            if (i + 1 < curChapter)
            {
                FinishSprites[i].alpha = 1;
            }
            else
            {
                FinishSprites[i].alpha = 0;
            }
            if (i<curChapter )
            {
                ButtonsSprite[i].color = Color.white;

            }
            else
            {
                ButtonsSprite[i].color = Color.gray;
            }
        }
        if (curChapter > MaxChapter)
        {
            curChapter = MaxChapter;
        }
        // A chapter is selected only once data is loaded. For chapters 4 and 5 the unlock key is
        // checked unless checkedContidon is false, and without the key the previous chapter is
        // selected instead. SetChapter(..., false) redraws even when that chapter is already
        // selected.
        if (data!=null)
        switch (curChapter)
        {
                case 4://董卓
                if (!checkedContidon)
                {
                    SetChapter(curChapter, false);
                }
                else if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LilianMiJin4))
				{
					SetChapter(curChapter, false); 
				}
				else
				{
					SetChapter(curChapter - 1); 
				} 
				break; 
			case 5://袁术 
                if (!checkedContidon)
                {
                    SetChapter(curChapter, false);
                }
                else if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LilianMiJin5))
				{
					SetChapter(curChapter, false);
				}
				else
				{
					SetChapter(curChapter - 1); 
				} 
				break; 
        default:
                SetChapter(curChapter,false);
                break;
        }
        
    }
    void setStage(int stage)
    {
        Log.Cly(stage + "  " + SelectChapter + " :::" + curChapter + " curStage:" + curStage);
        if (data == null)
        {
            return;
        }
        // SetChapter refuses chapters past curChapter, so an earlier selected chapter is fully
        // cleared and all six lines show.
        if (SelectChapter < curChapter)
        {
            for (int i = 0; i < ProcessSprites.Count; i++)
            {
                ProcessSprites[i].alpha = 1;
            }
        }
        else
        {
            // stage - curStage is how many of the chapter's stages remain: 3 means none cleared, 2
            // means one cleared (first three segments), and 1 means two cleared (all six). Any
            // other difference, such as 0 with all 15 cleared, leaves the segments as they were.
            switch (stage - curStage)
            {
                case 3://正常走
                    for (int i = 0; i < ProcessSprites.Count; i++)
                    {
                        ProcessSprites[i].alpha = 0;
                    }
                    break;
                case 2:
                    for (int i = 0; i < ProcessSprites.Count; i++)
                    {
                        if (i < 3)
                        {
                            ProcessSprites[i].alpha = 1;
                        }
                        else
                        {
                            ProcessSprites[i].alpha = 0;
                        }
                    }
                    break;
                case 1:
                    for (int i = 0; i < ProcessSprites.Count; i++)
                    {
                        ProcessSprites[i].alpha = 1;
                    }
                    break;
            }

        }
        ShowIocn(stage);
    } 
    void ShowIocn(int _curStage)
    {
        int baseIndex = (SelectChapter - 1)*3;//0;3;6;9
        int showCount=0;
        // isSameChapter is true for a chapter already passed, or when all 15 stages are cleared.
        // value is the remaining stage count, as in setStage.
        bool isSameChapter=(SelectChapter<curChapter)?true:false;
        if (curStage==taotalStage)
        {
            isSameChapter = true;
        }
        int value=_curStage-curStage;
        if (isSameChapter)
        {
            showCount = 0;
        }
        else
        {
            // showCount is how many trailing slots stay hidden behind question marks: 6 hides
            // slots 8-13, 2 hides 12-13, and 0 hides none.
            switch (value)
            { //判断能打到的部分。
                case 3://正常走一步 只到第章的1
                    showCount = 6;
                    break;
                case 2://一步走全了 第章的3
                    showCount = 2;
                    break;
                case 1:
                showCount = 0;
                    break;
                default:
                    break;
            }
        }

        for (int i = 0; i < 14; i++)
        {
            //初始化
            ItemEffect[i].SetActive(false);
            // Every slot is reset first, so effects, gray tint and break marks from the previously
            // drawn chapter do not linger.
            ItemIcons[i].color = Color.white;
            IconPoshui[i].alpha = 0;
         
            if(i>13-showCount)//不在展示的内容
            {
                ItemIcons[i].spriteName = string.Empty;
                ItemLabs[i].text = string.Empty;
                ItemQuestion[i].alpha = 1;
            }
            else
            {
                // Slot 11 copies slot 6, which the loop has already filled because slots are
                // visited in increasing order.
                if (i == 11)
                {
                    ItemIcons[i].spriteName = ItemIcons[6].spriteName;
                    ItemLabs[i].text = ItemLabs[6].text;
                }
                else
                {
                    CardsConfig card = ramdomcards[i + (SelectChapter - 1) * 14];
                    // (Quality + 1) / 2 uses integer division, so 5 gives 3 and 4 gives 2. The
                    // sprite name concatenates digits, so CardId 105 with quality 3 gives C1053.
                    int quality = (card.LvData[0].Quality + 1) / 2;
                    string cardName = "C" + (card.CardId) + (quality).ToString();
                    ItemIcons[i].spriteName = cardName;
                    ItemLabs[i].text = ramdomNames[i + (SelectChapter - 1) * 14];
                }
                ItemQuestion[i].alpha = 0;
            }
        }

        // These overrides run after the loop and replace filler in the player and enemy slots. A
        // passed chapter shows every enemy broken and uses a different box sprite.
        if (isSameChapter)//经过的
        {
            SetMydata(0);
            SetMydata(8);
            SetMydata(12);
            Setdata(1, baseIndex);
            Setdata(2, baseIndex+1);
            Setdata(4, baseIndex+2);
            Setdata(9, baseIndex + 1);
            Setdata(10, baseIndex + 2);
            Setdata(13, baseIndex + 2);
            SetPosuiIcon(1);
            SetPosuiIcon(3); 
            SetPosuiIcon(13); 
            SetPosuiIcon(5);
            SetPosuiIcon(7);
            SetPosuiIcon(9);
            SetPosuiIcon(11);
            rewardBox.GetComponent<UISprite>().spriteName = "1_0002_gold3";
        }
        else//当前章的玩法
        {
            // The slot whose effect is turned on is the one OnItemClicked accepts: slot 1 when
            // none is cleared, 9 after one, and 13 after two. Enemies already beaten are marked
            // broken.
            switch (value)
            { //判断能打到的部分。
                case 3://正常走一步 只到第章的1
                    SetMydata(0);
                    ItemEffect[1].SetActive(true);
                    Setdata(1, baseIndex);
                    Setdata(2, baseIndex + 1);
                    Setdata(4, baseIndex + 2);
                    rewardBox.GetComponent<UISprite>().spriteName = "1_0001_gold1";
                    break;
                case 2://一步走全了 第章的3
                    SetMydata(0);
                    SetMydata(8);
                    ItemEffect[9].SetActive(true);
                    Setdata(1, baseIndex);
                    Setdata(2, baseIndex + 1);
                    Setdata(4, baseIndex + 2);
                    SetPosuiIcon(1);
                    SetPosuiIcon(3);
                    Setdata(9, baseIndex + 1);
                    Setdata(10, baseIndex + 2);
                    SetPosuiIcon(5);
                    SetPosuiIcon(7);
                    rewardBox.GetComponent<UISprite>().spriteName = "1_0001_gold1";
                    break;
                case 1:
                    SetMydata(0);
                    SetMydata(8);
                    SetMydata(12);
                    ItemEffect[13].SetActive(true);
                    SetPosuiIcon(1);
                    SetPosuiIcon(3);
                    SetPosuiIcon(9);
                    Setdata(1, baseIndex);
                    Setdata(2, baseIndex + 1);
                    Setdata(4, baseIndex + 2);
                    Setdata(9, baseIndex + 1);
                    Setdata(10, baseIndex + 2);
                    Setdata(13, baseIndex + 2);
                    SetPosuiIcon(5);
                    SetPosuiIcon(7);
                    SetPosuiIcon(11);
                    rewardBox.GetComponent<UISprite>().spriteName = "1_0001_gold1";
                    break;
            }
        }
    }
    void Setdata(int index, int dataIndex)
    {
        // MoreInfos[2] holds a base64 HeroSimpleConfig for the enemy portrait, and MoreInfos[0]
        // holds its shown name. data needs an entry at dataIndex.
        HeroConfig heroConfig = ConvertHelper1.DeserializeFromBase64String<HeroSimpleConfig>(data[dataIndex].MoreInfos[2]).GetHeroConfigFromSimple();
        string cardName = "C" + heroConfig.CardId + ((heroConfig.MaxQuality + 1) / 2);
        ItemIcons[index].spriteName = cardName;
        Log.Cly("机器人头像" + cardName);
        ItemLabs[index].text = data[dataIndex].MoreInfos[0];
    }
    void SetMydata(int index)
    {
        // Uses the role's head card and nick, with the same quality rounding as the filler icons.
        int quality = (UIDataManager.Instance.HeadCard.LvData.Quality+1) / 2;
        string cardName = "C" +UIDataManager.Instance.HeadCard.CardId+ quality.ToString();
        ItemIcons[index].spriteName = cardName;
        ItemLabs[index].text = UIDataManager.Instance.role.Nick;
    }
    void SetPosuiIcon(int index)
    {
        // ShowIocn resets color and overlay on each redraw, so these marks last only until the
        // next one.
        ItemIcons[index].color = Color.gray;
        IconPoshui[index].alpha = 1;
    }
    CardsConfig CreatSimplecard()
    {
        // Unity's integer Range excludes the upper bound. An empty pool makes the index out of
        // range.
        int index = UnityEngine.Random.Range(0, sourceCars.Count);
        CardsConfig config = sourceCars[index];
        return config;
    }
    public void showRule(bool value)
    {
        NGUITools.SetActive(Rule,value);
    }
    public void setExperienceNum(int value)
    {
        experienceNumLab.text = value.ToString();
    }
    /// <summary>
    /// -1 means no win is waiting for its reward.
    /// </summary>
    int showTipsStage=-1;
    int onePage = 3;
    public void setTips(int stage)
    {
        // isGoldBox is 1 only for a chapter's last stage: stage 6 gives 1 and stage 5 gives 0.
        rewardBox.GetComponent<NewBoxMoveAnimator>().isGoldBox = stage % onePage == 0?1:0; 
        showTipsStage = stage;
    }
    void showRewad(GameObject source)
    {
        // Show has already cleared showTipsStage for mid-chapter wins, so only a waiting
        // chapter-final win opens the box.
        if (showTipsStage == -1)
        {
            UITool.ShowFloatMsg(Localization.Get("通关本章后可领取"), 2f);
            return;
        }
        Light.SetActive(false);
        source.GetComponent<NewBoxMoveAnimator>().startRatoion();
        // Clearing it lets the box open only once per win.
        showTipsStage = -1;
    }
    public void ShowProgeeEffct(int stage)//设置动画 true  停一下播动画，停一下播动画
    {
        // stage % 3 is 1 after the chapter's first stage (effects 0-3) and 2 after the second
        // (effects 4-5). 0 means the chapter is finished, so the map is redrawn at once with no
        // timer.
        switch (stage % onePage)
        {
            case 1:
                for (int i = 0; i < 4; i++)
                {
                    ProgressEffects[i].SetActive(true);
                }
                break;
            case 2:
                for (int i = 4; i < 6; i++)
                {
                    ProgressEffects[i].SetActive(true);
                }
                break;
            case 0://当走完一个章节的时候，直接变章节，不用播动画 0
                SetMaxStage(UIDataManager.Instance.role.RoleInfo.MaxLiLian,true);
                return; 
        }
        // Timenum restarts at 0 so that Updatestage counts from this registration.
        Timenum = 0;
        TimerMgr.Instance.AddCallBack(Updatestage, TimerMgr.RepeatType.OneTenthSecond);
    }
    int Timenum = 0;
    void Updatestage()
    {
       Timenum++;
       // On the twelfth call the callback unregisters itself, hides all six effects and redraws
       // the map from MaxLiLian.
       if (Timenum==12)
       {
           TimerMgr.Instance.RemoveCallBack(Updatestage, TimerMgr.RepeatType.OneTenthSecond);
           for (int i = 0; i < 6; i++)
           {
               ProgressEffects[i].SetActive(false);
           }
           SetMaxStage(UIDataManager.Instance.role.RoleInfo.MaxLiLian, true);
       }
    }
}
