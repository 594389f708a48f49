/*
 * Shows the limited-fight win screen. Tween_Treasure slides the chest in, then enables its
 * collider and loops animation "A". Clicking the chest shows the exit button and fills the award
 * panel with exp and coins from the current enemy formation. When cards dropped, it also starts
 * DropBigCardsManager and places the award panel at a different spot.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class FightResultLimitWin : MonoBehaviour
{
    public GameManager GameManager;
    public GameObject Award;
    public UILabel LabelValueGold;
    public UILabel LabelValueCoin;
    
    public GameObject ExitButton;

    //新需求
    public GameObject Treasure;

    public float TreasurePosY;
    public float TreasureMoveTime;

    public SkeletonAnimation TeasureAniOb;

    public DropBigCardsManager DropBigCardsManager;


    
    private IEnumerator IE_Award_Show()
    {
        int coins = DataSource.CurrentEnemyZhen.Coin;
        int exp = DataSource.CurrentEnemyZhen.Exp;


        if (TryShowCard(DataSource.DropFightCards))
        {
            DropBigCardsManager.SetCardsInfo();
            DropBigCardsManager.Go();
                
            // The award panel goes to one of two fixed local positions depending on whether any
            // cards dropped.
            Award.transform.localPosition = new Vector3(5000, -1500, 0);
        }
        else
        {
            Award.transform.localPosition = new Vector3(-2000, 1500, 0);
        }

        Award_Show(exp, coins);

        // The coroutine has no waits, so the whole body runs in the frame StartCoroutine is
        // called.
        yield break;

    }
    
    private bool TryShowCard(List<DataSource.DropFightCard> cards)
    {
        // An empty drop list means no card reveal; a null list would throw on Count.
        if (cards.Count == 0)
        {
            return false;
        }

        return true;
    }

    //新需求
    public void Tween_Treasure()
    {
        Treasure.SetActive(true);
        LeanTween.moveLocalY(Treasure, TreasurePosY, TreasureMoveTime)
            .setEase(LeanTweenType.easeInOutQuad)
            .setOnComplete(FinishTween_Teasure);
    }

    void FinishTween_Teasure()
    {
        // The chest becomes clickable only after its slide finishes, so it cannot be opened
        // mid-move.
        TeasureAniOb.GetComponent<BoxCollider>().enabled = true;            
        TeasureAniOb.skeleton.SetSlotsToSetupPose();
        TeasureAniOb.state.SetAnimation(0, "A", true);
    }

    private void Award_Show(int exp = 0, int coins = 0)
    {
        Award.SetActive(true);

        LabelValueGold.text = exp.ToString();
        LabelValueCoin.text = coins.ToString();
    }

    public void OnClick_Treasure()
    {
        Show_ButtonRestart();
        StartCoroutine(IE_Award_Show());
    }

    //按钮出现
    private void Show_ButtonRestart()
    {
        // Activating only when inactive makes repeated chest clicks harmless for the button.
        if (!NGUITools.GetActive(ExitButton))
        {
            ExitButton.SetActive(true);
        }
    }

    public void Exit()
    {
        ExitButton.SetActive(false);
    }
}
