/*
 * Shows the daily reward calendar while a reward is waiting and handles claiming it.
 * ShowDailyReward runs once from Start and again each time DailyRewardManager raises
 * OnDailyRewardReady. It either hides the panel, or opens it, blocks the back key and builds or
 * refreshes one DailyRewardObj per configured day. OnButtonClaim awards the carrots, schedules two
 * reminder notifications for the next reward day, hides the panel and lets the back key work
 * again.
 */
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPanel : MonoBehaviour
{
    public DailyRewardObj rewardItemTemplate;
    public GridLayoutGroup uiGrid;
    public Text totalCarrotsLabel;

    /// <summary>
    /// Day items built so far, indexed by day; later calls reuse them instead of instantiating them
    /// again.
    /// </summary>
    private List<DailyRewardObj> listOfObjs = new List<DailyRewardObj>();

    // Use this for initialization
    public void Start()
    {
        // The subscription is made before the first call and stays in place while the panel is
        // hidden, so a later ready event can reopen an inactive panel.
        DailyRewardManager.OnDailyRewardReady += ShowDailyReward;
        ShowDailyReward();
    }

    public void OnDestroy()
    {
        // The event is static on the manager; without this removal it would keep calling into a
        // destroyed panel.
        DailyRewardManager.OnDailyRewardReady -= ShowDailyReward;
    }

    public void ShowDailyReward()
    {
        // The panel opens only when a configuration with at least one day exists and the current
        // day index is past the claimed index, meaning a reward is still unclaimed.
        if(DailyRewardManager.Instance != null && DailyRewardManager.Instance.RewardConfig != null &&
            DailyRewardManager.Instance.RewardConfig.dailyRewardsList != null && DailyRewardManager.Instance.RewardConfig.dailyRewardsList.Count > 0 &&
            DailyRewardManager.Instance.CurrRewardDayIdx > DailyRewardManager.Instance.ClaimedRewardIdx)
        {
            // The back key stays blocked until OnButtonClaim turns it back on.
            BackButton.CanBackKeyWork = false;
            gameObject.SetActive(true);

            totalCarrotsLabel.text = PlayerPrefs.GetInt("Carrots").ToString();

            // Initialize all days
            for (int idx = 0; idx < DailyRewardManager.Instance.RewardConfig.dailyRewardsList.Count; idx++)
            {
                // Only days past the items already built get a new instance; the rest are
                // re-initialised in the else branch with the same state rules.
                if (listOfObjs.Count < idx + 1)
                {
                    DailyRewardObj obj = Instantiate(rewardItemTemplate, uiGrid.transform);
                    obj.transform.position = Vector3.zero;

                    DailyRewardObj.States state = DailyRewardObj.States.INACTIVE;
                    // Days up to the claimed index are CLAIMED, the current unclaimed day is
                    // ACTIVE and every other day is INACTIVE. For example, claimed 1 and current 2
                    // give CLAIMED, CLAIMED, ACTIVE, then INACTIVE for the rest.
                    if (DailyRewardManager.Instance.ClaimedRewardIdx >= idx)
                    {
                        state = DailyRewardObj.States.CLAIMED;
                    }
                    else if (DailyRewardManager.Instance.CurrRewardDayIdx == idx &&
                        DailyRewardManager.Instance.ClaimedRewardIdx < DailyRewardManager.Instance.CurrRewardDayIdx)
                    {
                        state = DailyRewardObj.States.ACTIVE;
                    }
                    obj.Initialize(idx, DailyRewardManager.Instance.RewardConfig.dailyRewardsList[idx].carrotCount, state);
                    listOfObjs.Add(obj);
                }
                else
                {
                    DailyRewardObj obj = listOfObjs[idx];
                    DailyRewardObj.States state = DailyRewardObj.States.INACTIVE;
                    if (DailyRewardManager.Instance.ClaimedRewardIdx >= idx)
                    {
                        state = DailyRewardObj.States.CLAIMED;
                    }
                    else if (DailyRewardManager.Instance.CurrRewardDayIdx == idx &&
                        DailyRewardManager.Instance.ClaimedRewardIdx < DailyRewardManager.Instance.CurrRewardDayIdx)
                    {
                        state = DailyRewardObj.States.ACTIVE;
                    }
                    obj.Initialize(idx, DailyRewardManager.Instance.RewardConfig.dailyRewardsList[idx].carrotCount, state);
                }
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnButtonClaim()
    {
        DailyRewardManager.Instance.AwardCarrots();

        // Reward days are counted in UTC, so the offset is the time since the current reward day
        // began and the first reminder fires at the next one.
        long h = DateTime.UtcNow.Hour * 60 * 60;
        long m = DateTime.UtcNow.Minute * 60;
        long s = DateTime.UtcNow.Second;
        long ms = DateTime.UtcNow.Millisecond / 1000;
        // Seconds since midnight UTC, which is then folded into the reward day length.
        long timeSpan = h + m + s + ms;
        long currOffsetTime = timeSpan % DailyRewardManager.Instance.DayLengthInSecs;
        // Seconds until the next reward day, e.g. with a day length of 86400 at 06:00 UTC this is
        // 64800.
        long triggerTimeNextDay = DailyRewardManager.Instance.DayLengthInSecs - currOffsetTime;
        PushNotificationManager.Instance.SetNotification(PushNotificationManager.e_LPTYPE.DAILY_REWARD, triggerTimeNextDay, "DAILY REWARD READY!!!", "Your Daily Reward is ready. Claim it now and Play!");
        // The second reminder is scheduled 72000 seconds after the first.
        PushNotificationManager.Instance.SetNotification(PushNotificationManager.e_LPTYPE.UNCLAIMED_REWARDS, triggerTimeNextDay + 72000, "YOUR REWARD EXPIRES SOON", "Claim your rewards and beat your own score. Play Now!");

        gameObject.SetActive(false);
        BackButton.CanBackKeyWork = true;
    }
}
