/*
 * Orbits the camera target2 around rotationCenter, turning it steadily about world up while
 * rotating is set and also under EasyTouch input. A one-finger drag yaws and tilts the camera, and
 * pinches change its field of view. Handlers are attached in OnEnable and detached in OnDisable
 * and OnDestroy, so input moves the camera only while the component is enabled. The cancel
 * handlers raise newPivot when a finger is still down, and On_TouchDown reads it.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {

	public bool rotating = true;
	public float speed = 20;
	public GameObject target;
	public Camera target2;

	public Transform rotationCenter;

	private bool newPivot = false;
	private Vector3 deltaPosition;


	/// <summary>
	/// Speed is in degrees per second and is scaled by frame time, so 20 at 0.02 s per frame turns
	/// the camera 0.4 degrees.
	/// </summary>
	void Update () 
	{
		if (rotating)
		target2.transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
	
	
	private void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown +=On_TouchDown;
		EasyTouch.On_Cancel += On_Cancel;
		EasyTouch.On_PinchIn +=On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_Twist += On_Twist; 
		EasyTouch.On_Cancel2Fingers+=On_Cancel2Fingers;  
	}
	
	private void OnDisable()
	{
		UnsubscribeEvent();
	}

	private void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	
	/// <summary>
	/// Removing a handler that is not attached leaves a C# event unchanged, so running this from
	/// both OnDisable and OnDestroy is harmless.
	/// </summary>
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -=On_TouchDown;
		EasyTouch.On_Cancel -= On_Cancel;
		EasyTouch.On_PinchIn -=On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_Twist -= On_Twist;  
		EasyTouch.On_Cancel2Fingers-=On_Cancel2Fingers;  
	}
	
	
	#region Finger events
	
	
	// 2 fingers
	void On_Cancel2Fingers(Gesture gesture)
	{
		if (gesture.touchCount>0)
		{
			// a finger still touched
			newPivot = true;
		}
	}
	
	// 1 finger
	void On_Cancel(Gesture gesture)
	{
		if (gesture.touchCount>0)
		{
			// a finger still touched
			newPivot = true;
		}
	}

	void On_TouchStart(Gesture gesture)
	{
		if (gesture.touchCount == 1)
		{
		}
	}

	void On_TouchDown(Gesture gesture)
	{
		
		if (gesture.touchCount == 1)
		{
			Vector3 newPosition =  gesture.GetTouchToWordlPoint(1.0f,false); 
   
			if (newPivot)
			{
				deltaPosition = newPosition - transform.position;
				newPivot = false;
			}

			// The drag is scaled by frame time and by 8. Its x part yaws about world up and its y
			// part tilts about the camera's own right axis.
			deltaPosition = Time.deltaTime * gesture.deltaPosition * 8;
			target2.transform.RotateAround(rotationCenter.position, Vector3.up, 1 * deltaPosition.x);
			// && binds before ||, so tilting happens when the camera is at or below 33 and
			// dragging up, or at or above 2.5 and dragging down. Otherwise, when y is outside that
			// band (y 34 with an upward drag, for example), a 0.01 degree turn about Vector3.left
			// is applied instead.
			if (target2.transform.position.y <= 33 && deltaPosition.y >0 || target2.transform.position.y >=2.5 && deltaPosition.y<0)
			{
					target2.transform.RotateAround(rotationCenter.position, target2.transform.right, 1 * deltaPosition.y);
			}
			else
			{
				if (target2.transform.position.y <=2.5)
					target2.transform.RotateAround(rotationCenter.position, Vector3.left , -0.01f);
				if (target2.transform.position.y >=33)
					target2.transform.RotateAround(rotationCenter.position, Vector3.left , 0.01f);
			}
			
		}
	}
	
	void On_Twist(Gesture gesture)
	{
	}
	
	void On_PinchIn(Gesture gesture)
	{
		
		
		// The step is frame time times the pinch distance times 2, so 0.02 × 50 × 2 gives 2
		// degrees. A step that would reach 102 is skipped.
		float deltaPinch = Time.deltaTime * gesture.deltaPinch *2;
		Vector3 scale = target.transform.localScale;
		
		// Limit value
		if (target2.fieldOfView+deltaPinch < 102)
		{
			target2.fieldOfView = target2.fieldOfView + deltaPinch;
		}
	}
	
	void On_PinchOut(Gesture gesture)
	{
		
		// Pinching out narrows the view by the same kind of step. A step that would bring the
		// field of view to 23 or below is skipped.
		float deltaPinch = Time.deltaTime * gesture.deltaPinch *2;
		Vector3 scale = target.transform.localScale;
		
		// Limit value
		if (target2.fieldOfView-deltaPinch > 23)
		{
			target2.fieldOfView = target2.fieldOfView - deltaPinch;
		}
	}
	#endregion
}
