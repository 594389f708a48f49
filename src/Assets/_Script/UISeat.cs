/*
 * Drives one hero's skill slot in the battle bar. The UiState setter is a guarded state machine.
 * LeanTween value tweens fill CdValue from the current fraction to 1 over the remaining cooldown
 * seconds. When the tween finishes it sets ShouldReady and moves to CdReady. There the slot lights
 * up, and then either waits for a drag or click or fires at once in auto, PVP or field mode.
 * SkillGo resets the cooldown and puts the hero into its Skill state. Passive (IsBeiDongSkill ==
 * 1) slots show an anger bar driven by RoleData instead of a timed cooldown.
 */
using UnityEngine;
using System.Collections;

public class UISeat : MonoBehaviour
{
	//新战斗系统
	//战斗管理
		public UiSkillManager UiSkillManager;
		
		public GameManager GameManager;
	
		//怒气颜色
		public Color AngryColor;
		
		//技能cd
		public UISprite CdValue;
		
		//hero头像
		public UITexture HeroIcon;
		
		//圈圈
		public GameObject SkillReadyEffect;
		public GameObject SkillReadyEffect2;
		
		//框
		public BoxCollider BoxCollider;
	
		public UISprite Hp;
		//可移动的框
		public UISprite Frame;
		//头框 飘血的方向 
		public UISprite FrameKuang;
		//可移动的框 设置位置
		private Vector3 _framePos;
		
		//英雄管理
		public HeroManager HeroManager;
		
		public enum State
		{
			None,
			CdReady,
			CdRun,
			CdWait,
			CdDie,
			SkillGo,
			Useing
		}
		
		//ui状态初始化
		public State _uiState = State.None;
		
		//花的时间
		private float s =1;
		public State UiState
		{
		get { return _uiState;}
		set
			{
				// Setting the current value again does nothing, so side effects never run twice
				// for the same state.
				if (_uiState == value)
				{
					return;
				}
				switch (value)
				{
					// Each transition is applied only if its Try check passes. CdDie always
					// applies, and None or Useing throw.
					case State.CdReady:
				//冷却结束
				if (TryCdReady())
				{
					_uiState = value;
					CdReady();
				}
					break;
				case State.CdRun:
					//继续冷却
					if (TryCdRun())
					{
						_uiState = value;
						CdRun();
					}
					break;
				case State.CdWait:
					//冷却等待
					if (TryWait())
					{
						_uiState = value;
						CdWait();
					}
					break;
				case State.CdDie:
					_uiState = value;
					CdDie();
					break;
				case State.SkillGo:
					//点击释放技能 
					if (TrySkillGo())
					{
						_uiState = value;
						SkillGo();
					}

					break;
				default:
					throw new System.ArgumentOutOfRangeException("value");
				}
			}
		}

		void Awake()
		{
			// _framePos is the rest position that Frame returns to after every drag or click.
			_framePos = new Vector3(0f, 10f, 0f);
		
			//血包提示
			_bloodRedFlash = HeroIcon.GetComponent<TweenColor>();
			_bloodRedFlash.enabled = false;
		
			// The collider, which receives drags and clicks, stays off until the cooldown is
			// ready.
			BoxCollider.enabled = false;
		
			GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
			GameObject = gameObject;
		
			//先关闭
			SkillReadyEffect.SetActive(false);
			SkillReadyEffect2.SetActive(false);
		}
	
		public void Setup(HeroManager heroManager)
		{
			//开启
			NGUITools.SetActive(gameObject, true);
			HeroManager = heroManager;
			GameObject = gameObject;
		
			// mRoot supplies the pixel scale used by OnDrag.
			mRoot =  NGUITools.FindInParents<UIRoot>(transform.parent);
		}
		
		public void SetupBeiDong()
		{
			if (HeroManager.RoleData.IsBeiDongSkill != 1)
			{
				return;
			}
			
			CdValue.color = AngryColor;
			IsJueXingSkill = true;
		}
	
		//怒气条
		public void SetAngryValue()
		{
			// The anger bar is not updated after the awakened skill has been used or the hero has
			// died.
			if (!IsJueXingSkill || HasUseJueXing || HeroManager.RoleData.Bdie)
			{
				return ;
			}
			// Cancels every tween on this object, including any cooldown tween.
			LeanTween.cancel(GameObject);

			//得到想要的值
			s = HeroManager.RoleData.HeroJueXingValue(); 
		

		
			// Animates from c, the last value shown, to the new value over 0.3 seconds. c is
			// updated at once so the next call starts there. Example: c = 0.2 and s = 0.5 animates
			// 0.2 to 0.5 and leaves c at 0.5.
			LeanTween.value(GameObject, "ChangeAngryBar", c, s, 0.3f);
			c = s;
		}
		
