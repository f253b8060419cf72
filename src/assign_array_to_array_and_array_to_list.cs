/*
 * Copies dd's elements into f, then points dd at rr; f keeps its own copy, so f[0] prints 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class assign_array_to_array_and_array_to_list : MonoBehaviour {
	public int[] dd={1,2,3,4,5,6};
	public int[] rr={4,3,2,1,0};
	private List<int> f=new List<int>();
	// Use this for initialization
	void Start () {
		f.AddRange(dd);
		dd=rr;
		print(f[0]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
