/*
 * Drives two store countdown labels once a second while the component is enabled. Each tick
 * estimates the current local time from the synced server ticks, adds each draw type's free
 * interval to its last draw time, and shows either a countdown or a free state. FamousFree and
 * CoinFree hold the result for other code to read.
 */
using System;
using UnityEngine;

public class StoreGetCardTime : MonoBehaviour
{
    public UILabel FamousTimeLabel;
    public UILabel CoinTimeLabel;

    public bool CoinFree;
    public bool FamousFree;
    public TimeSpan FamouTimeSpan1;
    public TimeSpan CoinSpan;
    private void OnEnable()
    {
        // Runs immediately and then every second; OnDisable cancels it, so a disabled object stops
        // updating.
        InvokeRepeating("AutoFlashTime", 0, 1);
    }

    private void OnDisable()
    {
        CancelInvoke("AutoFlashTime");
    }

    public void AutoFlashTime()
    {
        DateTime nowTime, DiamondCardTime, PDiamondCardTime, CoinCardTime;

        // The local clock is shifted by the stored server/local tick offset, then converted to
        // local time to match the draw times.
        nowTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();

        DiamondCardTime = new System.DateTime(UIDataManager.Instance.roleGetCardRecordConfig.LastGetDiamondCardTick).ToLocalTime()
            .AddHours(UIDataManager.Instance.roleGetCardRecordConfig.GetDiamondCardFreeHour);
        // The famous countdown uses the probability diamond draw: its last draw tick plus its free
        // hours.
        PDiamondCardTime = new System.DateTime(UIDataManager.Instance.roleGetCardRecordConfig.LastGetProbDiamodCardTick).ToLocalTime()
            .AddHours(UIDataManager.Instance.roleGetCardRecordConfig.GetProbDiamondCardFreeHour);
        // Coin draws count in minutes; for example, a free interval of 10 makes the next draw free
        // ten minutes after the last coin draw.
        CoinCardTime = new System.DateTime(UIDataManager.Instance.roleGetCardRecordConfig.LastGetCoinCardTick).ToLocalTime()
            .AddMinutes(UIDataManager.Instance.roleGetCardRecordConfig.GetCoinCardFreeMin);

        CoinSpan = CoinCardTime - nowTime;
        FamouTimeSpan1 = PDiamondCardTime - nowTime;

        // A negative span means the free time has already passed.
        if (FamouTimeSpan1.Ticks < 0)
        {
            FamousTimeLabel.text = Localization.Get("免费");
            FamousFree = true;
        }
        else
        {
            // Days are folded into hours, so a span of 1 day 2:03:04 shows 26:03:04.
            FamousTimeLabel.text = string.Format(Localization.Get("{0:00}:{1:00}:{2:00} 后免费"), 24 * FamouTimeSpan1.Days + FamouTimeSpan1.Hours, FamouTimeSpan1.Minutes, FamouTimeSpan1.Seconds);
            FamousFree = false;
        }

        // Once the daily free count is used up, a countdown is shown and the flag is false even if
        // the span has passed; this coin countdown shows only the Hours component.
        if (UIDataManager.Instance.roleGetCardRecordConfig.CurFreeDailyCoinCount >= UIDataManager.Instance.roleGetCardRecordConfig.MaxFreeDailyCoinCount)
        {

            CoinTimeLabel.text = string.Format(Localization.Get("{0:00}:{1:00}:{2:00} 后免费"), CoinSpan.Hours, CoinSpan.Minutes, CoinSpan.Seconds);
            CoinFree = false;
        }
        else if (CoinSpan.Ticks < 0)
        {
            // Shows the remaining free draws over the daily max; for example, a max of 5 with 2
            // used shows 3/5.
            CoinTimeLabel.text = Localization.Get("免费次数:") + (UIDataManager.Instance.roleGetCardRecordConfig.MaxFreeDailyCoinCount - UIDataManager.Instance.roleGetCardRecordConfig.CurFreeDailyCoinCount) + "/" + UIDataManager.Instance.roleGetCardRecordConfig.MaxFreeDailyCoinCount;
            CoinFree = true;
        }
        else
        {
            CoinFree = false;
            CoinTimeLabel.text = string.Format(Localization.Get("{0:00}:{1:00}:{2:00} 后免费"), CoinSpan.Hours, CoinSpan.Minutes, CoinSpan.Seconds);
        }
    }
}