		public void ChangeAngryBar(float val)
		{
			CdValue.fillAmount = val;
		}
		
		public void ChangeAngryBarNow(float val)
		{
			CdValue.fillAmount = val;
			// Sets the bar instantly and keeps c in step, so the next SetAnimation starts from
			// this value.
			c = val;
		}
	
		public IEnumerator JueXingUse(RoleData roleData)
		{
			SkillReadyEffect.SetActive(true);
			SkillReadyEffect2.SetActive(true);

			// The ready effects stay on for 8 seconds before the hero's awakened state is reset
			// and the anger bar is redrawn.
			yield return new WaitForSeconds(8f);
			SkillReadyEffect.SetActive(false);
			SkillReadyEffect2.SetActive(false);
			HeroManager.ResetJueXing();
			SetAngryValue();
		}
	
		/// <summary>
		/// Last anger-bar value drawn; the start point of the next anger tween.
		/// </summary>
		private float c;

		//Cd可用时间
		public int TotalCd;

		//Cd进度
		public int CurrentCd;
	
		//剩余Cd时间
		public int RemainCDTime;

		public bool HasUseJueXing;
	
		//是自动怒气技能 不显示怒气条
		public bool IsJueXingSkill;

		public bool ShouldReady;
	
		//画UI
		protected UIRoot mRoot;
	
		//血不满提示
		private TweenColor _bloodRedFlash;
	
		//血少提示
		public void BloodIsLow(bool on)
		{
			if (on) //闪亮
			{
				_bloodRedFlash.enabled = true;
			}
			else 
			{
				_bloodRedFlash.ResetToBeginning();
				_bloodRedFlash.enabled = false;
			}
		}

		/// <summary>
		/// Cached gameObject, used as the LeanTween target and for activity checks.
		/// </summary>
		private GameObject GameObject;
		/// <summary>
		/// Last cooldown fraction written by TweenCdValue. CdRun resumes from it after a CdWait.
		/// </summary>
		private float _cdvalue;
	
		//技能栏cd继续
		private bool TryCdRun()
		{
		if (!NGUITools.GetActive(GameObject))
		{
			return false;
		}
		
		if (HeroManager.State == HeroManager.MyState.Die)
		{
			return false;
		}
		
		// A ready or dead slot can't go back to running through this path.
		if (UiState == State.CdDie || UiState == State.CdReady)
		{
			return false;
		}
		
		return true;
		}
		
		//技能栏cd开始
		private void CdRun()
		{
			//怒气值特殊设置
			if (HeroManager.RoleData.IsBeiDongSkill == 1)
			{
				// Passive slots hand off to RoleData's anger count and start no cooldown tween.
				HeroManager.RoleData.OpenJueXingCount();
				return;
			}
		
			//清除事件
			LeanTween.cancel(gameObject);
		
			//关闭特殊效果
			SkillReadyEffect.SetActive(false);
			SkillReadyEffect2.SetActive(false);
		
			TotalCd = HeroManager.RoleData.SkillCD_Use;
			CurrentCd = HeroManager.RoleData.SkillCd_Current;
			// Example: TotalCd 10 and CurrentCd 4 start at 0.4 and tween to 1 over the remaining 6
			// seconds. After a wait, the start is _cdvalue instead.
			float tmpstart = !_bWait ? (float)CurrentCd / (float)TotalCd : _cdvalue;
			RemainCDTime = TotalCd - CurrentCd;
			_bWait = false;
			LeanTween.value(gameObject, TweenCdValue, tmpstart, 1, RemainCDTime).setOnComplete(OnTweenValueFinish);
		}
	
		//技能栏cd结束
		private bool TryCdReady()
		{
	
		// ShouldReady is set only when the cooldown is actually full, by the tween finishing or a
		// speed-up.
		if (!ShouldReady)
		{
			return false;
		}
		
		if (HeroManager.State == HeroManager.MyState.Die)
		{
			return false;
		}
		return true;
		}

		//技能栏cd等待
		private bool TryWait()
		{
			return true;
		}
		
