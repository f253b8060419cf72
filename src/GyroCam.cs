/*
 * Drives a camera from the device gyroscope and draws its on-screen controls with immediate-mode
 * GUI. Start looks up the eye, dive, pivot and main cameras by name and hides the first three. It
 * then shows the help images for the length of a tween and wraps the camera in two new parent
 * objects. While the toggle is on, Update copies the gyro attitude into the camera's local
 * rotation, and a hidden scrollbar in OnGUI sets the yaw of the inner parent. OnGUI also leaves
 * the scene through the back button or Escape, and ResizeGUI maps design-space rects onto the
 * current screen.
 */
using UnityEngine;
using Vuforia;

public class GyroCam : MonoBehaviour
{
	bool gyroBool;
	private Gyroscope gyro;
	private Quaternion rotFix;
	private Color temp_color;
	private bool DataSetIsCloud = false;
	public Texture2D card_board;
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
	float scroll = 180f;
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
	/// Called on every update of the toggle tween, so the label that matches the new button state
	/// is shown while the tween runs.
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
	/// <summary>
	/// Raised on every update of the Start tween and cleared when it completes, so the help images
	/// show for about its 4 seconds.
	/// </summary>
	private bool help_show;

	public GameObject Dive_Camera;
	public GameObject Camera_right, Camera_left;
	public GameObject Panoramic_Cam_Pivot, Main_Camera;

	public void Start ()
	{	
		DataSetIsCloud = false;
		// GameObject.Find returns only active objects, so these objects must be active when Start
		// runs. Three of them are hidden right after.
		Dive_Camera = GameObject.Find ("Dive_Camera");
		Camera_right = GameObject.Find ("Camera_right");
		Camera_left = GameObject.Find ("Camera_left");		
		Panoramic_Cam_Pivot = GameObject.Find("Panoramic Cam Pivot");
		Main_Camera = GameObject.Find("Main Camera");
		
		Camera_right.SetActive(false);
		Camera_left.SetActive(false);
		Dive_Camera.SetActive(false);
		
		
		// Kept so that OnGUI can restore the colour after drawing the transparent scrollbar.
		temp_color = GUI.color;
		// HelpShow takes no argument, so the tweened values from 0 to 1010 go unused. Only the
		// tween's 4-second timing matters here.
		iTween.ValueTo (cube, iTween.Hash ("from", 0, "to", 1010, "time", 4.0f, "easetype", iTween.EaseType.easeOutQuad, "onupdatetarget", gameObject, "onupdate", "HelpShow",
			"oncomplete", "HelpShowEnd", "oncompletetarget", gameObject));
		
		// The resulting chain is original parent → GyroCamGrandParent → GyroCamParent → camera.
		// The gyro writes the camera's local rotation, while GyroCamParent carries the base tilt
		// and the yaw set from the scrollbar.
		Transform originalParent = transform.parent;
		GameObject CameraYawHolder = new GameObject ("GyroCamParent");
		CameraYawHolder.transform.position = transform.position;			// Position holder at camera position
		transform.parent = CameraYawHolder.transform;						// Make camera child of holder

		// Make holder container
		GameObject CameraHolder = new GameObject ("GyroCamGrandParent");
		CameraHolder.transform.position = transform.position;
		CameraYawHolder.transform.parent = CameraHolder.transform;
		CameraHolder.transform.parent = originalParent;
		
		gyroBool = SystemInfo.supportsGyroscope;

		// The gyro is enabled only here, so when the device lacks one, Update never touches the
		// rotation.
		if (gyroBool && is_btn_on) {
			gyro = Input.gyro;
			gyro.enabled = true;

			// Every orientation branch sets the same base angles (90, 180, 0), and the next chain
			// sets the same rotFix, a 180-degree turn about z.
			if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
				CameraYawHolder.transform.eulerAngles = new Vector3 (90, 180, 0);
			} else if (Screen.orientation == ScreenOrientation.Portrait) {
				CameraYawHolder.transform.eulerAngles = new Vector3 (90, 180, 0);
			} else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
				CameraYawHolder.transform.eulerAngles = new Vector3 (90, 180, 0);
			} else if (Screen.orientation == ScreenOrientation.LandscapeRight) {
				CameraYawHolder.transform.eulerAngles = new Vector3 (90, 180, 0);
			} else { 
				CameraYawHolder.transform.eulerAngles = new Vector3 (90, 180, 0);
			}
			
