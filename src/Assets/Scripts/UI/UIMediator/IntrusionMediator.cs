/*
 * Drives the intrusion event panel: it looks up its widgets once, forwards button clicks to the
 * owning mediator through two delegates, and shows the marching-token count, total power and an
 * event countdown. The countdown is kept live by a one-second TimerMgr callback. SetItemsData must
 * run before SetEnemyData, which reads the formation id from the stored data. SetEnemyData starts
 * a roll that flashes random hero cards every tenth of a second, then reveals the real enemy.
 * After about two more seconds, EnterEmbattle records the enemy formation and asks for the
 * embattle screen. Hiding the panel removes all three timer callbacks.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class IntrusionView : BasePanel
{
    //关闭按钮
    private GameObject closeBtn;
    //购买挑战次数按钮
    private GameObject addjingLingBtn;
    //关闭规则面板按钮
    private GameObject CloseRuleBtn;

    //第一小关按钮，挑战次数，按钮字体 
    private List<GameObject> items;
    //文本UIlabel
    private List<UILabel> itemsLabs;
    //战斗力文本框
    private UILabel FightLab;
    //倒计时文本框
    private UILabel TimeLab;
    //行军令数量
    private UILabel XingjunNunLab;
    //行军值progress
    private UISprite xingJunProgressBar;

    //排行榜及宝箱Panel
    [HideInInspector]
    public GameObject Rule;

    //时间戳
    private long TimeNick;

    //排行榜数据
    public IntrusionRankView rankView;

    /// <summary>
    /// Receives the GameObject name of the close, add-token and close-rule buttons.
    /// </summary>
    public StringDelegate onClickBtn;

    /// <summary>
    /// Receives the index (0 to 2) in items of the section button that was clicked.
    /// </summary>
    public IntDelegate onIntClickBtn;

    public UILabel EnemyNameLab;//遭遇名字

    public UILabel EnemyFightLab;//敌方战斗力

    /// <summary>
    /// Card icon that is cycled through random heroes during the roll and then left on the last one
    /// shown.
    /// </summary>
    private CardGridItem EnemyCardGrid;

    public GameObject AgainstRole;

    //后台数据
    private NanManCallBackConfig Mydata;

    private DateTime day1;

    private TimeSpan tspan;

    private DateTime serverTime;

    private List<HeroConfig> Enemys;

    private int changeConut;

    private ZhenConfig Curconfig;

    /// <summary>
    /// Seconds counted by EnterEmbattle since the enemy was revealed.
    /// </summary>
    private int TimeConut;

    public IntrusionView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        addjingLingBtn = mTrans.Find("Content/Xingjunling/Btn_Add").gameObject;
        CloseRuleBtn = mTrans.Find("Rule/RuleBtn_Close").gameObject;

        items = new List<GameObject>();
        itemsLabs = new List<UILabel>();
        // Loads three sections, item1 to item3, so a click index from OnBtnClicked2 is always 0, 1
        // or 2.
        for (int i = 1; i < 4; i++)
        {
            items.Add(mTrans.Find("Content/Sections/item" + i).gameObject);
            itemsLabs.Add(mTrans.Find("Content/Sections/item" + i + "/Label").GetComponent<UILabel>());
        }

        FightLab = mTrans.Find("Content/Fight/Value").GetComponent<UILabel>();
        TimeLab = mTrans.Find("Content/Time/Value").GetComponent<UILabel>();
        XingjunNunLab = mTrans.Find("Content/Xingjunling/Value").GetComponent<UILabel>();
        xingJunProgressBar = mTrans.Find("Content/Xingjunling/Spritesliderx/slider").GetComponent<UISprite>();

        Rule = mTrans.Find("Rule").gameObject;
        rankView = new IntrusionRankView(mTrans.Find("Rank").gameObject);

        EnemyCardGrid = new CardGridItem(mTrans.Find("AgainstRole/Icon").gameObject,null);
        EnemyNameLab = mTrans.Find("AgainstRole/Namelab").GetComponent<UILabel>();
        EnemyFightLab = mTrans.Find("AgainstRole/Fightlab").GetComponent<UILabel>();

        //获取引用  碰撞盒挂载对象
        AgainstRole = mTrans.Find("AgainstRole").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(addjingLingBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(CloseRuleBtn).onClick = OnBtnClicked;

        foreach (var item in items)
        {
            // Every section button shares one handler, which tells them apart by their position in
            // items.
            MouseClickEvent.Get(item).onClick = OnBtnClicked2;
            
        }
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
            onClickBtn(source.name);
    }

    private void OnBtnClicked2(GameObject source)
    {
        if (onIntClickBtn != null)
            onIntClickBtn(items.IndexOf(source));
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // The enemy card stays hidden until SetEnemyData starts a roll.
            AgainstRole.SetActive(false);
            TimerMgr.Instance.AddCallBack(ChangeTime, TimerMgr.RepeatType.OneSecond);
        }
        else
        {
            // Hiding stops the countdown and also any roll or battle entry still pending, so none
            // of them fires while the panel is closed.
            TimerMgr.Instance.RemoveCallBack(ChangeTime, TimerMgr.RepeatType.OneSecond);
            TimerMgr.Instance.RemoveCallBack(ChangeEnmey, TimerMgr.RepeatType.OneTenthSecond);
            TimerMgr.Instance.RemoveCallBack(EnterEmbattle, TimerMgr.RepeatType.OneSecond);
        }
    }

    //保存数据
    public void SetItemsData(NanManCallBackConfig data)
    {
        Mydata = data;
    }

    //设置行军令数量
    public void SetJunlingNum(int currentNum, int maxNum)
    {
        XingjunNunLab.text = Localization.Get("行军令") + ":" + "[32CD32]" + currentNum.ToString() + "/" + maxNum.ToString()+"[-]";
        // Bar width is the ratio scaled to 320 pixels: 3 of 10 gives 96, and 12 of 10 gives 384,
        // which the next line caps at 320.
        int currentBig = (int)((float)currentNum / (float)maxNum * 320);
        xingJunProgressBar.width = currentBig <= 320 ? currentBig : 320;
    }

    public void SetFightvalue(double value)
    {
        FightLab.text = Localization.Get("总战斗力") + ":" + "[32CD32]" + value.ToString()+"[-]";
    }

    public void SetTime(long value)
    {
        // Target time of the countdown, read as DateTime ticks by ChangeTime.
        TimeNick = value;
        // Updates the text at once instead of waiting up to a second for the first tick.
        ChangeTime();
        // Removing before adding lets this be called while the countdown from Show(true) is
        // already registered.
        TimerMgr.Instance.RemoveCallBack(ChangeTime, TimerMgr.RepeatType.OneSecond);
        TimerMgr.Instance.AddCallBack(ChangeTime, TimerMgr.RepeatType.OneSecond);



    }

    /// <summary>
    /// 更改时间
    /// </summary>
    private void ChangeTime()
    {
        // Estimates server time: the local UTC time, shifted by the offset recorded between the
        // server and local ticks.
        var nowtime = new DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
       DateTime  now1time = nowtime.ToLocalTime();

       var nowTicks = new DateTime(TimeNick);
       DateTime timeTicks1 = nowTicks.ToLocalTime();


       // Both times are converted to local time first, so the difference is taken on the same
       // basis.
       tspan = timeTicks1 - now1time;

       // Only the Hours, Minutes and Seconds parts are formatted; the Days part of the span does
       // not appear in the text.
       TimeLab.text = Localization.Get("活动倒计时") + ":" + "[32CD32]" + string.Format("{0:00}:{1:00}:{2:00}", tspan.Hours, tspan.Minutes, tspan.Seconds)+"[-]";
    }

    public void OpenRule(bool value)
    {
        Rule.SetActive(value);
    }


    public void SetEnemyData()
    {
        changeConut = 0;
        // Picks the formation whose _id matches the NanManZhenId of the data saved by
        // SetItemsData.
        Curconfig = IntrusionMediator.Instance.zhengconfigs.Find(a => a._id == Mydata.NanManZhenId);//根据ID  更改阵型数据

        AgainstRole.SetActive(true);

        Enemys = Curconfig.GetListHero();
        
        // The first card is shown at once, and then every tenth of a second.
        ChangeEnmey();

        TimerMgr.Instance.AddCallBack(ChangeEnmey, TimerMgr.RepeatType.OneTenthSecond);

        // Name and power stay blank until the roll ends in ChangeEnmey.
        EnemyNameLab.text = EnemyFightLab.text = string.Empty;
    }

    private void ChangeEnmey()
    {
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Count - 2.
        var RandomNum = UnityEngine.Random.Range(0, DataReader.baseCards.Count - 1);

        EnemyCardGrid.ResetItemVO(DataReader.baseCards[RandomNum].CardsToSimple().GetHeroConfigFromSimple());//更改展示英雄

        // The counter starts at 0 and rises once per call, so the 31st call, about three seconds
        // in, ends the roll.
        if (changeConut == 30)
        {
            TimerMgr.Instance.RemoveCallBack(ChangeEnmey, TimerMgr.RepeatType.OneTenthSecond);


            EnemyNameLab.text = Localization.Get("遭遇") + "[32CD32]" + Curconfig.Name +"[-]";

            double sumFight = 0.0;
            //改出敌方实际战斗力
            foreach (var item in Enemys)
            {
                // Enemy power is the sum of HeroFightNum over the formation's heroes, truncated to
                // an int for display.
                sumFight += item.HeroFightNum();
            }
            EnemyFightLab.text = Localization.Get("敌方战斗力") + ":" + ((int)sumFight);
            TimerMgr.Instance.AddCallBack(EnterEmbattle, TimerMgr.RepeatType.OneSecond);
            // Restarts the delay counted by EnterEmbattle.
            TimeConut = 0;
        }
        else
        {
            changeConut++;
        }

    }

    private void EnterEmbattle()
    {
        TimeConut++;
        // The first tick only counts; the second, about two seconds after the reveal, starts the
        // battle.
        if (TimeConut ==2) 
        {
            TimerMgr.Instance.RemoveCallBack(EnterEmbattle, TimerMgr.RepeatType.OneSecond);
            // The enemy formation, game mode and battle type are set before the notification, so
            // whatever handles OPEN_EMBATTLE finds them already set.
            DataSource.CurrentEnemyZhen = Curconfig;
            GameManager.GAMEMODE = GameManager.GameMODE.INTRUSION;
            SceneControl.Instance.battleType = SceneControl.BattleType.INTRUSION;
            Facade.Instance.SendNotification("OPEN_EMBATTLE");
        }
    }
    
}
