/*
 * Lists the tower's stages in groups of five, one item view per group, with the chosen group
 * marked as selected. The first Show after login loads the stage list and stamps each stage with
 * its times left from the clear record. The list is kept in the static pataAllData, so later opens
 * only rebuild the items.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 爬塔副本：每5层为一组，按组列出，选中一组后可挑战
/// </summary>
public class NewPataDupView : BaseView
{
    /// <summary>
    /// Example: 12 stages make 3 groups of 5, 5 and 2.
    /// </summary>
    private const int FloorPerItem = 5;

    /// <summary>
    /// 所有爬塔关卡，登录后第一次打开时读取
    /// </summary>
    public static List<ZhenConfig> pataAllData;
    /// <summary>
    /// 下次打开时是否选中当前可挑战的一组
    /// </summary>
    public static bool MoveToIndex = true;

    public DupPrizeView dupPrizeView;

    private UIGrid grid;
    private GameObject itemTemplate;
    private UILabel leftLab;
    private List<NewPataDupItemView> items = new List<NewPataDupItemView>();

    public NewPataDupView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        grid = mTrans.Find("Panel/Grid").GetComponent<UIGrid>();
        itemTemplate = mTrans.Find("Panel/Grid/Item").gameObject;
        // The template stays inactive and is only cloned, so it never shows as a group.
        itemTemplate.SetActive(false);
        leftLab = mTrans.Find("Label_Left").GetComponent<UILabel>();
        dupPrizeView = new DupPrizeView(mTrans.Find("DupPrize").gameObject);
        dupPrizeView.Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (!isShow)
        {
            return;
        }
        UpdateLeftLab();
        if (pataAllData == null)
        {
            // The loading mask stays up until the callback runs.
            UITool.ShowLoading(true, true);
            DataReader.ReadPataStageInfoList(list =>
            {
                UITool.ShowLoading(false, true);
                // If the load fails, pataAllData stays null, so the next Show tries again.
                if (list == null)
                    return;
                StageClearRecordConfig record = UIDataManager.Instance.stageClearRecord;
                for (int i = 0, len = list.Count; i < len; i++)
                {
                    list[i].LastNum = record.GetTimesByCS(list[i].Chapter, list[i].Stage);
                }
                pataAllData = list;
                ShowItems();
            });
        }
        else
        {
            ShowItems();
        }
    }

    /// <summary>
    /// 显示今日剩余可购买的挑战次数
    /// </summary>
    public void UpdateLeftLab()
    {
        var records = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic;
        int left = 0;
        if (records != null && records.ContainsKey(BuyShopItemType.BuyFloorNum))
        {
            // With no record for floor purchases, the label shows 0.
            left = records[BuyShopItemType.BuyFloorNum].MaxTime - records[BuyShopItemType.BuyFloorNum].CurrentTime;
        }
        leftLab.text = string.Format(Localization.Get("剩余购买次数：{0}"), left);
    }

    private void ShowItems()
    {
        // Ceiling division: (12 + 4) / 5 = 3.
        int count = (pataAllData.Count + FloorPerItem - 1) / FloorPerItem;
        // Items are only added, never removed; existing ones are reused across opens.
        for (int i = items.Count; i < count; i++)
        {
            GameObject itemGO = (GameObject)UnityEngine.Object.Instantiate(itemTemplate);
            itemGO.name = "Item" + i;
            UITool.AddChild(itemGO, grid.gameObject);
            itemGO.SetActive(true);
            var item = new NewPataDupItemView(itemGO);
            item.onClick = OnClickItem;
            items.Add(item);
        }
        for (int i = 0; i < items.Count; i++)
        {
            int start = i * FloorPerItem;
            // Items beyond the current group count are hidden.
            items[i].Show(i < count);
            if (i < count)
            {
                // For the last of 12 stages, start = 10 and Min(5, 2) = 2 stages.
                items[i].VO = pataAllData.GetRange(start, Mathf.Min(FloorPerItem, pataAllData.Count - start));
            }
        }
        grid.Reposition();

        // Runs only while MoveToIndex is set. The count check keeps the index from becoming -1.
        if (MoveToIndex && count > 0)
        {
            MoveToIndex = false;
            // MaxFloorNum 7 gives 7 / 5 = 1, the second group, clamped to the last group.
            int index = Mathf.Min(UIDataManager.Instance.role.RoleInfo.MaxFloorNum / FloorPerItem, count - 1);
            OnClickItem(items[index]);
        }
    }

    private void OnClickItem(NewPataDupItemView source)
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Only the clicked item ends up selected.
            items[i].select = items[i] == source;
        }
    }
}
