/*
 * Builds an AR panel: an instantiated WebViewTexture prefab that shows the URL in s[9], plus a
 * small button object that carries the same URL, both parented under MAIN_PARENT. The constructor
 * copies the packed parameter arrays and converts some values in place. It then places and layers
 * both objects, configures the EasyWebViewCtrl, and calls tween_1 and tween_2, so the entry and
 * exit animations are both scheduled at creation. The exit animations report back through
 * MovingFinished, which destroys the web view. TranslateEase maps the string settings to iTween
 * ease types, and CreatMesh builds a rounded-rectangle fan mesh from the panel size.
 */
using UnityEngine;
using System.Collections.Generic;

public class Html5ARBox
{
	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	/// <summary>
	/// Layer index, one above the _z passed in. It sets the render queue of both objects and the
	/// collider depth of the button.
	/// </summary>
	int z;
	public GameObject MAIN_PARENT;
	public GameObject middle_parent1;
	MeshRenderer meshRendererComponent;
	GameObject myBackGroundTextObject;
	
	/// <summary>
	/// The constructor indexes these lists directly, so s needs at least 10 entries, texture at
	/// least 6 and f at least 21. With fewer, the indexing throws ArgumentOutOfRangeException.
	/// </summary>
	List<string> s = new List<string>();
	List<Texture2D> texture = new List<Texture2D>();
	/// <summary>
	/// Roles of f as used below: f[2] and f[3] are the size, f[4] and f[5] the start position, f[6]
	/// and f[7] the entry target, f[8] and f[9] the exit target, f[11] to f[16] on/off flags, and
	/// f[17] to f[20] the timings.
	/// </summary>
	List<float> f = new List<float>();
	List<int> iii = new List<int>();
	
	GameObject fullWebButton;
	
	Object web_view_prefab_resource;
	GameObject web_view_prefab;
	
