/*
 * Holds one public play_flag for other scripts to read or set; Start and Update are empty.
 */
using UnityEngine;



public class sound_assistant_var : MonoBehaviour {

	public bool play_flag;
	
	//--------------------------------------------------
	void Start () {
	
	}
	//--------------------------------------------------
	void Update () {
	
	}
	//--------------------------------------------------
}
