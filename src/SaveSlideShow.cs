/*
 * When a touch on this object is released, asks the DownloadToSaveOnGallery in the scene to save
 * slideshow num of SlidShowSize pictures to the gallery.
 */
using UnityEngine;

public class SaveSlideShow : MonoBehaviour {

	public int num;
	public int SlidShowSize;

	void OnEnable ()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable ()
	{
		UnsubscribeEvent ();
	}

	void OnDestroy ()
	{
		UnsubscribeEvent ();
	}

	void UnsubscribeEvent ()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	public void On_TouchStart (Gesture gesture)
	{

	}



	public void On_TouchDown (Gesture gesture)
	{

	}

	public void On_TouchUp (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			// FindObjectOfType returns null when no such object exists, and this call would then
			// throw.
			GameObject.FindObjectOfType<DownloadToSaveOnGallery> ().DownloadAndSaveSlidShowOnGallery (5, num, SlidShowSize);
		}
	}
}
