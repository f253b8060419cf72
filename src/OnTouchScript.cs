/*
 * Runs a three-slot picture slideshow on this object. EasyTouch touches on it either toggle
 * auto-play or, when dragged inside the slideshow width, swipe to the next or previous picture. A
 * transition tweens a value between -0.5 and 0.5 and rebuilds two quad meshes each frame, so a
 * border wipes across. On completion the slot arrays rotate and the following picture is loaded
 * into the free slot. is_moving blocks overlapping transitions, status keeps the direction, and
 * the wait coroutine drives auto-play while rotating is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnTouchScript : MonoBehaviour
{
	Ray ray;
	RaycastHit hit;
	TextMesh textMesh;

	float start_x;
	float prev_x;
	float prev_y;
	float delta_x;
	float delta_x_for_up;
	float touch_width;
	float t1;
	float t2;
	Vector3 deltaPosition;
	Vector3 v;
	bool is_moving;
	bool touched_listener;
	bool move_finger;

	public int num;
	public int gallery_size;

	public int current_index;

	public float SlideShow_x;
	public float SlideShow_w;

	float _time = 1f;
	float _wait_time = 3f;
	Vector3 p0, p1, p2, p3;
	Vector2 uv0, uv1, uv2, uv3;
	bool rotating = true;
	bool prev_rotating = true;
	iTween.EaseType _ease = iTween.EaseType.easeOutQuad;
	string status = "next";

	void OnEnable ()
	{
		// Handlers are removed in both OnDisable and OnDestroy; removing one that is not
		// subscribed does nothing, so the double call is harmless.
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable ()
	{
		UnsubscribeEvent ();
	}

	void OnDestroy ()
	{
		UnsubscribeEvent ();
	}

	void UnsubscribeEvent ()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	public void On_TouchStart (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			// rotating is saved so releasing the touch can restore it after On_TouchDown pauses
			// auto-play.
			prev_rotating = rotating;
			move_finger = false;
			touched_listener = true;
			v = new Vector3 (EasyTouch.GetFingerPosition (0) .x, EasyTouch.GetFingerPosition (0) .y, 0f);
			ray = Camera.main.ScreenPointToRay (v);
			if (Physics.Raycast (ray, out hit, 5000f)) {
				start_x = hit.point.x;
				prev_x = hit.point.x;
				prev_y = hit.point.y;
			}
		}
	}



	public void On_TouchDown (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			rotating = false;
			touched_listener = true;

			v = new Vector3 (EasyTouch.GetFingerPosition (0) .x, EasyTouch.GetFingerPosition (0) .y, 0f);
			ray = Camera.main.ScreenPointToRay (v);
			if (Physics.Raycast (ray, out hit, 5000f)) {
				// delta_x_for_up changes only when the vertical hit point changes; On_TouchUp
				// reads it to pick the swipe direction.
				if (hit.point.y != prev_y)
					delta_x_for_up = hit.point.x - prev_x;
				delta_x = hit.point.x - prev_x;
				prev_x = hit.point.x;
				prev_y = hit.point.y;
			}

			// Any horizontal movement inside SlideShow_x ± SlideShow_w/2 marks the touch as a
			// swipe. With x 0 and width 2, hits between -1 and 1 count.
			if (delta_x > 0 && !is_moving) {
				if (SlideShow_x - SlideShow_w / 2 < hit.point.x)
					if (hit.point.x < SlideShow_x + SlideShow_w / 2)
						move_finger = true;
			}

			if (delta_x < 0 && !is_moving) {
				if (SlideShow_x - SlideShow_w / 2 < hit.point.x)
					if (hit.point.x < SlideShow_x + SlideShow_w / 2)
						move_finger = true;
			}
		}
	}

	public void On_TouchUp (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			rotating = prev_rotating;

			print ("SlidShow On_TouchUp");

			// A tap with no swipe toggles auto-play; turning it on continues at once in the last
			// direction.
			if (!move_finger && !is_moving) {
				rotating = !rotating;
				if (rotating && status == "next")
					GoNext ();
				if (rotating && status == "prev")
					GoPrev ();
				
				print (rotating);
			}
			if (move_finger && touched_listener && !is_moving) {
				// A positive drag goes next, a negative one goes previous, and zero does neither.
				if (delta_x_for_up > 0)
					GoNext ();

				if (delta_x_for_up < 0)
					GoPrev ();
				touched_listener = false;
			}
		}
	}


	void GoNext ()
	{
		// Stopping coroutines cancels any pending auto-advance so only one timer runs; the new one
		// starts alongside the one-second tween.
		StopAllCoroutines ();
		status = "next";
		is_moving = true;

		iTween.ValueTo (gameObject, iTween.Hash ("from", -0.5f, "to", 0.5f, "time", _time, "onupdatetarget", gameObject, "onupdate",
			"tweenOnUpdateCallBackForNext", "oncomplete", "MovingFinished1", "oncompletetarget", gameObject, "easetype", _ease));

		StopAllCoroutines ();
		if (rotating)
			StartCoroutine (wait ());
	}

	void GoPrev ()
	{
		print ("GoPrev");
		StopAllCoroutines ();
		status = "prev";
		is_moving = true;

		iTween.ValueTo (gameObject, iTween.Hash ("from", 0.5f, "to", -0.5f, "time", _time, "onupdatetarget", gameObject, "onupdate",
			"tweenOnUpdateCallBackForPrev", "oncomplete", "MovingFinished2", "oncompletetarget", gameObject, "easetype", _ease));

		StopAllCoroutines ();
		if (rotating)
			StartCoroutine (wait ());
	}

	void tweenOnUpdateCallBackForNext (float newValue)
	{
		// Slot 0 covers the left edge up to newValue and slot 1 covers the rest, with UVs cropped
		// to match, so each picture stays still while the border moves. At newValue 0, each shows
		// half of its texture.
		p0 = new Vector3 (newValue, -0.5f, 0f);
		p1 = new Vector3 (newValue, 0.5f, 0f);	
		p2 = new Vector3 (-0.5f, 0.5f, 0f);
		p3 = new Vector3 (-0.5f, -0.5f, 0f);
		_mesh [0].vertices = new Vector3[]{p0, p1, p2, p3};
	
		p0 = new Vector3 (0.5f, -0.5f, 0f);
		p1 = new Vector3 (0.5f, 0.5f, 0f);	
		p2 = new Vector3 (newValue, 0.5f, 0f);
		p3 = new Vector3 (newValue, -0.5f, 0f);
		_mesh [1].vertices = new Vector3[]{p0, p1, p2, p3};


		uv0 = new Vector2 (0.5f + newValue, 0f);
		uv1 = new Vector2 (0.5f + newValue, 1f);	
		uv2 = new Vector2 (0f, 1f);	
		uv3 = new Vector2 (0f, 0f);	
		_mesh [0].uv = new Vector2[]{uv0, uv1, uv2, uv3};

		uv0 = new Vector2 (1f, 0f);
		uv1 = new Vector2 (1f, 1f);	
		uv2 = new Vector2 (0.5f + newValue, 1f);	
		uv3 = new Vector2 (0.5f + newValue, 0f);	
		_mesh [1].uv = new Vector2[]{uv0, uv1, uv2, uv3};
	}

	void tweenOnUpdateCallBackForPrev (float newValue)
	{
		// The mirror of the next wipe: slot 2 grows in from the right edge as slot 1 shrinks
		// toward the left.
		p0 = new Vector3 (0.5f, -0.5f, 0f);
		p1 = new Vector3 (0.5f, 0.5f, 0f);	
		p2 = new Vector3 (newValue, 0.5f, 0f);
		p3 = new Vector3 (newValue, -0.5f, 0f);
		_mesh [2].vertices = new Vector3[]{p0, p1, p2, p3};

		p0 = new Vector3 (newValue, -0.5f, 0f);
		p1 = new Vector3 (newValue, 0.5f, 0f);	
		p2 = new Vector3 (-0.5f, 0.5f, 0f);
		p3 = new Vector3 (-0.5f, -0.5f, 0f);
		_mesh [1].vertices = new Vector3[]{p0, p1, p2, p3};


		uv0 = new Vector2 (1f, 0f);
		uv1 = new Vector2 (1f, 1f);	
		uv2 = new Vector2 (0.5f + newValue, 1f);	
		uv3 = new Vector2 (0.5f + newValue, 0f);	
		_mesh [2].uv = new Vector2[]{uv0, uv1, uv2, uv3};

		uv0 = new Vector2 (0.5f + newValue, 0f);
		uv1 = new Vector2 (0.5f + newValue, 1f);	
		uv2 = new Vector2 (0f, 1f);	
		uv3 = new Vector2 (0f, 0f);	
		_mesh [1].uv = new Vector2[]{uv0, uv1, uv2, uv3};
	}


	void MovingFinished1 ()
	{	// next        
		is_moving = false;

		// After a next, the shown picture moves from slot 0 to slot 1, the old one goes to slot 2,
		// and slot 0 is refilled with the following picture.
		GameObject tmp_gm = tmp_obj [1];
		tmp_obj [1] = tmp_obj [0];
		tmp_obj [0] = tmp_obj [2];
		tmp_obj [2] = tmp_gm;


		Mesh tmp_msh = _mesh [1];
		_mesh [1] = _mesh [0];
		_mesh [0] = _mesh [2];
		_mesh [2] = tmp_msh;

		current_index++;


		// With gallery_size 4: going from index 2 to 3 preloads texture 0, and going from 3 to 4
		// wraps the index to 0 and preloads texture 1.
		if (current_index == gallery_size - 1) {
			print ("if 1");
			tmp_obj [0].GetComponent<Renderer>().material.mainTexture = _texture [0];
		} else if (current_index == gallery_size) {
			print ("if 2");
			current_index = 0;
			tmp_obj [0].GetComponent<Renderer>().material.mainTexture = _texture [current_index + 1];
		} else {
			print ("if 3");
			tmp_obj [0].GetComponent<Renderer>().material.mainTexture = _texture [current_index + 1];
		}
	}

	void MovingFinished2 ()
	{	// prev
		is_moving = false;

		GameObject tmp_gm = tmp_obj [1];
		tmp_obj [1] = tmp_obj [2];
		tmp_obj [2] = tmp_obj [0];
		tmp_obj [0] = tmp_gm;


		Mesh tmp_msh = _mesh [1];
		_mesh [1] = _mesh [2];
		_mesh [2] = _mesh [0];
		_mesh [0] = tmp_msh;

		current_index--;

		// With gallery_size 4: going from index 1 to 0 preloads texture 3, and going from 0 to -1
		// wraps to 3 and preloads texture 2.
		if (current_index == 0) {
			tmp_obj [2].GetComponent<Renderer>().material.mainTexture = _texture [gallery_size - 1];
		} else if (current_index == -1) {
			current_index = gallery_size - 1;
			tmp_obj [2].GetComponent<Renderer>().material.mainTexture = _texture [current_index - 1];
		} else {
			tmp_obj [2].GetComponent<Renderer>().material.mainTexture = _texture [current_index - 1];
		}
	}


	IEnumerator wait ()
	{
		yield return new WaitForSeconds (_wait_time);

		// It advances only if auto-play is still on and no transition is running; GoNext and
		// GoPrev restart this timer, which forms the loop.
		if (rotating) {
			if (status == "next" && !is_moving)
				GoNext ();
			if (status == "prev" && !is_moving)
				GoPrev ();
		}
	}

	void Start ()
	{
		EasyTouch.SetStationnaryTolerance (0f);
		// Auto-select makes EasyTouch fill pickObject, which every handler compares with this
		// object.
		EasyTouch.SetEnableAutoSelect (true);
	}

	/// <summary>
	/// Slot 0 holds the next picture, slot 1 the shown one and slot 2 the previous one; tmp_obj
	/// runs parallel to _mesh. gallery_size must not exceed the filled entries of _texture.
	/// </summary>
	public Mesh[] _mesh = new Mesh[3];
	public Texture2D[] _texture = new Texture2D[6];
	public GameObject[] tmp_obj = new GameObject[3];

	public void startShow ()
	{
		// _mesh, _texture, tmp_obj and gallery_size must be set before this starts the auto-play
		// loop.
		StartCoroutine (wait ());
	}
}
