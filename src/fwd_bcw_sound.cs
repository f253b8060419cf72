/*
 * Seeks an AudioSource when its object is clicked and slides the matching hand object to the click
 * point.
 */
using UnityEngine;



public class fwd_bcw_sound: MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;
	private float r;
	private GameObject hand;
	public int num;
	public AudioSource ad;
	public float lft;
	public float w;

	//--------------------------------------------------
	void Start () {
	
	}
	//--------------------------------------------------
	void Update () {
	
	}
	//--------------------------------------------------
	void OnMouseDown(){
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		if(Physics.Raycast(ray, out hit, 5000.0f)){
			// This is the fraction along a bar that starts at lft and is w wide: lft = -5, w = 10
			// and hit x = 0 give 0.5, half the clip.
			r = (hit.point.x-lft)/w;
			ad.time = ad.clip.length*r;
		}

		hand = GameObject.Find("sound_box_"+num+"_hand");
		iTween.MoveTo(hand, iTween.Hash("x",hit.point.x, "time", 0.5,"easetype",iTween.EaseType.easeInOutQuad));
	}
	//--------------------------------------------------

}
