/*
 * While enabled, receives EasyTouch start, down and up events, and prints the name of the picked
 * object when a touch is released.
 */
using UnityEngine;

public class printTouchedName : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	#region Easy Touch Instance Custom Event Use
	/// <summary>
	/// Handlers are added on enable and removed on both disable and destroy, so a disabled
	/// component gets no touch events.
	/// </summary>
	void OnEnable()
	{		
		EasyTouch.On_TouchStart+=new EasyTouch.TouchStartHandler(On_TouchStart);
		EasyTouch.On_TouchDown+=new EasyTouch.TouchDownHandler(On_TouchDown);
		EasyTouch.On_TouchUp +=new EasyTouch.TouchUpHandler(On_TouchUp);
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
		EasyTouch.On_TouchDown-=new EasyTouch.TouchDownHandler(On_TouchDown);
		EasyTouch.On_TouchUp -=new EasyTouch.TouchUpHandler(On_TouchUp);
	}
	
	public void On_TouchStart (Gesture gesture)
	{
			
	}
	
	/// <summary>
	/// On_s the touch down.
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	public void On_TouchDown(Gesture gesture)
	{
	}
	
	
	/// <summary>
	/// On_s the touch up.
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	public void On_TouchUp (Gesture gesture)
	{

		if (gesture.pickObject != null)
			print("*******  " + gesture.pickObject.name);
	}
	#endregion
}
