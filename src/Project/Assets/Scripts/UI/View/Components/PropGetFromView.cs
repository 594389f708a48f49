/*
 * Builds the list of places where an item can be obtained and lets each row jump there. SetFrom
 * combines default sources with drop strings of the form chapter-stage. For each drop string it
 * asks UIDataManager for the stage name asynchronously, classifies the stage by chapter range,
 * removes duplicates by location plus name, and redraws the ClipView from every callback. Each
 * PropGetFromItem shows one source and, when clicked, sends the notification or level-map jump
 * that matches its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 道具的获得来源
/// </summary>
public class PropGetFromVO
{
  public enum Type
  {
    Level = 0,
    GoldShop = 1,
    LiLianShop = 2,
    Extraction = 3,
    LiLian = 4,
    Pata = 5,
    TimeLimitDup = 6
  }
  /// <summary>
  /// 进度
  /// </summary>
  public int chapter;

  /// <summary>
  /// 关卡
  /// </summary>
  public int stage;
  /// <summary>
  /// 地点
  /// </summary>
  public string location;
  /// <summary>
  /// 副本名称
  /// </summary>
  public string name;
  /// <summary>
  /// 获取方式
  /// </summary>
  public Type type;
}

public class PropGetFromItem : BaseItem
{
  public PropGetFromVO vo;

  UILabel nameLabel;
  UILabel locationLabel;

  GameObject confirmBtn;

  public PropGetFromItem(GameObject go, object itemVO) : base(go, itemVO) { }

  protected override void InitStatic()
  {
    base.InitStatic();

    var trans = mTrans.Find("Label_Name");
    if (trans != null) nameLabel = trans.GetComponent<UILabel>();

    trans = mTrans.Find("Label_Location");
    if (trans != null) locationLabel = trans.GetComponent<UILabel>();

    trans = mTrans.Find("Btn_Confirm");
    // Without a Btn_Confirm child, the whole row becomes the click target.
    if (trans != null) confirmBtn = trans.gameObject;
    else confirmBtn = cachedGO;
  }

  protected override void AddEvent()
  {
    if (confirmBtn != null)
    {
      MouseClickEvent.Get(confirmBtn).onClick = OnConfirmBtnClicked;
    }
  }

  void OnConfirmBtnClicked(GameObject source)
  {
    GetTo();
  }

  void GetTo()
  {
    // Shop and dungeon types open a panel with a preselected tab; Level jumps to the exact chapter
    // and stage.
    switch (vo.type)
    {
      case PropGetFromVO.Type.GoldShop://金色神秘商店
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_NEWSHOP", NewShopView.Tab.GoldShop);
        break;
      case PropGetFromVO.Type.LiLianShop://历练商店
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_NEWSHOP", NewShopView.Tab.LilianShop);
        break;
      case PropGetFromVO.Type.Extraction://抽卡
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_STORE");
        break;
      case PropGetFromVO.Type.Level:
        UITool.ToLevelMap(vo.chapter, vo.stage);
        break;
      case PropGetFromVO.Type.LiLian:
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_EXPERICENCE_VIEW");
        break;
      case PropGetFromVO.Type.Pata:
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
        break;
      case PropGetFromVO.Type.TimeLimitDup:
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
        break;
    }
  }

  protected override void UpdateItemVO(object itemVO)
  {
    // Casts with as, so a body of another type leaves vo null and Update shows nothing new.
    vo = itemVO as PropGetFromVO;
    base.UpdateItemVO(itemVO);
  }

  public override void Update()
  {
    if (vo != null)
    {
      locationLabel.text = vo.location;
      nameLabel.text = vo.name;
    }
  }
}

public class PropGetFromView : BaseView
{
  /// <summary>
  /// Keyed by location plus name, so the same source appears only once.
  /// </summary>
  Dictionary<string, PropGetFromVO> getFromList;
  ClipView gainPath;

  public PropGetFromView(GameObject go) : base(go) { }

  protected override void InitStatic()
  {
    gainPath = new ClipView(mGO);
    gainPath.createItem = CreateItem;
    gainPath.Padding = new Vector2(5, 5);
    gainPath.MaxPerLine = 1;

    getFromList = new Dictionary<string, PropGetFromVO>();
  }

  BaseItem CreateItem(GameObject itemGO, object itemVO)
  {
    var item = new PropGetFromItem(itemGO, itemVO);
    return item;
  }

  /// <summary>
  /// Drop strings already handled during the current call, so repeated strings send only one stage
  /// lookup.
  /// </summary>
  List<string> myDrops = new List<string>();

  public void SetFrom(List<string> drops, List<PropGetFromVO> defaultFrom = null)
  {
    // Hidden until there is data to show.
    Show(false);

    getFromList.Clear();
    if (defaultFrom != null)
    {
      for (int i = 0, count = defaultFrom.Count; i < count; i++)
      {
        PropGetFromVO vo = defaultFrom[i];
        string key = vo.location + vo.name;
        if (!getFromList.ContainsKey(key))
        {
          getFromList.Add(key, vo);
        }
      }
    }
    // With no drops, only the defaults are shown, and they appear right away.
    if (drops == null || drops.Count <= 0)
    {
      Show(true);
      gainPath.ResetAllItem(getFromList.Values.ToList());
      return;
    }

    myDrops.Clear();
    for (int i = 0, count = drops.Count; i < count; i++)
    {
      var drop = drops[i];
      if (!myDrops.Contains(drop)) myDrops.Add(drop);
      else continue;
      // "3-5" gives chapter 3 and stage 5.
      var temp = drop.Split('-');
      var vo = new PropGetFromVO();
      vo.chapter = int.Parse(temp[0]);
      vo.stage = int.Parse(temp[1]);
      // Each stage lookup redraws the whole list in its callback, so rows appear as lookups
      // return.
      UIDataManager.Instance.GetStageInfo(vo.chapter, vo.stage, param =>
      {
        // Chapters 1 to 50 are normal levels (chapter 3 gives index 2), 51 to 99 are elite
        // (chapter 53 gives index 2), 100 is the tower, 150 to 199 are timed dungeons, and every
        // other value falls to LiLian.
        if (vo.chapter < 100)
        {
          vo.type = PropGetFromVO.Type.Level;
          int realChapter = vo.chapter <= 50 ? vo.chapter - 1 : vo.chapter - 51;
          string typeName = vo.chapter <= 50 ? Localization.Get("普通") : Localization.Get("精英");
          // Clamps both indices into Language.ChapterNum, so an out-of-range chapter or stage
          // shows the first or last entry.
          vo.location = string.Format(Localization.Get("第{0}章，第{1}关({2})"),
            Language.ChapterNum[Mathf.Clamp(realChapter, 0, Language.ChapterNum.Length - 1)],
            Language.ChapterNum[Mathf.Clamp(vo.stage - 1, 0, Language.ChapterNum.Length - 1)],
            typeName);
        }
        else if (vo.chapter == 100)
        {
          vo.type = PropGetFromVO.Type.Pata;
          vo.location = Localization.Get("爬塔");

        }
        else if (vo.chapter >= 150 && vo.chapter < 200)
        {
          vo.type = PropGetFromVO.Type.TimeLimitDup;
          vo.location = Localization.Get("先祖之地");
        }
        else
        {
          vo.type = PropGetFromVO.Type.LiLian;
          vo.location = Localization.Get("历练");
        }
        vo.name = param.Name;
        string key = vo.location + vo.name;
        if (!getFromList.ContainsKey(key))
        {
          getFromList.Add(key, vo);
        }

        gainPath.ResetAllItem(getFromList.Values.ToList());
        Show(true);
      });
    }
  }
}
