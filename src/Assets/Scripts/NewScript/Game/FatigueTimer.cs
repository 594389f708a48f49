/*
 * Estimates current fatigue as the stored value plus points regenerated since the server's
 * recorded time. Every 60 frames the result is shown as current/max on a label, and updates stop
 * once the value reaches the maximum.
 */
using UnityEngine;
using System;

public class FatigueTimer : MonoBehaviour {

	public UILabel FatigueLabel;

    public static int GetCurrFatigue()
    {
        if (UIDataManager.Instance.role == null)
        {
            return 0;
        }
        int srv_fatigue = UIDataManager.Instance.role.RoleInfo.Fatigue;
        int maxfatigue = UIDataManager.Instance.role.RoleInfo.MaxFatigue;
		if(srv_fatigue > maxfatigue)
        {
            return srv_fatigue;
        }

        // Estimates the server time now as the synced server ticks plus the local time elapsed
        // since that sync.
        long tick = System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
        DateTime currTime = new DateTime(tick + UIDataManager.Instance.serverTicks);
        DateTime svrTime = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime);
        // Whole minutes are divided by StrengthBackTime in integer math; with a StrengthBackTime
        // of 5, 23 minutes gives 4 points.
        int fatigue = (int)(currTime - svrTime).TotalMinutes / StrengthTime.StrengthBackTime;

        // Regeneration is capped at the gap to the maximum: stored 40, max 50 and 14 regenerated
        // gives 50.
        int ret = Mathf.Clamp(fatigue, 0, maxfatigue - srv_fatigue) + srv_fatigue;

		return ret;
    }

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		if (Time.frameCount % 60 == 0)
		{
            int fatigue = GetCurrFatigue();
            if (UIDataManager.Instance.role == null)
            {
                return;
            }
            int maxfatigue = UIDataManager.Instance.role.RoleInfo.MaxFatigue;
            if(fatigue >= maxfatigue)
            {               
                // Disabling stops further refreshes, but the label is still written with this
                // final value.
                this.enabled = false;
			}

			FatigueLabel.text = string.Format("{0}/{1}", fatigue, maxfatigue);

		}
	}
}
