/*
 * Lets the player redeem an activation code: InitStatic finds the receive button and the input
 * label under mTrans, and AddEvent attaches the click handler to that button. A click sends the
 * label's text through Cmds1.UseActivationCode after saving the role's coin, diamond and fatigue.
 * The success callback subtracts those saved values from the returned role info, builds one
 * comma-separated reward summary, shows it as a floating message, then passes the reward to
 * UIDataManager and StatisticsManager.
 */
using UnityEngine;
using GameProtocol;

public class NewActivityActivation : BaseView
{
    public GameObject btnReceive;
    public UILabel input;
    public StringDelegate onClickBtn;
    public NewActivityActivation(GameObject go) : base(go)
    {
    }

     protected override void InitStatic()
    {
        btnReceive = mTrans.Find("Button_Receive").gameObject;
        // The code is read from the Label child of Input, so input.text is whatever that label
        // displays when the button is pressed.
        input = mTrans.Find("Input/Label").GetComponent<UILabel>();

    }
    //小组件注册都放到改函数内
    protected override void AddEvent()
    {
        // Only btnReceive is registered, so Button_Receive is the only case in OnBtnClicked
        // reached through this listener.
        MouseClickEvent clickEventListen = MouseClickEvent.Get(btnReceive);
        clickEventListen.onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Receive":
                {
                    UITool.ShowLoading(true,true);
                    // The diamond balance and a gold type of 6 are set before the request, so they
                    // are in place when LogUserGold runs in the callback.
                    StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
                    StatisticsManager.Instance.GoldType = 6;
                    // The balances are saved in locals because the callback compares them with
                    // param.roleInfo; for example, 100 coins before and 150 returned shows x50.
                    int coin=UIDataManager.Instance.role.RoleInfo.Coin;
                    int diamond = UIDataManager.Instance.role.RoleInfo.Diamond;
                    int tili = UIDataManager.Instance.role.RoleInfo.Fatigue;
                    Cmds1.UseActivationCode(input.text, delegate(RewardConfig param)
                    {
                        // Equipment and card entries are written as Namex1, while fragment and
                        // stone entries use their Count; a null list leaves its part empty.
                        string equipment = string.Empty;
                        if (param.EquipmentBagList!=null)
                        {
                            for (int i = 0; i < param.EquipmentBagList.Count; i++)
                            {
                                equipment += param.EquipmentBagList[i].Name + "x1,";
                            }
                        }
                        string suiPianList = string.Empty;
                        if (param.EquipmentFragmentList != null)
                        {
                            for (int i = 0; i < param.EquipmentFragmentList.Count; i++)
                            {
                                suiPianList += param.EquipmentFragmentList[i].Name + "x" + param.EquipmentFragmentList[i].Count + ",";
                            }
                        }
                        string JiangKa = string.Empty;
                        if (param.RewardCards != null)
                        {
                            for (int i = 0; i < param.RewardCards.Count; i++)
                            {
                                JiangKa += param.RewardCards[i].Name + "x1,";
                            }
                        }
                        string suipianka = string.Empty;
                        if (param.RewardFragments != null)
                        {
                            for (int i = 0; i < param.RewardFragments.Count; i++)
                            {
                                suipianka += param.RewardFragments[i].Name + "x" + param.RewardFragments[i].Count + ",";
                            }
                        }
                        string coins = string.Empty;
                        // Currency parts are always added, even for a zero delta; unchanged
                        // fatigue still shows its label followed by x0.
                        coins = Localization.Get("金币") + "x" + (param.roleInfo.Coin-coin).ToString() + ",";
                        string diamonds = string.Empty;
                        diamonds = Localization.Get("元宝") + "x" + (param.roleInfo.Diamond-diamond).ToString() + ",";
                        string physicals = string.Empty;
                        physicals = Localization.Get("体力") + "x" + (param.roleInfo.Fatigue-tili).ToString() + ",";
                        string ZhulingStone = string.Empty;
                        if (param.ZhuLingStoneList != null)
                        {
                            for (int i = 0; i < param.ZhuLingStoneList.Count; i++)
                            {
                                ZhulingStone += param.ZhuLingStoneList[i].Name + "x" + param.ZhuLingStoneList[i].Count + ",";
                            }
                        } 
                        UITool.ShowLoading(false ,true);
                        // The parts are joined in a fixed order, each ending in a comma, with the
                        // localized success text last, and the message stays for 2 seconds.
                        UITool.ShowFloatMsg(coins + diamonds + physicals + equipment + suiPianList + JiangKa + suipianka + ZhulingStone + Localization.Get("领取成功"), 2f);
                        
                        // The whole reward is handed over with false as the second argument only
                        // after the summary has been shown, and the gold log follows.
                        UIDataManager.Instance.AddRewardData(param, false);
                        StatisticsManager.Instance.LogUserGold();
                    }, null);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
}
