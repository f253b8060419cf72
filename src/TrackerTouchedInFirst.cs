/*
 * Handles a touch on this tracker's object by clearing any open main1 pages, raising camera 3 and
 * downloading the tracker's JSON from ps1.domain. On success it caches the bytes under an
 * MD5-based name in CacheJasonContent and passes the text to a new main1 container that survives
 * scene loads. On failure it reads the cached copy instead, or shows an error if there is none. If
 * Start finds the JSON already in ps1.jsonInRamDic and its container present, it shows a timed
 * progress bar and rebuilds that page. Both coroutines finish by destroying this GameObject.
 */
using UnityEngine;
using System.Collections;
using System.IO; //For File.Copy.

public class TrackerTouchedInFirst:MonoBehaviour{

	/// <summary>
	/// Chooses the path after a failed download: false tries the cache, true goes straight to the
	/// error.
	/// </summary>
	bool DataSetIsCloud = false;
	/// <summary>
	/// Keys jsonInRamDic, names the container "Main1_Container_&lt;name&gt;", forms the request URL
	/// and is hashed for cache file names.
	/// </summary>
	public string tracker_name;
	/// <summary>
	/// Handed to every main1 this script creates, as its gmobj.
	/// </summary>
	public GameObject trackable_gmo;
	GameObject gmo;
	WWW www;
	bool JsonProgressFlag;
	PersistentScript1 ps1;
	ProgressBar Main_Camera_ProgressBar;
	/// <summary>
	/// Seconds used both for the simulated progress bar and for the wait before rebuilding.
	/// </summary>
	float virtual_load_time = 1.5f;



	// Use this for initialization
	void Start () {
		DataSetIsCloud = false;
		// GameObject.Find returns null if these objects are missing, and the GetComponent call
		// would then throw.
		ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
		Main_Camera_ProgressBar = GameObject.Find("Main_Camera").GetComponent<ProgressBar>();
		// a page whose json is kept in memory is built again from it after the virtual load
		if (ps1.jsonInRamDic.ContainsKey(tracker_name) && GameObject.Find("Main1_Container_" + tracker_name)) {
			// Setting Main_Camera_Above makes On_TouchStart ignore further touches, so no second
			// load starts over this one.
			GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = 10;
			ps1.Main_Camera_Above = true;
			Main_Camera_ProgressBar.ShowVirtualLoadProgressBar(virtual_load_time);
			StartCoroutine(CreatePageAfterVirtualLoad());
		}
	}


	// Update is called once per frame
	void Update () {
		
	}



	/// <summary>
	/// Handlers are added here and removed in both OnDisable and OnDestroy; removing a handler that
	/// is not subscribed does nothing.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}



	public void On_TouchStart (Gesture gesture)
	{
				// Acts only when this object was picked and no page is already in front.
				if (gesture.pickObject == this.gameObject && !ps1.Main_Camera_Above ) {
						print ("------------------------4");

						// Destroys the game object of every main1 in the scene, whichever tracker
						// it belongs to.
						foreach (main1 main1_m in FindObjectsOfType<main1> ()) {
								Destroy (main1_m.gameObject);
						}

			GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = 10;
						ps1.Main_Camera_Above = true;
						StartCoroutine (DownloadJsonAndCreatePage ());
				}
		}

	
	public void On_TouchDown (Gesture gesture){
		
	}
	
	public void On_TouchUp (Gesture gesture){
		
	}
	
