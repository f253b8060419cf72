/*
 * Demo driver that starts three endless coroutines, each waiting 3 seconds and then acting once a
 * second on UniqueObjectManager's shared lists. One creates or destroys objects at random, one
 * reparents the first created object, and one rescales a random scene object.
 */
using UnityEngine;
using System.Collections;

public class UniqueGameLogic : MonoBehaviour
{	
	public void Start()
	{
		StartCoroutine(DestroyOrCreateRoutine(3,1));
		StartCoroutine(ScaleRoutine(3,1));
		StartCoroutine(MakeChildRoutine(3,1));
	}
	
	public IEnumerator DestroyOrCreateRoutine(float delaySeconds, float runEverySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		
		while(true)
		{
			// With more than 9 objects it destroys a random one; otherwise it spawns a random
			// prefab within 10 units of the origin. The count therefore climbs to 10 and then
			// alternates between 9 and 10.
			if(UniqueObjectManager.CreatedObjects.Count > 9)
				UniqueObjectManager.DestroyObject(UniqueObjectManager.CreatedObjects[Random.Range(0, UniqueObjectManager.CreatedObjects.Count)]);
			else
				UniqueObjectManager.InstantiatePrefab(UniqueObjectManager.Prefabs[Random.Range(0,UniqueObjectManager.Prefabs.Length)].name, Random.insideUnitSphere * 10, Random.rotation);
			
			yield return new WaitForSeconds(runEverySeconds);
		}
	}

	public IEnumerator MakeChildRoutine(float delaySeconds, float runEverySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		
		while(true)
		{
			// Integer Random.Range excludes its maximum, so the parent index runs from 1 to
			// Count-1 and object 0 is never made its own parent.
			if(UniqueObjectManager.CreatedObjects.Count > 4)
				UniqueObjectManager.CreatedObjects[0].transform.parent = UniqueObjectManager.CreatedObjects[Random.Range(1, UniqueObjectManager.CreatedObjects.Count)].transform;
			
			yield return new WaitForSeconds(runEverySeconds);
		}
	}
	
	public IEnumerator ScaleRoutine(float delaySeconds, float runEverySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		
		while(true)
		{
			// insideUnitSphere can return negative or near-zero components, which mirrors or
			// flattens the object.
			UniqueObjectManager.SceneObjects[Random.Range(0, UniqueObjectManager.SceneObjects.Length)].transform.localScale = Random.insideUnitSphere;
			
			yield return new WaitForSeconds(runEverySeconds);
		}
	}
}
