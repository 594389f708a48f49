/*
 * Shows the reward popup for a tower run inside the tower tab. The static showDupPrize overloads
 * store the stage config, the win flag and the wave in static fields. The instance reads these
 * when Show(true) is called, and setPrize fills up to three reward slots. On a loss the slots show
 * coin and points from the config's drop; on a win they show the parsed WinPrize string, which
 * must be set before showing. Closing clears isWin, but the config and wave stay for the next
 * show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;

public class DupPrizeView : BaseView
{
    GameObject closeBtn;
    GameObject takeBtn;
    public UILabel titleLab;
    public UILabel titlelab2;
    public UILabel btnLab;
    List<UILabel> rewardLabs;
    List<UISprite> rewardIcons;
    List<UISprite> rewardBGs;
    List<UISprite> DesIcons;
    List<GameObject> itemGamObject;

    /// <summary>
    /// These statics are shared by both showDupPrize overloads and by setPrize, and they outlive
    /// any single view instance.
    /// </summary>
    public static ZhenConfig curCofing;
    public static bool isWin;
    public static int wave;
    public static string WinPrize;

    int count;
    RewardForShow reward1;
    RewardForShow reward;
    bool haveHero = false;
    bool haveFragment = false;
    bool haveEquip = false;
    bool haveEquipPart = false;
    bool haveBook = false;
    bool haveTianfu = false;
    bool haveCoin = false;

    public DupPrizeView(GameObject go) : base(go)
    {
    }


    protected override void InitStatic()
    {
        takeBtn = mTrans.Find("Button").gameObject;
        titleLab = mTrans.Find("Gos/Label_Title").GetComponent<UILabel>();
        titlelab2 = mTrans.Find("Gos/Label_Title2").GetComponent<UILabel>();
        closeBtn = mTrans.Find("Button_close").gameObject;


        rewardLabs = new List<UILabel>();
        rewardIcons = new List<UISprite>();
        rewardBGs = new List<UISprite>();
        itemGamObject = new List<GameObject>();
        DesIcons = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            itemGamObject.Add(mTrans.Find("Rewards/Good_" + i).gameObject);
            rewardLabs.Add(mTrans.Find("Rewards/Good_" + i + "/Label_Count").GetComponent<UILabel>());
            rewardIcons.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_Icon").GetComponent<UISprite>());
            rewardBGs.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_Frame").GetComponent<UISprite>());
            DesIcons.Add(mTrans.Find("Rewards/Good_" + i + "/DesIcon").GetComponent<UISprite>());
        }

    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(takeBtn, 1f).onClick = btnsHander;
        MouseClickEvent.Get(closeBtn, 1f).onClick = btnsHander;
    }

    /// <summary>
    /// Both buttons reset isWin and hide the view, so a later Show without a new result is treated
    /// as a loss.
    /// </summary>
    private void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "Button":
                isWin = false;
                Show(false);
                break;
            case "Button_close":
                isWin = false;
                Show(false);
                break;


        }
    }

    /// <summary>
    /// A loss at wave 1 skips the show entirely: base.Show is not called and no slots are filled. A
    /// win always proceeds, and each show sets the title and refills the slots.
    /// </summary>
    public override void Show(bool isShow)
    {
        if (!isWin)
        {
            if (isShow && wave == 1)
            {
                return;
            }
        }
        base.Show(isShow);
        if (isShow)
        {
            titleLab.text = Localization.Get("获取奖励");
            setPrize();
        }
    }
    public void setPrize()
    {

        titlelab2.text = isWin ? Localization.Get("恭喜你通过本关，获得额外奖励") : string.Format(Localization.Get("本次止步于第{0}波,请再接再厉"), wave.ToString());
        // Every slot is hidden first, so slots from an earlier show do not stay visible when fewer
        // rewards apply.
        count = itemGamObject.Count;
        for (int i = 0; i < count; i++)
        {
            itemGamObject[i].SetActive(false);
        }

        // Without a stage config, only the subtitle is updated and all slots stay hidden.
        if (curCofing == null)
        {
            return;
        }
        if (!isWin)
        {
            // A loss uses a fixed layout: coin from curCofing.Coin goes in slot 0 and points from
            // the parsed drop go in slot 1, each only when positive. Their tips are removed
            // because these slots carry no item.
            reward1 = UIDataManager.Instance.GetRewardFromString(curCofing.Drop.DropStForShow);

            if (curCofing.Coin > 0)
            {
                UITool.SetItemIcon(rewardIcons[0], "coin1", rewardBGs[0]);
                itemGamObject[0].SetActive(true);
                rewardLabs[0].text = Localization.Get("金币") + "x" + curCofing.Coin.ToString();
                DesIcons[0].alpha = 0;
                TipsManger.Instance.RemoveTips(itemGamObject[0]);
            }
            if (reward1.SP > 0)
            {
                UITool.SetItemIcon(rewardIcons[1], "tianfudian", rewardBGs[1]);
                itemGamObject[1].SetActive(true);
                rewardLabs[1].text = Localization.Get("天赋点") + "x" + reward1.SP.ToString();
                DesIcons[1].alpha = 0;
                TipsManger.Instance.RemoveTips(itemGamObject[1]);
            }
        }
        else
        {
            reward = UIDataManager.Instance.GetRewardFromString(WinPrize);

            // index is the next free slot. Each reward category present takes the next slot in the
            // order hero, fragment, equipment, equipment fragment, points, coin, and each
            // dictionary shows only its first key.
            var index = 0;
            haveHero = reward.CardDic.Count == 0 ? false : true;
            if (haveHero)
            {
                // A hero key holds a name and a number separated by an ASCII or full-width comma.
                // For example, "Name,2" gives the name "Name" and the number 2, which is passed to
                // SetCardIcon as breakH.
                string[] dict = (reward.CardDic.Keys.ToList()[0]).Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string name = dict[0];
                int breakH = Convert.ToInt32(dict[1]);
                CardsConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                UITool.SetCardIcon(rewardIcons[index], rewardBGs[index], hero, breakH);
                itemGamObject[index].SetActive(true);
                TipsManger.Instance.RegisterTips(itemGamObject[index], hero, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                rewardLabs[index].text = name;
                DesIcons[index].alpha = 0;
                index += 1;
            }

            haveFragment = reward.FragDic.Count == 0 ? false : true;
            if (haveFragment)
            {
                string name = reward.FragDic.Keys.ToList()[0];
                CardsConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                if (hero != null)
                {
                    // The icon uses the quality of the hero's first level entry. Without a hero
                    // config the icon is not updated, but the label and slot are still set.
                    UITool.SetCardIcon(rewardIcons[index], rewardBGs[index], hero, hero.LvData[0].Quality);
                }

                itemGamObject[index].SetActive(true);
                rewardLabs[index].text = name + Localization.Get("碎片");
                FragmentConfig fragConfig = UIDataManager.Instance.GetFragmentConfigByName(name);
                if (fragConfig != null)
                {
                    TipsManger.Instance.RegisterTips(itemGamObject[index], fragConfig, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                }
                // DesIcons are shown only for fragment and equipment-fragment slots and are hidden
                // for all other slots.
                DesIcons[index].alpha = 1;
                index += 1;
            }

            haveEquip = reward.EquipDic.Count == 0 ? false : true;
            if (haveEquip)
            {
                string name = reward.EquipDic.Keys.ToList()[0];
                EquipmentConfig equip = DataReader.GetEquipByName(name);
                if (equip != null)
                {
                    UITool.SetEquipIcon(rewardIcons[index], rewardBGs[index], equip);
                    TipsManger.Instance.RegisterTips(itemGamObject[index], equip, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                }
                itemGamObject[index].SetActive(true);
                rewardLabs[index].text = name;
                DesIcons[index].alpha = 0;
                index += 1;
            }

            haveEquipPart = reward.EquipFragDic.Count == 0 ? false : true;
            if (haveEquipPart)
            {
                string name = reward.EquipFragDic.Keys.ToList()[0];
                EquipmentConfig equip = DataReader.GetEquipByName(name);
                if (equip != null)
                {
                    UITool.SetEquipIcon(rewardIcons[index], rewardBGs[index], equip);
                    TipsManger.Instance.RegisterTips(itemGamObject[index], equip, new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);
                }
                itemGamObject[index].SetActive(true);
                rewardLabs[index].text = name;
                DesIcons[index].alpha = 1;
                index += 1;
            }

            haveTianfu = reward.SP > 0;
            if (haveTianfu)
            {
                // Point and coin slots set their sprite names directly and register no tip.
                rewardIcons[index].spriteName = "tianfudian";
                itemGamObject[index].SetActive(true);
                rewardLabs[index].text = Localization.Get("天赋点") + "x" + reward.SP.ToString();
                rewardBGs[index].spriteName = "kuang1";
                DesIcons[index].alpha = 0;
                index += 1;
            }

            haveCoin = reward.Coin > 0;
            if (haveCoin)
            {
                rewardIcons[index].spriteName = "coin1";
                itemGamObject[index].SetActive(true);
                rewardLabs[index].text = Localization.Get("金币") + "x" + reward.Coin.ToString();
                rewardBGs[index].spriteName = "kuang1";
                DesIcons[index].alpha = 0;
                index += 1;
            }
        }
    }

    /// <summary>
    /// Used when no run result is given. It takes the last tower config and sends OPEN_DUP with the
    /// DupPrize tab.
    /// </summary>
    public static void showDupPrize()
    {
        curCofing = DataSource.PaTaZhenConfigs[DataSource.PaTaZhenConfigs.Count - 1];
        Facade.Instance.SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.DupPrize);
    }

    /// <summary>
    /// Only records the result and opens nothing. Wave is 1-based, so wave 1 selects config index
    /// 0. It also sets SceneControl.Instance.openLastView.
    /// </summary>
    public static void showDupPrize(bool isWin, int wave)
    {
        Log.Cly("showDupPrize....." + isWin);
        SceneControl.Instance.openLastView = true;
        curCofing = DataSource.PaTaZhenConfigs[wave - 1];
        DupPrizeView.isWin = isWin;
        DupPrizeView.wave = wave;
    }
}
