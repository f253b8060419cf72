// Stand-in for the UniWebView plugin's native web view: loads the page (http through WWW, file:///android_asset/ from Assets/android_asset),
// logs what it shows and runs, and hands the Player's `web PATH key=value ...` input and the back key to the shown views.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;
	public UniWebViewEdgeInsets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
	public override string ToString() { return top + "," + left + "," + bottom + "," + right; }
}

public class UniWebViewMessage
{
	public string path, rawMessage;
	public Dictionary<string, string> args = new Dictionary<string, string>();
}

public class UniWebView : MonoBehaviour
{
	public event Action<UniWebView, string> OnLoadBegin;
	public event Action<UniWebView, bool, string> OnLoadComplete;
	public event Action<UniWebView, UniWebViewMessage> OnReceivedMessage;
	public event Func<UniWebView, bool> OnWebViewShouldClose;
	public event Action<UniWebView, string> OnEvalJavaScriptFinished;
	public event Func<UniWebView, UniWebViewOrientation, UniWebViewEdgeInsets> InsetsForScreenOreitation;
	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool backButtonEnable = true;
	bool shown, spinner = true, toolBar, transparent;
	string spinnerText;

	void Awake()
	{
		Engine.Commands["web"] = Message;
		Engine.InputHook -= Back;
		Engine.InputHook += Back;
	}
	public void SetShowSpinnerWhenLoading(bool show) { spinner = show; }
	public void SetSpinnerLabelText(string text) { spinnerText = text; }
	public void ShowToolBar(bool show) { toolBar = show; }
	public void SetTransparentBackground(bool transparent) { this.transparent = transparent; }

	public void Load()
	{
		Engine.Log("UniWebView load " + url);
		if (OnLoadBegin != null) OnLoadBegin(this, url);
		const string asset = "file:///android_asset/";
		StartCoroutine(Loading(new WWW(url.StartsWith(asset) ? "file://" + Path.Combine(Application.dataPath, "android_asset", url.Substring(asset.Length)) : url)));
	}
	System.Collections.IEnumerator Loading(WWW www)
	{
		yield return www;
		yield return null; // the page is laid out a frame after its bytes came
		Engine.Log("UniWebView loaded " + url + (www.error == null ? "" : ": " + www.error));
		if (OnLoadComplete != null) OnLoadComplete(this, www.error == null, www.error);
	}

	public void Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finished = null)
	{
		if (InsetsForScreenOreitation != null) insets = InsetsForScreenOreitation(this, Screen.width > Screen.height ? UniWebViewOrientation.LandScape : UniWebViewOrientation.Portrait);
		shown = true;
		Engine.Log("UniWebView show " + url);
	}
	public void Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finished = null)
	{
		shown = false;
		Engine.Log("UniWebView hide " + url);
	}

	// No script engine here: the script is logged and the page answers with an empty result.
	public void EvaluatingJavaScript(string script)
	{
		Engine.Log("UniWebView js " + script);
		if (OnEvalJavaScriptFinished != null) OnEvalJavaScriptFinished(this, "");
	}

	static UniWebView[] Shown() { return FindObjectsOfType<UniWebView>().Where(v => v.shown).ToArray(); }
	static void Message(string[] a)
	{
		UniWebViewMessage m = new UniWebViewMessage { path = a.Length > 0 ? a[0] : "" };
		foreach (string kv in a.Skip(1)) m.args[kv.Split('=')[0]] = kv.Substring(kv.IndexOf('=') + 1);
		m.rawMessage = "uniwebview://" + m.path + (m.args.Count > 0 ? "?" + string.Join("&", m.args.Select(p => p.Key + "=" + p.Value)) : "");
		foreach (UniWebView v in Shown()) if (v && v.OnReceivedMessage != null) v.OnReceivedMessage(v, m);
	}
	// The back key asks the shown views that take it whether to close; a view told yes goes.
	static void Back()
	{
		if (!Input.GetKeyDown(KeyCode.Escape)) return;
		foreach (UniWebView v in Shown())
			if (v && v.backButtonEnable && v.OnWebViewShouldClose != null && v.OnWebViewShouldClose(v)) { Engine.Log("UniWebView closed " + v.url); Destroy(v); }
	}

	internal override string Describe()
	{
		return url + (shown ? " shown" : " hidden") + " insets " + insets + (toolBar ? " toolbar" : "") + (transparent ? " transparent" : "") + (spinner ? " spinner" + (spinnerText == null ? "" : " " + spinnerText) : "");
	}
}
