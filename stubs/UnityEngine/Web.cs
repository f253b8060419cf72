// Stand-in for the Unity engine's WWW and WWWForm: http through HttpClient (hosts mapped by a setting), file:// from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string key, string value) { fields.Add(new KeyValuePair<string, string>(key, value)); }
		public void AddField(string key, int value) { AddField(key, value.ToString()); }
	}

	public class WWW : IDisposable
	{
		static HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		int doneFrame;
		byte[] data;
		string err;
		public string url;
		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			// The request finishes inside the constructor and blocks the caller. isDone, error and
			// bytes only show its result from the next frame on, where Unity downloads in the
			// background over several frames.
			doneFrame = Engine.frame + 1;
			try
			{
				if (url.StartsWith("file://")) { data = File.ReadAllBytes(url.Substring(7)); return; }
				if (!url.StartsWith("http://") && !url.StartsWith("https://")) { err = "unsupported URL"; return; }
				Uri u = new Uri(url);
				string host = Engine.Setting("host:" + u.Host) ?? (u.Host == "127.0.0.1" || u.Host == "localhost" ? null : Engine.Setting("host:*"));
				string target = host == null ? url : "http://" + host + u.PathAndQuery;
				HttpResponseMessage r = form == null ? http.GetAsync(target).Result : http.PostAsync(target, new FormUrlEncodedContent(form.fields)).Result;
				data = r.Content.ReadAsByteArrayAsync().Result;
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { err = (e.InnerException ?? e).Message; data = null; }
			if (err != null) Debug.Log("WWW " + url + ": " + err);
		}
		public bool isDone { get { return Engine.frame >= doneFrame; } }
		/// <summary>
		/// Only 0 or 1, where Unity reports partial progress.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public int size { get { return bytes.Length; } }
		public Texture2D texture { get { return Texture2D.From(bytes, Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath)) ?? new Texture2D(8, 8) { name = "?" }; } }
		public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
		public AudioClip audioClip { get { return AudioClip.FromWav(bytes, Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath)); } }
		public AudioClip GetAudioClip(bool threeD) { return audioClip; }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return audioClip; }
		AssetBundle bundle;
		public AssetBundle assetBundle { get { return bundle ?? (bundle = AssetBundle.From(bytes, Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath))); } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public void Dispose() { }
	}
}
