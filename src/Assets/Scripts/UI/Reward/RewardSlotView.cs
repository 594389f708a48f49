/*
 * Lays out up to five RewardGrid cells for a parsed reward. InitStatic builds the cells once: the
 * existing Grid child becomes the first, is cloned under the same parent for the rest, and then
 * the slot hides itself. SetVO parses or takes a RewardForShow, shows the slot and passes it to
 * SetReward. SetReward fills cells in a fixed order: currencies, stones, heroes, hero fragments,
 * equipment, then equipment fragments. It stops once every cell is used and hides any left over.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//奖励详情插槽
public class RewardSlotView : BaseView
{
    /// <summary>
    /// Fixed capacity; reward entries past this many are not displayed.
    /// </summary>
    protected const int gridNum = 5;

    protected UISprite titleNum;
    protected UILabel coinLabel;
    protected UILabel expLabel;

    /// <summary>
    /// Cells are reused across SetVO calls, so each fill has to clear tips and state left by the
    /// previous reward.
    /// </summary>
    protected RewardGrid[] gridList;

    protected RewardForShow vo;

	 private UIGrid uiGrid;

    public RewardSlotView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
		uiGrid = mTrans.GetComponent<UIGrid>();
        RewardGrid grid = null;
        GameObject template = null;

        //创建奖励格子
        gridList = new RewardGrid[gridNum];
        for (int i = 0; i < gridNum; i++)
        {
            // The first pass wraps the scene's own Grid object; later passes clone it, so every
            // cell shares its children and layout.
            if (template == null)
            {
                //为第一个格子
                template = mTrans.Find("Grid").gameObject;
                grid = new RewardGrid(template);
            }
            else
            {
                //创建新格子
                GameObject gridGO = GameObject.Instantiate(template) as GameObject;
                UITool.AddChild(gridGO, template.transform.parent.gameObject);
                grid = new RewardGrid(gridGO);
            }
            // Each cell, including the template, is renamed Grid0 to Grid4 in creation order.
            grid.cachedGO.name = "Grid" + i;
            gridList[i] = grid;
        }
        // Asks the UIGrid to lay out its children again now that the clones are added.
        uiGrid.repositionNow = true;

        // The slot stays hidden until SetVO receives a reward.
        Show(false);
    }

    //显示
    public void SetVO(string rewardStr)
    {
        // The parsed result is kept in the vo field; the overload below uses only its parameter,
        // which shadows that field.
        vo = UIDataManager.Instance.GetRewardFromString(rewardStr);
        SetVO(vo);
    }
    public void SetVO(RewardForShow vo)
    {
        // A null reward leaves the slot as it was, hidden or still showing the previous reward.
        if (vo != null)
        {
            Show();
            SetReward(vo);
        }
    }
  

    /// <summary>
    /// 格子设置
    /// </summary>
    void SetReward(RewardForShow reward)
    {
        // index is the next free cell. Each block checks its amount, fills gridList[index],
        // advances, and returns once all cells are used. Example: with Diamond 50, Coin 0 and Exp
        // 200, cell 0 shows diamonds and cell 1 shows exp, and later blocks continue from index 2.
        var index = 0;

        var limit = reward.Diamond > 0;
        var cell = gridList[index];
        if (limit)//同时设置奖励内容和tips
        {
            // Removes any tip a previous reward registered on this reused cell.
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            // The icon is set before SetInfo(int), which only resets alphas and the count text, so
            // the sprite stays.
            UITool.SetItemIcon(cell.iconSprite, "new_yuanbao", cell.iconBg);
            cell.SetInfo(reward.Diamond);//钻石
            index++;
            if (index >= gridNum) return;
        }

        limit = reward.Coin > 0;
        cell = gridList[index];
        if (limit)
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "new_coin", cell.iconBg);
            cell.SetInfo(reward.Coin);//金币
            index++;
            if (index >= gridNum) return;
        }

        limit = reward.Shas > 0;
         cell = gridList[index];
        if (limit)
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "xingjunling", cell.iconBg);
            cell.SetInfo(reward.Shas);//征战令
            index++;
            if (index >= gridNum) return;
        }

        limit = reward.WinCount > 0;
         cell = gridList[index];
        if (limit)
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "shengdian", cell.iconBg);
            cell.SetInfo(reward.WinCount);//声望
            index++;
            if (index >= gridNum) return;
        }

        limit = reward.LiLian > 0;
        cell = gridList[index];
        if (limit)
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "lilianbi", cell.iconBg);
            cell.SetInfo(reward.LiLian);//历练币
            // The fixed description is registered after RemoveTips; the reverse order would drop
            // it.
            TipsManger.Instance.RegisterTips(cell.cachedGO, "用于在历练商店兑换道具，通过历练密境战斗获得", new Vector3(1, 370), TipsManger.Layer.NORMAL);
            index++;
            if (index >= gridNum) return;
        }

        limit = reward.Point > 0;
        cell = gridList[index];
        if (limit)//友情点
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "frdpoint", cell.iconBg);
            cell.SetInfo(reward.Point);
            TipsManger.Instance.RegisterTips(cell.cachedGO, "邀请好友或者陌生人帮助战斗获得，可用于招募武将", new Vector3(1, 370), TipsManger.Layer.NORMAL);
            index++;
            if (index >= gridNum) return;
        }

        limit = reward.Exp > 0;
        cell = gridList[index];
        if (limit)//经验
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "task_Exp", cell.iconBg);
            cell.SetInfo(reward.Exp);
            index++;
            if (index >= gridNum) return;
        }

        // Unlike the other amounts, any non-zero SP, negative included, gets a cell.
        limit = reward.SP != 0;
         cell = gridList[index];
        if (limit)
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "tianfudian", cell.iconBg);
            cell.SetInfo(reward.SP);
            TipsManger.Instance.RegisterTips(cell.cachedGO, Localization.Get("可用于学习天赋技能及兑换天赋书，通关爬塔和主角升级后可获得"), new Vector3(1, 370), TipsManger.Layer.NORMAL);
            index++;
            if (index >= gridNum) return;
        }

        limit = reward.Fatigue > 0;
        cell = gridList[index];
        if (limit)//体力
        {
            TipsManger.Instance.RemoveTips(cell.cachedGO);
            UITool.SetItemIcon(cell.iconSprite, "tili", cell.iconBg);
            cell.SetInfo(reward.Fatigue);
            cell.Show(limit);
            index++;
            if (index >= gridNum) return;
        }

        // Each stone name is looked up and shown with its count; the i-th key is paired with the
        // i-th value of the two lists.
        limit = reward.ZhuLingStoneList != null && reward.ZhuLingStoneList.Count > 0;
        if (limit)
        {
            List<string> nameList = reward.ZhuLingStoneList.Keys.ToList();
            List<int> countList = reward.ZhuLingStoneList.Values.ToList();
            for (int i = 0, All = nameList.Count; i < All; i++)
            {
                cell = gridList[index];
                string name = nameList[i];
                int count = countList[i];
                ZhuLingStoneConfig conf = UIDataManager.Instance.GetZhuLingConfig(name);
                cell.SetInfo(conf, count);
                index++;
                if (index >= gridNum) return;
            }
        }

        //武将
        limit = reward.CardDic != null && reward.CardDic.Count > 0;
        if (limit)
        {
            List<string> nameList = reward.CardDic.Keys.ToList();
            List<int> countList = reward.CardDic.Values.ToList();
            for (int i = 0, All = nameList.Count; i < All; i++)
            {
                cell = gridList[index];
                // Hero keys hold an id and a quality separated by an ASCII or full-width comma, so
                // "abc,3" gives id "abc" and quality 3; the key needs both parts.
                string[] arr = nameList[i].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
                string id = arr[0];
                int quality = System.Convert.ToInt32(arr[1]);

                HeroConfig conf = UIDataManager.Instance.GetHeroBaseConfigByName(id, quality); //带品质，结果还是decks里面的data.注意宝物偏移量
                int count = countList[i];
                cell.SetInfo(conf, count);

                index++;
                if (index >= gridNum) return;
            }
        }

        //武将碎片
        limit = reward.FragDic != null && reward.FragDic.Count > 0;
        if (limit)
        {
            List<string> nameList = reward.FragDic.Keys.ToList();
            List<int> countList = reward.FragDic.Values.ToList();
            for (int i = 0, All = nameList.Count; i < All; i++)
            {
                cell = gridList[index];
                string name = nameList[i];
                int count = countList[i];
                FragmentConfig conf = UIDataManager.Instance.GetFragmentConfigByName(name);
                cell.SetInfo(conf, count);
                index++;
                if (index >= gridNum) return;
            }
        }

        //装备
        limit = reward.EquipDic != null && reward.EquipDic.Count > 0;
        if (limit)
        {
            List<string> nameList = reward.EquipDic.Keys.ToList();
            List<int> countList = reward.EquipDic.Values.ToList();
            for (int i = 0, All = nameList.Count; i < All; i++)
            {
                cell = gridList[index];
                string name = nameList[i];
                int count = countList[i];
                EquipmentConfig conf = DataReader.equipmentNameDic[name];
                // false marks whole equipment; the equipment-fragment block below passes true so
                // the fragment tag shows.
                cell.SetInfo(conf, false, count);
                index++;
                if (index >= gridNum) return;
            }
        }

        //装备碎片
        limit = reward.EquipFragDic != null && reward.EquipFragDic.Count > 0;
        if (limit)
        {
            List<string> nameList = reward.EquipFragDic.Keys.ToList();
            List<int> countList = reward.EquipFragDic.Values.ToList();
            for (int i = 0, All = nameList.Count; i < All; i++)
            {
                cell = gridList[index];
                string name = nameList[i];
                int count = countList[i];
                EquipmentConfig conf = DataReader.equipmentNameDic[name];
                cell.SetInfo(conf, true, count);
                index++;
                if (index >= gridNum) return;
            }
        }

        //其他的情况 隐藏掉
        for (int i = index; i < gridNum; i++)
        {
            cell = gridList[i];
            cell.Show(false);
        }
		
		// Requests a fresh layout after cell visibility changed.
		if (uiGrid != null)
            uiGrid.repositionNow = true;
    }
}
