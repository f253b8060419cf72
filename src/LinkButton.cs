/*
 * Turns a tap on its own GameObject into an action picked by a numeric link type: either opening a
 * URL, or copying stored content into the PersistentScript1 on "PersistentObject" and loading
 * another scene asynchronously. SetParameter fills the content fields, and Start caches ps1, so
 * both must run before a tap that copies content. While a load runs, OnGUI draws a spinning
 * texture at screen centre. ResizeGUI maps a rectangle given in a reference layout onto the
 * current screen with an anchor code.
 */
using UnityEngine;

public class LinkButton : MonoBehaviour 
{
	/// <summary>
	/// Cast to int when a tap is handled, so a fractional value such as 2.9 selects case 2.
	/// </summary>
	private float link_type;
	private string link_url;
	public int instantNumber;
	public int pctOrTxt;
	private float scale;
	private GameObject gmobj;
	public string org_model_3d_name;
	public Texture2D model_3d_texture;
	private Texture2D[] pano_img = new Texture2D[6];
	private float[] vr_color = new float[4];
	private float zoom;
	/// <summary>
	/// Set from the length of x_point alone; the other point arrays are passed on as they are.
	/// </summary>
	private int point_number;
	private float[] x_point;
	private float[] y_point;
	private string[] point_title;
	private string[] point_icon;
	public Texture2D Spinner;
	/// <summary>
	/// Set true when a scene load starts and not cleared in this class, so the spinner keeps
	/// drawing until this object goes away.
	/// </summary>
	private bool splash;
	private bool rotating = true;
	public GameObject persistentObject;
	public PersistentScript1 ps1;
	
	// Use this for initialization
	void Start () 
	{
		Spinner = (Texture2D)Resources.Load("Images/spinner_2");

		EasyTouch.SetStationnaryTolerance(0);
		EasyTouch.SetEnableAutoSelect(true);

		persistentObject = GameObject.Find("PersistentObject");
		// GameObject.Find returns null if no object of that name exists, and the GetComponent call
		// would then throw.
		ps1 = (PersistentScript1)persistentObject.GetComponent("PersistentScript1");
	}
	
	// Update is called once per frame
	void Update () 
	{

	}


	public void SetParameter(
		float _link_type,
		string _link_url,
		Texture2D[] _pano_img,
		float _scale,
		GameObject _gmobj,
		float[] _vr_color,
		float _zoom,
		float[] _x_point,
		float[] _y_point,
		string[] _point_title,
		string[] _point_icon
		)
	{
		link_type = _link_type;
		link_url = _link_url;
		pano_img = _pano_img;
		scale = _scale;
		gmobj = _gmobj;
		vr_color = _vr_color;
		zoom = _zoom;
		// _x_point must be non-null, because its Length is read here.
		point_number = _x_point.Length;
		x_point = _x_point;
		y_point = _y_point;
		point_title = _point_title;
		point_icon = _point_icon;
	}


