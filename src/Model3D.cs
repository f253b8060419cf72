/*
 * Builds and animates one placed 3D model from parallel parameter arrays. The constructor wraps
 * the given model in a new parent under the main parent and places, rotates and scales it from X,
 * Y, Z, W and the sheet width unit. It then fits an invisible box collider to the renderer bounds,
 * applies texture and starting alpha, and may attach a LinkButton and adjust the Animation. Last,
 * it starts the enter tween (tween_1) and the exit tween (tween_2). Flags in f count as 1 when
 * between 0.5 and 1.5, and as 0 when between -0.5 and 0.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class Model3D
{

	public GameObject MAIN_PARENT;
	public GameObject model_3d;
	public GameObject middle_parent1;
	GameObject model_3d_box_collider;
	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	/// <summary>
	/// Index 0 and 1 name the enter and exit ease, 2 goes to LinkButton, 3 and 4 hold
	/// comma-separated x and y points, and 5 and 6 hold comma-separated icons and titles.
	/// </summary>
	List<string> s = new List<string> ();
	/// <summary>
	/// Index 0 is the model texture and may be null; indices 1 to 6 become the six pano images, so
	/// at least seven entries are needed.
	/// </summary>
	List<Texture2D> texture = new List<Texture2D> ();
	/// <summary>
	/// Read by fixed index up to 45, so at least 46 values are needed.
	/// </summary>
	List<float> f = new List<float> ();
	List<int> iii = new List<int> ();
	int z;
	float sheet_width_unit;
	Vector2 WH_trackable;
	/// <summary>
	/// World-space extents filled by CalculateBound; they stay 0 if no renderer is found.
	/// </summary>
	float minX;
	float maxX;
	float minY;
	float maxY;
	float minZ;
	float maxZ;
	Bounds bnd;
	Bounds tmpBnd;
	bool bndSet;
	static Dictionary<string, int> fh;

	public Model3D (int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, GameObject _model_3d, Texture2D[] _texture, float[] _f, string[] _s, int[] _i, GameObject _parent, float _sheet_width_unit, Vector2 _WH_trackable, string _original_3d_model_name)
	{
		num = _num;
		X = _X;
		Y = _Y;
		Z = _Z;
		W = _W;
		H = _H;
		z = _z + 1;



		s.AddRange (_s);
		model_3d = _model_3d;
		texture.AddRange (_texture);
		f.AddRange (_f);
		iii.AddRange (_i);
		MAIN_PARENT = _parent;
		sheet_width_unit = _sheet_width_unit;
		WH_trackable = _WH_trackable;

		// TryParse results are ignored, so an unparsable entry leaves 0 in its slot.
		string[] s_x_point_map = s [3].Split (',');
		string[] s_y_point_map = s [4].Split (',');
		float[] x_point_map = new float[s_x_point_map.Length];
		float[] y_point_map = new float[s_y_point_map.Length];
		for (int kk = 0; kk < s_x_point_map.Length; kk++) {
			float.TryParse (s_x_point_map [kk], out x_point_map [kk]);
		}
		for (int kk = 0; kk < s_y_point_map.Length; kk++) {
			float.TryParse (s_y_point_map [kk], out y_point_map [kk]);
		}

		string[] point_icon_map = s [5].Split (',');
		string[] point_title_map = s [6].Split (',');
		Texture2D[] pano_img = new Texture2D[6];
		for (int kk = 0; kk < 6; kk++) {
			pano_img [kk] = texture [kk + 1];
		}

		// Flips the sign of the Y offsets: f[5] for the start position, f[7] and f[9] for the
		// enter and exit move targets.
		f [5] *= -1f; // 5:erYB     	7:erYF          	 13:Link_yes_direction
		f [7] *= -1f;
		f [9] *= -1f;
		// Converts delays and durations to the seconds iTween takes, then makes the exit delay
		// count from creation. Enter delay 500, enter time 1000 and exit delay 2000 give an exit
		// delay of 0.5 + 1 + 2 = 3.5 s, so the exit waits for the entry to finish.
		f [17] = f [17] / 1000;
		f [18] = f [18] / 1000;
		f [19] = f [19] / 1000;
		f [20] = f [20] / 1000;
		f [19] = f [19] + f [17] + f [18];



		// The true argument includes inactive children, so every renderer and collider starts
		// enabled unless the link branch below turns them off.
		Renderer[] rr = model_3d.GetComponentsInChildren<Renderer> (true); 
		Collider[] cc = model_3d.GetComponentsInChildren<Collider> (true); 
		foreach (Renderer model in rr) {
			model.enabled = true; 
		}
		foreach (Collider model_collider in cc) {
			model_collider.enabled = true; 
		}

		//*******************
		//Add a middle parent01
		//*******************
		middle_parent1 = new GameObject ("model_3D_parent_" + num);
		middle_parent1.transform.position = new Vector3 (0, 0, 0); // ***
		model_3d.name = "model3D_" + num;
		model_3d.transform.parent = middle_parent1.transform;
		middle_parent1.transform.parent = MAIN_PARENT.transform;
		// Move type 1 with link 1 starts the wrapper 1.6 widths to the right and hidden;
		// MovingStarted re-enables it when the enter move begins. Every other case offsets by f[4]
		// and f[5].
		if ((f [11] > 0.5f) && (f [11] < 1.5f)) { //Move Type
			if ((f [13] > 0.5f) && (f [13] < 1.5f)) { //Link
				middle_parent1.transform.localPosition = new Vector3 (X + 1.6f * W, Y + f [5], Z);
				Renderer[] rr0 = middle_parent1.GetComponentsInChildren<Renderer> (true); 
				Collider[] cc0 = middle_parent1.GetComponentsInChildren<Collider> (true); 
				foreach (Renderer model in rr0) {
					model.enabled = false; 
				}
				foreach (Collider model_collider in cc0) {
					model_collider.enabled = false; 
				}
			} else {
				middle_parent1.transform.localPosition = new Vector3 (X + f [4], Y + f [5], Z);
			}
		} else { //Move Type 3d Scale
			middle_parent1.transform.localPosition = new Vector3 (X + f [4], Y + f [5], Z);
		}
		// The wrapper turns 270 degrees about X, and the model then spins about its own Z axis by
		// f[10] degrees.
		middle_parent1.transform.Rotate (270f, 0f, 0);
		model_3d.transform.Rotate (0f, 0f, f [10]);


		// Uniform scale of W * 100 / sheet_width_unit; for example, W 0.5 with a unit of 50 gives
		// 1.
		middle_parent1.transform.localScale = new Vector3 ((W) * (100 / sheet_width_unit), (W) * (100 / sheet_width_unit), (W) * (100 / sheet_width_unit));
		// Runs after placement and scaling so the extents are in final world coordinates for the
		// collider below.
		CalculateBound (model_3d.transform);
		Debug.Log (" ----------------------------  minX " + minX + " maxX " + maxX + " minY " + minY + " maxY " + maxY + " minZ " + minZ + " maxZ " + maxZ);

		float Xbound = maxX - minX;
		float Ybound = maxY - minY;
		float Zbound = maxZ - minZ;

		// The cube keeps its BoxCollider but loses its MeshRenderer. It is placed and sized in
		// world space before parenting, and setting transform.parent keeps that world position and
		// size.
		model_3d_box_collider = GameObject.CreatePrimitive (PrimitiveType.Cube); // this is for collider
		model_3d_box_collider.name = "model_3d_box_collider_" + num;
		MonoBehaviour.Destroy (model_3d_box_collider.GetComponent<MeshRenderer> ());
		model_3d_box_collider.transform.position = new Vector3 (minX + Xbound / 2, minY + Ybound / 2, minZ + Zbound / 2);	
		Debug.Log ("ZBound: " + Zbound);
		model_3d_box_collider.transform.localScale = new Vector3 (Xbound, Ybound, Zbound);
		model_3d_box_collider.transform.parent = model_3d.transform;



		// A model without children must carry its own Renderer, which is read here without a
		// check.
		if (model_3d.transform.childCount == 0) {
			Debug.Log ("     *********************    in Model 3D texture[0]==null: " + (texture [0] == null));
			if (texture [0] != null) {
				model_3d.GetComponent<Renderer> ().material.shader = Shader.Find ("Diffuse");
				model_3d.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 1);
				model_3d.GetComponent<Renderer> ().material.mainTexture = texture [0];
			}

			Color color001 = model_3d.GetComponent<Renderer> ().material.color; // ***level0,  color one time /// texture has alpha, so I should apply alpha to color and it does
			// With move type 1 and fade-in flag f[15] at 1, the model starts fully transparent so
			// the enter fade to alpha 1 is visible.
			if ((f [11] > 0.5) && (f [11] < 1.5) && (f [15] > 0.5) && (f [15] < 1.5))
				model_3d.GetComponent<Renderer> ().material.color = new Color (color001.r, color001.g, color001.b, 0);
		} else {
			//hide the model, and show it later. first find renderer children.
			SetChildrenTexture (model_3d.transform);
			// SetChildrenTexture skips the root, so the root gets the same treatment here.
			SetParentTexture (model_3d.transform);
		}
		// No LinkButton is added when f[21] reads 0 and s[2] is empty or a single space. Otherwise
		// one is added to the collider, and a blank s[2] gets "Nand" appended before it is passed
		// on.
		if ((f [21] > -0.5f) && (f [21] < 0.5) && ((s [2] == string.Empty) || (s [2] == " "))) {

		} else {
			LinkButton linkbutton001 = model_3d_box_collider.AddComponent<LinkButton> ();
			if ((s [2] == string.Empty) || (s [2] == " "))
				s [2] += "Nand";
			linkbutton001.org_model_3d_name = _original_3d_model_name;
			linkbutton001.model_3d_texture = texture [0];
			linkbutton001.SetParameter (f [21], s [2], pano_img, f [22], model_3d_box_collider, new float[] {f [40], f [41], f [42], f [43]}, f [39], x_point_map, y_point_map, point_title_map, point_icon_map);
		}



		//**-----------Disable Animation-----------
		if ((f [45] > -0.5f) && (f [45] < 0.5f)) {
			// f[45] reading 0 disables the Animation component, if there is one.
			var animation001 = model_3d.GetComponent<Animation> ();
			if (animation001 != null)
				animation001.enabled = false;
		}
		//**-----------

		//**-----------Enable Loop_Animation 44-----------
		if ((f [44] > 0.5f) && (f [44] < 1.5f)) {
			// f[44] reading 1 makes the animation loop.
			var animation001 = model_3d.GetComponent<Animation> ();
			if (animation001 != null) {
				animation001.wrapMode = WrapMode.Loop;
			}	
		}
		//**-----------
		middle_parent1.AddComponent<Model3DItweenGmoTarget> ();
		// The wrapper's Model3DItweenGmoTarget was just added, so the MovingStarted and
		// MovingFinished callbacks these tweens send to middle_parent1 have a receiver.
		tween_1 ();
		tween_2 ();
	}

	/// <summary>
	/// Enter animation, run only for move type f[11] at 1. With link f[13], it moves the wrapper
	/// locally to X + f[6], Y + f[7] after f[17] seconds over f[18] seconds, calling MovingStarted
	/// at the start. With fade f[15], it raises alpha to 1, per renderer descendant when the model
	/// has children.
	/// </summary>
	public void tween_1 ()
	{
		//type1 shift
		if ((f [11] > 0.5f) && (f [11] < 1.5f)) {
			if ((f [13] > 0.5f) && (f [13] < 1.5f)) { // Link
				iTween.MoveTo (middle_parent1, iTween.Hash ("islocal", true, "x", X + f [6], "y", Y + f [7], "delay", f [17], "time", f [18], 
					"easetype", TranslateEase (s [0]), "onstart", "MovingStarted", "onstarttarget", middle_parent1));
			}
			if ((f [15] > 0.5f) && (f [15] < 1.5f)) {
				if (model_3d.transform.childCount == 0) {
					iTween.FadeTo (model_3d, iTween.Hash ("alpha", 1, "delay", f [17], "time", f [18], 
						"easetype", TranslateEase (s [0])));
				} else {
					SetChildrenFade ("in", model_3d.transform);
				}
			}
		}
	}

	/// <summary>
	/// Exit animation, run only for f[12] at 1 and using the absolute delay f[19]. With link f[14],
	/// it moves the wrapper to X + f[8] - 0.6 W, Y + f[9] and then calls MovingFinished, which
	/// hides its renderers and colliders. With fade f[16], it lowers alpha to 0.
	/// </summary>
	public void tween_2 ()
	{
		//type2 out
		if ((f [12] > 0.5f) && (f [12] < 1.5f)) {
			if ((f [14] > 0.5f) && (f [14] < 1.5f)) { // Link
				iTween.MoveTo (middle_parent1, iTween.Hash ("islocal", true, "x", X + f [8] + -0.6f * W, "y", Y + f [9], "delay", f [19], "time", f [20], 
					"easetype", TranslateEase (s [1]), "oncomplete", "MovingFinished", "oncompletetarget", middle_parent1));
			}
			if ((f [16] > 0.5f) && (f [16] < 1.5f)) {
				if (model_3d.transform.childCount == 0) {
					// The completion message goes to model_3d itself, not to the wrapper.
					iTween.FadeTo (model_3d, iTween.Hash ("alpha", 0, "delay", f [19], "time", f [20], 
						"easetype", TranslateEase (s [1]), "oncomplete", "MovingFinished", "oncompletetarget", model_3d));
				} else {
					SetChildrenFade ("out", model_3d.transform);
				}
			}
		}
	}

	/// <summary>
	/// Destroys the wrapped model GameObject together with its children.
	/// </summary>
	void MovingFinished ()
	{
		MonoBehaviour.Destroy (this.model_3d);
	}

	/// <summary>
	/// Recurses through all descendants. With texture[0] set, each renderer gets the Diffuse shader
	/// and that texture. Without it, renderers that already have a texture get a white tint so its
	/// colors show unchanged. In both cases alpha is zeroed for the fade-in case.
	/// </summary>
	void SetChildrenTexture (Transform trans)
	{
		foreach (Transform t in trans) {
			if (texture [0] != null) { //if .mtl doesnt exist replace texture to this parent
				Debug.Log ("in SetChildrenTexture !=null, child: " + t.name);
				if (t.GetComponent<Renderer> () != null) {
					t.GetComponent<Renderer> ().material.shader = Shader.Find ("Diffuse");
					t.GetComponent<Renderer> ().material.mainTexture = texture [0];
					Color color001 = t.GetComponent<Renderer> ().material.color;	// ***child, texture has alpha, so I should apply alpha to color and it does
					if ((f [11] > 0.5) && (f [11] < 1.5) && (f [15] > 0.5) && (f [15] < 1.5))
						t.GetComponent<Renderer> ().material.color = new Color (color001.r, color001.g, color001.b, 0);
				}
			} else {
				//else set the main color of the texture from Unity
				if (t.GetComponent<Renderer> () != null) {
					Debug.Log ("in SetChildrenTexture ==null, child: " + t.name);
					if (t.GetComponent<Renderer> ().material.mainTexture != null) {
						t.GetComponent<Renderer> ().material.color = new Color (1f, 1f, 1f);
					}
					Color color001 = t.GetComponent<Renderer> ().material.color;	// no child
					if ((f [11] > 0.5) && (f [11] < 1.5) && (f [15] > 0.5) && (f [15] < 1.5))
						t.GetComponent<Renderer> ().material.color = new Color (color001.r, color001.g, color001.b, 0);
				}
			}
			//there are children in this child
			if (t.childCount != 0) {
				SetChildrenTexture (t);
			}
		}
	}

	/// <summary>
	/// Applies the same rules as SetChildrenTexture to the given transform alone.
	/// </summary>
	void SetParentTexture (Transform trans)
	{
		if (texture [0] != null) { //if .mtl doesnt exist replace texture to this parent
			Debug.Log ("in SetParentTexture !=null");
			if (trans.GetComponent<Renderer> () != null) {
				trans.GetComponent<Renderer> ().material.shader = Shader.Find ("Diffuse");
				trans.GetComponent<Renderer> ().material.mainTexture = texture [0];
				Color color001 = trans.GetComponent<Renderer> ().material.color; // ***parent, texture has alpha, so I should apply alpha to color and it does
				if ((f [11] > 0.5) && (f [11] < 1.5) && (f [15] > 0.5) && (f [15] < 1.5))
					trans.GetComponent<Renderer> ().material.color = new Color (color001.r, color001.g, color001.b, 0);
			}
		} else {
			Debug.Log ("in SetParentTexture ==null");
			//else set the main color of the texture from Unity
			if (trans.GetComponent<Renderer> () != null) {
				if (trans.GetComponent<Renderer> ().material.mainTexture != null) {
					trans.GetComponent<Renderer> ().material.color = new Color (1f, 1f, 1f);
				}
				Color color001 = trans.GetComponent<Renderer> ().material.color;	// no parent
				if ((f [11] > 0.5) && (f [11] < 1.5) && (f [15] > 0.5) && (f [15] < 1.5))
					trans.GetComponent<Renderer> ().material.color = new Color (color001.r, color001.g, color001.b, 0);
			}
		}
	}

	/// <summary>
	/// Gives every renderer descendant its own fade. "in" uses the enter timing and ease; any other
	/// value uses the exit timing and ease, with MovingFinished sent to model_3d on completion.
	/// </summary>
	void SetChildrenFade (string type, Transform trans)
	{
		foreach (Transform t in trans) {
			if (t.GetComponent<Renderer> () != null) {
				if (type == "in") {
					iTween.FadeTo (t.gameObject, iTween.Hash ("alpha", 1, "delay", f [17], "time", f [18], 
						"easetype", TranslateEase (s [0])));
				} else {
					iTween.FadeTo (t.gameObject, iTween.Hash ("alpha", 0, "delay", f [19], "time", f [20], 
						"easetype", TranslateEase (s [1]), "oncomplete", "MovingFinished", "oncompletetarget", model_3d));
				}
			}
			//there are children in this child
			if (t.childCount != 0) {
				SetChildrenFade (type, t);
			}
		}
	}

	/// <summary>
	/// A leaf with a Renderer sets the extents directly. Otherwise, direct children with a Renderer
	/// are merged, the first one seeding the values through bndSet, and only children without a
	/// Renderer are searched deeper. Children spanning x from -1 to 1 and from 0 to 3 give minX -1
	/// and maxX 3.
	/// </summary>
	void CalculateBound (Transform trans)
	{
		if ((trans.childCount == 0) && (trans.GetComponent<Renderer> () != null)) {
			bnd = trans.GetComponent<Renderer> ().bounds;
			minX = (bnd.center.x - bnd.extents.x);
			maxX = (bnd.center.x + bnd.extents.x);
			minY = (bnd.center.y - bnd.extents.y);
			maxY = (bnd.center.y + bnd.extents.y);
			minZ = (bnd.center.z - bnd.extents.z);
			maxZ = (bnd.center.z + bnd.extents.z);
		} else {
			for (int i = 0; i < trans.childCount; i++) {
				if (trans.GetChild (i).GetComponent<Renderer> () != null) {
					tmpBnd = trans.GetChild (i).GetComponent<Renderer> ().bounds;
					if (!bndSet) {
						bndSet = true;
						minX = (tmpBnd.center.x - tmpBnd.extents.x);
						maxX = (tmpBnd.center.x + tmpBnd.extents.x);
						minY = (tmpBnd.center.y - tmpBnd.extents.y);
						maxY = (tmpBnd.center.y + tmpBnd.extents.y);
						minZ = (tmpBnd.center.z - tmpBnd.extents.z);
						maxZ = (tmpBnd.center.z + tmpBnd.extents.z);
					} else {
						if ((tmpBnd.center.x - tmpBnd.extents.x) < minX)
							minX = (tmpBnd.center.x - tmpBnd.extents.x);
						if ((tmpBnd.center.x + tmpBnd.extents.x) > maxX)
							maxX = (tmpBnd.center.x + tmpBnd.extents.x);
						if ((tmpBnd.center.y - tmpBnd.extents.y) < minY)
							minY = (tmpBnd.center.y - tmpBnd.extents.y);
						if ((tmpBnd.center.y + tmpBnd.extents.y) > maxY)
							maxY = (tmpBnd.center.y + tmpBnd.extents.y);
						if ((tmpBnd.center.z - tmpBnd.extents.z) < minZ)
							minZ = (tmpBnd.center.z - tmpBnd.extents.z);
						if ((tmpBnd.center.z + tmpBnd.extents.z) > maxZ)
							maxZ = (tmpBnd.center.z + tmpBnd.extents.z);
					}
				} else {
					// might have children 
					if (trans.GetChild (i).childCount != 0) {
						CalculateBound (trans.GetChild (i));
					}
				}
			}
		}
	}

	/// <summary>
	/// Matches iTween ease names exactly, case included; any other string, null or empty, falls
	/// back to easeInOutQuad.
	/// </summary>
	iTween.EaseType TranslateEase (string str_ease)
	{
		switch (str_ease) {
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
		default:
			return iTween.EaseType.easeInOutQuad;
		}
	}


}
