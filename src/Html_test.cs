/*
 * Shows a local contact or archive HTML page in a UniWebView and turns the page's messages into
 * app actions. OnGUI polls the Interface_1 flags each frame; the first open flag it sees while
 * show_html is false creates or reuses the web view, loads the page and sets show_html.
 * OnLoadComplete then shows the view and, for the archive, pushes the values stored earlier by
 * SetArchiveData into the page. OnReceivedMessage and OnWebViewShouldClose clear the flags,
 * restore the main menu bar and destroy the view. Contact-form submits go out through a coroutine
 * that reports back to the page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Html_test : MonoBehaviour
{
	UniWebView _webView;
		
		string _errorMessage;


	public Rect newrect;
	public bool show_html=false;
	public bool done_html=false;

	/// <summary>
	/// Archive values held between SetArchiveData and the page load; SetArchiveData must run first
	/// or EscapeForJs turns the nulls into empty strings.
	/// </summary>
	string persian_name;
	string image_url;
	string dataset_exist;

	public string name;
	public string email;
	public string msg;
	public string to;

	int screen_width = Screen.width;
	int screen_height = Screen.height;

	void OnGUI()
	{
		if(GetComponent<Interface_1>().contactus_is_open && !show_html) {



			// The same component may already exist, so handlers are added only when a new
			// UniWebView is created, which keeps them from being subscribed twice.
			_webView = GetComponent<UniWebView>();
			
			if (_webView == null) {
				_webView = gameObject.AddComponent<UniWebView>();
				_webView.OnReceivedMessage += OnReceivedMessage;
				_webView.OnLoadComplete += OnLoadComplete;
				_webView.OnWebViewShouldClose += OnWebViewShouldClose;
				_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
				_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			}

			_webView.SetShowSpinnerWhenLoading (false);
			_webView.backButtonEnable = true;
			_webView.url = "file:///android_asset/index.html";
			_webView.Load();

			_errorMessage = null;

			// Set after Load so later OnGUI calls, which run several times a frame, do not reload
			// the page while it is open.
			show_html = true;
		}
		// Uses the same steps as the contact branch; if both flags are set, show_html is already
		// true here, so only the contact page loads.
		if (GetComponent<Interface_1> ().archive_is_open && !show_html) {
			_webView = GetComponent<UniWebView>();

			if (_webView == null) {
				_webView = gameObject.AddComponent<UniWebView>();
				_webView.OnReceivedMessage += OnReceivedMessage;
				_webView.OnLoadComplete += OnLoadComplete;
				_webView.OnWebViewShouldClose += OnWebViewShouldClose;
				_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
				_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			}

			_webView.SetShowSpinnerWhenLoading (false);
			_webView.backButtonEnable = true;
			_webView.url = "file:///android_asset/archive.html";
			_webView.Load();

			_errorMessage = null;

			show_html = true;
		}

	}

	public void SetArchiveData (string _persian_name, string _image_url, string _dataset_exist) 
	{
		persian_name = _persian_name;
		image_url = _image_url;
		dataset_exist = _dataset_exist;

	}

	public void SetArchiveDataInHtml()
	{
		// Builds a call like setArchiveData('a','b','c'). Each value goes through EscapeForJs so a
		// quote or line break in it cannot end the string literal early.
		string method = "setArchiveData('" + EscapeForJs(persian_name) + "','" + EscapeForJs(image_url) + "','" + EscapeForJs(dataset_exist) + "')" ;
		_webView.EvaluatingJavaScript(method);

	}

	static string EscapeForJs(string value)
	{
		if (value == null)
			return string.Empty;
		// Backslashes are doubled first so the backslashes added by the later replacements are not
		// doubled again. Example: it's becomes it\'s.
		return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		if (success) {
			// The archive data is sent only after a successful load, because the page's
			// setArchiveData function exists only then.
			webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);

			if(GetComponent<Interface_1> ().archive_is_open)
			{
				SetArchiveDataInHtml();
			}

		} else {
			Debug.Log("Something wrong in webview loading: " + errorMessage);
			_errorMessage = errorMessage;
		}
	}

	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		if(string.Equals(message.path, "close")) {
			GetComponent<Interface_1> ().contactus_is_open = false;
			GetComponent<Interface_1> ().archive_is_open = false;
			webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
			GetComponent<Interface_1>().Openmainmenubar();
			GetComponent<Interface_1>().menu_is_close = true;

			// After the view is destroyed, _webView is set to null, so the next open adds a fresh
			// component and subscribes its handlers again.
			Destroy(webView);
			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			_webView = null;
		}
		if(string.Equals(message.path, "submit")) {
			name = message.args["name"];
			email = message.args["email"];
			msg = message.args["message"];

			// All user fields and the device identifier are URL-escaped, so spaces, & and = in the
			// message cannot break the query string.
			string url_b = "http://" + FindObjectOfType<PersistentScript1>().domain + "/mail.php?name=" + WWW.EscapeURL (name) + "&email=" + WWW.EscapeURL (email) + "&text=" + WWW.EscapeURL (msg) + "&udid=" + WWW.EscapeURL (SystemInfo.deviceUniqueIdentifier); 
			StartCoroutine(sendContactInfo(url_b));
		}
		// Same teardown as "close", but it first lowers the ProgressBar camera depth to -10.
		if(string.Equals(message.path, "close_archive")) {

			FindObjectOfType<ProgressBar>().gameObject.GetComponent<Camera> ().depth = -10;
			
			GetComponent<Interface_1> ().contactus_is_open = false;
			GetComponent<Interface_1> ().archive_is_open = false;
			webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
			GetComponent<Interface_1>().Openmainmenubar();
			GetComponent<Interface_1>().menu_is_close = true;
			
			Destroy(webView);
			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			_webView = null;
		}
		if(string.Equals(message.path, "load_dataset")) {

			print("message.args[\"dataset_number\"]: " + message.args["dataset_number"]);

			int dataset_number = 0;
			// A dataset_number that is not an integer starts no load; it only lowers the
			// ProgressBar camera depth, and the view is then closed as in the other cases.
			if(int.TryParse(message.args["dataset_number"], out dataset_number)) {
				print("parse success, dataset_number: " + dataset_number);

				StartCoroutine(FindObjectOfType<ArchiveController>().LoadDownloadSelectedDataSet(dataset_number));

			} else {
				print("error: can not parse dataset_number");
				FindObjectOfType<ProgressBar>().gameObject.GetComponent<Camera> ().depth = -10;
			}

			GetComponent<Interface_1> ().contactus_is_open = false;
			GetComponent<Interface_1> ().archive_is_open = false;
			webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
			GetComponent<Interface_1>().Openmainmenubar();
			GetComponent<Interface_1>().menu_is_close = true;
			
			Destroy(webView);
			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			_webView = null;
		}

	}

	/// <summary>
	/// Has three outcomes in the page: a reply of exactly "OK" or "ok" calls sendok_contactus, any
	/// other reply text calls sendfaild_contactus, and a WWW error calls nointernet_contactus. It
	/// calls into _webView, so when the view closed before the request ended it tells nothing.
	/// </summary>
	IEnumerator sendContactInfo(string url_b)
	{
		WWW wwwSendContactInfo = new WWW(url_b);
		yield return wwwSendContactInfo;
		if (_webView == null) {
			wwwSendContactInfo.Dispose();
			yield break;
		}
		
		if (wwwSendContactInfo.error == null)
		{
			print("-------------"+wwwSendContactInfo.text+"//url : "+wwwSendContactInfo.url);

			if(wwwSendContactInfo.text == "OK" || wwwSendContactInfo.text == "ok"){

				_webView.EvaluatingJavaScript("sendok_contactus(1)");
			}
			
			else{

				_webView.EvaluatingJavaScript("sendfaild_contactus(1)");
			}
		}
		else{

			print ("--------------- errore sending error: " + wwwSendContactInfo.error);
			
			_webView.EvaluatingJavaScript("nointernet_contactus(1)");
		}
		wwwSendContactInfo.Dispose();
	}

	void OnEvalJavaScriptFinished(UniWebView webView, string result) {
		Debug.Log("js result: " + result);
	}
	

	
	
	bool OnWebViewShouldClose(UniWebView webView) {
		// Only the view this component manages is closed, and only then does the method return
		// true; any other view gets false.
		if (webView == _webView) {

			print ("Back Button Clicked");
			// The ProgressBar camera is lowered only when the archive page was open, which matches
			// the close_archive path.
			if(GetComponent<Interface_1>().archive_is_open){

				FindObjectOfType<ProgressBar>().gameObject.GetComponent<Camera> ().depth = -10;

			}
			GetComponent<Interface_1> ().contactus_is_open = false;
			GetComponent<Interface_1> ().archive_is_open = false;
			webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
			GetComponent<Interface_1>().Openmainmenubar();
			GetComponent<Interface_1>().menu_is_close = true;
			
			Destroy(webView);
			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			_webView = null;
			return true;
		}
		return false;
	}
	
	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
		// Zero insets make the view fill the screen in every orientation.
		return new UniWebViewEdgeInsets(0, 0, 0, 0);
	}

	/// <summary>
	/// Scales a rect laid out on a 2560-wide portrait or 1600-high landscape design to the current
	/// screen, then anchors it by the two-letter corner or edge code. Centred axes use only half
	/// the offset. Example: portrait 1280x1920, rect (100,0,400,200), "cb": scale 0.5 gives w=200,
	/// h=100, x=640-25-100=515, y=1920-0-100=1820. An unknown code returns an all-zero rect.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect,string _type)
	{
		float new_w, new_h, tmp_x, tmp_y;

		Rect new_rect = new Rect(0, 0, 0, 0);
		
		if(Screen.width <= Screen.height)
		{
			new_w = (Screen.width*_rect.width)/2560;
			new_h = (Screen.width*_rect.height)/2560;

			tmp_x = (Screen.width*_rect.x)/2560;
			tmp_y = (Screen.width*_rect.y)/2560;
		}else
		{
			new_w = (Screen.height*_rect.width)/1600;
			new_h = (Screen.height*_rect.height)/1600;

			tmp_x = (Screen.height*_rect.x)/1600;
			tmp_y = (Screen.height*_rect.y)/1600;
		}
		
		if(_type == "lt" || _type == "tl"){
			return new Rect(0+tmp_x,0+tmp_y,new_w,new_h);
		}else if(_type == "lb" || _type == "bl"){
			return new Rect(0+tmp_x,Screen.height-tmp_y-new_h,new_w,new_h);
		}else if(_type == "rt" || _type == "tr"){ 
			return new Rect(Screen.width-tmp_x-new_w,0+tmp_y,new_w,new_h);
		}else if(_type == "rb" || _type == "br"){
			return new Rect(Screen.width-tmp_x-new_w,Screen.height-tmp_y-new_h,new_w,new_h);
		}else if(_type == "cb" || _type == "bc"){
			return new Rect(Screen.width/2-tmp_x/2-new_w/2,Screen.height-tmp_y-new_h,new_w,new_h);
		}else if(_type == "cc"){
			return new Rect(Screen.width/2-tmp_x/2-new_w/2,Screen.height/2-tmp_y/2-new_h/2,new_w,new_h);
		}else if(_type == "ct" || _type == "tc"){
			return new Rect(Screen.width/2-tmp_x/2-new_w/2,0+tmp_y,new_w,new_h);
		}else if(_type == "lc" || _type == "cl"){
			return new Rect(0+tmp_x,Screen.height/2-tmp_y/2-new_h/2,new_w,new_h);
		}else if(_type == "rc" || _type == "cr"){
			return new Rect(Screen.width-tmp_x-new_w,Screen.height/2-tmp_y/2-new_h/2,new_w,new_h);
		}else if(_type == "free"){
			return new Rect(tmp_x,tmp_y,new_w,new_h);
		}else {
			return new_rect;
		}
	}


}
