/*
 * Drives the end-of-battle result panels: win, fail, level-up and PVP results, plus the treasure
 * chests that drop during a fight. Each panel has an Open method that activates its root object
 * and starts a coroutine that reveals labels, arrows and the exit button on fixed delays, and each
 * exit handler hands control back through GameManager.ExitFightScence. Battle results are read
 * from static DataSource fields and from UIDataManager role info, so they must be filled before a
 * panel opens. Awake publishes the component as the static Instance and wraps DropItemGO, so other
 * code can reach it before any panel is shown.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class newBattleWin : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened component; other scripts reach the panels through
    /// it.
    /// </summary>
    public static newBattleWin Instance;
    public  GameObject WinGameObject;
    public GameObject FailGameObject;
    public GameObject UpGradeGameObject;
    public GameObject PvpWinGameObject;
    public GameObject NewFunctionObject;
    public UIAtlas CardAtlas;//卡牌图集
    public UIAtlas EquipAtlas;//装备图集
    public UIAtlas OtherAtlas;
    public UISprite UispriteIcon;
    public GameObject ExitButton2;
    public Texture WinTexture;
    public Texture LoseTexture;
    public Texture PvpTexture;
    public Texture LvUpTexture;

    /// <summary>
    /// Fail-panel shortcut buttons; the array index selects the notification sent on click (0 to 3
    /// map to named views, any other index sends null).
    /// </summary>
    public GameObject[] Items;

    public UILabel FightValue;
    public GameManager GameManager;

    /// <summary>
    /// Star objects revealed one by one on a win; GoWin activates the first DataSource.Win_star of
    /// them.
    /// </summary>
    public GameObject[] Starts;

    public GameObject DropItemGO;
    public RewardSlotView DropItem;

    public UILabel CoinNum;
    public UILabel ExpNum;
    public UILabel LevelNum;
    public UISprite TweenExp;
    public GameObject ExitBotton;
    public GameObject WinTitle;
    public GameObject WinTitleBoss;

    public UILabel ClevelLabel;
    public UILabel TleveLabel;
    public UILabel CleaderLabel;
    public UILabel TleaderLabel;
    public UILabel TalentLabel;
	//信息
    public GameObject ExitButton3;
	public GameObject Arrow1;
	public GameObject Arrow2;
	
	public GameObject ExitButton5;
    [HideInInspector]
    public int Mrank = 0;
    [HideInInspector]
    public int Crank = 0;
    [HideInInspector]
    public int Trank = 0;
    [HideInInspector]
    public int Gold = 0;
    [HideInInspector]
    public int WinPoint = 0;
    public GameObject ExitButton4;
    public GameObject Arrow3;
    public UILabel CrankLabel;
    public UILabel TrankLabel;
    public UILabel MrankLabel;
    public UILabel GoldLabel;
    public UILabel WinPointlLabel;

	/// <summary>
	/// Copied from DataSource.LvUpCount in SetWinInfo; zero makes SetExpBar run a single fill,
	/// anything else the fill, reset and refill sequence.
	/// </summary>
	public int LvUpCount = 0;
    public GameObject[] Treasures;
    /// <summary>
    /// Index of the next Treasures slot DropTreasure fills; only ResetDropTreasure sets it back to
    /// zero.
    /// </summary>
    private int _treasuresNum = 0;
	//胜利
	[HideInInspector]
    public int Coin = 0;
    [HideInInspector]
    public double Curexp = 0;
    [HideInInspector]
    public int CurLevel = 0;
    [HideInInspector]
    public double GetExpValue = 0;
    [HideInInspector]
    public int Level = 0;
    [HideInInspector]
    public int Curleader = 0;
    [HideInInspector]
    public int Leader = 0;
    [HideInInspector]
    public double NeedExp = 0;
    [HideInInspector]
    public double NextNeedExp = 0;
    [HideInInspector]
    public bool BupGrade = false;
    /// <summary>
    /// Coin total shown instead of the enemy formation's coin when the mode is FIELD.
    /// </summary>
    public int StoreFengDiCoin = 0;

    private bool _bStopSound = false;

    /// <summary>
    /// Levels gained (Level minus CurLevel), written by TweenExpFunc and read by UpgradeTweenExp.
    /// </summary>
    public int _count1;
    /// <summary>
    /// Full-bar passes already played during a multi-level gain; UpgradeTweenExp increments it
    /// until it reaches _count1 - 1.
    /// </summary>
    public int _count2;
    /// <summary>
    /// Set to 1 when a fail-panel shortcut is clicked, before the UI level loads.
    /// </summary>
    public static int newBattleWinLab;
	//		结算
	void Awake()
	{
		Instance = this;
		// DropItem is built here rather than in the inspector, so SetItem depends on Awake having
		// run first.
		this.DropItem = new RewardSlotView(this.DropItemGO);
	}

	void Start() {
        // For English, swaps the localized words and the four title textures; other languages keep
        // the textures assigned in the scene.
        if (Localization.language == "English") {
            LandeliaBuildSetting.ChangeWords(this.gameObject);
            WinGameObject.transform.FindChild("Win").GetComponent<UITexture>().mainTexture = WinTexture;
            FailGameObject.transform.FindChild("Fail").GetComponent<UITexture>().mainTexture = LoseTexture;
            UpGradeGameObject.transform.FindChild("LevelUp").GetComponent<UITexture>().mainTexture = LvUpTexture;
            PvpWinGameObject.transform.FindChild("Most").GetComponent<UITexture>().mainTexture = PvpTexture;
        }
    }

	/// <summary>
	/// Runs alongside the Wait coroutine started by OpenWin: after one second the stars appear
	/// every 0.3 s, then the drop reward shows, and one second later the exit button appears.
	/// </summary>
	public IEnumerator GoWin()
    {
		UIEventListener.Get(ExitBotton).onClick = Exit;

        yield return new WaitForSeconds(1f);
        for(int i = 0;i<DataSource.Win_star;i++){
            Starts[i].SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }

        SetItem();

		yield return new WaitForSeconds(1f);

        ExitOn();
    }

    void SetItem()
    {
        // The slot is hidden first, so a reward left from an earlier battle is not shown when
        // there is no reward or the mode is EXPERIENCE.
        this.DropItem.Show(false);
        if(DataSource.RewardForShow == null) return;
		if(GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
		{
            return;
        }
        if(GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
        {
            // Endless mode clears the fragment dictionary on the shared reward before it is
            // displayed, so fragments are left out of the shown reward.
            DataSource.RewardForShow.FragDic = null;
        }
        this.DropItem.SetVO(DataSource.RewardForShow);
    }

    /// <summary>
    /// Configures the tip component on a reward item and binds its press handler; objects without a
    /// newBattleWinItem are left untouched.
    /// </summary>
    void SetItemsStuff(GameObject go, DataSource.DropFightCard.RewaedType type, HeroConfig myHeroConfig=null, ZhuLingStoneConfig zhuLingStoneConfig = null, EquipmentConfig equipment = null)
    {
        newBattleWinItem item = go.GetComponent<newBattleWinItem>();
        if (item != null)
        {
            item.Type = type;
            item.ShowTipsSetUp(type, myHeroConfig, zhuLingStoneConfig, equipment);
            UIEventListener.Get(go).onPress = item.ShowTipsGo;
        }
    }

    void SetCoinNum()
    {
		if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE) 
		{
			Coin = 0;
			return;
		}

        // Falls back to 0 when there is no current enemy formation; FIELD mode then overrides the
        // value with StoreFengDiCoin.
        Coin = (DataSource.CurrentEnemyZhen != null ? DataSource.CurrentEnemyZhen.Coin : 0);
        if (GameManager.GAMEMODE == GameManager.GameMODE.FIELD)
        {
            Coin = StoreFengDiCoin;
        }
        // Counts the label up from 0 to Coin over 0.8 s, truncating each tweened value to an int.
        LeanTween.value(this.gameObject, x =>
        {
            CoinNum.text = ((int)x).ToString();
        }, 0, Coin, 0.8f);
        
    }

    void SetExpNum()
    {
		GetExpValue = DataSource.GetExp;
		// FIELD and EXPERIENCE battles always display 0 experience, whatever DataSource.GetExp
		// holds.
		if (GameManager.GAMEMODE == GameManager.GameMODE.FIELD || GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE) 
		{
			GetExpValue = 0;
		}

        LeanTween.value(this.gameObject, x =>
        {
            ExpNum.text = ((int)x).ToString();
        }, 0, (float)GetExpValue, 0.8f);
    }

    void SetExpBar()
    {
        float curfillAmount = TweenExp.fillAmount;
        double nextfillAmount = 0;
        if (LvUpCount == 0)
        {
            curfillAmount = TweenExp.fillAmount;
            // Single level: adds the gain as a fraction of the current level's requirement, e.g.
            // fill 0.5, gain 200, LvExp 1000 gives 0.7.
            nextfillAmount = TweenExp.fillAmount + GetExpValue / UIDataManager.Instance.role.RoleInfo.LvExp;
            LeanTween.value(this.gameObject, ExpTween, curfillAmount, (float)nextfillAmount, 0.8f);
        }
        else
        {
            //升级，先经验条读满，再清除为0，再最后接着读满
            this.GameManager.NeedShengji = true;
            double tempuseexp = DataSource.UseExp;
            // The 0.8 s animation is split in proportion to the experience used for the level-up,
            // e.g. gain 400 with UseExp 100 spends 0.2 s filling to 1 and 0.6 s on the remaining
            // 300.
            float time = (float)(tempuseexp /GetExpValue * 0.8f);
            
            double remainExp = GetExpValue - tempuseexp;
            double remainTime = 0.8 - time;
            LeanTween.value(gameObject, (exp) => {
                TweenExp.fillAmount = exp;
            }, curfillAmount, 1, time).setOnComplete(() => {
                // On reaching full, the level label takes the new level and the bar restarts from
                // 0 toward remainExp divided by the new level's LvExp.
                LevelNum.text = DataSource.TempRoleInfo.Level.ToString();
                TweenExp.fillAmount = 0f;
                double LvExp = DataSource.TempRoleInfo.LvExp;
                double ratio = (float)remainExp / LvExp;
                LeanTween.value(gameObject, (exp) => {
                    TweenExp.fillAmount = exp;
                }, 0, (float)ratio, (float)remainTime);
            });
        }
    }

    /// <summary>
    /// Alternative bar animation based on Curexp, NeedExp and Level: with no level gained it tweens
    /// to (Curexp + GetExpValue) / NeedExp and then calls SetLevel; otherwise it fills to 1 and
    /// continues in UpgradeTweenExp. It also starts the looping bar sound.
    /// </summary>
    private void TweenExpFunc()
    {
        float curfillAmount = TweenExp.fillAmount;
        double nextfillAmount = (float)(Curexp + GetExpValue) / NeedExp;
        _count1 = Level - CurLevel;
        if(_count1 <= 0)
        {
            //无升级
            LeanTween.value(this.gameObject, ExpTween, curfillAmount, (float)nextfillAmount, 0.8f).setOnComplete(SetLevel);
        }
        else
        {
            //升级，先读满，再清除为0，再最后接着读满
            LeanTween.value(this.gameObject, ExpTween, curfillAmount, 1f, 0.8f).setOnComplete(UpgradeTweenExp);
        }
		StartCoroutine (ExpSound ());
    }

	/// <summary>
	/// Plays the bar sound, then waits one clip length (at least 0.1 s) before playing it again;
	/// the loop ends on the pass where _bStopSound is true, after that pass has played.
	/// </summary>
	IEnumerator ExpSound() {
		while (true) {
			AudioController.Play("经验条音效", AudioTool.soundVolume, 0f, 0f);

			if (_bStopSound) {
				break;
			}
			yield return new WaitForSeconds(AudioController.Play("经验条音效").clipLength > 0.1f ? AudioController.Play("经验条音效").clipLength : 0.1f);
		}
	}

    private void UpgradeTweenExp()
    {
        // With BupGrade false, one full bar is treated as the whole level-up, and the chain ends
        // in SetNextLevel.
        if(BupGrade == false)
        {
            //没出现连续两次升级
            SetNextLevel();
            return;
        }
        else
        {
            //出现连续升级
            if(_count2 < (_count1 -1))
            {
                _count2++;
                TweenExp.fillAmount = 0f;
                LeanTween.value(this.gameObject, ExpTween, 0f, 1f, 0.8f).setOnComplete(UpgradeTweenExp);
            }
            else
            {
                // Leftover experience over the next level's need, e.g. Curexp 50, gain 250,
                // NeedExp 100, _count1 2, NextNeedExp 200 gives (300 - 200) / 200 = 0.5.
                double nextfillAmount = (float)(GetExpValue + Curexp - NeedExp*(_count1)) / NextNeedExp;
                LeanTween.value(this.gameObject, ExpTween, 0f, (float)nextfillAmount, 0.8f).setOnComplete(SetNextLevel);
            }
        }
    }

    /// <summary>
    /// Shared LeanTween update callback that writes each tweened value to the bar.
    /// </summary>
    private void ExpTween(float value)
    {
        float fillValue = value;
        TweenExp.fillAmount = fillValue;
    }

    private void SetLevel()
    {
    }

    private void SetNextLevel()
    {
    }

    /// <summary>
    /// Resets the stars, exit button and bar when the panel object is disabled, so the next opening
    /// starts from a hidden state.
    /// </summary>
    void OnDisable()
    {
		Clear();
    }

  	void Clear() {
		foreach (GameObject go in Starts) 
		{
			go.SetActive(false);
		}
		ExitBotton.SetActive(false);
		// Restores the bar to Curexp / NeedExp; SetWinInfo overwrites this right afterwards with
		// the role's own ratio.
		TweenExp.fillAmount = (float)(Curexp / NeedExp);
	}

  	void Exit(GameObject go = null) {
		this.GameManager.ExitFightScence(true);
	}

  	void ExitOn() {
		ExitBotton.SetActive(true);
	}

    /// <summary>
    /// Prepares the win panel before OpenWin: the labels start at 0 and the bar shows the role's
    /// current Exp / LvExp, which SetExpBar then animates from.
    /// </summary>
    public void SetWinInfo()
    {
        Clear();
        LvUpCount = DataSource.LvUpCount;
        CoinNum.text = "0";
        ExpNum.text = "0";
        LevelNum.text = UIDataManager.Instance.role.RoleInfo.Level.ToString();

        double exp = UIDataManager.Instance.role.RoleInfo.Exp;
        var lvExp = UIDataManager.Instance.role.RoleInfo.LvExp;
        this.TweenExp.fillAmount = (float)(exp / lvExp);
    }

    public void OpenWin(bool bShowBoss = false)
    {
        // Unity's overloaded null check is true once this component's object is destroyed, so
        // nothing opens in that case.
        if(base.gameObject == null)
        {
            return;
        }
        WinGameObject.SetActive(true);
        WinTitle.SetActive(!bShowBoss);
        WinTitleBoss.SetActive(bShowBoss);
        // The counters and the bar start after one second, at about the time GoWin starts
        // revealing stars.
        StartCoroutine(Wait(() =>
        {
            SetCoinNum();
            SetExpNum();
            SetExpBar();
        }));
		StartCoroutine(GoWin());
    }

    IEnumerator Wait(Action go)
    {
        yield return new WaitForSeconds(1f);
        if (go != null)
        {
            go();
        }
    }
    /*-------------------------------------------------------------------------------*/
    //                             失败结算面板

    public void OpenFail()
    {
        FailGameObject.SetActive(true);
        StartCoroutine(GoFail());
    }

    public void CloseWin()
    {
        if(WinGameObject != null)
            WinGameObject.SetActive(false);
    }
    public void CloseFail()
    {
        if(FailGameObject != null)
            FailGameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the shortcut buttons and writes the fight value, binds the exit, shows the shortcuts
    /// after one second and the exit button one second later.
    /// </summary>
    IEnumerator GoFail()
    {
        ClearFail();
        ShowNum();

		UIEventListener.Get(ExitButton2).onClick = Exit2;
        yield return new WaitForSeconds(1f);

        SetItemDelegate();

        yield return new WaitForSeconds(1f);
        ExitOn2();
    }

    void ClearFail()
    {
        foreach (GameObject go in Items) {
			go.SetActive(false);
		}
    }

    void SetItemDelegate()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].SetActive(true);
            // Copies the loop index so that each click handler captures its own value rather than
            // the shared loop variable.
            int a = i;
            UIEventListener.Get(Items[i].gameObject).onClick = delegate (GameObject go) {
                SceneControl.Instance.openLastView = false;
                newBattleWinLab = 1;
                // The notification for the chosen view is sent only after the UI level finishes
                // loading.
                SceneControl.Instance.LoadUILevel(delegate () {
                    PureMVC.Patterns.Facade.Instance.SendNotification(NotifyDefCallBack(a));
                });
            };
						
        }
    }

    string NotifyDefCallBack(int num)
    {
        switch (num)
        {
            case 0:
                return "OPEN_CHARACTAR";
            case 1:
                return "OPEN_STORE";
            case 2:
                return "OPEN_NEWVALENT";
            case 3:
                return "OPEN_NOTELING_VIEW";
            default:
                return null;
        }
    }

 	void ExitOn2() {
		ExitButton2.SetActive(true);
	}

	void Exit2(GameObject go) {
		ExitButton2.SetActive(false);

        FailGameObject.SetActive(false);

		this.GameManager.ExitFightScence(false);
	}

    void ShowNum()
    {
        FightValue.text = CountFightPoint().ToString();
    }

    /// <summary>
    /// Sums each player hero's FightValue, truncated to int one hero at a time; an empty hero list
    /// gives 0.
    /// </summary>
    int CountFightPoint()
    {
        List<HeroManager> listPlayerHero = this.GameManager.GameSetup.AllPlayerHeros;
        var num = listPlayerHero.Sum(x => (int)x.RoleData.FightValue);
        return num;
    }

    /*-------------------------------------------------------------------------------*/
    //                             升级结算面板

    public void OpenUpGrade()
    {
        UpGradeGameObject.SetActive(true);
        // Sends the level-up notification as soon as the panel opens, before any of its labels are
        // revealed.
        PureMVC.Patterns.Facade.Instance.SendNotification("LEVEL_UP");
        StartCoroutine(GoUpgrade());
    }

    /// <summary>
    /// Shows the old values right away, the arrows after 0.8 s, the new level and leadership 0.5 s
    /// later, and the talent label with the exit button after another 0.5 s.
    /// </summary>
    IEnumerator GoUpgrade()
    {
        ClearUpGrade();

        UIEventListener.Get(ExitButton3).onClick = Exit3;
        SetUpGradeNum();
        yield return new WaitForSeconds(0.8f);
        Arrow1.SetActive(true);
        Arrow2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TleveLabel.gameObject.SetActive(true);
        TleaderLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TalentLabel.gameObject.SetActive(true);
        ExitButton3.SetActive(true);
    }

	void Exit3(GameObject go) {
        UpGradeGameObject.SetActive(false);
        int num = 0;

        // Looks for a level-type limit whose target equals the role's new level; the first match
        // in dictionary order shows the new-function panel, and exiting the battle then waits for
        // Exit5.
        foreach (LimitConfig config in DataReader.RoleLimConfigDic.Values)
        {
            if (config.LimitType == LimitEum.Level && UIDataManager.Instance.role.RoleInfo.Level == config.TargetCount)
            {
                num = 1;
                NewFunctionObject.SetActive(true);
                // The icon sprite name is "NewFunction" followed by the config's IconId.
                UispriteIcon.spriteName = "NewFunction" + config.IconId;
                UIEventListener.Get(ExitButton5).onClick = Exit5;
                
                break;
            }
        }

        // No feature unlocked at this level, so the battle is left at once.
        if (num == 0)
        {
            ExitButton3.SetActive(false);
            num = 0;
           this.GameManager.ExitFightScence(false);
        }

		
	}

    void Exit5(GameObject go)
    {
        NewFunctionObject.SetActive(false);
        UpGradeGameObject.SetActive(false);
        this.GameManager.ExitFightScence(false);
    }

    void SetUpGradeNum()
    {
        ClevelLabel.text = "Lv." + CurLevel;
        TleveLabel.text = "Lv." + DataSource.TempRoleInfo.Level;
        CleaderLabel.text = Curleader.ToString();
        TleaderLabel.text = DataSource.TempRoleInfo.Leadership.ToString();
    }

    void ClearUpGrade()
    {
        ExitButton3.SetActive(false);
        Arrow1.SetActive(false);
        Arrow2.SetActive(false);
        TleveLabel.gameObject.SetActive(false);
        TleaderLabel.gameObject.SetActive(false);
        TalentLabel.gameObject.SetActive(false);
    }

    /*-------------------------------------------------------------------------------*/
    //                             PVP结算面板

    public void OpenPvpWin(int crank, int trank, int mrank, int winpoint, int gold)
    {
        Crank = crank;
        Trank = trank;
        Mrank = mrank;
        WinPoint = winpoint;
        Gold = gold;
        PvpWinGameObject.SetActive(true);
        StartCoroutine(GoPvpWin());
    }

    IEnumerator GoPvpWin()
    {
        ClearPvpWin();

        UIEventListener.Get(ExitButton4).onClick = Exit4;
        SetUpPvpNum();
        
        MrankLabel.gameObject.SetActive(true);
	    yield return new WaitForSeconds(0.8f);
	    GoldLabel.gameObject.SetActive(true);
        // Gold and win points count up together over 0.8 s while the rank labels continue
        // appearing on their own delays.
        LeanTween.value(this.gameObject, x =>
        {
            GoldLabel.text = ((int)x).ToString();
        }, 0, Gold, 0.8f);
	    WinPointlLabel.gameObject.SetActive(true);
        LeanTween.value(this.gameObject, x =>
        {
            WinPointlLabel.text = ((int)x).ToString();
        }, 0, WinPoint, 0.8f);
        CrankLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        Arrow3.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TrankLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        ExitButton4.SetActive(true);
    }
	void Exit4(GameObject go) {
		ExitButton4.SetActive(false);

        PvpWinGameObject.SetActive(false);

		this.GameManager.ExitFightScence(false);
	}

    void SetUpPvpNum()
    {
       	CrankLabel.text = Crank.ToString();
       	MrankLabel.text = Mrank.ToString();
       	TrankLabel.text = Trank.ToString();
    }

    void ClearPvpWin()
    {
        CrankLabel.gameObject.SetActive(false);
       	TrankLabel.gameObject.SetActive(false);
       	MrankLabel.gameObject.SetActive(false);
       	GoldLabel.gameObject.SetActive(false);
       	WinPointlLabel.gameObject.SetActive(false);

        ExitButton4.SetActive(false);
        Arrow3.SetActive(false);
    }

    /// <summary>
    /// Fills the next treasure slot from DataSource.DropFightCards at the same index and animates
    /// it from the hero's position; at most six slots are used per battle, and never more than
    /// there are drop cards.
    /// </summary>
    public void DropTreasure(HeroManager hero)
    {
        if (_treasuresNum > 5) return;
        if (_treasuresNum >= DataSource.DropFightCards.Count) return;
		Treasure t = Treasures[_treasuresNum].GetComponent<Treasure>();
        DataSource.DropFightCard dfc = DataSource.DropFightCards[_treasuresNum];
		switch (dfc.Type)
		{
			case DataSource.DropFightCard.RewaedType.Frag:
                // For a first card name at MinQuality 4, the last character of strName is replaced
                // with "3"; strName must be non-empty for Substring here.
                if (Config.GetIsFirstCardName(dfc.MyHeroConfig.Name) && dfc.MyHeroConfig.MinQuality == 4)
                {
                    string tempName = dfc.strName.Substring(0, dfc.strName.Length - 1);
                    dfc.strName = tempName + "3";
                }
                t.SetItem(dfc.strName, true, false, kBattleRewardIcon.KShard, dfc.count, dfc.MyHeroConfig.BaseData.ShowValue);
				break;
			case DataSource.DropFightCard.RewaedType.Soul:
				t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KOthers, dfc.count);
				break;
			case DataSource.DropFightCard.RewaedType.Card:
                if (Config.GetIsFirstCardName(dfc.MyHeroConfig.Name) && dfc.MyHeroConfig.MinQuality == 4)
                {
                    string tempName = dfc.strName.Substring(0, dfc.strName.Length - 1);
                    dfc.strName = tempName + "3";
                }
                t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KShard, dfc.count, dfc.MyHeroConfig.BaseData.ShowValue);
				break;
			case DataSource.DropFightCard.RewaedType.LiLianbi:
				t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KOthers, dfc.count);
				break;
            case DataSource.DropFightCard.RewaedType.TalentPoint:
				// TalentPoint and Diamond display Singlecount, while the other reward types
				// display count.
				t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KOthers, dfc.Singlecount);
				break;
            case DataSource.DropFightCard.RewaedType.TalentBook:
				t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KOthers, dfc.count);
				break;
            case DataSource.DropFightCard.RewaedType.Diamond:
				t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KOthers, dfc.Singlecount);
				break;
            case DataSource.DropFightCard.RewaedType.Equip:
				// Equipment quality is passed as EquipmentQuality - 1, so a quality of 1 is sent
				// as 0.
				t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KEquip, dfc.count, dfc.MyEquipmentConfig.EquipmentQuality - 1);
				break;
            case DataSource.DropFightCard.RewaedType.EquipFrag:
                t.SetItem(dfc.strName, true, false, kBattleRewardIcon.KEquip, dfc.count, dfc.MyEquipmentConfig.EquipmentQuality - 1);
				break;
            case DataSource.DropFightCard.RewaedType.Shas:
                t.SetItem(dfc.strName, false, false, kBattleRewardIcon.KOthers, dfc.count);
				break;
        }
        t.GoAni(hero.Transform.position);

        // Marks the slot as filled so that AutoOpen and MustAutoOpen will open it, and flags that
        // a chest is waiting to be opened.
        t.BSet = true;
        DataSource.BWaitToOpenTreasure = true;
        _treasuresNum++;
    }

    public void ResetDropTreasure()
    {
        _treasuresNum = 0;
    }

    /// <summary>
    /// Opens every filled but unopened chest in one pass; the wait flag is cleared only if at least
    /// one chest was opened.
    /// </summary>
    public void AutoOpen()
    {
        for (int i = 0; i < Treasures.Length; i++)
        {
            Treasure t = Treasures[i].GetComponent<Treasure>();
            if (t.BSet && !t.BOpen)
            {
                t.AutoOpen();
                DataSource.BWaitToOpenTreasure = false;
            }
        }
    }

    public IEnumerator AutoOpenDalay(float timer)
    {
        yield return new WaitForSeconds(timer);
        AutoOpen();
    }
	/// <summary>
	/// After one second opens one pending chest per 0.2 s step until none remain, then clears the
	/// wait flag; with no pending chests it finishes on the first check.
	/// </summary>
	public IEnumerator MustAutoOpen()
    {
		yield return new WaitForSeconds(1f);
        bool ballopen = true;
        while(true)
        {
            ballopen = true;
            for (int i = 0; i < Treasures.Length; i++)
            {
				if (!Treasures[i].GetComponent<Treasure>().BOpen && Treasures[i].GetComponent<Treasure>().BSet)
                {
					ballopen = false;
					Treasures[i].GetComponent<Treasure>().AutoOpen();
					break;
				}
            }
			if(ballopen)
            {
				DataSource.BWaitToOpenTreasure = false;
				break;
			}
			else
            {
				yield return new WaitForSeconds(0.2f);
			}
        }
    }
}
