/*
 * Character-selection screen. It looks up four item slots with matching daoying objects and three
 * hero card textures by fixed child paths. showByIndex slides the hero cards into a row and fills
 * in the name, description and card art for the first entry of a list. The Enter button sends the
 * choice through SelectInitCard once per Show. Its SelectHero callback stores the returned role,
 * sets the tutorial step to 3 and starts the game. The close button reverses the showByIndex
 * animation and shows UITool.selectCharacter again.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginSelectView : BaseView
{
    private List<GameObject> daoyings;
    private UILabel heroDetial;
    private UILabel heroName;

    public StringDelegate onClickBtn;
    private List<GameObject> Items;
    private GameObject enter;
    private GameObject detials;
    private GameObject title;
    private GameObject close;
    private List<UISprite> bgList;
    private string SelectName;
    private List<UITexture> heros;

    public LoginSelectView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        bgList = new List<UISprite>();
        // The three background sprites sit under the three hero objects, so paths such as
        // Hero/Hero0/BG0 must match the prefab.
        for (var i = 0; i < 3; i++)
        {
            bgList.Add(mTrans.Find("Hero/Hero" + i + "/BG" + i).GetComponent<UISprite>());
        }
        close = mTrans.Find("CloseBtn").gameObject;
        close.SetActive(false);
        title = mTrans.Find("Title").gameObject;
        heroDetial = mTrans.Find("Detial/Label2").GetComponent<UILabel>();
        heroName = mTrans.Find("Detial/Label1").GetComponent<UILabel>();
        detials = mTrans.Find("Detial").gameObject;
        enter = mTrans.Find("Detial/Enter").gameObject;
        Items = new List<GameObject>();
        daoyings = new List<GameObject>();
        // Slots and daoyings share index i from 0 to 3, and every later loop over Items or
        // daoyings assumes exactly four entries.
        for (var i = 0; i < 4; i++)
        {
            daoyings.Add(mTrans.Find("DaoYing/daoying" + i).gameObject);
            Items.Add(mTrans.Find("Item/Item" + i).gameObject);
            MouseClickEvent.Get(Items[i]).onClick = OnItemClick;
        }
        heros = new List<UITexture>();
        for (var i = 0; i < 3; i++)
        {
            heros.Add(mTrans.Find("Hero/Hero" + i).gameObject.GetComponent<UITexture>());
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(enter).onClick = OnBtnClick;
        MouseClickEvent.Get(close).onClick = OnCloseClick;
    }

    private bool HasSelect;

    private void OnBtnClick(GameObject source)
    {
        TalkingDataFunc.SetAccountLevel(1);
        // SetAccountLevel above runs on every tap, but HasSelect lets only the first tap send a
        // request until Show(true) clears the flag.
        if (HasSelect)
        {
            return;
        }
        HasSelect = true;
        UITool.ShowLoading(true, true, string.Empty);
        StatisticsManager.Instance.role_type = SelectName;
        // The statistics calls and the sourcHero preference below run as soon as the request is
        // sent, without waiting for SelectHero.
        Cmds1.SelectInitCard(0, SelectHero);

        PlayerPrefs.SetString("sourcHero", SelectName);
        StatisticsManager.Instance.FinishCreate();
        StatisticsManager.Instance.FinishCreateRoleType();
    }

    private void OnCloseClick(GameObject ob)
    {
        // Fades the slots back in: after 1.3 s each slot's tween moves alpha from 0 to 1 over 0.2
        // s through resetvalue. The daoyings drop back to z 0 at 1.4 s.
        for (var i = 0; i < 4; i++)
        {
            Items[i].SetActive(true);

            LeanTween.value(Items[i], resetvalue, 0f, 1f, 0.2f).setDelay(1.3f);
    
            LeanTween.moveLocalZ(daoyings[i], 0f, 0.1f).setDelay(1.4f);
        }
        // Each slot returns to a fixed local position, alternating between y 40 and y -12, with
        // the same 1.3 s delay as the fade.
        LeanTween.moveLocal(Items[0], new Vector3(-447f, 40f, 0f), 0.2f).setDelay(1.3f);

        LeanTween.moveLocal(Items[1], new Vector3(-125f, -12, 0f), 0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[2], new Vector3(237f, 40f, 0f), 0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[3], new Vector3(558f, -12f, 0f), 0.2f).setDelay(1.3f);

        // The detail panel slides from the y -277 set by showByIndex down to y -500.
        LeanTween.moveLocalY(detials.gameObject, -500f, 0.5f);


        // Cards leave to x -1100 in the order 2, 1, 0. The staggered delays and durations make
        // them arrive at 0.4 s, 0.5 s and 0.6 s.
        LeanTween.moveLocalX(heros[2].gameObject, -1100f, 0.4f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[1].gameObject, -1100f, 0.3f).setDelay(0.2f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[0].gameObject, -1100f, 0.2f).setDelay(0.4f).setEase(LeanTweenType.easeInCirc);

        // The collider stays off until onComplete turns it back on at the end of a later
        // showByIndex.
        close.GetComponent<BoxCollider>().enabled = false;

        title.SetActive(true);
        close.SetActive(false);

        UITool.selectCharacter.Show();
    }

    /// <summary>
    /// This is the LeanTween value callback. Each call sets the alpha of all four slot textures, so
    /// each of the four tweens started in OnCloseClick writes to every slot.
    /// </summary>
    private void resetvalue(float va)
    {
        for (var i = 0; i < 4; i++)
        {
            Items[i].GetComponent<UITexture>().alpha = va;
        }
    }

    private void SelectHero(Role role)
    {
        // The lambda reads UIDataManager.Instance.role when the reply arrives. If the reply comes
        // after the next lines, it updates the role assigned below.
        Cmds1.SetTutorialStep(3, step => UIDataManager.Instance.role.RoleInfo.TutorialStep = step);
        UIDataManager.Instance.localGuideStep = 3;
        UIDataManager.Instance.role = role;
        UITool.ShowLoading(false, true, string.Empty);
        StatisticsManager.Instance.PlayerLogin();
        StatisticsManager.Instance.create_time = UIDataManager.Instance.localTicks.ToString();


        NewGuildManager.Instance.firstAfterWar = true;
        SceneControl.Instance.GameStartEnter();
    }

    private void value(float val)
    {
        for (var i = 0; i < 4; i++)
        {
            Items[i].GetComponent<UITexture>().alpha = val;
        }
    }

    /// <summary>
    /// Runs when card 2's last tween in showByIndex ends, 2.6 s delay plus 0.4 s.
    /// </summary>
    private void onComplete()
    {
        close.GetComponent<BoxCollider>().enabled = true;
    }


    private void OnItemClick(GameObject source)
    {
    }

    /// <summary>
    /// Show(true) re-arms the Enter button and logs entry to the selection screens. Hiding the
    /// screen changes neither.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            HasSelect = false;
        }

        if (isShow)
        {
            StatisticsManager.Instance.EnterUserInterface();
            StatisticsManager.Instance.EnterRoleTypeInterface();
        }
    }

    /// <summary>
    /// Only list[0] is read, so an empty list throws here. The daoyings move to z 10 and the title
    /// hides while the details panel rises to y -277.
    /// </summary>
    public void showByIndex(List<FirstGetNewCardConfig> list)
    {
        for (int i = 0; i < 4; i++)
        {
            LeanTween.moveLocalZ(daoyings[i], 10f, 0.1f);
        }

        title.SetActive(false);

        LeanTween.moveLocalY(detials.gameObject, -277f, 1f);

        for (int i = 0; i < 3; i++)
        {
            heros[i].alpha = 0;
        }

        var info = list[0];
        SelectName = info.HeroName;
        // Qualities map to art levels by integer division (q+1)/2. For example, MinQuality 1 and
        // MaxQuality 5 give min 1 and max 3, so three cards are shown.
        var max = (info.MaxQuality + 1) / 2;
        var min = (info.MinQuality + 1) / 2;

        // A quality span of 3 or less starts the row at -241 with a step of 482. A larger span
        // starts at -339 with a step of 350, putting the cards at -339, 11 and 361.
        var dis = (info.MaxQuality - info.MinQuality) <= 3 ? (-241) : (-339);
        var dis1 = (info.MaxQuality - info.MinQuality) <= 3 ? (482) : (350);

        // All three cards move to dis at 1 s. Cards 1 and 2 move one step further at 1.8 s, and
        // card 2 moves another step at 2.6 s. This leaves cards 0, 1 and 2 at dis, dis+dis1 and
        // dis+2*dis1.
        LeanTween.moveLocalX(heros[2].gameObject, dis, 0.4f).setDelay(1f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[1].gameObject, dis, 0.4f).setDelay(1f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[0].gameObject, dis, 0.4f).setDelay(1f).setEase(LeanTweenType.easeInCirc);

        LeanTween.moveLocalX(heros[1].gameObject, dis + dis1, 0.4f).setDelay(1.8f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[2].gameObject, dis + dis1, 0.4f).setDelay(1.8f).setEase(LeanTweenType.easeInCirc);

        LeanTween.moveLocalX(heros[2].gameObject, dis + (dis1 * 2), 0.4f).setDelay(2.6f).setEase(LeanTweenType.easeInCirc).setOnComplete(onComplete);


        heroName.text = info.HeroName;
        heroDetial.text = info.Des;

        // heros holds three textures, so max-min+1 must not exceed 3. Cards beyond the count keep
        // the alpha 0 set above.
        for (var i = 0; i < (max - min + 1); i++)
        {
            heros[i].alpha = 1f;
            // The name is built by string concatenation, for example CardId 12 at level 2 gives
            // C122.
            var name = "C" + info.CardId + (min + i);
            Log.Fenritia(name, string.Empty);
            TextureManager.Instance.cardHD.SetTexture(name, heros[i]);
        }

        
    }
}