		private void CdReady()
		{
		//播放音效
		AudioController.Play("cd满了",AudioTool.soundVolume);
		
		// In the showcase mode, outside the tutorial, the slot lights up, registers as the
		// tutorial skill button and waits for the player.
		if(GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME && !GameManager.TeachTur)
		{
			//不是教学关卡 摆摊战斗
			//亮
			SkillReadyEffect.SetActive(true);
			SkillReadyEffect2.SetActive(true);
				
			//设置条件技能 教学没完成使用按钮
			UiSkillManager.GetTeachSkillButton(this);
			GameManager.GameShowState = GameManager.GameShowstate.Teach;
			BoxCollider.enabled = true;
		}
		else
		{
			//防止2个卡牌僵持 亮的表现否则第二个不出现
			if (GameManager.SkillCanUse)
			{
				//亮
				SkillReadyEffect.SetActive(true);
				SkillReadyEffect2.SetActive(true);
			}
	
	
		// While the special skill is active the slot only becomes clickable and never fires by
		// itself.
		if(SpecialSkill.Instance.State == SpecailSkillState.Active)
		{
			BoxCollider.enabled = true;
			return;
		}
		
		// Auto-fight, PVP and field battles fire the skill as soon as it is ready. Other modes
		// wait for a drag or click.
		if (DataSource.BAutoFight || GameManager.GAMEMODE == GameManager.GameMODE.PVP|| GameManager.GAMEMODE == GameManager.GameMODE.FIELD)
		{
			//自动战斗 正常战斗
			UseSkillNow();
		}
		else
		{
			BoxCollider.enabled = true;
		}
		}
		}
	
		//配合auto 设置
		public void UseSkillNow()
		{
			if (SpecialSkill.Instance.State ==SpecailSkillState.Active)
			{
				return;
			}
		
		//开机预览
		if (!GameManager.SkillCanUse)
		{
			// Unity can't start coroutines on inactive objects, so the retry is started only while
			// the seat is active in the hierarchy.
			if (GameObject.activeInHierarchy)
			{
				StartCoroutine(Wait_OnClick());
			}
		}
		else
		{
			MyOnClick();
		}
		
		// If the click did not reach SkillGo, for example because TrySkillGo queued it, keep
		// retrying.
		if (UiState != State.SkillGo)
		{
			if (GameObject.activeInHierarchy)
			{
				StartCoroutine(Wait_OnClick());
			}
		}
		}
	
	
		/// <summary>
		/// Tries once after one second, then every second until the slot is in SkillGo or the
		/// special skill becomes active.
		/// </summary>
		private IEnumerator Wait_OnClick()
		{		
			yield return new WaitForSeconds(1);
	
			if (GameManager.SkillCanUse)
			{
				MyOnClick();
			}

			if (UiState == State.SkillGo)
			{
				yield break;
			}
		
		
			//循环1秒钟
			while (true)
			{
				yield return new WaitForSeconds(1);
				
				if (UiState == State.SkillGo || SpecialSkill.Instance.State == SpecailSkillState.Active)
				{
					yield break;
				}
				
				if	(GameManager.SkillCanUse)
				{
					MyOnClick();
				}
			}
		}
		
		//技能栏cd 准备使用
		private bool _bWait;
		/// <summary>
		/// The nested assignment hits the setter's equality check and returns. _bWait then makes
		/// the next CdRun resume from _cdvalue.
		/// </summary>
		private void CdWait()
		{
			UiState = State.CdWait;
			_bWait = true;
		}
	

		//技能栏cdDie
		private void CdDie()
		{
			this.BloodIsLow(false);
			SkillReadyEffect.SetActive(false);
			SkillReadyEffect2.SetActive(false);
		
			LeanTween.cancel(gameObject);
			CdValue.fillAmount = 0;
		
			BoxCollider.enabled = false;
			// The dead look: effects off, tweens cancelled, an empty bar, no input, and the icon
			// tinted with UiSkillManager.DieColor.
			HeroIcon.color = UiSkillManager.DieColor;  		
		}
		
		private bool TrySkillGo()
		{
			//旧 非CD 手动冷却  非动画  非太阳神之火Debuff
			if (_uiState != State.CdReady || !DataSource.AnimationTimeNor || !GameManager.SkillCanUse|| HeroManager.RoleData.HasDebuffIce)
			{
				//点击等待
				UiSkillManager.QueueWaitUseSkill(this);
				return false;
			}
			return true;  
		}
		
		//点击技能栏技能释放
		private void SkillGo()
		{
			// Zeroing both RoleData and the local counters makes the next cooldown start from 0.
			// Clearing ShouldReady blocks CdReady until that cooldown finishes.
			HeroManager.RoleData.SkillCd_Current = 0;
			CurrentCd = 0;
			_cdvalue = 0;
			HeroManager.State = HeroManager.MyState.Skill;
			
			ShouldReady = false;
			BoxCollider.enabled = false;
		}
		
