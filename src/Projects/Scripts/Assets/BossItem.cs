/*
 * Shows one row per boss in the boss list and one row per participant in the boss detail list.
 * BossItem keeps its StrongEnimyCreateConfig in vo and, in Update, repaints the icon, labels,
 * health bar, escape countdown and fight button tint. On a fight click it writes the boss into
 * Global and the game and scene modes, then checks the attack count and the shared cooldown in
 * BossMediator.Instance.tspan. BossPlayerItem only copies one TeamerRole's name, AttackNum,
 * AttackHp and head icon into its widgets.
 */
using System;
using PureMVC.Patterns;
using UnityEngine;

#region Item
public class BossItem : BaseItem
{
    public StrongEnimyCreateConfig vo;

    private UISprite iconSprite;
    private UILabel bossLabel;
    private UILabel finderLabel;
    private UILabel timeLabel;
    private UISlider hpBar;
    private GameObject detailBtn;
    private GameObject fightBtn;
    private GameObject fightBtnSprite;
    /// <summary>
    /// Seconds left before the boss escapes, as computed by the last GetLastTime call; negative
    /// once that moment has passed.
    /// </summary>
    private double lastTime;
    public int attackNum;

    public BossItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    private TimeSpan tspan = new TimeSpan(2, 0, 0);

    protected override void InitStatic()
    {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        bossLabel = mTrans.Find("Label/Boss").GetComponent<UILabel>();
        finderLabel = mTrans.Find("Label/Finder").GetComponent<UILabel>();
        timeLabel = mTrans.Find("Label/Time").GetComponent<UILabel>();
        hpBar = mTrans.Find("HpBar").GetComponent<UISlider>();
        detailBtn = mTrans.Find("Btns/Detail").gameObject;
        fightBtn = mTrans.Find("Btns/Fight").gameObject;
        fightBtnSprite = mTrans.Find("Btns/Fight/Sprite").gameObject;
    }

    protected override void AddEvent()
    {
        base.AddEvent();
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(fightBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Detail":
                Facade.Instance.SendNotification(NotifyDef.OPEN_BossDetail, vo);
                break;
            case "Fight":
                // The globals and battle modes are written before the checks below, so they stay
                // set even when the fight is refused.
                Global.enimyCreateConfig = vo;
                GameManager.GAMEMODE = GameManager.GameMODE.BOSS;
                SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
                // A local count read fresh from the matching Teamer entry, separate from the
                // attackNum field; it stays 0 when there is no Teamer list or no entry with the
                // current role id.
                int attackNum = 0;
                if (vo.Teamer != null)
                {
                    var teamerConfig = vo.Teamer.Find(a => a.RoleId == UIDataManager.Instance.role._id);
                    if (teamerConfig != null)
                    {
                        attackNum = teamerConfig.AttackNum;
                    }
                }
                // The lineup screen opens only with fewer than 3 attacks and a negative mediator
                // cooldown span. Otherwise 3 or more attacks shows the limit message, and anything
                // else shows the cooldown message.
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
                break;
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // A value that is not a StrongEnimyCreateConfig becomes null through as, and Update then
        // paints nothing.
        vo = itemVO as StrongEnimyCreateConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            UITool.SetCardIcon(iconSprite, null, vo.Name, vo.Quality);
            bossLabel.text = "Lv." + vo.Level + vo.Name;
            finderLabel.text = vo.FinderName;
            if (vo.FinderName == UIDataManager.Instance.role.Nick)
            {
                finderLabel.color = Color.yellow;
            }
            // Health ratio for the slider, e.g. 2500 of 10000 gives 0.25; float division by a zero
            // Life yields infinity or NaN rather than an exception.
            hpBar.value = (float)vo.CurrHealth / (float)vo.CardsBattle.Life;
            GetLastTime();
            if (vo.Teamer != null)
            {
                var teamerConfig = vo.Teamer.Find(a => a.RoleId == UIDataManager.Instance.role._id);
                // Both branches below tween toward gray and differ only in duration. A role with
                // no Teamer entry gets the 1 s tween.
                if (teamerConfig == null)
                {
                    LeanTween.color(fightBtn, Color.gray, 1f);
                }
                else
                {
                    attackNum = teamerConfig.AttackNum;
                    // Exactly 3 attacks or a running cooldown (tspan not negative) uses a 0.1 s
                    // tween; otherwise the tween takes 1 s.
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
        }
    }

    public double GetLastTime()
    {
        // Server-adjusted current time: the local UTC clock shifted by the offset between the
        // stored server and local tick snapshots.
        DateTime localTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        // Escape moment is BirthTime plus the two-hour tspan. For a BirthTime at 10:00 and a
        // server time of 11:30, the span is 30 minutes and lastTime is 1800.
        DateTime vo2 = new DateTime(vo.BirthTime + tspan.Ticks);
        TimeSpan tspan2 = vo2 - localTime;
        lastTime = tspan2.TotalSeconds;
        // Only the Hours, Minutes and Seconds components fill the localized format. An expired
        // boss shows negative parts until BossView.CheckBoss removes its row.
        timeLabel.text = string.Format(Localization.Get("逃跑时间"), tspan2.Hours, tspan2.Minutes, tspan2.Seconds);
        return lastTime;
    }
}

public class BossPlayerItem : BaseItem
{
    private UISprite iconSprite;
    private UILabel nameLabel;
    private UILabel atkLabel;
    private UILabel countLabel;
    private TeamerRole vo;

    public BossPlayerItem(GameObject go, object itemVO) : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        atkLabel = mTrans.Find("Label/ATK").GetComponent<UILabel>();
        countLabel = mTrans.Find("Label/Count").GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as TeamerRole;
        base.UpdateItemVO(itemVO);
    }

    /// <summary>
    /// Replaces the participant shown and repaints at once, without going through UpdateItemVO.
    /// </summary>
    public void SetShow(TeamerRole teamerConfig)
    {
        vo = teamerConfig;
        Update();
    }

    public override void Update()
    {
        if (vo != null)
        {
            nameLabel.text = vo.RoleName;
            countLabel.text = vo.AttackNum.ToString();
            atkLabel.text = vo.AttackHp.ToString();
            var card = UIDataManager.Instance.GetHeroBaseConfigByID(vo.HeadId);
            UITool.SetCardIcon(iconSprite, null, card, vo.QualityIndex);
        }
    }
}
#endregion
