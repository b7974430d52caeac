/*
 * Runs a repeating daily login reward sequence and keeps its claim state in PlayerPrefs. Awake
 * registers the single instance, keeps it alive across scene loads and reads the reward table from
 * a JSON resource. Start then polls once a second, turning stored Unix-second timestamps into
 * whole day numbers to pick today's reward slot and to decide whether the streak goes on or starts
 * over. AwardCarrots credits that slot's carrots and writes the timestamps the poll reads.
 */
using UnityEngine;
using System.Collections;
using System;

public class DailyRewardManager : MonoBehaviour
{
    public static Action OnDailyRewardReady;
    public static Action OnCarrotsAwarded;
    /// <summary>
    /// PlayerPrefs keys for the claimed slot index, the Unix seconds of the last claim, and the
    /// Unix seconds that anchor the current slot cycle.
    /// </summary>
    const string ClaimIndex = "CLAIM_INDEX";
    const string LastClaimDate = "LAST_CLAIM_DATE";
    const string FirstLogin = "FIRST_LOGIN_DATE";
    DateTime lastLoginDateTime;
    /// <summary>
    /// -1 means nothing has been claimed in the current sequence, so every slot from 0 up compares
    /// as unclaimed.
    /// </summary>
    int claimedRewardIdx = -1;
    int currRewardDayIdx;
    DailyRewardConfig rewardConfig;
    const string DailyRewardJSONConfig = "JSONFile/DailyRewardJSON";
    //Singleton

    public long DayLengthInSecs
    {
        get
        {
            return rewardConfig.dayLengthInSecs;
        }
    }

    public DailyRewardConfig RewardConfig
    {
        get
        {
            return rewardConfig;
        }
    }

    static DailyRewardManager instance;
    public static DailyRewardManager Instance
    {
        get
        {
            return instance;
        }
    }

    //Eo Singleton
    public int CurrRewardDayIdx
    {
        get
        {
            return currRewardDayIdx;
        }
    }

    public int ClaimedRewardIdx
    {
        get
        {
            return claimedRewardIdx;
        }
    }

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        // The config has to be loaded before Start's first tick, because every day calculation
        // divides by its dayLengthInSecs and indexes its reward list.
        LoadConfig();
    }

    IEnumerator Start()
    {
        while (true)
        {
       
            if (PlayerPrefs.HasKey(LastClaimDate))
            {
                if (PlayerPrefs.HasKey(ClaimIndex))
                {
                    claimedRewardIdx = PlayerPrefs.GetInt(ClaimIndex);
                }

                long lastClaimDateInSeconds = long.Parse(PlayerPrefs.GetString(LastClaimDate));
                // Integer division floors timestamps to day numbers: with 86400 a claim at 172900
                // s is day 2, and now at 259300 s is day 3, so currDaysDiff below is 1.
                long lastClaimDayCount = (lastClaimDateInSeconds / rewardConfig.dayLengthInSecs);
                long daysPassedInSeconds = DaysPassedInSeconds();
                long currAbsDayCount = (daysPassedInSeconds / rewardConfig.dayLengthInSecs);
                // FirstLogin exists whenever LastClaimDate does, because AwardCarrots writes it
                // before the first claim date.
                long firstLoginTimeInSeconds = long.Parse(PlayerPrefs.GetString(FirstLogin));
                long firstLoginDayCount = (firstLoginTimeInSeconds / rewardConfig.dayLengthInSecs);
                int daysSinceFirstLogin = (int)(currAbsDayCount - firstLoginDayCount);
                // The slot cycles through the list: 4 days since first login with 3 rewards gives
                // slot 1.
                currRewardDayIdx = daysSinceFirstLogin % rewardConfig.dailyRewardsList.Count;
                int currDaysDiff = (int)(currAbsDayCount - lastClaimDayCount);
                if (currDaysDiff == 1)
                {
                    //Successive Day
                    if(currRewardDayIdx< claimedRewardIdx)
                    {
                        // On the next day, a slot lower than the claimed one means the cycle
                        // wrapped past its end, so the streak restarts at slot 0 with the claim
                        // state cleared.
                        currRewardDayIdx = 0;
                        claimedRewardIdx = -1;
                        PlayerPrefs.DeleteKey(ClaimIndex);
                        PlayerPrefs.DeleteKey(LastClaimDate);
                    }

                    // Raised on every one-second tick while the last claim is exactly one day old,
                    // not only once.
                    if (OnDailyRewardReady != null)
                    {
                        OnDailyRewardReady();
                    }
                }
                else if (currDaysDiff > rewardConfig.resetsAfterDays)
                {
                    //Broken Succesive daies. Reset the entire sequence
                    currRewardDayIdx = 0;
                    // With resetsAfterDays 1, a gap of two or more days lands here; a gap of 0
                    // (claimed today) falls through and raises no event.
                    claimedRewardIdx = -1;
                    PlayerPrefs.DeleteKey(ClaimIndex);
                    PlayerPrefs.DeleteKey(LastClaimDate);
                    if (OnDailyRewardReady != null)
                    {
                        OnDailyRewardReady();
                    }
                }
              

            }
            else
            {
                // With no claim date, either before the first claim or after a reset, slot 0 is
                // offered.
                currRewardDayIdx = 0;
            }


            yield return new WaitForSeconds(1f);

        }
    }


    long DaysPassedInSeconds()
    {
        // Despite the name this is Unix epoch seconds, the UTC time elapsed since the epoch cut to
        // whole seconds, which Start divides into days.
        return (long)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;

    }

    void LoadConfig()
    {
        var json = Resources.Load<TextAsset>(DailyRewardJSONConfig);
        if(json!=null)
        {
            string jsonString = json.text;
            if(!string.IsNullOrEmpty(jsonString))
            {
                // If the resource is missing or empty, rewardConfig is left unset.
                rewardConfig = JsonUtility.FromJson<DailyRewardConfig>(jsonString);
          
            }
        }
    }

    public void AwardCarrots()
    {
        // Adds the current slot's carrots to the stored total, e.g. 120 stored plus a 50-carrot
        // slot saves 170.
        PlayerPrefs.SetInt("Carrots", PlayerPrefs.GetInt("Carrots") + rewardConfig.dailyRewardsList[currRewardDayIdx].carrotCount);

        claimedRewardIdx = currRewardDayIdx;

        if (!PlayerPrefs.HasKey(LastClaimDate))
        {
            // Written only when no claim date exists, meaning the very first claim or the first
            // one after a reset, so it re-anchors the slot cycle to that day.
            PlayerPrefs.SetString(FirstLogin, DaysPassedInSeconds().ToString());
        }

        PlayerPrefs.SetInt(ClaimIndex, claimedRewardIdx);

        // Storing the claim time lets the next poll tick measure the day gap from this claim.
        PlayerPrefs.SetString(LastClaimDate, DaysPassedInSeconds().ToString());

        if (OnCarrotsAwarded != null)
        {
            OnCarrotsAwarded();
        }
    }
}
