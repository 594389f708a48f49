/*
 * Shows the detail popup for one daily login reward cell and lets the player claim it. Show(item)
 * must run first: it stores the cell, takes a snapshot of the role's VIP data and calls updatalab
 * to work out the progress bar, the experience numbers and the days left to the next VIP level.
 * The claim button sends the request. Its callback marks the reward as claimed in the shared
 * record dictionary and on the cell, then animates the VIP slider from the old snapshot to the new
 * value. After that it calls updatalab again to refresh the snapshot.
 */
using UnityEngine;

public class LoginAwardDetialView : BaseView
{
    /// <summary>
    /// The cell passed to Show. The icon click and claim handlers read it, so they assume Show has
    /// already run.
    /// </summary>
    private LoginAwardItem currAwardItem;
    private GameObject btnSignIn;
    private GameObject btnlookVip;
    private GameObject maskSprite;
    private GameObject iconGO;
    private UISprite iconSprite;
    private UILabel labelName;
    private UILabel labelNum; //获得道具

    private UILabel labelTips1;
    private UILabel labelTips2;

    private UISlider slider;

    /// <summary>
    /// Snapshot of the role data, refreshed by Show and updatalab. The claim callback compares its
    /// VIP level against the live role data to detect a level-up.
    /// </summary>
    private RoleInfo roleInfo;
    /// <summary>
    /// Config for the current VIP level; its AddVipExp is the experience one claim gives.
    /// </summary>
    private VIPConfig vipConfig;
    /// <summary>
    /// Config for the next VIP level; its TotalVIPExp is the threshold the progress bar fills
    /// toward.
    /// </summary>
    private VIPConfig vipConfig2;

    /// <summary>
    /// Experience earned inside the current level (vocilNum1) and the size of that level's span
    /// (vocilNum2). Both are set by updatalab and are 0 at VIP 15.
    /// </summary>
    int vocilNum1;
    int vocilNum2;

    int roleVip;

    /// <summary>
    /// Days of claiming still needed to reach the next level, rounded up; shown in the tip text.
    /// </summary>
    double registrationDay;

    /// <summary>
    /// Level named in the tip text; it stays at 15 once the top level is reached.
    /// </summary>
    int nextviplevel;
    public LoginAwardDetialView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        labelName = mTrans.Find("Label_Name").GetComponent<UILabel>();
        labelNum = mTrans.Find("Label_Num").GetComponent<UILabel>();
        labelTips1 = mTrans.Find("Label_Tips1").GetComponent<UILabel>();
        labelTips2 = mTrans.Find("Label_Tips2").GetComponent<UILabel>();
        maskSprite = mTrans.Find("Close").gameObject;
        btnSignIn = mTrans.Find("Btn_SignIn").gameObject;
        btnlookVip = mTrans.Find("Button_lookVip").gameObject;
        slider = mTrans.Find("Spriteslider").GetComponent<UISlider>();
       
