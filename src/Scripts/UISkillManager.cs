/*
 * Drives the player's skill buttons. GoGrid lays out the active child buttons centred in a row.
 * The StartCd overloads switch every seat to CdRun and advance hero cooldowns, and clicks wait in
 * a queue that a coroutine drains. The coroutine polls every 0.1 s and fires the front seat's
 * click when skills can be used and that seat is in SkillGo. It quits when the queue empties or a
 * special skill turns active, and QuUseSkill records whether it is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UiSkillManager : MonoBehaviour
{
	public static UiSkillManager Instance;
	public Color DieColor;
	public float CellWidth;
	public bool QuUseSkill = false;
	public Queue<UISeat> QueueSkill = new Queue<UISeat>();
	public List<Transform> ActivedTrs;
	public UISeat StoreSkillButton;
	public GameManager GameManager;

	private bool _bOnce;

	[SerializeField]
	public UISeat[] Seats;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		
	}

    [ContextMenu("Execute")]
	public void GoGrid()
	{
		gameObject.SetActive(true);
		ActivedTrs = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			var temp = transform.GetChild(i);
			// Inactive children are left out of both the layout and ActivedTrs.
			if (!NGUITools.GetActive(temp.gameObject))
			{
				continue;
			}
			ActivedTrs.Add(temp);
		}

		// Because 1 * 1.0f is evaluated first, this is (Count - 1) / 2. For example, 4 buttons
		// with CellWidth 100 give 1.5 and startX -150, so the buttons sit at -150, -50, 50 and
		// 150.
		float temp1 = (ActivedTrs.Count - 1 * 1.0f) / (2 );
		float startX = -CellWidth * temp1;
		for (int i = 0; i < ActivedTrs.Count; i++)
		{
			float tempZ = ActivedTrs[i].localPosition.z;
			float x = startX + CellWidth * i ;
			var res = new Vector3(x, 0, tempZ);
			ActivedTrs[i].localPosition = res;
		}
	}

	public void StopCd()
	{
		for (int i = 0; i < Seats.Length; i++)
		{
			Seats[i].StopCd();
		}
	}
	public void AutoBtnClick()
	{
		var temp = Seats.Where(x => x.UiState == UISeat.State.CdReady);
		foreach (var t in temp)
		{
			t.UseSkillNow();
		}
	}
	public void StartCd()
	{
		int temp;
		for (temp = 0; temp < Seats.Length; temp++)
		{
			Seats[temp].UiState = UISeat.State.CdRun;
		}

		var allPlayers =GameManager.GameSetup.AllPlayerHeros;
		// A hero gets the 50 boost only while its current cooldown is below half its base, for
		// example 4 against a base of 10. In INFINITI mode _bOnce then blocks the boost on later
		// calls, while other modes boost on every call.
		var temp1 = allPlayers.Where(x => !_bOnce && x.RoleData.SkillCd_Current < x.RoleData.SkillCD_Base/2);
		foreach (var t in temp1)
		{
			SkillTool.CdFightUp(t, 50);
		}
		if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
		{
			_bOnce = true;
		}
	}

	public void StartCd(Dictionary<int,int > myCdList)
	{

		foreach (var t in Seats)
		{
			t.UiState = UISeat.State.CdRun;
		}
		var allPlayers = GameManager.GameSetup.AllPlayerHeros;
		for (int i = 0; i < allPlayers.Count; i++)
		{
			// Seats missing from myCdList get 0.
			SkillTool.CdFightUp(allPlayers[i], (!myCdList.ContainsKey(allPlayers[i].RoleData.Seat)) ? 0 : myCdList[allPlayers[i].RoleData.Seat]);
		}

	}

	public void ContinueCd()
	{
		for (int i = 0; i < Seats.Length; i++)
		{
			Seats[i].Cd_Continue();
		}
	}

	public void GoCanUse1()
	{
		Seats[3].BoxCollider.enabled = true;
	}

	public void GoCanUse2()
	{
		Seats[0].BoxCollider.enabled = true;
	}

	public void GetTeachSkillButton(UISeat uiSeat)
	{
		StoreSkillButton = uiSeat;
	}

	public void OpenSkillButton()
	{
		StoreSkillButton.BoxCollider.enabled = true;
	}

	public void QueueWaitUseSkill(UISeat uiSeat)
	{
		// A seat already waiting is not queued twice, and the coroutine starts only if it is not
		// already running.
		if (QueueSkill.Contains(uiSeat))
		{
			return;
		}

		QueueSkill.Enqueue(uiSeat);
		if (QuUseSkill)
		{
			return;
		}

		QuUseSkill = true;
		StartCoroutine(QueueUseSkill());
	}

	public void ClearQueueSkill()
	{
		// This stops every coroutine on this component, not only the queue drain. Resetting the
		// flag lets the next queued seat restart it.
		StopAllCoroutines();
		QueueSkill.Clear();
		QuUseSkill = false;
	}

	public void CloselSkillTip()
	{
		for (int i = 0; i < ActivedTrs.Count; i++)
		{
			UISeat temp = ActivedTrs[i].GetComponent<UISeat>();
			// Seats flagged IsJueXingSkill keep their effects. ActivedTrs is filled only by
			// GoGrid.
			if (temp.IsJueXingSkill)
			{
				continue;
			}
			if (temp._uiState == UISeat.State.CdReady)
			{
				temp.SkillReadyEffect.SetActive(false);
				temp.SkillReadyEffect2.SetActive(false);
			}
		}
	}
	public void OpenSkillTip()
	{
		for (int i = 0; i < ActivedTrs.Count; i++)
		{
			UISeat temp = ActivedTrs[i].GetComponent<UISeat>();
			if (temp.IsJueXingSkill)
			{
				continue;
			}
			if (temp._uiState == UISeat.State.CdReady)
			{
				temp.SkillReadyEffect.SetActive(true);
				temp.SkillReadyEffect2.SetActive(true);
				// The sound plays once for each ready seat.
				AudioController.Play("cd满了", AudioTool.soundVolume, 0, 0);
			}
		}
	}

	private IEnumerator QueueUseSkill()
	{
		while (true)
		{
			if (SpecialSkill.Instance.State == SpecailSkillState.Active)
			{
				QuUseSkill = false;
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
			if (GameManager.SkillCanUse)
			{
				// A front seat that is not in SkillGo stays at the head of the queue and holds
				// back the seats behind it.
				if (QueueSkill.Peek().UiState == UISeat.State.SkillGo)
				{
					QueueSkill.Peek().MyOnClick();
					QueueSkill.Dequeue();
				}
			}

			if (QueueSkill.Count == 0)
			{
				QuUseSkill = false;
				yield break;
			}
		}
	}
	private void OnDisable()
	{
	}
}
