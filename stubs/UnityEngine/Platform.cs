// Stand-in for the Unity engine's Application, SystemInfo, PlayerPrefs and the Android Java bridge (a table of handlers standing in for the phone).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Parsed from the "platform" setting, Android by default, where Unity reports the player that
	/// is actually running.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		static string Data(string sub) { string d = Path.Combine(Path.GetFullPath(Engine.Setting("data", "data")), sub); Directory.CreateDirectory(d); return d; }
		public static string persistentDataPath { get { return Data("persistent"); } }
		public static string temporaryCachePath { get { return Data("cache"); } }
		public static string dataPath { get { return Path.GetFullPath(Engine.Setting("assets", "Assets")); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static RuntimePlatform platform { get { return (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Engine.Setting("platform", "Android")); } }
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevelAsync(index); }
		/// <summary>
		/// Only logs the URL, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
		/// <summary>
		/// Logs and raises a flag for the engine loop, where Unity shuts the player down.
		/// </summary>
		public static void Quit() { Engine.Log("Quit"); Engine.quit = true; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Engine.Setting("device", "5a1e7c0ffee0d00d5a1e7c0ffee0d00d"); } }
		/// <summary>
		/// The model, processor and gyroscope values here are fixed, where Unity reads them from
		/// the device.
		/// </summary>
		public static string deviceModel { get { return "Phone Model X"; } }
		public static string operatingSystem { get { return Application.platform == RuntimePlatform.Android ? "Android OS 8.0.0 / API-26 (OPR6.170623.013)" : Environment.OSVersion.ToString(); } }
		public static string processorType { get { return "ARMv7 VFPv3 NEON"; } }
		public static int processorCount { get { return 8; } }
		public static bool supportsGyroscope { get { return true; } }
	}

	// Kept in a file in the data folder, one "key=value" a line.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> cache;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "..", "playerprefs.txt"); } }
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (cache == null) cache = File.Exists(File_) ? File.ReadAllLines(File_).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1).Replace("\\n", "\n")) : new Dictionary<string, string>();
				return cache;
			}
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static string GetString(string key, string def = "") { string v; return Prefs.TryGetValue(key, out v) ? v : def; }
		/// <summary>
		/// Every change is written to the file at once, where Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static int GetInt(string key, int def = 0) { int v; return int.TryParse(GetString(key), out v) ? v : def; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
		public static void Save() { File.WriteAllLines(File_, Prefs.Select(p => p.Key + "=" + p.Value.Replace("\n", "\\n"))); }
	}

	public static class AndroidJNI { public static int AttachCurrentThread() { return 0; } }

	public class AndroidJavaObject : IDisposable
	{
		// The phone's side: "method" handlers get the object and the arguments; other calls are logged and return the default.
		public static Dictionary<string, Func<AndroidJavaObject, object[], object>> Handlers = new Dictionary<string, Func<AndroidJavaObject, object[], object>>
		{
			{ "copyToooCache", (o, a) => { Copy(Path.Combine(Application.streamingAssetsPath, "A"), (string)a[0]); Copy(Path.Combine(Application.streamingAssetsPath, "B"), Path.Combine((string)a[0], "CacheJasonContent")); return true; } },
			{ "getSdCardRoot", (o, a) => Path.GetFullPath(Path.Combine(Application.persistentDataPath, "..", "sdcard")) },
			{ "GetStartFromNotifeValue", (o, a) => Engine.Setting("startFromNotification", "false") == "true" },
			{ "checkPlayServices", (o, a) => true },
			{ "getPackageName", (o, a) => "app.package" },
			{ "SetlistenerGameObjectName", (o, a) => listener = (string)a[0] },
			{ "registerInBackground", (o, a) =>
				{
					string token = "token-" + SystemInfo.deviceUniqueIdentifier;
					GameObject g = GameObject.Find(listener ?? (string)a[0]);
					if (g != null) g.SendMessage("OnRegisterPushSucceeded", token);
					return token;
				} },
		};
		static string listener;
		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string f in Directory.GetFiles(from)) if (!File.Exists(Path.Combine(to, Path.GetFileName(f)))) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
		}
		public string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		object Invoke(string method, object[] args, Type result)
		{
			Func<AndroidJavaObject, object[], object> h;
			object r = Handlers.TryGetValue(method, out h) ? h(this, args ?? new object[0]) : null;
			Engine.Log("Android " + className + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(x => x ?? "null")) + ")" + (r == null ? "" : " = " + r));
			if (result == typeof(AndroidJavaObject) && r == null) return new AndroidJavaObject(method);
			return r != null ? r : result != null && result.IsValueType ? Activator.CreateInstance(result) : null;
		}
		public void Call(string method, params object[] args) { Invoke(method, args, null); }
		public T Call<T>(string method, params object[] args) { return (T)Invoke(method, args, typeof(T)); }
		public void CallStatic(string method, params object[] args) { Invoke(method, args, null); }
		public T CallStatic<T>(string method, params object[] args) { return (T)Invoke(method, args, typeof(T)); }
		/// <summary>
		/// GetStatic gives a new object named after the field or the default, and SetStatic ignores
		/// its value, where Unity reads and writes the Java field.
		/// </summary>
		public T GetStatic<T>(string field) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(field) : default(T); }
		public void SetStatic<T>(string field, T value) { }
		public override string ToString() { return className; }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
