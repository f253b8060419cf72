/*
 * Builds an image gallery under a given parent from flat parameter arrays, then schedules its
 * entry and exit animations. The constructor reads layout, flags and timings from f, easing names
 * and comma lists from s, the image count from iii[1], and gallery images from texture starting at
 * index 6. It creates three slide quads, an invisible touch quad and a save button, lays them out
 * in the parent's space, and hands the slides, their meshes and images to OnTouchScript. It then
 * regroups everything under one new parent object, which tween_1 and tween_2 animate with iTween,
 * both scheduled at construction.
 */
using UnityEngine;
using System.Collections.Generic;
public class SlideShow
{
	/// <summary>
	/// MAIN_PARENT is the caller's parent; slide_show_parent is created only when the gallery has
	/// images, and it is the object that the rotation turns and the tweens move.
	/// </summary>
	private GameObject MAIN_PARENT,slide_show_parent;
	/// <summary>
	/// The three slide quads; obj[1] keeps its full quad while obj[0] and obj[2] have their meshes
	/// collapsed to edge lines below. The same array is handed to OnTouchScript.
	/// </summary>
	private GameObject[] obj = new GameObject[3];
	/// <summary>
	/// Gallery images only, copied from texture[6] onward; the first six textures are not part of
	/// it.
	/// </summary>
	private List<Texture2D> texTmp = new List<Texture2D>();
	/// <summary>
	/// Integer parameters; iii[1] is the gallery image count and gates the whole build.
	/// </summary>
	private List<int> iii = new List<int>();
	/// <summary>
	/// String parameters: s[1] and s[2] name the ease curves of the two tween phases, and s[3]
	/// through s[6] are comma-separated lists.
	/// </summary>
	private List<string> s = new List<string>();
	public int num;
	public float X,Y,Z,W,H;
	/// <summary>
	/// Layer index, stored one above the passed value; it drives the parent's depth, the collider
	/// depth and the render queue.
	/// </summary>
	private int z;
	private List<Texture2D> texture = new List<Texture2D>();
	/// <summary>
	/// Float parameters by index: f[2]/f[3] slide scale, f[4]/f[5] offset from X/Y, f[6] to f[9]
	/// the two move targets, f[10] rotation in degrees, f[11] to f[16] on/off flags, f[17] to f[20]
	/// delays and durations. At least 21 entries are needed.
	/// </summary>
	private List<float> f = new List<float>();

