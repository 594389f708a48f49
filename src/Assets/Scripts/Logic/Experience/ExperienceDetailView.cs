/*
 * Fills the detail popup for one Experience stage from DataSource.CurrentEnemyZhen. It shows the
 * opponent's name, level, stage counter, guild text and leader portrait, plus up to five enemy
 * heroes. Each hero gets a level, an icon, star sprites, an HP bar and a death marker. The go
 * button checks for free bag space, closes the popup and sends "OPEN_EMBATTLE".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Apprentice;

public class ExperienceDetailView : BaseView
{
    /// <summary>
    /// Used only as the denominator in the "stage/15" counter.
    /// </summary>
    private const int maxStage = 15;
    private GameObject closeBtn;
    private GameObject goBtn;

    public UILabel nameLab;
    public UILabel LvLab;
    public UILabel numLab;
    public UILabel gonghuiLab;


    public UITexture Icon;

    private List<UILabel> itemLvLabs;
    private List<CardGridItem> gridIcons;
    private List<List<UISprite>> ItemStarts;

    private List<UISprite> ItemHps;


    private List<GameObject> itemGamObject;

    private List<GameObject> DieGamObject;
    public static ZhenConfig curCofing;

    public GameObject dieObj;

    private Texture2D tex;

    public ExperienceDetailView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Button_Close").gameObject;
        goBtn = mTrans.Find("GoBtn").gameObject;
        nameLab = mTrans.Find("Info/rightInfo/NameLab").GetComponent<UILabel>();
        LvLab = mTrans.Find("Info/rightInfo/LvLab").GetComponent<UILabel>();
        numLab = mTrans.Find("Info/rightInfo/NumLab").GetComponent<UILabel>();
        gonghuiLab = mTrans.Find("Info/rightInfo/ContryLab").GetComponent<UILabel>();
        Icon = mTrans.Find("Info/Icon/FrameIcon/Icon").GetComponent<UITexture>();
        itemLvLabs = new List<UILabel>();
        gridIcons = new List<CardGridItem>();
        ItemStarts = new List<List<UISprite>>();
        itemGamObject = new List<GameObject>();
        ItemHps = new List<UISprite>();
        DieGamObject = new List<GameObject>();
        // Five enemy slots, Item1 to Item5, each with five star sprites, Star0 to Star4. setInfo
        // indexes all these lists from 0 to 4.
        for (int i = 1; i < 6; i++)
        {
            itemGamObject.Add(mTrans.Find("Panel/Item"+i).gameObject);
            itemLvLabs.Add(mTrans.Find("Panel/Item" + i + "/LvLab").GetComponent<UILabel>());
            gridIcons.Add(new CardGridItem(mTrans.Find("Panel/Item" + i + "/Icon").gameObject, null));
            ItemHps.Add(mTrans.Find("Panel/Item" + i + "/Hp/Hp").GetComponent<UISprite>());
            DieGamObject.Add(mTrans.Find("Panel/Item" + i + "/Die").gameObject);
            List<UISprite> tempSpList = new List<UISprite>();
	        for (int j = 0; j < 5; j++)
	        {
                tempSpList.Add(mTrans.Find("Panel/Item" + i + "/Item2/Star"+j).GetComponent<UISprite>());
	        }
            ItemStarts.Add(tempSpList);
        }


    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = btnsHander;
        MouseClickEvent.Get(goBtn).onClick = btnsHander;
    }

    void btnsHander(GameObject source)
    {
        string mName = source.name;
        switch (mName)
        {
            case "Button_Close":
                Show(false);
                break;
            case "GoBtn":

                // At least two free bag places are needed. Otherwise a localized message appears
                // and the popup stays open.
                if (UIDataManager.Instance.GetBagRemainNum() < 2)
                {
                    UITool.ShowFloatMsg(Localization.Get("你的武将存放位置不足请强化武将"));
                    return;
                }
                Show(false);
                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_EMBATTLE");
                break;
        }
    }


    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            
        }
    }

   
    public void setInfo(int stage)
    {
        Show(true);

        // The go button appears only for the stage right after the highest cleared one. For
        // example, with MaxLiLian 3 it is shown for stage 4 and hidden for every other stage.
        NGUITools.SetActive(goBtn, stage - 1 == UIDataManager.Instance.role.RoleInfo.MaxLiLian);
        ZhenConfig enemyZhen = DataSource.CurrentEnemyZhen;

        // MoreInfos is read by position. Entry 0 is the name and entry 1 the level. Entry 2 is a
        // Base64-serialized HeroSimpleConfig used for the portrait, and entry 3 fills gonghuiLab.
        nameLab.text = enemyZhen.MoreInfos[0];
        LvLab.text = "LV."+enemyZhen.MoreInfos[1];
        numLab.text = stage.ToString()+"/"+maxStage.ToString();
        gonghuiLab.text = enemyZhen.MoreInfos[3];


        List<HeroConfig> herolist = DataSource.CurrentEnemyZhen.GetListHero();


        HeroConfig mHeroConfig = ConvertHelper1.DeserializeFromBase64String<HeroSimpleConfig>(enemyZhen.MoreInfos[2]).GetHeroConfigFromSimple(true, 0);

        string iconName = "C" + mHeroConfig.CardId;
        Log.Cly("iconName:" + iconName, string.Empty);
        if (tex != null) tex = null;
        // The portrait is loaded from Resources at "FightHeroIcon/C" followed by the CardId. A
        // missing asset yields null and leaves the texture empty.
        tex = Resources.Load("FightHeroIcon/" + iconName) as Texture2D;
        Icon.mainTexture = tex;
        for (int i = 0; i < 5; i++)
        {
            // Slots beyond the number of enemy heroes are hidden; any heroes past the fifth are
            // not shown.
            if (i < herolist.Count)
            {
                NGUITools.SetActive(itemGamObject[i], true);
                itemLvLabs[i].text = herolist[i].Level.ToString();
                int quality = herolist[i].LvData.Quality;
                gridIcons[i].ResetItemVO(herolist[i]);

                int star = herolist[i].LvData.Quality;
                // Stars come from Quality. Star 0 is always full, stars below (Quality + 1) / 2
                // are full, and an even Quality puts "star0" at that index. Quality 3 gives two
                // full stars, and Quality 4 gives two full stars and then "star0".
                int starNum = (star + 1) / 2;

                List<UISprite> startSp = ItemStarts[i];
                if (startSp != null)
                {
                    startSp[0].spriteName = "star1";
                    startSp[0].alpha = 1;
                    for (int j = 1; j < 5; j++)
                    {
                        startSp[j].alpha = 1;
                        if (j < starNum)
                        {
                            startSp[j].spriteName = "star1";
                        }
                        else if (j == starNum && star % 2 == 0)
                        {
                            startSp[j].spriteName = "star0";
                        }
                        else
                        {
                            startSp[j].spriteName = string.Empty;
                        }
                    }
                }

                if (DataSource.LilianCardInfoConfig.Count>1)
		        {
                    // Saved HP is looked up by the current enemy stage and the hero's _id. A hero
                    // with no entry is drawn at full HP and alive.
                    List<LiLianCardInfoConfig> Ablist = DataSource.LilianCardInfoConfig[DataSource.CurrentEnemyZhen.Stage];

                    LiLianCardInfoConfig abInfo = Ablist.Find((LiLianCardInfoConfig a) => { return a._id == herolist[i]._id; });
                    if (abInfo != null)
                    {
                        // Negative HP clamps the bar to 0. Otherwise it is the saved HP divided by
                        // GetHpData, so 300 out of 1200 gives 0.25. The death marker shows at 0 or
                        // below.
                        ItemHps[i].fillAmount = ((float)abInfo.HP < 0f) ? 0f : (float)abInfo.HP / (float)herolist[i].GetHpData();

                        DieGamObject[i].SetActive(abInfo.HP <= 0);
                    }
                    else
                    {
                        ItemHps[i].fillAmount = 1f;
                        DieGamObject[i].SetActive(false);
                    }
                    
		        }
                else
                {
                    ItemHps[i].fillAmount = 1f;
                    DieGamObject[i].SetActive(false);
                }
            }
            else
            {
                NGUITools.SetActive(itemGamObject[i],false);
            }
        }
    }
}
