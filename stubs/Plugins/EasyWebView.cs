// Stand-in for the web-view-on-a-texture plugin: the control loads its page through WWW onto its renderer's texture; the touch manager passes taps on the controls' quads to their pages.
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
		if (www.error == null) GetComponent<Renderer>().material.mainTexture = new Texture2D(m_iWidth, m_iHeight) { name = m_strUrl };
		Engine.Log("EasyWebViewCtrl " + m_iWidth + "x" + m_iHeight + " " + m_strUrl + ": " + state);
	}
	internal override string Describe() { return m_strUrl + " " + m_iWidth + "x" + m_iHeight + " " + state; }
}

public class WebViewTouchManager : MonoBehaviour
{
	public EasyWebViewCtrl[] m_srcWebView;

	void Update()
	{
		RaycastHit hit;
		if (m_srcWebView == null || !Input.GetMouseButtonDown(0) || !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) return;
		foreach (EasyWebViewCtrl v in m_srcWebView)
			if (v && hit.collider.gameObject == v.gameObject)
			{
				Vector3 p = v.transform.InverseTransformPoint(hit.point);
				Engine.Log("EasyWebViewCtrl " + v.m_strUrl + " touched at " + (int)((p.x + 0.5f) * v.m_iWidth) + "," + (int)((0.5f - p.y) * v.m_iHeight));
			}
	}
}
