/*
 * Runs the guild draw panel, which shows the member's contribution, the draw pool total, twelve
 * prize slots built from the draw configs, and a rolling list of recent winners. Clicking the ball
 * sends a server draw that costs the shop-configured price in contribution. The draw callback
 * updates the cached guild data, rebuilds the slots, and spins the pointer to the slot whose
 * config name matches the prize. IsSend blocks further draws until the spin reaches its last step.
 * That last step also refreshes the winner list, using the same server query that Show uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuildActivityViewContent : BaseView
{
    public StringDelegate onClickBtn;
    public GameObject closeBtn;
    public UILabel mycotributionLab;
    public UILabel PriceLab;
    public UILabel totalCoin;
    public UILabel LastWinnerLab;
    public UILabel winersLab;
    /// <summary>
    /// Upper bound on the lines kept in winsStrArr; addTxt drops the oldest line once the list
    /// grows past it.
    /// </summary>
    private readonly int maxCount = 10;
    private List<UISprite> prizes;
    private List<UISprite> biaoZhis;
    private List<UISprite> spritebg;
    private List<GameObject> tip;
    private List<UILabel> labNum;
    private GameObject zhizhen;
    public GameObject ClickBall;
    private int price;
    /// <summary>
    /// Set when a draw request is sent and cleared only when moveOnComplete starts the last
    /// rotation step. While it is set, ClickBall clicks return at once, and it stays set if the
    /// draw callback never runs.
    /// </summary>
    private bool IsSend = false;
    private List<string> winsStrArr = new List<string>();
    private UIScrollBar scrollBar;
    private UIPanel panle;
    private FragmentConfig fragmentConfig;
    /// <summary>
    /// Parsed reward of the most recent config that went through the parsing branch in initView; it
    /// carries over between loop iterations.
    /// </summary>
    private RewardForShow reward;

    public GuildActivityViewContent(GameObject go) : base(go)
    {
    }

    public HeroConfig heroConfig;

    public string showTips;

    protected override void InitStatic()
    {
        mycotributionLab = mTrans.Find("Mycontribution/Value").GetComponent<UILabel>();
        PriceLab = mTrans.Find("Mycontribution/Des").GetComponent<UILabel>();
        totalCoin = mTrans.Find("Rewadtotal/Value").GetComponent<UILabel>();
        LastWinnerLab = mTrans.Find("RewardWinner/Winner").GetComponent<UILabel>();
        winersLab = mTrans.Find("ClipView/Panel/ItemRoot/Label").GetComponent<UILabel>();

        closeBtn = mTrans.Find("Button_Close").gameObject;
        zhizhen = mTrans.Find("Choujiang/ZhiZhen").gameObject;
        ClickBall = mTrans.Find("Choujiang/ClickBall").gameObject;
        scrollBar = mTrans.Find("ClipView/ScrollBar").GetComponent<UIScrollBar>();
        prizes = new List<UISprite>();
        biaoZhis = new List<UISprite>();
        spritebg = new List<UISprite>();
        tip = new List<GameObject>();
        labNum = new List<UILabel>();
        // Twelve slots are cached, matching twelve 30-degree sectors of a full turn. initView
        // indexes these lists by draw config position, so the draw configs must number at most
        // twelve.
        for (int i = 0; i < 12; i++)
        {
            tip.Add(mTrans.Find("Items/Item" + i).gameObject);
            prizes.Add(mTrans.Find("Items/Item" + i).GetComponent<UISprite>());
            biaoZhis.Add(mTrans.Find("Items/Sprite" + i).GetComponent<UISprite>());
            spritebg.Add(mTrans.Find("Items/bg" + i).GetComponent<UISprite>());
            labNum.Add(mTrans.Find("Items/Label" + i).GetComponent<UILabel>());
        }
        // The draw price is read once from the SociatyDraw shop config; OnBtnClicked compares
        // contribution against it and subtracts it after a successful draw.
        var sc = DataReader.GetShopConfig(BuyShopItemType.SociatyDraw.ToString());
        price = sc.currPrice;
        PriceLab.text = string.Format(Localization.Get("(每次消耗{0}贡献值)"), price);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(ClickBall).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        var name = source.name;
        switch (name)
        {
            case "Button_Close":
                Show(false);
                break;
            case "ClickBall":
                Log.Cly("抽奖", string.Empty);
                // Ignores clicks while a draw request or spin is still in progress.
                if (IsSend)
                    return;
                
                // Only a strictly smaller contribution is refused, so a balance exactly equal to
                // the price can still draw.
                if (UIDataManager.Instance.mSociatyMemberConfig.Contribution<price)
                {
                    UITool.ShowFloatMsg(Localization.Get("贡献值不足"));
                }
                else
                {
                    IsSend = true;
                    Cmds1.GetSociatySociatyDraw(data =>
                    {
                        // Contribution is reduced locally by the price rather than read back, and
                        // DrawCoin is taken from the response. The view is refreshed before the
                        // spin starts, so the numbers change while the pointer is still turning.
                        UIDataManager.Instance.mSociatyMemberConfig.Contribution -= price;
                        UIDataManager.Instance.sociatyConfig.DrawCoin = data.sociatyCoin.Coin;
                        UIDataManager.Instance.AddRewardData(data, false, true);
                        Facade.Instance.SendNotification("UPDATA_GUILD_INFO");
                        initView();
                        Log.Cly("抽到了:"+ data.Win5Str, string.Empty);
                        // The won prize string is matched against each draw config Name; the
                        // matching config's position in SociatyDrawConfigs is the sector index
                        // used for the target angle.
                        var index =DataReader.SociatyDrawConfigs.IndexOf(DataReader.SociatyDrawConfigs.Find(a=>a.Name==data.Win5Str));
                        // For index 3 the angle is 720 + 90 + 15 = 825, which is two full turns
                        // plus the middle of the fourth sector.
                        var angle = 720 + index*30 + 15;//720度开始转 每个占30度
                        playRotaion(angle);
                    });
                }
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // Every opening refreshes the labels and slots and requests the winner list again from the
        // server.
        if (isShow)
        {
            initView();
            showGainRewadMenbers();
        }
    }

    /// <summary>
    /// Appends one winner line and keeps only the newest maxCount lines, so the eleventh add
    /// removes the first. It then rebuilds the label from scratch as newline-joined text, including
    /// a trailing newline.
    /// </summary>
    private void addTxt(string value)
    {
        winsStrArr.Add(value);
        if (winsStrArr.Count > maxCount)
        {
            winsStrArr.RemoveAt(0);
        }

        var str = string.Empty;
        foreach (var item in winsStrArr)
        {
            str = str + item + "\n";
        }
        winersLab.text = str;
        // Moves the scroll bar to its end after each rebuild.
        scrollBar.value = 1;
    }

    /// <summary>
    /// Fills the contribution and pool labels only when guild data exists, then rebuilds each prize
    /// slot from its draw config. An IconId above 10 uses a Guildrewar sprite numbered IconId minus
    /// 10, with Desc as its tip. Any other IconId has its RewardStr parsed, and the switch below
    /// picks the icon, tip and count by reward type.
    /// </summary>
    private void initView()
    {
        if (UIDataManager.Instance.sociatyConfig!=null)
        {
            mycotributionLab.text = UIDataManager.Instance.mSociatyMemberConfig.Contribution.ToString();
            totalCoin.text = UIDataManager.Instance.sociatyConfig.DrawCoin.ToString();
        }
        if (DataReader.SociatyDrawConfigs!=null)
        {
            for (int j = 0, jCnt = DataReader.SociatyDrawConfigs.Count; j < jCnt; j++)
            {
                var donationCfg = DataReader.SociatyDrawConfigs[j];
                var icon = prizes[j];
                var id = int.Parse(donationCfg.IconId);
                // For example, IconId 12 gives sprite Guildrewar2, a hidden marker and an empty
                // count label.
                if (id>10)
                {
                    biaoZhis[j].alpha =0;
                    var iconName = "Guildrewar" + (int.Parse(donationCfg.IconId) - 10);
                    icon.spriteName = iconName;
                    TipsManger.Instance.RegisterTips(tip[j],donationCfg.Desc,Vector3.zero,TipsManger.Layer.NORMAL);
                    labNum[j].text =string.Empty;
                }
                else
                {
                    reward = UIDataManager.Instance.GetRewardFromString(donationCfg.RewardStr);
                }
                // IconIds above 10 other than 15 match no case and keep what the branch above set.
                // IconId 15 passes through both: the branch above sets its sprite and tip, then
                // case 15 parses RewardStr itself, because the else branch was skipped, and
                // overwrites the icon and count with reward.SP.
                switch (int.Parse(donationCfg.IconId))
                {
                    case 1: //卡牌
                        // The card key holds a name and a quality separated by an ASCII or
                        // full-width comma, so a key such as Name,3 gives quality 3. Only the
                        // first entry of CardDic is shown.
                        var tArr = reward.CardDic.Keys.ToList()[0].Split(new[] {",", "，"}, StringSplitOptions.RemoveEmptyEntries);
                        biaoZhis[j].alpha =0;
                        var cardName = tArr[0];
                        var quality = Convert.ToInt32(tArr[1]);
                        var num = reward.CardDic.Values.ToList()[0];
                        // Also overwrites the public heroConfig field as a side effect of drawing
                        // this slot.
                        heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(cardName,quality);
                        if (heroConfig!=null)
                        {
                            TipsManger.Instance.RegisterTips(tip[j],heroConfig,new Vector3(0,0,0), TipsManger.Layer.NORMAL);
                            UITool.SetCardIcon(prizes[j],null, heroConfig.Name,quality);
                        }
                        labNum[j].text = "x" + num;
                        break;
                    case 2: //碎片
                         // Fragment slots (cases 2 and 4) show the suipian_icon marker over the
                         // icon; every other case hides the marker.
                         biaoZhis[j].alpha =1;
                         biaoZhis[j].spriteName = "suipian_icon";
                        var tArr2 = reward.FragDic.Keys.ToList()[0];
                        var num2 = reward.FragDic.Values.ToList()[0];
                        fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(tArr2);
                        if (fragmentConfig != null)
                        {
                            var cConfig = UIDataManager.Instance.GetHeroBaseConfigByName(fragmentConfig.CardsName);
                            TipsManger.Instance.RegisterTips(tip[j],fragmentConfig,new Vector3(0,0,0), TipsManger.Layer.NORMAL);
                            // The fragment's card is rebuilt as a hero whose level data matches
                            // the fragment's quality, so SetCardIcon draws the icon at that
                            // quality.
                            var newHero = cConfig.CardsToSimple().GetHeroConfigFromSimple(true);
                            newHero.LvData = cConfig.GetLvDataByQuality(fragmentConfig.Quality);
                            UITool.SetCardIcon(prizes[j],null,cConfig,newHero.LvData.Quality);
                        }
                        labNum[j].text = "x" + num2;
                        break;
                    case 3: //祝灵石
                        biaoZhis[j].alpha =0;
                        var tArr3 = reward.ZhuLingStoneList.Keys.ToList()[0];
                        var num3 = reward.ZhuLingStoneList.Values.ToList()[0];
                        var zhuLingConfig = UIDataManager.Instance.GetZhuLingConfig(tArr3);
                        if (zhuLingConfig != null)
                        {
                            TipsManger.Instance.RegisterTips(tip[j],zhuLingConfig,new Vector3(0,0,0), TipsManger.Layer.NORMAL);
                            UITool.SetZhuLingStoneIcon(prizes[j],null, zhuLingConfig._id);
                        }
                        labNum[j].text = "x" + num3;
                        break;
                    case 4: //装备碎片
                        biaoZhis[j].alpha =1;
                        biaoZhis[j].spriteName = "suipian_icon";
                        var tArr4 = reward.EquipFragDic.Keys.ToList()[0];
                        var num4 = reward.EquipFragDic.Values.ToList()[0];
                        var equipCfg = DataReader.GetEquipByName(tArr4);
                        if (equipCfg != null)
                        {
                            TipsManger.Instance.RegisterTips(tip[j],equipCfg,new Vector3(0,0,0), TipsManger.Layer.NORMAL);
                            UITool.SetCardIcon(prizes[j], equipCfg.Name);
                        }
                        labNum[j].text = "x" + num4;
                        break;
                    case 5: //行动点
                        biaoZhis[j].alpha =0;
                        // Plain item rewards set the icon by sprite name together with the slot
                        // background, and show the matching amount from the parsed reward.
                        UITool.SetItemIcon(icon, "tili", spritebg[j]);
                        labNum[j].text = "x" + reward.Fatigue;
                        break;
                    case 6: //胜点
                         biaoZhis[j].alpha =0;
                        UITool.SetItemIcon(icon, "shengdian", spritebg[j]);
                        labNum[j].text = "x" + reward.WinCount;
                        break;
                    case 7: //历练笔
                         biaoZhis[j].alpha =0;
                        UITool.SetItemIcon(icon, "lilianbi", spritebg[j]);
                        labNum[j].text = "x" + reward.LiLian;
                        break;
                    case 8: //元宝
                         biaoZhis[j].alpha =0;
                        UITool.SetItemIcon(icon, "gold", spritebg[j]);
                        labNum[j].text = "x" + reward.Diamond;
                        break;
                    case 9: //金币
                         biaoZhis[j].alpha =0;
                         UITool.SetItemIcon(icon, "coin1", spritebg[j]);
                        labNum[j].text = "x" + reward.Coin;
                        break;
                    case 15: //天赋点
                        reward = UIDataManager.Instance.GetRewardFromString(donationCfg.RewardStr);
                        biaoZhis[j].alpha =0;
                        UITool.SetItemIcon(icon, "tianfudian", spritebg[j]);
                        labNum[j].text = "x" + reward.SP;
                        break;
                    case 10: //装备
                        biaoZhis[j].alpha =0;
                        var tArr5 = reward.EquipDic.Keys.ToList()[0];
                        var num5 = reward.EquipDic.Values.ToList()[0];
                        var equipCfg2 = DataReader.GetEquipByName(tArr5);
                        if (equipCfg2 != null)
                        {
                            TipsManger.Instance.RegisterTips(tip[j],equipCfg2,new Vector3(0,0,0), TipsManger.Layer.NORMAL);
                            UITool.SetCardIcon(prizes[j], equipCfg2.Name);
                        }
                        labNum[j].text = "x" + num5;

                        break;
                }

                // Runs after the switch, so the frame sprite is set from IcoType for every IconId,
                // including those no case handles.
                spritebg[j].spriteName = "kuang" + donationCfg.IcoType;
            }
        }
    }

   
    /// <summary>
    /// Spin state: curAngel is the next tween target, aimAngle is the angle still to turn, and
    /// isEndMove stops the chain of tweens.
    /// </summary>
    private float curAngel;
    private float aimAngle;
    private bool isEndMove ;
    /// <summary>
    /// Resets the pointer to zero rotation and hands the whole angle to moveOnComplete. That method
    /// then turns the pointer in half-turn steps, chaining itself as each tween's onComplete.
    /// </summary>
    void playRotaion(float angle)
    {
        zhizhen.transform.localRotation=Quaternion.Euler(new Vector3(0,0,0));
        isEndMove = false;
        curAngel = 0;
        aimAngle = angle;
        moveOnComplete();
    }
    /// <summary>
    /// Step size of each tween in degrees; every step lasts 0.5 seconds.
    /// </summary>
    float Perangel =180;
    /// <summary>
    /// Each call moves the target on by 180 and lowers the remainder until less than 180 is left.
    /// That last step sets the target to minus the remainder, ends the chain, refreshes the winners
    /// and clears IsSend. For 825 the targets are 180, 360, 180, 360 and then -105, which is five
    /// tweens in all.
    /// </summary>
    private void moveOnComplete()
    {
        if(isEndMove)return;
        if(aimAngle<Perangel)
        {
            isEndMove = true;
            curAngel-=aimAngle;
            showGainRewadMenbers();
            IsSend =false;
        }else
        {
            curAngel +=Perangel;
            aimAngle -=Perangel;
        }
        Log.Cly("curAngel:"+curAngel, string.Empty);
        LeanTween.rotateZ(zhizhen,curAngel,0.5f).onComplete = moveOnComplete;
        // Once a tween to 360 has been issued, the target wraps back to 0, so curAngel stays
        // within one turn for the next step.
        if(curAngel == Perangel*2)
            curAngel =0;
        
    
    }

    /// <summary>
    /// Asks the server for the latest draw list and shows MaxItemRole, or nothing when it is null.
    /// A null DrawShowStr blanks the label but leaves winsStrArr as it was; otherwise the lines are
    /// replaced through addTxt, so only the last maxCount remain.
    /// </summary>
    private void showGainRewadMenbers()
    {
        Cmds1.GetSociatyDrawList(data =>
        {
            LastWinnerLab.text = data.MaxItemRole != null ? data.MaxItemRole : string.Empty;
            if (data.DrawShowStr == null)
            {
                winersLab.text = string.Empty;
                return;
            }
            // Clearing first stops earlier lines from mixing with the new list.
            winsStrArr.Clear();
            foreach (var add in data.DrawShowStr)
            {
                addTxt(add);
            }
        });


    }
}
