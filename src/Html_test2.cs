/*
 * Opens a full-screen UniWebView on request, while a looping preloader image is drawn and
 * Interface_1.weHavePopUp is held on. Other code sets url and show_html, and the next OnGUI pass
 * creates or reuses the web view and loads the page. Load callbacks stop the preloader, show the
 * page and, on Android, add a second small transparent web view that loads a bundled back-button
 * page. A "close" message or a should-close request from either view tears down both views and
 * every other UniWebView in the scene. ResizeGUI scales reference-layout rectangles to the current
 * screen and anchors them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Html_test2 : MonoBehaviour
{
	/// <summary>
	/// The main full-screen view and the small Android overlay view are tracked separately so each
	/// close path can unhook both.
	/// </summary>
	private UniWebView _webView;
	private string _errorMessage;
	private UniWebView _webView_back_btn;
	private string _errorMessage_back_btn;
	private GameObject gmo_back_btn;
	
	private int screen_width =  Screen.width;
	private int screen_height =  Screen.height;
	public Rect newrect;
	
	/// <summary>
	/// Set by other code together with url. OnGUI consumes the request and resets the flag.
	/// </summary>
	public bool show_html = false;
	public string url = "";
	
	bool preLoader = false;
	/// <summary>
	/// Animation frames shown one after another by ChangePreLoaderImages.
	/// </summary>
	public Texture2D[] preLoadImgArray = new Texture2D[52];
	bool showcloseButton = false;
	
	public Texture2D preLoadImg;
	public Texture2D closeFullWebTex;
	
	int ImgCounter = 0;
	/// <summary>
	/// Found once in Start. A missing Interface_1 makes the weHavePopUp writes below throw.
	/// </summary>
	Interface_1 intr_1;
	
	
	void Start()
	{
		intr_1 = FindObjectOfType<Interface_1>();
	}
	
	/// <summary>
	/// Fallback that stops the preloader animation and clears the popup flag 4 s after it starts.
	/// </summary>
	IEnumerator StopPreLoader()
     {
          yield return new WaitForSeconds(4.0f);
          StopCoroutine("ChangePreLoaderImages");
		  intr_1.weHavePopUp = false;
		  preLoader = false;
     }
	
	void OnGUI()
	{
		if( preLoader )
		{
			// A 256x256 reference-size image centred on screen.
			GUI.DrawTexture( ResizeGUI(new Rect( 0f , 0f , 256f , 256f) , "cc"), preLoadImg);
		}
		
		
		
		if( showcloseButton )
		{
        }
		// OnGUI can run several times per frame, so the setup runs once per request because
		// show_html is cleared at the end. Handlers are subscribed only when the component is
		// newly added, so reusing an existing view does not subscribe them twice.
		if( show_html )
		{
			_webView = this.GetComponent<UniWebView>();        
			if (_webView == null) {
				_webView = gameObject.AddComponent<UniWebView>();
				_webView.OnLoadBegin += OnLoadBegin;
				_webView.OnReceivedMessage += OnReceivedMessage;
				_webView.OnLoadComplete += OnLoadComplete;
				
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
			}
        
			Rect rect = new Rect(0f, 0f, Screen.width, Screen.height);
			
			// Insets are the distances from rect to each screen edge: top is rect.y, left is
			// rect.x, bottom is height minus rect bottom, and right is width minus rect right. A
			// full-screen rect gives zero on every side.
			_webView.insets = new UniWebViewEdgeInsets((int)(rect.y), (int)(rect.x), (Screen.height - (int)(rect.y + rect.height)), (Screen.width - (int)(rect.x + rect.width)));			
			
			_webView.SetSpinnerLabelText("در حال بارگذاری");
			_webView.ShowToolBar(true);
			_webView.SetShowSpinnerWhenLoading(true);
			_webView.SetTransparentBackground(false);
			_webView.backButtonEnable = false;
        
			_webView.url = url;
			_webView.Load();       
        
			_errorMessage = null;
			
			show_html = false;	
		}
		
	}
	
	/// <summary>
	/// preLoader is set after StartCoroutine, but the coroutine checks it only after its first
	/// wait, by which time it is already true.
	/// </summary>
	void OnLoadBegin(UniWebView webView, string str)
    {
		ImgCounter = 0;
		StartCoroutine("ChangePreLoaderImages");
		
        preLoader = true;
        showcloseButton = true;
    }
	
	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
		StopCoroutine("ChangePreLoaderImages");
		intr_1.weHavePopUp = false;
		preLoader = false;
		
		// The overlay is rebuilt on every completed load; CreateWebViewBackBtn first destroys the
		// previous one.
		if( UnityEngine.Application.platform == RuntimePlatform.Android )
		 CreateWebViewBackBtn();
		
		if (success) {
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        } else {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
			_errorMessage = errorMessage;
        }
    }
	
	/// <summary>
	/// Destroy is deferred until the end of the frame, so the null checks below still see live
	/// views and can remove the handlers. Every UniWebView in the scene is destroyed, not only the
	/// two tracked here. Only the components are destroyed, so the GameObjects remain.
	/// </summary>
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		if (string.Equals(message.path, "close")) {
			show_html = false;
			showcloseButton = false;
			
			Destroy(_webView);
			Destroy(_webView_back_btn);       
   					
		    foreach (UniWebView webView_ in FindObjectsOfType<UniWebView>())
            {
                Destroy (webView_);
            }       
			
			if (_webView != null) {
				_webView.OnReceivedMessage -= OnReceivedMessage;
				_webView.OnLoadComplete -= OnLoadComplete;
			}
			
			if (_webView_back_btn != null) {
				_webView_back_btn.OnReceivedMessage -= OnReceivedMessage_back_btn;
				_webView_back_btn.OnLoadComplete -= OnLoadComplete_back_btn;
			}
			
			_webView = null;
			_webView_back_btn = null;       
		}
	}
	
	void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }
	
	/// <summary>
	/// Returns true only for the main view, after the same teardown; any other view is refused.
	/// </summary>
	bool OnWebViewShouldClose(UniWebView webView)
    {
        if (webView == _webView) {
			
			show_html = false;
			showcloseButton = false;
			
			Destroy(_webView);
			Destroy(_webView_back_btn);       
       					
            foreach (UniWebView webView_ in FindObjectsOfType<UniWebView>())
            {
                Destroy (webView_);
            }       

			if (_webView != null) {
				_webView.OnReceivedMessage -= OnReceivedMessage;
				_webView.OnLoadComplete -= OnLoadComplete;
			}
			
			if (_webView_back_btn != null) {
				_webView_back_btn.OnReceivedMessage -= OnReceivedMessage_back_btn;
				_webView_back_btn.OnLoadComplete -= OnLoadComplete_back_btn;
			}

            _webView = null;
			_webView_back_btn = null;       
            return true;
        }
        return false;
    }
	
	void InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
        }
        
	void OnLoadBegin_back_btn(UniWebView webView, string str)
    {
    }
	
	void OnLoadComplete_back_btn(UniWebView webView, bool success, string errorMessage)
    {
        if (success) {
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        } else {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
			_errorMessage_back_btn = errorMessage;
        }
    }
	
	/// <summary>
	/// Closing from the overlay page tears down both views, the same as a close from the main page.
	/// </summary>
	void OnReceivedMessage_back_btn(UniWebView webView, UniWebViewMessage message) {
		if (string.Equals(message.path, "close")) {
			show_html = false;
			showcloseButton = false;
			
			Destroy(_webView);
			Destroy(_webView_back_btn);       
   					
		    foreach (UniWebView webView_ in FindObjectsOfType<UniWebView>())
            {
                Destroy (webView_);
            }       
			
			if (_webView != null) {
				_webView.OnReceivedMessage -= OnReceivedMessage;
				_webView.OnLoadComplete -= OnLoadComplete;
			}
			
			if (_webView_back_btn != null) {
				_webView_back_btn.OnReceivedMessage -= OnReceivedMessage_back_btn;
				_webView_back_btn.OnLoadComplete -= OnLoadComplete_back_btn;
			}
			
			_webView = null;
			_webView_back_btn = null;       
		}
	}
	
	void OnEvalJavaScriptFinished_back_btn(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }
	
	bool OnWebViewShouldClose_back_btn(UniWebView webView)
    {
        // Returns true only for the overlay view.
        if (webView == _webView_back_btn) {
			
			show_html = false;
			showcloseButton = false;
			
			Destroy(_webView);
			Destroy(_webView_back_btn);       
       					
            foreach (UniWebView webView_ in FindObjectsOfType<UniWebView>())
            {
                Destroy (webView_);
            }       

			if (_webView != null) {
				_webView.OnReceivedMessage -= OnReceivedMessage;
				_webView.OnLoadComplete -= OnLoadComplete;
			}
			
			if (_webView_back_btn != null) {
				_webView_back_btn.OnReceivedMessage -= OnReceivedMessage_back_btn;
				_webView_back_btn.OnLoadComplete -= OnLoadComplete_back_btn;
			}

            _webView = null;
			_webView_back_btn = null;       
            return true;
        }
        return false;
    }
	
	void InsetsForScreenOreitation_back_btn(UniWebView webView, UniWebViewOrientation orientation) {
        }
        
	
	/// <summary>
	/// Shows one frame per run, waits 1/15 s, then restarts itself by name while preLoader is true.
	/// Because the chain is started by name, StopCoroutine("ChangePreLoaderImages") can stop it.
	/// The counter wraps, so 52 frames loop about every 3.5 s.
	/// </summary>
	IEnumerator ChangePreLoaderImages()
     {
		intr_1.weHavePopUp = true;
		if ( ImgCounter >= preLoadImgArray.Length )
		  ImgCounter = 0;
		  
		preLoadImg = preLoadImgArray[ImgCounter];
          yield return new WaitForSeconds(0.06666667f);
		ImgCounter++;
		
		if( preLoader )
		 StartCoroutine("ChangePreLoaderImages");
     }
	
	/// <summary>
	/// Destroying the previous GameObject keeps at most one overlay alive. A fresh GameObject has
	/// no UniWebView, so the subscribe branch runs on every call.
	/// </summary>
	void CreateWebViewBackBtn()
	{
		print("create webview 2");
		Destroy(gmo_back_btn);
		gmo_back_btn = new GameObject("webview_back_btn");
		_webView_back_btn = gmo_back_btn.GetComponent<UniWebView>();
		if (_webView_back_btn == null) {
			_webView_back_btn = gmo_back_btn.AddComponent<UniWebView>();
			_webView_back_btn.OnLoadBegin += OnLoadBegin_back_btn;
			_webView_back_btn.OnReceivedMessage += OnReceivedMessage_back_btn;
			_webView_back_btn.OnLoadComplete += OnLoadComplete_back_btn;
			
			_webView_back_btn.OnWebViewShouldClose += OnWebViewShouldClose_back_btn;
			_webView_back_btn.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished_back_btn;
		}
		// A 150x150 square, 70 px from the left and bottom edges. On a 1080x1920 screen the insets
		// come out as top 1700, left 70, bottom 70, right 860.
		Rect rect = new Rect(70f, Screen.height - 70 - 150, 150f, 150f);
		
		_webView_back_btn.insets = new UniWebViewEdgeInsets((int)(rect.y), (int)(rect.x), (Screen.height - (int)(rect.y + rect.height)), (Screen.width - (int)(rect.x + rect.width)));						
		_webView_back_btn.SetSpinnerLabelText("در حال بارگذاری");
		_webView_back_btn.ShowToolBar(false);
		_webView_back_btn.SetShowSpinnerWhenLoading(true);
		_webView_back_btn.SetTransparentBackground(true);
    
		// Loads a page from the Android app's assets, with no toolbar and a transparent
		// background.
		_webView_back_btn.url = "file:///android_asset/web_view_back_btn.html";
		_webView_back_btn.Load();       
    
		_errorMessage_back_btn = null;     
	}
	
	/// <summary>
	/// Scales a rect from a reference layout. In portrait, 2560 reference units map to the screen
	/// width; in landscape, 1600 reference units map to the screen height. Example: a 256x256 rect
	/// with "cc" on a 1080x1920 portrait screen gives 108x108 at (486, 906).
	/// </summary>
	public static Rect ResizeGUI(Rect _rect , string _type)
	{
		Rect resultRect = new Rect(0 , 0 , 0, 0);
		
		float WW;
        float HH;
        float XX;
        float YY;
		
		if(Screen.width <= Screen.height )
        {
		    WW = Screen.width * _rect.width / 2560;
            HH = Screen.width * _rect.height / 2560;
            XX = (Screen.width * _rect.x) / 2560;
            YY = (Screen.width * _rect.y) / 2560;
		}
		else
		{
			WW = Screen.height * _rect.width / 1600;
            HH = Screen.height * _rect.height / 1600;
            XX = (Screen.height * _rect.x) / 1600;
            YY = (Screen.height * _rect.y) / 1600;
		}
		
		// Anchor codes accept either letter order. Centred anchors subtract half the offset as
		// well as half the size, and an unknown code returns an empty rect at 0,0.
		if( _type == "lt" || _type == "tl" ) return new Rect((0 + XX) , (0 + YY), WW, HH);
        else if( _type == "lb" || _type == "bl" ) return new Rect((0 + XX), (Screen.height - YY - HH), WW, HH);
        else if( _type == "rt" || _type == "tr" ) return new Rect((Screen.width - XX - WW), (0 + YY), WW, HH);
        else if( _type == "rb" || _type == "br" ) return new Rect((Screen.width - XX - WW), (Screen.height - YY - HH), WW, HH);
        else if( _type == "cb" || _type == "bc" ) return new Rect(((Screen.width / 2) - (XX / 2) - (WW / 2)), (Screen.height - YY - HH), WW, HH);
        else if (_type == "cc") return new Rect(((Screen.width / 2) - (XX / 2) - (WW / 2)), ((Screen.height / 2) - (YY / 2) - (HH / 2)), WW, HH);
        else if (_type == "ct" || _type == "tc") return new Rect(((Screen.width / 2) - (XX / 2) - (WW / 2)), (0 + YY), WW, HH);
        else if (_type == "lc" || _type == "cl") return new Rect((0 + XX), ((Screen.height / 2) - (YY / 2) - (HH / 2)), WW, HH);
        else if (_type == "rc" || _type == "cr") return new Rect((Screen.width - XX - WW), ((Screen.height / 2) - (YY / 2) - (HH / 2)), WW, HH);
        else if (_type == "free") return new Rect(XX, YY, WW, HH);
        else return resultRect;	
	}
}
