/*
 * Runs a charge-and-release skill button in battle as a four-state machine kept in State, whose
 * setter applies a state's visuals and side effects only when the value changes. AddValue fills
 * the slider and switches to Idle once CurrentValue reaches MaxValue. Update then flips Idle to
 * Full, and Full back to Idle, following GameManager.Instace.SkillCanUse. Clicking Bg in Full
 * enters Active, which idles heroes, stops the clock and starts a watcher that returns to UnFull
 * after about 20 seconds or when no eligible seat remains. UnFull drains the slider and resumes
 * walking, the clock and cooldowns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;


public class SpecialSkill : MonoBehaviour 
{
	public static SpecialSkill Instance; 
	public UISlider UiSlider;
	public bool TimeSlow = false;
	public int CurrentValue;
	public int MaxValue;

	/// <summary>
	/// Backing field for State; writes should go through State so the per-state side effects run.
	/// </summary>
	[SerializeField]
	private SpecailSkillState state; // 技能状态


	public GameObject Bg;
	public UISprite Word;
	/// <summary>
	/// Set by DoKillLastOneAction in Active so that the end of the slowdown fades the dark overlay
	/// and hero colours back.
	/// </summary>
	bool needReset;
	public GameObject Teach;
	GameObject Ef;


	void Awake()
	{
		Instance = this;
		needReset = false;
		timeLimit = 0;
		Ef = transform.FindChild("ButtonObj/Ef").gameObject;
		UIEventListener.Get(Bg.gameObject).onClick += OnClickZhan;

	}


	float timeLimit = 0;
	void Update()
	{
		// While TimeSlow is set, Time.timeScale follows timeLimit clamped to 0..1, which advances
		// by twice the frame's deltaTime. On reaching 1 the scale is pinned to 1, the flag is
		// cleared, and ResetKillEf runs when pending.
		if (TimeSlow)
		{
			float lerp = Mathf.Lerp(0f, 1f, timeLimit);
			timeLimit += Time.deltaTime * 2;
			Time.timeScale = lerp;
			if (lerp >= 1)
			{
				Time.timeScale = 1;
				timeLimit = 0;
				TimeSlow = false;
				if (needReset)
				{
					ResetKillEf();
				}
			}
		}

		if (State == SpecailSkillState.Idle && GameManager.Instace.SkillCanUse)
		{
			State = SpecailSkillState.Full;
		}
		if (State == SpecailSkillState.Full && !GameManager.Instace.SkillCanUse)
		{
			State = SpecailSkillState.Idle;
		}
		
	}

	public SpecailSkillState State
	{
		get { return state; }
		set
		{
			// Assigning the current value returns early, so each state's effects run once per
			// transition.
			if (state == value)
				return;

			state = value;

			switch (value)
			{
				// Resets the charge and blocks clicks. ClearSliderValue's completion assigns
				// UnFull again, which the equality check above turns into a no-op.
				case SpecailSkillState.UnFull:
					ClearSliderValue();
					Ef.SetActive(false);
					Bg.GetComponent<UISprite>().spriteName = "斩2_off";
					Bg.GetComponent<BoxCollider>().enabled = false;
					Word.spriteName = "斩_off";
					ActiveSeatEf(false);
					FadeBg(false);
					OpenDaZhanEf(false);
					DoUnFullStateAction();
					break;
				// Enables the collider so OnClickZhan can fire, and starts a long shake on Word.
				case SpecailSkillState.Full:
					Bg.GetComponent<BoxCollider>().enabled = true;
					Ef.SetActive(true);
					ActiveSeatEf(false);
					Word.spriteName = "斩";
					Bg.GetComponent<UISprite>().spriteName = "斩2";
					WordShake();
					break;
				case SpecailSkillState.Active:
					// The collider goes off again so the skill cannot be triggered twice while
					// Active.
					Bg.GetComponent<BoxCollider>().enabled = false;
					Ef.SetActive(false);
					ActiveSeatEf(true);
					OpenDaZhanEf(true);
					WordStopShake();
					FadeBg(true);
					DoActionStateAction();
					break;
				case SpecailSkillState.Idle:
					WordStopShake();
					Ef.SetActive(false);
					// Runs on every entry into Idle, but the tutorial shows only once per role.
					CheckTeach();
					break;
				default:
					// Any value outside the four states throws.
					throw new ArgumentOutOfRangeException("value");
			}
		}
	}

	void CheckTeach()
	{
		// The key is the role _id with "zhan" appended. It is written before OpenTeach, so the
		// tutorial counts as shown even when OpenTeach skips it outside NORMAL mode.
		string zhanTeach = UIDataManager.Instance.role._id + "zhan";
		if (PlayerPrefs.HasKey(zhanTeach))
			return;

		PlayerPrefs.SetString(zhanTeach, "yes");
		OpenTeach();
	}

	void Start()
	{
		UiSlider.value = 0;
	}

	public void OpenTeach()
	{
		// Shown only in NORMAL mode and hidden after 2 seconds of scaled time via Invoke.
		if (GameManager.GAMEMODE == GameManager.GameMODE.NORMAL)
		{
			Teach.SetActive(true);
			Invoke("CloseTeach", 2);
		}

	}

	void CloseTeach()
	{
		Teach.SetActive(false);
	}


	public void Open(bool b)
	{
		transform.GetChild(0).gameObject.SetActive(b);
	}

	[ContextMenu("EnterModel")]
	public void FadeBg(bool b)
	{
		if (SpecialBg.Instance != null)
		{
			// Cancels the previous background tween so two fades never run at once.
			if (bgTweenId >= 0)
				LeanTween.cancel(gameObject, bgTweenId);
			UITexture bg2 = SpecialBg.Instance.Bg;

			if (b)
			{
				// Fades only from near the opposite end (below 0.1 or above 0.9) over 0.4 s; a
				// background left partly faded by a cancelled tween stays where it stopped.
				if (bg2.alpha < 0.1f)
				{
					bgTweenId = LeanTween.value(gameObject, (f) =>
						{
							bg2.alpha = f;
						}, 0f, 1f, 0.4f).id;
				}
			}
			else
			{
				if (bg2.alpha > 0.9f)
				{
					bgTweenId = LeanTween.value(gameObject, (f) =>
						{
							bg2.alpha = f;
						}, 1f, 0f, 0.4f).id;
				}
			}

		}
	}


	public void OnClickZhan(GameObject go)
	{
		// Clicks count only in Full; CloseTeach also hides the tutorial if it is still up.
		if (State == SpecailSkillState.Full)
		{
			State = SpecailSkillState.Active;
			CloseTeach();
		}
	}


	public void OpenKillLastEnemyEf()
	{
		StartCoroutine(DoKillLastOneAction());

	}

	/// <summary>
	/// In Active, waits 0.2 s, then blacks out every hero skeleton and arrow sprite and shows Bg2
	/// fully. Otherwise it places a Focus prefab 2.5 units above the Tomb's last child when that
	/// child has a HeroManager. Both paths end by setting TimeSlow.
	/// </summary>
	IEnumerator DoKillLastOneAction()
	{
		if (State == SpecailSkillState.Active)//占用技能
		{
			needReset = true;
			yield return new WaitForSeconds(0.2f);
			foreach (var hero in GameManager.Instace.GameSetup.AllPlayerHeros)
			{
				hero.MySkeletonAnimation.skeleton.SetColor(new Color(0f, 0f, 0f));
			}

			foreach (var hero in GameManager.Instace.GameSetup.AllEnemyHeros)
			{
				hero.MySkeletonAnimation.skeleton.SetColor(new Color(0f, 0f, 0f));
			}

			if (TeamMainManager.Instance != null)
			{
				Transform arrowParent = TeamMainManager.Instance.ArrowStore;

				for (int i = 0; i < arrowParent.childCount; i++)
				{
					Transform arrow = arrowParent.GetChild(i);
					Arrow com = arrow.GetComponent<Arrow>();
					if (com)
					{
						com.Sprite.color = new Color(0f, 0f, 0f);
					}
				}
			}

			var bg2 = SpecialBg.Instance.Bg2;
			bg2.alpha = 1f;
		}
		else
		{
			Transform tomb = GameManager.Instace.Tomb;
			int childCount = tomb.transform.childCount;
			if (childCount > 0)
			{
				Transform lastDeathEnemy = tomb.transform.GetChild(childCount - 1);
				if (lastDeathEnemy.GetComponent<HeroManager>() != null)
				{
					GameObject res = Resources.Load("Focus") as GameObject;
					GameObject obj = Instantiate(res) as GameObject;
					obj.transform.parent = lastDeathEnemy.transform;
					obj.transform.localPosition = Vector3.zero + new Vector3(0f, 2.5f, 0f);
				}
			}

		}
		TimeSlow = true;
	}

	/// <summary>
	/// Fades Bg2 out and brings every hero colour from black back to white over 0.4 s. The hero
	/// list is captured once, so heroes added during the tween are not recoloured.
	/// </summary>
	void ResetKillEf()
	{
		var bg2 = SpecialBg.Instance.Bg2;
		LeanTween.value(gameObject, (f) =>
			{
				bg2.alpha = f;
			}, 1f, 0f, 0.4f);

		List<HeroManager> heros = GameManager.Instace.GameSetup.AllPlayerHeros.ToList();
		heros.AddRange(GameManager.Instace.GameSetup.AllEnemyHeros);

		LeanTween.value(gameObject, f =>
			{
				Color c = new Color(f, f, f);
				for (int i = 0; i < heros.Count; i++)
				{
					heros[i].MySkeletonAnimation.skeleton.SetColor(c);
				}
			}, 0f, 1f, 0.4f);
	}

	/// <summary>
	/// Touches only seats that are active, whose hero's IsBeiDongSkill is not 1 and whose state is
	/// not CdDie; other seats keep their current SeatEf state.
	/// </summary>
	private void ActiveSeatEf(bool b)
	{
		UISeat[] seats = UiSkillManager.Instance.Seats;
		foreach (var uiSeat in seats.Where(p => NGUITools.GetActive(p.gameObject)))
		{
			if (uiSeat.HeroManager.RoleData.IsBeiDongSkill == 1)
				continue;

			if (uiSeat.UiState == UISeat.State.CdDie || uiSeat.UiState == UISeat.State.CdDie)
				continue;

			Transform target = uiSeat.transform.FindChild("SeatEf");
			if (target != null)
			{
				target.gameObject.SetActive(b);
			}

		}

	}

	private void WordShake()
	{
		Word.transform.DOShakePosition(100f, 1.42f);
	}

	private void WordStopShake()
	{
		// DOKill stops every tween on Word's transform, not just the shake.
		Word.transform.DOKill();
	}


	/// <summary>
	/// 每棋子级别按钮的Ef管理
	/// </summary>
	public void ClearEf()
	{
		ActiveSeatEf(false);
	}


	/// <summary>
	/// A value of -1 means no tween has started; the stored ids let a new tween cancel the previous
	/// one on this GameObject.
	/// </summary>
	int sliderTweenId = -1;
	int bgTweenId = -1;

	/// <summary>
	/// Ignored in Full or Active. Cancels the running fill, adds val and tweens the slider from its
	/// present position to CurrentValue/MaxValue over 0.4 s. Example: Max 100, current 60 and val
	/// 30 tween to 0.9. CurrentValue is not clamped, so the ratio can exceed 1.
	/// </summary>
	public void AddValue(int val)
	{
		if (State == SpecailSkillState.Full || state == SpecailSkillState.Active)
			return;

		if (sliderTweenId >= 0)
			LeanTween.cancel(gameObject, sliderTweenId);
		CurrentValue += val;
		float curValue = UiSlider.value;
		float val1 = (float)CurrentValue / MaxValue;
		sliderTweenId = LeanTween.value(gameObject, (f) =>
			{
				UiSlider.value = f;
			}, curValue, val1, 0.4f).setOnComplete(() =>
				{
					if (CurrentValue >= MaxValue)
					{
						State = SpecailSkillState.Idle;
					}
				}).id;
	}


	public GameObject DaZhan;
	public void OpenDaZhanEf(bool b)
	{
		DaZhan.SetActive(b);
	}


	/// <summary>
	/// The charge is zeroed at once while the slider drains over 0.5 s.
	/// </summary>
	void ClearSliderValue()
	{
		if (sliderTweenId >= 0)
			LeanTween.cancel(gameObject, sliderTweenId);
		CurrentValue = 0;
		sliderTweenId = LeanTween.value(gameObject, (f) =>
			{
				UiSlider.value = f;
			}, UiSlider.value, 0f, 0.5f).setOnComplete(() =>
				{
					State = SpecailSkillState.UnFull;
				}).id;
	}

	/// <summary>
	/// 延时进入强占状态
	/// </summary>
	void DoActionStateAction()
	{
		SetAllIdle();
		SetClockGo(false);
		UiSlider.value = 0;

		// Stops every coroutine on this component, including a running DoKillLastOneAction, so
		// only one CheckSkillUseState watcher exists.
		StopAllCoroutines();
		StartCoroutine(CheckSkillUseState());

	}

	/// <summary>
	/// Polls every 2 s of scaled time. It exits Active after ten polls (count 20) or as soon as no
	/// active seat with a non-passive hero outside CdDie remains, checking the time limit first on
	/// each poll.
	/// </summary>
	IEnumerator CheckSkillUseState()
	{
		int count = 0;
		while (true)
		{
			yield return new WaitForSeconds(2f);
			count += 2;
			if (count >= 20)
			{
				ExitActiveState();
				break;
			}

			List<UISeat> seats = UiSkillManager.Instance.Seats.Where(p => NGUITools.GetActive(p.gameObject) 
				&& p.HeroManager.RoleData.IsBeiDongSkill != 1 
				&& p.UiState != UISeat.State.CdDie).ToList();
			if (seats.Count == 0)
			{
				ExitActiveState();
				break;
			}
		}
	}

	public void CheckAllSkillUsed()//检查全部鬼神降临技能释放状况
	{
		List<UISeat> seats = UiSkillManager.Instance.Seats.Where(p => NGUITools.GetActive(p.gameObject) 
			&& p.HeroManager.RoleData.IsBeiDongSkill != 1 
			&& p.UiState != UISeat.State.CdDie).ToList();

		// Exits only when every eligible seat is in CdWait; with no eligible seats Any is false,
		// so it also exits.
		if (seats.Any(p => p.UiState != UISeat.State.CdWait))
			return;

		ExitActiveState();

	}




	/// <summary>
	/// 强占状态
	/// </summary>
	void DoUnFullStateAction()
	{
		// Reverse of DoActionStateAction: heroes walk, and the clock and cooldowns resume.
		SetAllWalk();
		SetClockGo(true);
		UiSkillManager.Instance.ContinueCd();
	}

	/// <summary>
	/// 退出强占状态
	/// </summary>
	public void ExitActiveState()
	{
		// From UnFull this is a no-op because of the setter's equality check.
		State = SpecailSkillState.UnFull;
	}

	/// <summary>
	/// Heroes mid-Skill keep their state. Each player hero also gets SkillTool.CdFightUp with 100
	/// and, unless passive, its seat collider enabled. Enemies come from EnemyTeamManager.MyHeros
	/// rather than AllEnemyHeros.
	/// </summary>
	void SetAllIdle()
	{
		List<HeroManager> players = GameManager.Instace.GameSetup.AllPlayerHeros;
		List<HeroManager> enemys = GameManager.Instace.GameSetup.TeamMainManager.EnemyTeamManager.MyHeros;

		foreach (HeroManager light in players)
		{
			if (light.State != HeroManager.MyState.Skill)
				light.State = HeroManager.MyState.Idle;

			Debug.LogError("CdFightUp");
			SkillTool.CdFightUp(light, 100);

			if (light.RoleData.IsBeiDongSkill != 1) 
				light.RoleData.UiSeat.BoxCollider.enabled = true;
		}


		foreach (HeroManager enemy in enemys)
		{
			if (enemy.State != HeroManager.MyState.Skill)
				enemy.State = HeroManager.MyState.Idle;

			enemy.HeroAiManager.StopCd();
		}
	}

	void SetAllWalk()
	{
		List<HeroManager> players = GameManager.Instace.GameSetup.AllPlayerHeros;
		List<HeroManager> enemys = GameManager.Instace.GameSetup.TeamMainManager.EnemyTeamManager.MyHeros;

		foreach (HeroManager light in players)
		{
			if (light.State != HeroManager.MyState.Skill)
				light.State = HeroManager.MyState.Walk;
		}

		foreach (HeroManager enemy in enemys)
		{
			if (enemy.State != HeroManager.MyState.Skill)
				enemy.State = HeroManager.MyState.Walk;
			enemy.HeroAiManager.ContinueCd();
		}
	}

	void SetClockGo(bool b)
	{
		// Does nothing when no TimeCount exists.
		if(TimeCount.Instance != null){
			if (b)
			{
				TimeCount.Instance.ContinuTimeCount();
			}
			else
			{
				TimeCount.Instance.StopTime();
			}

		}
	}

}
