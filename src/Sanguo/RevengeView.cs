/*
 * Shows one fief log entry and lets the player strike back. UpdateItemVO stores the entry as a
 * FiefLogConfig, and Update fills in the name, the loss line and the defending cards. The button
 * loads that player's fief through Cmds1 and opens the embattle screen in revenge mode.
 */
using PureMVC.Core;
using PureMVC.Patterns;
using GameProtocol;
using UnityEngine;
using DG.Tweening;

public class RevengeItem : BaseItem
{
    public GameObject RevengeBtn;
    public UILabel nameLabel;
    public UILabel LoseLabel;
    private FiefLogConfig vo;
    private DefendCardItemView defendView;

    public RevengeItem(GameObject go, object itemVO) : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        RevengeBtn = mTrans.Find("ChangelBtn").gameObject;
        nameLabel = mTrans.Find("Label_Name").GetComponent<UILabel>();
        LoseLabel = mTrans.Find("LoseLabel").GetComponent<UILabel>();
        defendView = new DefendCardItemView(mTrans.Find("Defend").gameObject, true);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(RevengeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        if (vo == null)
            return;
        Cmds1.HandleGetOneRoleFief(vo.FromPlayerId, delegate(GetRoleFief data)
            {
                // Shared FengFieldData and the game and battle modes are set before OPEN_EMBATTLE,
                // so the embattle screen sees a field battle with isRevenge set to 1.
                FengFieldData.Instance.isRevenge = 1;
                FengFieldData.Instance.enemyFiefConfig = data;
                GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
                SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
                FengFieldData.Instance.isChangeZhen = 0;
                FengFieldData.Instance.type = 0;
                Facade.Instance.SendNotification(NotifyDef.OPEN_EMBATTLE);
            }, null);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // vo is set before base.UpdateItemVO; a value that is not a FiefLogConfig leaves vo null,
        // and then Update and clicks do nothing.
        vo = itemVO as FiefLogConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo == null)
            return;
        nameLabel.text = vo.Name;
        // Only the first positive amount is shown, checked in the order coin, diamond, animal; if
        // none is positive, LoseLabel keeps its earlier text.
        if (vo.RobbedCoin > 0)
        {
            LoseLabel.text = Localization.Get("失败!损失") + vo.RobbedCoin + Localization.Get("金币");
        }
        else if (vo.RobbedDiamond > 0)
        {
            LoseLabel.text = Localization.Get("失败!损失") + vo.RobbedDiamond + Localization.Get("元宝");
        }
        else if (vo.RobbedAnimal > 0)
        {
            LoseLabel.text = Localization.Get("失败!损失") + vo.RobbedAnimal + "个神兽材料";
        }
        defendView.SetDefendCards(vo.DefaultZhen, vo.Bag, vo.TalentLevel, false);
    }
}
