/*
 * Runs one-time setup steps gated by marker files in the persistent data folder. On start, if the
 * first marker is missing it calls Register0 on the scene's NotificationMgr. If the second marker
 * is missing and the app is not running in an editor, it posts device details to a server script
 * and writes that marker only on success. Update writes the first marker whenever the static flag
 * is set to 1, then resets the flag.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class MainScene : MonoBehaviour
{
	private NotificationMgr NM;
	public string url;
	public string base_url;

	/// <summary>
	/// Other code sets this to 1 to request the marker write, and Update handles it on the next
	/// frame.
	/// </summary>
	public static int submit_to_server = 0;

	// Use this for initialization
	void Start ()
	{
		NM = FindObjectOfType (typeof(NotificationMgr)) as NotificationMgr;
		//smgroup_data3.txt for Register0
		if (File.Exists (Application.persistentDataPath + "/smgroup_data3.txt")) {

		} else {
			Debug.Log (" #NT# NM.Register0 called");
			NM.Register0 ();
		};
		//***********************************send device info
		if (File.Exists (Application.persistentDataPath + "/smgroup_data2.txt")) {
		} else {
			if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor) {
				StartCoroutine (SendDeviceInfo ());
			} else
				print (" +++ Device Info can not be sent in Editor +++ ");
		}
	}

	/// <summary>
	/// A failed request leaves no marker, so the next launch sends again.
	/// </summary>
	IEnumerator SendDeviceInfo ()
	{
		WWWForm form = new WWWForm ();
		// Add one field called "user".
		form.AddField ("user", SystemInfo.deviceUniqueIdentifier);
		if (Application.platform == RuntimePlatform.Android) {
			form.AddField ("OS", "android");	
		} 
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			form.AddField ("OS", "ios");	
		} 
		form.AddField ("regID", string.Empty);
		form.AddField ("processorCount", SystemInfo.processorCount.ToString ());
		form.AddField ("deviceModel", SystemInfo.deviceModel.ToString ());
		form.AddField ("processorType", SystemInfo.processorType.ToString ());

		WWW w = new WWW (FindObjectOfType<SimpleCellHttp>().phpFilesLocation + "/RegisterDeviceIDtoDB.php", form);
		// Wait until the download is done
		yield return w;
		if (w.error != null) {
			print ("ERROR Sending Device Info, WWW.error: " + w.error);
		} else {
			// Only the file's existence is checked later; its text is not read here.
			FileStream ff = new FileStream (Application.persistentDataPath + "/smgroup_data2.txt", FileMode.Create);
			StreamWriter writer = new StreamWriter (ff);
			writer.WriteLine ("Reg2");
			writer.Close ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (submit_to_server == 1) {
			FileStream n3 = new FileStream (Application.persistentDataPath + "/smgroup_data3.txt", FileMode.Create);
			StreamWriter writer3 = new StreamWriter (n3);
			writer3.WriteLine ("Reg");
			writer3.Close ();
			submit_to_server = 1;
			print ("submit requsted : " + submit_to_server);
			submit_to_server = 0;
		}
	}
}
