/*
 * Builds a 1×1 textured quad centred on this object's origin. It adds its own mesh filter, box
 * collider and renderer, and loads a material from Resources.
 */
using UnityEngine;

public class Sprite35 : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BuildSprite35() {
		MeshFilter mf = this.gameObject.AddComponent<MeshFilter>();
		BoxCollider mc = this.gameObject.AddComponent<BoxCollider>();
		MeshRenderer mr = this.gameObject.AddComponent<MeshRenderer>();
		
		Mesh msh = mf.mesh;
		if(msh == null) {
			mf.mesh = new Mesh();
			msh = mf.mesh;
		}
		msh.Clear();
		
		mr.material = Resources.Load("Material/back_ground_text") as Material;
		
		Vector3 p0 = new Vector3(0.5f,-0.5f, 0);
		Vector3 p1 = new Vector3(0.5f,0.5f, 0);
		Vector3 p2 = new Vector3(-0.5f,0.5f, 0);
		Vector3 p3 = new Vector3(-0.5f,-0.5f, 0);
		
		msh.vertices = new Vector3[] {p0, p1, p2, p3};
		// Two triangles over the square, wound clockwise as seen from −z.
		msh.triangles = new int[] { 1, 0, 3, 3, 2, 1 };
		
		// Each UV is the vertex position plus 0.5, e.g. p2 (−0.5, 0.5) takes (0, 1).
		Vector2 uv00 = new Vector2(1f, 0f);
		Vector2 uv10 = new Vector2(1f, 1f);
		Vector2 uv01 = new Vector2(0f, 1f);
		Vector2 uv11 = new Vector2(0f, 0f);
		msh.uv = new Vector2[] {uv00, uv10, uv01, uv11};
		
		msh.RecalculateNormals();
		msh.RecalculateBounds();
	}
}