        iconGO = mTrans.Find("Grid").gameObject;
        iconSprite = mTrans.Find("Grid/Icon").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(maskSprite).onClick = OnMaskSpriteClicked;
        MouseClickEvent.Get(btnSignIn).onClick = OnBtnSignInClicked;
        MouseClickEvent.Get(btnlookVip).onClick = OnBtnLookVipClicked;
        MouseClickEvent.Get(iconGO).onClick = OnIconClicked;
    }

    private void OnIconClicked(GameObject source)
    {

        // Only hero and fragment rewards open a card detail page; clicks on any other reward type
        // do nothing.
        if (currAwardItem.rewardGrid.rewardType == RewardGrid.Type.Hero)
        {
            UITool.ShowCardDetail(currAwardItem.heroConfig, CardAttributelView.Tab.Atlas);
        }
        else if (currAwardItem.rewardGrid.rewardType == RewardGrid.Type.Fragment)
        {
            UITool.ShowCardDetail(currAwardItem.fragmentConfig, CardDetailView.Tab.BagDebris);
        }
    }

    private void OnMaskSpriteClicked(GameObject source)
    {
        Show(false);
    }

    private void OnBtnSignInClicked(GameObject source)
    {
        // Current coin and diamond amounts are recorded before the request so the coin and gold
        // logs sent after the reply have a baseline.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.CoinType = (int)CoinType_Enum.DayLogin;
        StatisticsManager.Instance.GoldType = (int)GoldType_Enum.DayLogin;
        UITool.ShowLoading();
        Cmds1.GainDailyLoginRewards(role =>
        {

            UITool.ShowLoading(false);

            UIDataManager.Instance.AddRewardData(role);

            // The reward id string is parsed as the dictionary key; a non-numeric id makes
            // int.Parse throw.
            UIDataManager.Instance.roleDailyLoginRewRecordConfig.DailiyRewRecordsDic[int.Parse(currAwardItem.vo._id)] = DailyRewardType.Rewarded;
            MainSceneManager.SetHasNews(17, false);
            currAwardItem.tick.SetActive(true);
            // Darkens the claimed icon in the grid without waiting for the cell to redraw.
            currAwardItem.rewardGrid.iconSprite.color = new Color32(64, 64, 64, 255);
            NGUITools.SetActive(currAwardItem.buff, false);

            // Reads the VIP config after AddRewardData, so it uses whatever level the role data
            // holds at that point.
            StatisticsManager.Instance.exper = DataReader.GetVipConfig(UIDataManager.Instance.role.RoleInfo.VIP).AddVipExp;
            StatisticsManager.Instance.Signin();
            StatisticsManager.Instance.LogUserCoin();
            StatisticsManager.Instance.LogUserGold();
            
            //执行VIP经验增长动画
            float a = (vocilNum1 + (float)vipConfig.AddVipExp) / vocilNum2;

            // The snapshot still holds the pre-claim level; if it matches the live level there was
            // no level-up.
            if (roleInfo.VIP == UIDataManager.Instance.role.RoleInfo.VIP)
            {
                float eas;
                // Starts from the pre-claim fraction, e.g. 30/100 = 0.3, and tweens to 0.4 over
                // 0.8 s.
                eas = (float)vocilNum1 / (float)vocilNum2;
                LeanTween.value(this.cachedGO, ExpTween, eas, a, .8f);
                UITool.ShowFloatMsg(Localization.Get("签到成功"), 2);
            }
            else
            {

                float eas;
                // On a level-up, the bar first fills from its old position to 1, then restarts
                // from 0 for the new level.
                eas = (float)roleInfo.TotalVIPExp / (float)vipConfig2.TotalVIPExp;

                LeanTween.value(cachedGO, (float exp) =>
                {
                    slider.value = exp;

                }, eas, 1f, .8f).setOnComplete(() =>
                {
                    slider.value = 0;

                    // Runs 0.8 s later, after updatalab has refreshed vocilNum1 and roleInfo, so
                    // this fraction describes progress in the new level.
                    float next = (float)vocilNum1 / (float)DataReader.GetVipConfig(roleInfo.VIP + 1).TotalVIPExp;
                    // Duration scales with distance so both tweens fill at the same speed, e.g.
                    // next = 0.5 gives 0.4 s.
                    float time = next * .8f;
                    LeanTween.value(cachedGO, (float exp) =>
                    {
                        slider.value = exp;
                    }, 0f, (float)next, (float)time);
                    UITool.ShowFloatMsg(Localization.Get("签到成功,恭喜你Vip升级！"), 2);

                });

            }

            // Called only after both tweens have read their start values from the old snapshot,
            // since it overwrites those fields.
            updatalab();

            NGUITools.SetActive(btnSignIn, false);
            NGUITools.SetActive(btnlookVip, false);
            NGUITools.SetActive(currAwardItem.buff, false);

            // Shows the refreshed tip with the "already received" line, matching what Show
            // displays for a claimed reward.
            SetInfo(currAwardItem.showNum, string.Format(Localization.Get("签到成功可获得"), vipConfig.AddVipExp, registrationDay, nextviplevel), "[-]" + Localization.Get("已经获得奖励")); 



        });
    }

    /// <summary>
    /// Per-frame callback for the tween without a level-up; it copies the tweened value onto the
    /// slider.
    /// </summary>
    void ExpTween(float value)
    {
        float exp = value;
        slider.value = exp;
    }




    private void OnBtnLookVipClicked(GameObject source)
    {
        MyFacade.Instance.SendNotification(NotifyDef.OPEN_VIP_VIEW);
    }


    //判断当前等级在文本显示
    private void updatalab()
    {
        // Rebuilds the VIP snapshot and derives the slider value, vocilNum1/vocilNum2 and
        // registrationDay for one of three cases: VIP 0, VIP 1-14 and VIP 15.
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        vipConfig = DataReader.GetVipConfig(roleInfo.VIP);
        vipConfig2 = DataReader.GetVipConfig(roleInfo.VIP + 1);
      
        if (roleInfo.VIP != 15)
        {
            nextviplevel = roleInfo.VIP + 1;
        }
        else
        {
            nextviplevel = roleInfo.VIP;
        }

        if (roleVip == 0)
        {
            //当前VIP等级为0时,向下取整保留整数
            slider.value = Mathf.Floor((float)UIDataManager.Instance.role.RoleInfo.TotalVIPExp) / vipConfig2.TotalVIPExp;
            vocilNum1 = roleInfo.TotalVIPExp;
            vocilNum2 = vipConfig2.TotalVIPExp;


            //如果用户的vip经验值为0时 除法没经验值为0的，用总vip经验除以vip的经验，如果是小数保留整数
            if (roleInfo.TotalVIPExp == 0)
            {
                // With no experience the days needed are ceil(threshold / daily gain), e.g.
                // ceil(100/30) = 4.
                registrationDay = System.Math.Ceiling(System.Convert.ToDouble(vipConfig2.TotalVIPExp) / System.Convert.ToDouble(vipConfig.AddVipExp));

            }
            else
            {
                // Otherwise only the remaining gap counts, e.g. ceil((100-40)/30) = 2.
                registrationDay = System.Math.Ceiling((System.Convert.ToDouble(vipConfig2.TotalVIPExp) - System.Convert.ToDouble(roleInfo.TotalVIPExp)) / System.Convert.ToDouble(vipConfig.AddVipExp));

            }

        }
        else if (roleVip < 15)
        {
            // Progress inside the current span. For example, with thresholds 100 and 300 and a
            // total of 160, the bar is (160-100)/(300-100) = 0.3 and days =
            // ceil((300-160)/AddVipExp).
            slider.value = Mathf.Floor(roleInfo.TotalVIPExp - vipConfig.TotalVIPExp) / Mathf.Floor(vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp);
            registrationDay = System.Math.Ceiling((System.Convert.ToDouble(vipConfig2.TotalVIPExp) - System.Convert.ToDouble(roleInfo.TotalVIPExp)) / System.Convert.ToDouble(vipConfig.AddVipExp)); ;
            vocilNum1 = roleInfo.TotalVIPExp - vipConfig.TotalVIPExp;
            vocilNum2 = vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp;

        }
        else if (roleVip == 15)
        {
            // At the top level the bar is full and there is nothing left to count.
            slider.value = 1;
            registrationDay = 0;
            vocilNum1 = 0;
            vocilNum2 = 0;
        }


    }


    /// <summary>
    /// Opens the popup for a grid cell; the claim state read from the shared record dictionary
    /// decides which buttons and tips are shown.
    /// </summary>
    public void Show(LoginAwardItem item)
    {
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        vipConfig = DataReader.GetVipConfig(roleInfo.VIP);
        vipConfig2 = DataReader.GetVipConfig(roleInfo.VIP + 1);
        currAwardItem = item;
        // The popup reuses the cell's already-resolved icon atlas and sprite, so the cell must
        // have been drawn first.
        iconSprite.atlas = item.rewardGrid.iconSprite.atlas;
        iconSprite.spriteName = item.rewardGrid.iconSprite.spriteName;


        //显示提示文本

        updatalab();

        Show(true);


        int voo = int.Parse(currAwardItem.vo._id);
        if (UIDataManager.Instance.roleDailyLoginRewRecordConfig.DailiyRewRecordsDic.ContainsKey(voo))
        {
            var type = UIDataManager.Instance.roleDailyLoginRewRecordConfig.DailiyRewRecordsDic[voo];
            // Claimable: both the claim and VIP buttons are visible and the second tip is left
            // with only a color reset.
            if (type == DailyRewardType.couldReward)
            {
                NGUITools.SetActive(btnSignIn, true);
                NGUITools.SetActive(btnlookVip, true);
                SetInfo(currAwardItem.showNum, string.Format(Localization.Get("签到成功可获得"), vipConfig.AddVipExp, registrationDay, nextviplevel), "[-]");
            }
            else if (type == DailyRewardType.Rewarded)
            {
                NGUITools.SetActive(btnSignIn, false);
                NGUITools.SetActive(btnlookVip, false);
                NGUITools.SetActive(currAwardItem.buff, false);
                // Already claimed: the buttons and the cell's glow are hidden.
                SetInfo(currAwardItem.showNum, string.Format(Localization.Get("签到成功可获得"), vipConfig.AddVipExp, registrationDay, nextviplevel), "[-]" + Localization.Get("已经获得奖励")); 

            }
        }
        else
        {
            // Not in the record dictionary: no buttons, and the second tip shows the cell's
            // position in the month (voIndex + 1).
            NGUITools.SetActive(btnSignIn, false);
            NGUITools.SetActive(btnlookVip, false);

            SetInfo(currAwardItem.showNum, string.Format(Localization.Get("签到成功可获得"), vipConfig.AddVipExp, registrationDay, nextviplevel), string.Format(Localization.Get("本月累计签到"), currAwardItem.voIndex + 1)); 
        }


        
        
        
        
    }
    //显示文本
    public void SetInfo(string name, string tip1, string tip2)
    {
        labelName.text = name;

        // The reward text is wrapped in an NGUI color tag that makes it green, and [-] restores
        // the previous color.
        labelNum.text = Localization.Get("签到获得") + "[00FF00]" + name + "[-]";

        labelTips1.text = tip1;
        labelTips2.text = tip2;
    }
}
