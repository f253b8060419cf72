/*
 * Draws the panorama screen's controls with immediate-mode GUI: a back button, an on/off toggle
 * with a status label, and two help images. The help images show during a 4-second iTween timer
 * started in Start. The toggle and the back button only print and change local flags, so nothing
 * here moves a camera or loads a scene. The tweens on cube reach this object through callbacks
 * named by string in the hash, so renaming HelpShow, HelpShowEnd, FaalSazOn or FaalSazOff breaks
 * that link.
 */
using UnityEngine;

public class panaroma : MonoBehaviour
{

	public Texture2D back;
	public Texture2D btn;
	public Texture2D btn_off;
	public Texture2D faal_sazi;
	public Texture2D faal_sazi_off;

	private bool is_btn_on = true;
	private bool is_faal_saz_on;
	private bool is_faal_saz_off_on;
	public Texture2D move_help;
	public Texture2D zoom_help;

	public GameObject cube;
	public GUISkin smcms_style;

	void HelpShow ()
	{
		help_show = true;
	}

	void HelpShowEnd ()
	{
		help_show = false;
	}

	/// <summary>
	/// Runs on every update of the toggle tween and chooses which label to show from the current
	/// toggle state.
	/// </summary>
	void FaalSazOn ()
	{
		if (is_btn_on) {
			is_faal_saz_on = true;
			is_faal_saz_off_on = false;
		} else {
			is_faal_saz_on = false;
			is_faal_saz_off_on = true;
		}
	}

	void FaalSazOff ()
	{
		if (is_faal_saz_off_on = true) {
			is_faal_saz_on = false;
		}
		if (is_faal_saz_off_on = false) {
			is_faal_saz_on = true;
		}
	}

	void Start ()
	{
		// Tweens from 0 to 1010 over 4 s on cube purely as a timer, calling HelpShow on each step
		// and HelpShowEnd when it is done.
		iTween.ValueTo (cube, iTween.Hash ("from", 0, "to", 1010, "time", 4.0f, "easetype", iTween.EaseType.easeOutQuad, "onupdatetarget", gameObject, "onupdate", "HelpShow",
			"oncomplete", "HelpShowEnd", "oncompletetarget", gameObject));
	}

	private bool help_show;

	void OnGUI ()
	{
		GUI.skin = smcms_style;

		GUI.DrawTexture (ResizeGUI (new Rect (90, 90, 221, 221), "bl"), back);

		// This hit area is larger than the back image and shares its bottom-left corner. It only
		// logs.
		if (GUI.Button (ResizeGUI (new Rect (0, 0, 340, 340), "bl"), string.Empty)) {
			print ("back");
		}
		if (GUI.Button (ResizeGUI (new Rect (102, 92, 150, 150), "tl"), string.Empty)) {
			print ("btn");
			is_btn_on = !is_btn_on;
			
			iTween.ValueTo (cube, iTween.Hash ("from", 0, "to", 1010, "time", 4.0f, "easetype", iTween.EaseType.easeOutQuad, "onupdatetarget", gameObject, "onupdate", "FaalSazOn",
			                                   "oncomplete", "FaalSazOff", "oncompletetarget", gameObject));
		}
		// btn_off is always drawn, and btn is layered over it when the toggle is on, both in the
		// button's own rect.
		GUI.DrawTexture (ResizeGUI (new Rect (102, 92, 150, 150), "tl"), btn_off);

		if (is_btn_on) {
			GUI.DrawTexture (ResizeGUI (new Rect (102, 92, 150, 150), "tl"), btn);
		}
		if (is_faal_saz_off_on) {
			GUI.DrawTexture (ResizeGUI (new Rect (172, 92, 376, 45), "tl"), faal_sazi_off);	
		}
		if (is_faal_saz_on) {
			GUI.DrawTexture (ResizeGUI (new Rect (172, 92, 376, 45), "tl"), faal_sazi);	
		}
		
		// The help images are anchored top-right at design y 860 and 1205, one below the other.
		if (help_show) {
			GUI.DrawTexture (ResizeGUI (new Rect (0, 860, 729, 300), "tr"), move_help);	
			GUI.DrawTexture (ResizeGUI (new Rect (0, 1205, 729, 300), "tr"), zoom_help);
		}
	}

	/// <summary>
	/// Uses the same scaling and anchoring as GyroCam.ResizeGUI. On a portrait 1080×1920 screen the
	/// scale is 1080/2560 ≈ 0.42, so (0,860,729,300) with "tr" becomes a width of about 307.5 at x
	/// ≈ 1080 − 307.5 = 772.5 and y ≈ 362.8.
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
