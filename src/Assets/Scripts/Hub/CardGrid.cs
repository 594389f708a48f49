/*
 * Runs a card-reveal sequence. Setup spawns one pooled "TenCard" per entry and starts AnimationGo,
 * which mutes music, lays the cards out in two rows with CardSort, waits until every move tween
 * has finished, then shows Button1 and Button2. Each finished move tween starts that card's
 * rotation and bumps _myCount, the counter AnimationGo polls. Reset, also run on disable, stops
 * the sequence, returns the cards to the pool and hides the mask; MaskOn and MaskOff fade the mask
 * with tweens on this object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardGrid : MonoBehaviour
{
    public GameObject Button1;
    public GameObject Button2;
    public GameObject Camera;
    public GameObject AnimatCamera;
    public UISprite Mask;
    public CameraDrag DragOb;
    public List<GameObject> CardListOb;
    public int MaxPerLine;
    public float RoteTime;
    public GameObject CardPrefabs;

    private int _depth = 1;
    private GameObject _myCards;
    /// <summary>
    /// Counts cards whose move tween has completed; AnimationGo compares it with CardListOb.Count,
    /// and Reset zeroes it.
    /// </summary>
    private int _myCount;
    public float CellWidth = 150f;
    public float CellHeight = 200;


    /// <summary>
    /// Holds the music volume from before AnimationGo mutes it; nothing in this class writes it
    /// back to AudioTool.musicVolume.
    /// </summary>
    public static float MusicVolume;

    private void Awake()
    {
        transform.localPosition = new Vector3(-380, 0, 200f);
        // The pool named "TenCard" is built from CardPrefabs, with 10 instances preloaded under
        // this object; Setup and Reset spawn and return cards through the same name.
        Breed.Instance().Create("TenCard", CardPrefabs);
        Breed.Instance().Get("TenCard").Preload(10, gameObject, default(Vector3));
    }

    /// <summary>
    /// The four lists are read by the same index, so each needs at least configs.Count entries.
    /// </summary>
    public void Setup(List<HeroConfig> configs, List<bool> bSuipianList, List<LianChou.MyHero.CardType> types,
        List<int> amountList)
    {
        for (var i = 0; i < configs.Count; i++)
        {
            var ma = Breed.Instance().Get("TenCard")
                .Spawn(new Vector3(900f, 0, 300f), Quaternion.identity, transform, true).GetComponent<CardAnimaControl>();
            ma.transform.localScale = Vector3.one;
            CardListOb.Add(ma.gameObject);


            // amount and CardType are in place before ma.Setup runs.
            ma.amount = amountList[i];
            ma.CardType = types[i];
            ma.Setup(configs[i], bSuipianList[i]);
        }

        StartCoroutine(AnimationGo());
    }


    private IEnumerator AnimationGo()
    {
        // The volume is saved before it is forced to 0.
        MusicVolume = AudioTool.musicVolume;

        AudioTool.musicVolume = 0;
        yield return new WaitForSeconds(1.5f);
        CardSort();
        // Polls every 0.2 s and ends only once all the completion callbacks from CardSort have
        // run, or when Reset stops every coroutine.
        while (true)
        {
            if (_myCount >= CardListOb.Count)
            {
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(1f);
        SelectRever();
    }

    private void CardSort()
    {
        // The first Count/2 cards form a top row at y 400, and the rest a bottom row at y -200.
        // Each row spreads over 2000 units using integer division. For 10 cards, both rows sit at
        // x 40, 440, 840, 1240 and 1640; for 3 cards, the top row has one card at 40 and the
        // bottom row has two, at 40 and 1040.
        for (var i = 0; i < CardListOb.Count / 2; i++)
        {
            var j1 = i;
            // j1 copies i so each completion callback keeps its own index rather than the shared
            // loop variable.
            LeanTween.moveLocal(CardListOb[i], new Vector3(40 + j1 * (2000 / (CardListOb.Count / 2)), 400f, 300f), 0.6f)
                .setDelay(0.1f * i).setOnComplete(() =>
                {
                    CardListOb[j1].GetComponent<CardAnimaControl>().StartRot(CellWidth, AnimatCamera);
                    AudioTool.PlaySound("Chouka2.mp3");
                    _myCount++;
                });
        }

        for (var i = CardListOb.Count / 2; i < CardListOb.Count; i++)
        {
            var i1 = i;
            // The delay keeps growing with i across both rows, so of ten cards the sixth starts
            // after 0.5 s and the last after 0.9 s.
            LeanTween.moveLocal(CardListOb[i],
                    new Vector3(40 + (i1 - CardListOb.Count / 2) * (2000 / (CardListOb.Count - CardListOb.Count / 2)),
                        -200f, 300f), 0.6f)
                .setDelay(0.1f * i).setOnComplete(() =>
                {
                    CardListOb[i1].GetComponent<CardAnimaControl>().StartRot(CellWidth, AnimatCamera);
                    AudioTool.PlaySound("Chouka2.mp3");
                    _myCount++;
                });
        }
    }

    private void OnDisable()
    {
        Reset();
    }

    public void SelectOne(GameObject o)
    {
        foreach (var card in CardListOb)
        {
            if (card == o)
            {
                continue;
            }
            // Only the other cards lose their colliders; o keeps whatever state it already had.
            card.GetComponent<Collider>().enabled = false;
        }
    }

    public void SelectNull()
    {
        foreach (var card in CardListOb)
        {
            card.GetComponent<Collider>().enabled = false;
        }
    }

    public void SelectRever()
    {
        // Cancelling tweens on this object stops a running mask fade before the buttons appear.
        LeanTween.cancel(gameObject);
        Button1.SetActive(true);
        Button2.SetActive(true);
    }

    public void Reset()
    {
        StopAllCoroutines();
        foreach (var card in CardListOb.Where(x => x != null))
        {
            // The card's tweens are cancelled before it goes back to the pool, so a pending
            // callback cannot later rotate it or bump _myCount.
            LeanTween.cancel(card);
            Breed.Instance().Get("TenCard").Unspawn(card);
        }
        _myCount = 0;
        CardListOb.Clear();
        Mask.alpha = 0;
    }

    public void ResetBtn()
    {
        if (Button1 != null)
        {
            Button1.SetActive(false);
        }
        if (Button2 != null)
        {
            Button2.SetActive(false);
        }

    }

    private IEnumerator StartAnimat()
    {
        // One card starts rotating every 0.3 s, then the buttons show after a further 1.5 s: ten
        // cards take 3 s plus 1.5 s.
        for (var i = 0; i < CardListOb.Count; i++)
        {
            yield return new WaitForSeconds(0.2f);
            CardListOb[i].GetComponent<CardAnimaControl>().StartRot(CellWidth, AnimatCamera);
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1.5f);
        SelectRever();
    }

    public void MaskOn()
    {
        LeanTween.cancel(gameObject);
        // Fades Mask alpha from 0 to 1 over 0.6 s through Vlaue; the cancel first keeps an earlier
        // fade on this object from fighting it.
        LeanTween.value(gameObject, Vlaue, 0, 1f, 0.6f);
    }

    private void Vlaue(float val)
    {
        Mask.alpha = val;
    }

    public void MaskOff()
    {
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, Vlaue, 1f, 0f, 1f);
    }

    public void Clear()
    {
        foreach (var i in CardListOb.Where(x => x != null))
        {
            // Each card clears itself before Reset cancels its tweens and returns it to the pool.
            i.GetComponent<CardAnimaControl>().Clear();
        }
        Reset();
    }
}
