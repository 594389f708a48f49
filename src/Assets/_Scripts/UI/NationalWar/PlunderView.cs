/*
 * Plunder panel that asks the server for an opponent each time it opens or Change is clicked. It
 * shows the opponent's name, level, coin and defending line-up, or a not-found message. Plunder
 * stores the chosen opponent and the battle mode in FengFieldData, closes the panel and opens the
 * line-up screen.
 */
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 掠夺面板：匹配一名对手，显示其防守阵容，可换一个或发起掠夺
/// </summary>
public class PlunderView : BaseView
{
    private GameObject closeBtn;
    private GameObject changeBtn;
    private GameObject plunderBtn;
    private UILabel nameLabel;
    private UILabel levelLabel;
    private UILabel coinLabel;
    private DefendCardItemView defendView;
    /// <summary>
    /// The last reply. It may be null, or lack a role or fief.
    /// </summary>
    private GetRoleFief enemy;

    public PlunderView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        changeBtn = mTrans.Find("Button_Change").gameObject;
        plunderBtn = mTrans.Find("Button_Plunder").gameObject;
        nameLabel = mTrans.Find("Label_Name").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Label_Level").GetComponent<UILabel>();
        coinLabel = mTrans.Find("Label_Coin").GetComponent<UILabel>();
        defendView = new DefendCardItemView(mTrans.Find("Defend").gameObject, true);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(changeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(plunderBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Close":
                Show(false);
                break;
            case "Button_Change":
                GetOpponent();
                break;
            case "Button_Plunder":
                Plunder();
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Every opening asks for a new opponent rather than keeping the last one.
            GetOpponent();
        }
    }

    private void GetOpponent()
    {
        UITool.ShowLoading(true, true);
        Cmds1.HandleGetOpponent(data =>
        {
            UITool.ShowLoading(false, true);
            SetEnemy(data);
        }, error =>
        {
            UITool.ShowLoading(false, true);
            UITool.ShowFloatMsg(error, 2);
        });
    }

    private void SetEnemy(GetRoleFief data)
    {
        // Stored even when empty, so Plunder sees that there is no opponent.
        enemy = data;
        if (data == null || data.role == null)
        {
            nameLabel.text = Localization.Get("没有找到对手");
            levelLabel.text = string.Empty;
            coinLabel.text = string.Empty;
            defendView.Show(false);
            return;
        }
        nameLabel.text = data.role.Nick;
        levelLabel.text = "Lv." + data.role.RoleInfo.Level;
        coinLabel.text = data.Coin.ToString();
        defendView.Show(true);
        // Without RoleFief, the line-up passed is null.
        defendView.SetDefendCards(data.RoleFief != null ? data.RoleFief.DefaultZhen : null, data.role.Bag, data.role.RoleInfo.TalentLevel);
    }

    /// <summary>
    /// 对当前对手发起掠夺，进入布阵
    /// </summary>
    private void Plunder()
    {
        // Silently does nothing without a full opponent, fief included.
        if (enemy == null || enemy.role == null || enemy.RoleFief == null)
        {
            return;
        }
        // isRevenge -1 and type 0 mark this battle as a plunder rather than a revenge or a mine
        // attack.
        FengFieldData.Instance.isRevenge = -1;
        FengFieldData.Instance.enemyFiefConfig = enemy;
        GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
        SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
        FengFieldData.Instance.isChangeZhen = 0;
        FengFieldData.Instance.type = 0;
        Show(false);
        Facade.Instance.SendNotification(NotifyDef.OPEN_EMBATTLE);
    }
}
