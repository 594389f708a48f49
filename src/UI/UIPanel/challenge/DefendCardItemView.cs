/*
 * Shows up to five defence hero cards and their summed fighting power. The constructor builds five
 * CardGridItem slots from Cards/Icon, hidden at start: it clones the icon when autoNew is true and
 * otherwise finds the existing Icon1 to Icon4 children. The FiefWaveConfig overload resolves hero
 * ids into HeroConfigs and passes them to the list overload. The list overload fills slots in
 * order, hides the rest and updates fight and the optional label.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DefendCardItemView : BaseView
{
    const int MaxDefendNum = 5;
    /// <summary>
    /// Recomputed on every list-overload call. ChallengeView reads it for its fight label.
    /// </summary>
    public double fight = 0;
    public int currDefendNum = 0;
    UILabel fightLab;
    UIGrid uiGrid;
    List<CardGridItem> defendCards = new List<CardGridItem>();
    bool autoNew;

    public DefendCardItemView(GameObject go, bool autoNew = true) : base(go)
    {
        uiGrid = mTrans.Find("Cards").GetComponent<UIGrid>();
        defendCards = new List<CardGridItem>();

        GameObject cardObj = mTrans.Find("Cards/Icon").gameObject;
        Vector3 TemPositions = cardObj.transform.localPosition;
        CardGridItem cgiCardGridFirstItem = new CardGridItem(cardObj);
        cgiCardGridFirstItem.Show(false);
        defendCards.Add(cgiCardGridFirstItem);

        // Clones are named Icon1 to Icon4 and spaced 125 units apart in x, so slot 4 sits at
        // template x + 500.
        for (var i = 1; i < MaxDefendNum; i++)
        {
            GameObject tempObj;
            if (autoNew)
            {
                tempObj = (GameObject)UnityEngine.Object.Instantiate(cardObj);
                tempObj.name = "Icon"+i;
                UITool.AddChild(tempObj, cardObj.transform.parent.gameObject);
                tempObj.transform.localPosition = TemPositions + new Vector3(i * 125, 0, 0);
            }
            else
            {
                tempObj = mTrans.Find("Cards/Icon" + i).gameObject;
            }
            
            CardGridItem cgiCardGridTemplate = new CardGridItem(tempObj);
            cgiCardGridTemplate.Show(false);
            defendCards.Add(cgiCardGridTemplate);
        }
        if (uiGrid != null)
        {
            // The grid is repositioned only for clones. With autoNew false, the prefab's own
            // layout is kept.
            if (autoNew)
            {
                uiGrid.Reposition();
            }
        }
    }

    protected override void InitStatic()
    {
        // FightLabel is optional. Without it, fight is still computed but not displayed.
        Transform fightTran = mTrans.Find("FightLabel");
        if (fightTran != null)
        {
            fightLab = fightTran.GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// 活动战斗力
    /// </summary>
    /// <param name="role"></param>
    /// <param name="Bag"></param>
    /// <param name="TalentLevel"></param>
    /// <param name="isMine"></param>
    public void SetDefendCards(FiefWaveConfig role, List<HeroSimpleConfig> Bag, int TalentLevel, bool isMine = false)
    {
        Dictionary<string, HeroConfig> heroConfigs = new Dictionary<string, HeroConfig>();

        // configs is not reset per iteration. When an id from a supplied list is not found, the
        // previous hero stays in configs and the duplicate check then skips it.
        HeroConfig configs = null;
        if (role != null && role.Heros != null)
        {
            List<int> clist = role.Heros.Keys.ToList();
            for (var i = 0; i < clist.Count; i++)
            {
                int key = clist[i];
                string id = role.Heros[key];
                // For the player's own lineup, the full HeroConfig is taken from their bag.
                // Otherwise it is built from the supplied simple list at TalentLevel.
                if (isMine)
                {
                    configs = UIDataManager.Instance.Bag.Find(a => { return a._id == id; });
                }
                else if (Bag != null)
                {
                    HeroSimpleConfig simConfig = Bag.Find(a => { return a._id == id; });
                    if (simConfig != null)
                    {
                        configs = simConfig.GetHeroConfigFromSimple(false, TalentLevel);
                    }
                }
                // Heroes are deduplicated by CardId, and the first hero per CardId wins.
                if (configs != null && !heroConfigs.ContainsKey(configs.CardId))
                {
                    heroConfigs.Add(configs.CardId, configs);
                }
                else if (isMine)
                {
                    // For the player's own lineup, ids that did not resolve or that duplicate a
                    // CardId are removed from the caller's role.Heros. Because the keys were
                    // copied into clist, removing entries during the loop is allowed.
                    role.Heros.Remove(key); 
                }
            }
        }
        SetDefendCards(heroConfigs.Values.ToList<HeroConfig>());
    }

    public void SetDefendCards(List<HeroConfig> heroConfigs)
    {
        fight = 0;
        // A null list counts as zero cards, so every slot is hidden and fight stays 0. Entries
        // past the fifth are ignored.
        currDefendNum = heroConfigs == null ? 0 : heroConfigs.Count;
        for (var i = 0; i < MaxDefendNum; i++)
        {
            bool isHave = i < currDefendNum;
            CardGridItem item = defendCards[i];
            HeroConfig configs = isHave ? heroConfigs[i] : null;
            // A null entry hides its slot and adds no power, leaving a gap in the row.
            if (configs != null)
            {
                // Powers add up; for example, cards of 1200 and 800 give fight 2000. The config
                // object's sortType is also set to Level before it is shown.
                fight += configs.HeroFightNum();
                configs.sortType = HeroCardSortType.Level;
                item.ResetItemVO(configs);
                item.Show(true);
            }
            else
            {
                item.Show(false);
            }
        }

        if (fightLab != null)
        {
            fightLab.text = Localization.Get("战斗力:") + "[aaff00]" + fight.ToString() + "[-]";
        }
    }
}
