/*
 * Turns a touch released on this object into a request to DownloadToSaveOnGallery to save video
 * number num. The touch handlers are attached while the object is enabled and detached on disable
 * or destroy.
 */
using UnityEngine;

public class SaveVideo :  MonoBehaviour {
    public int num;
    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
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
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    public void On_TouchStart(Gesture gesture)
    {
    }

    public void On_TouchDown(Gesture gesture)
    {
    }

    public void On_TouchUp(Gesture gesture)
    {
        // Touches that end on other objects are ignored.
        if (gesture.pickObject == gameObject)
        {
            FindObjectOfType<DownloadToSaveOnGallery>().SaveVideoOnGallery(6, num);
        }
    }
}
