/*
 * Each frame, changes the X and Z scale of the object named "Circle" by the Vertical axis times
 * scaleSpeed, and spins it about Y at rotSpeed degrees per second.
 */
using UnityEngine;

public class creat_circle : MonoBehaviour {

	private Transform circle;
	public float scaleSpeed;
	public float rotSpeed;
	void Awake ()
	{
		 circle=GameObject.Find("Circle").transform;
	}
	
	// Update is called once per frame
	void Update () {

		float scale=Input.GetAxis("Vertical")*scaleSpeed*Time.deltaTime;
		circle.localScale += new Vector3(scale,0,scale);
		circle.Rotate(Vector3.up*rotSpeed*Time.deltaTime);
	}
}