	IEnumerator DownloadJsonAndCreatePage(){
	Debug.Log("******tracker_name: "+tracker_name);
		// Uses the last DataSetID entry as cid, so DataSetID must not be empty; rand is an integer
		// from 1 to 9999 that makes each request URL differ.
		www = new WWW("http://" + ps1.domain + "/asset/json/" + tracker_name + ".php?udid=" + SystemInfo.deviceUniqueIdentifier + "&cid=" + ps1.DataSetID[ps1.DataSetID.Count - 1] + "&rand=" + Random.Range(1,10000));
		Main_Camera_ProgressBar.ShowNormalDownloadProgressBar(www, "trackable_touched_in_first_id");
		JsonProgressFlag=true;
		// Wait for download to complete
		yield return www;

		JsonProgressFlag=false;
		// Picks the cache version suffix: with 3 or more DataSetID entries it is DataSetID[2],
		// with 2 it is DataSetID[1], otherwise DataSetVersion[0].
		string v = "";
		if(ps1.DataSetID.Count>2){
			v=ps1.DataSetID[2];
		}else if(ps1.DataSetID.Count>1){
			v=ps1.DataSetID[1];
		}else{
			v=ps1.DataSetVersion[0];
		}
		if (www.error != null)
		{
			if(!DataSetIsCloud){
				print ("------------------------5");
				Debug.Log ("no internet access" + www.error);

				string md5 = CalculateMD5Hash(tracker_name);
				Debug.Log("# Application.persistentDataPath: , md5: "+Application.persistentDataPath+" , "+md5);
				// The cache holds either md5 + cacheExtention or md5_v + cacheExtention; either
				// one existing allows the offline fallback.
				if ( File.Exists (Application.persistentDataPath + "/CacheJasonContent/" + md5+ps1.cacheExtention) || File.Exists (Application.persistentDataPath + "/CacheJasonContent/" + md5+"_"+v+ps1.cacheExtention)) {
					print ("------------------------15");
					// Any older container of the same name is removed first, because containers
					// are looked up by name.
					if(GameObject.Find("Main1_Container_"+tracker_name)){
						Destroy(GameObject.Find("Main1_Container_"+tracker_name));
					}
					gmo=new GameObject("Main1_Container_"+tracker_name);
					// The container outlives scene loads, so Start can later find it by name.
					DontDestroyOnLoad(gmo);
					main1 m1=gmo.AddComponent<main1>();
					m1.guitxt1 = (GUIText)FindObjectOfType(typeof(GUIText));
					m1.gmobj=this.trackable_gmo;

					Debug.Log("ps1.layer_size2: "+ps1.layer_size2);
					// The cached JSON is only read when layer_size2 is positive; otherwise
					// read_jason runs without serialized being set here.
					if(ps1.layer_size2>0){ //we have xml?

						#region if have xml
								WWW xml_www;
								// Web player builds use a three-slash file URL, other platforms
								// two.
								if(Application.platform==RuntimePlatform.OSXWebPlayer || Application.platform==RuntimePlatform.WindowsWebPlayer)
								{
									xml_www = new WWW ("file:///" + Application.persistentDataPath+ "/CacheJasonContent/" + ps1.DataSetID [0] + "_" + ps1.DataSetVersion [0] + ".xml");
								}else{
									xml_www = new WWW ("file://" + Application.persistentDataPath+ "/CacheJasonContent/" + ps1.DataSetID [0] + "_" + ps1.DataSetVersion [0] + ".xml");
								}
								yield return xml_www;
								if (xml_www.error == null) {
									WWW jsonInCache_www;

									// When the dataset XML names this tracker, the versioned md5_v
									// file is used, otherwise the unversioned one; the write
									// branch below uses the same rule, so reads find what was
									// written.
									if (xml_www.text.Contains(tracker_name)) {  //Does AR Happen in this time?
										if(Application.platform==RuntimePlatform.OSXWebPlayer || Application.platform==RuntimePlatform.WindowsWebPlayer)
										{
											jsonInCache_www = new WWW ("file:///" + Application.persistentDataPath+ "/CacheJasonContent/" + md5+"_"+v+ps1.cacheExtention);
										}else{
											jsonInCache_www = new WWW ("file://" + Application.persistentDataPath+ "/CacheJasonContent/" + md5+"_"+v+ps1.cacheExtention);
										}
										yield return jsonInCache_www;
										m1.serialized = jsonInCache_www.text;
									} else {
										if(Application.platform==RuntimePlatform.OSXWebPlayer || Application.platform==RuntimePlatform.WindowsWebPlayer)
										{
											jsonInCache_www = new WWW ("file:///" + Application.persistentDataPath+ "/CacheJasonContent/" + md5+ps1.cacheExtention);
										}else{
											jsonInCache_www = new WWW ("file://" + Application.persistentDataPath+ "/CacheJasonContent/" + md5+ps1.cacheExtention);
										}
										yield return jsonInCache_www;
										m1.serialized = jsonInCache_www.text;
									}

							} 
							else {
									Debug.Log ("### we have error, loadind xml, xml_www.error: " + xml_www.error);
							}
						#endregion if have xml


					}

					// Called even when the XML load failed and serialized was not set.
					m1.read_jason();
					Destroy(this.gameObject);

				} 
				else {
					print ("------------------------16");
					Debug.Log ("this page is new and you need to connect to the internet and try again");
					// No network and no cached copy, so the page cannot be shown.
					Main_Camera_ProgressBar.ShowErrore1("main1_id");
					Destroy (this.gameObject);
		}
			}
			else{
				print ("------------------------16");
				Debug.Log ("www.error: " + www.error + "  www.url: " + www.url);
				Debug.Log ("this page is new and you need to connect to the internet and try again");
				Main_Camera_ProgressBar.ShowErrore1("main1_id");
				Destroy (this.gameObject);
			}
		}
		else {//ok  login is ok

			print ("------------------------6");
			print ("------------------------7");
			string md5 = CalculateMD5Hash(tracker_name);
			// The directory is created before any write into it.
			string CacheFolderPath = System.IO.Path.Combine(Application.persistentDataPath, "CacheJasonContent");
			if(!System.IO.Directory.Exists(CacheFolderPath)) {
				System.IO.Directory.CreateDirectory(CacheFolderPath);
			}

					if(ps1.layer_size2>0){ //we have xml?

									#region if have xml
									WWW xml_www;
										if(Application.platform==RuntimePlatform.OSXWebPlayer || Application.platform==RuntimePlatform.WindowsWebPlayer)
										{
											xml_www = new WWW ("file:///" + Application.persistentDataPath+ "/CacheJasonContent/" + ps1.DataSetID [0] + "_" + ps1.DataSetVersion [0] + ".xml");
										}else{
											xml_www = new WWW ("file://" + Application.persistentDataPath+ "/CacheJasonContent/" + ps1.DataSetID [0] + "_" + ps1.DataSetVersion [0] + ".xml");
										}
									yield return xml_www;
									if (xml_www.error == null) {
										if (xml_www.text.Contains(tracker_name)) {  //Does AR Happen in this time?
											// Saves the raw downloaded bytes, not the decoded
											// text.
											File.WriteAllBytes (Application.persistentDataPath + "/CacheJasonContent/" + md5 + "_" + v + ps1.cacheExtention, www.bytes);
												} else {
													File.WriteAllBytes (Application.persistentDataPath + "/CacheJasonContent/" + md5+ps1.cacheExtention, www.bytes);
												}

										} 
										else {
											Debug.Log ("### we have error, loadind xml, xml_www.error: " + xml_www.error);
										}
									#endregion if have xml

					}

				if(GameObject.Find("Main1_Container_"+tracker_name)){
					Destroy(GameObject.Find("Main1_Container_"+tracker_name));
				}
				gmo=new GameObject("Main1_Container_"+tracker_name);

				DontDestroyOnLoad(gmo);
				main1 m1=gmo.AddComponent<main1>();
				m1.guitxt1 = (GUIText)FindObjectOfType(typeof(GUIText));
				m1.gmobj=this.trackable_gmo;
				#region my_extra
				// The page is built from the freshly downloaded text, whether or not it was cached
				// above.
				m1.serialized = www.text;
				#endregion my_extra

				m1.read_jason();

				Destroy(this.gameObject);
		}
	}

	IEnumerator CreatePageAfterVirtualLoad(){
		yield return new WaitForSeconds(virtual_load_time);
		// Rebuilds from the main1 container Start already found, passing false.
		GameObject.Find("Main1_Container_"+tracker_name).GetComponent<main1>().Befor_creat_elements_And_creat_elements(false);
				Destroy (this.gameObject);
	}



	/// <summary>
	/// Hashes the ASCII bytes of the input, so non-ASCII characters count as '?'; the result is 32
	/// uppercase hex characters for MD5's 16 bytes.
	/// </summary>
	public string CalculateMD5Hash(string input)
		{
			// step 1, calculate MD5 hash from input
			System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
			byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
			byte[] hash = md5.ComputeHash(inputBytes);
			
			// step 2, convert byte array to hex string
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < hash.Length; i++)
			{
				// X2 writes two uppercase hex digits per byte, so byte 10 becomes "0A".
				sb.Append(hash[i].ToString("X2"));
			}
			return sb.ToString();
		}


}
