/*
 * Shows the boss-win result screen. Go reveals the score panel and starts a coroutine that counts
 * coins and exp up from Global.enimyCreateConfig. The treasure appears after 1.5 s and
 * OnFinishAnimation fires 2 s later. Clicking the treasure shows the dropped cards and brings up
 * the exit button 2.5 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LorbeTix;
using System;

public class FightResultBossWin : MonoBehaviour {
	
	public UILabel Money;
	public UILabel Exp;

    //结算
    public GameObject Score;
    /// <summary>
    /// Needs at least as many entries as dropped cards, since ShowCards indexes it directly.
    /// </summary>
    public GameObject[] Mycards;
    public GameObject Cardgrid;

    public GameObject Treasure;
    public GameObject ExitButton;

    public Action OnFinishAnimation;
	public GameManager GameManager;

    public DropBigCardsManager DropBigCardsManager;

    public List<HeroConfig> heros = new List<HeroConfig>();

    private void ShowCards(List<HeroConfig> dropHeroConfigs)
    {
        if (dropHeroConfigs.Count != 0)
        {
            for (int i = 0; i < dropHeroConfigs.Count; i++)
            {
                Mycards[i].SetActive(true);

                Mycards[i].GetComponent<CardMsLoad>().Setup(dropHeroConfigs[i], false, true);
            }

            if (Cardgrid != null)
            {
                // Newly activated cards are re-laid out by the grid on its next update.
                Cardgrid.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }

    IEnumerator AnimationGo()
    {
        int coins = Global.enimyCreateConfig.Coin;
        int exp = Global.enimyCreateConfig.Exp;

        TweenScore(coins, exp);

        yield return new WaitForSeconds(1.5f);
        ShowTreasure();
        yield return new WaitForSeconds(2);

        if (OnFinishAnimation != null)
        {
            OnFinishAnimation();
        }
    }

    void TweenScore(int coins, int exp)
    {
        Money.gameObject.SetActive(true);
        Exp.gameObject.SetActive(true);

        LeanTween.value(gameObject, TweenMoney, 0, coins, 1f);
        LeanTween.value(gameObject, TweenExp, 0, exp, 1.5f);
    }

    void TweenMoney(float val)
    {
        // The float from the tween is truncated, so the label shows whole numbers ending exactly
        // on the target.
        int dis = (int)val;
        Money.text = dis.ToString();
    }

    void TweenExp(float val)
    {
        int dis = (int)val;
        Exp.text = dis.ToString();
    }

    void PlayAni_Score()
    {
        Score.SetActive(true);
    }

    void ShowTreasure()
    {
        this.Treasure.SetActive(true);
    }

    void ShowExitButton()
    {
        this.ExitButton.SetActive(true);
    }

    public void Go()
    {
        PlayAni_Score();
        StartCoroutine(AnimationGo());
    }

    public void TreasureOnClick()
    {
        ShowCards(heros);
        // Scheduled by method-name string, so ShowExitButton must keep this name.
        Invoke("ShowExitButton", 2.5f);
    }

    public void ExitScene()
    {
        this.ExitButton.SetActive(false);
    }
}
