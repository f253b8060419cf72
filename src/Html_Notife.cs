/*
 * Shows notification content in a UniWebView loaded from the app's Android assets and relays the
 * page's requests back to the game. OnGUI opens the view when the Interface_1 component on the
 * same object raises notife_panel_is_open, and clears the flag so the load happens once per
 * request. SetData and OnLoadComplete together make sure the text reaches the page, whichever of
 * the two comes first. Messages from the page close the panel, send a contact form to the server,
 * record a notification id or warn about a missing connection. The close message,
 * OnWebViewShouldClose and FENNERENClose each reset the shared Interface_1 flags, dispose its
 * www_notife_data and remove the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Html_Notife : MonoBehaviour
{
    //------------------------------------
    private UniWebView _webView;
    /// <summary>
    /// Text pushed to the page's get_content; this placeholder is what the page gets if SetData has
    /// not been called by the time the load ends.
    /// </summary>
    public string data = "لطفا منتظر بمانید ...";
    private string _errorMessage;
    public Rect newrect;
    public bool done_html;

    /// <summary>
    /// Set when SetData arrives before the page has loaded; the load handler pushes the current
    /// data in either case.
    /// </summary>
    private bool data_has_been_set_but_webview_not_ready;

    /// <summary>
    /// When true, each push of data is followed by the page's offline() call.
    /// </summary>
    public bool isOflline;
    // --------------- --------------- report a problem ---------------
    public string name;
    public string email;
    public string msg;
    public string to;
    // -----------------------
    int screen_width = Screen.width;
    int screen_height = Screen.height;
    /// <summary>
    /// True from a successful load until a teardown; SetData uses it to choose between calling the
    /// page now and leaving the data for the load handler.
    /// </summary>
    bool loadCmp = false;
    // ------------------------------------


    void OnGUI()
    {
        #region addwebview
        // The flag is a one-shot request from Interface_1. It is cleared at the end, so the page
        // is not reloaded on every GUI event.
        if (GetComponent<Interface_1>().notife_panel_is_open)
        {
            _webView = GetComponent<UniWebView>();
            // An existing component is reused. Handlers are added only when the component is
            // created, so reopening does not subscribe them twice.
            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;
            _webView.url = "file:///android_asset/index_notife_panel.html";
            _webView.Load();
            _errorMessage = null;

            //-----------------------------------
            GetComponent<Interface_1>().notife_panel_is_open = false;
            //-----------------------------------
        }
        #endregion
    }


    /// <summary>
    /// Sends new content to the page if it has loaded; otherwise it keeps it for OnLoadComplete.
    /// That handler pushes whatever data holds at that moment, so the latest call wins.
    /// </summary>
    public void SetData(string _data)
    {
        data = _data;
        if (loadCmp)
        {
            print("_webView 0");
            // The text is placed inside a double-quoted JavaScript literal, hence the escaping.
            _webView.EvaluatingJavaScript("get_content(\"" + EscapeForJavaScript(data) + "\")");

            if (isOflline) { _webView.EvaluatingJavaScript("offline()"); }
        }
        else
        {
            data_has_been_set_but_webview_not_ready = true;
        }
    }

    private static string EscapeForJavaScript(string value)
    {
        var sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
        {
            switch (c)
            {
                case '\\': sb.Append("\\\\"); break;
                case '"': sb.Append("\\\""); break;
                case '\'': sb.Append("\\'"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\u2028': sb.Append("\\u2028"); break;
                case '\u2029': sb.Append("\\u2029"); break;
                default:
                    if (c < 0x20)
                    {
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// On success it marks the page loaded, shows it and pushes the current data. On failure it
    /// only logs and keeps the message in _errorMessage; Show is not called, and SetData keeps
    /// deferring.
    /// </summary>
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            print("------------------------------------------------------------------0100001101010110101100");
            loadCmp = true;
            webView.Show();
            print("_webView 1");
            _webView.EvaluatingJavaScript("get_content(\"" + EscapeForJavaScript(data) + "\")");

            if (isOflline) { _webView.EvaluatingJavaScript("offline()"); }
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            _errorMessage = errorMessage; 
        }
    }


    /// <summary>
    /// Handles each message from the page by its path. The checks are separate ifs, so a path that
    /// matches more than one runs each of them.
    /// </summary>
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        print("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ messeage.path: " + message.path);

        // Closing refreshes the unread count, resets the shared flags, disposes the notification
        // download and removes the view. _webView becomes null, so the next open creates a new
        // component and a pending contact request stops without touching the page.
        if (string.Equals(message.path, "close"))
        {
            print("clooooooooooooose");
            StartCoroutine(GetComponent<Interface_1>().GetUnreadNotifeNumber());
            data_has_been_set_but_webview_not_ready = false;
            loadCmp = false;

            GetComponent<Interface_1>().notife_panel_is_open = false;
            webView.Hide();
            GetComponent<Interface_1>().menu_is_close = true;
            GetComponent<Interface_1>().notife_icon_pressed = false;
            GetComponent<Interface_1>().www_notife_data.Dispose();

            // Destroy takes effect at the end of the frame, so the handlers can still be removed
            // from the object just after it.
            Destroy(webView);
            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            _webView = null;
        }

        // ----------------------------------------------> Report a proplem send
        if (string.Equals(message.path, "submit"))
        {
            // The form fields arrive as message arguments named name, email and message.
            name = message.args["name"];
            email = message.args["email"];
            msg = message.args["message"];
            // Each value is URL-escaped, the server address comes from PersistentScript1's domain,
            // and the device's unique identifier is sent along with the form.
            string usingThisStringForSendContactUs = "http://"+FindObjectOfType<PersistentScript1>().domain+"/mail.php?name=" + WWW.EscapeURL(name) + "&email=" + WWW.EscapeURL(email) + "&text=" + WWW.EscapeURL(msg) + "&udid="+WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);

            StartCoroutine(sendContactInfo(usingThisStringForSendContactUs));

        }

        // ----------------------------------------------> delete notife
        if (message.path.Contains("id"))
        {
            string id_str = message.path;
            print("id_str: "+ id_str);
            int id;
            id_str = id_str.Replace("id", "");
            if (System.Int32.TryParse(id_str, out id))
            {
                print("id: " + id);
                FindObjectOfType<Interface_1>().AddNotifeID(id);
            }
            else
            {
                print("can not parse id_str");
            }
        }
        // ------------------------------------------------
        if (string.Equals(message.path, "nointernet"))
        {
            // The alert is shown only on Android.
            if (Application.platform == RuntimePlatform.Android)
            {
                DownloadScheduler.showAlert("خطا", "برای مشاهده این صفحه ، نیاز به اینترنت دارید");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
        }
    }
    /// <summary>
    /// Sends the contact form and reports the outcome to the page. An exact reply of OK or ok calls
    /// sendok_contactus, any other reply such as Ok calls sendfaild_contactus, and a transport
    /// error calls nointernet_contactus.
    /// </summary>
    IEnumerator sendContactInfo(string url_b)
    {
        
        WWW wwwSendContactInfo = new WWW(url_b);
        yield return wwwSendContactInfo;
        // The panel may have closed while the request ran; then there is no page to tell.
        if (_webView == null)
        {
            // The request is disposed on each exit path, this early one included.
            wwwSendContactInfo.Dispose();
            yield break;
        }
        if (wwwSendContactInfo.error == null)
        {
            print("-------------" + wwwSendContactInfo.text + "//url : " + wwwSendContactInfo.url);
            if (wwwSendContactInfo.text == "OK" || wwwSendContactInfo.text == "ok")
            {
                _webView.EvaluatingJavaScript("sendok_contactus(1)");                
            }
            else
            {
                _webView.EvaluatingJavaScript("sendfaild_contactus(1)");
            }
        }
        else
        {
            print("--------------- errore sending error: " + wwwSendContactInfo.error);
            _webView.EvaluatingJavaScript("nointernet_contactus(1)");
        }
        wwwSendContactInfo.Dispose();

        //-----------------------------------
    }
     
    /// <summary>
    /// Only logs the result of a script evaluation.
    /// </summary>
    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }

    /// <summary>
    /// Runs the same teardown as the close message, but only for the panel's own view. It returns
    /// true after closing that view and false for any other.
    /// </summary>
    public bool OnWebViewShouldClose(UniWebView webView)
    {
        if (webView == _webView)
        {
            print("***************************************************************444444444444444444444444444");
            StartCoroutine(GetComponent<Interface_1>().GetUnreadNotifeNumber());
            data_has_been_set_but_webview_not_ready = false;
            loadCmp = false;

            GetComponent<Interface_1>().notife_panel_is_open = false;
            webView.Hide();
            GetComponent<Interface_1>().menu_is_close = true;
            GetComponent<Interface_1>().notife_icon_pressed = false;
            GetComponent<Interface_1>().www_notife_data.Dispose();

            Destroy(webView);
            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            _webView = null;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Teardown started from game code rather than from the page. It looks the view up with
    /// GetComponent, so it acts on the UniWebView attached to this object.
    /// </summary>
    public void FENNERENClose()
    {
        print("clooooooooooooose");
        StartCoroutine(GetComponent<Interface_1>().GetUnreadNotifeNumber());
        data_has_been_set_but_webview_not_ready = false;
        loadCmp = false;

        GetComponent<Interface_1>().notife_panel_is_open = false;
        GetComponent<UniWebView>().Hide();
        GetComponent<Interface_1>().menu_is_close = true;
        GetComponent<Interface_1>().notife_icon_pressed = false;
        GetComponent<Interface_1>().www_notife_data.Dispose();

        // Because destruction is deferred, GetComponent below still finds the component, so its
        // handlers are removed.
        Destroy(GetComponent<UniWebView>());
        
        if(GetComponent<UniWebView>() != null)
        {
            GetComponent<UniWebView>().OnReceivedMessage -= OnReceivedMessage;
            GetComponent<UniWebView>().OnLoadComplete -= OnLoadComplete;
        }
        
        _webView = null;
        
    }

    /// <summary>
    /// Zero insets for every orientation, so the view has no margin on any edge.
    /// </summary>
    private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        return new UniWebViewEdgeInsets(0, 0, 0, 0);
    }


    /// <summary>
    /// Same mapping as GoNextScene.ResizeGUI. Landscape example: on 1920x1080 the scale is
    /// 1080/1600 = 0.675, so (100, 50, 400, 200) with "lb" becomes 270 x 135 at x 67.5, y 1080 -
    /// 33.75 - 135 = 911.25.
    /// </summary>
    public static Rect ResizeGUI(Rect _rect, string _type)
    {
        float rectWidth, rectHeight, rectX, rectY;
        Rect R = new Rect(0, 0, 0, 0);
        if (Screen.width <= Screen.height)
        {
            rectWidth = (Screen.width * _rect.width) / 2560;
            rectHeight = (Screen.width * _rect.height) / 2560;
            rectX = (Screen.width * _rect.x) / 2560;
            rectY = (Screen.width * _rect.y) / 2560;
        }
        else
        {
            rectWidth = (Screen.height * _rect.width) / 1600;
            rectHeight = (Screen.height * _rect.height) / 1600;
            rectX = (Screen.height * _rect.x) / 1600;
            rectY = (Screen.height * _rect.y) / 1600;
        }

        if (_type == "lt" || _type == "tl")
        {
            return new Rect(0 + rectX, 0 + rectY, rectWidth, rectHeight);
        }
        else if (_type == "lb" || _type == "bl")
        {
            return new Rect(0 + rectX, Screen.height - rectY - rectHeight, rectWidth, rectHeight);
        }
        else if (_type == "rt" || _type == "tr")
        {
            return new Rect(Screen.width - rectX - rectWidth, 0 + rectY, rectWidth, rectHeight);
        }
        else if (_type == "rb" || _type == "br")
        {
            return new Rect(Screen.width - rectX - rectWidth, Screen.height - rectY - rectHeight, rectWidth, rectHeight);
        }
        else if (_type == "cb" || _type == "bc")
        {
            return new Rect((Screen.width / 2) - (rectX / 2) - (rectWidth / 2), Screen.height - rectY - rectHeight, rectWidth, rectHeight);
        }
        else if (_type == "cc")
        {
            return new Rect((Screen.width / 2) - (rectX / 2) - (rectWidth / 2), (Screen.height / 2) - (rectY / 2) - (rectHeight / 2), rectWidth, rectHeight);
        }
        else if (_type == "ct" || _type == "tc")
        {
            return new Rect((Screen.width / 2) - (rectX / 2) - (rectWidth / 2), 0 + rectY, rectWidth, rectHeight);
        }
        else if (_type == "lc" || _type == "cl")
        {
            return new Rect(0 + rectX, Screen.height / 2 - rectY / 2 - rectHeight / 2, rectWidth, rectHeight);
        }
        else if (_type == "rc" || _type == "cr")
        {
            return new Rect(Screen.width - rectX - rectWidth, Screen.height / 2 - rectY / 2 - rectHeight / 2, rectWidth, rectHeight);
        }
        else if (_type == "free")
        {
            return new Rect(rectX, rectY, rectWidth, rectHeight);
        }
        return R;
    }
}
