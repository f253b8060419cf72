/*
 * Draws a single back button that switches the view from the dive cameras to the panoramic pivot
 * and main camera. It uses the GyroCam found at Start for both its skin and its camera references.
 * ResizeGUI repeats GyroCam.ResizeGUI line for line.
 */
using UnityEngine;

public class MyDiveGUI : MonoBehaviour
{

	public Texture2D back;
	GyroCam gyroCam;

	void Start ()
	{
		// OnGUI dereferences this reference every frame, so an active GyroCam must exist when
		// Start runs.
		gyroCam = FindObjectOfType<GyroCam>();
	}

	void OnGUI ()
	{          
		GUI.skin = gyroCam.smcms_style;

		GUI.DrawTexture (ResizeGUI (new Rect (90, 90, 221, 220), "tl"), back);

		// The button uses the same top-left rect as the image. Clicking it turns the pivot and
		// main camera on and the two eye cameras and Dive_Camera off, which is the same layout
		// GyroCam.Start leaves.
		if (GUI.Button (ResizeGUI (new Rect (90, 90, 221, 220), "tl"), string.Empty)) {			
			gyroCam.Panoramic_Cam_Pivot.SetActive(true);
			gyroCam.Main_Camera.SetActive(true);
			
			gyroCam.Camera_right.SetActive(false);
			gyroCam.Camera_left.SetActive(false);
			gyroCam.Dive_Camera.SetActive(false);
		}
	}
	
	/// <summary>
	/// Scales by width/2560 or height/1600 and anchors by _type exactly as GyroCam.ResizeGUI does,
	/// and an unknown type gives a zero rect.
	/// </summary>
	public static Rect ResizeGUI (Rect _rect, string _type)
	{
		float rectW;
		float rectH;
		float rectX;
		float rectY;
		Rect resultRect = new Rect (0, 0, 0, 0);
		if (Screen.width <= Screen.height) {
			rectW = (Screen.width * _rect.width) / 2560; 
			rectH = (Screen.width * _rect.height) / 2560;	
			rectX = (Screen.width * _rect.x) / 2560; 
			rectY = (Screen.width * _rect.y) / 2560;
		} else {
			rectW = (Screen.height * _rect.width) / 1600;
			rectH = (Screen.height * _rect.height) / 1600;
			rectX = (Screen.height * _rect.x) / 1600; 
			rectY = (Screen.height * _rect.y) / 1600;
		}
		if (_type == "lt" || _type == "tl") {
			return new Rect (0 + rectX, 0 + rectY, rectW, rectH);
		} else if (_type == "lb" || _type == "bl") {
			return new Rect (0 + rectX, Screen.height - rectY - rectH, rectW, rectH);
		} else if (_type == "rt" || _type == "tr") {
			return new Rect (Screen.width - rectX - rectW, 0 + rectY, rectW, rectH);
		} else if (_type == "rb" || _type == "br") {
			return new Rect (Screen.width - rectX - rectW, Screen.height - rectY - rectH, rectW, rectH);
		} else if (_type == "cb" || _type == "bc") {
			return new Rect (Screen.width / 2 - rectX / 2 - rectW / 2, Screen.height - rectY - rectH, rectW, rectH);
		} else if (_type == "cc") {
			return new Rect (Screen.width / 2 - rectX / 2 - rectW / 2, Screen.height / 2 - rectY / 2 - rectH / 2, rectW, rectH);
		} else if (_type == "ct" || _type == "tc") {
			return new Rect (Screen.width / 2 - rectX / 2 - rectW / 2, 0 + rectY, rectW, rectH);
		} else if (_type == "lc" || _type == "cl") {
			return new Rect (0 + rectX, Screen.height / 2 - rectY / 2 - rectH / 2, rectW, rectH);
		} else if (_type == "rc" || _type == "cr") {
			return new Rect (Screen.width - rectX - rectW, Screen.height / 2 - rectY / 2 - rectH / 2, rectW, rectH);
		} else if (_type == "free") {
			return new Rect (rectX, rectY, rectW, rectH);
		} else {
			return resultRect;
		}
	}
}
