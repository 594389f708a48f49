using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists up to six battle drops. Start wires each item's click to CardShow, which passes that
/// item's CardMs to ShowFightCard.Setup. SetCardsInfo hides every item and gives drop entries 0 to
/// 5 to their items; Go then shows the same number of items and repositions the grid, so
/// SetCardsInfo should run first.
/// </summary>
public class DropCardsManager : MonoBehaviour {

    public UIGrid MyUiGrid;
    public List<DropCardItem> Cards;
    public ShowFightCard ShowCard;

    void Start()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            UIEventListener.Get(Cards[i].gameObject).onClick = this.CardShow;
        }
    }

    public void CardShow(GameObject ob)
    {
        DataSource.DropFightCard card = ob.GetComponent<DropCardItem>().CardMs;
        ShowCard.Setup(card);
    }



    public void SetCardsInfo()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            Cards[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < DataSource.DropFightCards.Count; i++)
        {
            // Cards needs at least as many items as drops shown, up to six.
            if (i > 5)
            {
                break;
            }
            DataSource.DropFightCard card = DataSource.DropFightCards[i];          
            Cards[i].Setup(card);
        }
    }

    public void Go()
    {
        for (int i = 0; i < DataSource.DropFightCards.Count; i++)
        {
            if (i > 5)
            {
                break;
            }
            Cards[i].gameObject.SetActive(true);
        }

        this.MyUiGrid.repositionNow = true;
    }

}
