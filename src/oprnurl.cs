/*
 * Passes string.Empty to Application.OpenURL once at start.
 */
using UnityEngine;

public class oprnurl : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Application.OpenURL(string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
