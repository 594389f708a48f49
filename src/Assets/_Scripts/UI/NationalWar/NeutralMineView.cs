/*
 * Detail popup for one neutral mine, filled by SetVO before it is shown. It shows the mine's
 * output and owner, and the defenders when the mine is held. The buttons depend on who holds the
 * mine. An empty mine is taken at once through a server call. A mine held by another player is
 * attacked by storing the target in FengFieldData and opening the line-up screen. Replies to
 * give-up and occupy are written back through FengFieldData.setCountyFiefConfig, while a harvest
 * updates the role's currency and the stored harvest time.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 中立矿详情：显示产量、占领者和守军；无人时可直接占领，他人占领时发起攻打，自己占领时可收获或放弃
/// </summary>
public class NeutralMineView : BaseView
{
    private GameObject closeBtn;
    private GameObject occupyBtn;
    private GameObject harvestBtn;
    private GameObject giveUpBtn;
    private UILabel nameLabel;
    private UILabel productionLabel;
    private UILabel ownerLabel;
    private DefendCardItemView defendView;

    /// <summary>
    /// The mine's key. It is sent to the server and used as the key in CountyFiefInfoDic.
    /// </summary>
    private int which;
    /// <summary>
    /// Null when the mine is unoccupied.
    /// </summary>
    private CountyFiefInfo info;

    public NeutralMineView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        occupyBtn = mTrans.Find("Button_Occupy").gameObject;
        harvestBtn = mTrans.Find("Button_Harvest").gameObject;
        giveUpBtn = mTrans.Find("Button_GiveUp").gameObject;
        nameLabel = mTrans.Find("Label_Name").GetComponent<UILabel>();
        productionLabel = mTrans.Find("Label_Production").GetComponent<UILabel>();
        ownerLabel = mTrans.Find("Label_Owner").GetComponent<UILabel>();
        defendView = new DefendCardItemView(mTrans.Find("Defend").gameObject, true);
    }

    protected override void AddEvent()
    {
        // All four buttons share one handler that switches on the clicked object's name, so the
        // names looked up in InitStatic must match its cases.
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(occupyBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(harvestBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(giveUpBtn).onClick = OnBtnClicked;
    }

    private bool IsMine
    {
        // Always false when info is null, so an empty mine is never treated as the player's own.
        get { return info != null && info.PlayerId == UIDataManager.Instance.role._id; }
    }

    /// <summary>
    /// 设置显示的中立矿
    /// </summary>
    /// <param name="which">矿的编号</param>
    /// <param name="fief">矿的配置</param>
    /// <param name="info">占领信息，无人占领时为空</param>
    /// <param name="canGet">是否可以收获</param>
    public void SetVO(int which, NeutralFiefInfo fief, CountyFiefInfo info, bool canGet)
    {
        this.which = which;
        // An entry without a role counts as unoccupied, so the owner label, the defender panel and
        // Occupy all take the empty-mine path.
        this.info = info != null && info.role != null ? info : null;
        nameLabel.text = fief.Name;
        productionLabel.text = fief.Production + "/" + Localization.Get("小时");
        ownerLabel.text = this.info != null ? this.info.Name : Localization.Get("无人占领");

        // For example, an empty mine or one held by another player shows only Occupy. The player's
        // own mine shows Give Up, plus Harvest when canGet is true.
        occupyBtn.SetActive(!IsMine);
        harvestBtn.SetActive(IsMine && canGet);
        giveUpBtn.SetActive(IsMine);
        defendView.Show(this.info != null);
        if (this.info != null)
        {
            defendView.SetDefendCards(this.info.DefaultZhen, this.info.role.Bag, this.info.role.RoleInfo.TalentLevel, IsMine);
        }
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Close":
                Show(false);
                break;
            case "Button_Occupy":
                Occupy();
                break;
            case "Button_Harvest":
                Harvest();
                break;
            case "Button_GiveUp":
                UITool.ShowLoading(true, true);
                // On reply the popup closes and the whole county fief config is replaced with the
                // one the server returns.
                Cmds1.HandleCountyGiveUp(which, data =>
                {
                    UITool.ShowLoading(false, true);
                    Show(false);
                    FengFieldData.Instance.setCountyFiefConfig(data);
                });
                break;
        }
    }

    /// <summary>
    /// 无人占领时直接派守军占领，否则进入布阵攻打占领者
    /// </summary>
    private void Occupy()
    {
        // An empty mine is taken directly, with no battle.
        if (info == null)
        {
            UITool.ShowLoading(true, true);
            Cmds1.HandleCountyFiefRole(which, data =>
            {
                UITool.ShowLoading(false, true);
                Show(false);
                var config = FengFieldData.Instance.countyFiefConfig;
                // The dictionary may be null when no mine is held yet, so it is created before the
                // new entry is stored.
                if (config.CountyFiefInfoDic == null)
                {
                    config.CountyFiefInfoDic = new Dictionary<int, CountyFiefInfo>();
                }
                // The indexer adds the entry or overwrites the one already under which.
                config.CountyFiefInfoDic[which] = data;
                FengFieldData.Instance.setCountyFiefConfig(config);
            });
            return;
        }
        // The target and battle mode are stored before OPEN_EMBATTLE is sent. type 1 marks a mine
        // attack here, where PlunderView uses 0.
        FengFieldData.Instance.FieldNum = which;
        FengFieldData.Instance.enemycountyFiefInfo = info;
        GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
        SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
        FengFieldData.Instance.isChangeZhen = 0;
        FengFieldData.Instance.type = 1;
        Show(false);
        Facade.Instance.SendNotification(NotifyDef.OPEN_EMBATTLE);
    }

    private void Harvest()
    {
        UITool.ShowLoading(true, true);
        Cmds1.HandleCounryFiefHarvest(which, data =>
        {
            UITool.ShowLoading(false, true);
            var roleInfo = UIDataManager.Instance.role.RoleInfo;
            // Only the first positive amount is added, in the order coin, diamond, animal. For
            // example, coin 100 with diamond 5 adds just the 100 coin. The animal case shows no
            // message.
            if (data.HarvestCoin > 0)
            {
                roleInfo.Coin += data.HarvestCoin;
                UITool.ShowFloatMsg(string.Format(Localization.Get("收获了{0}金币"), data.HarvestCoin), 2f);
            }
            else if (data.HarvestDiamond > 0)
            {
                roleInfo.Diamond += data.HarvestDiamond;
                UITool.ShowFloatMsg(string.Format(Localization.Get("收获了{0}元宝"), data.HarvestDiamond), 2f);
            }
            else if (data.HarvestAnimal > 0)
            {
                roleInfo.AnimalMaterial += data.HarvestAnimal;
            }
            if (data.CurCountyFiefInfo != null)
            {
                // info is not null here, because the Harvest button is shown only when IsMine is
                // true.
                info.HarvestTime = data.CurCountyFiefInfo.HarvestTime;
            }
            // The button stays hidden until a later SetVO passes canGet as true.
            harvestBtn.SetActive(false);
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        });
    }
}