	public Html5ARBox(int _num , float _X , float _Y , float _Z , float _W , float _H , int _z , Texture2D[] _texture , float[] _f , string[] _s , int[] _i , GameObject _parent)
	{
		this.num = _num;
		this.X = _X;
		this.Y = _Y;
		this.Z = _Z;
		this.W = _W;
		this.H = _H;
		this.z = _z+1;
		// AddRange copies the values, so the in-place changes to f below do not touch the caller's
		// float array.
		s.AddRange(_s);
		texture.AddRange(_texture);
		f.AddRange(_f);
		iii.AddRange(_i);
		MAIN_PARENT = _parent;
		
		// s[5] and s[6] hold comma-separated numbers. TryParse leaves 0 in any slot whose text
		// does not parse, so "1,x,3" yields 1, 0, 3.
		string[] s_x_point_map = s[5].Split (new char[]{','});
		string[] s_y_point_map = s[6].Split (new char[]{','});
		float[] x_point_map = new float[s_x_point_map.Length];
		float[] y_point_map = new float[s_y_point_map.Length];
		for (int i = 0 ; i < s_x_point_map.Length ; ++i)
		{
			float.TryParse(s_x_point_map[i], out x_point_map[i]);
			
		}
		for (int i = 0 ; i < s_y_point_map.Length ; ++i)
		{
			float.TryParse(s_y_point_map[i], out y_point_map[i]);
			
		}
		// s[7] and s[8] are split the same way but kept as strings.
		string[] point_icon_map = s[7].Split (new char[]{','});
		string[] point_title_map = s[8].Split (new char[]{','});
		
		// The first six textures are taken in order.
		Texture2D[] pano_img = new Texture2D[6];
		for (int i = 0 ; i < 6 ; ++i)
		{
			pano_img[i] = texture[i];
		}
		
		// different source to work on position ...
		f[5] = f[5] * -1f;
		// Together with f[5] on the line above, the start y, the entry target y (f[7]) and the
		// exit target y (f[9]) are negated. Every y used by the positions and tweens below is
		// therefore the flipped value.
		f[7] = f[7] * -1f;
		f[9] = f[9] * -1f;
		
		// Timings arrive in milliseconds and are turned into seconds for iTween.
		f[17] = f[17] / 1000f;
		f[18] = f[18] / 1000f;
		f[19] = f[19] / 1000f;
		f[20] = f[20] / 1000f;
		// f[19] becomes the exit delay counted from creation, because both phases are scheduled at
		// once. With f[17]=500, f[18]=1000 and f[19]=2000, the exit starts at 0.5+1+2 = 3.5 s,
		// which is 2 s after the entry finishes.
		f[19] = f[19]+f[17]+f[18];
		
		// start source for creat html box
		web_view_prefab_resource = Resources.Load ("Prefab/WebViewTexture");
		// Instantiated at the origin; the real position is set after reparenting, in MAIN_PARENT's
		// local space.
		web_view_prefab = (GameObject)Object.Instantiate(web_view_prefab_resource, new Vector3(0,0,0), Quaternion.identity);
		
		
		fullWebButton = new GameObject("Html5_ar_box"+num+"_fullWebButton");
		// The lines below expect the object to have a BoxCollider and a Renderer after
		// BuildSprite35.
		fullWebButton.AddComponent<Sprite35>().BuildSprite35();
		// The button is a third of the panel width, with a 4.314 width-to-height ratio.
		float _size = 3;
		// With _z=0, z=1, so the collider depth is 1*0.02+0.2 = 0.22.
		fullWebButton.GetComponent<BoxCollider>().size = new Vector3 ( 1.5f , 1.5f , (z*0.02f)+0.2f);
	    fullWebButton.transform.parent = MAIN_PARENT.transform;
		
		fullWebButton.GetComponent<Renderer>().material.mainTexture = Resources.Load("Images/fullScreenWeb") as Texture2D;
		// With z=1 the queue is 4002, the same value the web view gets below.
		fullWebButton.GetComponent<Renderer>().material.renderQueue = 4000+(z*2);
		
		

		// Example with f[2]=3: the button is 1 wide and 1/4.314 ≈ 0.232 high. Its x is
		// X+f[4]+1.5-0.5, which puts its right edge 1.5 to the right of X+f[4]. Its top edge lies
		// at Y+f[5]-f[3]/2.
		fullWebButton.transform.localPosition = new Vector3(X+f[4]+(f[2]/2)-(f[2]/_size/2), Y+f[5]-(f[3]/2)-((f[2]/_size/4.314f)/2), Z);
		fullWebButton.transform.localScale = new Vector3(f[2]/_size, (f[2]/_size/4.314f), 1);
		
		
		
		// The touch handler gets the same URL as the web view.
		fullWebButton.AddComponent<FullWebButtonTouched>().url = s[9];
		
		web_view_prefab.name = "Html5_ar_box_"+num;
	    web_view_prefab.transform.parent = MAIN_PARENT.transform;
		
		
		
		
		// The panel is f[2] by f[3] and sits at (f[4], f[5]), with f[5] already negated.
		web_view_prefab.transform.localScale = new Vector3(f[2], f[3], 1f);
		
		web_view_prefab.transform.localPosition = new Vector3(f[4], f[5], _Z);
		web_view_prefab.GetComponent<Renderer>().material.renderQueue = 4000+(z*2);
		Color color1 = web_view_prefab.GetComponent<Renderer>().material.color;
		// Both materials start fully opaque unless the check below turns them transparent.
		web_view_prefab.GetComponent<Renderer>().material.color = new Color (color1.r,color1.g,color1.b , 1.0f);
		Color color2 = fullWebButton.GetComponent<Renderer>().material.color;
		fullWebButton.GetComponent<Renderer>().material.color = new Color (color2.r,color2.g,color2.b , 1.0f);
		
		// A flag counts as set only when it lies strictly between 0.5 and 1.5, so 1 means on and 0
		// or 2 mean off. If the entry phase (f[11]) and its fade (f[15]) are both on, both objects
		// start invisible so tween_1 can fade them up to 1.
		if( f[11] > 0.5 && f[11] < 1.5 && f[15] > 0.5 && f[15] < 1.5 )
	    {
			web_view_prefab.GetComponent<Renderer>().material.color = new Color (color1.r,color1.g,color1.b , 0f);
			fullWebButton.GetComponent<Renderer>().material.color = new Color (color2.r,color2.g,color2.b , 0f);
		}
		
		EasyWebViewCtrl wv = web_view_prefab.GetComponent<EasyWebViewCtrl>();
		wv.m_strUrl = s[9];
		wv.m_iWidth = 1200;
		// The page keeps the panel's aspect ratio at a fixed width of 1200. For f[2]=4 and f[3]=3
		// the height is 900, and the int cast truncates any fraction.
		wv.m_iHeight = (int)(1200*f[3]/f[2]);
		
		wv.m_ScaleValue = EasyWebViewCtrl.MEDIA_SCALE.SCALE_X_TO_Y;
		wv.m_bFirst = false;
		tween_1();
		tween_2();
		
	}
	
	/// <summary>
	/// Entry phase, gated by f[11]. Flag f[13] moves only the web view, in local space, to (f[6],
	/// f[7]); the button does not move. Flag f[15] fades both objects to alpha 1. All entry tweens
	/// use delay f[17] and duration f[18].
	/// </summary>
	public void tween_1()
	{
		if( f[11] > 0.5 && f[11] < 1.5 )
	    {
			if( f[13] > 0.5 && f[13] < 1.5 )
		    {
				iTween.MoveTo(web_view_prefab, iTween.Hash("islocal" , true , "x", f[6], "y", f[7], "delay", f[17], "time", f[18], "easetype" , TranslateEase(s[0])));
			}
			
			if( f[15] > 0.5 && f[15] < 1.5 )
		    {
				iTween.FadeTo(web_view_prefab, iTween.Hash("alpha", 1, "delay", f[17], "time", f[18], "easetype" , TranslateEase(s[0])));
				iTween.FadeTo(fullWebButton, iTween.Hash("alpha", 1, "delay", f[17], "time", f[18], "easetype" , TranslateEase(s[1])));
			}
		}
		
	}
	
