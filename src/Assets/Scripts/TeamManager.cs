/*
 * Runs one side of a battle: it places the team, moves it toward a wait point, and relays state
 * changes to every hero in MyHeros. Setup reads the move speed, puts the team at MyPosition, flags
 * which rows hold heroes and sums their maximum HP. TeamMove picks a wait point from the fight
 * number, and Update then slides the team toward it until it is close enough, when the heroes go
 * Idle. HeroDie tells allies and the opposing team about a death, then either refreshes the row
 * flags or reports the winner to TeamMainManager. SetupSeatNum must run before SetSeat and
 * SetGetSeatManager, because both read the seat numbers it assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class TeamManager : MonoBehaviour
{
	public GameManager GameManager;
	public TeamMainManager TeamMainManager;
	public TeamManager PlyaerTeamManager;
	public TeamManager Enemy1TeamManager;
	public TeamManager Enemy2TeamManager;
	public TeamManager Enemy3TeamManager;
	public List<HeroManager> MyHeros = new List<HeroManager>();
	public List<HeroManager> CurentEnemyHeros = new List<HeroManager>();

	public bool HasRow1Hero;
	public bool HasRow2Hero;
	public TalentSkillManager TalentSkillManager;
	public GameObject GameObject;
	public Transform Transform;
	public TeamManager CurentEnemyTeam;
	public SeatManager[] Seats = new SeatManager[6];

	public bool Gamer;
	public bool Move;
	public int MyTeamHeroDieCount;
	public Vector3 MyPosition;
	public float WaitPoint;
	public float Wait1;
	public float Wait2;
	public float Wait3;

	public bool HasTeamBuff1;
	public bool HasTeamBuff2;
	public SeatManager MoveSeat;

	private float _teamMoveSpeed;
	private bool _hasArrive;
	public double TotalHp;
	public int RecoverTotalHp;
	public bool NiePan;
	public Action TalentChunShuAction;
	public Action TalentNiePanAction;
	
	void Awake()
	{
		GameObject = gameObject;
		Transform = transform;
	}

	private void Update()
	{
		if (Move)
		{
			// The target also has y and z of 0, so the team is pulled onto that line. The step per
			// frame is speed times frame time; for example, a speed of 5 at 0.02 s per frame moves
			// 0.1 units.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(WaitPoint,0,0), _teamMoveSpeed * Time.deltaTime);
			float d = (transform.position - new Vector3(WaitPoint, 0, 0)).magnitude;
			// Movement stops once the team is within 0.5 units, so it can halt just short of
			// WaitPoint.
			if (d < 0.5f)
			{
				Move = false;
				TeamIdle();
			}
		}
	}

	public void Setup()
	{
		// The speed stays zero until Setup runs, so Update cannot move the team before then.
		_teamMoveSpeed = DataSource.TeamMoveSpeed;
		transform.position = MyPosition;
		GameObject = gameObject;
		for (int i = 0; i < MyHeros.Count; i++)
		{
			if (MyHeros[i].RoleData.Row == 1)
			{
				HasRow1Hero = true;
			}

			if (MyHeros[i].RoleData.Row == 2)
			{
				HasRow2Hero = true;
			}
		}

		// TotalHp is only ever added to, and it is the base that GetHpRecoverValue compares
		// healing against.
		CalcaulataTotalHp();
	}

	public bool TeamHasSkillState()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			if (MyHeros[i].State == HeroManager.MyState.Skill)
			{
				return true;
			}
		}

		return false;
	}



	public void ResetTeamPos()
	{
		Transform.position = MyPosition;
	}

	void CalcaulataTotalHp()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			TotalHp += MyHeros[i].RoleData.HpMax;
		}
	}

	/// <summary>
	/// Healing counts only while NiePan is set, and once the running total reaches half of TotalHp,
	/// NiePan is cleared and TalentNiePanAction fires. For example, with TotalHp 10000, heals of
	/// 3000 and then 2500 reach 5500, which is at least 5000, so the action fires on the second
	/// heal and not again after that.
	/// </summary>
	public void GetHpRecoverValue(int val)
	{
		if (!NiePan)
		{
			return;
		}


		RecoverTotalHp += val;
		if (RecoverTotalHp >= TotalHp*0.5)
		{
			NiePan = false;
			if (TalentNiePanAction!=null)
			{
				TalentNiePanAction();
			}
		}
	}

	public void TeamCloseAnimation()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].TeamCloseAnimation();
		}
	}

	public void TeamOpenAnimation()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].TeamOpenAnimation();
		}
	}

	public void TeamDisable()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].GameObject.SetActive(false);
		}
	}

	public void TeamForceRemovePool()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].ForceRemovePool();
		}
	}

	public void TeamIdle()
	{
		AudioController.Stop("Attack_foodstep", AudioTool.soundVolume);
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].State = HeroManager.MyState.Idle;
		}
	}

	/// <summary>
	/// The footstep sound started here is stopped by TeamIdle when Update reports arrival. A
	/// fightNum other than 1, 2 or 3 keeps the previous WaitPoint but still sets Move.
	/// </summary>
	public void TeamMove(int  fightNum,float speed=0)
	{
		AudioController.Play("Attack_foodstep", AudioTool.soundVolume, 0, 0);
		switch (fightNum)
		{
			case 1:
				WaitPoint = Wait1;
				break;
			case 2:
				WaitPoint = Wait2;
				break;
			case 3:
				WaitPoint = Wait3;
				break;
			default:
				break;
		}
		Move = true;
	}

	public void TeamReLayer()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].MyModel.gameObject.layer = 10;
		}
	}

	public void TeamWin()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			if (MyHeros[i].State!=HeroManager.MyState.Win)
			{
				MyHeros[i].State = HeroManager.MyState.Win;
			}
		}
	}

	/// <summary>
	/// Each hero starts its skill countdown and passes a fixed 50 to SkillTool.CdFightUp.
	/// </summary>
	public void TeamAiGoSkillCount()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].HeroAiManager.SkillCountGo();
			SkillTool.CdFightUp(MyHeros[i], 50);
		}
	}

	public void TeamAiGoSkillCount(Dictionary<int, int> cdList)
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].HeroAiManager.SkillCountGo();
			// Each hero's value is looked up by seat number, and a seat missing from cdList gets
			// 0.
			SkillTool.CdFightUp(MyHeros[i], (!cdList.ContainsKey(MyHeros[i].RoleData.Seat)) ? 0 : cdList[MyHeros[i].RoleData.Seat]);
		}
	}

	public void TeamClearBuff()
	{
		if (HasTeamBuff1)
		{
			ClearBuff1();
		}

		if (HasTeamBuff2)
		{
			ClearBuff2();
		}
	}

	/// <summary>
	/// Buff1 is undone on every hero outside row 2, and Buff2 on every hero outside row 1, each by
	/// -30 through ATKS_Change. The flag is cleared first, so a second TeamClearBuff skips the
	/// change.
	/// </summary>
	void ClearBuff1()
	{
		HasTeamBuff1 = false;
		for (int i = 0; i < MyHeros.Count; i++)
		{
			if (MyHeros[i].RoleData.Row == 2)
			{
				continue;
			}
			SkillTool.ATKS_Change(MyHeros[i], -30);
		}
	}

	void ClearBuff2()
	{
		HasTeamBuff2 = false;
		for (int i = 0; i < MyHeros.Count; i++)
		{
			if (MyHeros[i].RoleData.Row == 1)
			{
				continue;
			}
			SkillTool.ATKS_Change(MyHeros[i], -30);
		}
	}


	public void TeamStopAnimation()
	{
		for (int i = MyHeros.Count-1; i >= 0; i--)
		{
			MyHeros[i].TeamStopAnimation();
		}
	}

	public void TeamRecoverAnimation()
	{
		for (int i = MyHeros.Count - 1; i >= 0; i--)
		{
			MyHeros[i].TeamRecoverAnimation();
		}
	}

	public void TeamWalk()
	{
		AudioController.Play("Attack_foodstep", AudioTool.soundVolume, 0, 0);
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].State = HeroManager.MyState.Walk;
			MyHeros[i].RoleData.CanHurt = true;
		}
	}

	public void TeamGetSkillMs()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].DataManager.CheckSkillUes();
		}
	}

	public void TeamGetPartnerDieMs(HeroManager hero)
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].DataManager.GetPartnerDieMs(hero);
		}

		SendHeroDieToEnemyTeam(hero);
	}

	void SendHeroDieToEnemyTeam(HeroManager hero)
	{
		// The Player tag decides which side is the opponent, whose heroes are then told of the
		// death.
		if (gameObject.CompareTag("Player"))
		{
			for (int i = 0; i < TeamMainManager.EnemyTeamManager.MyHeros.Count; i++)
			{
				TeamMainManager.EnemyTeamManager.MyHeros[i].DataManager.GetEnemyDieMs(hero);
			}
		}
		else
		{
			for (int i = 0; i < TeamMainManager.PlayerTeamManager.MyHeros.Count; i++)
			{
				TeamMainManager.PlayerTeamManager.MyHeros[i].DataManager.GetEnemyDieMs(hero);
			}
		}
	}

	public void TeamEnsureNoerror()
	{
		for (int i = 0; i < MyHeros.Count; i++)
		{
			MyHeros[i].RoleData.CanHurt = false;
		}
	}


	public void HeroDie(HeroManager hero, int seat = 0)
	{
		TeamGetPartnerDieMs(hero);
		MyTeamHeroDieCount++;

		// The game-over branch is reached only if the dead hero has already been removed from
		// MyHeros before this call.
		if (MyHeros.Count > 0)
		{
			CheckAliveRowHero();
			return;
		}

		if (GameObject.CompareTag("Player"))
		{
			TeamMainManager.GetTeamOverMs(GameManager.Winer.Enemy);
		}
		else
		{
			TeamMainManager.GetTeamOverMs(GameManager.Winer.Player);
		}
	}

	/// <summary>
	/// This only clears row flags that no longer have a hero. It never sets a flag back to true.
	/// </summary>
	void CheckAliveRowHero()
	{
		bool hasRow1Hero = false;
		bool hasRow2Hero = false;

		for (int i = 0; i < MyHeros.Count; i++)
		{
			if (MyHeros[i].RoleData.Row == 1)
			{
				hasRow1Hero = true;
			}

			if (MyHeros[i].RoleData.Row == 2)
			{
				hasRow2Hero = true;
			}
		}

		if (!hasRow1Hero)
		{
			HasRow1Hero = false;
		}

		if (!hasRow2Hero)
		{
			HasRow2Hero = false;
		}
	}

	public void SetupSeatNum()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			// Child i becomes seat i+1, so children 0 to 2 form row 1 and children 3 to 5 form row
			// 2. Each child is expected to carry a SeatManager.
			Transform child = transform.GetChild(i);
			Seats[i] = child.GetComponent<SeatManager>();
			Seats[i].SeatNum = i + 1;
			if ((i + 1) <= 3)
			{
				Seats[i].Row = 1;
			}
			else
			{
				Seats[i].Row = 2;
			}
		}
	}

	public void SetSeat()
	{
		for (int i = 0; i < Seats.Length; i++)
		{
			// Roles go by column across both rows: seats 1 and 4 fight, seats 2 and 5 are middle,
			// and seats 3 and 6 are back.
			if (Seats[i].SeatNum == 1 || Seats[i].SeatNum == 4)
			{
				Seats[i].FightSeat = true;
				Seats[i].Middle = false;
				Seats[i].Back = false;
			}

			if (Seats[i].SeatNum == 2 || Seats[i].SeatNum == 5)
			{
				Seats[i].FightSeat = false;
				Seats[i].Middle = true;
				Seats[i].Back = false;
			}

			if (Seats[i].SeatNum == 3 || Seats[i].SeatNum == 6)
			{
				Seats[i].FightSeat = false;
				Seats[i].Middle = false;
				Seats[i].Back = true;
			}

		}
	}

	public void SetGetSeatManager()
	{
		for (int i = 0; i < Seats.Length; i++)
		{
			// Each seat links to the head, middle and back seats of its own row. This relies on
			// Seats being in SeatNum order, as SetupSeatNum fills it.
			if (Seats[i].SeatNum <= 3)
			{
				Seats[i].HeadSeat = Seats[0];
				Seats[i].MiddleSeat = Seats[1];
				Seats[i].BackSeat = Seats[2];
			}

			if (Seats[i].SeatNum > 3)
			{
				Seats[i].HeadSeat = Seats[3];
				Seats[i].MiddleSeat = Seats[4];
				Seats[i].BackSeat = Seats[5];
			}
		}
	}
}
