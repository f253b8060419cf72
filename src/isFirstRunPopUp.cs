/*
 * Shows a full-screen intro while Interface_1.is_first_run is true. When its OK button is pressed,
 * it writes default settings and starts the dataset list download. ResizeGUI maps rectangles laid
 * out for a 2560x1600 reference onto the current screen.
 */
using UnityEngine;
using System.IO;

public class isFirstRunPopUp : MonoBehaviour {

	Interface_1 intr_1;
	PersistentScript1 ps1;
	public Texture2D background;
	public Texture2D intro;
	void Start () {
		intr_1 = Object.FindObjectOfType<Interface_1>();
		ps1 = Object.FindObjectOfType<PersistentScript1>();
	}
	
	void OnGUI () {
		
		if(intr_1.is_first_run)
		{
			GetComponent<Camera>().depth = -10;
			// Drawn in front of other GUI, then depth is restored to 0 after the button.
			GUI.depth = -5;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), background);
			GUI.DrawTexture(ResizeGUI(new Rect (0, 0, 2560, 1600), "cc"), intro);
			
			// The button has no label and sits over the intro art. Pressing it ends the intro,
			// writes 300 and false as the two lines of ARCLoudData.txt and starts loading dataset
			// list 0.
			if(GUI.Button(ResizeGUI(new Rect (1760, -300, 350, 350), "cc"), string.Empty))//OK
			{
				intr_1.is_first_run = false;
				StartCoroutine(intr_1.diactiveFocusHelp());
				FileStream fs = new FileStream (Application.persistentDataPath+"/ARCLoudData.txt",FileMode.Create);
				StreamWriter sw = new StreamWriter(fs);
				sw.WriteLine("300");
				sw.WriteLine("false");
				sw.Close();
				main1.Max_Cache_Size = 307200;//300*1024
				
				print("### here");
				StartCoroutine(ps1.LoadDownloadDatasetList(0));
				
				
			}
			GUI.depth = 0;
		}
	}
	
	public static Rect ResizeGUI (Rect _rect, string _type)
	{
		float _x, _y, _width, _height;
		
		Rect _newRect = new Rect (0f, 0f, 0f, 0f);
		
		// Portrait or square screens scale by width/2560, others by height/1600. On 1280x800 the
		// scale is 0.5, so (1760,-300,350,350) with cc gives size 175, x 640-440-87.5 = 112.5 and
		// y 400+75-87.5 = 387.5.
		if (Screen.width <= Screen.height)
		{
			_width = (Screen.width * _rect.width) / 2560;
			_height = (Screen.width * _rect.height) / 2560;
			_x = (Screen.width * _rect.x) / 2560;
			_y = (Screen.width * _rect.y) / 2560;
		}
		else
		{
			_width = (Screen.height * _rect.width) / 1600;
			_height = (Screen.height * _rect.height) / 1600;		
			_x = (Screen.height * _rect.x) / 1600;
			_y = (Screen.height * _rect.y) / 1600;
		}
		
		// Center anchors halve the scaled offset before subtracting half the size; an unknown
		// anchor string falls through to an empty rect.
		if (_type == "lt" || _type == "tl")
		{
			return new Rect (0 + _x, 0 + _y, _width, _height);
		}
		else if (_type == "lb" || _type == "bl")
		{
			return new Rect (0 + _x, Screen.height - _y - _height, _width, _height);
		}
		else if (_type == "rt" || _type == "tr")
		{
			return new Rect (Screen.width - _x - _width, 0 + _y, _width, _height);
		}
		else if (_type == "rb" || _type == "br")
		{
			return new Rect (Screen.width - _x - _width, Screen.height - _y - _height, _width, _height);
		}
		else if (_type == "cb" || _type == "bc")
		{
			return new Rect (Screen.width / 2 - _x / 2 - _width / 2, Screen.height - _y - _height, _width, _height);								
		}
		else if (_type == "cc")
		{
			return new Rect (Screen.width / 2 - _x / 2 - _width / 2, Screen.height / 2 - _y / 2 - _height / 2, _width, _height);		
		}
		else if (_type == "ct" || _type == "tc")
		{
			return new Rect (Screen.width / 2 - _x / 2 - _width / 2, 0 + _y, _width, _height);		
		}
		else if (_type == "lc" || _type == "cl")
		{
			return new Rect (0 + _x, Screen.height / 2 - _y / 2 - _height / 2, _width, _height);		
		}
		else if (_type == "rc" || _type == "cr")
		{
			return new Rect (Screen.width - _x - _width, Screen.height / 2 - _y / 2 - _height / 2, _width, _height);		
		}
		else if (_type == "free")
		{
			return new Rect (_x, _y, _width, _height);		
		}
		
		return _newRect;

	}
}
