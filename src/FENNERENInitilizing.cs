/*
 * Start clears the cloud flag and caches PersistentScript1 from the object named PersistentObject,
 * which must exist or this throws.
 */
using UnityEngine;
using System.Xml.Serialization;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
public class FENNERENInitilizing : MonoBehaviour
{
	private PersistentScript1 ps1;
	private bool DataSetIsCloud;
	private WWW www_ARCloudData;

	// Use this for initialization
	void Start ()
	{
		DataSetIsCloud = false;
		ps1 = GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ();
	}
}
