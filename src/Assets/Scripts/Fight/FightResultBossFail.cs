/*
 * Shows the boss-fight result screen. Go sets the leader's card, collects the drop qualities,
 * assigns drop card textures and adds the drops to the bag. It then runs a timed sequence: score
 * panel at 0.5 s, NPC icon at 1.0 s, coin and exp counters at 2.0 s, the card-drop step at 3.5 s
 * and OnFinishAnimation at 4.5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class FightResultBossFail : MonoBehaviour
{
    public GameObject Hero;
    public UILabel Money;
    public UILabel Exp;
    public UILabel Friendship;
    public GameObject FriendSprite;
    public GameObject FightResultUi;
    public DropCardsManager DropCardsManager;

    public AnimationCurve HeroCurve;
    public GameObject FaZhen;
    public GameObject Score;
    public ShengJI ShengJi;
    public GameObject LevelTip;
    public GameObject PingJia;
    public GameObject EscFightResultbtn;
    public GameObject Npc_zuoci_Icon;
    public GameObject PauseButton;
    public Action OnFinishAnimation;
    public List<HeroConfig> heros = new List<HeroConfig>();
    /// <summary>
    /// Parallel to heros by index: entry i holds heros[i].LvData.Quality, filled by SetHeroInt.
    /// </summary>
    private List<int> heroQus = new List<int>();

    void Start()
    {
    }

    void SetHeroInt(List<HeroConfig> heroQuList)
    {
        List<int> intList = new List<int>();

        foreach (HeroConfig h in heroQuList)
        {
            intList.Add(h.LvData.Quality);
        }
        heroQus = intList;
    }

    void BossGetCard(List<HeroConfig> heroscardList)
    {
        UIDataManager.Instance.AddBag(heroscardList);
    }

    void SetHeroIcon(RoleData leaderhero)
    {
        if (leaderhero == null)
        {
            return;
        }
        string imageName = UITool.GetCardResName(leaderhero.Name, leaderhero.Quality);
        TextureManager.Instance.card.SetTexture(imageName, Hero.GetComponent<UITexture>());

    }

    void SetDropHeros(List<HeroConfig> dropHeroConfigs, List<int> heroInts)
    {
        if (dropHeroConfigs.Count != 0)
        {
            for (int i = 0; i < dropHeroConfigs.Count; i++)
            {
                // heroInts and DropCardsManager.Cards are indexed with the same i, so each needs
                // at least as many entries as dropHeroConfigs.
                string imageName = UITool.GetCardResName(dropHeroConfigs[i].Name, heroInts[i]);
                print(imageName);
                // Renames this component's GameObject, so after the loop it carries the last
                // drop's image name.
                name = imageName;
                DropCardItem a = DropCardsManager.Cards[i].GetComponent<DropCardItem>();

                TextureManager.Instance.card.SetTexture(imageName, a.HeroIcon);
                if (dropHeroConfigs[i].Country == 0)
                {
                    // Country 0 is rewritten to 4 on the shared HeroConfig, after its texture has
                    // been set.
                    dropHeroConfigs[i].Country = 4;
                }
            }
        }
    }

    IEnumerator AnimationGo(int count)
    {
        yield return new WaitForSeconds(0.5f);
        PlayAni_Score();
        yield return new WaitForSeconds(0.5f);
        NpcGo();
        yield return new WaitForSeconds(1);

        // Requires DataSource.CurrentEnemyZhen to be set by the time this step runs, two seconds
        // into the sequence.
        int coins = DataSource.CurrentEnemyZhen.Coin;
        int exp = DataSource.CurrentEnemyZhen.Exp;
        TweenScore(coins, exp);

        yield return new WaitForSeconds(1.5f);
        PlayAni_CardDrop(count);

        yield return new WaitForSeconds(1);

        if (OnFinishAnimation != null)
        {
            OnFinishAnimation();
        }
    }

    void PlayAni_CardDrop(int count)
    {
    }

    void TweenScore(int coins, int exp)
    {
        Money.gameObject.SetActive(true);
        Exp.gameObject.SetActive(true);

        if (DataSource.HasAidHero)
        {
            // The aid flag is cleared when shown, so the friendship counter (0 to 10 over 1.5 s)
            // appears only for the result that follows an aided fight.
            DataSource.HasAidHero = false;
            FriendSprite.gameObject.SetActive(true);
            Friendship.gameObject.SetActive(true);
            LeanTween.value(gameObject, TweenFriend, 0f, 10, 1.5f);
        }

        // The counters tween a float and the labels show it truncated; e.g. 49.9 displays 49. The
        // tween ends on the target, so the final text equals coins and exp.
        LeanTween.value(gameObject, TweenMoney, 0, coins, 1f);
        LeanTween.value(gameObject, TweenExp, 0, exp, 1.5f);
    }

    void TweenFriend(float val)
    {
        int dis = (int)val;
        Friendship.text = dis.ToString();
    }

    void TweenMoney(float val)
    {

        int dis = (int)val;
        Money.text = dis.ToString();
    }

    void TweenExp(float val)
    {
        int dis = (int)val;
        Exp.text = dis.ToString();
    }

    void HeroGo()
    {
        Hero.gameObject.SetActive(true);
    }

    public void Go(RoleData leaderhero)
    {
        SetHeroIcon(leaderhero);
        SetHeroInt(heros);
        // SetHeroInt must run first so that heroQus lines up with heros.
        SetDropHeros(heros, heroQus);
        BossGetCard(heros);
        StartCoroutine(AnimationGo(heros.Count));
    }

    public void PlayAni_FaZhen()
    {
        FaZhen.SetActive(true);
    }

    public void PlayAni_Score()
    {
        Score.SetActive(true);
    }

    public void PlayAni_PingJia(int pingjia)
    {

        PingJia.SetActive(true);
        int value = pingjia;

        // Values other than 1–3 still show PingJia but leave its animation unchanged.
        switch (value)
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

    void NpcGo()
    {
        Npc_zuoci_Icon.SetActive(true);
    }


}
