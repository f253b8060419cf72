/*
 * Rotates its object by 270 degrees about x once, in Start, relative to its current rotation.
 */
using UnityEngine;

public class Rotate270Degree : MonoBehaviour
{
	// if we get sd object from cloud and we reload in play it rotate not by 270 degreees
	// because we don't run fotate 270 in play
	// we use that script to solve that problem
	// then we destroy that script
	void Start ()
	{
		transform.Rotate (270.0f,0f,0f);
	}

	void Update ()
	{
		
	}
}
