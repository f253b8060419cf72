/*
 * Static wrapper that forwards download-alarm, file and alert requests to a native Android Java
 * class through JNI. Every public method first calls init lazily. init caches the Java class
 * handles and hands the current Unity activity to the plugin. Each method then packs its
 * parameters into an object array, and the order of that array must match the Java method's
 * parameter list.
 */
using UnityEngine;

public class DownloadScheduler {
	static AndroidJavaClass pluginClass;
	static AndroidJavaClass playerClass;
	static AndroidJavaObject CurrentActivity;

	/// <summary>
	/// Set only at the end of init, so if init throws this stays false and the next call tries
	/// again.
	/// </summary>
	static bool inited = false;
	public static void init() {
		// Binds the calling thread to the Java VM before any Java class or object is touched.
		AndroidJNI.AttachCurrentThread();
		pluginClass = new AndroidJavaClass("info.garnevik.uam.UnityBridge");
		playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		CurrentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		// Stores the current activity in the plugin's static mContext field before any plugin
		// method is called.
		pluginClass.SetStatic("mContext", CurrentActivity);
		inited = true;
	}

	public static void setDatasetDownloadAlarm(string serverUrl, string jsonUrl, string startTime, string saveFolder, bool active, bool first_alarm) {    
		if(!inited) {
			init();
		}
		// Arguments are passed by position, as four strings followed by two booleans, in exactly
		// this order.
		object[] args = new object[6] {serverUrl, jsonUrl, startTime, saveFolder, active, first_alarm};
		pluginClass.CallStatic("setDatasetDownloadAlarm", args);        
	}

	public static void setContentDownloadAlarm(string serverUrl, string jsonUrl, string startTime, string saveFolder, bool active, bool first_alarm, bool prompt = false){ 
		if (!inited) {
			init();
		}
		// Same as the dataset alarm, with prompt appended as a seventh argument that defaults to
		// false.
		object[] args = new object[7] {serverUrl, jsonUrl, startTime, saveFolder, active, first_alarm, prompt};
		pluginClass.CallStatic("setContentDownloadAlarm", args);  
	}

	public static void clearAll() {
		if(!inited) {
			init();
		}
		object[] args = new object[] {};
		pluginClass.CallStatic("clearAll", args);
	}

	public static void showAlert(string title, string message) {
		if(!inited) {
			init();
		}
		object[] args = new object[] {title, message};
		pluginClass.CallStatic("showAlert", args);
	}

	public static void setdonwloadLimit(int limit_mb) {
		if (!inited) {
			init();
		}
		object[] args = new object[] { limit_mb};
		pluginClass.CallStatic("setDownloadLimit", args);
	}

	public static string getFileContents(string path) {
		if(!inited) {
			init();
		}
		object[] args = new object[] {path};
		return pluginClass.CallStatic<string>("getFileContents", args);
	}

	public static int getFileAgeInHourss(string path) {
		if(!inited) {
			init();
		}
		object[] args = new object[] {path};
		return pluginClass.CallStatic<int>("getFileAgeInHours", args);
	}

	public static int clearFile(string path)  {
		if(!inited) {
			init();
		}
		object[] args = new object[] {path};
		return pluginClass.CallStatic<int>("clearFile", args);
	}

	public static string getSdCardRoot() {
		if(!inited) {
			init();
		}
		object[] args = new object[] {};
		return pluginClass.CallStatic<string>("getSdCardRoot", args);
	}
	public static void addFileToMediaLibrary(string file_path) {
		if(!inited) {
			init();
		}
		object[] args = new object[] {file_path};
		pluginClass.CallStatic("addFileToMediaLibrary", args);
	}

}
