/*
 * Moves mmm to x 100 after a 0.5 s delay over 2 s with easeInBack; iTween then calls
 * MovingFinished on mmm, so this method runs only if this script is on mmm.
 */
using UnityEngine;

public class movingfinishedtest : MonoBehaviour {
	public GameObject mmm;
	// Use this for initialization
	void Start () {
		iTween.MoveTo(mmm,iTween.Hash("x",100,"delay",0.5f,"time",2,"easetype",iTween.EaseType.easeInBack,
			"oncomplete","MovingFinished",
			"oncompletetarget",mmm
			));
	}
	public void MovingFinished () {
		Debug.Log("MovingFinished");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
