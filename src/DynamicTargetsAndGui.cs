/*
 * Makes sure a cache folder exists at start. While DataSetIsCloud is true, it draws a top toolbar
 * whose refresh button empties the in-memory caches held by the PersistentScript1 on
 * PersistentObject and destroys parent_cube and every main1 object. ResizeGUI turns design-space
 * rectangles into screen rectangles anchored to an edge or the centre.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using ESRI.ArcGIS.Client.Projection;
public class DynamicTargetsAndGui : MonoBehaviour
{
	public Texture2D bg_1;
	public Texture2D left_text;
	public Texture2D right_text;
	public Texture2D refresh_icon;
	public Texture2D back_icon;
	public GUIStyle _style_1;

	bool DataSetIsCloud = false;
	PersistentScript1 ps1;

	bool message_1_flag = false;
	bool mChipsObjectCreated = true;


	void Update()			// this method is called by Unity every frame
	{
	}


	void Start ()
	{
		// The scene needs a PersistentObject carrying PersistentScript1, or this line throws and
		// the refresh button has no ps1.
		ps1 = GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ();

		DataSetIsCloud = false;
		
		// create data folder:
		// The folder is created only when absent, so later launches reuse it.
		string cacheFolder = Path.Combine (Application.persistentDataPath, "CacheJasonContent");
		if (!Directory.Exists (cacheFolder)) {
			Directory.CreateDirectory (cacheFolder);
		}
	} // End of Start


	void OnGUI()
	{
		if (DataSetIsCloud == true) {
			GUI.DrawTexture (ResizeGUI (new Rect (0, 0, 5000, 90), "ct"), bg_1);		
			GUI.DrawTexture (ResizeGUI (new Rect (25, 0, 478, 90), "rt"), right_text);
			GUI.DrawTexture (ResizeGUI (new Rect (150, 0, 291, 90), "lt"), left_text);
			GUI.DrawTexture (ResizeGUI (new Rect (25, 0, 94, 90), "lt"), refresh_icon);
			// Refresh button
			if (GUI.Button (ResizeGUI (new Rect (0, 0, 119, 90), "lt"), "", _style_1)) {
				ps1.jsonInRamDic.Clear ();
				ps1.main1ContainerInRamDic.Clear ();
				ps1.current_name_tracker = null;
	
				main1[] allmain1s = FindObjectsOfType<main1>();
				UnityEngine.Object.Destroy (GameObject.Find ("parent_cube"));
				foreach (main1 go in allmain1s)
				{
					UnityEngine.Object.Destroy(go.gameObject );
				}
			}
		}
	}

	/// <summary>
	/// Rects are given in a reference layout scaled by Screen.width/2048 in portrait or
	/// Screen.height/1536 in landscape. On a 1024x768 screen the scale is 0.5, so (25,0,478,90)
	/// with "rt" gives width 239, height 45 and x = 1024 - 12.5 - 239 = 772.5.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect,string _type)
	{
		float FinalX = 0.0f;
		float FinalY = 0.0f;
		float FinalWidth = 0.0f;
		float FinalHeight = 0.0f;

		Rect FinlaRect = new Rect (0, 0, 0, 0);

		if (Screen.width <= Screen.height)
		{
			FinalWidth = Screen.width * _rect.width  / 2048.0f;
			FinalHeight = Screen.width * _rect.height / 2048.0f;
			FinalX = Screen.width * _rect.x  / 2048.0f;
			FinalY = Screen.width * _rect.y  / 2048.0f;
		}
		else 
		{
			FinalWidth = Screen.height * _rect.width  / 1536.0f;
			FinalHeight = Screen.height * _rect.height / 1536.0f;
			FinalX = Screen.height * _rect.x  / 1536.0f;
			FinalY = Screen.height * _rect.y  / 1536.0f;
		}

		// An edge anchor measures the offset from that edge. A centred axis subtracts only half
		// the offset, and free uses the scaled values as they are. Any other code returns a zero
		// rect.
		if (_type == "lt" || _type == "tl") 
		{
			FinlaRect = new Rect (0 + FinalX, 0 + FinalY, FinalWidth,  FinalHeight);
		}
		else if(_type=="lb" ||_type=="bl")
		{
			FinlaRect=new Rect(0 + FinalX,Screen.height-FinalY-FinalHeight,FinalWidth,FinalHeight);
		}
		else if(_type=="rt" ||_type=="tr")
		{
			FinlaRect=new Rect(Screen.width-FinalX-FinalWidth,0 + FinalY,FinalWidth,FinalHeight);
		}
		else if(_type=="rb" ||_type=="br")
		{
			FinlaRect=new Rect(Screen.width-FinalX-FinalWidth,Screen.height - FinalY-FinalHeight,FinalWidth,FinalHeight);
		}
		else if(_type=="cb" ||_type=="bc")
		{
			FinlaRect=new Rect(Screen.width/2 - FinalX/2 - FinalWidth/2 ,Screen.height-FinalY-FinalHeight,FinalWidth,FinalHeight);
		}
		else if(_type=="cc")
		{
			FinlaRect=new Rect(Screen.width/2 - FinalX/2 - FinalWidth/2,Screen.height/2 - FinalY/2 - FinalHeight/2,FinalWidth,FinalHeight);
		}
		else if(_type=="ct" ||_type=="tc")
		{
			FinlaRect=new Rect(Screen.width/2 - FinalX/2 - FinalWidth/2,0 + FinalY,FinalWidth,FinalHeight);
		}
		else if(_type=="lc" ||_type=="cl")
		{
			FinlaRect=new Rect(0 + FinalX,Screen.height/2-FinalY/2-FinalHeight/2,FinalWidth,FinalHeight);
		}
		else if(_type=="rc" ||_type=="cr")
		{
			FinlaRect=new Rect(Screen.width-FinalX-FinalWidth,Screen.height/2-FinalY/2-FinalHeight/2,FinalWidth,FinalHeight);
		}
		else if(_type=="free")
		{
			FinlaRect=new Rect(FinalX,FinalY,FinalWidth,FinalHeight);
		}
		return FinlaRect;
	}
} // End of DynamicTargets and Scripts