	private GameObject saveButton;
	private GameObject touch_listener_obj;
	/// <summary>
	/// Preconditions: s needs 7 entries, f 21, iii 2, and texture 6 plus iii[1]; shorter lists
	/// throw ArgumentOutOfRangeException when indexed. When iii[1] is zero or negative, only the
	/// copying, parsing and scaling steps run and no objects are created.
	/// </summary>
	public SlideShow(int _num,float _X,float _Y,float _Z ,float _W,float _H,int _z, Texture2D[] _texture,float[] _f,string[] _s,int[] _i,GameObject _parent)
	{		num = _num;						X = _X;							Y = _Y;							Z = _Z;							W = _W;								H = _H;							z = _z + 1;
		s.AddRange(_s);					texture.AddRange(_texture);		f.AddRange(_f);					iii.AddRange(_i);
		MAIN_PARENT = _parent;
		string[] s_x_point_map = s[3].Split(',');
		string[] s_y_point_map = s[4].Split(',');
		float[] x_point_map = new float[s_x_point_map.Length];
		float[] y_point_map = new float[s_y_point_map.Length];
		// TryParse leaves 0 in any slot whose text does not parse, so a bad entry becomes 0
		// instead of throwing.
		for (int i = 0; i < s_x_point_map.Length; i++) { float.TryParse(s_x_point_map[i],out x_point_map[i]); }
		for (int i = 0; i < s_y_point_map.Length; i++) { float.TryParse(s_y_point_map[i],out y_point_map[i]); }
		string[] point_icon_map = s[5].Split(',');
		string[] point_title_map = s[6].Split(',');
		Texture2D[] tex = new Texture2D[6];
		for(int i=0;i<6;i++){tex[i]=texture[i];}
		// Flips the sign of the three y values, the start offset f[5] and the move targets f[7]
		// and f[9]; an input of 120 becomes -120 before it is added to Y.
		f[5] *= -1f;
		f[7] *= -1f;
		f[9] *= -1f;
		// iTween takes seconds, so these four values are read as thousandths: 500 becomes 0.5.
		f[17] = f[17] / 1000;    f[18] = f[18] / 1000;    f[19] = f[19] / 1000;    f[20] = f[20] / 1000;
		// Both phases are started at the same moment, so the exit delay is made to count from
		// construction. Example: entry delay 0.5 s and time 1.0 s with exit delay 0.2 s give an
		// exit delay of 1.7 s.
		f[19] += f[17] + f[18];
		if(iii[1] > 0){
			slide_show_parent = new GameObject("slide_show_parent_"+num.ToString());
			slide_show_parent.transform.parent = MAIN_PARENT.transform;
			// Placed at the same X/Y as the children, so after they are reparented below they sit
			// centered on it, and rotation and moves act about the gallery's center.
			slide_show_parent.transform.localPosition = new Vector3(X+f[4],Y+f[5],z * main1.deltaZ);
			obj[0] = new GameObject("SlideShow_"+num.ToString()+"_prev");
			obj[1] = new GameObject("SlideShow_"+num.ToString()+"_current");
			obj[2] = new GameObject("SlideShow_"+num.ToString()+"_next");
			saveButton = new GameObject("SlideShow_"+num.ToString()+"_saveButton");
			touch_listener_obj=new GameObject("SlideShow_"+num.ToString()+"_Touch_Listener");
			Sprite35 start_0 = obj[0].AddComponent<Sprite35>();
			Sprite35 start_1 = obj[1].AddComponent<Sprite35>();
			Sprite35 start_2 = obj[2].AddComponent<Sprite35>();
			Sprite35 startButton = saveButton.AddComponent<Sprite35>();
			Sprite35 startObj = touch_listener_obj.AddComponent<Sprite35>();
			start_0.BuildSprite35();
			start_1.BuildSprite35();
			start_2.BuildSprite35();
			startButton.BuildSprite35();
			startObj.BuildSprite35();
			
			// The slides lose their colliders, so touches land on touch_listener_obj or saveButton
			// instead.
			Object.Destroy (obj[0].GetComponent<BoxCollider> ());
			Object.Destroy (obj[1].GetComponent<BoxCollider> ());
			Object.Destroy (obj[2].GetComponent<BoxCollider> ());
			// Collider depth grows with z; the save button's is 0.2 deeper than the listener's.
			touch_listener_obj.GetComponent<BoxCollider> ().size = new Vector3(1f,1f,z * 0.02f);
			saveButton.GetComponent<BoxCollider> ().size = new Vector3(1f,1f,z * 0.02f + 0.2f);
			// Parented to MAIN_PARENT first, so the localPosition values below are in its space;
			// the later move to slide_show_parent keeps their world placement.
			obj[0].transform.parent = MAIN_PARENT.transform;
			obj[1].transform.parent = MAIN_PARENT.transform;
			obj[2].transform.parent = MAIN_PARENT.transform;
			saveButton.transform.parent = MAIN_PARENT.transform;
			touch_listener_obj.transform.parent = MAIN_PARENT.transform;

			touch_listener_obj.GetComponent<Renderer>().material.shader = Shader.Find("Custom/newTransparentDiffuse");
			Color c = touch_listener_obj.GetComponent<Renderer>().material.color;
			// Alpha 0 hides the listener while its collider stays in place.
			touch_listener_obj.GetComponent<Renderer>().material.color = new Color(c.r,c.g,c.b,0);
//***************_ gallery size = 1,2,3,more than 3 ***************//
			for(int i=0;i<iii[1];i++){texTmp.Add(null);Debug.Log("w.Count: "+texture.Count);Debug.Log("i: "+i);texTmp[i]=texture[6+i];}
			Shader tmp_shader = Shader.Find("Custom/newTransparentDiffuse");
			// Sets each slide's starting image. With one image, all three slides show it. With
			// two, obj[0] and obj[2] both get texTmp[1]. With more, obj[0] gets texTmp[1], obj[1]
			// gets texTmp[0] and obj[2] gets the last, so five images give 1, 0 and 4.
			if(texTmp.Count == 1){ obj[0].GetComponent<Renderer>().material.mainTexture = texTmp[0]; obj[0].GetComponent<Renderer>().material.shader = tmp_shader;
				obj[1].GetComponent<Renderer>().material.mainTexture = texTmp[0]; obj[1].GetComponent<Renderer>().material.shader = tmp_shader;
				obj[2].GetComponent<Renderer>().material.mainTexture = texTmp[0]; obj[2].GetComponent<Renderer>().material.shader = tmp_shader;
			} else if(texTmp.Count == 2){ obj[0].GetComponent<Renderer>().material.mainTexture = texTmp[1]; obj[0].GetComponent<Renderer>().material.shader = tmp_shader;
				obj[1].GetComponent<Renderer>().material.mainTexture = texTmp[0]; obj[1].GetComponent<Renderer>().material.shader = tmp_shader;
				obj[2].GetComponent<Renderer>().material.mainTexture = texTmp[texTmp.Count-1]; obj[2].GetComponent<Renderer>().material.shader = tmp_shader;
			} else { obj[0].GetComponent<Renderer>().material.mainTexture = texTmp[1]; obj[0].GetComponent<Renderer>().material.shader = tmp_shader;
				obj[1].GetComponent<Renderer>().material.mainTexture = texTmp[0]; obj[1].GetComponent<Renderer>().material.shader = tmp_shader;
				obj[2].GetComponent<Renderer>().material.mainTexture = texTmp[texTmp.Count-1]; obj[2].GetComponent<Renderer>().material.shader = tmp_shader;
			}
			// The cast yields null if the resource is missing or is not a texture, which leaves
			// the button untextured.
			Texture2D _texture2D = Resources.Load("Images/SaveButtonGalleryVideo") as Texture2D;
			saveButton.GetComponent<Renderer>().material = new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));
			saveButton.GetComponent<Renderer>().material.renderQueue = (4099);
			saveButton.GetComponent<Renderer>().material.mainTexture = _texture2D;
			// The render queue rises with the layer, so higher layers draw later: a z of 3 gives
			// 4006.
			obj[0].GetComponent<Renderer>().material.renderQueue = (4000 + z*2);
			obj[1].GetComponent<Renderer>().material.renderQueue = (4000 + z*2);
			obj[2].GetComponent<Renderer>().material.renderQueue = (4000 + z*2);
			saveButton.GetComponent<Renderer>().material.renderQueue = (4000 + z*2);
			float dZ = Mathf.Abs(main1.deltaZ);
			float saveButtonRatio =  7.5f;
			obj[0].transform.localPosition = new Vector3(X+f[4],Y+f[5],Z);
			obj[1].transform.localPosition = new Vector3(X+f[4],Y+f[5],Z);
			obj[2].transform.localPosition = new Vector3(X+f[4],Y+f[5],Z);
			// Puts the button, f[3]/7.5 on each side, just outside the slide's right edge with its
			// bottom level with the slide's bottom. With f[2]=400 and f[3]=300 it is 40 wide,
			// centered at X+f[4]+220 and Y+f[5]-130.
			saveButton.transform.localPosition = new Vector3(X+f[4]+f[2]/2+(f[3]/saveButtonRatio)/2,Y+f[5]-f[3]/2+(f[3]/saveButtonRatio)/2,Z);
			// The listener sits one dZ toward negative z from the slides.
			touch_listener_obj.transform.localPosition = new Vector3(X+f[4],Y+f[5],(Z + -1f*dZ));
			obj[0].transform.localScale = new Vector3(f[2],f[3],1);
			obj[1].transform.localScale = new Vector3(f[2],f[3],1);
			obj[2].transform.localScale = new Vector3(f[2],f[3],1);
			saveButton.transform.localScale = new Vector3(f[3] / saveButtonRatio,f[3] / saveButtonRatio,1f);
			touch_listener_obj.transform.localScale = new Vector3(f[2] + 1,f[3],1);
			// All four vertices share x=-0.5, collapsing obj[0] to a zero-width line at its left
			// edge; obj[2] gets the same at x=+0.5 below, so at first only obj[1] covers any area.
			Vector3 p0 = new Vector3(-.5f,-.5f,0);  Vector3 p1 = new Vector3(-.5f, .5f,0);
			Vector3 p2 = new Vector3(-.5f, .5f,0);  Vector3 p3 = new Vector3(-.5f, -.5f,0);
			obj[0].GetComponent<MeshFilter>().mesh.vertices = (new Vector3[]{p0,p1,p2,p3});
			p0 = new Vector3(.5f,-.5f,0);  p1 = new Vector3(.5f, .5f,0);
			p2 = new Vector3(.5f, .5f,0);  p3 = new Vector3(.5f, -.5f,0);
			obj[2].GetComponent<MeshFilter>().mesh.vertices = (new Vector3[]{p0,p1,p2,p3});

