/*
 * Checks chat sending, recharge payments and an account switch by driving the UI and faking the
 * SDK's answers. Payments answer with AnySDKIAP.PayAnswer, which TapChargeItem sets before its tap
 * and puts back afterwards. The account switch is sent as the user plugin's message to GameStart.
 * Results that appear later are polled with WaitUntil instead of read once.
 */
using System;
using anysdk;
using UnityEngine;
using Xunit;

public class ChatAndSdkTests
{
    const string ChargeItem = "Recharge/ClipView/Panel/ItemRoot/Item0";

    [Fact]
    public void SentChatMessageComesBackInTheListWithThePlayersName()
    {
        TestGame.ToMainUI();
        GameHost.Click("chat/Sprite/Button_Show");
        Assert.NotNull(TestGame.WaitFor("chat/Sprite_Bg/Panel/ItemRoot"));

        GameHost.Type("chat/Sprite_Bg/Input", "你好");
        GameHost.Click("chat/Sprite_Bg/Send");

        // The new line is the list's last child, prefixed with the player's name. The assert
        // message shows the actual line if the wait runs out.
        Assert.True(WaitUntil(() => LastChatLine() == "小明:你好"), "last chat line: " + LastChatLine());
        // Sending clears the input box.
        Assert.Equal("", GameHost.Find("chat/Sprite_Bg/Input").GetComponent<UIInput>().value);
    }

    [Fact]
    public void UnpaidChargeLeavesTheDiamondsAsTheyWere()
    {
        TapChargeItem(PayResultCode.kPayFail);
        GameHost.Wait(0.5f);

        // A failed payment leaves the 100 diamonds and the first-charge text of the item as they
        // were.
        Assert.Equal(100, UIDataManager.Instance.role.RoleInfo.Diamond);
        Assert.Equal("100", TestGame.Label("MainUI/Data/Gold/Label"));
        Assert.Equal("首充双倍，获得120元宝", TestGame.Label(ChargeItem + "/Spritebg/Sprite/Label1"));
    }

    [Fact]
    public void PaidChargeRefreshesTheRoleAndTheChargeList()
    {
        TapChargeItem(PayResultCode.kPaySuccess);

        // A paid charge lifts the diamonds from 100 to 160 and the VIP level to 1. The item's text
        // then changes to the plain offer.
        Assert.True(WaitUntil(() => TestGame.Label("MainUI/Data/Gold/Label") == "160"));
        Assert.Equal("1", TestGame.Label("vip/Sprite_Bg/Sprite_bg/Sprite_vip"));
        Assert.Equal("充值6元获得60元宝", TestGame.Label(ChargeItem + "/Spritebg/Sprite/Label1"));
    }

    [Fact]
    public void AccountSwitchFromTheSdkReturnsToTheLoginScreenAndSignsInAgain()
    {
        TestGame.ToMainUI();

        // What the platform's user plugin sends when the player switches account.
        GameStart.Instance.gameObject.SendMessage("UserExternalCall", "{\"code\":\"" + (int)UserActionResultCode.kAccountSwitchSuccess + "\",\"msg\":\"\"}");

        Assert.NotNull(TestGame.WaitFor("LoginStart/Btn/GameEnter"));
        Assert.Null(GameHost.Find("MainUI/Data"));
        // The login screen asks the SDK to sign in again; the server's fresh sample player is to be named.
        Assert.NotNull(TestGame.WaitFor("RegisterName/Btn/Login"));
    }

    // Opens the recharge screen from the main UI and taps the first charge item, the payment answering as given.
    static void TapChargeItem(PayResultCode answer)
    {
        TestGame.ToMainUI();
        GameHost.Click("MainUI/Btns_Right/UIgridOne/Recharge");
        Assert.NotNull(TestGame.WaitFor(ChargeItem));
        // The fake payment answers the next tap with this code. The finally block puts it back to
        // failure even if the click throws, so a later test does not pay unless it sets the code
        // itself.
        AnySDKIAP.PayAnswer = answer;
        try
        {
            GameHost.Click(ChargeItem);
        }
        finally
        {
            AnySDKIAP.PayAnswer = PayResultCode.kPayFail;
        }
    }

    static string LastChatLine()
    {
        Transform root = GameHost.Find("chat/Sprite_Bg/Panel/ItemRoot").transform;
        // An empty list gives null, which fails the caller's comparison with the expected text.
        return root.childCount == 0 ? null : root.GetChild(root.childCount - 1).Find("ContentLab").GetComponent<UILabel>().text;
    }

    static bool WaitUntil(Func<bool> condition, float seconds = 10)
    {
        // Polls every 0.1 s until the condition holds or the given seconds have passed; the
        // default of 10 allows about 100 waits.
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
        {
            GameHost.Wait(0.1f);
        }
        // The condition is checked once more, so a wait that runs out still returns its final
        // state.
        return condition();
    }
}
