/*
 * Keeps the shared equipment configs in step with the player's owned equipment for the bag panel.
 * On open or update, UpdateEquipBag rebuilds each config's bagList and count from
 * role.AllEquipment, refills UIDataManager.hasEquip, sorts each type's list, and asks the view to
 * redraw that type. Opening the panel also resets an existing view to the Weapon tab.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class EquipBagMediator : BaseMediator
{
  public const string MEDIATOR_NAME = "EquipBagMediator";

  /// <summary>
  /// Types 0 to 5 are cast to EquipmentType and processed in order.
  /// </summary>
  private const int EquipTypeNum = 6;

  public static EquipBagMediator Instance;

  EquipBagView view;

  public EquipBagMediator() : base(MEDIATOR_NAME)
  {
    Instance = this;
    _uiLayer = UIManager.Layer.First;
  }

  /// <summary>
  /// 返回Mediator关注的消息名称列表
  /// </summary>
  public override IList<string> ListNotificationInterests()
  {
    var list = new List<string>();
    list.Add("OPEN_EquipBag");
    list.Add("CLOSE_EquipBag");
    list.Add("UPDATE_EquipBag");
    return list;
  }

  /// <summary>
  /// 接收到消息后的处理逻辑
  /// </summary>
  public override void HandleNotification(INotification notification)
  {
    switch (notification.Name)
    {
      case "OPEN_EquipBag":
        if (view != null)
          view.currTab = EquipBagView.Tab.Weapon;
        UpdateEquipBag();
        OpenView();
        break;
      case "CLOSE_EquipBag":
        CloseView();
        break;
      case "UPDATE_EquipBag":
        UpdateEquipBag();
        break;
    }
  }

  /// <summary>
  /// 更新背包
  /// </summary>
  void UpdateEquipBag()
  {
    UIDataManager.Instance.hasEquip.Clear();

    for (int i = 0; i < EquipTypeNum; i++)
    {
      var ws = DataReader.GetAllEquipByType((EquipmentType)i);

      for (int j = 0, max = ws.Count; j < max; j++)
      {
        var w = ws[j];
        // Matches owned items to configs by name, so every config is rewritten on each update.
        w.bagList = UIDataManager.Instance.role.AllEquipment.FindAll(a => a.Name == w.Name);
        if (w.bagList != null && w.bagList.Count > 0)
        {
          w.bagList.Sort(DataSort.SortEquipByUsed);
          UIDataManager.Instance.hasEquip.Add(w);
        }

        // Configs that own nothing get count 0, and SortEquip moves them to the back.
        w.count = w.bagList == null ? 0 : w.bagList.Count;
      }

      ws.Sort(SortEquip);

      if (view != null)
        view.UpdateData(i);
    }
  }

  /// <summary>
  /// Orders configs by owned count descending, then quality descending, then name ascending; counts
  /// 3 and 1 put the 3 first.
  /// </summary>
  int SortEquip(EquipmentConfig a, EquipmentConfig b)
  {
    if (a != null && b != null)
    {
      if (a.count < b.count) return 1;
      if (a.count > b.count) return -1;
      if (a.EquipmentQuality < b.EquipmentQuality) return 1;
      if (a.EquipmentQuality > b.EquipmentQuality) return -1;
      return a.Name.CompareTo(b.Name);
    }
    return 0;
  }

  protected override void Init()
  {
    go = UITool.FindUIGameObject("EquipBag", UITool.PanelType.Center);
    baseView = view = new EquipBagView(go);

    for (int i = 0; i < EquipTypeNum; i++)
    {
      var ws = DataReader.GetAllEquipByType((EquipmentType)i);
      ws.Sort(SortEquip);

      view.UpdateData(i);
    }

    recordLast = false;
    base.Init();
  }

  protected override void AddEvent()
  {
    view.onClickBtn = OnClickBtn;
  }

  void OnClickBtn(string btnName)
  {
    switch (btnName)
    {
      case "Btn_Close":
        Close();
        break;
    }
  }
}