	/// <summary>
	/// Exit phase, gated by f[12]. Flag f[14] moves the web view to (f[8], f[9]), and flag f[16]
	/// fades both objects to 0. All exit tweens use delay f[19], which includes the entry time, and
	/// duration f[20].
	/// </summary>
	public void tween_2()
	{
		
		if( f[12] > 0.5 && f[12] < 1.5 )
	    {
			// The component is attached whenever f[12] is on, before either exit tween starts. All
			// three exit tweens name web_view_prefab as their oncomplete target, so MovingFinished
			// can be reached once for each tween that finishes.
			web_view_prefab.AddComponent<MovingFinishedTarget>().movingFinished = MovingFinished;
			if( f[14] > 0.5 && f[14] < 1.5 )
		    {
				iTween.MoveTo(web_view_prefab, iTween.Hash("islocal" , true , "x", f[8], "y", f[9], "delay", f[19], "time", f[20], "easetype" , TranslateEase(s[1]), "oncomplete", "MovingFinished", "oncompletetarget", web_view_prefab));
			}
			
			if( f[16] > 0.5 && f[16] < 1.5 )
		    {
				iTween.FadeTo(web_view_prefab, iTween.Hash("alpha", 0, "delay", f[19], "time", f[20], "easetype" , TranslateEase(s[1]), "oncomplete", "MovingFinished", "oncompletetarget", web_view_prefab));
				iTween.FadeTo(fullWebButton, iTween.Hash("alpha", 0, "delay", f[19], "time", f[20], "easetype" , TranslateEase(s[2]), "oncomplete", "MovingFinished", "oncompletetarget", web_view_prefab));
			}
		}
		
	}
	
