/*
 * Runs the equipment refine panel for one hero. InitStatic looks up six equipment slots, the hero
 * card, a preview slot, two current and two next attribute labels and the cost widgets, and
 * AddEvent hooks up the buttons. A caller sets cardConfig and then calls Show(true). UpdateConfig
 * fills the slots from the hero's equipped items and previews the first slot. Clicking a slot
 * previews that item instead, while the close, add and switch-hero buttons hand their GameObject
 * name to whoever subscribed to onClickBtn.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipRefineView : BasePanel
{
    /// <summary>
    /// Receives the GameObject name of the close, add or switch-hero button; when nothing is
    /// subscribed those clicks are dropped.
    /// </summary>
    public StringDelegate onClickBtn;
    public GameObject closeBtn;
    /// <summary>
    /// Hero whose equipment is listed. It must be assigned before Show(true), because UpdateConfig
    /// does nothing while it is null and ShowSelecEquip reads its CardsBattle values.
    /// </summary>
    public HeroConfig cardConfig;
    public GameObject SwithCardBtn;

    /// <summary>
    /// 装备上限6个
    /// </summary>
    private List<EquipGridItem> EquipGridItemList;
    /// <summary>
    /// 卡牌
    /// </summary>
    private CardGridItem cardGridItem;
    /// <summary>
    /// lab 当前 
    /// </summary>
    private UILabel CurrentLab;
    /// <summary>
    /// 当前选择的 装备
    /// </summary>
    public EquipGridItem CurSelectEquip;
    /// <summary>
    /// visl装备属性label
    /// </summary>
    public List<UILabel> CurProtyLabs;
    /// <summary>
    /// next装备属性label
    /// </summary>
    public List<UILabel> NextProtyLabs;
    /// <summary>
    /// 铜币默认label
    /// </summary>
    public UILabel Costbilabel;
    /// <summary>
    /// 铜币
    /// </summary>
    public UILabel CostCoinLabel;
    /// <summary>
    /// 普通钻石精炼按钮
    /// </summary>
    public GameObject SimpleSureBtn;

    public GameObject AddBiBtn;
    /// <summary>
    /// 钻石
    /// </summary>
    public UILabel CostGoldLabel;
    /// <summary>
    /// 大小vip sprite
    /// </summary>
    public UISprite VIPsp;

    public UISprite VIPsp2;

    /// <summary>
    /// 高级精炼 钻石
    /// </summary>
    public GameObject HightSureBtn;

    /// <summary>
    /// Holds the item most recently passed to ShowSelecEquip; Show(false) resets it to null.
    /// </summary>
    private EquipmentConfig SelectEuEquipmentConfig;
    public EquipRefineView(GameObject go)
        : base(go)
    { 
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        SwithCardBtn = mTrans.Find("LeftFrame/SwitchingGeneralsBtn").gameObject;
        EquipGridItemList = new List<EquipGridItem>();
        // Builds six slots from Item_Equipment1 to Item_Equipment6 and stores them at indices 0 to
        // 5. OnClickEquipGrid relies on that slot number being the last character of the name.
        for (int i = 1; i < 7; i++)
        {
            EquipGridItemList.Add(new EquipGridItem(mTrans.Find("LeftFrame/Item_Equipment" + i).gameObject, null));
            MouseClickEvent.Get(EquipGridItemList[i - 1].cachedGO).onClick = OnClickEquipGrid;

        }
        cardGridItem = new CardGridItem(mTrans.Find("LeftFrame/Item_card").gameObject, null);

        CurrentLab = mTrans.Find("LeftFrame/Sprite_bg/CurrentLab").GetComponent<UILabel>();
        CurSelectEquip = new EquipGridItem(mTrans.Find("RightFrame/Sprite_bg1/Item_Equipment").gameObject, null);

        
        CurProtyLabs = new List<UILabel>();
        NextProtyLabs = new List<UILabel>();
        // Two pairs are created: Label_1 and Label_2 hold current values, and Label_3 and Label_4
        // hold next values. The clearing loop in ShowSelecEquip assumes exactly two of each.
        for (int i = 1; i < 3; i++)
        {
            CurProtyLabs.Add(mTrans.Find("RightFrame/Sprite_bg1/Label_"+i).GetComponent<UILabel>());
            NextProtyLabs.Add(mTrans.Find("RightFrame/Sprite_bg1/Label_"+(i+2)).GetComponent<UILabel>());
        }
        CostCoinLabel = mTrans.Find("RightFrame/Sprite_bg2/Sprite1/Label").GetComponent<UILabel>();
        Costbilabel = mTrans.Find("RightFrame/Sprite_bg2/Sprite2/Label").GetComponent<UILabel>();
        AddBiBtn = mTrans.Find("RightFrame/Sprite_bg2/AddBiBtn").gameObject;
        SimpleSureBtn = mTrans.Find("RightFrame/Sprite_bg2/GeneralBtn").gameObject;

        CostGoldLabel = mTrans.Find("RightFrame/Sprite_bg3/Sprite1/Label").GetComponent<UILabel>();
        VIPsp = mTrans.Find("RightFrame/Sprite_bg3/num1_lab").GetComponent<UISprite>();
        VIPsp2 = mTrans.Find("RightFrame/Sprite_bg3/num2_lab").GetComponent<UISprite>();
        HightSureBtn = mTrans.Find("RightFrame/Sprite_bg3/GeneralBtn2").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(AddBiBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(SwithCardBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(SimpleSureBtn).onClick = OnBtnClicked2;
        MouseClickEvent.Get(HightSureBtn).onClick = OnBtnClicked2;
    }

    void OnClickEquipGrid(GameObject source)
    {
        // Turns the last character of the clicked name into a list index: "Item_Equipment3" gives
        // 3 - 1 = 2. This works only while slot numbers stay single digits.
        int ind = int.Parse(source.name.Substring(source.name.Length-1,1))-1;

        Log.Cly("index:"+ind);

        ShowSelecEquip(EquipGridItemList[ind].configVO);
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    void OnBtnClicked2(GameObject source)
    {

        Log.Cly(source.name);

        string mName = source.name;
        switch (mName)
        {
            case "GeneralBtn":
                break;
            case "GeneralBtn2":
                break;
        }
    }

    /// <summary>
    /// Showing rebuilds everything from cardConfig; hiding forgets the previewed item.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            UpdateConfig();
        }
        else
        {
            SelectEuEquipmentConfig = null;
        }
    }

    private void UpdateConfig()
    {
        if (cardConfig != null)
        {
            cardGridItem.ResetItemVO(cardConfig);
            EquipmentType mType = 0;
            // Slot i shows the item stored under EquipmentType value i, so the order of the six
            // slots follows enum values 0 to 5.
            for (int i = 0; i < 6; i++)
            {
                mType = (EquipmentType)i;
                EquipmentBag mEquipmentBag = null;
                EquipGridItem mEquipGridItem = EquipGridItemList[i];
                // If the hero has no equipment dictionary, or has no item of this type, the slot
                // stays hidden.
                if (cardConfig.UseEquipment!=null && cardConfig.UseEquipment.ContainsKey(mType))
                {
                    mEquipmentBag = cardConfig.UseEquipment[mType];
                }
                if (mEquipmentBag != null)
                {
                    mEquipGridItem.ResetItemVO(mEquipmentBag);
                    mEquipGridItem.Show(true);

                }
                else
                {
                    mEquipGridItem.Show(false);
                }
            }

            // Previews the first slot by default. If that slot is empty, the preview and its
            // labels are cleared instead.
            if (EquipGridItemList[0].show)
            {
                ShowSelecEquip(EquipGridItemList[0].configVO);
            }
            else
            {
                ShowSelecEquip(null);
            }
        }
        
    }
    /// <summary>
    /// 选择
    /// </summary>
    private void ShowSelecEquip(EquipmentConfig config = null)
    {
        // A non-null item is shown in the preview slot and its bonuses are written to the two
        // current labels. Null hides the preview and blanks both current and next labels.
        if (config!=null)
        {
            CurSelectEquip.Show(true);

            SelectEuEquipmentConfig = config;
            
            CurSelectEquip.ResetItemVO(config);

            AddEffectConfig mAddEffectConfig = config.GetAddEffect();
            // All current labels are blanked first, so a bonus from the previous item cannot stay
            // on screen.
            for (int i = 0; i < CurProtyLabs.Count; i++)
            {
                CurProtyLabs[i].text = string.Empty;
            }
            // temp is the next free label. Bonuses are checked in a fixed order: attack, life,
            // crit, defense, dodge, hit, method, antiknock. Only those above zero take a label.
            int temp = 0;
            if (mAddEffectConfig.AddAttack > 0)
            {
                // Each line reads as the localized stat name, the hero's base value cast to int,
                // and then "+bonus" wrapped in NGUI color tags.
                CurProtyLabs[temp].text = Localization.Get("攻击") + ":" + (int)cardConfig.CardsBattle.Attack + "[32CD32]+" + mAddEffectConfig.AddAttack + "[-]";
                temp++;
            }
            if (mAddEffectConfig.AddLife > 0)
            {
                CurProtyLabs[temp].text = Localization.Get("生命") + ":" + (int)cardConfig.CardsBattle.Life + "[32CD32]+" + mAddEffectConfig.AddLife + "[-]";
                temp++;
            }
            if (mAddEffectConfig.AddCrit > 0)
            {
                // After both labels are used, the method returns. For example, with attack 10,
                // crit 5 and hit 3, attack and crit fill the two labels, and hit is never shown.
                if (temp > CurProtyLabs.Count - 1)
	            {
                    return;
	            }
                CurProtyLabs[temp].text = Localization.Get("暴击") + ":" + (int)cardConfig.CardsBattle.Crit + "[32CD32]+" + mAddEffectConfig.AddCrit + "[-]";
                temp++;
            }
            if (mAddEffectConfig.AddDefense > 0)
            {
                if (temp > CurProtyLabs.Count - 1)
	            {
                    return;
	            }
                CurProtyLabs[temp].text = Localization.Get("防御") + ":" + (int)cardConfig.CardsBattle.Defense + "[32CD32]+" + mAddEffectConfig.AddDefense + "[-]";
                temp++;
            }
            if (mAddEffectConfig.AddDodge > 0)
            {
                if (temp > CurProtyLabs.Count - 1)
	            {
                    return;
	            }
                CurProtyLabs[temp].text = Localization.Get("闪避") + ":" + (int)cardConfig.CardsBattle.Dodge + "[32CD32]+" + mAddEffectConfig.AddDodge + "[-]";
                temp++;
            }
            if (mAddEffectConfig.AddHit > 0)
            {
                if (temp > CurProtyLabs.Count - 1)
	            {
                    return;
	            }
                CurProtyLabs[temp].text = Localization.Get("命中") + ":" + (int)cardConfig.CardsBattle.Hit + "[32CD32]+" + mAddEffectConfig.AddHit + "[-]";
                temp++;
            }
            if (mAddEffectConfig.AddMethod > 0)
            {
                if (temp > CurProtyLabs.Count - 1)
	            {
                    return;
	            }
                CurProtyLabs[temp].text = Localization.Get("法强") + ":" + (int)cardConfig.CardsBattle.Method + "[32CD32]+" + mAddEffectConfig.AddMethod + "[-]";
                temp++;
            }
            if (mAddEffectConfig.AddAntiknock > 0)
            {
                if (temp > CurProtyLabs.Count - 1)
	            {
                    return;
	            }
                CurProtyLabs[temp].text = Localization.Get("抗暴") + ":" + (int)cardConfig.CardsBattle.Antiknock + "[32CD32]+" + mAddEffectConfig.AddAntiknock + "[-]";
                temp++;
            }
        }
        else
        {
            CurSelectEquip.Show(false);
            // Clears indices 0 and 1, matching the two pairs built in InitStatic.
            for (int i = 0; i < 2; i++)
            {
                CurProtyLabs[i].text = string.Empty;
                NextProtyLabs[i].text = string.Empty;
            }
        }
    }
}
