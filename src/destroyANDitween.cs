/*
 * Starts a three-second iTween move of pct_cube toward x 100; when the move ends, MovingFinished
 * destroys the cube.
 */
using UnityEngine;

public class destroyANDitween : MonoBehaviour {
	public GameObject pct_cube;

	// Use this for initialization
	void Start () {
		iTween.MoveTo(pct_cube,iTween.Hash("x",100,"delay",0,"time",3,"oncomplete","MovingFinished","oncompletetarget",gameObject));


	}
	
	void MovingFinished () {
		Destroy(pct_cube);
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