	/// <summary>
	/// Destroys only the web view; fullWebButton stays under MAIN_PARENT.
	/// </summary>
	public void MovingFinished()
	{
		Debug.Log("MovingFinished");
		UnityEngine.Object.Destroy(web_view_prefab);
	}
	
	
	/// <summary>
	/// Matching is exact and case-sensitive against iTween's names. Any other string falls back to
	/// easeInOutQuad. s[0] feeds the entry move and web view fade, s[1] the entry button fade and
	/// the exit web view tweens, and s[2] the exit button fade.
	/// </summary>
	private iTween.EaseType TranslateEase(string str_ease)
	{
		iTween.EaseType easeTypeT = iTween.EaseType.easeInOutQuad;
		
		switch(str_ease)
		{
			case "easeInBack":
				return iTween.EaseType.easeInBack;
			case "easeInBounce":
				return iTween.EaseType.easeInBounce;
			case "easeInCirc":
				return iTween.EaseType.easeInCirc;
			case "easeInCubic":
				return iTween.EaseType.easeInCubic;
			case "easeInElastic":
				return iTween.EaseType.easeInElastic;
			case "easeInExpo":
				return iTween.EaseType.easeInExpo;
			case "easeInOutBack":
				return iTween.EaseType.easeInOutBack;
			case "easeInOutBounce":
				return iTween.EaseType.easeInOutBounce;
			case "easeInOutCirc":
				return iTween.EaseType.easeInOutCirc;
			case "easeInOutCubic":
				return iTween.EaseType.easeInOutCubic;
			case "easeInOutElastic":
				return iTween.EaseType.easeInOutElastic;
			case "easeInOutExpo":
				return iTween.EaseType.easeInOutExpo;
			case "easeInOutQuad":
				return iTween.EaseType.easeInOutQuad;
			case "easeInOutQuart":
				return iTween.EaseType.easeInOutQuart;
			case "easeInOutQuint":
				return iTween.EaseType.easeInOutQuint;
			case "easeInOutSine":
				return iTween.EaseType.easeInOutSine;
			case "easeInQuad":
				return iTween.EaseType.easeInQuad;
			case "easeInQuart":
				return iTween.EaseType.easeInQuart;
			case "easeInQuint":
				return iTween.EaseType.easeInQuint;
			case "easeInSine":
				return iTween.EaseType.easeInSine;
			case "easeOutBack":
				return iTween.EaseType.easeOutBack;
			case "easeOutBounce":
				return iTween.EaseType.easeOutBounce;
			case "easeOutCirc":
				return iTween.EaseType.easeOutCirc;
			case "easeOutCubic":
				return iTween.EaseType.easeOutCubic;
			case "easeOutElastic":
				return iTween.EaseType.easeOutElastic;
			case "easeOutExpo":
				return iTween.EaseType.easeOutExpo;
			case "easeOutQuad":
				return iTween.EaseType.easeOutQuad;
			case "easeOutQuart":
				return iTween.EaseType.easeOutQuart;
			case "easeOutQuint":
				return iTween.EaseType.easeOutQuint;
			case "easeOutSine":
				return iTween.EaseType.easeOutSine;
			case "linear":
				return iTween.EaseType.linear;
			case "punch":
				return iTween.EaseType.punch;
			case "spring":
				return iTween.EaseType.spring;
		}
		
		return easeTypeT;
	}
	
	
	// additional source
	public void CreatMesh()
	{
		Vector3 mm1 = new Vector3(0,0,0);
		Vector3 mm2 = new Vector3(2,-1,0);
		Vector3 cc1 = new Vector3(-2,-1,0);
		Vector3 cc2 = new Vector3(-2,1,0);
		Vector3 cc3 = new Vector3(2,1,0);
		Vector3 cc4 = new Vector3(0,0,0);
		
		float half_width = f[2]/2;
		float half_height = f[3]/2;
		float radius = 0;

        float x2, y2;
		float counter = 30f;
		List<Vector3> _vectorList = new List<Vector3>();

		
		// The radius is capped at the smaller half extent so opposite arcs cannot overlap. For
		// f[2]=4 and f[3]=2 the half sizes are 2 and 1, so the radius is at most 1.
		if(half_width < half_height)
		{
	      if(radius > half_width) 
			  radius = half_width;
		}
		else
		{
	      if(radius > half_height)
			  radius = half_height;	
		}
		_vectorList.Add(cc4);

        _vectorList.Add(new Vector3(half_width, (-1f) * (half_height - radius), 0));

        float angle = 0;
        // Each corner steps by 1.57/30 radians, giving about 30 points across a quarter turn.
        while (angle < 1.57f)
        {
          y2 = radius * Mathf.Sin(angle);
          x2 = radius * Mathf.Cos(angle);

          _vectorList.Add(new Vector3((half_width - radius) + x2, (half_height - radius) + y2, 0));

          angle = angle + (1.57f / counter);
        }

        _vectorList.Add(new Vector3(half_width - radius, half_height, 0));

        // The descending loops walk their arc backwards so that the points stay in outline order.
        angle = 1.57f;
        while (angle > 0f)
        {
          y2 = radius * Mathf.Sin(angle);
          x2 = radius * Mathf.Cos(angle);

          _vectorList.Add(new Vector3((-1f) * (half_width - radius) - x2, (half_height - radius) + y2, 0));

          angle = angle - (1.57f / counter);
        }

        _vectorList.Add(new Vector3((-1f) * (half_width), half_height - radius, 0));

        angle = 0;
        while (angle < 1.57f)
        {
          y2 = radius * Mathf.Sin(angle);
          x2 = radius * Mathf.Cos(angle);

          _vectorList.Add(new Vector3((-1f) * (half_width - radius) - x2, (-1f) * (half_height - radius) - y2, 0));

          angle = angle + (1.57f / counter);
        }

        _vectorList.Add(new Vector3((-1f) * (half_width - radius), (-1f) * (half_height), 0));

        angle = 1.57f;
        while (angle > 0f)
        {
          y2 = radius * Mathf.Sin(angle);
          x2 = radius * Mathf.Cos(angle);

          _vectorList.Add(new Vector3((half_width - radius) + x2, (-1f) * (half_height - radius) - y2, 0));

          angle = angle - (1.57f / counter);
        }

        for (int  i = 0; i < _vectorList.Count ; i++)
        {
          // Vertices are assigned before triangles because Unity rejects triangle indices beyond
          // the current vertex count.
          myBackGroundTextObject.GetComponent<MeshFilter>().mesh.vertices = _vectorList.ToArray();
        }
        
		List<int>  _triangles = new List<int>();

        // Each triangle (i, 0, i+1) joins two neighbouring outline points to the centre. The extra
        // triangle after the loop closes the fan from the last outline point back to vertex 1.
        for (int  i = 1 ; i < _vectorList.Count -1  ; i++)
        {
          _triangles.Add(i);
          _triangles.Add(0);
          _triangles.Add(i + 1);
        }
        _triangles.Add(_vectorList.Count - 1);
        _triangles.Add(0);
        _triangles.Add(1);

        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.triangles = _triangles.ToArray();
		
		// Normals and bounds are recalculated only after the final vertices and triangles are in
		// place.
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateNormals();
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateBounds();
		
		Mesh _newMesh = myBackGroundTextObject.GetComponent<MeshFilter>().mesh;
	}
}
