/*
 * Shows the role's talent level, talent points, the summed bonus of every level reached so far and
 * the cost of the next Variable levels, and sends the upgrade request to the server. showInfo
 * fills costCoin and costSP, and OnUpgradeBtnClicked later checks the role against them, so
 * showInfo must run before an upgrade click for the check to match what is on screen. After a
 * successful upgrade the panel sends UPDATE_ROLE_INFO and does not call showInfo itself.
 */
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 天赋界面：显示天赋等级、天赋点和累计加成，消耗金币和天赋点升级天赋
/// </summary>
public class NewValentPanel : BasePanel
{
    /// <summary>
    /// Receives the clicked button's GameObject name, for the close and get-path buttons.
    /// </summary>
    public StringDelegate onClickBtn;
    /// <summary>
    /// 每次升级提升的天赋等级数
    /// </summary>
    public int Variable = 1;

    private GameObject closeBtn;
    private GameObject getPathBtn;
    private GameObject upgradeBtn;
    private UILabel levelLabel;
    private UILabel spLabel;
    private UILabel nextNameLabel;
    private UILabel costCoinLabel;
    private UILabel costSPLabel;
    private UILabel effectLabel;

    /// <summary>
    /// Summed costs of the levels found by the last showInfo; both are zero when no further level
    /// exists.
    /// </summary>
    private int costCoin;
    private int costSP;

    public NewValentPanel(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        getPathBtn = mTrans.Find("getThePath").gameObject;
        upgradeBtn = mTrans.Find("Btn_Upgrade").gameObject;
        levelLabel = mTrans.Find("Label_Level").GetComponent<UILabel>();
        spLabel = mTrans.Find("Label_SP").GetComponent<UILabel>();
        nextNameLabel = mTrans.Find("Next/Label_Name").GetComponent<UILabel>();
        costCoinLabel = mTrans.Find("Next/Coin/Label").GetComponent<UILabel>();
        costSPLabel = mTrans.Find("Next/SP/Label").GetComponent<UILabel>();
        effectLabel = mTrans.Find("Label_Effect").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(getPathBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(upgradeBtn).onClick = OnUpgradeBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// 显示当前天赋等级、升级消耗和累计加成
    /// </summary>
    public void showInfo()
    {
        var roleInfo = UIDataManager.Instance.role.RoleInfo;
        int level = roleInfo.TalentLevel;
        levelLabel.text = "Lv." + level;
        spLabel.text = roleInfo.SP.ToString();

        costCoin = 0;
        costSP = 0;
        TalentConfig next = null;
        // Sums the costs of levels level+1 through level+Variable; for example, level 4 with
        // Variable 2 adds configs "5" and "6". The first missing key ends the loop, so next is the
        // last level that exists and the costs cover only those levels.
        for (int i = level + 1; i <= level + Variable; i++)
        {
            TalentConfig talent;
            if (!DataReader.talentConfigDic.TryGetValue(i.ToString(), out talent))
            {
                break;
            }
            next = talent;
            costCoin += talent.Coin;
            costSP += talent.SP;
        }
        // With no config past the current level, the talent counts as full and the upgrade button
        // is hidden.
        nextNameLabel.text = next != null ? next.Name : Localization.Get("天赋已满");
        costCoinLabel.text = costCoin.ToString();
        costSPLabel.text = costSP.ToString();
        upgradeBtn.SetActive(next != null);

        // Level 0 asks for no summed bonus and shows the values of a new AddEffectConfig instead.
        var effect = level > 0 ? UIDataManager.Instance.GetTalentsAllAddEffect(level) : new AddEffectConfig();
        effectLabel.text = Localization.Get("攻击") + "+" + effect.AddAttack + "\n"
            + Localization.Get("生命") + "+" + effect.AddLife + "\n"
            + Localization.Get("法强") + "+" + effect.AddMethod + "\n"
            + Localization.Get("防御") + "+" + effect.AddDefense;
    }

    private void OnUpgradeBtnClicked(GameObject source)
    {
        // Talent points are checked here; when CheckCoinLack returns true for the coin cost, the
        // upgrade stops as well.
        if (UIDataManager.Instance.role.RoleInfo.SP < costSP)
        {
            UITool.ShowFloatMsg(Localization.Get("天赋点不足"), 2);
            return;
        }
        if (UITool.CheckCoinLack(costCoin, Localization.Get("额，金币不足？")))
        {
            return;
        }
        // The loading overlay stays up until one of the two callbacks hides it.
        UITool.ShowLoading(true, true);
        Cmds1.TalentUpgrade(Variable, reward =>
        {
            UITool.ShowLoading(false, true);
            // The reward from the server is applied to local data before the role-info
            // notification is sent.
            UIDataManager.Instance.AddRewardData(reward);
            UITool.ShowFloatMsg(Localization.Get("天赋升级成功"), 2);
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        }, error =>
        {
            UITool.ShowLoading(false, true);
            UITool.ShowFloatMsg(error, 2);
        });
    }
}
