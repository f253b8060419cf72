using UnityEngine;

public class set_depth_of_cameras : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Camera>().depth = -10;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