		//复活
		public void Revive()
		{
		}
		
		//CD计算
		private void TweenCdValue(float val)
		{
			// Updates are ignored while waiting, so the bar and the counters stay where they were.
			if (UiState == State.CdWait)
				return;
			
			// Writes back whole seconds, truncated: val 0.45 with SkillCD_Use 10 gives 4.
			HeroManager.RoleData.SkillCd_Current = (int)(val * HeroManager.RoleData.SkillCD_Use);
			CurrentCd = HeroManager.RoleData.SkillCd_Current;
			CdValue.fillAmount = val;
			_cdvalue = val;
		}
		
		//停止Cd tip 释放技能就清除tip
		public void StopCd()
		{
			//清除事件
			LeanTween.cancel(gameObject);
		}
		
		//清除数据
		public void Cd_ClearData()
		{
			//清除事件
			LeanTween.cancel(gameObject);
		
			SkillReadyEffect.SetActive(false);
			SkillReadyEffect2.SetActive(false);
			CdValue.fillAmount = 0; 
			//清除可能存在的光环粒子
			Transform ef = transform.FindChild("SeatEf");
			if (ef != null)
			{
				ef.gameObject.SetActive(false);
			}
		}
		
		//继续技能栏Cd时间
		public void Cd_Continue()
		{
			//查询计算起始cd百分比
			if (_uiState != State.CdRun || _uiState == State.CdDie)
				return;
			
			//怒气技能
			if (HeroManager.RoleData.IsBeiDongSkill == 1)
			{

				HeroManager.RoleData.OpenJueXingCount();
				return;
			}
		
			//清除事件
			LeanTween.cancel(gameObject);
		
			//Cd序列
			float ccd = CdValue.fillAmount * TotalCd;
			
			//Cd时间
			float time = TotalCd - ccd;
		
			LeanTween.value(gameObject, TweenCdValue, CdValue.fillAmount, 1, time).setOnComplete(OnTweenValueFinish);

		}
		
		private void OnTweenValueFinish()
		{
			// ShouldReady must be set before the state change, because TryCdReady requires it.
			ShouldReady = true;
			UiState = State.CdReady;
		}
		
		//点击自动cd正常设置
		public void SkillCdUpSpeed(int i)
		{

			if (_uiState == State.CdRun  || _uiState ==State.CdWait) 
			{
				// i is in percentage points. Example: fill 0.5, i 20, TotalCd 10 give fill 0.7,
				// ccd 7, and a 3-second tween with the same completion handler, found by message
				// name. When the bar would reach 1, it finishes at once instead.
				double t = i * 0.01;
				//如果Cd进度大于1
				if (CdValue.fillAmount + (float)t >=1)
				{
					//清除事件
					LeanTween.cancel(gameObject);
					//满值
					CdValue.fillAmount = 1; 
					ShouldReady = true;
					CurrentCd = TotalCd;
					UiState = State.CdReady;
					return;
				}

				//清除事件
				LeanTween.cancel(gameObject);
				//修正进度条
				CdValue.fillAmount += (float)t;
 
				//Cd序列
				float ccd = CdValue.fillAmount * TotalCd;
			
				//Cd时间
				float time = TotalCd - ccd;
				CurrentCd = (int)ccd;
				LeanTween.value(gameObject, "TweenCdValue", CdValue.fillAmount, 1, time,
				new object[]
				{
					"ease", LeanTweenType.linear,  //线性均速
					"onCompleteTarget", gameObject,
					"onComplete", "OnTweenValueFinish"
				});
			}
		}
		
		//点击自动cd正常设置 减少CD 按秒数
		public void SkillCdUpSpeedMiao(int val)
		{
			
			if (_uiState == State.CdRun)
			{
		
				// val is in seconds. Example: TotalCd 10, fill 0.5, val 3 move the fill to 0.8
				// with 2 seconds left. val 5 reaches 10 and makes the slot ready at once.
				if (CdValue.fillAmount * TotalCd + val >= TotalCd)
				{
					//清除事件
					LeanTween.cancel(gameObject);
					//满值
					CdValue.fillAmount = 1; 
					ShouldReady = true;
					UiState = State.CdReady;
					return;
				}
				//清除事件
				LeanTween.cancel(gameObject);
				
				float per = (float) val / TotalCd;
				//修正进度条
				CdValue.fillAmount += per; 
				
				//Cd序列
				float ccd = CdValue.fillAmount * TotalCd;
				
				//Cd时间
				float time = TotalCd - ccd;
				
				LeanTween.value(gameObject, "TweenCdValue", CdValue.fillAmount, 1, time,
				new object[]
				{
					"ease", LeanTweenType.linear,  //线性均速
					"onCompleteTarget", gameObject,
					"onComplete", "OnTweenValueFinish"
				});

			}
		}
		
