/*
 * Replays a stored iTween animation on gm: MovingFinished puts it back at its saved local position
 * and restarts the move and fade tweens whose flags are set.
 */
using UnityEngine;
using System.Collections;

public class MovingFinishedLoopPct : MonoBehaviour{
	
	public GameObject gm;
	
	
	public Hashtable move_in_hash;
	public Hashtable fade_in_hash;
	public Hashtable move_out_hash;
	public Hashtable fade_out_hash;
	
	public float has_move_in;
	public float has_fade_in;
	public float has_move_out;
	public float has_fade_out;
	
	public Vector3 firstTransformLocalPosVector3;
	public Color firstGmColor;
	
    // Use this for initialization
    void Start(){

        
    }
	
	void MovingFinished() {
		
		gm.transform.localPosition = firstTransformLocalPosVector3;
		
		// A has_ value counts as set only between 0.5 and 1.5, so at 1; when fade-in is set, alpha
		// is zeroed first so the fade starts from transparent.
		if(has_fade_in > 0.5f && has_fade_in < 1.5f)
			gm.GetComponent<Renderer>().material.color = new Color (firstGmColor.r, firstGmColor.g, firstGmColor.b, 0);
		
		if(has_move_in > 0.5f && has_move_in < 1.5f)
			iTween.MoveTo(gm, move_in_hash);
		if(has_fade_in > 0.5f && has_fade_in < 1.5f)
			iTween.FadeTo(gm, fade_in_hash);

		if(has_move_out > 0.5f && has_move_out < 1.5f)
			iTween.MoveTo(gm, move_out_hash);
		if(has_fade_out > 0.5f && has_fade_out < 1.5f)
			iTween.FadeTo(gm, fade_out_hash);
		

    }
}
