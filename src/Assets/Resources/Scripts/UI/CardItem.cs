/*
 * Backs one hero card on the lineup screen. The static CList holds every enabled card: OnEnable
 * adds it and OnDisable removes it. Selection, State clearing and link-skill checks all walk that
 * list. Each Setup_* call caches the owning UiEmbattle, copies hero data through GetHeroMs, hides
 * or keeps the tag, and then hands the card back to one of UiEmbattle's resource checks. Rest
 * unspawns the card through Breed, resets its flags and reparents it under the screen's Bag, so it
 * needs _uiEmbattle to be set first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CardItem : MonoBehaviour
{
    // ReSharper disable once InconsistentNaming
    public GameObject MyLoadHero;

    // ReSharper disable once InconsistentNaming
    public UITexture HeroImage;

    // ReSharper disable once InconsistentNaming
    public GameObject MyModle;

    // ReSharper disable once InconsistentNaming
    public SkeletonAnimation SkeletonAnimation;

    // ReSharper disable once InconsistentNaming
    public GameObject Leader;

    // ReSharper disable once InconsistentNaming
    public int FightValue;

    // ReSharper disable once InconsistentNaming
    public GameObject Warning;

    // ReSharper disable once InconsistentNaming
    public GameObject Lainxue;

    // ReSharper disable once InconsistentNaming
    public bool IsWaring;

    // ReSharper disable once InconsistentNaming
    public bool HasLianXie;

    // ReSharper disable once InconsistentNaming
    public BattleConfig MyHerosMs;

    // ReSharper disable once InconsistentNaming
    public BoxCollider BoxCollider;

    // ReSharper disable once InconsistentNaming
    public string MyHeroName;

    // ReSharper disable once InconsistentNaming
    public string MyHeroId;

    // ReSharper disable once InconsistentNaming
    public string MySystemId;

    // ReSharper disable once InconsistentNaming
    public bool Isleader;

    // ReSharper disable once InconsistentNaming
    public bool IsAidHeros;

    // ReSharper disable once InconsistentNaming
    public int MyHeroSeat;

    /// <summary>
    /// Owning screen, filled by the first Setup_* call or looked up from the parents by the State
    /// setter. State, ShowCradInfo and Rest dereference it.
    /// </summary>
    private UiEmbattle _uiEmbattle;

    // ReSharper disable once InconsistentNaming
    public bool _state;
    public GameObject guide;

    /// <summary>
    /// Shared by all instances and holds only cards that are currently enabled, so disabled cards
    /// never take part in selection or link checks.
    /// </summary>
    public static List<CardItem> CList = new List<CardItem>();

    private List<LianXieSkillConfig> lianxueSkills;

    /// <summary>
    /// Cards with a SpringPosition get their collider adjusted once the spring finishes; cards
    /// without one are left alone.
    /// </summary>
    private void Awake()
    {
        var sp = GetComponent<SpringPosition>();

        if(sp)
        {
            sp.onFinished += OnFinish_Pos;
        }
    }

    /// <summary>
    /// Setting true tells UiEmbattle which card is current; setting false only clears the flag. The
    /// parent search starts at transform.parent, not at this object.
    /// </summary>
    public bool State
    {
        get { return _state; }
        set
        {
            _state = value;

            if (_uiEmbattle == null)
            {
                _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
            }
            if (_state)
            {
                _uiEmbattle.SerCurrentCard(gameObject);
            }

        }
    }

    void OnDisable()
    {
        CList.Remove(this);
    }


    void OnEnable()
    {
        CList.Add(this);
    }

    /// <summary>
    /// Order matters: data must be copied before CloseUi and the resource check, which read
    /// IsAidHeros and the hero fields. otherisnull picks which UiEmbattle check receives the card.
    /// </summary>
    public void Setup_AidHero(BattleConfig ms, UiEmbattle uiEmbattle, bool otherisnull = false)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);

        CloseUi();

        if (otherisnull)
        {
            SetupPerson_LoadAidHeroOtherIsNull();
        }
        else
        {
            SetupPerson_LoadAidHero();
        }
    }

    public void Setup_Load(BattleConfig ms, UiEmbattle uiEmbattle)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);

        CloseUi();

        SetupPerson_Load();
    }

    public void Setup_Selecet(BattleConfig ms, UiEmbattle uiEmbattle)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);

        CloseUi();

    }

    /// <summary>
    /// Only cards that are already true go through the setter, so cards that are off never trigger
    /// a parent lookup.
    /// </summary>
    public static void SetOff()
    {
        foreach (var cardItem in CList)
        {
            if (cardItem.State == true)
                cardItem.State = false;
        }
    }

    /// <summary>
    /// Seats are row-major with three columns, so row 2, column 1 gives 1 + 3 = 4. The seat is
    /// written into MyHerosMs and that same object is returned; MyHeroSeat is left unchanged.
    /// </summary>
    public BattleConfig GetMySeat(int row, int column)
    {
        MyHerosMs.seat = column + ((row - 1) * 3);
        return MyHerosMs;
    }

    /// <summary>
    /// Exclusive selection: this card becomes current and every other card in CList is cleared,
    /// then the info panel is shown. SelectThisAsDefault does the same without the panel.
    /// </summary>
    public void SeleceThis()
    {
        foreach (var cardItem in CList)
        {
            if (cardItem == this)
            {
                cardItem.State = true;
            }
            else
            {
                cardItem.State = false;
            }
        }

        ShowCradInfo();
    }

    public void SelectThisAsDefault()
    {
        foreach (var cardItem in CList)
        {
            if (cardItem == this)
            {
                cardItem.State = true;
            }
            else
            {
                cardItem.State = false;
            }
        }
    }

    //卸装武将
    public void Leader_Cancel()
    {
        Isleader = false;
        // Aid cards keep their tag and hero Type; only the flag is cleared.
        if (IsAidHeros)
        {
            return;
        }

        // An Unknown Type is left as is; any other Type is demoted to General and the tag is
        // hidden.
        if (MyHerosMs.hero.Type != (int)SurpportCardType.Unknown)
        {
            MyHerosMs.hero.Type = (int)SurpportCardType.General;
            Leader.SetActive(false);
        }
    }

    // 是否为主将
    public void Leader_Set()
    {
        Isleader = true;
        MyHerosMs.hero.Type = (int)SurpportCardType.Leader;
        // The Leader object also shows the aid tag, so its sprite is reset every time.
        Leader.GetComponent<UISprite>().spriteName = "tongshuai_tag";
        Leader.SetActive(true);
    }

    /// <summary>
    /// Starts from cleared and recomputes. For each link skill of this hero it looks through CList
    /// for a card whose hero name equals the target. The break leaves only the inner loop, but the
    /// indicator stays on once any match is found.
    /// </summary>
    public void CheckLianXie()
    {
        if (HasLianXie)
        {
            SetLianXie(false);
        }

        if (MyHerosMs.hero == null)
        {
            return;
        }
        lianxueSkills = DataReader.GetLianXieSkillConfig(MyHerosMs.hero.Name);

        foreach (var skill in lianxueSkills)
        {
            foreach (var item in CardItem.CList)
            {
                if (item.MyHerosMs == null)
                {
                    continue;
                }
                if (item.MyHerosMs.hero == null)
                {
                    continue;
                }
                if (item.MyHerosMs.hero.Name == skill.TargetHeroNameSt)
                {
                    SetLianXie(true);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Keeps the indicator object and HasLianXie in step.
    /// </summary>
    public void SetLianXie(bool b)
    {
        Lainxue.SetActive(b);
        HasLianXie = b;
    }


    /// <summary>
    /// Turns a leader into an aid card; Aider_Set below does the same but leaves Isleader
    /// untouched.
    /// </summary>
    public void SetAid()
    {
        Isleader = false;
        IsAidHeros = true;
        Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag";
        Leader.SetActive(true);
    }

    /// <summary>
    /// Called by every Setup_* path. Isleader is derived from the hero Type, and the portrait is
    /// loaded from Resources under HeroImages/ plus CardId.
    /// </summary>
    public void GetHeroMs(BattleConfig ms)
    {
        MyHerosMs = ms;

        MySystemId = ms.hero._id;
        MyHeroId = ms.hero.CardId;
        MyHeroName = MyHerosMs.hero.Name;

        MyHeroSeat = ms.seat;

        Isleader = ms.hero.Type == (int)SurpportCardType.Leader ? true : false;

        Texture2D tex = Resources.Load("HeroImages/" + MyHeroId) as Texture2D;
        HeroImage.mainTexture = tex;
        HeroImage.MakePixelPerfect();
        MyModle.SetActive(false);
        CalculateFightValue();
    }

    public void Aider_Set()
    {
        IsAidHeros = true;
        Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag";
        Leader.SetActive(true);
    }

    public void Rest()
    {
        // The card is unspawned first, and only then are its flags reset and the card reparented
        // under Bag.
        Breed.Instance().Get("CardItem").Unspawn(gameObject);

        var dd = GetComponent<MyDragDrop>();
        if (dd)
        {
            dd.enabled = true;
        }
        Isleader = false;
        IsAidHeros = false;
        Warning.SetActive(false);
        Lainxue.SetActive(false);
        lianxueSkills = null;
        FightValue = 0;
        MyHeroSeat = 0;
        transform.parent = _uiEmbattle.Bag.transform;
    }

    // ReSharper disable once FunctionComplexityOverflow
    public void SetWarning()
    {
        Warning.SetActive(false);
        IsWaring = false;

        if (MyHerosMs == null)
        {
            return;
        }

        if (MyHerosMs.hero.BaseData.Character != (int)DataManager.HeroCharacter.Fighter)
        {
            return;
        }
        if (MyHeroSeat == 1 || MyHeroSeat == 4)
        {
            return;
        }
        IsWaring = true;
        Warning.SetActive(true);
    }

    void CalculateFightValue()
    {
        // The fight number is truncated to an int.
        FightValue = (int)MyHerosMs.hero.HeroFightNum();
    }

    /// <summary>
    /// Aid cards keep their tag visible; all other cards hide it.
    /// </summary>
    void CloseUi()
    {
        if (IsAidHeros)
        {
            return;
        }
        Leader.SetActive(false);
    }



    void ShowCradInfo()
    {
        _uiEmbattle.SelectCard(this, true);
    }

    void SetupPerson_LoadAidHero()
    {
        _uiEmbattle.CheckAidHerosRes(this);
    }

    void SetupPerson_LoadAidHeroOtherIsNull()
    {
        _uiEmbattle.CheckAidHerosResOhterIsNull(this);
    }

    void SetupPerson_Load()
    {
        _uiEmbattle.CheckResoure(this);
    }

    void SetupPerson_Select()
    {
    }

    private void OnFinish_Pos()
    {
        // The collider is fetched lazily the first time a spring finishes.
        if (!BoxCollider)
        {
            BoxCollider = GetComponent<BoxCollider>();
        }

        BoxCollider.center = new Vector3(0, 0, -2f);
    }

    public void RemoveSelf()
    {
        SetLianXie(false);
    }
}
