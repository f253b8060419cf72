/*
 * Logs every EasyTouch touch start, plus a second line when the picked object is the one carrying
 * this script.
 */
using UnityEngine;

public class touchTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#region Easy Touch Instance Custom Event Use
	void OnEnable()
	{		
		EasyTouch.On_TouchStart+=new EasyTouch.TouchStartHandler(On_TouchStart);
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart-=new EasyTouch.TouchStartHandler(On_TouchStart);
	
	}
	
	//EasyTouch Override
	public void On_TouchStart (Gesture gesture)
	{
		print(" 77777777777777777777777 in touch start");
		// Compares the object EasyTouch reports as touched with this component's own GameObject.
		if (gesture.pickObject==gameObject)
		{
				print(" 5555555555555555555555rt");
		}
	}
	
	#endregion
}