		//延迟cd
		public void SkillCdDelay(int i)
		{
			if (_uiState != State.CdRun)
				return;
			//清除事件
			LeanTween.cancel(gameObject);
			// Pushes the bar back by i percent. Example: fill 0.6, i 20, TotalCd 10 give fill 0.4
			// and a 6-second tween.
			double t = i * 0.01;
			//加入一段进度条
			CdValue.fillAmount -= (float)t; 
			float ccd = TotalCd * CdValue.fillAmount;
 
			float time = TotalCd - ccd; 
			LeanTween.value(gameObject, "TweenCdValue", CdValue.fillAmount, 1, time,
				new object[]
				{
					"ease", LeanTweenType.linear,  //线性均速
					"onCompleteTarget", gameObject,
					"onComplete", "OnTweenValueFinish"
				});
		}
		
		
		
		//拖动释放技能
		private void OnDragStart()
		{
			Vector2 v = UICamera.currentTouch.totalDelta;
			// A mostly vertical drag keeps the current target. A horizontal drag clears it.
			if (Mathf.Abs(v.x) < Mathf.Abs(v.y))
			{
			return;
			}
			
			HeroManager.TargetSelect.MyRayHeros = null;
		}
	
		private void OnDrag(Vector2 delta)
		{
			//刷新偏移
			//偏移根据分辨率
			Vector3 realOffset = delta * mRoot.pixelSizeAdjustment;
		
			Frame.transform.localPosition += realOffset;
		}
	
		private void OnDragEnd()
		
		{
		
		if(GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
		{
			
			//为了自动拖动能释放技能
			DataSource.AnimationTimeNor = true;
			//删除指引箭头贴
			GameObject inTeachFinger = GameManager.GuideMameger.InTeachUseSkill;
			if (inTeachFinger)
			{
				inTeachFinger.GetComponent<TeachSkillUse>().GoTeach();
				GameManager.RecoverTime();
			}
		}
		
		Frame.transform.localPosition = _framePos;
		
		//当前没进入选择状态 游戏结束
		if (!GameManager.SkillCanUse)
		{
			return;
		}
		// Dropping the dragged frame asks for the skill. The setter still applies TrySkillGo's
		// checks.
		UiState = State.SkillGo;
		}
		
		//手动自动释放技能
		public void MyOnClick()
		{
	
		if (SpecialSkill.Instance.State == SpecailSkillState.Active)
		{
			return;
		}
		
		// PVP and field fire regardless of auto mode. Elsewhere BAutoFight must be on.
		if (GameManager.GAMEMODE == GameManager.GameMODE.PVP ||GameManager.GAMEMODE == GameManager.GameMODE.FIELD)
		{
			if (UiState==State.CdRun || UiState==State.CdWait|| UiState == State.CdDie)
			{
				return;
			}
		}
		else
		{
			if (UiState==State.CdRun || UiState==State.CdWait|| !DataSource.BAutoFight || UiState == State.CdDie)
			{
				return;
			}	
		}
		
		//因为PID设置导致偏移  强制初始化调整
		Frame.transform.localPosition = _framePos;
		
		UiState = State.SkillGo;
		// The target is cleared even when TrySkillGo refuses and queues the request.
		this.HeroManager.TargetSelect.MyRayHeros = null;
		}
		
		//拖动没起效果释放技能
		private void OnClick()
		{
		if(GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
		{
	
			//指引
	
			//为了自动拖动能释放技能
			DataSource.AnimationTimeNor = true;
			//删除指引箭头贴
			GameObject inTeachFinger = GameManager.GuideMameger.InTeachUseSkill;
			if (inTeachFinger)
			{
				inTeachFinger.GetComponent<TeachSkillUse>().GoTeach();
				GameManager.RecoverTime();
			}
		}
		
		Frame.transform.localPosition = _framePos;
		// Unlike OnDragEnd, a click does not check SkillCanUse first; TrySkillGo still does.
		UiState = State.SkillGo;
		this.HeroManager.TargetSelect.MyRayHeros = null;
		}
}
