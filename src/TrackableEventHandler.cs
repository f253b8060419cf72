/*
 * Shows or hides every renderer and collider under a tracked target as its Vuforia tracking state
 * changes, and on each find replaces the touch cube with a new flat one of the target's size,
 * carrying TrackerTouchedInFirst with the target's name and object.
 */
using UnityEngine;
using Vuforia;

public class TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	public TrackableBehaviour mTrackableBehaviour;
	public bool tracker_is_in_lost = true;

	void Start () {
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
	}

	public void OnTrackableStateChanged (TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus) {
		// Any status but TRACKED counts as lost.
		if (newStatus == TrackableBehaviour.Status.TRACKED)
			OnTrackingFound();
		else
			OnTrackingLost();
	}

	void OnTrackingFound () {
		tracker_is_in_lost = false;
		ShowContent(true);
		string tracker = mTrackableBehaviour.TrackableName;
		// the touch cube; a page built before comes back from memory through it (TrackerTouchedInFirst's virtual load)
		Destroy(GameObject.Find("tracker_touch_cube"));
		// The cast needs an ImageTargetBehaviour; the cube lies flat, 0.01 thick, spanning the
		// target's width and height.
		Vector2 size = ((ImageTargetBehaviour)mTrackableBehaviour).GetSize();
		GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.name = "tracker_touch_cube";
		cube.transform.parent = transform;
		cube.transform.localPosition = Vector3.zero;
		cube.transform.localRotation = Quaternion.identity;
		cube.transform.localScale = new Vector3(size.x, 0.01f, size.y);
		TrackerTouchedInFirst touch = cube.AddComponent<TrackerTouchedInFirst>();
		touch.tracker_name = tracker;
		touch.trackable_gmo = gameObject;
	}

	void OnTrackingLost () {
		tracker_is_in_lost = true;
		ShowContent(false);
	}

	void ShowContent (bool show) {
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
			r.enabled = show;
		foreach (Collider c in GetComponentsInChildren<Collider>(true))
			c.enabled = show;
	}
}
