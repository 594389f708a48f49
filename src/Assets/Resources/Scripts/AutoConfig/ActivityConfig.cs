/*
 * Protobuf config for an activity banner and its reward; IsRewardCanGet reports 2 when the reward
 * can be taken now, 1 when a claim is already recorded, and 0 otherwise. The getter checks the
 * time windows in GetTime against a clock kept in ServerTime. It seeds that clock from
 * UIDataManager on the first read and moves it forward one second on each later read. It uses
 * LastGainRewardTime to tell a claim made today from an earlier one, and assigning the property
 * records a new claim.
 */
using System;
using ProtoBuf;


using System.Linq;

[ProtoContract]
public class ActivityConfig : ConfigBaseItem
{
	[ProtoMember(2)]
	public string Name { get; set; }

	[ProtoMember(3)]
	public string Title { get; set; }
    [ProtoMember(4)]
    public string Content { get; set; }
    [ProtoMember(5)]
    public string OpenTime { get; set; }
    [ProtoMember(6)]
    public int EffectiveDay { get; set; }
    [ProtoMember(7)]
    public string GetTime { get; set; }
    [ProtoMember(8)]
    public string Rewards { get; set; }
    [ProtoMember(9)]
    public int UiType { get; set; }
	[ProtoMember(10)]
	public long LastGainRewardTime;
    [ProtoMember(11)]
    public string GetForStr;
    [ProtoMember(12)]
    public int Type;

    /// <summary>
    /// Not serialized; 0 means unset, and IsRewardCanGet seeds it and then steps it, so it works as
    /// a clock for this instance.
    /// </summary>
    public long ServerTime;

    public int IsRewardCanGet
    {
        get
        {
            //首冲的bannel。领取之后就不再显示
            if (LastGainRewardTime != 0) {
                // This returns 1 before any time check, so a claimed activity whose Name holds
                // either first-charge marker never reports 2.
                if (Name.Contains("首充") || Name.Contains("首冲"))
                {
                    return 1;
                }
            }

            bool IsOpen = false;
         
            string NowTime = null;
            DateTime LastTime = default(DateTime);
            DateTime NowDateTime = new DateTime();
            if (ServerTime == 0)
            {
                ServerTime = UIDataManager.Instance.serverTicks;
            }
            else
            {
                // Each read moves the clock one second forward, so reading the getter twice in a
                // row advances it two seconds.
                ServerTime = new DateTime(ServerTime).AddSeconds(1).Ticks; //先跳一秒再判断
            }
            // ToLocalTime treats these ticks as UTC, and the format keeps only hours and minutes,
            // so 10:15:42 becomes "10:15".
            NowTime = new DateTime(ServerTime).ToLocalTime().ToString("HH:mm");
            if (LastGainRewardTime > 0)
            {
                LastTime = new DateTime(LastGainRewardTime).ToLocalTime();
            }

            NowDateTime = new DateTime(ServerTime).ToLocalTime();

            // Windows are separated by ASCII or full-width semicolons, and each must be
            // "start-end"; an entry without a dash throws IndexOutOfRangeException at
            // tempsplit[1], and a null GetTime throws before the loop.
            string[] upsplit = GetTime.Split(new string[] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var el in upsplit)
            {
                var tempsplit = el.Split(new string[] { "-" },StringSplitOptions.RemoveEmptyEntries);
                string Start = tempsplit[0];
                string End = tempsplit[1];


                if (LastGainRewardTime == 0)
                {
                    // Padding to five characters lets plain string comparison order the times:
                    // with GetTime "9:00-12:00", "9:00" becomes "09:00", and "10:15" falls between
                    // it and "12:00", giving 2; both ends are inclusive to the minute.
                    if (NowTime.CompareTo(Start.PadLeft(5, '0')) >= 0 && NowTime.CompareTo(End.PadLeft(5, '0')) <= 0)
                    {
                        return 2;
                    }
                }
                else
                {
                    // Compares local calendar dates: a claim on an earlier date opens the windows
                    // again, while a claim on the current date sets IsOpen and yields 1 even
                    // outside every window.
                    bool IsOtherDay = NowDateTime.Date > LastTime.Date;
                    if (IsOtherDay)
                    {
                        if (NowTime.CompareTo(Start.PadLeft(5, '0')) >= 0 && NowTime.CompareTo(End.PadLeft(5, '0')) <= 0)
                        {
                            return 2;
                        }
                    }
                    else {
                        IsOpen = true;
                    }
                }


            }

            if (IsOpen)
            {
                return 1;
            }
          
            return 0;
        }
        set
        {
            // The assigned value is ignored; any assignment stamps the device's current UTC ticks
            // as the claim time.
            LastGainRewardTime = DateTime.UtcNow.Ticks;
        }

    }
}
