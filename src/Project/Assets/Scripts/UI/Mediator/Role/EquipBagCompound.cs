/*
 * Runs a panel for building or evolving one piece of equipment. The mediator opens the panel on
 * notifications and hands the view either a target config (compound mode) or an owned bag entry
 * (evolve mode). The view shows the target, up to four material slots or a single fragment slot,
 * and a vertical list of targets the player has visited. UpdateCompoundInfo sets the shared fields
 * compoundVO, materials and full, and the compound button reads them, so it has to run first.
 * Server callbacks edit the equipment lists in UIDataManager and send UPDATE_EquipBag or
 * UPDATE_ROLE_INFO, and the mediator then calls view.Update to redraw.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class EquipMediator : BaseMediator
{
  public const string MEDIATOR_NAME = "EquipMediator";

  /// <summary>
  /// Each new mediator overwrites this reference, so it points at the most recently constructed
  /// one.
  /// </summary>
  public static EquipMediator Instance;

  EquipView view;

  /// <summary>
  /// 当前显示的武器
  /// </summary>
  EquipmentConfig vo;

  public EquipMediator() : base(MEDIATOR_NAME)
  {
    Instance = this;
    _uiLayer = UIManager.Layer.Second;
  }

  /// <summary>
  /// 返回Mediator关注的消息名称列表
  /// </summary>
  public override IList<string> ListNotificationInterests()
  {
    var list = new List<string>();
    list.Add("OPEN_Equip");
    list.Add("OPEN_EquipEvole");
    list.Add("CLOSE_Equip");
    list.Add("UPDATE_EquipBag");
    list.Add("UPDATE_PartEquip_BAG");
    return list;
  }

  /// <summary>
  /// 接收到消息后的处理逻辑
  /// </summary>
  public override void HandleNotification(INotification notification)
  {
    switch (notification.Name)
    {
      case "OPEN_Equip":
        // The body is cast with as, so a body of any other type arrives as null and SetVO returns
        // without changing anything.
        OpenView();
        view.SetVO(notification.Body as EquipmentConfig);
        break;
      case "OPEN_EquipEvole":
        OpenView();
        view.SetEvoleVO(notification.Body as EquipmentBag);
        break;
      case "CLOSE_Equip":
        CloseView();
        break;

      // Both messages only redraw an existing view; before the panel is first built, view is null
      // and they are ignored.
      case "UPDATE_EquipBag":
      case "UPDATE_PartEquip_BAG":
        if (view != null)
        {
          view.Update();
        }
        break;
    }
  }

  protected override void Init()
  {
    go = UITool.FindUIGameObject("Equip", UITool.PanelType.Center);
    // Both fields refer to the same EquipView, so the base class and this class drive one object.
    baseView = view = new EquipView(go);
    base.Init();
  }

  protected override void AddEvent()
  {
    view.onClickBtn = OnClickBtn;
  }

  /// <summary>
  /// The only button wired to this callback is Btn_Close, so any name closes the panel.
  /// </summary>
  void OnClickBtn(string btnName)
  {
    Close();
  }
}

public class EquipView : BasePanel
{
  /// <summary>
  /// Raised by the close button with the clicked GameObject's name.
  /// </summary>
  public StringDelegate onClickBtn;

  public GameObject compoundBtn;
  UISprite compoundBtnText;
  GameObject closeBtn;
  /// <summary>
  /// 合成所需金币
  /// </summary>
  UILabel coinLabel;
  EquipGridItem mainItem;

  GameObject materialGO;
  EquipMaterialsGrid partMaterial;
  /// <summary>
  /// Four slots, matched by index to the children Item0 to Item3; UpdateCompoundInfo also assumes
  /// exactly four.
  /// </summary>
  List<EquipMaterialsGrid> materialsGrids;
  /// <summary>
  /// 材料的EquipmentBag
  /// </summary>
  List<EquipmentBag> materials;
  /// <summary>
  /// 列表内显示的显示
  /// </summary>
  List<EquipmentConfig> showVOList;
  /// <summary>
  /// 当前合成的目标
  /// </summary>
  EquipmentConfig compoundVO;

  /// <summary>
  /// 当前显示的武器
  /// </summary>
  EquipmentConfig vo;

  EquipInfoView infoView;

  ClipView clipView;

  /// <summary>
  /// 材料是否已经满足
  /// </summary>
  bool full;
  /// <summary>
  /// 本次操作是否为进化
  /// </summary>
  bool isEvole;
  /// <summary>
  /// 本次操作中已被穿戴的材料
  /// </summary>
  List<EquipmentBag> usedEq;

  /// <summary>
  /// 当前操作的武器
  /// </summary>
  EquipmentBag evoleVO;

  public EquipView(GameObject go) : base(go)
  {
    showVOList = new List<EquipmentConfig>();
  }

  protected override void InitStatic()
  {
    closeBtn = mTrans.Find("Btn_Close").gameObject;
    MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;

    infoView = new EquipInfoView(mTrans.Find("Info").gameObject);

    var compoundRoot = mTrans.Find("Compound");
    compoundBtn = compoundRoot.Find("Btn_Compound").gameObject;
    compoundBtnText = compoundBtn.transform.Find("text").GetComponent<UISprite>();
    MouseClickEvent.Get(compoundBtn).onClick = OnCompoundBtnClicked;
    coinLabel = compoundRoot.Find("Coin/Label").GetComponent<UILabel>();

    mainItem = new EquipGridItem(compoundRoot.Find("MainItem").gameObject, null);
    mainItem.onClick = OnClickMainItem;

    materialsGrids = new List<EquipMaterialsGrid>();
    materials = new List<EquipmentBag>();
    materialGO = compoundRoot.Find("Materials").gameObject;
    // The slot's GameObject name is parsed later in OnClickMaterialsGrid to recover this index.
    for (int i = 0; i < 4; i++)
    {
      var grid = new EquipMaterialsGrid(materialGO.transform.Find("Item" + i).gameObject);
      MouseClickEvent.Get(grid.cachedGO).onClick = OnClickMaterialsGrid;
      materialsGrids.Add(grid);
    }

    partMaterial = new EquipMaterialsGrid(compoundRoot.Find("PartMaterial").gameObject);

    clipView = new ClipView(compoundRoot.Find("ShowItems/ClipView").gameObject);
    clipView.createItem = CreateItem;
    clipView.onClickItem = OnClickShowItems;
    clipView.Padding = new Vector2(5, 5);
    // One item per row, so the list scrolls as a single column.
    clipView.MaxPerLine = 1;
  }

  BaseItem CreateItem(GameObject itemGO, object itemVO)
  {
    var item = new EquipGridItem(itemGO, itemVO);
    return item;
  }

  void OnClickMainItem(BaseItem source)
  {
    infoView.SetVO(mainItem.configVO);
  }

  void OnClickShowItems(BaseItem source)
  {
    var item = source as EquipGridItem;
    // Reference comparison: clicking the target that is already shown does nothing.
    if (compoundVO != item.configVO)
    {
      SetCompoundInfo(item.configVO);
    }
  }

  void OnBtnClicked(GameObject source)
  {
    if (onClickBtn != null)
    {
      onClickBtn(source.name);
    }
  }

  /// <summary>
  /// 点击了材料的处理
  /// </summary>
  void OnClickMaterialsGrid(GameObject source)
  {
    // Strips the four-character "Item" prefix, so "Item2" gives slot 2.
    int index = int.Parse(source.name.Substring(4));
    var materialsGrid = materialsGrids[index];
    EquipmentConfig vo = materialsGrid.configVO;
    // In evolve mode a material can only be inspected; the evolve target does not change.
    if (isEvole)
    {
      infoView.SetVO(vo);
      return;
    }

    SetCompoundInfo(vo);
    infoView.SetVO(vo);

    clipView.focusVO = vo;

    // A newly visited target goes to the front and the list scrolls to the top; a target already
    // listed stays where it is and the list scrolls near it.
    if (!showVOList.Contains(vo))
    {
      showVOList.Insert(0, vo);
      clipView.ScrollValue = 0;
    }
    else
    {
      int count = showVOList.Count;
      // Places the entry about five rows from the top. With 20 entries and index 12, (12-5)/20 =
      // 0.35; with index 3 the value -2 clamps to 0.
      clipView.ScrollValue = (float)Mathf.Clamp(showVOList.IndexOf(vo) - 5, 0, count) / (float)count;
    }

    clipView.ResetAllItem(showVOList);
  }

  /// <summary>
  /// 点击了合成按钮
  /// </summary>
  void OnCompoundBtnClicked(GameObject source)
  {
    // full was set by UpdateCompoundInfo for the current target.
    if (!full)
    {
      UITool.ShowFloatMsg(
        !isEvole ? Localization.Get("缺少合成材料") :
          Localization.Get("缺少进化材料"));
      return;
    }

    // Fragment synthesis skips both the coin check and the equipped-material prompt.
    if (compoundVO.IsFragment == IsFragment.Yes) //碎片不需要检查金币
    {
      Cmds1.HandleEquipmentFragmentSynthesis(compoundVO.Name, (data) =>
      {
        UITool.ShowFloatMsg(string.Format(
                    Localization.Get("成功合成[4EFEB3]{0}[-]件[FF8000]{1}[-]"),
                    partMaterial.targetCount,
                    compoundVO.Name));

        UIDataManager.Instance.role.AllEquipment.AddRange(data);
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_EquipBag");


        // Consumes targetCount batches of CombineCount fragments. With 25 fragments and
        // CombineCount 10, targetCount is 2, so 20 are removed and 5 remain; the fragment entry is
        // dropped only when exactly 0 remain.
        compoundVO.fragment.Count -= partMaterial.targetCount * compoundVO.CombineCount;
        if (compoundVO.fragment.Count == 0)
        {
          UIDataManager.Instance.role.AllEquipmentFragment.Remove(compoundVO.fragment);
        }

        // Sent after the fragment count changes, so this redraw shows the new count.
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_PartEquip_BAG");
      });
      return;
    }

    // Returns without sending a request when CheckCoinLack reports a shortfall.
    if (UITool.CheckCoinLack(compoundVO.Coin, "金币不足")) return;

    if (isEvole)
    {
      var param = new EquipmentEvolve();
      param.Name = compoundVO.Name;
      param.HeadId = evoleVO.UserCard._id;
      // In evolve mode, materials already includes evoleVO, because UpdateCompoundInfo adds it
      // first.
      param.EquipmentIds = GetMaterialsID();
      UITool.ShowLoading(true, true);
      Cmds1.EquipmentEvolve(param, (data) =>
      {
        UITool.ShowLoading(false);
        UITool.ShowFloatMsg(Localization.Get("装备进化成功"));
        EquipEvolveBack(data);
      });
      return;
    }

    // Kept in a field so OnEquipUsed can still reach the list after the dialog closes.
    usedEq = materials.FindAll(a => a.UserCard != null);
    if (usedEq.Count > 0)
    {
      // The synthesis stops here; once the items are unequipped, the player must press the button
      // again.
      MsgBox.Instance.Show(OnEquipUsed, string.Empty,
        Localization.Get("部分合成材料已装备在武将身上了，是否全部卸下？"),
        Localization.Get("卸下"), Localization.Get("取消"), false);
      return;
    }
    var param2 = new EquipmentSynthesis();
    param2.Name = compoundVO.Name;
    param2.EquipmentId = GetMaterialsID();
    UITool.ShowLoading(true, true);
    Cmds1.HandleEquipmentSynthesis(param2, (data) =>
    {
      UITool.ShowLoading(false);
      UITool.ShowFloatMsg(string.Format(
                    Localization.Get("成功合成[4EFEB3]{0}[-]件[FF8000]{1}[-]"),
                    1,
                    compoundVO.Name));
      // Removes the consumed materials from the owned list by reference, then adds the newly made
      // item.
      for (int i = 0, max = materials.Count; i < max; i++)
      {
        var tmpEq = materials[i];
        if (UIDataManager.Instance.role.AllEquipment.Contains(tmpEq))
        {
          UIDataManager.Instance.role.AllEquipment.Remove(tmpEq);
        }
      }
      UIDataManager.Instance.role.AllEquipment.Add(data);
      PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_EquipBag");

      // Deducts locally the same Coin amount that was checked before sending the request.
      UIDataManager.Instance.role.RoleInfo.Coin -= compoundVO.Coin;
      PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
    });
  }

  void EquipEvolveBack(EquipmentEvolveBack param)
  {
    // Because evoleVO is part of materials, the old item is removed together with the consumed
    // materials before the evolved item is added.
    for (int i = 0, max = materials.Count; i < max; i++)
    {
      var tmpEq = materials[i];
      if (UIDataManager.Instance.role.AllEquipment.Contains(tmpEq))
      {
        UIDataManager.Instance.role.AllEquipment.Remove(tmpEq);
      }
    }
    UIDataManager.Instance.role.AllEquipment.Add(param.NewEquipment);
    evoleVO.UserCard.UpdateEquipment(param.UseEquipment);
    PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_EquipBag");

    UIDataManager.Instance.role.RoleInfo.Coin -= compoundVO.Coin;
    PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ROLE_INFO");

    // Points the panel at the new equipment, so a further evolve starts from it.
    SetEvoleVO(param.NewEquipment);
  }

  void OnEquipUsed(bool state)
  {
    if (state)
    {
      UITool.ShowLoading(true, true);
      // Each equipped material becomes one unequip request built from its hero id and equipment
      // id.
      var param = usedEq.ConvertAll(a => new EquipmentChange()
      {
        HeroId = a.UserCard._id,
        EquipmentId = a.Id
      });
      Cmds1.HandleEquipmentDown(param, (data) =>
      {
        UITool.ShowLoading(false);
        for (int i = 0, max = data.Count; i < max; i++)
        {
          EquipmentChangeBack(data[i]);
        }
      });
    }
  }

  void EquipmentChangeBack(EquipmentChangeBack data)
  {
    // Re-links equipment and hero from the server reply: the old item loses its owner and the new
    // item gets the card as owner.
    var card = UIDataManager.Instance.Bag.Find(a => a._id == data.HeadId);
    card.UpdateEquipment(data.UseEquipment);
    if (data.OldEquipment != null)
    {
      var oldBang = UIDataManager.Instance.role.AllEquipment.Find(a => a.Id == data.OldEquipment.Id);
      if (oldBang != null) oldBang.UserCard = null;
    }
    if (data.NewEquipment != null)
    {
      var newBang = UIDataManager.Instance.role.AllEquipment.Find(a => a.Id == data.NewEquipment.Id);
      if (newBang != null) newBang.UserCard = card;
    }
  }

  /// <summary>
  /// 获取合成材料的ID
  /// </summary>
  List<string> GetMaterialsID()
  {
    // The ids follow the order of materials; in evolve mode the evolved item's id comes first.
    return materials.ConvertAll(a => a.Id);
  }

  /// <summary>
  /// Switches to compound mode and restarts the visited list with this target alone.
  /// </summary>
  public void SetVO(EquipmentConfig vo)
  {
    if (vo == null) return;
    isEvole = false;
    compoundBtnText.spriteName = "hechengwenzi";
    compoundBtnText.MakePixelPerfect();

    this.vo = vo;
    showVOList.Clear();
    showVOList.Add(vo);
    clipView.focusVO = vo;
    clipView.ResetAllItem(showVOList);
    SetCompoundInfo(vo);
  }

  /// <summary>
  /// Switches to evolve mode; the target is the config found by the Order of the bag item's own
  /// config.
  /// </summary>
  public void SetEvoleVO(EquipmentBag param)
  {
    if (param == null) return;
    isEvole = true;
    compoundBtnText.spriteName = "进化";
    compoundBtnText.MakePixelPerfect();

    evoleVO = param;
    vo = DataReader.GetEquipByID(param.GetEquipmentConfig().Order);
    showVOList.Clear();
    showVOList.Add(vo);
    clipView.focusVO = vo;
    clipView.ResetAllItem(showVOList);
    SetCompoundInfo(vo);
  }

  public void Update()
  {
    UpdateCompoundInfo();
    infoView.Update();
  }

  /// <summary>
  /// Sets the target and recomputes slots, cost and full.
  /// </summary>
  void SetCompoundInfo(EquipmentConfig vo)
  {
    if (vo == null) return;

    infoView.SetVO(vo);
    compoundVO = vo;

    UpdateCompoundInfo();
  }

  void UpdateCompoundInfo()
  {
    // compoundVO stays null until a target is first set, so earlier update notifications change
    // nothing.
    if (compoundVO == null) return;

    mainItem.ResetItemVO(compoundVO);

    // Fragment targets use only the single fragment slot and show a cost of 0.
    if (compoundVO.IsFragment == IsFragment.Yes)
    {//假如是碎片合成的情况
      materialGO.SetActive(false);

      partMaterial.Show(true);
      partMaterial.SetVO(compoundVO);
      full = partMaterial.full;
      coinLabel.text = "0";
    }
    else
    {
      // materials is rebuilt from scratch on every call.
      materials.Clear();
      coinLabel.text = compoundVO.Coin.ToString();

      partMaterial.Show(false);
      materialGO.SetActive(true);

      // full starts true only when the recipe lists at least one material; any slot that is not
      // satisfied clears it.
      full = compoundVO.SyntheticMaterialList.Count > 0;
      if (isEvole)//如果是装备进化，必须选择进化装备
      {
        materials.Add(evoleVO);
      }
      for (int i = 0; i < 4; i++)
      {
        var grid = materialsGrids[i];
        // Slots past the end of the recipe get null, which hides them and counts as satisfied.
        grid.SetVO(i >= compoundVO.SyntheticMaterialList.Count ? null : compoundVO.SyntheticMaterialList[i]);
        if (!grid.full) full = false;
        if (grid.vo != null && grid.full)
        {//假如是装备进化时，不能添加被选中的装备
          if (!isEvole || grid.configVO.Name != evoleVO.Name)
          {
            // Takes the first vo.Count owned entries of the material. In evolve mode a material
            // with the same name as the evolved item is skipped, since evoleVO is already in the
            // list.
            materials.AddRange(grid.configVO.bagList.GetRange(0, grid.vo.Count));
          }
        }
      }
    }
  }

  /// <summary>
  /// One material slot. The config overload reads fragment stock; the SyntheticMaterial overload
  /// reads owned equipment count.
  /// </summary>
  public class EquipMaterialsGrid : BaseView
  {
    /// <summary>
    /// 材料是否满足
    /// </summary>
    public bool full;

    public int targetCount;

    public EquipmentConfig configVO;

    public SyntheticMaterial vo;

    UILabel countLabel;
    UISprite iconSprite;
    UISprite iconBg;
    UILabel tipsLabel;

    public EquipMaterialsGrid(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
      iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
      iconBg = mTrans.Find("IconBg").GetComponent<UISprite>();
      countLabel = mTrans.Find("Count").GetComponent<UILabel>();

      var tipsTrans = mTrans.Find("Tips");
      if (tipsTrans != null)
      {
        tipsLabel = tipsTrans.GetComponent<UILabel>();
      }
    }

    public void SetVO(EquipmentConfig configVO)
    {
      this.configVO = configVO;
      UITool.SetEquipIcon(iconSprite, iconBg, configVO);

      int count = configVO.fragment != null ? configVO.fragment.Count : 0;
      full = count >= configVO.CombineCount;
      countLabel.text = count + "/" + configVO.CombineCount;
      // Number of whole batches that can be made. With 25 fragments and CombineCount 10 this is 2;
      // a CombineCount of 0 gives 0 and also makes full true.
      targetCount = configVO.CombineCount == 0 ? 0 : count / configVO.CombineCount;

      countLabel.color = full ? Color.green : Color.red;

      if (tipsLabel != null)
      {
        // Shows the name's suffix from the last '+', so "Blade+3" gives "+3"; a name with no '+'
        // shows nothing.
        int index = configVO.Name.LastIndexOf('+');
        tipsLabel.text = index == -1 ? string.Empty : configVO.Name.Substring(index);
      }
    }

    public void SetVO(SyntheticMaterial vo)
    {
      this.vo = vo;
      if (vo != null)
      {
        Show(true);

        // An id with no matching config hides the slot and counts it as satisfied.
        configVO = DataReader.GetEquipByID(vo.Material);
        if (configVO == null)
        {
          this.vo = null;
          full = true;
          Show(false);
          return;
        }

        UITool.SetEquipIcon(iconSprite, iconBg, configVO);

        // configVO.count is the owned count that EquipBagMediator.UpdateEquipBag fills in.
        countLabel.text = configVO.count + "/" + vo.Count;
        full = configVO.count >= vo.Count;

        countLabel.color = full ? Color.green : Color.red;

        if (tipsLabel != null)
        {
          int index = configVO.Name.LastIndexOf('+');
          tipsLabel.text = index == -1 ? string.Empty : configVO.Name.Substring(index);
        }
      }
      else
      {
        full = true;
        Show(false);
      }
    }
  }
}
