/*
 * Shows the rewards of one chapter's star pass in a popup and lets the player claim each one once
 * their star count and VIP level are high enough. Init finds the child widgets of three reward
 * slots under "Rewards/Item0" to "Item2" and fills the slot lists. SetVO stores the chapter config
 * and fills those lists, so Init runs before it. A claim click turns its button into a slot index,
 * checks the conditions and asks the server through Cmds1.GetStarPass. On success it records the
 * key chapter*10+index in RewardChapterList, which SetVO and checkHasGetALLStar also read.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using SampleClassLibrary;
using Hashtable = System.Collections.Hashtable;
using Object = UnityEngine.Object;
public class BattlePassReward : MonoBehaviour
{
    /// <summary>
    /// Chapter sent with a claim and used for the claimed key in the success callback; SetVO copies
    /// it from Pass_chapter.
    /// </summary>
    public int m_chapter;
    /// <summary>
    /// Compared with Condition before a claim; it is not set anywhere in this class.
    /// </summary>
    public int starAmount;
    public int Condition;
    public Transform m_transform;


    public UIButton CloseButton;
    public UILabel RewardLabel;
    public UISprite BoxSp;
    public UISprite IconStatr;

    /// <summary>
    /// Must be set before SetVO, which copies it into m_chapter and builds claimed keys from it.
    /// </summary>
    public int Pass_chapter;
    public List<UISprite> Icons;
    public List<UISprite> BgIcons;
    public List<UILabel> NameLabs;
    public List<GameObject> TakeBtns;
    public List<UISprite> BtnSps;
    public List<UISprite> DesIcons;
    public List<UISprite> ZhulingIcons;
    public List<UILabel> CountLabels;
    public List<GameObject> Vips;
    public List<UISprite> VipNums;

    /// <summary>
    /// Config from the last SetVO call; OnClickGetBtn reads Rewards from it, so a claim before
    /// SetVO has no data.
    /// </summary>
    StarPasssConfig VO;

    void Awake()
    {
        m_transform = transform;
        EventDelegate.Add(CloseButton.onClick, OnClickCloseBtn);
    }


    public void Init()
    {
        Icons = new List<UISprite>();
        BgIcons = new List<UISprite>();
        NameLabs = new List<UILabel>();
        TakeBtns = new List<GameObject>();
        DesIcons = new List<UISprite>();
        ZhulingIcons = new List<UISprite>();
        CountLabels = new List<UILabel>();
        BtnSps = new List<UISprite>();
        Vips = new List<GameObject>();
        VipNums = new List<UISprite>();
        // The panel always has exactly three slots, Item0 to Item2, so configs should not need
        // more.
        for (int i = 0; i < 3; i++)
        {
            Icons.Add(transform.Find("Rewards/Item" + i + "/Icon").GetComponent<UISprite>());
            BgIcons.Add(transform.Find("Rewards/Item" + i + "/IconBg").GetComponent<UISprite>());
            NameLabs.Add(transform.Find("Rewards/Item" + i + "/Name").GetComponent<UILabel>());
            TakeBtns.Add(transform.Find("Rewards/Item" + i + "/GetBtn").gameObject);
            BtnSps.Add(transform.Find("Rewards/Item" + i + "/HasTake").GetComponent<UISprite>());
            // The "HasTake" marker stays hidden until the slot is claimed.
            BtnSps[i].alpha = 0;
            // All three buttons share one handler, which tells them apart by their position in
            // TakeBtns.
            UIEventListener.Get(TakeBtns[i]).onClick = OnClickGetBtn;
            DesIcons.Add(transform.Find("Rewards/Item" + i + "/DesIcon").GetComponent<UISprite>());
            ZhulingIcons.Add(transform.Find("Rewards/Item" + i + "/Zhuling").GetComponent<UISprite>());
            CountLabels.Add(transform.Find("Rewards/Item" + i + "/Count").GetComponent<UILabel>());
            Vips.Add(transform.Find("Rewards/Item" + i + "/Vip").gameObject);
            // Each slot has two digit sprites, num1 and num2, so slot i owns VipNums[i*2] and
            // VipNums[i*2+1]; for example, slot 1 owns entries 2 and 3.
            for (int j = 1; j < 3; j++)
            {
                VipNums.Add(transform.Find("Rewards/Item" + i + "/Vip" + "/num" + j).GetComponent<UISprite>());
            }
        }
        if (Localization.language == "English")
        {
            IconStatr.gameObject.SetActive(false);
        }
    }

    void OnClickGetBtn(GameObject parame)
    {
        // The button's list position is the reward index, and it also forms part of the claimed
        // key.
        int index = TakeBtns.IndexOf(parame);
        StarRewardWithVip starReward = VO.Rewards[index];

        // Checks run in order: stars, then VIP, then already claimed. The first one that fails
        // shows a message and stops the claim.
        if (starAmount < Condition)
        {
            UITool.ShowFloatMsg(string.Format(Localization.Get("通关星数达到{0}可领取"), Condition), 2);
            return;
        }


        if (UIDataManager.Instance.role.RoleInfo.VIP < starReward.VipLevel)
        {
            UITool.ShowFloatMsg(string.Format(Localization.Get("VIP等级达到{0}可领取"), starReward.VipLevel), 2);
            return;
        }

        // Claimed keys are chapter*10+index; for example, chapter 3, slot 2 gives 32. This uses
        // Pass_chapter, while the callback stores m_chapter; SetVO makes the two equal.
        if (UIDataManager.Instance.RewardChapterList.Contains(Pass_chapter * 10 + index))
        {
            UITool.ShowFloatMsg(Localization.Get("已领取"), 2);
            return;
        }

        // Coin and diamond balances are saved before the claim, so LogUserCoin and LogUserGold in
        // the callback can log them against the balances after the reward is added.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.CoinType = 2;
        StatisticsManager.Instance.GoldType = 2;

        // The loading overlay is hidden again only in the success callback.
        UITool.ShowLoading(true, true, string.Empty);
        Cmds1.GetStarPass(m_chapter, index, delegate(RewardConfig reward)
        {
            UITool.ShowLoading(false, true, string.Empty);
            UIDataManager.Instance.AddRewardData(reward, false, true);
            // The claim is recorded locally so that reopening the panel and checkHasGetALLStar see
            // it without a reload.
            UIDataManager.Instance.RewardChapterList.Add(m_chapter * 10 + index);
            BtnSps[index].alpha = 1;
            parame.SetActive(false);
            UITool.ShowFloatMsg(Localization.Get("领取成功"), 2);

            //领完本章节所有星星的奖励
            if (checkHasGetALLStar(m_chapter))
            {
                // Once the last three keys of the chapter are all recorded, the box sprite
                // changes.
                BoxSp.spriteName = "1_0002_gold3";
            }
            StatisticsManager.Instance.LogUserCoin();
            StatisticsManager.Instance.LogUserGold();
        }, null
        );
		
		// Runs right after the request is sent and does not wait for the server's reply.
		NewGuildManager.Instance.removeGuild(BattleLevelView.instace.cachedGO, true);
    }

    /// <summary>
    /// Checks only the three keys that end at the last reward index. For example, chapter 4 with 3
    /// rewards gives temp = 42 and checks 42, 41 and 40.
    /// </summary>
    public static bool checkHasGetALLStar(int chapter)
    {
        StarPasssConfig config = DataReader.StarPasssConfigs.Find(c => c.Chapter == chapter);
        int temp = chapter * 10 + config.Rewards.Count - 1;
        if (UIDataManager.Instance.RewardChapterList.Contains(temp) &&
            UIDataManager.Instance.RewardChapterList.Contains(temp - 1) &&
            UIDataManager.Instance.RewardChapterList.Contains(temp - 2))
        {
            return true;
        }

        return false;
    }

    void OnClickCloseBtn()
    {
        m_transform.gameObject.SetActive(false);
    }

    public void SetVO(StarPasssConfig config)
    {
        VO = config;
        // The condition number goes into the localized note text.
        RewardLabel.text = string.Format(Localization.Get("注:本章节{0}       可领取"), config.Condition);

        Condition = config.Condition;
        m_chapter = Pass_chapter;

        // Per-entry state, such as the VIP badge and the claim button, is indexed by i. Icon slots
        // are filled through num, which counts every single item across all entries and is never
        // reset. So an entry holding several items takes several slots.
        int length = config.Rewards.Count;
        int num = 0;
        for (int i = 0; i < length; i++)
        {
            StarRewardWithVip StarReward = config.Rewards[i];

            Vips[i].SetActive(StarReward.VipLevel > 0);
            if (StarReward.VipLevel > 0)
            {
                // One digit per sprite; for example, VIP 12 sets VipNums[i*2] to "1" and
                // VipNums[i*2+1] to "2". A one-digit level sets only the first sprite.
                for (int j = 0; j < StarReward.VipLevel.ToString().Length; j++)
                {
                    VipNums[i * 2 + j].spriteName = StarReward.VipLevel.ToString().Substring(j, 1);
                }
            }

            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(StarReward.Rewardst);
            // A claimed entry shows its marker and hides its button; otherwise the button is shown
            // again, which resets a panel that was used for a different chapter.
            if (UIDataManager.Instance.RewardChapterList.Contains(Pass_chapter * 10 + i))
            {
                BtnSps[i].alpha = 1;
                TakeBtns[i].SetActive(false);
            }
            else
            {
                BtnSps[i].alpha = 0;
                TakeBtns[i].SetActive(true);
            }

            // Coin sets its sprite names directly, while diamond and stamina go through
            // UITool.SetItemIcon.
            if (reward.Coin != 0)
            {
                Icons[num].spriteName = "coin1";
                BgIcons[num].spriteName = "kuang1";
                NameLabs[num].text = Localization.Get("金币") + " x " + reward.Coin;
                DesIcons[num].alpha = 0;
                ZhulingIcons[num].alpha = 0;
                CountLabels[num].text = string.Empty;
                num++;


            }

            if (reward.Diamond != 0)
            {
                UITool.SetItemIcon(Icons[num], "new_yuanbao", BgIcons[num]);
                NameLabs[num].text = Localization.Get("元宝") + " x " + reward.Diamond;
                DesIcons[num].alpha = 0;
                ZhulingIcons[num].alpha = 0;
                CountLabels[num].text = string.Empty;

                num++;
            }

            if (reward.Fatigue != 0)
            {
                UITool.SetItemIcon(Icons[num], "tili", BgIcons[num]);
                NameLabs[num].text = Localization.Get("体力") + " x " + reward.Fatigue;
                DesIcons[num].alpha = 0;
                ZhulingIcons[num].alpha = 0;
                CountLabels[num].text = string.Empty;
                num++;
            }

            // Keys and Values are turned into lists on each pass, and index j pairs a key with its
            // value from the same dictionary order.
            if (reward.EquipDic.Count != 0)
            {
                for (int j = 0; j < reward.EquipDic.Count; j++)
                {
                    string name = reward.EquipDic.Keys.ToList()[j];

                    UITool.SetEquipIcon(Icons[num], BgIcons[num], DataReader.equipmentNameDic[name]);

                    CountLabels[num].text = "X" + reward.EquipDic.Values.ToList()[j];

                    NameLabs[num].text = name;
                    ZhulingIcons[num].alpha = 0;
                    DesIcons[num].alpha = 0;
                    num++;
                }
            }

            if (reward.EquipFragDic.Count != 0)
            {
                for (int j = 0; j < reward.EquipFragDic.Count; j++)
                {
                    string name = reward.EquipFragDic.Keys.ToList()[j];

                    UITool.SetEquipIcon(Icons[num], BgIcons[num], DataReader.equipmentNameDic[name]);

                    CountLabels[num].text = "X" + reward.EquipFragDic.Values.ToList()[j];
                    NameLabs[num].text = name;
                    ZhulingIcons[num].alpha = 0;
                    // DesIcon is shown only for fragments, both equipment and hero fragments.
                    DesIcons[num].alpha = 1;
                    num++;
                }
            }

            if (reward.CardDic.Count != 0)
            {
                for (int j = 0; j < reward.CardDic.Count; j++)
                {
                    // Card keys are "name,colorIndex", split on an ASCII or a full-width comma;
                    // for example, "Name,2" gives the name "Name" and color index 2.
                    var splitArray = reward.CardDic.Keys.ToList()[j].Split(new[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                    string name = splitArray[0];
                    int colorIndex = Convert.ToInt32(splitArray[1]);
                    CardsConfig info = UIDataManager.Instance.GetHeroBaseConfigByName(name);


                    UITool.SetCardIcon(Icons[num], BgIcons[num], info, colorIndex);

                    CountLabels[num].text = "X" + reward.CardDic.Values.ToList()[j];
                    NameLabs[num].text = name;

                    ZhulingIcons[num].alpha = 0;
                    DesIcons[num].alpha = 0;
                    num++;
                }
            }
            if (reward.FragDic.Count != 0)
            {
                for (int j = 0; j < reward.FragDic.Count; j++)
                {
                    string name = reward.FragDic.Keys.ToList()[j];
                    CardsConfig info = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                    NameLabs[num].text = name + Localization.Get("碎片");
                    CountLabels[num].text = "X" + reward.FragDic.Values.ToList()[j];

                    FragmentConfig fg = UIDataManager.Instance.GetFragmentConfigByName(name);

                    // The fragment icon uses the lowest Quality found in the hero's LvData.
                    UITool.SetCardIcon(Icons[num], BgIcons[num], name, info.LvData.Min(a => a.Quality));

                    ZhulingIcons[num].alpha = 0;
                    DesIcons[num].alpha = 1;
                    num++;
                }
            }
            if (reward.ZhuLingStoneList.Count != 0)
            {
                for (int j = 0; j < reward.ZhuLingStoneList.Count; j++)
                {
                    string name = reward.ZhuLingStoneList.Keys.ToList()[j];
                    int count = reward.ZhuLingStoneList.Values.ToList()[j];
                    ZhuLingStoneConfig stoneConfig = UIDataManager.Instance.GetZhuLingConfig(name);
                    // The stone count appears both in the name label and in the count label; only
                    // stones show ZhulingIcons.
                    NameLabs[num].text = name + "x" + count;
                    CountLabels[num].text = "X" + reward.ZhuLingStoneList.Values.ToList()[j];
                    UITool.SetZhuLingStoneIcon(Icons[num], BgIcons[num], stoneConfig._id);
                    ZhulingIcons[num].alpha = 1;
                    DesIcons[num].alpha = 0;
                    num++;
                }
            }
        }
    }
}
