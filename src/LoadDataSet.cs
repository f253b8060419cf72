/*
 * Builds a list of cached Vuforia datasets from the ID and version lists held by ps1, then loads
 * and activates them on a later frame. ActiveAllNewDataSet fills three index-aligned lists (paths,
 * empty dataset slots, loaded flags) and clears mLoaded. Update sees mLoaded false, loads each
 * dataset from its absolute path, checks for an app update, copies cached files in a per-platform
 * way, sets up each trackable, and restores the UI and camera. Start runs this path right away
 * unless ps1.firstTime is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vuforia;

/// <summary>
/// Instantiates DataSets from Vuforia and loads and activates automatically;
/// </summary>

using System.IO;

public class LoadDataSet : MonoBehaviour
{
	
	List<Vuforia.DataSet> mDataset = new List<Vuforia.DataSet>();
	
	List<bool>mLoadedArray= new List<bool>();
	/// <summary>
	/// False means a load pass is pending and Update acts only then; Start sets it true so nothing
	/// loads before ActiveAllNewDataSet runs.
	/// </summary>
	bool mLoaded;

	private PersistentScript1 ps1;
	string RootFolderPath;
  
	string CacheFolderPath;
	
	List<string> externalPath = new List<string>();
	
	bool DataSetIsCloud = false;
	Vuforia.ObjectTracker tracker;
	
	bool buildArCamera = false;
	
	void Start()
	{
		DataSetIsCloud = false;
		mLoaded = true;
		
		if(!DataSetIsCloud)
		{
			ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
			RootFolderPath = Application.persistentDataPath;
			CacheFolderPath = Path.Combine(RootFolderPath,"CacheJasonContent");
		}

		if(!ps1.firstTime)
		{
			ActiveAllNewDataSet();
		}
	}
	
	void Update()
	{
		if (!DataSetIsCloud && VuforiaRuntimeUtilities.IsVuforiaEnabled() && !mLoaded)
		{
			Debug.Log("here 22222");
			
			
		        
			// Load Datasets
				Debug.Log("here 22222");
				
				// If the second of three entries fails, it leaves all three lists and i steps
				// back, so the third entry, now at index 1, is not skipped.
				for(int i =0; i<mDataset.Count;i++)
				{
		        if(mDataset[i] == null)
				{
					Debug.Log("here 22222.77777777777");
		        	// Every slot added by ActiveAllNewDataSet is null, so tracker is assigned here
		        	// before the first Load call.
		        	tracker = TrackerManager.Instance.GetTracker<ObjectTracker> ();
					mDataset[i] = tracker.CreateDataSet();
				}
				
		        if (mDataset[i].Load(externalPath[i],VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
		        {
					Debug.Log("true,true, true, true, true, true, true, true, true,  i: "+i);
					tracker.ActivateDataSet(mDataset[i]);
					mLoadedArray[i] = true;
		        }
		        else
		        {
		            Debug.Log("###### ERROR : Failed to load dataset!");
		            // Dropped, so the others are set up and it is not loaded again every frame.
		            mDataset.RemoveAt(i);
		            mLoadedArray.RemoveAt(i);
		            externalPath.RemoveAt(i);
		            i--;
		        }
		        }
		
		        // Once true, the outer condition fails and this pass does not repeat until
		        // ActiveAllNewDataSet clears mLoaded again; an empty list also ends true.
		        mLoaded = true;
					
				for(int i =0; i<mLoadedArray.Count;i++)
				{
					if(!mLoadedArray[i])
					{
						print("mLoaded = false;");
						mLoaded = false;
					}
				}
				
				if(mLoaded)
				{
					StartCoroutine(ChechNewVersionAvailable());
					
					if(Application.platform == RuntimePlatform.IPhonePlayer)
					{
						print("IPhonePlayer");
						CopyCacheStreamingAssetsFiles.CopyCaches();
						
					}
					else if(Application.platform == RuntimePlatform.Android)
					{
						print("Android 0");
						
						print("Android 1");
						// Java calls need this thread attached; the plugin receives the current
						// activity as mContext before its copy method gets the persistent data
						// path.
						AndroidJNI.AttachCurrentThread();
							
						
						AndroidJavaClass pluginClass = new AndroidJavaClass("ir.evlarix.syvanix.MainActivity");
						AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

						AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

						pluginClass.SetStatic<AndroidJavaObject>("mContext", jo);
						print("Android 2");
						print("pluginClass: "+pluginClass);
						string psPath = Application.persistentDataPath;
						print("psPath: "+psPath);
						print("pluginClass.ToString(): "+pluginClass.ToString());
						pluginClass.CallStatic<bool>("copyToooCache",new object[]{psPath});
						print("Android 3");
					}
					else
					{
						print("Unity Editor");
						CopyCacheStreamingAssetsFiles.CopyCaches();
					}
					
					
					// Each trackable the state manager reports is tilted 270 degrees about X,
					// given a TrackableEventHandler, renamed with a Trackable_ prefix and switched
					// on.
					IEnumerable<TrackableBehaviour> trackableBehaviours = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
					foreach (TrackableBehaviour trackable in trackableBehaviours)
					{
						string name = trackable.TrackableName;
						Debug.Log("Trackable name: " + name);
						
						trackable.transform.Rotate(270f, 0f, 0f);
						trackable.gameObject.AddComponent<TrackableEventHandler>();
						trackable.name = "Trackable_" + name;
						trackable.gameObject.active = true;
						
					}
				}
					
					// From here the steps run in the same pass whether or not mLoaded ended true.
					Object.FindObjectOfType<Interface_1>().touched = false;
					print("_touched = false");
					
					if(ps1.PersianName.Count > 0)
					print("#active persian name: "+ps1.PersianName[ps1.PersianName.Count - 1]);
					if(ps1.PersianName.Count > 0)
					Object.FindObjectOfType<Interface_1>().ActiveTopTextUI(ps1.PersianName[ps1.PersianName.Count - 1]);
					

					
					// Tracker names are kept only when returning from a link, and the flag is then
					// reset so it covers one return.
					if(ps1.backFromLink == false)
					{
						ps1.current_name_tracker = string.Empty;
						ps1.current_name_tracker2222222222 = string.Empty;
					}
					
					ps1.backFromLink = false;
					
					
					
					ps1.Main_Camera_Above = false;
					// Undoes the depth of 10 set by ActiveAllNewDataSet.
					GetComponent<Camera>().depth = -10;
					
					
					// A launch from a notification is consumed once; the panel is fetched only if
					// the icon is not yet marked pressed, which blocks a second fetch from
					// OnApplicationFocus.
					if(ps1.startFromNotife == true)
					{
						ps1.startFromNotife = false;
						if(Object.FindObjectOfType<Interface_1>().notife_icon_pressed == false)
						{
							Object.FindObjectOfType<Interface_1>().notife_icon_pressed = true;
							print("notife_icon frm notication pressed");
							StartCoroutine(Object.FindObjectOfType<Interface_1>().GetNotifePanelData());
						}
					}

				
		}
	}
	public void ActiveAllNewDataSet()
	{
		ps1.Main_Camera_Above = true;
		Object.FindObjectOfType<ProgressBar>().state = "default";
		GetComponent<Camera>().depth = 10;
		
		
		mDataset.Clear ();
		mLoadedArray.Clear ();
		externalPath.Clear();
		
		// Each dataset needs both <ID>_<version>.xml and .dat in the cache folder (ID 12, version
		// 3 give 12_3.xml); missing ones are logged and left out, so these indexes can drift from
		// ps1.DataSetID.
		for(int i =0; i<ps1.DataSetID.Count;i++)
		{
			if(File.Exists(Path.Combine(CacheFolderPath, ps1.DataSetID[i] + "_" + ps1.DataSetVersion[i] + ".xml")) && File.Exists(Path.Combine(CacheFolderPath, ps1.DataSetID[i] + "_" + ps1.DataSetVersion[i] + ".dat")))
			{
				externalPath.Add(Path.Combine(CacheFolderPath, ps1.DataSetID[i] + "_" + ps1.DataSetVersion[i] + ".xml"));
				mDataset.Add(null);
				mLoadedArray.Add(false);
				print("externalPath["+i+"]: "+externalPath[externalPath.Count - 1]);
			}
			else
			{
				print("# ERROR: file in address: "+Path.Combine(CacheFolderPath, ps1.DataSetID[i] + "_" + ps1.DataSetVersion[i] + ".xml")+" or .dat Does Not Exist");
			}
		}
		mLoaded = false;
	}
	
	/// <summary>
	/// Reads the first and third characters of each version string as single digits: current 1.2
	/// against a server reply of 1.3 gives equal majors and minor 2 &lt; 3, so an update.
	/// </summary>
	IEnumerator ChechNewVersionAvailable()
	{
		WWW version_www = new WWW ("http://"+ps1.domain+"/last_version.php");
		yield return version_www;
		if(version_www.error != null)
		{
			print("$$ ################################################ No internet access");
		}
		else
		{
			bool error_parsing = false;
			char[] ch_currntVersion = ps1.currntVersion.ToCharArray();
			int currntVersion_0;
			if(int.TryParse(ch_currntVersion[0].ToString(),out currntVersion_0))
			{
			}
			else
			{
				error_parsing = true;
			}
			int currntVersion_1;
			if(int.TryParse(ch_currntVersion[2].ToString(),out currntVersion_1))
			{
			}
			else
			{
				error_parsing = true;
			}
			
			char[] ch_version_www_text_0 = version_www.text.ToCharArray();
			int version_www_text_0;
			if(int.TryParse(ch_version_www_text_0[0].ToString(),out version_www_text_0))
			{
			}
			else
			{
				error_parsing = true;
			}
			int version_www_text_1;
			if(int.TryParse(ch_version_www_text_0[2].ToString(),out version_www_text_1))
			{
			}
			else
			{
				error_parsing = true;
			}
			
			if(!error_parsing)
			{
				if(currntVersion_0 < version_www_text_0 || (currntVersion_0 == version_www_text_0 && currntVersion_1 < version_www_text_1))
				{
					print("new update available");
					// The popup shows when the counter is 0, 3, 6 and so on, so once per three
					// detected updates.
					if(ps1.updateAlertCount % 3 == 0)
					Object.FindObjectOfType<Interface_1>().ShowPopUP("new_update_available");
					ps1.updateAlertCount++;
				}
				else
				{
					print("software is uptodate");
				}
			}
			else
			{
				print("error during text parsing");
			}
		}
	}
	
	/// <summary>
	/// Only clears the lists in ps1; the next ActiveAllNewDataSet then finds nothing to load.
	/// </summary>
	public void DeactiveAllDataSet()
	{
		print("# inside DeactiveAllDataSet");
		
		ps1.DataSetID.Clear();
		ps1.DataSetVersion.Clear();
		ps1.PersianName.Clear();
	}
	
	void OnApplicationFocus( bool focusStatus )
	{
		print("----------------------------------------- focusStatus: "+focusStatus);
		ps1.SetStartFromNotifeValue();
		
		if(ps1.startFromNotife == true && focusStatus == true)
		{
			
			ps1.startFromNotife = false;
			if(Object.FindObjectOfType<Interface_1>().notife_icon_pressed == false)
			{
				Object.FindObjectOfType<Interface_1>().notife_icon_pressed = true;
				print("notife_icon frm notication pressed");
				StartCoroutine(Object.FindObjectOfType<Interface_1>().GetNotifePanelData());
			}

		}
	}
	
}
