/*
 * Forwards cooldown commands to every hero seat in Seats: stop, start (through the UiState setter
 * and its checks), and continue.
 */
using UnityEngine;

public class IconRoot : MonoBehaviour
{
	//死亡颜色
	public Color DieColor;

	//英雄Iocn
	public UISeat[] Seats;


	//技能栏冷却终止
	public void StopCd()
	{
		for (int i = 0; i < Seats.Length; i++)
		{
			//冷却初始化
			Seats[i].StopCd();
		}
	}
 
	//技能栏冷却开始
	public void StartCd()
	{
		for (int i = 0; i < Seats.Length; i++)
		{
			//冷却初始化
			Seats[i].UiState = UISeat.State.CdRun;
		}
	}

	//技能栏继续技能冷却
	public void ContinueCd()
	{
		for (int i = 0; i < Seats.Length; i++)
		{
			//冷却初始化
			Seats[i].Cd_Continue();
		}
	}
}
