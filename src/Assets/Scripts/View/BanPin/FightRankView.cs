/*
 * Shows the fighting-power leaderboard. A server list of ranked roles is fetched and cached in a
 * static field shared by every instance, then sorted by Fighting and pushed into a one-column
 * ClipView of RankItem rows, with the player's own rank in a separate RankItem. Show picks one of
 * three paths: render the cache, fetch anew when refresh is set, or refetch when the data is more
 * than ten minutes old by estimated server time. Every render goes through SetInfo, which stamps
 * the data time, clears refresh and marks the instance as initialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightRankView : BaseView
{
    /// <summary>
    /// Server time of the last render; it stays DateTime.MinValue until SetInfo runs, so the age
    /// check in Show then always exceeds ten minutes and triggers a fetch.
    /// </summary>
    private System.DateTime dataServerTime;
    /// <summary>
    /// Set from outside to force one refetch; SetInfo clears it after rendering.
    /// </summary>
    public static bool refresh = false;
    public ClipView clipView;
    private Dictionary<int, JjcRole> rankDic;
    private List<JjcRole> rankRoles;
    public RankItem myRank;
    /// <summary>
    /// Static cache of the last server response, so it outlives this view instance and is reused on
    /// the next first show.
    /// </summary>
    public static JjcRoleAndRank jjcRoleAndRank;


    public FightRankView(GameObject go)
        : base(go)
    {
        rankRoles = new List<JjcRole>();
    }

    protected override void InitStatic()
    {
        myRank = new RankItem(mTrans.Find("MyRank").gameObject);
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        RankItem item = new RankItem(itemGO, itemVO);
        return item;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.ScrollValue = 0;

            // On the first show with cached data, the cache is rendered without a request.
            if (FightRankView.jjcRoleAndRank != null && !Init)
            {
                SetInfo();
            }
            else
            {
                if (refresh && !Init)
                {
                    GetPvPTop10(ListTypes.Fighting);
                }
                else
                {
                    // Estimates the current server time by shifting the local UTC clock by the gap
                    // between the stored serverTicks and localTicks.
                    System.DateTime dtCur = new System.DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                    TimeSpan diff = dtCur - dataServerTime;
                    // Example: data stamped 12 minutes ago refetches, while data stamped 5 minutes
                    // ago only redisplays the existing rows.
                    if (diff.TotalMinutes > 10)
                    {
                        GetPvPTop10(ListTypes.Fighting);
                    }
                    else
                    {
                        clipView.Show(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// False until SetInfo has rendered once; it gates the cache and refresh branches in Show.
    /// </summary>
    private bool Init;

    public IEnumerator RenderItem()
    {
        yield return new WaitForSeconds(0.2f);
        SetInfo();
        StatisticsManager.carrier.StopCoroutine(RenderItem());
    }

    void GetPvPTop10(ListTypes Types)
    {
        UITool.ShowLoading(true, true, string.Empty);
        // Stores the response in the shared static cache before rendering, so other instances see
        // it; the loading overlay closes only in this callback.
        Cmds1.GetPvPTop10(Types, delegate(JjcRoleAndRank data)
        {
            UITool.ShowLoading(false);
            FightRankView.jjcRoleAndRank = data;
            SetInfo();
        }, null);
    }


    private void SetInfo()
    {
        rankDic = jjcRoleAndRank.RoleAndRank;
        // Show computes now as UtcNow - localTicks + serverTicks, so the difference against this
        // stamp is just UtcNow - localTicks.
        dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
        GetRankRoles(rankDic);
        myRank.SetRank(jjcRoleAndRank.OwnFightingRank);
        clipView.ResetAllItem<JjcRole>(rankRoles);
        clipView.Show(true);
        if (refresh)
        {
            refresh = false;
        }
        Init = true;
    }

    void GetRankRoles(Dictionary<int, JjcRole> dictionary)
    {
        // An empty result returns before Clear, so the previous rows stay in rankRoles and are
        // shown again.
        if (dictionary.Count == 0)
        {
            return;
        }

        rankRoles.Clear();

        foreach (var item in dictionary)
        {
            JjcRole role = item.Value;
            rankRoles.Add(role);
        }
        // Sorts descending by Fighting: with 500 as s1 and 300 as s2 the delegate gives -200,
        // putting 500 first; the difference is cast to int.
        rankRoles.Sort(delegate(JjcRole s1, JjcRole s2)
        {
            return (int)(s2.Fighting - s1.Fighting);
        });
    }
}
