/*
 * Creates ten empty GameObjects at start, and gm keeps a reference only to the last one.
 */
using UnityEngine;

public class ramtest : MonoBehaviour {
	private GameObject gm;

	// Use this for initialization
	void Start () {
		for(int i=0;i<10;i++)
		{
			 gm=new GameObject();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
