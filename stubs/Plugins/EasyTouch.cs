// Stand-in for the EasyTouch plugin: touch and drag events made from the engine's one-finger touches, the picked object found by a raycast from the main camera.
using System;
using UnityEngine;

public class Gesture
{
	public int touchCount;
	public Vector2 position, deltaPosition;
	public float deltaPinch;
	public GameObject pickObject;
	public Vector3 GetTouchToWordlPoint(float z, bool worldZ = false)
	{
		Camera c = Camera.main;
		return c.ScreenToWorldPoint(new Vector3(position.x, position.y, worldZ ? z - c.transform.position.z : z));
	}
}

public static class EasyTouch
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void TouchCancelHandler(Gesture gesture);
	public delegate void Cancel2FingersHandler(Gesture gesture);
	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;
	public static event Action<Gesture> On_DragStart, On_Drag, On_DragEnd;
	// Cancels, pinches and twists need a second finger or a cancelled touch, which the Player never makes.
	public static event TouchCancelHandler On_Cancel;
	public static event Cancel2FingersHandler On_Cancel2Fingers;
	public static event Action<Gesture> On_PinchIn, On_PinchOut, On_Twist;
	static float tolerance = 15;
	static bool autoSelect = true, dragging;
	static GameObject picked;
	static Vector2 start;

	static EasyTouch() { Engine.InputHook += Frame; }
	public static Vector2 GetFingerPosition(int finger) { return Input.touchCount > finger ? Input.GetTouch(finger).position : Vector2.zero; }
	public static void SetStationnaryTolerance(float pixels) { tolerance = pixels; }
	public static void SetEnableAutoSelect(bool on) { autoSelect = on; }

	// The object picked when the finger comes down stays the gesture's object until it lifts.
	static void Frame()
	{
		if (Input.touchCount == 0) return;
		Touch t = Input.GetTouch(0);
		RaycastHit hit;
		if (t.phase == TouchPhase.Began)
		{
			start = t.position; dragging = false;
			picked = autoSelect && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(t.position), out hit) ? hit.collider.gameObject : null;
		}
		Gesture g = new Gesture { touchCount = Input.touchCount, position = t.position, deltaPosition = t.deltaPosition, pickObject = picked };
		if (t.phase == TouchPhase.Began) Fire(On_TouchStart, g);
		else if (t.phase == TouchPhase.Ended)
		{
			Fire(On_TouchUp, g);
			if (dragging) Fire(On_DragEnd, g);
		}
		else
		{
			Fire(On_TouchDown, g);
			if (!dragging && (t.position - start).magnitude > tolerance) { dragging = true; Fire(On_DragStart, g); }
			if (dragging) Fire(On_Drag, g);
		}
	}
	static void Fire(Delegate d, Gesture g)
	{
		try { d?.DynamicInvoke(g); }
		catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
	}
}
