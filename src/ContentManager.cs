/*
 * Holds a Vuforia trackable reference and a lost-tracking flag that starts true, with no behaviour
 * of its own.
 */
using UnityEngine;
using Vuforia;

public class ContentManager : MonoBehaviour
{
	public TrackableBehaviour mTrackableBehaviour;
	public bool tracker_is_in_lost = true;
}
