/*
 * Component on a model's wrapper object that receives iTween move callbacks. MovingStarted turns
 * on every renderer and collider below it, inactive ones included, and MovingFinished turns them
 * all off.
 */
using UnityEngine;

public class Model3DItweenGmoTarget : MonoBehaviour
{


	public void MovingStarted ()
	{
		Renderer[] rr = this.GetComponentsInChildren<Renderer> (true); 
		Collider[] cc = this.GetComponentsInChildren<Collider> (true); 
		foreach (Renderer model in rr) {
			model.enabled = true;
		}
		foreach (Collider model_collider in cc) {
			model_collider.enabled = true;
		}
	}

	public void MovingFinished ()
	{
		Renderer[] rr = this.GetComponentsInChildren<Renderer> (true); 
		Collider[] cc = this.GetComponentsInChildren<Collider> (true); 
		foreach (Renderer model in rr) {
			model.enabled = false;
		}
		foreach (Collider model_collider in cc) {
			model_collider.enabled = false;
		}

	}

}
