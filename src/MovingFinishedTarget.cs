using UnityEngine;

// iTween sends a layer's exit completion to the layer's object; a layer class that is no component
// puts this there, so its own MovingFinished is called.
public class MovingFinishedTarget : MonoBehaviour
{
	public System.Action movingFinished;

	void MovingFinished ()
	{
		movingFinished ();
	}
}
