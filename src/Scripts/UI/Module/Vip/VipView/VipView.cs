/*
 * Controls the VIP panel, which has two tabs: the recharge list (VipRechargeView) and the VIP gift
 * mall (VipPrivilegesMallView). InitStatic finds the widgets, builds both subviews and calls
 * SetLordVipVO to show the player's level, experience bar and next level. Close and tab button
 * clicks are forwarded by object name through onClickBtn to an outside listener, which picks the
 * tab with showVipTapy. Mall buttons come back through OnClickBtn and UpClickBtn, which page
 * through gift levels held in Variables and call setVO to redraw or setBuyVip to claim.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// VIP界面控制
/// </summary>
public class VipView : BasePanel
{
    /**	VIP类型 */

    public enum VipType
    {
        ONE = 0,
        TWO = 1
    }

    public StringDelegate onClickBtn;

    public GameObject closeBtn;
    /// <summary>
    /// SpriteVip and the num01/num02 sprites show the current level; SpriteVipNum and num03/num04
    /// show the next level.
    /// </summary>
    private UILabel SpriteVip;
    public UISprite SpriteExe;
    private UILabel SpriteVipNum;
    public GameObject tabBtn;
    public GameObject tab1Btn;
    public GameObject titleLabel1;
    public GameObject titleLabel2;
    public UILabel labelExe;
    /// <summary>
    /// Shows the experience still needed for the next level, as computed in SetLordVipVO.
    /// </summary>
    private UILabel labelDiamond;
    public UISprite num01;
    public UISprite num02;
    public UISprite num03;
    public UISprite num04;

    public VipRechargeView rechargeView;
    public VipPrivilegesMallView privilegesMallView;

    private VIPConfig vipConfig;

    private VIPConfig vipConfig1;

    private VIPConfig vipConfig2;

    private RoleInfo roleInfo;

    private int roleVip;

    /// <summary>
    /// Gift level shown on the mall page; starts at 1, or at the role's VIP when that is above 1,
    /// and the arrow buttons move it by one.
    /// </summary>
    public int Variables = 1;

    public GameObject label_Tips;

    public GameObject spritebg;
    public GameObject sprite_bb;

    public int numVip = 0;
    public UISlider progressBar;

    public VipView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        titleLabel1 = mTrans.Find("Sprite_Bg/SpriteTitle1").gameObject;
        titleLabel2 = mTrans.Find("Sprite_Bg/SpriteTitle2").gameObject;
        // Only the first title shows at start; showVipTapy swaps the titles per tab.
        NGUITools.SetActive(titleLabel2, false);
        num01 = mTrans.Find("Sprite_Bg/Sprite_bg/num01").GetComponent<UISprite>();
        num02 = mTrans.Find("Sprite_Bg/Sprite_bg/num02").GetComponent<UISprite>();


        num03 = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/num03").GetComponent<UISprite>();
        num04 = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/num04").GetComponent<UISprite>();
        SpriteVip = mTrans.Find("Sprite_Bg/Sprite_bg/Sprite_vip").GetComponent<UILabel>();
        SpriteVipNum = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/Label_vipNum").GetComponent<UILabel>();
        labelExe = mTrans.Find("Sprite_Bg/Sprite_bg/Label_exe").GetComponent<UILabel>();
        progressBar = mTrans.Find("Sprite_Bg/Sprite_bg/ProgressBar").GetComponent<UISlider>();
        tabBtn = mTrans.Find("Sprite_Bg/Sprite_bg/Button_Tab").gameObject;
        tab1Btn = mTrans.Find("Sprite_Bg/Sprite_bg/Button_Tab1").gameObject;
        labelDiamond = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/Label_diamond").GetComponent<UILabel>();
        label_Tips = mTrans.Find("Sprite_Bg/Sprite_bg/Label_Tips").gameObject;
        spritebg = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg").gameObject;
        sprite_bb = mTrans.Find("Sprite_Bg/Sprite_bg/Sprite_bb").gameObject;
        rechargeView = new VipRechargeView(mTrans.Find("Recharge").gameObject);
        privilegesMallView = new VipPrivilegesMallView(mTrans.Find("PrivilegesMall").gameObject);
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        vipConfig = DataReader.GetVipConfig(roleInfo.VIP);
        vipConfig1 = DataReader.GetVipConfig(roleInfo.VIP - 1);
        vipConfig2 = DataReader.GetVipConfig(roleInfo.VIP + 1);
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        // VIP 0 and 1 both leave Variables at 1, so the gift page never opens below level 1.
        if (roleVip > 1)
        {
            Variables = roleVip;
        }

        SetLordVipVO();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tabBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tab1Btn).onClick = OnBtnClicked;
        rechargeView.onClickBtn = OnClickBtn;
        privilegesMallView.onClickBtn = OnClickBtn;
        privilegesMallView.upClickBtn = UpClickBtn;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            // The outside listener receives the GameObject name, i.e. "Btn_Close", "Button_Tab" or
            // "Button_Tab1".
            onClickBtn(source.name);
        }
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Button_right":
                // No clamping here; setVO hides the right arrow at 15 and the left arrow at 1,
                // which keeps Variables within 1 to 15.
                Variables += 1;
                this.setVO(Variables);
                break;
            case "Button_left":
                Variables -= 1;
                this.setVO(Variables);
                break;
            case "Button_buy":
                this.setBuyVip(Variables);
                break;
            case "Sprite_Box":
                // The tip shows on press of Sprite_Box and UpClickBtn hides it again on release.
                NGUITools.SetActive(this.privilegesMallView.spriteTip, true);
                break;
        }
    }


    private void UpClickBtn(string btnName)
    {
        switch (btnName)
        {
           
            case "Sprite_Box":
                NGUITools.SetActive(this.privilegesMallView.spriteTip, false);
                break;
        }
    }


    //VIP礼包页面查看礼包内容 Start
    public void setVO(int lab)
    {
        // Role data is re-read on every call, so the page reflects the latest VIP level and gift
        // flags.
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;

        privilegesMallView.spriteVIP1.alpha = 1;


        // The gray tint is set from VipGitList at index lab-1; setBuyVip later treats gray as
        // already claimed.
        if (roleInfo.VipGitList[lab-1]==true)
        {
            privilegesMallView.buySprite.color = Color.gray;
        }
        else
        {
            privilegesMallView.buySprite.color = Color.white;
        }

        // Arrows: level 1 shows only right, 2 to 14 show both, 15 shows only left; any other value
        // leaves them as they were.
        if (lab == 1)
        {
            NGUITools.SetActive(privilegesMallView.rightBtn, true);
            NGUITools.SetActive(privilegesMallView.leftBtn, false);
        }
        else if (lab < 15)
        {
            NGUITools.SetActive(privilegesMallView.rightBtn, true);
            NGUITools.SetActive(privilegesMallView.leftBtn, true);
        }
        else if (lab == 15)
        {
            NGUITools.SetActive(privilegesMallView.rightBtn, false);
            NGUITools.SetActive(privilegesMallView.leftBtn, true);
        }

        // Level drawn as one or two digit sprites: 7 gives "7" with the second hidden, 10 gives
        // "1" and "0", 12 gives "1" and "2".
        if (lab < 10)
        {
            privilegesMallView.spriteVIP2.alpha = 0;
            privilegesMallView.spriteVIP1.spriteName = lab.ToString();
        }
        else if (lab == 10)
        {
            privilegesMallView.spriteVIP2.alpha = 1;
            privilegesMallView.spriteVIP1.spriteName = "1";
            privilegesMallView.spriteVIP2.spriteName = "0";
        }
        else if (lab > 10)
        {
            privilegesMallView.spriteVIP2.alpha = 1;
            privilegesMallView.spriteVIP1.spriteName = "1";
            privilegesMallView.spriteVIP2.spriteName = (lab - 10).ToString();
        }

        VIPGiftConfig vipgiftConfig = DataReader.GetVipGiftConfig(lab);
        privilegesMallView.listPriceLabel.text = vipgiftConfig.Prices.ToString();
        privilegesMallView.specialOfferLabel.text = vipgiftConfig.DiscountPrice.ToString();
        // The gift config's Content string is parsed into display rewards for the slots, along
        // with its list and discount prices.
        RewardForShow reward = UIDataManager.Instance.GetRewardFromString(vipgiftConfig.Content);
        privilegesMallView.SetRewardVO(reward, vipgiftConfig.Name);
        VIPConfig vipConfigs = DataReader.GetVipConfig(lab);
        privilegesMallView.promptLabel.text = vipConfigs.VipDesc;
        // The same level fills both {0} slots, e.g. level 3 reads "VIP3可购买VIP3特权礼包".
        privilegesMallView.vipContentLabel.text = string.Format(Localization.Get("VIP{0}可购买VIP{0}特权礼包"), lab);

        // Button label: levels above the player's read buy; otherwise VipGitList at index lab
        // picks can-buy when true and purchased when false.
        if (roleVip < lab)
        {
            this.privilegesMallView.buyLab.text = Localization.Get("购买");
        }
        else if (roleInfo.VipGitList != null && roleInfo.VipGitList[lab])
        {
            this.privilegesMallView.buyLab.text = Localization.Get("可购买");
        }
        else
        {
            this.privilegesMallView.buyLab.text = Localization.Get("已购买");
        }
    }

    //VIP礼包页面查看礼包内容 End

    //VIP礼包页面点购买 Start
    /**	测试购买VIP礼包 */

    public void setBuyVip(int lat)
    {
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        VIPGiftConfig vipgiftConfig = DataReader.GetVipGiftConfig(lat);
        // Claiming is only allowed at or below the player's VIP level; a gray button means claimed
        // and only shows a message.
        if (lat <= roleVip)
        {
            if (privilegesMallView.buySprite.color == Color.gray)
            {
                    UITool.ShowFloatMsg(Localization.Get("已领取"), 2);
             
            }
            else
            {
                // Request by gift id; on reply the flag at index lat is cleared, the reward is
                // added, loading is hidden and the button is grayed so a second tap is refused.
                Cmds1.GetBuyGiftList(vipgiftConfig._id, delegate(RewardConfig param)
                {
                    roleInfo.VipGitList[lat] = false;
                    UIDataManager.Instance.AddRewardData(param, false, true);
                    UITool.ShowLoading(false);
                    UITool.ShowFloatMsg(Localization.Get("领取成功"), 2);
                    privilegesMallView.buySprite.color = Color.gray;
                }, null);
            }   
        }
        else 
        {
           
            UITool.ShowFloatMsg(Localization.Get("无法领取，当前VIP等级不够"), 2);
         
        }
    }

    //VIP礼包页面点购买 End



    public void showVipTapy(int lab)
    {
        // 0 shows the recharge tab and 1 the gift mall; any other value changes nothing.
        switch (lab)
        {
            case 0:
                rechargeView.Show();
                privilegesMallView.Show(false);
                NGUITools.SetActive(titleLabel2, false);
                NGUITools.SetActive(titleLabel1, true);
                NGUITools.SetActive(tabBtn, true);
                NGUITools.SetActive(tab1Btn, false);
                break;

            case 1:
                rechargeView.Show(false);
                privilegesMallView.Show();
                int roleVips = UIDataManager.Instance.role.RoleInfo.VIP;
                // Resyncs Variables with the role's level on entering the mall, but does not
                // redraw the page through setVO.
                if (roleVips > 1) {
                    Variables = roleVips;
                }
                // Level 15 is the top: the max tip replaces the next-level box and the bar is
                // full.
                if (roleVips == 15)
                {
                    NGUITools.SetActive(label_Tips, true);
                    NGUITools.SetActive(sprite_bb, true);
                    NGUITools.SetActive(spritebg, false);
                    labelExe.text = "Max/Max";
                    progressBar.value = 1;
                }
                else
                {
                    NGUITools.SetActive(label_Tips, false);
                    NGUITools.SetActive(sprite_bb, false);
                    NGUITools.SetActive(spritebg, true);
                }

                NGUITools.SetActive(titleLabel1, false);
                NGUITools.SetActive(titleLabel2, true);
                NGUITools.SetActive(tabBtn, false);
                NGUITools.SetActive(tab1Btn, true);
                break;
        }
    }

    public void SetLordVipVO()
    {
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        vipConfig = DataReader.GetVipConfig(roleInfo.VIP);
        vipConfig1 = DataReader.GetVipConfig(roleInfo.VIP - 1);
        vipConfig2 = DataReader.GetVipConfig(roleInfo.VIP + 1);
        // Same test as roleVip == 0; at level 0 the bar measures total experience against the
        // level-1 total, e.g. 40 of 100 shows "40/100", bar 0.4, 60 still needed.
        if (roleVip.ToString() == "0")
        {
            labelExe.text = UIDataManager.Instance.role.RoleInfo.TotalVIPExp + "/" + vipConfig2.TotalVIPExp;
            // Mathf.Floor returns a float, so the bar ratio is a fraction rather than a truncated
            // integer.
            progressBar.value = Mathf.Floor(UIDataManager.Instance.role.RoleInfo.TotalVIPExp)/vipConfig2.TotalVIPExp;
            labelDiamond.text = (vipConfig2.TotalVIPExp - UIDataManager.Instance.role.RoleInfo.TotalVIPExp).ToString();
        }
        else if (roleVip < 15)
        {
            // Levels 1 to 14 measure progress within the current level, e.g. totals 500 at this
            // level and 1500 at the next with 800 earned: "300/1000", bar 0.3, 700 still needed.
            labelExe.text = (roleInfo.TotalVIPExp - vipConfig.TotalVIPExp).ToString() + "/" + (vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp);
            progressBar.value = Mathf.Floor((roleInfo.TotalVIPExp - vipConfig.TotalVIPExp)) / Mathf.Floor((vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp));
            labelDiamond.text = (vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp - (roleInfo.TotalVIPExp - vipConfig.TotalVIPExp)).ToString();
        }
        else if (roleVip == 15)
        {
            NGUITools.SetActive(label_Tips, true);
            NGUITools.SetActive(sprite_bb, true);
            NGUITools.SetActive(spritebg, false);
            labelExe.text = "Max/Max";
            progressBar.value = 1;
        }
       
       
        SpriteVip.text = roleVip.ToString();
        // Current level as two digit sprites: single digits leave num02 empty, 10 to 15 put "1" in
        // num01 and the units in num02; levels outside 0 to 15 keep the old sprites.
        if (roleVip == 0)
        {
            this.num01.spriteName = "0";
            this.num02.spriteName = "";
        }
        else if (roleVip == 1)
        {
            this.num01.spriteName = "1";
            this.num02.spriteName = "";
        }
        else if (roleVip == 2)
        {
            this.num01.spriteName = "2";
            this.num02.spriteName = "";
        }
        else if(roleVip == 3)
        {
            this.num01.spriteName = "3";
            this.num02.spriteName = "";
        }
        else if(roleVip == 4)
        {
            this.num01.spriteName = "4";
            this.num02.spriteName = "";
        }
        else if(roleVip == 5)
        {
            this.num01.spriteName = "5";
            this.num02.spriteName = "";
        }
        else if(roleVip == 6)
        {
            this.num01.spriteName = "6";
            this.num02.spriteName = "";
        }
        else if(roleVip == 7)
        {
            this.num01.spriteName = "7";
            this.num02.spriteName = "";
        }
        else if(roleVip == 8)
        {
            this.num01.spriteName = "8";
            this.num02.spriteName = "";
        }
        else if(roleVip == 9)
        {
            this.num01.spriteName = "9";
            this.num02.spriteName = "";
        }
        else if (roleVip == 10)
        {
            this.num01.spriteName = "1";
            this.num02.spriteName = "0";
        }
        else if (roleVip == 11)
        {
            this.num01.spriteName = "1";
            this.num02.spriteName = "1";
        }
        else if (roleVip == 12)
        {
            this.num01.spriteName = "1";
            this.num02.spriteName = "2";
        }
        else if (roleVip == 13)
        {
            this.num01.spriteName = "1";
            this.num02.spriteName = "3";
        }
        else if (roleVip == 14)
        {
            this.num01.spriteName = "1";
            this.num02.spriteName = "4";
        }
        else if (roleVip == 15)
        {
            this.num01.spriteName = "1";
            this.num02.spriteName = "5";
        }

        // The max-level state is applied again here, and the next-level digits are skipped because
        // there is no level 16.
        if (roleVip.ToString() == "15")
        {
            NGUITools.SetActive(label_Tips, true);
            NGUITools.SetActive(sprite_bb, true);
            NGUITools.SetActive(spritebg, false);
            labelExe.text = "Max/Max";
            progressBar.value = 1;
        }
        else
        {
            // Next level is roleVip + 1, so roleVip 9 shows "1" and "0", and roleVip 14 shows "1"
            // and "5".
            SpriteVipNum.text = (roleVip + 1).ToString();
            if (roleVip == 0)
            {
                this.num03.spriteName = "1";
                this.num04.spriteName = "";
            }
            else if (roleVip == 1)
            {
                this.num03.spriteName = "2";
                this.num04.spriteName = "";
            }
            else if (roleVip == 2)
            {
                this.num03.spriteName = "3";
                this.num04.spriteName = "";
            }
            else if (roleVip == 3)
            {
                this.num03.spriteName = "4";
                this.num04.spriteName = "";
            }
            else if (roleVip == 4)
            {
                this.num03.spriteName = "5";
                this.num04.spriteName = "";
            }
            else if (roleVip == 5)
            {
                this.num03.spriteName = "6";
                this.num04.spriteName = "";
            }
            else if (roleVip == 6)
            {
                this.num03.spriteName = "7";
                this.num04.spriteName = "";
            }
            else if (roleVip == 7)
            {
                this.num03.spriteName = "8";
                this.num04.spriteName = "";
            }
            else if (roleVip == 8)
            {
                this.num03.spriteName = "9";
                this.num04.spriteName = "";
            }
            else if (roleVip == 9)
            {
                this.num03.spriteName = "1";
                this.num04.spriteName = "0";
            }
            else if (roleVip == 10)
            {
                this.num03.spriteName = "1";
                this.num04.spriteName = "1";
            }
            else if (roleVip == 11)
            {
                this.num03.spriteName = "1";
                this.num04.spriteName = "2";
            }
            else if (roleVip == 12)
            {
                this.num03.spriteName = "1";
                this.num04.spriteName = "3";
            }
            else if (roleVip == 13)
            {
                this.num03.spriteName = "1";
                this.num04.spriteName = "4";
            }
            else if (roleVip == 14)
            {
                this.num03.spriteName = "1";
                this.num04.spriteName = "5";
            }
        }
    }
    
}
