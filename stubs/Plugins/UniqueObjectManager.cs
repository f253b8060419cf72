// Stand-in for the unique-object manager asset: the prefabs and scene objects it was given, and the objects made from the prefabs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class UniqueObjectManager
{
	public static List<GameObject> CreatedObjects = new List<GameObject>();
	public static GameObject[] Prefabs = new GameObject[0], SceneObjects = new GameObject[0];

	public static GameObject InstantiatePrefab(string name, Vector3 position, Quaternion rotation)
	{
		GameObject g = (GameObject)Object.Instantiate(Prefabs.First(p => p.name == name), position, rotation);
		CreatedObjects.Add(g);
		return g;
	}
	public static void DestroyObject(GameObject g) { CreatedObjects.Remove(g); Object.Destroy(g); }
}
