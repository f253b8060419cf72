/*
 * Wraps the Android side of cloud push registration through Java objects reached with
 * AndroidJavaObject. The constructor gets the current Unity activity, builds the manager and
 * registrar objects from it, and restores any saved registration id from PlayerPrefs. Register
 * first asks the manager whether Play Services are usable, then has the registrar register in the
 * background under the listener GameObject's name, and saves any non-empty id it returns. IsUseGCM
 * and Register write to NotificationMgr.inst, so that instance must exist before either runs.
 */
namespace Notif
{
	using UnityEngine;

	public class NotifcationAndroid
	{
		//----- Android -----//
		private const string GCM_MgrClassName = "com.unity.client_gcm.GCM_Mgr";
		private const string GCM_RegistrarClassName = "com.unity.client_gcm.GCM_Registrar";
		private const string GCM_IntentServiceClassName = "com.unity.client_gcm.GCM_IntentService";
		private const string GCM_BroadcastReceiver = "com.unity.client_gcm.GCM_BroadcastReceiver";
		private const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";
		private const string Local_ClassName = "com.unity.notification.LocalNotification";
		/// <summary>
		/// Points at the most recently constructed instance; each constructor call overwrites it.
		/// </summary>
		public static NotifcationAndroid inst;
		private AndroidJavaObject mGCM_Mgr;
		private AndroidJavaObject mGCM_Registrar;
		private AndroidJavaObject mLocalNotification;
		/// <summary>
		/// Stays empty until it is restored from PlayerPrefs in the constructor or returned by
		/// Register.
		/// </summary>
		private string _GCM_USER_ID = string.Empty;

		public NotifcationAndroid()
		{
			inst = this;
			Debug.Log("#NT# 00");
			AndroidJavaClass playerClass = new AndroidJavaClass(UnityActivityClassName);
			Debug.Log("#NT# playerClass: " + playerClass);

			AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			Debug.Log("#NT# activity: " + activity);

			// Both Java objects get the activity as their constructor argument, and every later
			// Call goes through these two handles.
			mGCM_Mgr = new AndroidJavaObject(GCM_MgrClassName, activity);
			Debug.Log("#NT# mGCM_Mgr: " + mGCM_Mgr);

			mGCM_Registrar = new AndroidJavaObject(GCM_RegistrarClassName, activity);
			Debug.Log("#NT# mGCM_Registrar: " + mGCM_Registrar);

			// Only Register writes this key, so on a first launch the id stays empty.
			if (PlayerPrefs.HasKey("GCM_USER_ID"))
			{
				_GCM_USER_ID = PlayerPrefs.GetString("GCM_USER_ID");
			}
		}

		public string Get_GCM_USER_ID { get { return _GCM_USER_ID; } }

		public bool IsUseGCM()
		{
			bool t = mGCM_Mgr.Call<bool>("checkPlayServices");
			if (!t)
			{
				NotificationMgr.inst.MsgLog = "Warrning Is Mobile can not use GCM";
				Debug.LogWarning("Is Mobile can not use GCM");
			}
			return t;
		}

		public void Register(GameObject obj)
		{
			if (IsUseGCM())
			{
				// The registrar receives the GameObject name first and the project number from
				// NotificationMgr second, in that order.
				object[] arglist = new object[] { obj.name, NotificationMgr.inst.GDC_PROJECT_NUMBER };
				Debug.Log(" #NT# arglist[0]: " + arglist[0] + ", arglist[1]: " + arglist[1]);
				Debug.Log(" #NT# mGCM_Registrar: " + mGCM_Registrar);
				_GCM_USER_ID = mGCM_Registrar.Call<string>("registerInBackground", arglist);
				// An empty result still replaces the stored field, but nothing is saved and the
				// message goes to MsgLog.
				if (_GCM_USER_ID != string.Empty)
				{
					Debug.Log(" #NT# registerInBackground - _GCM_USER_ID: " + _GCM_USER_ID);
					PlayerPrefs.SetString("GCM_USER_ID", _GCM_USER_ID);
				}
				else
				{
					NotificationMgr.inst.MsgLog = " #NT# [Error] Call registerInBackground is _GCM_USER_ID : " + _GCM_USER_ID;
					Debug.LogWarning("[Error] Call registerInBackground  is _GCM_USER_ID : " + _GCM_USER_ID);
				}
			}
		}

		public void NotificationSetting(string SoundPath)
		{
			NotificationSetting(true, true, SoundPath);
		}


		public void NotificationSetting(bool IsSound = true, bool IsVibrations = true, string SoundPath = "")
		{
			object[] arglist = new object[3];
			arglist[0] = IsSound;
			arglist[1] = IsVibrations;
			arglist[2] = SoundPath == "" ? Application.persistentDataPath + "/notife_sound.mp3" : SoundPath;
			// Passes the sound flag, the vibration flag and the sound path (when none is given, one
			// under persistentDataPath) to the manager's notificationSetting.
			mGCM_Mgr.Call("notificationSetting", arglist);
		}

		public void SetListener(GameObject obj)
		{
			// NotificationMgr calls this from Awake with its own GameObject, so the registrar is
			// handed that object's name.
			mGCM_Registrar.Call("SetlistenerGameObjectName", obj.name);
		}

		public void NotificationMessage(string title, string msg, int time)
		{
		}

		public void CleanNotification()
		{
		}

		public void setSoundPath()
		{
			object[] arglist = new object[1];
			arglist[0] = Application.persistentDataPath + "/Notife.mp3";
			// The manager's boolean result is only logged.
			bool t = mGCM_Mgr.Call<bool>("notificationSetting", arglist);
			Debug.Log("#NT# can i save sound path?: " + t);
		}
	}
}
