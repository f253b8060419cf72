/*
 * Builds one picture on the AR target from a row of settings: a textured sprite object under a
 * given parent, placed, scaled, rotated and drawn in a fixed stacking order, then optionally made
 * into a link and animated in and out with iTween. The constructor does all the work in one pass.
 * The lists f and s are read by fixed index, so each slot has a meaning the caller must follow.
 * Some values are adjusted in place first, and tween_1 and tween_2 read those adjusted values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pct
{
	public GameObject MAIN_PARENT;
	public GameObject pct_cube;
	public GameObject middle_parent1;
	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	int z;// size for every picture
	List<string> s = new List<string> ();
	List<Texture2D> texture = new List<Texture2D> ();
	List<float> f = new List<float> ();
	List<int> iii = new List<int> ();
	static Dictionary<string,int> fj;
	public Pct (int _num, float _X, float _Y, float _Z, float _W, float _H, int _z,
		Texture2D[] _texture, float[] _f, string[] _s, int[] _i, GameObject _parent)
	{
		
		num = _num;
		X = _X;
		Y = _Y;
		Z = _Z;
		W = _W;
		H = _H;
		// z is shifted by one so even _z of 0 gets depth and order: _z of 2 gives z of 3, a
		// collider depth of 0.06 and a renderQueue of 4007, so later pictures draw over earlier
		// ones.
		z = _z+1;
		s.AddRange (_s);
		texture.AddRange (_texture);
		f.AddRange (_f);
		iii.AddRange (_i);
		MAIN_PARENT = _parent;
		for (int i = 0; i < f.Count; i++) {// because json value is not correct we check it in code
			// Values between -10000.3 and -10000.2 act as a missing-value marker and become 0, so
			// no later arithmetic uses them.
			if (f [i] < -10000.2f && f [i] > -10000.3f) {
				Debug.LogError ("Json has not some tags or value of them is not correct, insid pct, i: " + i + "f[" + i + "]: " + f [i]);
				if (i == 24)
					f [i] = 0;
				else
					f [i] = 0;
			}
		}

		// s needs at least seven entries and f at least twenty-six, or the indexing below throws.
		string[] s_x_point_map;
		string[] s_y_point_map;
		// s[3] and s[4] hold comma-separated numbers; TryParse leaves 0 in any part it cannot read
		// instead of throwing.
		s_x_point_map = s [3].Split (',');
		s_y_point_map = s [4].Split (',');
		float[] x_point_map;
		float[] y_point_map;
		x_point_map = new float[s_x_point_map.Length];
		y_point_map = new float[s_y_point_map.Length];
		for (int i = 0; i < s_x_point_map.Length; i++) {
			float.TryParse (s_x_point_map [i], out x_point_map [i]);
		}

		for (int i = 0; i < s_y_point_map.Length; i++) {
			float.TryParse (s_y_point_map [i], out y_point_map [i]);
		}

		string[] point_icon_map;
		string[] point_title_map;
		point_icon_map = s [5].Split (',');
		point_title_map = s [6].Split (',');

		Texture2D[] tex = new Texture2D[6];
		//orthography is rotated by 270 degrees I have to convert positation datat to work well
		f [5] *= -1f;
		f [7] *= -1f;
		f [9] *= -1f;
		// Timing values are divided by 1000 before they go to iTween as delay and time.
		f [17] = f [17] / 1000f;
		f [18] = f [18] / 1000f;
		f [19] = f [19] / 1000f;
		f [20] = f [20] / 1000f;
		// The out delay is made to count from the start, after the in delay and duration: 500,
		// 1000 and 2000 become 0.5, 1 and 2, so the out phase waits 3.5.
		f [19] = f [19] + f [17] + f [18];
		pct_cube = new GameObject ("pct_" + num.ToString ());

		pct_cube.AddComponent<Sprite35> ().BuildSprite35 ();
		pct_cube.GetComponent<BoxCollider> ().size = new Vector3 (1f, 1f, z * 0.02f);

		pct_cube.GetComponent<Renderer> ().material.renderQueue = 4000 + z * 2 + 1;

		// Rotations are applied while the object has no parent, so they are in world axes;
		// assigning the parent keeps that world rotation.
		pct_cube.transform.Rotate (-1f * f [24], 0f, 0f);

		pct_cube.transform.Rotate (0, 0, -1f * f [10]); // I do that for button touche


		middle_parent1 = new GameObject ("pct_cube_middle_parent1_" + num.ToString ());

		pct_cube.transform.parent = MAIN_PARENT.transform;

		// localPosition is set after parenting, so the base X, Y plus the offset f[4], f[5] is
		// relative to MAIN_PARENT.
		pct_cube.transform.localPosition = new Vector3 (X + f [4], Y + f [5], Z);

		pct_cube.transform.localScale = new Vector3 (f [2], f [3], 1f);

		Color cl = pct_cube.GetComponent<Renderer> ().material.color;

		pct_cube.GetComponent<Renderer> ().material.color = new Color (cl.r, cl.g, cl.b, 1f);

		// A setting counts as on when its value lies between 0.5 and 1.5, about 1. With the in
		// phase and its fade-in on, alpha starts at 0 so the fade has something to reveal.
		if (f [11] > 0.5 && f [11] < 1.5 && f [15] > 0.5 && f [15] < 1.5) {
			pct_cube.GetComponent<Renderer> ().material.color = new Color (cl.r, cl.g, cl.b, 0f);
		}

		pct_cube.GetComponent<Renderer> ().material.mainTexture = texture [0];

		// A LinkButton is added unless f[21] is about 0 and s[2] is empty or a single space; a
		// blank s[2] gets "Nand" appended before being passed on.
		if (!(f [21] > -0.5f && f [21] < 0.5 && (s [2] == string.Empty || s [2] == " "))) {
			pct_cube.AddComponent<LinkButton> ();

			if (s [2] == string.Empty || s [2] == " ")
				s [2] += "Nand";

			((LinkButton)pct_cube.GetComponent ("LinkButton")).SetParameter (f [21], s [2], tex, f [22], middle_parent1, new float[4], f [23], 
				x_point_map, y_point_map, point_title_map, point_icon_map);

			((LinkButton)pct_cube.GetComponent ("LinkButton")).instantNumber = num;

			((LinkButton)pct_cube.GetComponent ("LinkButton")).pctOrTxt = 0;
		}

		// The loop helper is set up only when f[25], the in-phase flag f[11] and the out-phase
		// flag f[12] are all on. It receives the four tween settings, the four enable flags, and
		// the position and colour captured here before any tween moves the object.
		if (f [25] > 0.5f && f [25] < 1.5f && f [11] > 0.5f && f [11] < 1.5f && f [12] > 0.5f && f [12] < 1.5f) {

			Hashtable iTween_MovingIn_ht = iTween.Hash ("islocal", true, "x", X + f [6], "y", Y + f [7], "delay", f [17], "time", f [18],
				                              "easetype", TranslateEase (s [0]));
			Hashtable iTween_FadeIn_ht = iTween.Hash ("islocal", true, "alpha", 1, "delay", f [17], "time", f [18],
				                             "easetype", TranslateEase (s [0]));

			Hashtable iTween_MovingOut_ht = iTween.Hash ("islocal", true, "x", X + f [8], "y", Y + f [9], "delay", f [19], "time", f [20],
				                               "easetype", TranslateEase (s [1]), "oncomplete", "MovingFinished", "oncompletetarget", pct_cube);
			Hashtable iTween_FadeOut_ht = iTween.Hash ("alpha", 0, "delay", f [19], "time", f [20],
				                              "easetype", TranslateEase (s [1]), "oncomplete", "MovingFinished", "oncompletetarget", pct_cube);

			MovingFinishedLoopPct script = pct_cube.AddComponent<MovingFinishedLoopPct> ();
			script.gm = pct_cube;

			script.move_in_hash = iTween_MovingIn_ht;
			script.fade_in_hash = iTween_FadeIn_ht;
			script.move_out_hash = iTween_MovingOut_ht;
			script.fade_out_hash = iTween_FadeOut_ht;
			script.has_move_in = f [13];
			script.has_fade_in = f [15];
			script.has_move_out = f [14];
			script.has_fade_out = f [16];

			script.firstTransformLocalPosVector3 = pct_cube.transform.localPosition;
			script.firstGmColor = pct_cube.GetComponent<Renderer> ().material.color;
		} else if (f [12] > 0.5f && f [12] < 1.5f)
			pct_cube.AddComponent<MovingFinishedTarget> ().movingFinished = MovingFinished;
		// Both phases start at once; the out phase holds back because of its combined delay.
		tween_1 ();
		tween_2 ();

	}

	public void tween_1 ()
	{
		// The in phase runs only if f[11] is on. Movement (f[13]) and fade (f[15]) each have their
		// own flag and share one delay, duration and ease from s[0].
		if (f [11] > 0.5 && f [11] < 1.5) {

			if (f [13] > 0.5 && f [13] < 1.5)
				iTween.MoveTo (pct_cube, iTween.Hash ("islocal", true, "x", X + f [6], "y", Y + f [7], "delay", f [17], "time",
					f [18], "easetype", TranslateEase (s [0])));

			if (f [15] > 0.5 && f [15] < 1.5)
				iTween.FadeTo (pct_cube, iTween.Hash ("alpha", 1,"delay", f [17], "time", f [18], "easetype", TranslateEase (s [0])));
		}
	}

	public void tween_2 ()
	{
		// The out phase mirrors tween_1, using flags f[12], f[14] and f[16], the out timings and
		// ease s[1], and naming MovingFinished as the completion call on pct_cube (its loop helper's, or
		// this class's through MovingFinishedTarget).
		if (f [12] > 0.5 && f [12] < 1.5) {

			if (f [14] > 0.5 && f [14] < 1.5)
				iTween.MoveTo (pct_cube, iTween.Hash ("islocal", true, "x", X + f [8], "y", Y + f [9], "delay", f [19], "time",
					f [20], "easetype", TranslateEase (s [1]), "oncomplete", "MovingFinished", "oncompletetarget", pct_cube));

			if (f [16] > 0.5 && f [16] < 1.5)
				iTween.FadeTo (pct_cube, iTween.Hash ("alpha", 0, "delay", f [19], "time", f [20], "easetype", TranslateEase (s [1]), 
					"oncomplete", "MovingFinished", "oncompletetarget", pct_cube));
		}
	}

	void MovingFinished ()
	{
		Object.Destroy (pct_cube);
	}

	iTween.EaseType TranslateEase (string str_ease)
	{
		// Names must match exactly, case included; any other string, null included, falls back to
		// easeInOutQuad.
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
		}
		return iTween.EaseType.easeInOutQuad;
	}
}
