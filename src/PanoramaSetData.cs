/*
 * Loads six cube-face images from local cache files as asset bundles and assigns them to the six
 * face slots of a material. Start finds the shared persistent component and the main1 container
 * named with its current_name_tracker, shows an empty progress bar, raises this camera's depth and
 * starts the loading coroutine. The coroutine takes file names from m1.w_s_obj and advances the
 * progress bar after each file; any load error shows an error and stops it. On success it sets the
 * textures, lowers the camera depth and clears the static splash flag that OnGUI reads to draw a
 * spinner.
 */
using UnityEngine;
using System.Collections;

public class PanoramaSetData : MonoBehaviour {
	public Material mat;
	GameObject persistobj;
	PersistentScript1 ps1;
	/// <summary>
	/// One slot per face, indexed 0 to 5; a slot stays null when its file name is blank, and the
	/// texture step skips it.
	/// </summary>
	WWW[] panoWWW = new WWW[6];
	Texture2D[] panoTexture = new Texture2D[6];
	public Texture2D back_img;
	public Texture2D Spinner;
	public GUISkin _GUISkine_1;
	ProgressBar prgBar;
	/// <summary>
	/// Static, so it is shared by every instance; OnGUI draws the spinner while it is true.
	/// </summary>
	public static bool splash = false;
	main1 m1;
	void Start() {
		persistobj = GameObject.Find("PersistentObject");
		ps1 = (PersistentScript1)persistobj.GetComponent("PersistentScript1");
		prgBar = GetComponent<ProgressBar>();
		prgBar.state = null;
		prgBar.ShowLoadProgressBar(6, 0);
		gameObject.GetComponent<Camera>().depth = 10f;
		m1 = GameObject.Find("Main1_Container_" + ps1.current_name_tracker).GetComponent<main1>();
		StartCoroutine( LoadAndRunPano() );
	}
	IEnumerator LoadAndRunPano() {

		int element = ps1.pctOrTxt;
		print("element: " + element);
		if (element != 9) {//for texte certaine urls doivent etre 0 - 5 dautre 1 - 6
			for (int k = 1;k<7;k++) {							
				// Names that are empty, a single space or null are skipped, leaving that slot
				// null.
				if (m1.w_s_obj[element][ps1.instantNumber][k] != string.Empty  && m1.w_s_obj[element][ps1.instantNumber][k]  != " " && m1.w_s_obj[element][ps1.instantNumber][k]  != null) {
					print("loading 6 pano images");
					// Windows paths begin with a drive letter, so the file URI needs a third
					// slash; absolute paths elsewhere already begin with one.
					if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
						// The name at index k (1 to 6) is stored in slot k-1, so both branches
						// fill the same 0 to 5 slots.
						panoWWW[k -1] = 
							new WWW("file:///" + Application.persistentDataPath +"/CacheJasonContent/" + m1.w_s_obj[element][ps1.instantNumber][k] + ps1.cacheExtention);
					}
					else{
						panoWWW[k -1] = 
							new WWW("file://" + Application.persistentDataPath +"/CacheJasonContent/" + m1.w_s_obj[element][ps1.instantNumber][k] + ps1.cacheExtention);	
					}
					// Suspends the coroutine until this file finishes loading, so the files load
					// one after another.
					yield return panoWWW[k -1];
					prgBar.ShowLoadProgressBar(6, k);
					// One failed file ends the whole coroutine before any texture is set, and the
					// camera keeps depth 10.
					if (panoWWW[k -1].error != null)
					{
						Debug.Log("main1: there is an error during load, try again");
						Debug.Log("panoWWW["+(k -1)+"].error" +panoWWW[k -1].error);
						gameObject.GetComponent<Camera>().depth = 10f;
						prgBar.ShowErrore3("pano");
						yield break;
					}
				}
			}
		}
		else{
			for (int k = 0;k<6;k++) {				
				if (m1.w_s_obj[element][ps1.instantNumber][k] != string.Empty  && m1.w_s_obj[element][ps1.instantNumber][k]  != " " && m1.w_s_obj[element][ps1.instantNumber][k]  != null) {
					print("loading 6 pano images");
					if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
						panoWWW[k] = 
							new WWW("file:///" + Application.persistentDataPath +"/CacheJasonContent/" + m1.w_s_obj[element][ps1.instantNumber][k] + ps1.cacheExtention);
					}
					else{
						panoWWW[k] = 
							new WWW("file://" + Application.persistentDataPath +"/CacheJasonContent/" + m1.w_s_obj[element][ps1.instantNumber][k] + ps1.cacheExtention);	
					}
					yield return panoWWW[k];
					prgBar.ShowLoadProgressBar(6, k);
					if (panoWWW[k].error != null)
					{
						Debug.Log("main1: there is an error during load, try again");
						Debug.Log("panoWWW["+ k +"].error" +panoWWW[k].error);
						gameObject.GetComponent<Camera>().depth = 10f;
						prgBar.ShowErrore3("pano");
						yield break;
					}
				}
			}
		}
		
		for(int i=0; i<6;i++) {
			if (panoWWW[i] == null) continue;
			Texture2D texTmp;
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
			{
				texTmp = new Texture2D( 512, 512, TextureFormat.ETC_RGB4, false );	
			}
			else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				texTmp = new Texture2D(512, 512, TextureFormat.PVRTC_RGBA4, false );				
			}
			// Instantiate copies the bundle's main asset, so the texture survives the bundle
			// unload below; the cast throws if that asset is not a Texture2D.
			texTmp= (Texture2D)Instantiate(panoWWW[i].assetBundle.mainAsset);
			
			// Uploads without recalculating mipmaps and makes the texture no longer readable,
			// which frees its CPU-side copy.
			texTmp.Apply(false, true);
			panoTexture[i]=texTmp;
			// Passing false unloads the bundle but keeps objects already loaded from it.
			panoWWW[i].assetBundle.Unload(false);
			panoWWW[i].Dispose();

		}
		// Slot 2 goes to the right face and slot 3 to the left, so the files are ordered front,
		// back, right, left, up, down; a skipped slot sets a null texture.
		mat.SetTexture("_FrontTex", panoTexture[0]);
		mat.SetTexture("_BackTex", panoTexture[1]);
		mat.SetTexture("_LeftTex", panoTexture[3]);
		mat.SetTexture("_RightTex", panoTexture[2]);
		mat.SetTexture("_UpTex", panoTexture[4]);
		mat.SetTexture("_DownTex", panoTexture[5]);
		// Cameras with higher depth now render after this one, so they are drawn over the
		// panorama.
		gameObject.GetComponent<Camera>().depth = -10f;		
		splash = false;
	}
	void Update() {
	}
	void OnGUI() {
		GUI.depth = 0;
		GUI.skin = _GUISkine_1;
		if (PanoramaSetData.splash) {
			// Save the current matrix
			var matrixBackup = GUI.matrix;
			// Rotate around center of the screen
			float angle = Time.frameCount * 4;
			Rect position = new Rect ((Screen.width / 2f) - (Spinner.width / 2f), (Screen.height / 2f) - (Spinner.height / 2f), Spinner.width, Spinner.height);
			GUIUtility.RotateAroundPivot (angle, position.center);
			GUI.DrawTexture (position, Spinner);
			
			// Restore
			GUI.matrix = matrixBackup;
		}
	}
	/// <summary>
	/// Scales a rectangle laid out for a 2048-wide portrait or 1536-high landscape screen, then
	/// anchors it by _type; an unknown _type returns a zero rect. Example: a 1024x2048 screen, rect
	/// (100,50,400,200) and "rb" give a factor of 0.5, hence w 200, h 100, x 50, y 25, placed at
	/// (774, 1923).
	/// </summary>
	public Rect ResizeGUI (Rect _rect, string _type) {    	
		Rect resultRect = new Rect (0, 0, 0, 0);
		float x_temp, y_temp, w_temp, h_temp=0f;
		
		// Portrait and square screens scale by width and landscape screens by height, so one
		// factor is applied to every field.
		if (Screen.width <= Screen.height) {           
			w_temp = (Screen.width * _rect.width) / 2048;
			h_temp = (Screen.width * _rect.height) /2048;
			x_temp = (Screen.width * _rect.x) / 2048;
			y_temp = (Screen.width * _rect.y) /2048;
		} else {
			w_temp = ((Screen.height * _rect.width) /1536f);
			h_temp = ((Screen.height * _rect.height) / 1536f );
			x_temp = ((Screen.height * _rect.x) /  1536f);
			y_temp = ((Screen.height *  _rect.y ) /  1536f);
		}
		if (_type == "lt" || _type == "tl") {
			resultRect = new Rect (0+ x_temp, 0 + y_temp, w_temp, h_temp);
			
		}
		else if (_type == "lb" || _type == "bl") {      
			resultRect =  new Rect (0+ x_temp,Screen.height - y_temp - h_temp, w_temp, h_temp);
		}
		else if (_type == "rt" || _type == "tr") {
			resultRect = new Rect(Screen.width- x_temp - w_temp,0+ y_temp, w_temp, h_temp);
		}
		else if (_type == "rb" || _type =="br") {        	         
			resultRect = new Rect((Screen.width - x_temp - w_temp), (Screen.height - y_temp - h_temp), w_temp, h_temp);
		}
		else if (_type == "cb" || _type =="bc") {
			// On a centred axis the offset is halved along with the size, so x moves the rect by
			// only half its scaled value.
			resultRect = new Rect((Screen.width /2) - x_temp/2 - w_temp/2,Screen.height - y_temp - h_temp, w_temp, h_temp);
		}else if (_type == "cc") {
			resultRect = new Rect((Screen.width /2) - x_temp/2 - w_temp/2,(Screen.height /2) - y_temp/2 - h_temp/2, w_temp, h_temp);
		}else if (_type == "ct" || _type == "tc") {
			resultRect = new Rect((Screen.width /2) - x_temp/2 - w_temp/2,0 + y_temp, w_temp, h_temp);
		}else if (_type == "lc" || _type == "cl") {
			resultRect = new Rect(0 + x_temp, (Screen.height/2) - y_temp/2 - h_temp/2, w_temp, h_temp);
		}
		else if (_type == "rc" || _type == "cr") {
			resultRect = new Rect(Screen.width - x_temp - w_temp, (Screen.height/2) - y_temp/2 - h_temp/2, w_temp, h_temp);
		}
		else if (_type == "free") {
			resultRect = new Rect(x_temp, y_temp, w_temp, h_temp);
		}
		return resultRect;
	}
}
