/*
 * Shows the player's current fief science level next to the next one. InitStatic finds the close
 * button, the title sprite and two columns of labels. InitData fills the Pre column from
 * FiefScience and the Next column from NextFiefScience in FengFieldData.Instance.myRoleFiefConfig,
 * so it must run after InitStatic and once that config is loaded. The close button only hides the
 * view through Show(false).
 */
using PureMVC.Core;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using GameProtocol;
using UnityEngine;

class ScienceView : BaseView
{
    public GameObject CloseBtn;
    UILabel PreFightLab;
    /// <summary>
    /// Labels are numbered after the child names tLab1 to tLab5; InitData writes income to 1,
    /// attack to 2, time income to 3, defense to 4 and the city count to 5.
    /// </summary>
    UILabel PreLabel1, PreLabel2, PreLabel3, PreLabel4, PreLabel5;
    UILabel NextFightLab;
    UILabel NextLabel1, NextLabel2, NextLabel3, NextLabel4, NextLabel5;
    UISprite Titile;
    public ScienceView(GameObject go):base(go)
    {
        
    }

    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find("Btn_Close").gameObject;
        PreFightLab = mTrans.Find("Content/Pre/FightLab").GetComponent<UILabel>();
        PreLabel1 = mTrans.Find("Content/Pre/tLab1").GetComponent<UILabel>();
        PreLabel2 = mTrans.Find("Content/Pre/tLab2").GetComponent<UILabel>();
        PreLabel3 = mTrans.Find("Content/Pre/tLab3").GetComponent<UILabel>();
        PreLabel4 = mTrans.Find("Content/Pre/tLab4").GetComponent<UILabel>();
        PreLabel5 = mTrans.Find("Content/Pre/tLab5").GetComponent<UILabel>();
        NextFightLab = mTrans.Find("Content/Next/FightLab").GetComponent<UILabel>();
        NextLabel1 = mTrans.Find("Content/Next/tLab1").GetComponent<UILabel>();
        NextLabel2 = mTrans.Find("Content/Next/tLab2").GetComponent<UILabel>();
        NextLabel3 = mTrans.Find("Content/Next/tLab3").GetComponent<UILabel>();
        NextLabel4 = mTrans.Find("Content/Next/tLab4").GetComponent<UILabel>();
        NextLabel5 = mTrans.Find("Content/Next/tLab5").GetComponent<UILabel>();
        Titile = mTrans.Find("Sprite_Bg/Sprite_Title/Sprite").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = ClickHideMe;
    }

    void ClickHideMe(GameObject source)
    {
        Show(false);
    }

    public void InitData()
    {
        // The sprite name is a fixed prefix plus the science _id, so _id 3 selects
        // NationalWarLevel3; MakePixelPerfect then resizes the sprite to match.
        Titile.spriteName = "NationalWarLevel" + FengFieldData.Instance.myRoleFiefConfig.FiefScience._id;
        Titile.MakePixelPerfect();
        // Each value is wrapped in NGUI [32CD32]…[-] color tags, and for percentages the % sign
        // sits inside the colored span.
        PreFightLab.text = Localization.Get("当前战斗力") + ":[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.FiefScience.FightNum.ToString() + "[-]";
        PreLabel1.text = Localization.Get("勤劳：增加产量") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.FiefScience.Income.ToString() + "%[-]";
        PreLabel3.text = Localization.Get("效率：加快收益") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.FiefScience.IncomeByTime.ToString() + "%[-]";
        PreLabel2.text = Localization.Get("勇武：增加攻击") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.FiefScience.AddAttack.ToString() + "%[-]";
        PreLabel4.text = Localization.Get("固守：增加防御") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.FiefScience.AddDefend.ToString() + "%[-]";
        PreLabel5.text = Localization.Get("当前城池数量") + ":[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.FiefScience.FiefOpen.ToString() + "[-]";

        // The next fight value comes from FiefScience.NextFightNum, while the other Next labels
        // read NextFiefScience.
        NextFightLab.text = Localization.Get("下级战斗力") + ":[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.FiefScience.NextFightNum + "[-]";
        NextLabel1.text = Localization.Get("勤劳：增加产量") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.NextFiefScience.Income.ToString() + "%[-]";
        NextLabel3.text = Localization.Get("效率：加快收益") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.NextFiefScience.IncomeByTime.ToString() + "%[-]";
        NextLabel2.text = Localization.Get("勇武：增加攻击") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.NextFiefScience.AddAttack.ToString() + "%[-]";
        NextLabel4.text = Localization.Get("固守：增加防御") + "[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.NextFiefScience.AddDefend.ToString() + "%[-]";
        NextLabel5.text = Localization.Get("下级城池数量") + ":[32CD32]" + FengFieldData.Instance.myRoleFiefConfig.NextFiefScience.FiefOpen.ToString() + "[-]";
    }
}
