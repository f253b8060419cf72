/*
 * Writes one message to the Unity log when the scene starts.
 */
using UnityEngine;

public class debuggfromandroid : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("here on android");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
