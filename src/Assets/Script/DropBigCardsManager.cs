/*
 * Shows at most four battle drops in CardsMsLoad slots. SetCardsInfo hides every slot, then Go
 * activates one slot per entry in DataSource.DropFightCards, stopping after index 3, and asks the
 * UIGrid to reposition. Close hides any slot still active.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 新版显示战斗卡牌掉落
/// </summary>
public class DropBigCardsManager : MonoBehaviour {

    public UIGrid MyUiGrid;

    public List<CardMsLoad> CardsMsLoads;

    public void SetCardsInfo()
    {
        for(int i=0;i< CardsMsLoads.Count;i++)
        {
            CardsMsLoads[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < DataSource.DropFightCards.Count; i++)
        {
            if(i > 3)
            {
                break;
            }
            var Card = DataSource.DropFightCards[i];
        }
    }

    public void Go()
    {
        for (int i=0;i< DataSource.DropFightCards.Count;i++)
        {
            if(i > 3)
            {
                break;
            }
            // CardsMsLoads needs at least as many slots as the drops shown, up to four.
            CardsMsLoads[i].gameObject.SetActive(true);
        }

        this.MyUiGrid.repositionNow = true;
    }

    public void Close()
    {
        for(int i=0;i< CardsMsLoads.Count;i++)
        {
            if(NGUITools.GetActive(CardsMsLoads[i].gameObject))
            {
                NGUITools.SetActive(CardsMsLoads[i].gameObject,false);
            }
   
        }
    }
}