	void OnEnable()
	{
		//Subscribe the events
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		// Subscribing here and removing in OnDisable and OnDestroy stops the static EasyTouch
		// events from calling this component while it is disabled or after it is destroyed;
		// removing a handler twice has no effect.
		EasyTouch.On_TouchUp += On_TouchUp;

	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		// Unsubscribe the events
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	public void On_TouchStart (Gesture gesture)
	{
		print(" 77777777777777777777777 in touch start  "+ gesture.pickObject);
       	// Every LinkButton hears the same static events, so only the button whose own object was
       	// picked acts.
       	if(gesture.pickObject == gameObject)
       	{
			print(" 77777777777777777777777 %%%%%%%%%%%%%%%%");

	        switch((int)link_type)
	        {
	        	case 0:
	        		print(link_url);
					Application.OpenURL(link_url);
	        	break;

	        	case 1:
	        		// Keeps the shared object alive through the scene load so the next scene can
	        		// read the fields copied into ps1.
	        		DontDestroyOnLoad(GameObject.Find("PersistentObject"));
	        		
	        		ps1.pano_img = pano_img;
	        		ps1.instantNumber = instantNumber;
	        		ps1.pctOrTxt = pctOrTxt;

	        		splash = true;
	        		Application.LoadLevelAsync("panorama");
	        	break;

	        	case 2:
	        	case 3:
	        		DontDestroyOnLoad(GameObject.Find("PersistentObject"));

	        		ps1.org_model_3d_name = org_model_3d_name;
	        		ps1.model_3d_texture = model_3d_texture;
	        		ps1.pano_img = pano_img;
	        		ps1.vr_color = vr_color;

	        		splash = true;
	        		Application.LoadLevelAsync("rotate");
	        	break;

	        	case 4:
	        	// Types 4 and 5 do nothing, and so does any value with no case.
	        	case 5:
	        	break;

	        	case 6:
	        		DontDestroyOnLoad(GameObject.Find("PersistentObject"));

	        		ps1.zoom = zoom;
					ps1.point_number = point_number;
					ps1.x_point = x_point;
					ps1.y_point = y_point;
					ps1.point_title = point_title;
					ps1.point_icon = point_icon;

	        		splash = true;
	        		Application.LoadLevelAsync("Map");
	        	break;
	        }
        }
	}

	public void On_TouchDown (Gesture gesture)
	{
       
	}

	public void On_TouchUp (Gesture gesture)
	{
       
	}

	void OnGUI()
	{
		if(splash)
		{
			// Save the current matrix.
			var m = GUI.matrix;
			// Angle in degrees grows by 4 per frame, so at 60 fps the spinner turns 240 degrees
			// per second.
			var rotation = Time.frameCount * 4;
			var pos = new Rect((Screen.width/2f) - (Spinner.width/2f), (Screen.height/2f) - (Spinner.height/2f), Spinner.width, Spinner.height);
			// Rotate around the pivot with the angle rotation.
			GUIUtility.RotateAroundPivot (rotation, pos.center);
			// Draw the icon in the rotated position.
			GUI.DrawTexture(pos, Spinner);
			// Undo the rotation.
			GUI.matrix = m;
		}

	}


	/// <summary>
	/// Scales by the shorter screen side, using 1280 units of width in portrait and 800 units of
	/// height in landscape; on a 720x1280 screen a width of 100 becomes 720*100/1280 = 56.25.
	/// </summary>
	public Rect ResizeGUI(Rect _rect, string _type)
	{
		float FilWidth;
		float FilHeight;
		float FilX;
		float FilY;

		Rect FinalPos = new Rect(0,0,0,0);

		if(Screen.width <= Screen.height)
		{
			FilWidth = Screen.width * _rect.width/1280;
			FilHeight = Screen.width * _rect.height/1280;
			FilX = Screen.width * _rect.x/1280;
			FilY = Screen.width * _rect.y/1280;
		}
		else
		{
			FilWidth = Screen.height * _rect.width/800;
			FilHeight = Screen.height * _rect.height/800;
			FilX = Screen.height * _rect.x/800;
			FilY = Screen.height * _rect.y/800;
		}

		// Anchor codes accept their two letters in either order; an unknown code returns an
		// all-zero Rect.
		if(_type == "lt" || _type == "tl")
		{
			FinalPos = new Rect(0+FilX, 0+FilY, FilWidth, FilHeight);		
		}
		else if(_type == "lb" || _type == "bl")
		{
			FinalPos = new Rect(0+FilX, Screen.height-FilY-FilHeight, FilWidth, FilHeight);	
		}
		else if(_type == "rt" || _type == "tr")
		{
			FinalPos = new Rect(Screen.width-FilX-FilWidth, 0+FilY, FilWidth, FilHeight);
		}
		else if(_type == "rb" || _type == "br")
		{
			FinalPos = new Rect(Screen.width-FilX-FilWidth, Screen.height-FilY-FilHeight, FilWidth, FilHeight);
		}
		else if(_type == "cb" || _type == "bc")
		{
			// Centred anchors subtract only half the scaled offset: with a screen width of 720,
			// FilX 40 and FilWidth 100, x = 360 - 20 - 50 = 290.
			FinalPos = new Rect((Screen.width/2)-(FilX/2) - (FilWidth/2), Screen.height-FilY-FilHeight, FilWidth, FilHeight);
		}
		else if(_type == "cc")
		{
			FinalPos = new Rect((Screen.width/2)-(FilX/2) - (FilWidth/2), (Screen.height/2)-(FilY/2) - (FilHeight/2), FilWidth, FilHeight);
		}
		else if(_type == "ct" || _type == "tc")
		{
			FinalPos = new Rect((Screen.width/2)-(FilX/2) - (FilWidth/2), 0 + FilY, FilWidth, FilHeight);
		}
		else if(_type == "lc" || _type == "cl")
		{
			FinalPos = new Rect(0 + FilX, (Screen.height/2)-(FilY/2) - (FilHeight/2), FilWidth, FilHeight);	
		}
		else if(_type == "rc" || _type == "cr")
		{
			FinalPos = new Rect(Screen.width-FilX-FilWidth, (Screen.height/2)-(FilY/2) - (FilHeight/2), FilWidth, FilHeight);
		}
		else if(_type == "free")
		{
			// Same result as "lt": the scaled rectangle measured from the top-left corner.
			FinalPos = new Rect(FilX, FilY, FilWidth, FilHeight);
		}


		return FinalPos;
	}


}
