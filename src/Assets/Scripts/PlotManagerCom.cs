/*
 * Drives the battle HUD controls for auto-fight, playback speed and the coin counter, and handles
 * leaving a fight. StartSetTimeScale runs on entering a battle. It first calls SetByLevel to read
 * the role's unlocks from UIDataManager, then restores the per-user speed and auto-fight choice
 * that ExitSetTimeScale saved to PlayerPrefs, so that Time.timeScale and the button sprites start
 * out matching. During play, the click handlers wired in Awake change DataSource.BAutoFight and
 * DataSource.TimeValue, and these two shared values are what ExitSetTimeScale writes back.
 * ActiveExitButton polls once a second until GameManager reports the server reply, and only then
 * acts on an aid hero.
 */
using System.Collections;

using static DataSource;
using PureMVC.Patterns;

using UnityEngine;

public class PlotManagerCom : MonoBehaviour 
{
    /// <summary>
    /// 计时器对象
    /// </summary>
    public TimeCount Clock;

    /// <summary>
    /// 暂停按钮
    /// </summary>
	public GameObject PauseButton;

    /// <summary>
    /// 普通战斗添加组件,用于处理点击后返回关卡选择界面
    /// </summary> 
	public UIPanel FadeIn;

    /// <summary>
    /// 金币和宝箱的面板
    /// </summary>
	public GameObject CoinsAndTreasure;

    /// <summary>
    /// 进入战场后遮住界面 
    /// </summary>
	public GameObject ScreenMask;

	public GameObject HintServerError;

	public GameManager GameManager;

	public UISprite AutoBtn;			//com

	public int Go;

    public UiSkillManager UiSkillManager;//com

	public UILabel CoinNum;			//com

	public UILabel TreasureNum;		//com

	public UICamera FightUiCamera;	//com

	public Transform TreasurePos;		//com

	public GameObject Coin;			//com

	public GameObject Treasure;		//com

	public GameObject SpeedControlButton;//com

    /// <summary>
    /// 播放速度
    /// </summary>
	public UISprite SpeedControlNum;

    /// <summary>
    /// 加速特效
    /// </summary>
	public GameObject AutoEfs;		//com
	
	/// <summary>
	/// Local toggle state of the auto button; StartSetTimeScale copies it from
	/// DataSource.BAutoFight so the first click flips from the restored state.
	/// </summary>
	bool _bAuto = false;

    /// <summary>
    /// 金币数量
    /// </summary>
	int _coinNum = 0;

	/// <summary>
	/// Coin value currently shown on the label; it is the start of the next count-up tween and is
	/// updated only when a tween completes.
	/// </summary>
	int _coinNum2 = 0;

	/// <summary>
	/// Number of SetCoinNum calls so far, which picks what share of the coin total is displayed.
	/// </summary>
	int _fightCount = 0;
	
	int _treasureNum = 0;

	/// <summary>
	/// Set to true by SetByLevel when the role's FightSpeedUp2 limit is present and above zero.
	/// </summary>
	[SerializeField] bool _bSpeed2 = false;
	[SerializeField] bool _bSpeed3 = false;

	/// <summary>
	/// Set by SetByLevel when the FightAuto limit is above zero; until then an auto click only
	/// shows the lock message, and the saved auto state is not restored.
	/// </summary>
	bool _bAutoOpen = false;

	/// <summary>
	/// Static copy of the auto state, set by the auto button so other code can read it without a
	/// reference to this component.
	/// </summary>
	public static bool BAuto = false;

    public static int GameSpeed = 1;

