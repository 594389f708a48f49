/*
 * Lays out one row of hero cards on a formation screen and keeps their seat numbers in step with
 * the list order. Every enabled grid is registered in the static GList. The ReSort_* methods add
 * or re-place a card by reparenting it here, recomputing each seat as (Row-1)*3 + index + 1,
 * refreshing warnings and moving the cards to x = cellWidth × -1, -2, and so on. Cards move either
 * instantly or with a SpringPosition. When ReSort_BasePos receives a card for a row of three, the
 * row's last card is pushed into GridOhter first. SetSeat collects each card's BattleConfig, and
 * Reposition is a separate child layout run from Update or the context menu.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 主要需求:1.点击布阵面板上的对象 回到下方框内(开始点击位置)
/// 2.添加选中头像时回收一个头像
/// 3.点击左方英雄是让任一头像回收
/// 4.换一个与自己类似的回收
/// </summary>
public class MyUiGrid : UIWidgetContainer
{
    public int Row = 0;
    public bool StartReposition;

    /// <summary>
    /// Row that receives a card pushed out of this full row; calling ReSort_BasePos on it can push
    /// a card on again.
    /// </summary>
    public MyUiGrid GridOhter = null;
    bool _activeSort = false;

    /// <summary>
    /// Cards of this row in seat order; a card's index gives both its seat and its x position.
    /// </summary>
    public List<GameObject> List;

    /// <summary>
    /// 改变后处理
    /// </summary>
    UiEmbattle _uiEmbattle;

    /// <summary>
    /// 用于缓存的布阵集合
    /// </summary>
    public List<BattleConfig> RowMs;

    public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;	
	
	bool mReposition = false;
	UIPanel mPanel;
	bool mInitDone = false;

    /// <summary>
    /// 所有Grid的列表
    /// </summary>
    public static List<MyUiGrid> GList = new List<MyUiGrid>();

    void OnDisable()
    {
        GList.Remove(this);
    }

    /// <summary>
    /// Registration follows the enabled state, so disabled grids are absent from GList.
    /// </summary>
    void OnEnable()
    {
        GList.Add(this);
    }

	/// <summary>
	/// Setting true schedules a layout in the next Update and re-enables the component; false is
	/// ignored.
	/// </summary>
	public bool repositionNow 
	{ 
		set 
		{
			if (value) 
			{
				mReposition = true;
				enabled = true;
			}
		}
	}
	
	void Start ()
    {
        // UiEmbattle is searched upward from the parent; RestSeat repeats the search if it was not
        // found here.
        _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);

        RowMs = new List<BattleConfig>();

        if (!mInitDone)
        { 
            Init();
		}

      
        if (StartReposition)
        {
            Reposition();
        }

		// Disabled after start-up so Update stops running until repositionNow enables it again.
		enabled = false;
	}

    /// <summary>
    /// 初始化组件
    /// </summary>
	void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

    /// <summary>
    /// 针对选中的移除对象
    /// </summary>
    /// <param name="ob"></param>
    public void ItemRemove(GameObject ob)
    {
        if (List.Contains(ob))
        {
            List.Remove(ob);
        }
    }

    /// <summary>
    /// 验证,找出位置,设置位置
    /// </summary>
    /// <returns></returns>
    public List<BattleConfig> SetSeat()
    {
        // Seats passed to CardItem.GetMySeat start at 1 in list order, so three cards in row 2 get
        // (2,1), (2,2) and (2,3).
        int seat = 1;
        RowMs.Clear();

        foreach (var ob in List)
        {
            var cardit = ob.GetComponent<CardItem>();
            var hhh = cardit.GetMySeat(Row, seat);
            RowMs.Add(hhh);
            seat++;
        }
        return RowMs;
    }

    /// <summary>
    /// 设置位置
    /// </summary>
	void Update ()
    {
		if (mReposition)
        {
            Reposition();
        }
	}     

	[ContextMenu("Execute")]
	public void Reposition ()
	{
		// While playing and before Init has run, only the flag is set and no layout happens.
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
		{
			mReposition = true;
			return;
		}
		
		if (!mInitDone) 
		{
			Init();
		}

		mReposition = false;

		Transform myTrans = this.transform;

		int x = 0;
		int y = 0;

		// Only x changes, dropping by one per active child, so with cells of 200 the Horizontal
		// mode places children at x 0, -200, -400, while Vertical places them at y 0, 200, 400;
		// each child's z is kept.
		for (int i = 0; i < myTrans.childCount; ++i)
		{
            Transform t = myTrans.GetChild(i);

			// Skip over inactive objects
			if (!NGUITools.GetActive(t.gameObject)) continue;
			float depth = t.localPosition.z;
			Vector3 pos = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			t.localPosition = pos;
			x--;

            //将自己禁用和激活
			t.gameObject.SetActive(false);
            t.gameObject.SetActive(true);
		}

		// Keeps the grid inside its panel's bounds after the layout.
		if (mPanel != null) mPanel.ConstrainTargetToBounds(myTrans, true);
	}

    /// <summary>
    /// 传递进对象作为目标进行重排序
    /// </summary>
    /// <param name="ob"></param>
    public void ReSort_Auto(GameObject ob,bool noAnimation = false)
    {
        // Unlike the other ReSort methods, this one has no duplicate check and no warning refresh.
        SetTargetInfo(ob);
        RestSeat();
        SetPosition(noAnimation);
    }

    /// <summary>
    /// 有传递进来的基础对象需要 添加,有三个时使用 基础排序,将最后一个替换 跳动
    /// </summary>
    /// <param name="ob"></param>
    public void ReSort_BasePos(GameObject ob, bool noAnimation = false)
    {
        if (List.Contains(ob))
        {
            return;
        }

        // A full row of three pushes its last card into GridOhter before the new card is added, so
        // this path never leaves more than three cards.
        if (List.Count == 3)
        {
            RemoveObToOtherRow();
        }
        SetTargetInfo(ob);

        // Sorts by current local x, descending, so the card furthest right gets the lowest seat;
        // for example, cards at -400 and -200 end up in the order -200, -400, and the int cast
        // treats x differences under 1 as equal.
        SortList_BasePos();
        RestSeat();
        CheckWarning();
        SetPosition(noAnimation);
    }

    /// <summary>
    /// 传递进记性排序的空对象,定位时使用
    /// </summary>
    public void ReSort_Null(bool noAnimation = false)
    {
        RestSeat();
        CheckWarning();
        SetPosition(noAnimation);
    } 

    /// <summary>
    /// 添加时,无论左右都显示添加动作
    /// </summary>
    public void ReSort_Add(GameObject ob, bool noAnimation = false)
    {
        // A card already in the row is only moved back to its slot, with no seat or warning
        // refresh.
        if (List.Contains(ob))
        {
            SetPosition(noAnimation);
            return;
        }
        SetTargetInfo(ob);
        
        RestSeat();
        CheckWarning();
        
        SetPosition(noAnimation);
    }

    /// <summary>
    /// 移除头像,当替换时需要重新排序为从头开始
    /// </summary>
    public void Remove(GameObject ob)
    {
        if (!List.Contains(ob))
        {
            return;
        }
     
        List.Remove(ob);

        //放入背包并且排序
        ob.transform.parent = _uiEmbattle.Bag;
        // The card is moved under UiEmbattle.Bag; the remaining cards get new seats and move to
        // close the gap.
        ReSort_Null(false);
    }

    /// <summary>
    /// 一键卸下
    /// </summary>
    public void Clear()
    {
        if (List.Count == 0) 
        {
            return;
        }
        // Only List is emptied; the card objects, their parents and their stored seats are left as
        // they are.
        List.Clear();
    }

    /// <summary>
    /// 移除最后对象,并加放入另一集合
    /// </summary>
    void RemoveObToOtherRow()
    {
        if (List.Count == 0)
        {
            return;
        }
        // The last card in the list, the one with the highest seat, is the one pushed to the other
        // row.
        GameObject ob = List[List.Count-1];
        List.Remove(ob);

        GridOhter.ReSort_BasePos(ob);
    }
    
    /// <summary>
    /// 基础排序
    /// </summary>
    void SortList_BasePos()
    {
        List.Sort(((o1, o) => 
        {
            Vector3 v2 = o.transform.localPosition;
            return (int)(v2.x - o1.transform.localPosition.x);
        }));      
    }

    /// <summary>
    /// 设置目标相关信息
    /// </summary>
    /// <param name="target"></param>
    void SetTargetInfo(GameObject target)
    {
        List.Add(target);
        target.transform.parent = transform;
        target.SetActive(false);
        target.SetActive(true);
    }
    
    /// <summary>
    /// 设置所有相关对象的位置
    /// </summary>
    void RestSeat()
    {
        for (int i = 0; i < List.Count; i++)
        {
            var cardit = List[i].GetComponent<CardItem>();
            
            //与后台的关联
            if (cardit.MyHerosMs!=null)
            {
                // Seats count across rows of three: Row 2 with index 1 gives (2-1)*3 + 1 + 1 = 5.
                // Cards without MyHerosMs keep their old seat.
                cardit.MyHerosMs.seat = (Row-1)*3 + i + 1;
                cardit.MyHeroSeat = (Row-1)*3 + i + 1;
            }         
        }

        if (!_uiEmbattle)
        {
            _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
        }
    }

    /// <summary>
    /// 按照Seat重新排序
    /// </summary>
    public void SortItemBySeat()
    {
    }

    /// <summary>
    /// 设置子对象的位置
    /// </summary>
    public void  SetPosition(bool noAnimation = false)
    {
        int location = -1;

        foreach (var t in List)
        {
            // Target x is cellWidth × location, starting at -1, so with 200 the cards go to -200,
            // -400 and -600; z is -Row, giving each row its own depth.
            Vector3 position = new Vector3(cellWidth * location,0, -Row);

            //跳过已经位于目标位置的对象
            if (Mathf.Abs(t.transform.position.x - position.x)<0.5f)
            {
            }
            else 
            {
                // noAnimation snaps the card into place; otherwise a SpringPosition of strength 15
                // moves it and calls OnFinish_Pos when it finishes.
                if (noAnimation)
                {
                    t.transform.localPosition = position;
                }
                else 
                {
                    SpringPosition spring = SpringPosition.Begin(t, position, 15f);
                    spring.onFinished += OnFinish_Pos;
                }
            }
            location--;
        }
    }

    /// <summary>
    /// 检查警告
    /// </summary>
    void CheckWarning()
    {
        // Each card re-evaluates its own warning state through CardItem.SetWarning.
        foreach (var t in List)
        {
            t.GetComponent<CardItem>().SetWarning();
        }
    }

    /// <summary>
    /// 移动结束后的回调
    /// </summary>
    void OnFinish_Pos()
    {
        foreach (var t in List)
        {
            BoxCollider collider = t.GetComponent<BoxCollider>();
            // Every card in the list, not only the one that moved, gets its collider centre set to
            // (0, 0, -2).
            collider.center = new Vector3(0,0,-2);
        }
    }
}
