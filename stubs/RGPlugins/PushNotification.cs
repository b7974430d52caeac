// Stand-in for the RG push notification plugin (RGPlugins.PushNotification): local notifications are kept as
// scheduled, cancelled by id, and printed; nothing is delivered here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RGPlugins.PushNotification
{
    public class PushNotificationData
    {
        public int pnid;
        public string title;
        public string message;

        public string DataForDeveloper { get; private set; }
        public bool IsLocalNotification { get; private set; }

        public PushNotificationData(string dataForDeveloper, bool isLocalNotification)
        {
            DataForDeveloper = dataForDeveloper;
            IsLocalNotification = isLocalNotification;
        }
    }

    public static class RGPushNotification
    {
        private static readonly Dictionary<int, PushNotificationData> scheduled = new Dictionary<int, PushNotificationData>();

        /// <summary>
        /// Raised when the app is opened from a notification, which does not happen here.
        /// </summary>
        public static event Action<PushNotificationData[]> onNotificationOpened;

        public static void ScheduleLocalNotification(PushNotificationData data, long delayMilliseconds)
        {
            scheduled[data.pnid] = data;
            Debug.Log("RGPushNotification: scheduled " + data.pnid + " in " + (delayMilliseconds / 1000) + " s: " + data.title + " - " + data.message);
        }

        public static void CancelLocalNotification(int pnid)
        {
            if (scheduled.Remove(pnid))
            {
                Debug.Log("RGPushNotification: cancelled " + pnid);
            }
        }
    }
}