			// OnTouchScript receives the gallery id, the image count and images, the slide
			// objects, their meshes and f[0], and startShow is called only after all of them are
			// assigned.
			touch_listener_obj.AddComponent<OnTouchScript>();
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript"))).num = num;
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript"))).gallery_size = texTmp.Count;
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript")))._texture = texTmp.ToArray();
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript"))).tmp_obj = obj;
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript"))).SlideShow_w = f[0];

			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript")))._mesh[0] = obj[0].GetComponent<MeshFilter>().mesh;
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript")))._mesh[1] = obj[1].GetComponent<MeshFilter>().mesh;
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript")))._mesh[2] = obj[2].GetComponent<MeshFilter>().mesh;
			((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript"))).startShow();
			
			// The save button carries the gallery id and image count.
			SaveSlideShow SaveSlideShow = saveButton.AddComponent<SaveSlideShow>();
			SaveSlideShow.num= num;
			SaveSlideShow.SlidShowSize = texTmp.Count;	

			// Reparenting keeps world positions, so the group now moves and turns with
			// slide_show_parent.
			obj[0].transform.parent = slide_show_parent.transform;
			obj[1].transform.parent = slide_show_parent.transform;
			obj[2].transform.parent = slide_show_parent.transform;
			saveButton.transform.parent = slide_show_parent.transform;
			touch_listener_obj.transform.parent = slide_show_parent.transform;
			
			// Turns the group by f[10] degrees about z with the sign inverted: 30 becomes -30.
			slide_show_parent.transform.Rotate(0,0,-1 * f[10]);
			Color tmp_color = obj[0].GetComponent<Renderer>().material.color;
			obj[0].GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 1);
			tmp_color = obj[2].GetComponent<Renderer>().material.color;
			obj[2].GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 1);
			tmp_color = obj[1].GetComponent<Renderer>().material.color;
			obj[1].GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 1);
			tmp_color = saveButton.GetComponent<Renderer>().material.color;
			saveButton.GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 1);
			// Values between 0.5 and 1.5 act as a flag equal to 1. When the entry phase is on and
			// includes a fade, the slides and button start at alpha 0 so tween_1 can fade them in;
			// these colors take their RGB from the save button's color.
			if(f[11] > 0.5 && f[11] < 1.5 && f[15] > 0.5 && f[15] < 1.5){
				obj[0].GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 0);
				obj[1].GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 0);
				obj[2].GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 0);
				saveButton.GetComponent<Renderer>().material.color = new Color (tmp_color.r, tmp_color.g, tmp_color.b, 0);
			}
			// Both phases are scheduled now; the exit phase waits through the delay adjusted
			// above.
			tween_1();
			tween_2();
		}
	}
	
    /// <summary>
    /// Entry phase, enabled by flag f[11]. Flag f[13] moves slide_show_parent to local (f[6],
    /// f[7]), and flag f[15] fades the slides and button to alpha 1, both after delay f[17] over
    /// f[18] seconds with ease s[1]. f[15] is checked only inside the f[11] block.
    /// </summary>
    public void tween_1() {
		if(f[11] > 0.5 && f[11] < 1.5){ if(f[13] > 0.5 && f[13] < 1.5){ iTween.MoveTo(slide_show_parent, iTween.Hash("islocal",true,"x",f[6],"y",f[7],"delay",f[17],"time",f[18],"easetype", TranslateEase(s[1])));}
		if(f[15] > 0.5 && f[15] < 1.5){iTween.FadeTo(obj[0], iTween.Hash("alpha", 1, "delay", f[17], "time", f[18], "easetype", TranslateEase(s[1])));
			iTween.FadeTo(obj[1], iTween.Hash("alpha",1, "delay",f[17], "time",f[18], "easetype", TranslateEase(s[1])));
			iTween.FadeTo(obj[2], iTween.Hash("alpha",1 , "delay",f[17], "time",f[18],"easetype", TranslateEase(s[1])));
			iTween.FadeTo(saveButton, iTween.Hash("alpha",1, "delay",f[17], "time",f[18],"easetype", TranslateEase(s[1])));
	}}}
	
	/// <summary>
	/// Exit phase, enabled by flag f[12]. Flag f[14] moves the group to local (f[8], f[9]), and
	/// flag f[16] fades the four objects to alpha 0, after delay f[19] over f[20] seconds with ease
	/// s[2]. Each of these tweens sends MovingFinished to slide_show_parent when it completes, so
	/// up to five such messages arrive.
	/// </summary>
	public void tween_2() {
		if(f[12] > 0.5 && f[12] < 1.5){
			if(f[14] > 0.5 && f[14] < 1.5){ iTween.MoveTo(slide_show_parent, iTween.Hash("islocal",true,"x",f[8],"y",f[9],"delay",f[19],"time",f[20],"easetype", TranslateEase(s[2]),"oncomplete","MovingFinished","oncompletetarget",slide_show_parent));
			}
			if(f[16] > 0.5 && f[16] < 1.5){iTween.FadeTo(obj[0], iTween.Hash("alpha",0,"delay",f[19], "time",f[20], 
						"easetype", TranslateEase(s[2]),"oncomplete","MovingFinished", "oncompletetarget",slide_show_parent));
				iTween.FadeTo(obj[1], iTween.Hash("alpha",0,"delay",f[19], "time",f[20],"easetype", TranslateEase(s[2]), 
						"oncomplete","MovingFinished", "oncompletetarget",slide_show_parent));
				iTween.FadeTo(obj[2], iTween.Hash("alpha",0,"delay",f[19], "time",f[20], 						"easetype", TranslateEase(s[2]), 
						"oncomplete","MovingFinished", "oncompletetarget",slide_show_parent));
				iTween.FadeTo(saveButton, iTween.Hash("alpha",0,"delay",f[19], "time",f[20],						"easetype", TranslateEase(s[2]), 
						"oncomplete","MovingFinished", "oncompletetarget",slide_show_parent));
	}}}
	/// <summary>
	/// Maps an ease name to iTween's enum by exact, case-sensitive match; any other string,
	/// including null, falls to easeInOutQuad.
	/// </summary>
	private iTween.EaseType TranslateEase (string str_ease)	{ switch (str_ease)	{
		case "easeInBack":			return iTween.EaseType.easeInBack;		case "easeInBounce":			return iTween.EaseType.easeInBounce;		case "easeInCirc":			return iTween.EaseType.easeInCirc;		case "easeInCubic":			return iTween.EaseType.easeInCubic;		case "easeInElastic":			return iTween.EaseType.easeInElastic;		case "easeInExpo":			return iTween.EaseType.easeInExpo;		case "easeInOutBack":			return iTween.EaseType.easeInOutBack;		case "easeInOutBounce":			return iTween.EaseType.easeInOutBounce;		case "easeInOutCirc":			return iTween.EaseType.easeInOutCirc;		case "easeInOutCubic":			return iTween.EaseType.easeInOutCubic;		case "easeInOutElastic":			return iTween.EaseType.easeInOutElastic;		case "easeInOutExpo":			return iTween.EaseType.easeInOutExpo;		case "easeInOutQuad":			return iTween.EaseType.easeInOutQuad;		case "easeInOutQuart":			return iTween.EaseType.easeInOutQuart;		case "easeInOutQuint":			return iTween.EaseType.easeInOutQuint;		case "easeInOutSine":			return iTween.EaseType.easeInOutSine;		case "easeInQuad":			return iTween.EaseType.easeInQuad;		case "easeInQuart":			return iTween.EaseType.easeInQuart;		case "easeInQuint":			return iTween.EaseType.easeInQuint;		case "easeInSine":			return iTween.EaseType.easeInSine;		case "easeOutBack":			return iTween.EaseType.easeOutBack;		case "easeOutBounce":			return iTween.EaseType.easeOutBounce;		case "easeOutCirc":			return iTween.EaseType.easeOutCirc;		case "easeOutCubic":			return iTween.EaseType.easeOutCubic;		case "easeOutElastic":		 	return iTween.EaseType.easeOutElastic;		case "easeOutExpo":			return iTween.EaseType.easeOutExpo;		case "easeOutQuad": 		return iTween.EaseType.easeOutQuad;		case "easeOutQuart": 		return iTween.EaseType.easeOutQuart; 		case "easeOutQuint": 		return iTween.EaseType.easeOutQuint; 		case "easeOutSine": 		return iTween.EaseType.easeOutSine; 		case "linear": 				return iTween.EaseType.linear;  		case "punch": 				return iTween.EaseType.punch;		 case "spring":			 	return iTween.EaseType.spring; 	    default: 					return iTween.EaseType.easeInOutQuad;}  }
}
