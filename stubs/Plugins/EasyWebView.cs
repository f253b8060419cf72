// Stand-in for the web-view-on-a-texture plugin: the control loads its page through WWW and logs it; the touch manager holds the controls.
using System.Collections;
using UnityEngine;

public class EasyWebViewCtrl : MonoBehaviour
{
	public enum MEDIA_SCALE { SCALE_X_TO_Y }
	public string m_strUrl;
	public int m_iWidth, m_iHeight;
	public MEDIA_SCALE m_ScaleValue;
	public bool m_bFirst;
	string state = "not loaded";

	IEnumerator Start()
	{
		WWW www = new WWW(m_strUrl);
		yield return www;
		state = www.error ?? www.size + " bytes";
		Engine.Log("EasyWebViewCtrl " + m_iWidth + "x" + m_iHeight + " " + m_strUrl + ": " + state);
	}
	internal override string Describe() { return m_strUrl + " " + m_iWidth + "x" + m_iHeight + " " + state; }
}

public class WebViewTouchManager : MonoBehaviour
{
	public EasyWebViewCtrl[] m_srcWebView;
}
