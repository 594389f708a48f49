/*
 * Displays the player's nick, level, VIP level and fighting power from labels under the Toggle
 * object, whose GameObject also backs the head card item.
 */
using PureMVC.Interfaces;
using UnityEngine;

public class PlayerInfoView : BasePanel
{
    public CardGridItem heroItem;

    private UILabel levelLabel;
    private UILabel fightLabel;
    private UILabel vipLabel;
    private UILabel nickLabel;

    private int step;
    private float barValue;


    public PlayerInfoView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        Transform toggle = mTrans.Find("Toggle");
        heroItem = new CardGridItem(toggle.gameObject);
        fightLabel = toggle.Find("Label/Fight").GetComponent<UILabel>();

        levelLabel = toggle.Find("Label/Nick/Level").GetComponent<UILabel>();
        vipLabel = toggle.Find("Label/Vip").GetComponent<UILabel>();
        nickLabel = toggle.Find("Label/Nick").GetComponent<UILabel>();


    }


    protected override void AddEvent()
    {

    }

    public void SetData(string nick, double exp, double expMax, int level, int vip)
    {


        // Experience ratio: for example, exp 50 with expMax 200 gives 0.25.
        barValue = (float)exp / (float)expMax;
        levelLabel.text = "Lv." + level;
        upFight();
        vipLabel.text = vip.ToString();
        nickLabel.text = nick;
    }

    /// <summary>
    /// Reads fighting power from UIDataManager rather than from SetData's arguments, so UP_FIGHT
    /// can refresh it on its own.
    /// </summary>
    public void upFight()
    {
        fightLabel.text = UIDataManager.Instance.GetMyFighting().ToString();
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