			if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
				rotFix = new Quaternion (0f, 0f, 1f, 0f);
			} else if (Screen.orientation == ScreenOrientation.Portrait) {
				rotFix = new Quaternion (0f, 0f, 1f, 0f);
			} else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
				rotFix = new Quaternion (0f, 0f, 1f, 0f);
			} else if (Screen.orientation == ScreenOrientation.LandscapeRight) {
				rotFix = new Quaternion (0f, 0f, 1f, 0f);
			} else { 
				rotFix = new Quaternion (0f, 0f, 1f, 0f);
			}

		}
	}
	
	public void Update ()
	{
		// Skipped while the toggle is off, so the camera keeps its last gyro rotation and only the
		// scrollbar yaw moves the view.
		if (gyroBool && is_btn_on && gameObject.GetComponent<Camera> ().enabled == true) {
			Quaternion camRot = Quaternion.identity;
			camRot = new Quaternion (gyro.attitude.x, gyro.attitude.y, gyro.attitude.z, gyro.attitude.w);
			transform.localRotation = camRot * rotFix;

		}
	}

	void OnGUI ()
	{
		GUI.skin = smcms_style;

		// DataSetIsCloud is set false in Start and is not changed in this class, so the back
		// controls are drawn.
		if (!DataSetIsCloud) {
			GUI.DrawTexture (ResizeGUI (new Rect (90, 90, 221, 221), "bl"), back);

			// This hit area (0,0,340,340) shares the back image's bottom-left anchor but is
			// larger, so it surrounds the 221-wide image.
			if (GUI.Button (ResizeGUI (new Rect (0, 0, 340, 340), "bl"), string.Empty)) {
				FindObjectOfType<PersistentScript1>().backFromLink = true;
				PanoramaSetData.splash = true;
				Application.LoadLevelAsync ("main_test_1");
			}
		}
		// Escape does the same as the back button: it flags the persistent object and the splash,
		// then loads main_test_1 asynchronously.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			FindObjectOfType<PersistentScript1>().backFromLink = true;
			PanoramaSetData.splash = true;
			Application.LoadLevelAsync ("main_test_1");
		}
		// Flipping is_btn_on pauses or resumes gyro control in Update. The tween keeps calling
		// FaalSazOn for 4 seconds to show the matching label.
		if (GUI.Button (ResizeGUI (new Rect (102, 92, 150, 150), "tl"), string.Empty)) {			
			print ("btn" + is_btn_on);
			is_btn_on = !is_btn_on;
			
			iTween.ValueTo (cube, iTween.Hash ("from", 0, "to", 1010, "time", 4.0f, "easetype", iTween.EaseType.easeOutQuad, "onupdatetarget", gameObject, "onupdate", "FaalSazOn",
			                                   "oncomplete", "FaalSazOff", "oncompletetarget", gameObject));
		}

		if (is_btn_on) {
			GUI.DrawTexture (ResizeGUI (new Rect (90, 90, 220, 220), "tl"), btn);
		} else {
			GUI.DrawTexture (ResizeGUI (new Rect (90, 90, 220, 220), "tl"), btn_off);
		}

		if (is_faal_saz_off_on) {
			GUI.DrawTexture (ResizeGUI (new Rect (194, 92, 555, 66), "tl"), faal_sazi_off);	
		}
		if (is_faal_saz_on) {
			GUI.DrawTexture (ResizeGUI (new Rect (194, 92, 555, 66), "tl"), faal_sazi);	
		}

		if (help_show) {
			GUI.DrawTexture (ResizeGUI (new Rect (0, 377, 801, 327), "cr"), move_help);
			GUI.DrawTexture (ResizeGUI (new Rect (0, -378, 801, 328), "cr"), zoom_help);
		}
		// Alpha 0 hides the scrollbar, but it still takes input on a strip at the left that is
		// half the screen tall, with values from 0 to 360 degrees.
		GUI.color = new Color (1f, 1f, 1f, 0f);
		scroll = GUI.VerticalScrollbar (new Rect (35, 25, 30, Screen.height / 2), scroll, 1.0f, 0.0f, 360f);
		GUI.color = temp_color;
		// Only the parent's y angle is replaced, so the base tilt in x and z is kept.
		if (GUI.changed) {
			transform.parent.eulerAngles = new Vector3 (transform.parent.eulerAngles.x, scroll, transform.parent.eulerAngles.z);
		}
		GUI.color = new Color (1, 1, 1, 1);
	}

	/// <summary>
	/// Rects are given in a design space and scaled by width/2560 on portrait or square screens, or
	/// by height/1600 on landscape ones. They are then anchored by _type, and two-letter anchors
	/// are accepted in either order. For example, on 1920×1080 the scale is 0.675, so
	/// (90,90,221,221) with "bl" gives x 60.75, width 149.175 and y 1080 − 60.75 − 149.175 =
	/// 870.075. An unknown type returns an empty rect at the origin.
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
			// Centred anchors subtract only half of the offset. Screen.width / 2 is integer
			// division, so a width of 1081 gives 540.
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
