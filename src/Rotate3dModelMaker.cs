/*
 * Clones the scene object named by PersistentScript1.org_model_3d_name and turns on every renderer
 * and collider in it, including those on inactive children. It then puts the clone under parent at
 * the world origin.
 */
using UnityEngine;

public class Rotate3dModelMaker : MonoBehaviour {
	GameObject persistobj;
	PersistentScript1 persistscr1;
	GameObject model_3d;
	public GameObject parent;

	// Use this for initialization
	void Start () {
		persistobj = GameObject.Find("PersistentObject");
		persistscr1 = (PersistentScript1)persistobj.GetComponent("PersistentScript1");
		model_3d = Instantiate(GameObject.Find(persistscr1.org_model_3d_name));
		Renderer[] rs = model_3d.GetComponentsInChildren<Renderer>(true);
		Collider[] cs = model_3d.GetComponentsInChildren<Collider>(true);
		
		foreach (Renderer r in rs) {
			r.enabled = true;
		}
		
		foreach (Collider c in cs) {
			c.enabled = true;
		}
		model_3d.transform.parent = parent.transform;
		// Set after parenting, so the clone sits at the world origin whatever parent's transform
		// is.
		model_3d.transform.position = new Vector3(0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
