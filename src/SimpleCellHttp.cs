/*
 * Posts the device's push token and hardware details to a web service in a coroutine.
 * NotificationMgr sets os and devToken and then calls SendServer, which starts Send. Send skips
 * the request when there is no token; otherwise it posts a form to RegisterDeviceIDtoDB.php under
 * phpFilesLocation and flags submission on a reply of "0".
 */
using UnityEngine;
using System.Collections;

public class SimpleCellHttp : MonoBehaviour
{
	const string str_http = "http://";
	const string cellIos = "/HttpServerEasySimple/ios.php?parm=";
	const string cellAndroid = "/HttpServerEasySimple/android.php?parm=";

    public string phpFilesLocation;
    public string devToken;
    public string os;
    public static int WWW_TIMEOUT = 3;

	public static SimpleCellHttp create(GameObject parent = null)
	{
		if (parent == null)
		{
			parent = (GameObject)GameObject.FindObjectOfType(typeof(GameObject));
		}
		return parent.AddComponent<SimpleCellHttp>();
	}
	
	public void SendServer(string parm, string args)
	{
		StartCoroutine(Send());
	}
	
	IEnumerator Send()
	{
		Debug.Log(" #NT# register sending ...: ");
		// A null token, an empty one or a single space all count as no token, and nothing is
		// posted.
		if (devToken == null || devToken.Equals(string.Empty) || devToken == string.Empty  || devToken == " " || devToken.Equals(" "))
		{
			
			print("devToken is empty!");
			yield break;
		}

        WWWForm form = new WWWForm();
        form.AddField("user", SystemInfo.deviceUniqueIdentifier);
        form.AddField("OS", os);//os
        form.AddField("regID", devToken); //devToken
        form.AddField("processorCount", SystemInfo.processorCount);
        form.AddField("deviceModel", SystemInfo.deviceModel.ToString());
        form.AddField("processorType", SystemInfo.processorType.ToString());
        WWW w = new WWW(phpFilesLocation + "/RegisterDeviceIDtoDB.php", form);
        // Yielding the WWW suspends the coroutine until the request completes or fails.
        yield return w;
        if (w.error != null)
        {
            Debug.Log(" #NT# Error while send register notification ...: " + w.error);
        }
        else
        {
            Debug.Log(" #NT# register sending  w.text: " + w.text);
            // Only a body of exactly "0" sets MainScene.submit_to_server to 1; any other reply is
            // only logged.
            if (w.text.ToLower().Equals("0") == true)
            {
                MainScene.submit_to_server = 1;
            }
        }
	}

}
