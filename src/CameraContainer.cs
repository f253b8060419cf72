/*
 * Polls each frame until both the BackgroundCamera(Clone) and TextureBufferCamera objects exist,
 * then stores their Camera components in _cam[0] and _cam[1], once.
 */
using UnityEngine;
using UnityEngine.UI;
using ESRI.ArcGIS.Client.Projection;
public class CameraContainer : MonoBehaviour
{
	public Camera[] _cam = new Camera[4];
	private bool flag = true;


	// Use this for initialization
	void Start()
	{     
	}


	// Update is called once per frame
	void Update()
	{
		if(flag == true && GameObject.Find("TextureBufferCamera") != null && GameObject.Find("BackgroundCamera(Clone)") != null)
		{
			_cam[0] = GameObject.Find("BackgroundCamera(Clone)").GetComponent<Camera> ();
			_cam[1] = GameObject.Find ("TextureBufferCamera").GetComponent<Camera> ();
		 	// Clearing the flag stops the per-frame GameObject.Find calls after the first success.
		 	flag = false;
		}
	}
}
