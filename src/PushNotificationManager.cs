/*
 * Keeps one persistent instance that registers the push notification plugin and logs opened
 * notifications. It loads achievement prefs on start and saves them on pause, quit and destroy.
 * Each time the app goes to the background or quits, it schedules three idle reminders.
 * SetNotification uses the e_LPTYPE value as the notification id and cancels any pending alert
 * with that id first, so repeated pauses replace the reminders rather than stacking them.
 */
using System;
using RGPlugins;
using RGPlugins.PushNotification;
using RGPlugins.Utilities;
using UnityEngine;
public class PushNotificationManager : MonoBehaviour
{
	private static PushNotificationManager instance;

	// Local Push Notification Types..
	public enum e_LPTYPE{
		/// <summary>
		/// Declaration order fixes the int values 0 to 4 that SetNotification uses as notification
		/// ids, so reordering the members changes which pending alert gets cancelled.
		/// </summary>
		DAILY_REWARD,
		IDLE_1HR,
		IDLE_8HR,
		IDLE_24HR,
		UNCLAIMED_REWARDS
	}

	public static PushNotificationManager Instance{
		get{
			return instance;
		}
	}

	void Awake () {
		// Each Awake overwrites the static instance, so Instance returns the most recently
		// awakened manager, or null before any Awake.
		instance = this;
		DontDestroyOnLoad (this);

		PluginsManager.RegisterRGPushNotification ();
		RGPushNotification.onNotificationOpened += onNotificationOpened;
	}
	
	void Start () {

		Achievements.LoadPrefs ();

	}

	void OnApplicationPause(bool pause){
		// Only the going-to-background call acts. On resume nothing is cancelled, so the three
		// reminders stay pending until the next pause or quit replaces them. The delays are 3600,
		// 28800 and 86400 seconds, which are 1, 8 and 24 hours.
		if (pause) {
			Achievements.SavePrefs ();

			// Setting Alarm...
			SetNotification(e_LPTYPE.IDLE_1HR, 	 3600, "I WANT CARROTS!", "Poor Tik is craving for Carrots. Play now to collect some!");
			SetNotification(e_LPTYPE.IDLE_8HR,  28800, "TAK CHALLENGED YOU!", "Up for Tak's Tic-Tac-Toe challenge? Show him who's the boss!");
			SetNotification(e_LPTYPE.IDLE_24HR, 86400, "TIK NEEDS YOUR HELP", "Tak and Tail are catching up on Tik. Help him escape. Hurry!");
		}
	}

	void OnApplicationQuit(){
		Achievements.SavePrefs ();

		// Setting Alarm...
		SetNotification(e_LPTYPE.IDLE_1HR, 	 3600, "I WANT CARROTS!", "Poor Tik is craving for Carrots. Play now to collect some!");
		SetNotification(e_LPTYPE.IDLE_8HR,  28800, "TAK CHALLENGED YOU!", "Up for Tak's Tic-Tac-Toe challenge? Show him who's the boss!");
		SetNotification(e_LPTYPE.IDLE_24HR, 86400, "TIK NEEDS YOUR HELP", "Tak and Tail are catching up on Tik. Help him escape. Hurry!");
	}

	void OnDestroy(){
		Achievements.SavePrefs ();
		RGPushNotification.onNotificationOpened -= onNotificationOpened;
	}


	void onNotificationOpened (PushNotificationData[] push_data)
	{
		// A null array is ignored. Each item's data and its local flag are only logged.
		if(push_data!=null)
		{
			foreach (var item in push_data) {
				
				RGPluginsLogs.Log("Notification Push Data: "+item.DataForDeveloper);
				RGPluginsLogs.Log("Notification IsLocal: "+ item.IsLocalNotification);
				if(!string.IsNullOrEmpty(item.DataForDeveloper))
				{
				}
			}
		}
		
	}


	/// <summary>
	/// Sets the notification.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="timeInSeconds">Time in seconds.</param>
	/// <param name="notificationTitle">Notification title.</param>
	/// <param name="notificationmsg">Notificationmsg.</param>
	public void SetNotification( e_LPTYPE type, long timeInSeconds, string notificationTitle="", string notificationmsg="" )
	{
		RGPluginsLogs.Log ("RG Push Notification Called " +
			" Notification Type "+type+
			" Notification Time in seconds "+timeInSeconds+
			" Notifiation Title "+notificationTitle+ 
			" Notifiation Msg "+notificationmsg);

		// The id set below is what CancelLocalNotification matches on. The delay passed to
		// ScheduleLocalNotification is timeInSeconds times 1000, so 3600 becomes 3,600,000.
		PushNotificationData notificationData = new PushNotificationData(string.Empty,true);
		notificationData.title = notificationTitle;
		notificationData.message = notificationmsg;
		//Setting Notification id to Type Enum Value
		notificationData.pnid = (int)type;
		//Cancelling All other Notification of Same type id
		RGPushNotification.CancelLocalNotification(notificationData.pnid);
		//Scheduling New Notification of Same type id

		RGPushNotification.ScheduleLocalNotification(notificationData,timeInSeconds*1000);
	}

	
}
