/*
 * Builds the boss panel from a one-column ClipView of BossItem rows and a BossDetailView. Clicks
 * on the close and time buttons go by GameObject name to onClickBtn, which BossMediator sets.
 * While the list is shown, two one-second TimerMgr callbacks run: CheckBoss drops rows whose
 * escape time has passed, and BossMediator.Instance.GetLastTime refreshes the cooldown label.
 * Hiding the panel or emptying the list removes both. BossDetailView shows one boss's stats,
 * remaining attacks, participants and drops, and gates its fight button by the same attack-count
 * and cooldown rules as BossItem.
 */
using UnityEngine;
using PureMVC.Patterns;

#region View

public class BossView : BasePanel
{
    public bool refresh;
    public StringDelegate onClickBtn;
    private GameObject closeBtn;
    public ClipView clipView;
    public BossDetailView bossDetail;
    public UILabel labtime;
    public GameObject btntime;

    public BossView(GameObject go) : base(go)
    {
    }

    public enum Tab
    {
        BossList,
        BossDetail
    }

    public Tab currTab { get; set; }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        bossDetail = new BossDetailView(mTrans.Find("BossDetail").gameObject);
        clipView = new ClipView(mTrans.Find("BossList").gameObject);
        // Every row the list creates is a BossItem, which the cast in CheckBoss depends on.
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;

        TipsManger.Instance.RegisterTips(mTrans.Find("BossDetail/BossInfo/Sprite1").gameObject, "随机掉落武将灵石");

        labtime = mTrans.Find("Sprite/Label_time").GetComponent<UILabel>();
        btntime = mTrans.Find("Sprite/Button_time").gameObject;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        var item = new BossItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(btntime).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Showing the panel hides both sub-views; BossMediator calls ShowBossList(true) once
            // the server list has arrived.
            bossDetail.Show(false);
            clipView.Show(false);
        }
        else
        {
            // Hiding also removes both one-second callbacks, so they stop firing for a closed
            // panel.
            ShowBossList(false);
            UITool.ShowLoading(false);
        }
    }

    public void ShowBossList(bool isShow)
    {
        if (isShow)
        {
            clipView.Show(true);
            // Rows are rebuilt from UIDataManager.Instance.bossList, which BossMediator fills just
            // before calling this.
            clipView.ResetAllItem(UIDataManager.Instance.bossList);
            TimerMgr.Instance.AddCallBack(CheckBoss, TimerMgr.RepeatType.OneSecond);
            TimerMgr.Instance.AddCallBack(BossMediator.Instance.GetLastTime, TimerMgr.RepeatType.OneSecond);
        }
        else
        {
            TimerMgr.Instance.RemoveCallBack(CheckBoss, TimerMgr.RepeatType.OneSecond);
            TimerMgr.Instance.RemoveCallBack(BossMediator.Instance.GetLastTime, TimerMgr.RepeatType.OneSecond);
        }
    }

    private void CheckBoss()
    {
        for (int i = 0, len = clipView.itemList.Count; i < len; i++)
        {
            // GetLastTime also refreshes each row's countdown label. After a removal, i and len
            // step back so the row that slides into index i is checked next: with rows A, B, C and
            // A expired, B is examined at index 0.
            if ((clipView.itemList[i] as BossItem).GetLastTime() <= 0.01f)
            {
                clipView.RemoveItemAt(i);
                i--;
                len--;
            }
        }
        // An empty list stops both timers, including the cooldown label refresh.
        if (clipView.itemList.Count == 0)
        {
            ShowBossList(false);
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        // Both sub-views are hidden first, so only the chosen one stays visible.
        clipView.Show(false);
        bossDetail.Show(false);
        switch (tab)
        {
            case Tab.BossList:
                clipView.Show(true);
                break;
            case Tab.BossDetail:
                bossDetail.Show(true);
                break;
        }
    }
}

public class BossDetailView : BaseView
{
    public VoidDelegate onClickCloseBtn;
    public ClipView clipView;
    public StrongEnimyCreateConfig vo;

    private UISprite iconSprite;
    private UILabel bossLabel;
    private UILabel hpLabel;
    private UISlider hpBar;
    private GameObject fightBtn;
    private GameObject fightBtnSprite;
    private UILabel physicalLab;
    private GameObject model;
    public SkeletonAnimation modelAnim;
    private DropRewardItem rewardItem;

    public BossDetailView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        model = mTrans.Find("BossInfo/Model").gameObject;
        modelAnim = model.GetComponent<SkeletonAnimation>();
        iconSprite = mTrans.Find("BossInfo/Icon").GetComponent<UISprite>();
        bossLabel = mTrans.Find("BossInfo/Label/Boss").GetComponent<UILabel>();
        hpLabel = mTrans.Find("BossInfo/Label/HP").GetComponent<UILabel>();
        hpBar = mTrans.Find("BossInfo/HpBar").GetComponent<UISlider>();
        fightBtn = mTrans.Find("BossInfo/Btn_Fight").gameObject;
        fightBtnSprite = mTrans.Find("BossInfo/Btn_Fight/Sprite").gameObject;
        physicalLab = mTrans.Find("BossInfo/Label_Physical").GetComponent<UILabel>();
        clipView = new ClipView(mTrans.Find("PlayerList").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
        rewardItem = new DropRewardItem(mTrans.Find("BossInfo/Reward/Item").gameObject);
    }

