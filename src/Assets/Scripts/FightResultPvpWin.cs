/*
 * Shows the arena victory result. Awake caches the rank labels and hides the rank panels. Go
 * starts a coroutine that reveals the NPC icon and the score, tweens coins, experience, gold and
 * the win count, and then shows the rank panel with the current rank, an up or down marker with
 * the step count, and the best rank. Awake must have run before SetRank and SetMostRank, because
 * they write to the cached labels. Rank labels end with the suffix "名".
 */
using UnityEngine;
using System.Collections;

public class FightResultPvpWin : MonoBehaviour
{
    public GameObject Score;
    public ShengJI ShengJi;
    public UILabel Money;
    public UILabel Exp;
    public UILabel Gold;

    public DropCardsManager DropCardsManager;
    public GameObject Npc_zuoci_Icon;


    public GameObject PvPRank;
    public GameObject NowPvPRank;
    public GameObject MostPvPRank;
    public GameObject PvPRankUp;
    public GameObject PvPRankDown;
    //上升几名，下降几名
    public GameObject PvpRankUpNum;
    public GameObject PvPRankDownNum;

    /// <summary>
    /// Cached in Awake from the matching GameObjects so that tween callbacks can write text without
    /// repeated GetComponent calls.
    /// </summary>
    private UILabel _pvprankupnum;
    private UILabel _pvprankdownnum;
    private UILabel  _nowpvprank;
    private UILabel _mostpvprank;

    private int _repvprank = 0;
    void Awake()
    {
        _pvprankdownnum = PvPRankDownNum.GetComponent<UILabel>();
        _pvprankupnum = PvpRankUpNum.GetComponent<UILabel>();
        _nowpvprank = NowPvPRank.GetComponent<UILabel>();
        _mostpvprank = MostPvPRank.GetComponent<UILabel>();
        // The rank panel and both direction markers start hidden; SetPvPRankEnable and SetRank
        // reveal them later.
        PvPRank.SetActive(false);
        PvPRankUp.SetActive(false);
        PvPRankDown.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }




    public void Go(RoleData leaderhero, int coins, int exp, int gold,int crank,int trank,int mrank,int winCount)
    {
        StartCoroutine(AnimationGp_Pvp(coins, exp, gold,crank, trank, mrank,winCount));
    }

    IEnumerator AnimationGp_Pvp(int coins, int exp, int gold,int crank, int trank, int mrank,int winCount)
    {
        yield return new WaitForSeconds(0.5f);
        NpcGo();
        yield return new WaitForSeconds(0.5f);
        PlayAni_Score();
        yield return new WaitForSeconds(1f);
        // winCount is passed as TweenScore's fourth argument, so it is what the ShengDian label
        // counts up to.
        TweenScore(coins, exp, gold, winCount);
        // The panel is shown before the rank text is set, so the labels become visible together
        // with their values.
        SetPvPRankEnable();
        SetRank(crank, trank);
        SetMostRank(mrank);
        yield return new WaitForSeconds(3f);
    }

    public void PlayAni_Score()
    {
        Score.SetActive(true);
    }

    /// <summary>
    /// Every value counts up from 0. Coins take 1 s; gold, experience and the ShengDian value take
    /// 1.5 s. shengDian defaults to 0, which leaves that label at 0.
    /// </summary>
    void TweenScore(int coins, int exp,int gold,int shengDian=0)
    {                
        LTDescr ltDescr3 = LeanTween.value(gameObject, TweenGold, 0f, (float)gold, 1.5f);
        LTDescr ltDescr = LeanTween.value(gameObject, TweenMoney, 0f, (float)coins, 1f);
        LTDescr ltDescr2 = LeanTween.value(gameObject, TweenExp, 0f, (float)exp, 1.5f);
        LTDescr ltDescr1 = LeanTween.value(gameObject, TweenShengDian, 0, (float)shengDian, 1.5f);
    }


    void TweenGold(float val)
    {
        int n = (int)val;
        Gold.text = n.ToString();
    }

    void TweenShengDian(float val)
    {
        int n = (int)val;
        ShengDian.text =n.ToString();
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


    void TweenRank(float val)
    {
        int n = (int)val;
        if (_nowpvprank != null)
        {
            _nowpvprank.text = n.ToString() + "名";
        }
    }
    /// <summary>
    /// Both the up and the down count labels receive the same number; SetRank chooses which marker
    /// object is active.
    /// </summary>
    void TweenRankUpAndDown(float val)
    {
        int n = (int)val;
        if (_pvprankupnum != null)
        {
            _pvprankupnum.text = n.ToString() + "名";
        }
        if (_pvprankdownnum != null)
        {
            _pvprankdownnum.text = n.ToString()+"名" ;
        }
    }
    #region Pvp结算

    public void SetRank(int crank, int trank)
    {
        // Example: crank 50 and trank 40 give tempstep −10, so PvPRankUp is shown and the count
        // tweens from 0 to 10. crank 40 and trank 50 give +10 and show PvPRankDown. The
        // current-rank label always shows crank directly.
        int tempstep = trank - crank;
        if (tempstep < 0)
        {
            PvPRankUp.SetActive(true);
            PvPRankDown.SetActive(false);
            _nowpvprank.text = crank.ToString() + "名";
            // The step count starts after a 0.4 s delay and runs for 0.4 s.
            LTDescr ltDescr = LeanTween.value(gameObject, TweenRankUpAndDown, 0f, (float)Mathf.Abs(tempstep), 0.4f).setDelay(0.4f);
        }
        if(tempstep>0)
        {
            PvPRankDown.SetActive(true);
            PvPRankUp.SetActive(false);
            _nowpvprank.text = crank.ToString() + "名";
            LTDescr ltDescr = LeanTween.value(gameObject, TweenRankUpAndDown, 0f, (float)Mathf.Abs(tempstep), 0.4f).setDelay(0.4f);
        }
        // Equal ranks hide both markers and start no count tween.
        if (tempstep == 0)
        {
            PvPRankDown.SetActive(false);
            PvPRankUp.SetActive(false);
            _nowpvprank.text = crank.ToString() + "名";
        }
        

    }

    public void SetMostRank(int rank)
    {
        if (_mostpvprank != null)
        {
            _mostpvprank.text = rank.ToString() + "名";
        }
    }

    public UILabel ShengDian;
    public void SetPvPRankEnable()
    {
        PvPRank.SetActive(true);
    }

    public void SetPvPRankDisable()
    {
        PvPRank.SetActive(false);
    }
    #endregion


    void NpcGo()
    {
        Npc_zuoci_Icon.SetActive(true);
    }
}
