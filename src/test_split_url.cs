/*
 * Starts a WWW request and prints its url together with the last '/'-separated segment of it.
 */
using UnityEngine;

public class test_split_url : MonoBehaviour {


	// Use this for initialization
	void Start () {
		WWW mw=new WWW("http://assets.example/server/asset/dc62ea1f86ba68d2dc6ad17923d4b941.461");
		string[]split_url=mw.url.Split('/');
		print("======== split_url: "+ mw.url +"  split_url[split_url.Length-1]: "+split_url[split_url.Length-1]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
