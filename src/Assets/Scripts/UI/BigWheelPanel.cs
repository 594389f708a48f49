//*********************
//幸运转盘
//**********************
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class BigWheelPanel : BasePanel
{
    /// <summary>
    /// Upper bound on winner lines kept in winsStrArr; addTxt drops the oldest line once the count
    /// exceeds it.
    /// </summary>
    private int maxCount = 10;
    private List<string> winsStrArr = new List<string>();
    /// <summary>
    /// True while a new spin may start. setBtnOnClocked sets it false after starting the rotation,
    /// and RotaionEnd or moveOnComplete set it true again.
    /// </summary>
    private bool showBool = true;
    /// <summary>
    /// Speed, curAngel, aimAngle and isEndMove are the state of the stepped LeanTween rotation in
    /// moveOnComplete.
    /// </summary>
    private float Speed = 0.1f;

    public StringDelegate onClickBtn;

    public GameObject closeBtn;
    private GameObject oneBtn;
    private GameObject fiveBtn;
    private GameObject pointer;
    private UILabel winersLab;
    private UILabel labelTime;
    private UILabel oneLab;
    private UILabel fiveLab;
    private UIScrollBar scrollBar;         //滚动条
    private UILabel luckyNum;
    private List<UISprite> prizes;
    private List<UISprite> biaoZhis;
    private List<UILabel> labNum;
    private List<UISprite> spriteBg;
    private List<GameObject> tip;  //提示
    private List<RewardConfig> dateSo;
    private MyRotation myRotation;
    private FragmentConfig fragmentConfig;
    private RewardForShow reward;
    public HeroConfig heroConfig;

    public string showTips;
    private float curAngel;
    private float aimAngle;
    private bool isEndMove;
    /// <summary>
    /// Call counter used by checkedGet to decide when to refresh the winners list.
    /// </summary>
    private int cueTime;

    public BigWheelPanel(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        oneBtn = mTrans.Find("Sprite_Bg/Button_One").gameObject;
        fiveBtn = mTrans.Find("Sprite_Bg/Button_Five").gameObject;
        pointer = mTrans.Find("Sprite_Bg/Pointer").gameObject;
        myRotation = pointer.GetComponent<MyRotation>();
        // When the pointer's tween finishes, RotaionEnd refreshes the winners list and unlocks the
        // spin buttons.
        myRotation.onFinished = RotaionEnd;
        winersLab = mTrans.Find("Sprite_Bg/panel/Label").GetComponent<UILabel>();
        oneLab = mTrans.Find("Sprite_Bg/Sprite1/SpriteOne/Label").GetComponent<UILabel>();
        fiveLab = mTrans.Find("Sprite_Bg/Sprite1/SpriteFive/Label").GetComponent<UILabel>();
        luckyNum = mTrans.Find("Sprite_Bg/LuckyNum").GetComponent<UILabel>();
        labelTime = mTrans.Find("Sprite_Bg/LabelTime").GetComponent<UILabel>();
        scrollBar = mTrans.Find("Sprite_Bg/ScrollBar").GetComponent<UIScrollBar>();

        prizes = new List<UISprite>();
        biaoZhis = new List<UISprite>();
        labNum = new List<UILabel>();
        spriteBg = new List<UISprite>();
        tip = new List<GameObject>();
        // Builds twelve wheel slots: child suffixes 1..12 map to list indexes 0..11. prizes and
        // tip both reference the same Icon object, one as sprite and one as the GameObject for
        // tooltips.
        for (int i = 1; i < 13; i++)
        {
            prizes.Add(mTrans.Find("Sprite_Bg/Item/Icon" + i).GetComponent<UISprite>());
            biaoZhis.Add(mTrans.Find("Sprite_Bg/Item/Sprite" + i).GetComponent<UISprite>());
            labNum.Add(mTrans.Find("Sprite_Bg/Item/Label" + i).GetComponent<UILabel>());
            spriteBg.Add(mTrans.Find("Sprite_Bg/Item/sprriteBg" + i).GetComponent<UISprite>());
            tip.Add(mTrans.Find("Sprite_Bg/Item/Icon" + i).gameObject);
        }
    }

    protected override void AddEvent()
    {
        // The close button is forwarded by name to the mediator through onClickBtn, while the two
        // spin buttons are handled inside the panel.
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(oneBtn).onClick = OnClicked;
        MouseClickEvent.Get(fiveBtn).onClick = OnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_One":
                // Both buttons share this check, so a click during a spin only shows a message.
                if (showBool == true)
                {
                    this.setBtnOnClocked(1);
                }
                else
                {
                    UITool.ShowFloatMsg(Localization.Get("转盘正在运转"), 2);
                }
                break;

            case "Button_Five":
                if (showBool == true)
                {
                    this.setBtnOnClocked(5);
                }
                else
                {
                    UITool.ShowFloatMsg(Localization.Get("转盘正在运转"), 2);
                }
                break;
        }
    }

    private void setBtnOnClocked(int num)
    {
        // The cost is the one-spin price times the spin count. For example, with Price 10 the
        // five-spin button needs at least 50.
        if (UIDataManager.Instance.role.RoleInfo.ConsumeDiamond < DataReader.tTurntableBacks.Price * num)
        {
            UITool.ShowFloatMsg(Localization.Get("幸运值不足"), 2);
        }
        else
        {
            // The loading indicator stays up until the server callback below hides it.
            UITool.ShowLoading(true, true, string.Empty);
            Cmds1.HandleGetTurntableResult(num, (List<RewardConfig> data) =>
            {
                UITool.ShowLoading(false, true, string.Empty);
                int currentLuckyNum = UIDataManager.Instance.role.RoleInfo.ConsumeDiamond;
                // The local lucky value is reduced by the same Price*num only after the server
                // returns the results.
                UIDataManager.Instance.role.RoleInfo.ConsumeDiamond = currentLuckyNum - DataReader.tTurntableBacks.Price * num;
                int luckNum = UIDataManager.Instance.role.RoleInfo.ConsumeDiamond;
                luckyNum.text = Localization.Get("幸运值:") + luckNum;
                foreach (RewardConfig rewardData in data)
                {
                    // Each returned reward is added to the player's data before the view is
                    // rebuilt.
                    UIDataManager.Instance.AddRewardData(rewardData, false, true);
                }
                // 按时间排序
                dateSo = new List<RewardConfig>();
                // After sorting by Time, dateSo[0] is the earliest reward, and it alone decides
                // where the pointer stops.
                dateSo = data.OrderBy(s => s.Time).ToList();

                initView();



                // Finds the wheel slot whose Name matches the first reward's Win5Str. The slot
                // index is 0-based, matching the prizes list.
                int index = DataReader.tTurntableBacks.TurntableList.FindIndex(a => a.Name == dateSo[0].Win5Str);
                // Twelve slots of 30 degrees each cover 360. For index 5: -150 - 10 - (5 % 4 * 3)
                // = -163.
                float agePlus = (-index * 30 - 10 - (index % 4 * 3));
                playRotaion(agePlus);
                // The spin buttons are locked only after the rotation has started, and RotaionEnd
                // unlocks them.
                showBool = false;
            }, null);
        }
    }
    
    /// <summary>
    /// Every time the panel is shown, the slots are rebuilt, checkedGet's counter advances, and the
    /// winners list is requested again.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            initView();
            checkedGet();
            showGainRewadMenbers();
        }
    }

    /// <summary>
    /// The text uses NGUI colour tags ([rrggbb] ... [-]). Only the player's own nick gets an extra
    /// colour tag.
    /// </summary>
    private void addTxt(string roleName, string value)
    {
        string txt;

        if (UIDataManager.Instance.role.Nick == roleName)
        {
            //自己蓝色
            txt = "[3399ff]" + roleName + "[-][fff3b5] " + Localization.Get("抽奖得到") + " [-][64ff00]" + value + "[-]";
        }
        else
        {
            //别人白色
            txt = roleName + "[fff3b5] " + Localization.Get("抽奖得到") + " [-][64ff00]" + value + "[-]";
        }

        winsStrArr.Add(txt);
        // Keeps a rolling window. When the eleventh line arrives with maxCount 10, the oldest is
        // removed.
        if (winsStrArr.Count > maxCount)
        {
            winsStrArr.RemoveAt(0);
        }

        // The whole label is rebuilt from the list each time, with a newline after every entry,
        // including the last.
        string str = string.Empty;
        foreach (var item in winsStrArr)
        {
            str += item + "\n";
        }
        // Resets the scroll bar to value 1 whenever the text is rewritten.
        scrollBar.value = 1;
        winersLab.text = str;
    }

    /// <summary>
    /// Writes the lucky value and the one-spin and five-spin prices, then fills each slot from
    /// DataReader.tTurntableBacks.TurntableList, using the slot's style to choose how to read its
    /// reward.
    /// </summary>
    private void initView()
    {
        luckyNum.text = Localization.Get("幸运值:") + UIDataManager.Instance.role.RoleInfo.ConsumeDiamond.ToString();
        if (DataReader.tTurntableBacks != null)
        {
            oneLab.text = DataReader.tTurntableBacks.Price.ToString();
            fiveLab.text = (DataReader.tTurntableBacks.Price * 5).ToString();
        }

        if (DataReader.tTurntableBacks != null && DataReader.tTurntableBacks.TurntableList != null)
        {
            // Slot i uses index i of the twelve-entry UI lists, so TurntableList must not hold
            // more than twelve entries.
            for (int i = 0, count = DataReader.tTurntableBacks.TurntableList.Count; i < count; i++)
            {
                TurntableConfig dataSo = DataReader.tTurntableBacks.TurntableList[i];

                // This is overwritten on every pass, so the label ends up showing the last entry's
                // OpenTime and EndTime.
                labelTime.text = Localization.Get("剩余时间:") + "[ff00ff]" + dataSo.OpenTime + "[-]-[ff00ff]" + dataSo.EndTime + "[-]";
                // The frame sprite name is IsShow plus one; for example, IsShow 0 selects
                // "kuang1".
                int spriteNum = dataSo.IsShow + 1;
                spriteBg[i].spriteName = "kuang" + spriteNum;
                UISprite sprite = prizes[i];
                // reward is a field reused for every slot. Each case reads only the first key and
                // value of the dictionary its style uses.
                reward = UIDataManager.Instance.GetRewardFromString(dataSo.ItemDesc);

                switch (dataSo.style)
                {
                    case EnumTurntables.HERO:
                        // The hero key holds a name and a quality separated by an ASCII or
                        // full-width comma. For example, "Name,3" gives name "Name" and quality 3.
                        string[] strings = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
                        // biaoZhis is the slot's marker sprite. It is hidden (alpha 0) for every
                        // style except the two fragment styles, which show it as "suipian_icon".
                        biaoZhis[i].alpha = 0;
                        string HeroName = strings[0];
                        int quality = System.Convert.ToInt32(strings[1]);
                        int num = reward.CardDic.Values.ToList()[0];
                        heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(HeroName, quality);
                        if (heroConfig != null)
                        {
                            TipsManger.Instance.RegisterTips(tip[i], heroConfig, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                            UITool.SetCardIcon(prizes[i], null, heroConfig.Name, quality);
                        }
                        labNum[i].text = "x" + num;
                        break;

                    case EnumTurntables.FRAGMENT:
                        biaoZhis[i].alpha = 1;
                        biaoZhis[i].spriteName = "suipian_icon";
                        string fragmentName = reward.FragDic.Keys.ToList()[0];
                        int number = reward.FragDic.Values.ToList()[0];
                        fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(fragmentName);
                        if (fragmentConfig != null)
                        {
                            var card = UIDataManager.Instance.GetHeroBaseConfigByName(fragmentConfig.CardsName);
                            TipsManger.Instance.RegisterTips(tip[i], fragmentConfig, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                            // The card's simple form is turned back into a HeroConfig so its
                            // LvData can be set to the fragment's quality, and that quality is
                            // used for the icon.
                            var cardHeroConfig = card.CardsToSimple().GetHeroConfigFromSimple();
                            cardHeroConfig.LvData = card.GetLvDataByQuality(fragmentConfig.Quality);
                            UITool.SetCardIcon(prizes[i], null, card, cardHeroConfig.LvData.Quality);
                        }
                        labNum[i].text = "x" + number;
                        break;

                    case EnumTurntables.RUNE:
                        biaoZhis[i].alpha = 0;
                        string zhuLingName = reward.ZhuLingStoneList.Keys.ToList()[0];
                        int zhuLingNum = reward.ZhuLingStoneList.Values.ToList()[0];
                        ZhuLingStoneConfig zhuLingStoneConfig = UIDataManager.Instance.GetZhuLingConfig(zhuLingName);

                        if (zhuLingStoneConfig != null)
                        {
                            TipsManger.Instance.RegisterTips(tip[i], zhuLingStoneConfig, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                            UITool.SetZhuLingStoneIcon(prizes[i], null, zhuLingStoneConfig._id);
                        }
                        labNum[i].text = "x" + zhuLingNum;
                        break;

                    case EnumTurntables.EQUIPFRAGMENT:
                        biaoZhis[i].alpha = 1;
                        biaoZhis[i].spriteName = "suipian_icon";
                        string name = reward.EquipFragDic.Keys.ToList()[0];
                        int equipFragCount = reward.EquipFragDic.Values.ToList()[0];
                        EquipmentConfig configFragment = DataReader.GetEquipByName(name);
                        if (configFragment != null)
                        {
                            TipsManger.Instance.RegisterTips(tip[i], configFragment, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                            UITool.SetCardIcon(prizes[i], configFragment.Name);
                        }
                        labNum[i].text = "x" + equipFragCount;
                        break;

                    case EnumTurntables.TL:
                        biaoZhis[i].alpha = 0;
                        UITool.SetItemIcon(sprite, "tili", spriteBg[i]);
                        labNum[i].text = "x" + reward.Fatigue;
                        break;

                    case EnumTurntables.CJ:
                        biaoZhis[i].alpha = 0;
                        UITool.SetItemIcon(sprite, "shengdian", spriteBg[i]);
                        labNum[i].text = "x" + reward.WinCount;
                        break;

                    case EnumTurntables.EXP:
                        biaoZhis[i].alpha = 0;
                        UITool.SetItemIcon(sprite, "lilianbi", spriteBg[i]);
                        labNum[i].text = "x" + reward.LiLian;
                        break;

                    case EnumTurntables.Diamond:
                        biaoZhis[i].alpha = 0;
                        UITool.SetItemIcon(sprite, "gold", spriteBg[i]);
                        labNum[i].text = "x" + reward.Diamond;
                        break;

                    case EnumTurntables.Coin:
                        biaoZhis[i].alpha = 0;
                        UITool.SetItemIcon(sprite, "coin1", spriteBg[i]);
                        labNum[i].text = "x" + reward.Coin;
                        break;

                    // A chest slot reads no amount from reward and always shows "x1".
                    case EnumTurntables.Chest:
                        biaoZhis[i].alpha = 0;
                        UITool.SetItemIcon(sprite, "C401444", spriteBg[i]);
                        labNum[i].text = "x1";
                        break;

                    case EnumTurntables.SPIRIT:
                        biaoZhis[i].alpha = 0;
                        string EquipName = reward.EquipDic.Keys.ToList()[0];
                        int amount = reward.EquipDic.Values.ToList()[0];
                        EquipmentConfig eqiupConfig = DataReader.GetEquipByName(EquipName);
                        if (eqiupConfig != null)
                        {
                            TipsManger.Instance.RegisterTips(tip[i], eqiupConfig, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                            UITool.SetCardIcon(prizes[i], eqiupConfig.Name);
                        }
                        labNum[i].text = "x" + amount;
                        break;

                    case EnumTurntables.Point:
                        biaoZhis[i].alpha = 0;
                        UITool.SetItemIcon(sprite, "frdpoint", spriteBg[i]);
                        labNum[i].text = "x" + reward.Point;
                        break;

                    default:
                        break;
                }
            }

        }
    }

    /// <summary>
    /// The target is the slot angle minus seven full turns. With angle -163, to.z becomes -163 -
    /// 2520 = -2683, reached over 6 seconds.
    /// </summary>
    private void playRotaion(float angle)
    {
        myRotation.to = new Vector3(0, 0, angle - (360 * 7));
        myRotation.duration = 6;
        // ResetAddPlay starts the tween from the pointer's current angle, normalised to the 0..360
        // range.
        myRotation.ResetAddPlay();
    }

    /// <summary>
    /// Called through MyRotation.onFinished once the tween has played to its end.
    /// </summary>
    private void RotaionEnd()
    {
        
        showGainRewadMenbers();
        showBool = true;
    }

    /// <summary>
    /// Spins the pointer in steps through LeanTween, rechaining itself through onComplete. Each
    /// step adds 180 degrees and subtracts 180 from aimAngle, with faster tweens as fewer degrees
    /// remain. For example, aimAngle 600 steps at 0.6s (420 left), then 0.8s (240 left), then 1.2s
    /// (60 left). Then a final 1.5s move subtracts the remaining 60, and the next completion
    /// unlocks the buttons.
    /// </summary>
    private void moveOnComplete()
    {
        if (isEndMove == true)
        {
            showGainRewadMenbers();
            showBool = true;
            return;
        }

        if (aimAngle < 180)
        {
            isEndMove = true;
            curAngel = curAngel - aimAngle;
            Speed = 1.5f;
        }
        else if (aimAngle >= 180 && aimAngle < 270)
        {
            curAngel = curAngel + 180;
            aimAngle -= 180;
            Speed = 1.2f;
        }
        else if (aimAngle >= 270 && aimAngle < 540)
        {
            curAngel = curAngel + 180;
            aimAngle -= 180;
            Speed = 0.8f;
        }
        else if (aimAngle >= 540 && aimAngle < 720)
        {
            curAngel = curAngel + 180;
            aimAngle -= 180;
            Speed = 0.6f;
        }
        else
        {
            curAngel = curAngel + 180;
            aimAngle -= 180;
            Speed = 0.2f;
        }

        LeanTween.rotateZ(pointer, curAngel, Speed).onComplete = moveOnComplete;

        // Runs after the tween has already been started with the current value, so it only affects
        // the next step's base angle.
        if (curAngel == 360)
        {
            curAngel = 0;
        }
    }

    /// <summary>
    /// 获取转盘其他抽奖活动人的信息
    /// </summary>
    private void showGainRewadMenbers()
    {
        // A null result clears the label. Otherwise the list is emptied and rebuilt from the
        // server data, so the label shows at most the last maxCount entries received.
        Cmds1.HandleGetTurntableUserList((List<TurntableUserConfig> data) =>
        {
            if (data == null)
            {
                winersLab.text = string.Empty;
                return;
            }
            winsStrArr.Clear();
            foreach (var item in data)
            {
                addTxt(item.RoleName, item.TurntableName);
            }
        }, null);
    }

    /// <summary>
    /// 检验reward是否发生变化
    /// </summary>
    private void checkedGet()
    {
        // Counts Show calls. The counter climbs from 0 to 10, and the next call resets it to 0 and
        // asks for the winners list again.
        if (cueTime != 10)
        {
            cueTime += 1;
        }
        else
        {
            cueTime = 0;
            showGainRewadMenbers();
        }
    }
}
