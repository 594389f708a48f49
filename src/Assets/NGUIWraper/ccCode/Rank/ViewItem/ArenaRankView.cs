/*
 * Shows the arena top list in a ClipView of RankItem rows, plus the player's own row. The fetched
 * list lives in the static jjcRoleAndRank, which every instance shares, and Show chooses between
 * rendering that cache, requesting GetPvPTop10 or just reshowing the list. The static refresh flag
 * requests a fetch before the first render. SetInfo turns the response into rankRoles sorted by
 * rank and stamps the time used for the ten-minute refetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Cmd;


#pragma warning disable 618
public class ArenaRankView : BaseView
{
	public static bool refresh;
	
	public ClipView clipView;
	
	public RankItem myRank;
	
	public static JjcRoleAndRank jjcRoleAndRank;
	
	public ArenaRankView(GameObject go) : base(go) 
	{
		rankRoles = new List<JjcRole>();
	}
	
	List<JjcRole> rankRoles;
	
	Dictionary<int, JjcRole>  rankDic;
	
	DateTime dataServerTime;
	
	protected override void InitStatic()
	{
		myRank = new RankItem(mTrans.Find("MyRank").gameObject);
		
		clipView = new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem = CreateItem;
		clipView.Padding = new Vector2(5, 5);
		clipView.MaxPerLine = 1;
	}

	BaseItem CreateItem(GameObject itemGO, object itemVO)
	{		
		RankItem item = new RankItem(itemGO, itemVO);
		return item;
	}
	
	bool Init;
	
	public override void Show(bool isShow)
	{
		base.Show(isShow);
		
		if(isShow)
		{
            clipView.ScrollValue = 0;
            
			myRank.SetRank(UIDataManager.Instance.role.jjcRank);
			
			double fight = UIDataManager.Instance.GetArenaZhenFighting();
			myRank.SetFight(fight);
			// Before the first render, cached data is shown directly; otherwise a fetch is made
			// when nothing is loaded or refresh is set.
			if(jjcRoleAndRank != null && Init == false)
			{
				SetInfo();
			}
			else if((rankDic == null || refresh == true) && Init == false)
			{
				GetPvPTop10(ListTypes.jjcRank);
			}
			else
			{
				// After the first render, the list is refetched once more than 10 minutes of
				// estimated server time have passed since SetInfo's stamp.
				DateTime localTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
				
				TimeSpan offTime = localTime - dataServerTime;
				
				if(offTime.TotalMinutes > 10)
				{
					GetPvPTop10(ListTypes.jjcRank);
				}
				else
				{
					clipView.Show(true);
				}
			}
		}
	}
	
	public IEnumerator RenderItem()
	{
		yield return new WaitForSeconds(0.2f);
		SetInfo();
		StatisticsManager.carrier.StopCoroutine(RenderItem());
	}
	
	void GetPvPTop10(ListTypes Types)
	{
		UITool.ShowLoading(true);
		
		Cmds1.GetPvPTop10(Types, data => {
			UITool.ShowLoading(false);
			jjcRoleAndRank = data;
			SetInfo();
		});
	}
	
	void SetInfo()
	{
		dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
		
		rankDic = jjcRoleAndRank.RoleAndRank;
	
		GetRankRoles(rankDic);
		
		clipView.ResetAllItem(rankRoles);
		clipView.Show(true);
		
		if(refresh)
		{
			refresh = false;
		}
		
		Init = true;
	}

	
	void GetRankRoles(Dictionary<int, JjcRole> dictionary)
	{
		// An empty response keeps the previous rankRoles.
		if(dictionary.Count == 0) return;
		
		rankRoles.Clear ();
		
		foreach(KeyValuePair<int, JjcRole> kvp in dictionary)
		{
			JjcRole jjcRole = kvp.Value;
			
			rankRoles.Add (jjcRole);
		}
		// Sorts by ascending jjcRank, so ranks 3, 1, 2 become 1, 2, 3.
		rankRoles.Sort((JjcRole s1, JjcRole s2) => s1.jjcRank - s2.jjcRank);
	}

}
