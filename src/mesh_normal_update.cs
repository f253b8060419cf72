/*
 * Prints every vertex of this object's mesh and then assigns the same array back to mesh.vertices.
 */
using UnityEngine;

public class mesh_normal_update : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Mesh mesh = GetComponent <MeshFilter> ().mesh;
		Vector3[] v=mesh.vertices;
	for (int i=0; i<v.Length; i++)
		{
				print(v[i]);
		}
	mesh.vertices=v;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
