using UnityEngine;

public class Start1 : MonoBehaviour {

	public GUIText gui;
	// Use this for initialization
	void Start () {
		print("====");print("====");print("====");
		gui.text = Application.temporaryCachePath;
		print("====");print("====");print("====");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
