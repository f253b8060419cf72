/*
 * Draws an immediate-mode test screen for the notification manager. Awake finds a child named
 * Notification and takes its NotificationMgr. OnGUI then rebuilds its styles on every pass, shows
 * title, message and time inputs beside the manager's log strings, and routes four buttons to
 * Register, SendMsgLocation, SendMsgServer and CleanNotification.
 */
using UnityEngine;
using Notif;

public class TestMain : MonoBehaviour
{

    public static NotificationMgr mNotificationMgr;
    private GUIStyle Stylbl;
    private GUIStyle StyTextArea;
    private GUIStyle StyBtn;
    private GUIStyle StyLog;
    private GUIStyle StyCheckBtn;
    private string stringTitle = string.Empty;
    private string stringMsg = string.Empty;
    private string stringTime = string.Empty;
    private float PosShift = 0.0f;
    private bool IsRepeat;

    void Awake()
    {        
        // Find's result is used directly, so a missing child or component throws here.
        mNotificationMgr = transform.Find("Notification").GetComponent<NotificationMgr>();
    }

    void OnGUI()
    {
		float W5 = Screen.width * 0.5f;
		// Positions derive from the screen centre. On a 1920-wide screen W5 is 960, so buttons
		// start at x 360 and inputs at x 760.
		float BtnW450 = W5 - 600;
        float TextXBtnW300 = W5 - 200;
        float TextXBtn300 = W5 - 200;
		
        // PosShift is reset to zero on every pass, so the message and time rows always sit at
        // fixed offsets.
        PosShift = 0;
        Stylbl = new GUIStyle(GUI.skin.label);
        Stylbl.fontSize = 30;

        StyLog = new GUIStyle(GUI.skin.label);
        StyLog.fontSize = 30;
        StyLog.normal.textColor = Color.black;

        StyTextArea = new GUIStyle(GUI.skin.textArea);
        StyTextArea.fontSize = 30;

        StyBtn = new GUIStyle(GUI.skin.button);
        StyBtn.fontSize = 30;

        StyCheckBtn = new GUIStyle(GUI.skin.button);
        StyCheckBtn.fontSize = 30;

        if(IsRepeat)
        {
            StyCheckBtn.normal.textColor = Color.red;
            StyCheckBtn.hover.textColor = Color.red;
        }
        else
        {
            StyCheckBtn.normal.textColor = Color.black;
            StyCheckBtn.hover.textColor = Color.black;
        }


        GUI.Label(new Rect(TextXBtn300, 100, 300, 50), "Input Title: ", Stylbl);
		// Each text area is capped at 100 characters, and its return value must be stored back or
		// the typing is lost.
		stringTitle = GUI.TextArea(new Rect(TextXBtnW300, 150, 300, 100), stringTitle, 100, StyTextArea);

		GUI.Label(new Rect(TextXBtn300, 300 + PosShift, 300, 50), "Input Msg: ", Stylbl);
		stringMsg = GUI.TextArea(new Rect(TextXBtnW300, 350 + PosShift, 300, 100), stringMsg, 100, StyTextArea);

		GUI.Label(new Rect(TextXBtn300, 500 + PosShift, 300, 50), "Input Time", Stylbl);
		GUI.Label(new Rect(TextXBtn300, 550 + PosShift, 300, 50), "Ex: DelaySec: 10", Stylbl);
		GUI.Label(new Rect(TextXBtn300, 600 + PosShift, 300, 50), "Ex: Data:", Stylbl);
		GUI.Label(new Rect(TextXBtn300, 650 + PosShift, 300, 50), "03/23/2015 18:00:00", Stylbl);
		// The raw time text goes to SendMsgLocation, which treats digits-only input as a delay in
		// seconds and anything else as a date.
		stringTime = GUI.TextArea(new Rect(TextXBtnW300, 700 + PosShift, 300, 100), stringTime, 100, StyTextArea);

        GUI.Label(new Rect(W5+150, 100, 800, 400), "ServerLog: " + mNotificationMgr.MsgServerLog, StyLog);
        GUI.Label(new Rect(W5+150, 500, 800, 400), "Log: " + mNotificationMgr.MsgLog, StyLog);

		GUI.Label(new Rect(W5 - 400, 10, 150, 50), "Android", Stylbl);

		if (GUI.Button(new Rect(BtnW450, 100, 350, 100), "Regit", StyBtn))
		{
			mNotificationMgr.Register();
		}

		if (GUI.Button(new Rect(BtnW450, 250, 350, 100), "Send Local Msg", StyBtn))
		{
			mNotificationMgr.SendMsgLocation(stringTitle, stringMsg, stringTime);
		}

		if (GUI.Button(new Rect(BtnW450, 400, 350, 100), "Send Server Msg", StyBtn))
		{
			mNotificationMgr.SendMsgServer(stringTitle, stringMsg);
		}

        if (GUI.Button(new Rect(BtnW450, 550, 350, 100), "Clean Notification", StyBtn))
        {
            mNotificationMgr.CleanNotification();
        }
    }
}
