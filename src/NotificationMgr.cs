/*
 * Ties the Android plugin wrapper, the HTTP sender and the test UI together. Awake reuses or adds
 * a SimpleCellHttp on the same GameObject, builds the Android wrapper and makes this GameObject
 * the plugin's listener, and Start then publishes the component as inst. Register goes through the
 * wrapper, and the On... methods take plugin results as strings: they update MsgLog, forward a
 * successful token to the web service and queue incoming messages until GetNotificationMsg drains
 * them. In the editor Awake returns early, so mAndroid and mHttp stay unset.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class NotificationMgr : MonoBehaviour {
	/// <summary>
	/// Set by Start for the first instance or by create, and read by NotifcationAndroid.
	/// </summary>
	public static NotificationMgr inst; // It can get others calss
	/// <summary>
	/// Static, so the last Awake to run decides which sender every instance uses.
	/// </summary>
	public static SimpleCellHttp mHttp;
	
	private Notif.NotifcationAndroid mAndroid;
	public string GDC_PROJECT_NUMBER = "123456789";
	public bool IsSound = true;
	public bool IsVibrate = true;
	[HideInInspector]
	public string MsgLog = string.Empty;
	[HideInInspector]
	public string MsgServerLog = string.Empty;
	/// <summary>
	/// Queue of raw message strings, filled by OnPushNotificationsReceived.
	/// </summary>
	List<string> ReceiveMsg = new List<string>();

	void Awake()
	{
		if (Application.isEditor)
		{
			MsgLog = "Error: You have to be tested on the entity";
			Debug.LogError("You have to be tested on the entity");
			return;
		}

		if (gameObject.GetComponent<SimpleCellHttp>() == null)
		{
			mHttp = SimpleCellHttp.create(gameObject);
		}
		else
		{
			mHttp = gameObject.GetComponent<SimpleCellHttp>();
		}
		mAndroid = new Notif.NotifcationAndroid();
		Debug.Log("##### mAndroid: " + mAndroid);
		mAndroid.SetListener(gameObject);
    }

	/// <summary>
	/// inst is only assigned while still null, so a second component keeps the first one as inst.
	/// </summary>
	void Start () {
		if (inst == null)
		{
			inst = this;
		}
	}
    public void Register0()
    {
        Register();
    }
	// Update is called once per frame
	void Update () {
	    if (!Application.isEditor)
        {
        }
	}

	public static NotificationMgr create(GameObject parent = null)
	{

		if (parent == null)
		{
			// Without a parent, the component attaches to whichever GameObject FindObjectOfType
			// returns.
			parent = (GameObject)GameObject.FindObjectOfType(typeof(GameObject));
		}

		inst = parent.AddComponent<NotificationMgr>();
		return inst;
	}

	/// <summary>
	/// Returns a copy and then empties the queue, so each message is handed out once.
	/// </summary>
	public List<string> GetNotificationMsg()
	{
		List<string> t = new List<string>();
		t.AddRange(ReceiveMsg);
		ReceiveMsg.Clear();
		return t;
	}

	public void CleanNotification()
	{
		ReceiveMsg.Clear();
		mAndroid.CleanNotification();
	}

	public void SendMsgLocation(string title, string Msg, string stringTime)
	{
	
		
		Debug.Log("#NT################ local notife 11111111111111");
		// The pattern matches any character other than a digit, dot or minus, and such input is
		// parsed as a date, e.g. "03/23/2015 18:00:00". Input such as "10" becomes now plus ten
		// seconds, and empty input means now.
		Regex regex = new Regex("[^0-9.-]");
		if (regex.IsMatch(stringTime))
		{
			DateTime date = Convert.ToDateTime(stringTime);

			SendMsgLocation(title, Msg, date);
		}
		else
		{
			if (stringTime == string.Empty)
			{
				SendMsgLocation(title, Msg, DateTime.Now);
			}
			else
			{
				SendMsgLocation(title, Msg, DateTime.Now.AddSeconds(Convert.ToDouble(stringTime, System.Globalization.CultureInfo.InvariantCulture)));
			}
		}
	}

	public void SendMsgLocation(string title, string Msg, DateTime time)
	{
		Debug.Log("#NT################ local notife 222222222222222");
		// Times in the past are rejected. A time 90 seconds ahead gives a dueDate of 900000000
		// ticks and a delayTimeSec of 90.
		if (time.Ticks >= DateTime.Now.Ticks)
		{
			long dueDate = time.Ticks - DateTime.Now.Ticks;
			TimeSpan span = new TimeSpan(dueDate);
			int delayTimeSec = Convert.ToInt32(span.TotalSeconds);
			MsgLog = "title: " + title + " , Msg: " + Msg + " , ntime: " + delayTimeSec;
			Debug.Log("title: " + title + " , Msg: " + Msg + " , ntime: " + delayTimeSec);
			mAndroid.NotificationMessage(title, Msg, delayTimeSec);
		}
		else
		{
			MsgLog = "SendMsgLocation Time < Time.Now, Can't Send Msg";
			Debug.LogWarning("SendMsgLocation Time < Time.Now, Can't Send Msg");
		}
	}

	public void SendMsgServer(string Msg)
	{
		SendMsgServer(string.Empty, Msg);
	}

	public void SendMsgServer(string title, string Msg)
	{
		string sendField = string.Empty;
		// Produces "&Msg=<Msg>&title=<title>", with fields in that order.
		sendField = sendField + "&Msg=" + Msg;
		sendField = sendField + "&title=" + title;
		mHttp.SendServer("SEND", sendField);
	}

    public void Register()
	{
		Debug.Log(" #NT# mAndroid: " + mAndroid);
		mAndroid.Register(gameObject);
	}

    void OnRegisterPushSucceeded(string str)
    {
		MsgLog = "OnRegisterPushSucceeded ID: " + str;
		Debug.Log(" #NT# OnRegisterPushSucceeded ID: " + str);

		string sendField = string.Empty;
		sendField = sendField + "&gcm_id=" + str;
		// Send reads os and devToken from the sender itself, so both must be set before SendServer
		// is called.
		mHttp.os = "android";
		mHttp.devToken = str;
        mHttp.SendServer("REGISTER", sendField);
    }

    void OnRegisterPushFailed(string str)
	{
		MsgLog = "OnRegisterPushFailed: " + str;
		Debug.LogWarning("OnRegisterPushFailed: " + str);
	}

	void OnPushNotificationsReceived(string str)
	{
		MsgLog = "OnPushNotificationsReceived: " + str;
		Debug.Log("OnPushNotificationsReceived: " + str);

		ReceiveMsg.Add(str);
	}
}
