/*
 * Holds one DataSource.DropFightCard in CardMs, which DropCardsManager reads when the item is
 * clicked.
 */
using UnityEngine;

public class DropCardItem : MonoBehaviour
{
    //是否为英雄卡
    public bool IsCard;

    public UITexture HeroIcon;
    public GameObject Frag;

    public DataSource.DropFightCard CardMs;

    public void Setup(DataSource.DropFightCard info)

    {

    }

}
