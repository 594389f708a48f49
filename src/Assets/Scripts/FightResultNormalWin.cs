/*
 * Plays the victory sequence for a normal battle. Go fills the drop-card display and starts a
 * timed coroutine. The coroutine shows the NPC icon and the score panel, counts up coins,
 * experience and possibly friendship, plays the card drop, and then picks the rating animation
 * from the star count. All values are read from DataSource static state, which must be filled
 * before Go is called. OnFinishAnimation, if set, runs about 3.7 s after start (0.5 + 0.7 + 1 +
 * 0.5 + 1).
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;

public class FightResultNormalWin : MonoBehaviour
{
    public UILabel Money;
    public UILabel Exp;
    public UILabel Friendship;
    public GameObject FriendSprite;
    public DropCardsManager DropCardsManager;
    public AnimationCurve HeroCurve;
    public GameObject Score;
    public ShengJI ShengJi;
    public GameObject PingJia;
    public GameObject Npc_zuoci_Icon;

    /// <summary>
    /// Optional callback raised once the whole sequence has played; it is skipped when null.
    /// </summary>
    public Action OnFinishAnimation;
    public List<HeroConfig> heros = new List<HeroConfig>();

    public void Go()
    {
        SetDropCardsInfo();
        StartCoroutine(AnimationGo());
    }

    void SetDropCardsInfo()
    {
        DropCardsManager.SetCardsInfo();
    }

    IEnumerator AnimationGo()
    {
        // Shown totals add the enemy's base amount and the shown reward, for example 100 + 50
        // coins gives a count-up to 150.
        int coins = DataSource.CurrentEnemyZhen.Coin + DataSource.RewardForShow.Coin;
        int exp = DataSource.CurrentEnemyZhen.Exp + DataSource.RewardForShow.Exp;
        NpcGo();
        yield return new WaitForSeconds(0.5f);
        PlayAni_Score();
        yield return new WaitForSeconds(0.7f);
        TweenScore(coins, exp);
        yield return new WaitForSeconds(1f);
        PlayAni_CardDrop();
        yield return new WaitForSeconds(0.5f);
        PlayAni_PingJia();

        yield return new WaitForSeconds(1f);
        if (OnFinishAnimation != null)
        {
            OnFinishAnimation();
        }
    }

    void PlayAni_Score()
    {
        Score.SetActive(true);
    }

    void PlayAni_PingJia()
    {

        PingJia.SetActive(true);
        // Win_star values other than 1, 2 or 3 leave the skeleton's current animation name
        // unchanged, though PingJia is still shown.
        switch (DataSource.Win_star)
        {
            case 1:
                PingJia.GetComponent<SkeletonAnimation>().AnimationName = "1S";
                break;
            case 2:
                PingJia.GetComponent<SkeletonAnimation>().AnimationName = "2S";
                break;
            case 3:
                PingJia.GetComponent<SkeletonAnimation>().AnimationName = "3S";
                break;
        }
    }


    void PlayAni_CardDrop()
    {
        DropCardsManager.Go();
    }

    void TweenScore(int coins, int exp)
    {
        Money.gameObject.SetActive(true);
        Exp.gameObject.SetActive(true);
        // Friendship is shown when an aid hero took part or the reward carries points. HasAidHero
        // is cleared so a later call does not show it again because of the same aid.
        if (DataSource.HasAidHero || (DataSource.RewardForShow != null && DataSource.RewardForShow.Point > 0))
        {
            DataSource.HasAidHero = false;
            FriendSprite.gameObject.SetActive(true);
            Friendship.gameObject.SetActive(true);
            // AddFriendShip accumulates across calls, and the tween counts up to this running
            // total rather than to this battle's points alone.
            DataSource.AddFriendShip += DataSource.RewardForShow.Point;
            LTDescr ltMessage = LeanTween.value(gameObject, TweenFriend, 0f, (float)DataSource.AddFriendShip, 1.5f);

        }
        // Coins count up over 1 s and experience over 1.5 s, both starting from 0.
        LTDescr ltDescr = LeanTween.value(gameObject, TweenMoney, 0f, (float)coins, 1f);
        LTDescr ltDescr2 = LeanTween.value(gameObject, TweenExp, 0f, (float)exp, 1.5f);

    }

    void TweenFriend(float val)
    {
        // The cast truncates, so an intermediate tween value of 149.7 shows as 149.
        int n = (int)val;
        Friendship.text = n.ToString();
    }

    void TweenMoney(float val)
    {
        int n = (int)val;
        Money.text = n.ToString();
    }

    void TweenExp(float val)
    {
        int n = (int)val;
        Exp.text = n.ToString();
    }

    void NpcGo()
    {
        Npc_zuoci_Icon.SetActive(true);
    }
}
