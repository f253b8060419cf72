/*
 * Prints Application.persistentDataPath, the platform's writable data folder, once at start.
 */
using UnityEngine;

public class printapppersist : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		
		print(Application.persistentDataPath);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