    /// <summary>
    /// 战斗中的加速按钮
    /// </summary>
	void Awake()
	{
        // Subscribed with += so other onClick handlers on the speed button are kept; the auto
        // button below replaces its handler with = instead.
        UIEventListener.Get(SpeedControlButton).onClick += OnClickSpeedAdd;

        //战斗场景中的跳过按钮
        UIEventListener.Get(AutoBtn.gameObject).onClick = (go) =>
        {
            _bAuto = !_bAuto;
            if (_bAutoOpen)
            {
                // Turning auto on also notifies UiSkillManager and shows the effect; "AutoFight"
                // pairs with on and "AutoFighting" with off, the same pairing StartSetTimeScale
                // uses.
                if (_bAuto)// true 大招状态            
                {
                    BAuto = true;
                    UiSkillManager.AutoBtnClick();
                    DataSource.BAutoFight = true;
                    AutoBtn.spriteName = "AutoFight";
                    AutoEfs.SetActive(true);
                }
                else //false 小招状态
                {
                    BAuto = false;
                    DataSource.BAutoFight = false;
                    AutoBtn.spriteName = "AutoFighting";
                    AutoEfs.SetActive(false);
                }
            }
            else 
            {
                // Auto-fight is locked, so the FightAuto limit's description is shown as a
                // floating message for 2 seconds.
                var str = UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.FightAuto).Discribe;
                UITool.ShowFloatMsg(str, 2f);
            }
        };
    }

    /// <summary>
    /// 战斗中的加速回调
    /// </summary>
    /// <param name="go"></param>
    void OnClickSpeedAdd(GameObject go)
    {
        // Speed-up needs the FightSpeedUp2 entry to exist and be above zero; if the entry exists
        // with zero or less, the click does nothing and no message is shown.
        var isHasKey = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.FightSpeedUp2);

        if (isHasKey)
        {
            var ie = UIDataManager.Instance.role.LimitDic[LimitIdEum.FightSpeedUp2] > 0;

            if (ie)
            {
                // Two-state toggle: from a scale of 1 it goes to 1.6 and shows the speed label,
                // and from any other scale it returns to 1, so a restored 1.6 goes back to normal
                // on the next click.
                if (Time.timeScale ==1)
                {
                    this.SpeedControlNum.gameObject.SetActive(true);
                    DataSource.TimeValue = 1.6f;
                    SpeedControlButton.GetComponent<UISprite>().spriteName = "加速_on";
                }
                else
                {
                    DataSource.TimeValue = 1;
                    this.SpeedControlNum.gameObject.SetActive(false);
                    SpeedControlButton.GetComponent<UISprite>().spriteName = "加速_off";
                }

                // DataSource.TimeValue keeps the chosen speed for ExitSetTimeScale to save, while
                // Time.timeScale is what actually speeds up play.
                Time.timeScale = DataSource.TimeValue;
            }

        }
        else
        {
            // The limit entry is missing entirely, so its description is shown as a 2-second
            // floating message.
            var str = UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.FightSpeedUp2).Discribe;
            UITool.ShowFloatMsg(str, 2f);
        }
    }

    /// <summary>
    /// 战斗失败后点击返回选关结束
    /// </summary>
    public void ActiveExitButton()
	{
		// The aid-hero notification is sent only once the server reply is in; otherwise the
		// coroutine waits and calls back into this method.
		if (GameManager.HasGetServerMs)
		{
			if (DataSource.HasAidHero)
			{
                Facade.Instance.SendNotification ("FRIEND_ADD_AID",UIDataManager.Instance.AidRole);
			}
		}
		else
		{
			StartCoroutine(WaitGetServerMs());
        }
	}
	
    /// <summary>
    /// 退出的回调
    /// </summary>
    /// <param name="ob"></param>
	public void Exit(GameObject ob = null)
	{   
        // The time scale is reset after leaving so that a sped-up battle does not carry its speed
        // into the next scene.
        GameManager.ExitFightScenceFail();	
		Time.timeScale = 1;
	}
    
    /// <summary>
    /// 失败停止连接固定时间
    /// </summary>
	public void FailConnect()
	{
		Facade.Instance.SendNotification("OPEN_LOGIN");
	}

    /// <summary>
    /// 等待获得服务器信息后再退出
    /// </summary>
    /// <returns></returns>
	IEnumerator WaitGetServerMs()
	{
		// The do-while always waits at least one second, even if the reply has already arrived,
		// and then repeats until HasGetServerMs is true.
		do
		{
			yield return new WaitForSeconds(1);
		}
		while (!GameManager.HasGetServerMs);
		ActiveExitButton();
	}
	
    /// <summary>
    /// 退出战斗设置播放的速度
    /// </summary>
	public void ExitSetTimeScale()
	{
        // Normal speed is restored before saving; DataSource.TimeValue still holds the chosen
        // speed, and that is the value stored.
        Time.timeScale = 1;

        // Keys are prefixed with the user name so each account on the device keeps its own speed
        // and auto choice; StartSetTimeScale reads the same two keys.
        var playerPrefsName1 = UIDataManager.Instance.user.name + "SpeedControl";  
        //播放速度存储
        PlayerPrefs.SetFloat(playerPrefsName1, DataSource.TimeValue);

        var playerPrefsName2 = UIDataManager.Instance.user.name + "BAutoFight";
        PlayerPrefs.SetInt(playerPrefsName2, DataSource.BAutoFight?(1):0);
	}

    /// <summary>
    /// 进入战斗设置播放的速度
    /// </summary>
	public void StartSetTimeScale()
	{
        // This must run first because it sets _bAutoOpen, which decides below whether the saved
        // auto state is honoured.
        SetByLevel();

        //读取播放速度
        var playerPrefsName = UIDataManager.Instance.user.name + "SpeedControl";  
		if (PlayerPrefs.HasKey(playerPrefsName))
		{
            DataSource.TimeValue = PlayerPrefs.GetFloat(playerPrefsName);
		}
        //读取自动战斗状态
        var playerPrefsAutoName = UIDataManager.Instance.user.name + "BAutoFight";
        if (PlayerPrefs.HasKey(playerPrefsAutoName))
        {
            // The saved auto state applies only when auto-fight is unlocked; otherwise it is
            // forced off.
            DataSource.BAutoFight = _bAutoOpen ? PlayerPrefs.GetInt(playerPrefsAutoName) == 1 : false;
        }

		AutoBtn.spriteName = !DataSource.BAutoFight ? "AutoFighting" : "AutoFight";
        _bAuto = DataSource.BAutoFight;
		AutoEfs.SetActive(DataSource.BAutoFight);

		//Arena scene always Auto
        if (GameManager.GAMEMODE == GameManager.GameMODE.PVP || GameManager.GAMEMODE == global::GameManager.GameMODE.FIELD)
		{
			// In PVP and FIELD modes the button shows auto as on and its collider is disabled so
			// it cannot be clicked; DataSource.BAutoFight itself is not changed here.
			AutoBtn.spriteName = "AutoFight";
			AutoEfs.SetActive(true);
			AutoBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
		}

        // The speed is clamped to at least normal, so a stored 0.5 becomes 1.
        if (DataSource.TimeValue < 1)
			DataSource.TimeValue = 1;

        Time.timeScale = DataSource.TimeValue;

        // The speed button's look follows the resulting scale: anything above 1 shows the speed
        // label and the on sprite.
        if (Time.timeScale > 1)
        {
            this.SpeedControlNum.gameObject.SetActive(true);
            SpeedControlButton.GetComponent<UISprite>().spriteName = "加速_on";
        }
        else
        {
            this.SpeedControlNum.gameObject.SetActive(false);
            SpeedControlButton.GetComponent<UISprite>().spriteName = "加速_off";
        }
	}

    /// <summary>
    /// A feature counts as unlocked when its LimitDic key exists with a value above zero. The flags
    /// are only ever set to true here, never back to false.
    /// </summary>
    public void SetByLevel()
    {
        //开启自动战斗
        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.FightAuto)
            && UIDataManager.Instance.role.LimitDic[LimitIdEum.FightAuto] > 0)
        {
            _bAutoOpen = true;
        }

        //开启1.6倍速
        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.FightSpeedUp2)
            && UIDataManager.Instance.role.LimitDic[LimitIdEum.FightSpeedUp2] > 0)
        {
            _bSpeed2 = true;
        }

        // The auto button is shown whether or not auto is unlocked; a locked click shows the hint
        // message instead.
        AutoBtn.gameObject.SetActive(true);
    }
	
    /// <summary>
    /// 设置金币数量
    /// </summary>
    /// <param name="num"></param>
    public void SetCoinNum(int num)
    {
        // The first call shows 20% of num, the second 50% and the third all of it; from the fourth
        // call on, no case matches and the target stays as it was. For example, num 1000 gives
        // 200, then 500, then 1000.
        _fightCount++;
        switch (_fightCount)
        {
            case 1:
                _coinNum = (int)(num * 0.2f);
                break;

            case 2:
                _coinNum = (int)(num * 0.5f);
                break;

            case 3:
                _coinNum = num;
                break;
        }
        // Counts the label up from the shown value to the new target over 1.3 seconds, truncating
        // each tweened float to an int; if this is called again before the tween completes, the
        // new tween starts from the old _coinNum2.
        LeanTween.value(gameObject, (x) =>
        {
            var hjk = (int)x;
            CoinNum.text = hjk.ToString();
        }, _coinNum2, _coinNum, 1.3f).setOnComplete(() => { _coinNum2 = _coinNum; });
    }
	
    /// <summary>
    /// 设置宝石的数量
    /// </summary>
    /// <param name="num"></param>
    public void SetTreasure(int num)
    {
        TreasureNum.text = num.ToString();
    }
}