    /// <summary>
    /// Holds the most recently created participant row, since CreateItem overwrites it for every
    /// row.
    /// </summary>
    public BossPlayerItem item;
    /// <summary>
    /// Attack count of the current role against the shown boss. SetVO and the fight click update it
    /// only when the boss has a Teamer list; otherwise the previous value stays.
    /// </summary>
    public int attackNum = 0;

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        item = new BossPlayerItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(fightBtn).onClick = OnClickFightBtn;
    }

    private void OnClickFightBtn(GameObject source)
    {
        // As in BossItem, the globals are written before the checks, so a refused click still
        // leaves them set.
        Global.enimyCreateConfig = vo;
        GameManager.GAMEMODE = GameManager.GameMODE.BOSS;
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
        if (vo.Teamer != null)
        {
            var teamerConfig = vo.Teamer.Find(a => a.RoleId == UIDataManager.Instance.role._id);
            attackNum = teamerConfig == null ? 0 : teamerConfig.AttackNum;
        }
        if (attackNum < 3 && BossMediator.Instance.tspan.Ticks < 0)
        {
            Facade.Instance.SendNotification(NotifyDef.OPEN_EMBATTLE);
            BossMediator.Instance.GetLastTime();
        }
        else if (attackNum >= 3)
        {
            UITool.ShowFloatMsg(Localization.Get("一个强敌最大只能攻击3次"), 2);
        }
        else
        {
            UITool.ShowFloatMsg(Localization.Get("挑战BOSS正在CD中"), 2);
        }
    }

    public void SetVO(StrongEnimyCreateConfig bossConfig)
    {
        vo = bossConfig;
        Global.enimyCreateConfig = vo;
        // Global.enimyCreateConfig is updated even with null; nothing else is painted then.
        if (vo == null) return;
        if (vo.Teamer != null)
        {
            var teamerConfig = vo.Teamer.Find(a => a.RoleId == UIDataManager.Instance.role._id);
            attackNum = teamerConfig == null ? 0 : teamerConfig.AttackNum;
        }
        UITool.SetCardIcon(iconSprite, null, vo.Name, vo.Quality);
        bossLabel.text = "Lv." + vo.Level + vo.Name;
        hpLabel.text = Localization.Get("剩余血量: ") + (int)vo.CurrHealth + "/" + (int)vo.CardsBattle.Life;
        hpBar.value = (float)vo.CurrHealth / (float)vo.CardsBattle.Life;
        // Remaining attacks out of 3: one attack already made shows 2/3.
        int atkCount = 3 - attackNum;
        physicalLab.text = Localization.Get("可攻击的次数: ") + atkCount + "/3";
        // One BossPlayerItem row per participant.
        clipView.ResetAllItem(bossConfig.Teamer);
        SetDropReward();
        // The tint follows BossItem.Update: a 0.1 s gray tween for exactly 3 attacks or a running
        // cooldown, 1 s otherwise. Without a Teamer list there is no tween.
        if (vo.Teamer != null)
        {
            var teamerConfig = vo.Teamer.Find(a => a.RoleId == UIDataManager.Instance.role._id);
            attackNum = teamerConfig == null ? 0 : teamerConfig.AttackNum;
            if (attackNum == 3 || BossMediator.Instance.tspan.Ticks >= 0)
            {
                LeanTween.color(fightBtn, Color.gray, .1f);
            }
            else
            {
                LeanTween.color(fightBtn, Color.gray, 1f);
            }
        }
    }

    private void SetDropReward()
    {
        // Starting from null works because string concatenation treats null as empty, so drops a
        // and b give a;b;. With no drops the reward item receives null.
        string param = null;
        var dropConfigs = vo.Drop;
        for (int i = 0, len = dropConfigs.Count; i < len; i++)
        {
            var dropConfig = dropConfigs[i];
            param += dropConfig.DropStForShow + ";";
        }
        rewardItem.ResetItemVO(param);
    }

    private void HeroResLoaded(ResLoader data)
    {
        // Skips failed loads and a model already named for this card, so the same skeleton is not
        // applied twice.
        if (!data.loadError && model.name != ("Hero_" + vo.CardID))
        {
            GameObject heroModel;
            if (data.resType == ResLoader.RESTYPE.WWW)
            {
                heroModel = (GameObject)data.www.assetBundle.mainAsset;
            }
            else
            {
                heroModel = data.gameObj;
            }
            // Fills in HeroManager's animation reference from the child named Model when it is not
            // set yet.
            if (heroModel.GetComponent<HeroManager>().MySkeletonAnimation == null)
            {
                heroModel.GetComponent<HeroManager>().MySkeletonAnimation = heroModel.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
            }
            SkeletonDataAsset skeletonDataAsset = heroModel.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
            modelAnim.skeletonDataAsset = skeletonDataAsset;
            // The data is cleared and the animation reset, so it rebuilds from the newly assigned
            // asset before the mixes are set.
            modelAnim.skeletonDataAsset.Clear();
            modelAnim.Reset();
            // Crossfade times in seconds between named animation pairs; Idle then loops on track
            // 0.
            modelAnim.state.Data.SetMix("Attack", "Idle", 0.5f);
            modelAnim.state.Data.SetMix("Walk", "Idle", 0.5f);
            modelAnim.state.Data.SetMix("Skill", "Idle", 0.35f);
            modelAnim.state.Data.SetMix("Attack", "Walk", 0.2f);

            modelAnim.state.SetAnimation(0, "Idle", true);
            // The name records which card is loaded, for the check at the top. The icon is hidden
            // through alpha once the model shows.
            model.name = "Hero_" + vo.CardID;
            model.SetActive(true);
            iconSprite.alpha = 0;
        }
    }
}
#endregion
