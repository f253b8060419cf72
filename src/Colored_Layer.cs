/*
 * Builds one animated, rounded-corner colored panel under a given parent from packed parameter
 * arrays. The constructor copies the arrays into lists and rescales some entries. It then creates
 * a GameObject with a fan-triangulated mesh, a box collider and a tinted material, optionally
 * attaches a LinkButton, and starts an entry tween and an exit tween. The f list is state shared
 * by every later method, so CreatMesh and the tweens see its rescaled values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Colored_Layer
{
	public  GameObject MAIN_PARENT;
	public GameObject middle_parent1;
	MeshRenderer meshRendererComponent;

	/// <summary>
	/// These lists are copies of the constructor's arrays. The indexing below needs s to have at
	/// least nine entries, texture at least six and f at least forty, or it throws.
	/// </summary>
	List<string> s = new List<string> ();
	List<Texture2D> texture = new List<Texture2D> ();
	List<float> f = new List<float> ();
	List<int> iii = new List<int> ();

	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;


	int z;
	GameObject myBackGroundTextObject;

	static Dictionary<string, int> fe;

	public Colored_Layer (int _num,float _X, float _Y,float _Z, float _W, float _H, int _z,
		Texture2D[] _texture, float[] _f, string[] _s, int[] _i, GameObject _parent)
	{
		num = _num;
		X = _X;
		Y = _Y;
		Z = _Z;
		W = _W;
		H = _H;
		// Depth is shifted by one, so even _z = 0 gives a nonzero collider depth. For _z = 0, z =
		// 1 gives depth 0.02 and render queue 4002, and each higher layer draws two queue slots
		// later.
		z = _z + 1;

		s.AddRange (_s);
		texture.AddRange (_texture);
		f.AddRange (_f);
		iii.AddRange (_i);

		MAIN_PARENT = _parent;

		// string s_x_point_map, string s_y_point_map:
		string[] s_x_point_map = s [5].Split (',');
		string[] s_y_point_map = s [6].Split (',');

		// float x_point_map, y_point_map
		float[] x_point_map = new float[s_x_point_map.Length];
		float[] y_point_map = new float[s_y_point_map.Length];

		// Each comma-separated entry becomes one float, and an entry that fails to parse leaves 0
		// in its slot. s[7] and s[8] below stay raw strings.
		for (int i = 0; i < s_x_point_map.Length; i++)
		{
			// for each tempPos
			float.TryParse(s_x_point_map[i], out x_point_map[i]); // convert to float
		}
		for (int i = 0; i < s_y_point_map.Length; i++)
		{
			// for each tempPos
			float.TryParse(s_y_point_map[i], out y_point_map[i]); // convert to float
		}

		//========================================================================

		// string point_icon_map, string point_title_map:
		string[] point_icon_map = s [7].Split (',');
		string[] point_title_map = s [8].Split (',');

		Texture2D[] buttonTexturePassed = new Texture2D[6];
		for (int i=0; i<6; ++i) {
			buttonTexturePassed [i] = texture [i];
		}

		// The y values of the start offset, entry target and exit target are negated, so a
		// positive incoming y moves the panel down in local space.
		f [5] *= -1f;
		f [7] *= -1f;
		f [9] *= -1f;

		// Delays and durations arrive in milliseconds and become seconds for iTween.
		f [17] = f [17] / 1000f;
		f [18] = f [18] / 1000f;
		f [19] = f [19] / 1000f;
		f [20] = f [20] / 1000f;

		// The exit delay is counted from creation by adding the entry delay and duration. With
		// 500, 1000 and 2000 ms, the exit starts after 0.5 + 1.0 + 2.0 = 3.5 seconds.
		f [19] = f [19] + f [17] + f [18];




		middle_parent1 = new GameObject ();

		myBackGroundTextObject = new GameObject ("colored_layer_" + num.ToString ());
		myBackGroundTextObject.AddComponent<MeshFilter> ();
		myBackGroundTextObject.AddComponent<BoxCollider> ().size = new Vector3 (f [2], f [3], (z*0.02f));

		// The mesh must be assigned before CreatMesh, which writes vertices and triangles through
		// this MeshFilter.
		myBackGroundTextObject.GetComponent<MeshFilter> ().mesh = new Mesh ();
		myBackGroundTextObject.GetComponent<MeshFilter> ().mesh.Clear ();

		CreatMesh();

		myBackGroundTextObject.AddComponent<MeshRenderer> ();
		myBackGroundTextObject.GetComponent<MeshRenderer> ().material = Resources.Load ("Material/back_ground_text", typeof(Material)) as Material;
		myBackGroundTextObject.GetComponent<Renderer> ().material.renderQueue = 4000 + z*2;

		myBackGroundTextObject.GetComponent<Renderer> ().material.color = new Color (f [28], f [29], f [30], f [31]);

		// When the entry (f[11]) and its fade are enabled, the panel starts fully transparent so that
		// tween_1 can raise its alpha to 1.
		if (f [11] > 0.5 && f [11] < 1.5 && f [15] > 0.5 && f [15] < 1.5) {
			myBackGroundTextObject.GetComponent<Renderer> ().material.color = new Color (f [28], f [29], f [30], 0);
		}

		myBackGroundTextObject.transform.Rotate (new Vector3 (0,0, -1 * f[10]));
		myBackGroundTextObject.transform.parent = MAIN_PARENT.transform;

		// This is the layer origin plus the start offset. The tween targets are local too, because
		// both tweens pass islocal true.
		myBackGroundTextObject.transform.localPosition = new Vector3 (X + f[4], Y + f[5], Z);

		// No button is added only when f[21] rounds to 0 and s[3] is empty or a single space.
		// Every other case gets a LinkButton, and an empty s[3] becomes Nand.
		if (f [21] > -0.5f && f [21] < 0.5 && (s[3] == string.Empty || s[3] == " "))  {
			// nothing
		}
		else{
			LinkButton lb = myBackGroundTextObject.AddComponent<LinkButton> ();
			if (s[3] == string.Empty || s[3] == " ") {
				s[3] += "Nand";
			}
			lb.SetParameter (f [21], s[3], buttonTexturePassed, f [22], middle_parent1,
				new float[] {0, 0, 0, 0}, f [39], x_point_map, y_point_map, point_title_map, point_icon_map);
			lb.instantNumber = num;
			lb.pctOrTxt = 9;
		}
		tween_1 ();
		tween_2 ();


	}
	//End


	public void tween_1()
	{
		// A flag counts as set when its value lies strictly between 0.5 and 1.5. f[11] gates the
		// entry, f[13] adds a move to (f[6], f[7]) and f[15] adds a fade to full alpha, all with
		// the ease named in s[0].
		if (f [11] > 0.5 && f [11] < 1.5) {
			if (f [13] > 0.5 && f [13] < 1.5) {
				iTween.MoveTo (myBackGroundTextObject, iTween.Hash ("islocal", true, "x", f [6], "y", f [7],"delay", f[17], "time", f [18],"easetype", TranslateEase (s [0])));
			}
			if (f [15] > 0.5 && f [15] < 1.5) {
				iTween.FadeTo (myBackGroundTextObject, iTween.Hash ("alpha", 1, "delay", f[17], "time", f [18],"easetype", TranslateEase (s [0])));
			}
		}
	}
	public void tween_2()
	{
		// The exit follows the same pattern. f[12] gates it, f[14] moves to (f[8], f[9]) and f[16]
		// fades to alpha 0. Both name MovingFinished as the completion message sent to the panel
		// object, whose MovingFinishedTarget calls MovingFinished here.
		if (f [12] > 0.5 && f [12] < 1.5) {
			myBackGroundTextObject.AddComponent<MovingFinishedTarget> ().movingFinished = MovingFinished;
			if (f [14] > 0.5 && f [14] < 1.5) {
				iTween.MoveTo (myBackGroundTextObject, iTween.Hash ("islocal", true, "x", f [8], "y", f [9],"delay", f[19], "time", f [20],"easetype", TranslateEase (s [1]), "oncomplete","MovingFinished","oncompletetarget",myBackGroundTextObject));
			}
			if (f [16] > 0.5 && f [16] < 1.5) {
				iTween.FadeTo (myBackGroundTextObject, iTween.Hash ("alpha", 0, "delay", f[19], "time", f [20],"easetype", TranslateEase (s [1]), "oncomplete","MovingFinished","oncompletetarget",myBackGroundTextObject));
			}
		}
	}
	public void MovingFinished() 
	{ 
		Debug.Log("MovingFinished");
		UnityEngine.Object.Destroy (myBackGroundTextObject);
	}

	/// <summary>
	/// Maps an iTween ease name to its enum value. Any unrecognised or empty name falls back to
	/// easeInOutQuad.
	/// </summary>
	private iTween.EaseType TranslateEase(string str_ease)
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

	public void CreatMesh ()
	{
		// vertices:
		Vector3 vertex0 = new Vector3 (0, 0, 0);
		Vector3 vertex1 = new Vector3 (2, -1, 0);
		Vector3 vertex2 = new Vector3 (-2, -1, 0);
		Vector3 vertex3 = new Vector3 (-2, 1, 0);
		Vector3 vertex4 = new Vector3 (2, 1, 0);

		Vector3 v0 = new Vector3(0, 0, 0);

		// Half extents come from f[2] and f[3], and the corner radius from f[32].
		float par_width = f [2] / 2;
		float par_height = f [3] / 2;

		float par_radius = f [32];

		float x1, y1;
		float division_num = 30f;

		List<Vector3> vertices_list = new List<Vector3>();

		// The radius is clamped to the smaller half extent so that opposite arcs never overlap.
		// For width 4, height 2 and radius 3, the half extents are 2 and 1, so the radius becomes
		// 1 and the short sides become fully round.
		if (par_width < par_height) {
			if (par_radius > par_width) {
				par_radius = par_width;
			}
		} else {
			if (par_radius > par_height) {
				par_radius = par_height;
			}
		}

		// The centre is vertex 0. The outline then runs counter-clockwise from the lower end of
		// the right edge through four quarter arcs, top-right, top-left, bottom-left and
		// bottom-right, each sampled in steps of 1.57/30 radians.
		vertices_list.Add (v0);
		vertices_list.Add (new Vector3 (par_width, -1 * (par_height - par_radius), 0));

		for(float cnt_angle = 0; cnt_angle < (1.57f); cnt_angle += (1.57f/division_num)) {
			x1 = par_radius * Mathf.Sin (cnt_angle);
			y1 = par_radius * Mathf.Cos (cnt_angle);
			vertices_list.Add (new Vector3 (par_width - par_radius + y1, par_height - par_radius + x1, 0));
		}

		vertices_list.Add (new Vector3 (par_width - par_radius, par_height, 0));

		for (float cnt_angle = (1.57f); cnt_angle > 0; cnt_angle -= (1.57f/division_num)) {
			x1 = par_radius * Mathf.Sin (cnt_angle);
			y1 = par_radius * Mathf.Cos (cnt_angle);
			vertices_list.Add (new Vector3 (-1 * (par_width - par_radius) - y1, par_height - par_radius + x1, 0));
		}

		vertices_list.Add (new Vector3 (-1 * par_width, par_height - par_radius, 0));

		for(float cnt_angle = 0; cnt_angle < (1.57f); cnt_angle += (1.57f/division_num)) {
			x1 = par_radius * Mathf.Sin (cnt_angle);
			y1 = par_radius * Mathf.Cos (cnt_angle);
			vertices_list.Add (new Vector3 (-1 * (par_width - par_radius) - y1, -1 * (par_height - par_radius) - x1, 0));
		}

		vertices_list.Add (new Vector3 (-1 * (par_width - par_radius), -1 * par_height, 0));

		for (float cnt_angle = (1.57f); cnt_angle > 0; cnt_angle -= (1.57f/division_num)) {
			x1 = par_radius * Mathf.Sin (cnt_angle);
			y1 = par_radius * Mathf.Cos (cnt_angle);
			vertices_list.Add (new Vector3 (par_width - par_radius + y1, -1 * (par_height - par_radius) - x1, 0));
		}

		for (int i = 0; i < vertices_list.Count; i++) {
			myBackGroundTextObject.GetComponent<MeshFilter> ().mesh.vertices = vertices_list.ToArray ();
		}

		List<int> triangles_list = new List<int> ();
		// This is a triangle fan around vertex 0. Ordering each triangle i, 0, i+1 makes it
		// clockwise seen from negative z, which Unity treats as the front face. The extra triangle
		// closes the fan from the last vertex back to vertex 1.
		for (int i = 1; i < vertices_list.Count - 1; i++) {
			triangles_list.Add (i);
			triangles_list.Add (0);
			triangles_list.Add (i+1);
		}
		triangles_list.Add (vertices_list.Count-1);
		triangles_list.Add (0);
		triangles_list.Add (1);

		myBackGroundTextObject.GetComponent<MeshFilter> ().mesh.triangles = triangles_list.ToArray ();

		myBackGroundTextObject.GetComponent<MeshFilter> ().mesh.RecalculateNormals ();
		myBackGroundTextObject.GetComponent<MeshFilter> ().mesh.RecalculateBounds ();

		Mesh checkMesh = myBackGroundTextObject.GetComponent<MeshFilter> ().mesh;
	}
}
