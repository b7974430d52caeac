using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DailyRewardConfig
{
    /// <summary>
    /// Order is claim order. Must be non-empty, because the day index is taken modulo its count.
    /// </summary>
    public List<DailyRewardAttribute> dailyRewardsList;
    public int dayLengthInSecs = 86400; //Seconds in a day. Need any other custom time?
    public int resetsAfterDays = 1; // resets the entire sequence after how many days of no login. 

    public DailyRewardConfig()
    {
        dailyRewardsList = new List<DailyRewardAttribute>();
    }
}
