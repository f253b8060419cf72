/*
 * Runs a three-panel slideshow: dragging on this object moves the panels with the finger, a tap
 * toggles timed auto-advance, and GoNext or GoPrev slide the panels one width sideways. tmp_obj
 * holds the left, centre and right quads, and each finished move reorders that array and loads the
 * following texture into the panel waiting on the incoming side. is_moving blocks dragging and the
 * timer while a move runs, and rotating and status decide whether the wait coroutine advances
 * again and in which direction.
 */
using UnityEngine;
using System.Collections;

public class OnTouchScript1 : MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;
	private TextMesh textMesh;
	/// <summary>
	/// prev_x and prev_y hold the last world-space hit; delta_x is the x step since the previous
	/// touch call, and delta_x_for_up is the last step taken while y also changed, which picks the
	/// swipe direction on release.
	/// </summary>
	private float start_x,prev_x,prev_y,delta_x,delta_x_for_up,touch_width,t1,t2;
	private Vector3 deltaPosition,v;
	/// <summary>
	/// Set by GoNext or GoPrev and cleared by their tween callbacks; while true, touches do not
	/// drag and the timer does not advance.
	/// </summary>
	private bool is_moving;
	private bool touched_listener;
	/// <summary>
	/// Marks that this touch dragged the panels, so release counts as a swipe rather than a tap.
	/// </summary>
	private bool move_finger;

	public int num;

	void  OnEnable ()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_DragEnd += On_DragEnd;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	/// <summary>
	/// Called from both OnDisable and OnDestroy; removing a handler that is not subscribed does
	/// nothing for C# events.
	/// </summary>
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_DragEnd -= On_DragEnd;
	}

	public void  On_TouchStart (Gesture gesture)
	{
		// EasyTouch events are static and reach every instance, so each handler acts only when the
		// picked object is this one.
		if (gesture.pickObject == this.gameObject){

			// On_TouchDown clears rotating while the finger is held, and On_TouchUp restores this
			// saved value.
			prev_rotating = rotating;

			move_finger = false;
			touched_listener = true;
			Vector3 touchposition = new Vector3(EasyTouch.GetFingerPosition(0).x, EasyTouch.GetFingerPosition(0).y, 0f);
			ray  = Camera.main.ScreenPointToRay (touchposition);
			if ( Physics.Raycast(ray, out hit, 5000f))
			{
				start_x = hit.point.x;
				prev_x = hit.point.x;
				prev_y = hit.point.y;
			}
		}
	}

	public void  On_TouchDown (Gesture gesture)
	{
		if (gesture.pickObject == this.gameObject){
			// Pauses auto-advance, because wait checks rotating.
			rotating = false;

			touched_listener = true;
			Vector3 touchposition = new Vector3(EasyTouch.GetFingerPosition(0).x, EasyTouch.GetFingerPosition(0).y, 0f);
			ray  = Camera.main.ScreenPointToRay (touchposition);
			if ( Physics.Raycast(ray, out hit, 5000f))
			{
				// Calls where y has not changed leave delta_x_for_up alone, so a finger resting
				// before release keeps the earlier direction.
				if(hit.point.y != prev_y)
				{
					delta_x_for_up = hit.point.x - prev_x;
				}
				// Example: previous hit x 3.0 and current 2.5 give delta_x −0.5, which moves all
				// three panels 0.5 left. On a missed ray, delta_x and hit keep their last values.
				delta_x = hit.point.x - prev_x;
				prev_x = hit.point.x;
				prev_y = hit.point.y;
			}
			// Together the two branches drag the panels by any nonzero step, but only with no move
			// running and the hit inside the centre slot, e.g. x between 0 and 40 for SlideShow_x
			// 20 and width 40.
			if(delta_x>0 && !is_moving)
			{
				if(SlideShow_x-SlideShow_w/2<hit.point.x&&hit.point.x<SlideShow_x+SlideShow_w/2)
				{
					move_finger = true;
					v = tmp_obj[0].transform.position;
					tmp_obj[0].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
					v = tmp_obj[1].transform.position;
					tmp_obj[1].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
					v = tmp_obj[2].transform.position;
					tmp_obj[2].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
				}
			}
			if(delta_x<0 && !is_moving)
			{
				if(SlideShow_x-SlideShow_w/2<hit.point.x&&hit.point.x<SlideShow_x+SlideShow_w/2)
				{
					move_finger = true;
					v = tmp_obj[0].transform.position;
					tmp_obj[0].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
					v = tmp_obj[1].transform.position;
					tmp_obj[1].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
					v = tmp_obj[2].transform.position;
					tmp_obj[2].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
				}
			}
		}
	}

	public void  On_TouchUp (Gesture gesture)
	{
		if (gesture.pickObject == this.gameObject){
			rotating = prev_rotating;
			// A tap toggles auto-advance, and switching it on advances at once in the last
			// direction.
			if(!move_finger && !is_moving)
			{
				{
					rotating = !rotating;
					if(rotating && status == "next")
						GoNext();
					if(rotating && status == "prev")
						GoPrev();

					print (rotating);
				}
			}

			// After a drag, a positive delta_x_for_up goes to the next image and a negative one to
			// the previous.
			if(move_finger && touched_listener && !is_moving)
			{
				if(delta_x_for_up>0)
				{
					GoNext();
				}
				if(delta_x_for_up<0)
				{
					GoPrev();
				}
				touched_listener = false;
			}
		}
	}


	/// <summary>
	/// Tween duration and auto-advance pause, in seconds.
	/// </summary>
	private float _time = 0.5f;
	private float _wait_time = 3f;
	private bool rotating = true;
	private bool prev_rotating = true;
	private iTween.EaseType _ease = iTween.EaseType.easeOutQuad;
	private string status = "next";

	//######################### GoNext #########################
	void GoNext(){

		// Cancels a pending wait so that the countdown restarts after this move.
		StopAllCoroutines();
		status = "next";
		is_moving = true;
		// Left panel slides to the centre and the centre panel to the right; the two callbacks
		// together reorder tmp_obj once.
		iTween.MoveTo(tmp_obj[0],  iTween.Hash("x",SlideShow_x,"time",_time,"easetype",_ease,"oncomplete","MovingFinished1","oncompletetarget",gameObject));
		iTween.MoveTo(tmp_obj[1],  iTween.Hash("x",SlideShow_x + SlideShow_w,"time",_time,"easetype",_ease,"oncomplete","MovingFinished11","oncompletetarget",gameObject));
		v = tmp_obj[2].transform.position;
		// The right panel jumps, without a tween, to one width left of centre, where it becomes
		// the next incoming slide.
		tmp_obj[2].transform.position = new Vector3(SlideShow_x - SlideShow_w,v.y,v.z);

		StopAllCoroutines();
		// wait calls GoNext, which starts wait again, so auto-advance repeats.
		if(rotating)
			StartCoroutine(wait());
	}

	//######################### GoPrev #########################
	void GoPrev(){

		StopAllCoroutines();
		status = "prev";
		is_moving = true;
		// Mirrors GoNext: the centre slides left, the right panel slides to the centre, and the
		// left panel jumps to the right slot.
		iTween.MoveTo(tmp_obj[1],  iTween.Hash("x",SlideShow_x - SlideShow_w,"time",_time,"easetype",_ease,"oncomplete","MovingFinished2","oncompletetarget",gameObject));
		iTween.MoveTo(tmp_obj[2],  iTween.Hash("x",SlideShow_x,"time",_time,"easetype",_ease,"oncomplete","MovingFinished22","oncompletetarget",gameObject));
		v = tmp_obj[0].transform.position;
		tmp_obj[0].transform.position = new Vector3(SlideShow_x + SlideShow_w,v.y,v.z);

		StopAllCoroutines();
		if(rotating)
			StartCoroutine(wait());
	}

	public int current_index;
	public float SlideShow_x;

	void MovingFinished1()
	{
		// The first of the two GoNext callbacks still sees is_moving true, skips the body and
		// clears the flag; the second sees false and reorders, so each move reorders once.
		if(!is_moving)
		{
			GameObject tmp = tmp_obj[1];
			tmp_obj[1] = tmp_obj[0];
			tmp_obj[0] = tmp_obj[2];
			tmp_obj[2] = tmp;

			current_index++;
			// The new left panel gets the texture after the centre one. With gallery_size 6: index
			// 2 loads _texture[3], index 5 loads _texture[0], and index 6 resets to 0 and loads
			// _texture[1].
			if(current_index==gallery_size-1)
				tmp_obj[0].GetComponent<Renderer>().material.mainTexture = _texture[0];
			else if(current_index>=gallery_size)
			{
				current_index = 0;
				tmp_obj[0].GetComponent<Renderer>().material.mainTexture = _texture[current_index+1];
			}
			else
				tmp_obj[0].GetComponent<Renderer>().material.mainTexture = _texture[current_index+1];
		}
		is_moving = false;
	}

	void MovingFinished11()
	{
		if(!is_moving)
		{
			GameObject tmp = tmp_obj[1];
			tmp_obj[1] = tmp_obj[0];
			tmp_obj[0] = tmp_obj[2];
			tmp_obj[2] = tmp;

			current_index++;
			if(current_index==gallery_size-1)
				tmp_obj[0].GetComponent<Renderer>().material.mainTexture = _texture[0];
			else if(current_index==gallery_size)
			{
				current_index = 0;
				tmp_obj[0].GetComponent<Renderer>().material.mainTexture = _texture[current_index+1];
			}
			else
				tmp_obj[0].GetComponent<Renderer>().material.mainTexture = _texture[current_index+1];
		}
		is_moving = false;
	}

	void MovingFinished2()
	{
		if(!is_moving)
		{
			GameObject tmp = tmp_obj[1];
			tmp_obj[1] = tmp_obj[2];
			tmp_obj[2] = tmp_obj[0];
			tmp_obj[0] = tmp;

			current_index--;
			// The new right panel gets the texture before the centre one. With gallery_size 6:
			// index 3 loads _texture[2], index 0 loads _texture[5], and −1 becomes 5 and loads
			// _texture[4].
			if(current_index==0)
				tmp_obj[2].GetComponent<Renderer>().material.mainTexture = _texture[gallery_size - 1];
			else if(current_index==-1)
			{
				current_index = gallery_size - 1;
				tmp_obj[2].GetComponent<Renderer>().material.mainTexture = _texture[current_index-1];
			}
			else
				tmp_obj[2].GetComponent<Renderer>().material.mainTexture = _texture[current_index-1];
		}
		is_moving = false;
	}

	void MovingFinished22()
	{
		if(!is_moving)
		{
			GameObject tmp = tmp_obj[1];
			tmp_obj[1] = tmp_obj[2];
			tmp_obj[2] = tmp_obj[0];
			tmp_obj[0] = tmp;

			current_index--;
			if(current_index==0)
				tmp_obj[2].GetComponent<Renderer>().material.mainTexture = _texture[gallery_size - 1];
			else if(current_index==-1)
			{
				current_index = gallery_size - 1;
				tmp_obj[2].GetComponent<Renderer>().material.mainTexture = _texture[current_index-1];
			}
			else
				tmp_obj[2].GetComponent<Renderer>().material.mainTexture = _texture[current_index-1];
		}
		is_moving = false;
	}


	private void  On_DragStart (Gesture gesture)
	{
		
	}
	
	private void  On_Drag (Gesture gesture)
	{
		
	}
	
	private void  On_DragEnd (Gesture gesture)
	{
		
	}

	//####################### wait time ######################

	IEnumerator wait() {

		// Advances only if auto-advance is still on and no move is running.
		yield return new WaitForSeconds(_wait_time);
		if(rotating)
		{
			if(status == "next" && !is_moving)
				GoNext();
			if(status == "prev" && !is_moving)
				GoPrev();
		}
	}

	//=============================================================

	public Texture2D[] _texture = new Texture2D[6];
	/// <summary>
	/// Quads in slot order left, centre, right after each completed move.
	/// </summary>
	private GameObject[] tmp_obj = new GameObject[3];
	public int gallery_size = 6;
	public float SlideShow_w = 40f;

	// Use this for initialization
	void Start () {

		// Finds the quads by the names that SlideShowTest1 gives them for the same num.
		tmp_obj[0] = GameObject.Find("SlideShow_"+num.ToString()+"_prev");
		tmp_obj[1] = GameObject.Find("SlideShow_"+num.ToString()+"_current");
		tmp_obj[2] = GameObject.Find("SlideShow_"+num.ToString()+"_next");

		EasyTouch.SetStationnaryTolerance(0);
		// Auto-select makes EasyTouch fill gesture.pickObject, which the touch handlers compare
		// with this object.
		EasyTouch.SetEnableAutoSelect(true);

		StartCoroutine (wait());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
