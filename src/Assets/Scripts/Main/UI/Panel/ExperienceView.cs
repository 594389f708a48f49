/*
 * Drives a ten-stage progression map: it finds the stage buttons and reward boxes under one
 * chapter of a clipped panel, unlocks stages up to the current one, and sets up an experience
 * battle when a stage is clicked. Callers pass the zero-based current stage to setStage and a
 * one-based stage whose reward is waiting to setTips. The fields showTipsStage and showRewardtips
 * link setTips, setStageTips, setBoxtakeStation and showRewad. Stage data is fetched on the first
 * Show and stored through setData, and button clicks are reported by GameObject name through
 * onClickBtn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
public class ExperienceView : BasePanel
{
    /// <summary>
    /// Number of stages; items, rewardBoxs and both position tables are indexed 0 to 9.
    /// </summary>
    const int taotalStage = 10;
    const int mapTotal = 1;
    public StringDelegate onClickBtn;
    private GameObject closeBtn;
    public GameObject Rule;
    public GameObject ruleBtn;
    public GameObject reStartbtn;
    public GameObject ruleCloseBtn;
    public GameObject changeBtn;
    public UILabel experienceNumLab;
    public UILabel experienceMoneyLab;
    public List<GameObject> items = new List<GameObject>();
    public List<GameObject> rewardBoxs = new List<GameObject>();
    public List<UILabel> rewardLabs = new List<UILabel>();
    public GameObject tips;
    private ExperiencePrizeView experiencePrizeView;
    private ExperienceDetailView experienceDetailView;
    private ExperienceRewardlTipsView experienceRewardlTipsView;
    /// <summary>
    /// Local x,y of the tips marker above each reward box, read at index one-based stage minus one
    /// and parsed with float.Parse.
    /// </summary>
    private string[] postionArr = new string[] { "-339.5,95.5", "-150.1,199.6",
        "41.4,2.8", "252.9,75.8", "455.3,90.5", "687.6,12",
        "843,161.3", "1088.7,208.7", "1253.5,65.6", "984,-44.4" };
    /// <summary>
    /// Local x,y of the marker above each stage button, read at the zero-based current stage in
    /// setStageTips.
    /// </summary>
    private string[] stagePostionArr = new string[] { "-233,-14.8", "-339.5,206",
        "-61.4,102.2", "207.5,2.8", "350.8,204.3", "553.5,48.9",
        "775.6,110.1", "953.14,208.7", "1253.5,190.8", "1137.2,2" };
    List<ZhenConfig> data;
    List<GameObject> mapObjects;
    private int curStage;
    /// <summary>
    /// One-based stage whose reward tip is showing, or -1 when none; setTips sets it and clicking
    /// that box clears it.
    /// </summary>
    private int showTipsStage = -1;
    /// <summary>
    /// While true, setStageTips does nothing, so the reward marker is not moved to a stage
    /// position.
    /// </summary>
    private bool showRewardtips = false;
    public UIPanel drawPanel;
    public List<GameObject> miwu;
    private int onePage = 10;
    /// <summary>
    /// One-based stages whose reward boxes use gold sprites; every other box uses silver.
    /// </summary>
    private int[] numArr = new int[] { 3, 6, 10 };
    private Vector3 targetPos;
    private Vector3 targetClipOffset;
    public ExperienceView(GameObject go)
        : base(go)
    {

    }
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        Rule = mTrans.Find("Rule").gameObject;
        reStartbtn = mTrans.Find("Reword/Button_Restart").gameObject;
        ruleBtn = mTrans.Find("Reword/Button_Rule").gameObject;
        ruleCloseBtn = mTrans.Find("Rule/Button_Close").gameObject;
        changeBtn = mTrans.Find("Reword/Button_Change").gameObject;
        experienceMoneyLab = mTrans.Find("Reword/ExperienceCoin/value").GetComponent<UILabel>();
        experienceNumLab = mTrans.Find("Reword/ExperienceNum/value").GetComponent<UILabel>();
        mapObjects = new List<GameObject>();
        Transform panelTrans = mTrans.Find("ClipView/Panel");
        drawPanel = panelTrans.GetComponent<UIPanel>();
        // The panel's start position and clip offset are cached so ResetPanelPos can scroll it
        // back.
        targetPos = drawPanel.cachedTransform.localPosition;
        targetClipOffset = (Vector3)drawPanel.clipOffset;
        tips = panelTrans.Find("Tips").gameObject;
        NGUITools.SetActive(tips, false);
        for (int i = 1; i < mapTotal + 1; i++)
        {
            mapObjects.Add(panelTrans.Find("Chapter" + i).gameObject);
        }
        for (int i = 0; i < taotalStage; i++)
        {
            // With onePage 10 and taotalStage 10, chapter is 1 for every i and item equals i; e.g.
            // i = 7 gives 7/10+1 = 1 and 7 - 0 = 7, so Chapter1/Sections/item7.
            int chapter = i / onePage + 1;
            int item = i - (chapter - 1) * 8;

            items.Add(panelTrans.Find("Chapter" + chapter).FindChild("Sections")
                .FindChild("item" + item).gameObject);

            rewardBoxs.Add(panelTrans.Find("Chapter" + chapter).transform.Find("Sections")
                .FindChild("item" + item).FindChild("Sprite0").gameObject);

            // A click on a stage's Sprite0 child goes to showRewad; items and rewardBoxs are
            // filled in step, so list index i is stage i+1 in both.
            MouseClickEvent.Get(panelTrans.Find("Chapter" + chapter).transform.Find("Sections")
                .FindChild("item" + item).FindChild("Sprite0").gameObject).onClick=
                new MouseClickEvent.MouseClick(showRewad);
            
        }
        experiencePrizeView = new ExperiencePrizeView(mTrans.FindChild("Reward").gameObject);
        experienceDetailView = new ExperienceDetailView(mTrans.FindChild("Detail").gameObject);
        experienceDetailView.Show(false);
        experienceRewardlTipsView = new ExperienceRewardlTipsView(mTrans.FindChild("RewardTips").gameObject);
        experienceRewardlTipsView.Show(false);
        miwu = new List<GameObject>();
        // Two fog overlays; setStage turns on at most one of them.
        for (int i = 1; i <= 2; i++)
        {
            miwu.Add(panelTrans.Find("Miwu/Miwu" + i).gameObject);
        }
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        MouseClickEvent.Get(reStartbtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        MouseClickEvent.Get(ruleBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        MouseClickEvent.Get(ruleCloseBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        MouseClickEvent.Get(changeBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        foreach (GameObject item in items)
        {
            MouseClickEvent.Get(item).onClick = new MouseClickEvent.MouseClick(OnItemClicked);
        }
    }
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    private void OnItemClicked(GameObject source)
    {
        // The clicked button's position in items picks the matching stage data entry.
        int index = items.IndexOf(source);
        if (data == null)
        {
            Log.Cly("历练当前的敌人为空", string.Empty);
            return;
        }
        // Battle context is set before the detail request and even when the detail view is already
        // open.
        DataSource.CurrentEnemyZhen = data[index];
        GameManager.GAMEMODE = GameManager.GameMODE.EXPERIENCE;
        SceneControl.Instance.battleType = SceneControl.BattleType.Experience;

        if (!experienceDetailView.show)
        {
            UITool.ShowLoading(true, true);
            // The server takes one-based stage numbers; loading stays on until the callback stores
            // the card info and fills the detail view.
            Cmds1.GetLiLianCardsInfo(index + 1, delegate(Dictionary<int, List<LiLianCardInfoConfig>> list)
            {
                UITool.ShowLoading(false, true);
                DataSource.LilianCardInfoConfig = list;
                experienceDetailView.setInfo(index + 1);
            }, null);
           
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (data == null)
            {
                // Stage data is requested only while none is loaded; the callback stores it
                // through setData.
                Cmds1.GetAllLiLianList(delegate(List<ZhenConfig> list)
                {
                    UITool.ShowLoading(false, true);
                    setData = list;
                }, null);
            }
            // A pending reward tip is replayed: showTipsStage equals that box's index plus one, so
            // showRewad takes its opening path.
            if (showTipsStage != -1)
            {
                showRewad(rewardBoxs[showTipsStage - 1]);
            } 
        }
    }
    public List<ZhenConfig> setData
    {
        get { return data; }
        set
        {
            data = value;
            // Every entry gets the same display name and description, overwriting the server
            // values.
            foreach (ZhenConfig item in data)
            {
                item.Name = "历练";
                item.Describest = "历练可以获取更多的历练币哦";
            }
        }
    }
    public void setStage(int stage)
    {
        curStage = stage;
        setStageTips(stage);
        // Chapters to reveal: stage 4 gives (4+1)/10+1 = 1 and stage 9 gives 2; with mapTotal 1
        // the single chapter is active in both cases.
        int showMap = (stage+1) / onePage + 1;
        for (int i = 0; i < mapTotal; i++)
        {
            mapObjects[i].SetActive((i+1)<= showMap);
        }
        for (int i = 0; i < taotalStage; i++)
        {
            // Stages 0 through stage are clickable and white, the rest disabled and gray; e.g.
            // stage 3 unlocks items 0 to 3.
            if (i < stage+1)
            {
                items[i].GetComponent<BoxCollider>().enabled = true;
                items[i].GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                items[i].GetComponent<BoxCollider>().enabled = false;
                items[i].GetComponent<UISprite>().color = Color.gray;
            }
        }
        foreach (GameObject item in miwu)
        {
            item.SetActive(false);
        }
        // The first fog is shown for stages 0 to 2 and the second for 3 to 5; from stage 6 on, no
        // fog is shown.
        if (stage < 3)
        {
            miwu[0].SetActive(true);
        }
        else if (stage >= 3 && stage < 6)
        {
            miwu[1].SetActive(true);
        }
        setBoxtakeStation(stage);
    }
    public void showRule(bool value)
    {
        NGUITools.SetActive(Rule, value);
    }
    public void setExperienceCoin(int value)
    {
        experienceMoneyLab.text = value.ToString();
    }
    public void setExperienceNum(int value)
    {
        experienceNumLab.text = value.ToString();
    }
    /// <summary>
    /// Takes a one-based stage: places the marker over its reward box, gives that box the gold2 or
    /// silver2 sprite and records it as pending, which setStageTips and showRewad then treat
    /// specially.
    /// </summary>
    public void setTips(int stage)
    {
        showRewardtips = true;
        NGUITools.SetActive(tips, true);
        string[] arr = postionArr[stage - 1].Split(new char[]{','});
        Vector3 pos = new Vector3(float.Parse(arr[0]), float.Parse(arr[1]));
        tips.transform.localPosition = pos;
        // The tween drops the marker from 30 units above onto its spot.
        tips.GetComponent<TweenPosition>().from =new Vector3(pos.x,pos.y+30);
        tips.GetComponent<TweenPosition>().to = new Vector3(pos.x, pos.y);
        rewardBoxs[stage - 1].GetComponent<UISprite>().spriteName = (numArr.Contains(stage)? "1_0004_gold2" : "1_0005_silver2");
        showTipsStage = stage;
    }
    public void setStageTips(int stage)
    {
        if (showRewardtips)
        {
            return;
        }
        // A stage equal to the table length (10) means every stage is passed, so the marker's
        // position and visibility are left as they were.
        if (stage == stagePostionArr.Length)
        {
            return;
        }
        NGUITools.SetActive(tips, true);
        Log.Cly("stage:"+stage);
        // The zero-based stage picks the position, and the z coordinate is 0.
        string[] arr = stagePostionArr[stage].Split(new char[] { ',' });
        Vector3 pos = new Vector3(float.Parse(arr[0]), float.Parse(arr[1]));
        tips.transform.localPosition = pos;
        tips.GetComponent<TweenPosition>().from = new Vector3(pos.x, pos.y + 30);
        tips.GetComponent<TweenPosition>().to = new Vector3(pos.x, pos.y);
    }

    public void ResetPanelPos()
    {
        drawPanel.cachedTransform.localPosition = targetPos;
        drawPanel.clipOffset =(Vector2)targetClipOffset;
    }
    /// <summary>
    /// Boxes of passed stages (index below stage) get the gold3/silver3 sprites and later ones
    /// gold1/silver1; e.g. stage 4 marks indices 0 to 3, and index 2 (stage 3) is gold. A pending
    /// reward tip then gives its own box gold2/silver2, as setTips does.
    /// </summary>
    private void setBoxtakeStation(int stage)
    {
        Log.Cly(stage);
        int count = rewardBoxs.Count;
        for (int i = 0; i < count; i++)
        {
            if (i < stage)
            {
                rewardBoxs[i].GetComponent<UISprite>().spriteName = numArr.Contains(i+1)? "1_0002_gold3" : "1_0003_silver3";
            }
            else
            {
                rewardBoxs[i].GetComponent<UISprite>().spriteName = numArr.Contains(i + 1 )? "1_0001_gold1" : "1_0000_silver1";
            }
        }
        if (showTipsStage != -1)
        {
            rewardBoxs[showTipsStage-1].GetComponent<UISprite>().spriteName =numArr.Contains(showTipsStage)? "1_0004_gold2" : "1_0005_silver2";
        }
    }

    void showRewad(GameObject source)
    {
        int index = rewardBoxs.IndexOf(source);
        // Clicking any box other than the pending one only informs: for a box below curStage a
        // localized message floats for 2 seconds; otherwise the stage's reward preview opens if
        // data is loaded and covers that index.
        if (showTipsStage!=index+1)
        {
            if (curStage > index)
            {
                UITool.ShowFloatMsg(Localization.Get("已领取"), 2F);
            }
            else if (setData != null && index < setData.Count)
            {
                experienceRewardlTipsView.showTips(setData[index]);
            }
            return;
        }
        source.GetComponent<BoxMoveAnimator>().startRatoion();
        // The flag must be cleared before setStageTips, which returns early while it is set; the
        // marker then goes back over the current stage.
        showRewardtips = false;
        NGUITools.SetActive(tips, false);
        showTipsStage = -1;
        setStageTips(curStage);
    }
}
