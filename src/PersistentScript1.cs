/*
 * Holds app-wide state in one object that survives scene loads and drives loading of the dataset
 * lists for each magazine. On Android, Awake asks the current activity through JNI whether the app
 * was opened from a notification. Start sets the cache extension and paths, destroys itself if
 * another copy already exists, and counts launches in a text file to decide whether help is shown.
 * SecondStart raises the camera and, unless this is the first run, calls LoadDownloadDatasetList.
 * That method fetches two JSON lists, saves them, parses them into layer and layer2, and then
 * either has Interface_1 download datasets or falls back to LoadOfflineData, which re-reads the
 * saved copies and checks the cache folder. ResizeGUI is a separate static helper that scales
 * rects to the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class PersistentScript1 : MonoBehaviour {
	/// <summary>
	/// These Java handles are assigned only on Android, in SetStartFromNotifeValue; on other
	/// platforms they stay null.
	/// </summary>
	private AndroidJavaClass pluginClass;
	private AndroidJavaClass playerClass;
	private AndroidJavaObject CurrentActivity;

	/// <summary>
	/// Assigned in Start from the platform, so any value set in the inspector is overwritten.
	/// </summary>
	public	string			cacheExtention;
	public	string			domain;
	public	string			serverAccessKey;
	public	string			mediaFolderName;
	public	string			mediaNameForSaving;
	public	string			currntVersion;
	public	string			appUpdateUrl;
	public	bool			startFromNotife;
	public	bool			backFromLink;
	public	bool			archiveIsImage;
	public	bool			inputControllerSetInAppManager;
	public	bool			inputControllerSetInVideoPlaybackAppManager;
	public	bool			DataSetIsCloud;
	public	string			current_name_tracker2222222222;
	public	int				instantNumber;
	public	int				pctOrTxt;
	public	string			org_model_3d_name;
	public	Texture2D		model_3d_texture;
	public	float			zoom;
	public	int				point_number;
	public	float[]			x_point;
	public	float[]			y_point;
	public	string[]		point_title;
	public	string[]		point_icon;
	public	string			current_name_tracker;
	public	bool			Main_Camera_Above;
	public	string			_gui_state;
	public	Texture2D[]		pano_img = new Texture2D[6];
	public	float[]			vr_color = new float[4];
	public	float			Cache_Size;
	/// <summary>
	/// Indexed by currentMagazine: entry n supplies the magazine ID placed in both request URLs for
	/// magazine n.
	/// </summary>
	public	int[]			magazineIDNumbers;
	public	int				currentMagazine;
	public	string[] 		newDataset;

	/// <summary>
	/// Both paths are set in Start; dataset files are looked up in CacheFolderPath as
	/// "&lt;id&gt;_&lt;version&gt;.dat" and ".xml" pairs.
	/// </summary>
	private	string			RootFolderPath;
	private	string			CacheFolderPath;
	private	Interface_1		intr_1;

	/// <summary>
	/// Reset and recomputed on each online parse; the pattern check needs both of these to be true.
	/// </summary>
	private	bool			hasNewMainDataSetInCache;
	private	bool			hasNewMainDataSetInCache_2;
	public	int				layer_size;
	public	int				layer_size2;
	public	bool			firstTime;
	private	string			DataSetDownloadServerIP;
	private	string			serverURL;
	private	bool			hasNewMainAndPatternDatasetInCache;
	public	string			popUpState;
	public	int				dayLimit;
	public	int				trackableNumberLimit;
	private bool			toggle1;
	public	bool			showHelp;
	public	bool[] 			archiveFirstRun;
	public	int				updateAlertCount;
	public	bool			diactive_icon_renderer;
	public	bool			video_loop;
	public	Dictionary<string, string> 	jsonInRamDic = new Dictionary<string, string>();
	public	Dictionary<string, bool> 	main1ContainerInRamDic = new Dictionary<string, bool>();

	private List<int>[] 	layer_number = new List<int>[10];
	/// <summary>
	/// Parallel lists filled by LoadOfflineData: the same index in each refers to one cached
	/// dataset.
	/// </summary>
	public List<string> 	DataSetID = new List<string>();
	public List<string> 	DataSetVersion = new List<string>();
	public List<string> 	PersianName = new List<string>();
	public string[] 		last_dataset_id = new string[20];

	/// <summary>
	/// One slot per magazine index, so currentMagazine must stay below 50 or indexing throws.
	/// </summary>
	public WWW[] 			www_dataset_list = new WWW[50];
	public WWW[] 			www_pattern_dataset_list = new WWW[50];

    /// <summary>
    /// Column order for every row of layer and layer2: 0 is the name, 1 the version, 2 the id.
    /// Cache file names are built from row[2] + "_" + row[1].
    /// </summary>
    private string[]        layerKeys = new string[3] {"persian_name", "version", "id"};

	private string[]        layer2Keys = new string[3] {"persian_name", "version", "id"};

	/// <summary>
	/// One row per "layer_N" object in the main and pattern JSON respectively; rebuilt from scratch
	/// on every parse.
	/// </summary>
	public  List<List<string>> layer  = new List<List<string>>();
	public  List<List<string>> layer2 = new List<List<string>>();

	public List<int>        patternIndexForDownload = new List<int>();

	private bool is_first_run = true;
	private int runCounter = 1; // 1=>first_run, 2=>second_run, 3=>>=3
    public bool 			showHelpToggle = true;


	/// <summary>
	/// Awake runs before Start, so startFromNotife already holds the platform value when other
	/// scripts read it in their Start.
	/// </summary>
	void Awake () {
		SetStartFromNotifeValue();
	}

	/// <summary>
	/// Attaches the JNI thread, stores the current Unity activity in the plugin class's static
	/// mContext field, then reads it back and calls GetStartFromNotifeValue on it. The single
	/// string argument is a placeholder the Java method receives.
	/// </summary>
	public void SetStartFromNotifeValue(){
		if(Application.platform == RuntimePlatform.Android){
			print("#np Android 0");
			AndroidJNI.AttachCurrentThread();
			pluginClass = new AndroidJavaClass("ir.evlarix.syvanix.MainActivity");
			playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			CurrentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			pluginClass.SetStatic<AndroidJavaObject>("mContext", CurrentActivity);
			print("#np Android 2");
			print("#np pluginClass: " + pluginClass);
			// The using block releases the local Java reference once the boolean has been read.
			using(AndroidJavaObject javaObject = pluginClass.GetStatic<AndroidJavaObject>("mContext")){
				object[] args = new object[1];
				args[0] = "fake";
				startFromNotife = javaObject.Call<bool>("GetStartFromNotifeValue", args);
				print("#np Android 3, startFromNotife: " + startFromNotife);
			}
            print("#np Android 3");
		}
	}

	void Start(){
		print("(((((((((((((((((((((((((((((((( ))))))))))))))))))))))))))))))) Application.platform: " + Application.platform);
		if(Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.WindowsPlayer
			|| Application.platform == RuntimePlatform.WindowsEditor){
			cacheExtention = ".641";
		}else{
			cacheExtention = ".642";
		}
		print("cacheExtention: " + cacheExtention);

		backFromLink = false;
		inputControllerSetInAppManager = false;
		inputControllerSetInVideoPlaybackAppManager = false;
		_gui_state = "interface_1";
		// DontDestroyOnLoad runs before the duplicate check. If two or more objects carry the
		// permenentGMO tag, including this one, the new copy destroys itself and skips all
		// remaining setup.
		DontDestroyOnLoad(gameObject); 

		DataSetIsCloud = false;
		RootFolderPath = Application.persistentDataPath;
		CacheFolderPath = Path.Combine(RootFolderPath, "CacheJasonContent");
		if(GameObject.FindGameObjectsWithTag("permenentGMO").Length >= 2)
		{
			Destroy(gameObject); 
			return;
		}
		dayLimit = 7;
		trackableNumberLimit = 30;
		// Built from domain, so domain must already be set in the inspector when Start runs.
		serverURL = "http://" + domain + "/asset/dataset/";
		// Order matters: magazine index 0 maps to the first ID, and AfterSomSecond always starts
		// with index 0.
		magazineIDNumbers = new int[] {166,48,39,40,41,42,43,44,45,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38};
		// Sized to match layerKeys so that each key has one slot.
		newDataset = new string[layerKeys.Length];
		firstTime = true;
		archiveFirstRun = new bool[50];
		for(int i=0; i<archiveFirstRun.Length; i++){
			archiveFirstRun[i] = true;
		}
		showHelp = false;
		// The launch counter file drives help. With no file, 1 is written; 1 becomes 2 and 2
		// becomes 3, all with help shown; at 3 or more help is hidden. For example, launches one
		// to three show help and the fourth does not.
		if(File.Exists(Application.persistentDataPath + "/checkTripleRun.txt")){
			string[] lines = File.ReadAllLines(Application.persistentDataPath + "/checkTripleRun.txt");
			if (int.TryParse(lines[0], out runCounter))                                                
			{                                                                           
				if(runCounter == 1){ // 2 step, so HelpButton = true
                    print("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^   2"); 
                    showHelp = true;
                    FileStream creatFile = new FileStream(Application.persistentDataPath + "/checkTripleRun.txt", FileMode.Create);
                    StreamWriter writer = new StreamWriter(creatFile);
                    writer.WriteLine("2");
                    writer.Close();
				}else if(runCounter == 2){ // 3 step, so HelpButton = true
                    print("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^   3");
                    showHelp = true;
                    FileStream creatFile = new FileStream(Application.persistentDataPath + "/checkTripleRun.txt", FileMode.Create);
                    StreamWriter writer = new StreamWriter(creatFile);
                    writer.WriteLine("3");
                    writer.Close();
				}else if(runCounter >= 3){
                    print("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^   >= 3");
                    showHelp = false;
                    FileStream creatFile = new FileStream(Application.persistentDataPath + "/checkTripleRun.txt", FileMode.Create);
                    StreamWriter writer = new StreamWriter(creatFile);
                    writer.WriteLine(runCounter++.ToString());
                    writer.Close();
				}
			}else{
				print("## int.TryParse(readText, main1.Max_Cache_Size) returns false and main1.Max_Cache_Size: " + main1.Max_Cache_Size);
			}
		}else{
            print("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^   1");
            showHelp = true;
            FileStream creatFile = new FileStream(Application.persistentDataPath + "/checkTripleRun.txt", FileMode.Create);
            StreamWriter writer = new StreamWriter(creatFile);
            writer.WriteLine("1");
            writer.Close();
		}
	}
		

	/// <summary>
	/// The camera is lowered every call, but toggle1 lets only the first call on this object raise
	/// it to depth 10, reset the progress bar and start the delayed load.
	/// </summary>
	public void SecondStart(bool _is_first_run){
		Main_Camera_Above = false;
		GameObject.Find("Main_Camera").GetComponent<Camera>().depth = -10;
		_gui_state = "interface_1";
		if(!toggle1){
			toggle1 = true;
			Main_Camera_Above = true;
			if(FindObjectOfType<ProgressBar>()){FindObjectOfType<ProgressBar>().state = "default";}
			if(GameObject.Find("Main_Camera")){GameObject.Find("Main_Camera").GetComponent<Camera>().depth = 10;}
			StartCoroutine(AfterSomSecond(_is_first_run));
		}
	}
	/// <summary>
	/// Waits one second; on the first run it only logs, otherwise it starts loading with magazine
	/// index 0.
	/// </summary>
	IEnumerator AfterSomSecond(bool __is_first_run){
		yield return new WaitForSeconds(1);
		if(__is_first_run){
			print("@@@@@@@@ is_first_run is true and is_first_run: !" + is_first_run);
		}else{
			print("@@@@@@@@ is_first_run is false and is_first_run: !" + is_first_run);
			StartCoroutine(LoadDownloadDatasetList(0));
		}
	}

	/// <summary>
	/// Fetches the main and pattern dataset lists for one magazine and saves both to
	/// persistentDataPath. It parses the layer rows and then decides between downloading new
	/// datasets and using the cache. Any request error sends control to LoadOfflineData with
	/// internet access false.
	/// </summary>
	public IEnumerator LoadDownloadDatasetList(int _current){
		print("## here 222 :" + _current);
		currentMagazine = _current;
		// The two URLs differ only in their suffix; the random rand parameter makes each request
		// URL different.
		www_dataset_list[currentMagazine] = new WWW("http://" + domain + "/asset/json_data/" + serverAccessKey + "__" + magazineIDNumbers[(currentMagazine)] + "__0__ative_archive.php?udid=" + SystemInfo.deviceUniqueIdentifier + "&rand=" + UnityEngine.Random.Range(1, 10000));
		www_pattern_dataset_list[currentMagazine] = new WWW("http://" + domain + "/asset/json_data/" + serverAccessKey + "__" + magazineIDNumbers[(currentMagazine)] + "__1.php?udid=" + SystemInfo.deviceUniqueIdentifier + "&rand=" + UnityEngine.Random.Range(1, 10000));
		// Both requests were already started above, so they run concurrently; these two yields
		// just wait for each in turn.
		yield return www_dataset_list[currentMagazine];
		yield return www_pattern_dataset_list[currentMagazine];
		print(":::::::::::::::::::::" + www_pattern_dataset_list[(currentMagazine)].text);
		// Both requests must succeed. One failure alone makes the whole load go offline.
		if ((www_dataset_list[(currentMagazine)].error == null) && (www_pattern_dataset_list[(currentMagazine)].error == null)){
			print("#1 currentMagazine: " + currentMagazine);


			// These saved copies, DSJn.DSJ and PDSJn.PDSJ, are the files LoadOfflineData reads
			// later for the same index n.
			File.WriteAllBytes(Application.persistentDataPath + "/DSJ" + (currentMagazine).ToString() + ".DSJ", www_dataset_list[(currentMagazine)].bytes);
			File.WriteAllBytes(Application.persistentDataPath + "/PDSJ" + (currentMagazine).ToString() + ".PDSJ", www_pattern_dataset_list[(currentMagazine)].bytes);
			print("00000000000000000000000000000000000000000000000" + www_dataset_list[(currentMagazine)].text);
			FindObjectOfType<Interface_1>().DisableInternetAccessIcon();
			JSONInStream inStream = new JSONInStream(www_dataset_list[(currentMagazine)].text);
			inStream.Content("layer_size", out layer_size);
			JSONInStream inStream2 = new JSONInStream(www_pattern_dataset_list[(currentMagazine)].text);
			inStream2.Content("layer_size", out layer_size2);
			// When both lists are empty, the cached path is used with internet access true, so no
			// offline icon or offline popup is shown.
			if(layer_size == 0 && layer_size2 == 0) {
				print("layer_size of DatasetList Json (Pattern and NonPattern) is 0");
                StartCoroutine(LoadOfflineData(currentMagazine, true));
                FindObjectOfType<Interface_1>().touched = false;
            }else{
				layer.Clear();
				layer2.Clear();
				patternIndexForDownload.Clear();
				hasNewMainAndPatternDatasetInCache = false;
				hasNewMainDataSetInCache = false;
				hasNewMainDataSetInCache_2 = false;
				// Once a load has happened, firstTime is false and the previously active datasets
				// are deactivated before the lists are rebuilt.
				if(!firstTime){FindObjectOfType<LoadDataSet>().DeactiveAllDataSet();}
				if(layer_size != 0){
					// Rows are first filled with "Nand" and then overwritten from the 1-based JSON
					// objects. For example, with layer_size 2, "layer_1" fills layer[0] and
					// "layer_2" fills layer[1].
					for(int j=0; j<layer_size; j++){
						layer.Add(new List<string>());
						for(int k=0; k<layerKeys.Length; k++){
							layer[j].Add("Nand");
						}
					}
					for(int j=0; j<layer_size; j++){
						inStream.Start("layer_" + (j+1).ToString());
						for(int k=0; k<layerKeys.Length; k++){
							string value;
							inStream.Content(layerKeys[k], out value);
							layer[j][k] = value;
						}
						inStream.End();
					}
					hasNewMainDataSetInCache = false;
					hasNewMainDataSetInCache_2 = false;
					// Re-reads "layer_1" into newDataset, so newDataset holds the same name,
					// version and id as layer[0].
					inStream.Start("layer_1");
					for(int j=0; j<layerKeys.Length; j++){
						inStream.Content(layerKeys[j], out newDataset[j]);
					}
					inStream.End();
					// The second main entry is checked only when it exists; with layer_size 1 the
					// _2 flag stays false.
					if(layer_size >= 2){if(File.Exists(Path.Combine(CacheFolderPath,layer[1][2] + "_" + layer[1][1] + ".dat")) && File.Exists(Path.Combine(CacheFolderPath,layer[1][2] + "_" + layer[1][1] + ".xml"))){hasNewMainDataSetInCache_2 = true;}}
					if(File.Exists(Path.Combine(CacheFolderPath,newDataset[2] + "_" + newDataset[1] + ".dat")) && File.Exists(Path.Combine(CacheFolderPath,newDataset[2] + "_" + newDataset[1] + ".xml"))){hasNewMainDataSetInCache = true;}
				}
				for(int j = 0; j<layer_size2; j++){
					layer2.Add(new List<string>());
					for(int k=0; k<layer2Keys.Length; k++){
						layer2[j].Add("Nand");
					}
				}
				print(www_pattern_dataset_list[(currentMagazine)].text);
				for(int j=0; j<layer_size2; j++){
					print("layer_size2: " + layer_size2);
					inStream2.Start("layer_" + (j+1).ToString());
					for(int k=0; k<layer2Keys.Length; k++){
						print("j: " + k);
						string value;
						inStream2.Content(layer2Keys[k], out value);
						layer2[j][k] = value;
					}
					inStream2.End();
				}
				// The combined flag is true only when the first pattern entry and the first two
				// main entries are all cached. With layer_size 1, or with layer_size2 0, it stays
				// false and a download starts.
				if(layer_size2 >= 1){
					if(File.Exists(Path.Combine(CacheFolderPath, layer2[0][2] + "_" + layer2[0][1] + ".xml")) && File.Exists(Path.Combine(CacheFolderPath, layer2[0][2] + "_" + layer2[0][1] + ".dat"))){
						if((hasNewMainDataSetInCache == true) && (hasNewMainDataSetInCache_2 == true)){hasNewMainAndPatternDatasetInCache = true;}else{hasNewMainAndPatternDatasetInCache = false;}
					}else{
						hasNewMainAndPatternDatasetInCache = false;
					}
				}
				print("# Befor");
				if(!hasNewMainAndPatternDatasetInCache){
					print("DwonloadNewMainAndPatternDataSet");
					firstTime = false;
					print("## $$!! ## intr_1: " + FindObjectOfType<Interface_1>());
					// The coroutine belongs to Interface_1's method but is started on this
					// behaviour, so its lifetime is tied to this object.
					StartCoroutine(FindObjectOfType<Interface_1>().DwonloadNewMainAndPatternDataSet());
				}else{
					print("OfflineData Loading");
					StartCoroutine(LoadOfflineData(currentMagazine, true));
				}
			}
		}else{
			print("#2");
			StartCoroutine(LoadOfflineData(currentMagazine, false));
		}

	} 
	/// <summary>
	/// Loads the list JSON saved by LoadDownloadDatasetList for the magazine, rebuilds layer and
	/// layer2, and checks that the needed dataset files are in the cache. It then either reloads
	/// the scene, activates datasets or shows a popup. _internetAccess only controls the offline
	/// icon and the offline popup.
	/// </summary>
	IEnumerator LoadOfflineData(int _current, bool _internetAccess){
		currentMagazine = _current;
		print("#2 currentMagazine: " + currentMagazine);
		print("www_dataset_list[currentMagazine].error: " + www_dataset_list[(currentMagazine)].error);
		if(!_internetAccess){FindObjectOfType<Interface_1>().EnableInternetAccessIcon();}
		if(File.Exists(Application.persistentDataPath + "/DSJ" + (currentMagazine).ToString() + ".DSJ") && File.Exists(Application.persistentDataPath + "/PDSJ" + (currentMagazine).ToString() + ".PDSJ")){
			if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer){
				www_dataset_list[currentMagazine] = new WWW ("file:///" + Application.persistentDataPath + "/DSJ" + (currentMagazine).ToString() + ".DSJ");
				www_pattern_dataset_list[currentMagazine] = new WWW ("file:///" + Application.persistentDataPath + "/PDSJ" + (currentMagazine).ToString() + ".PDSJ");
			}else{
				www_dataset_list[currentMagazine] = new WWW ("file://" + Application.persistentDataPath + "/DSJ" + (currentMagazine).ToString() + ".DSJ");
				www_pattern_dataset_list[currentMagazine] = new WWW ("file://"+ Application.persistentDataPath + "/PDSJ" + (currentMagazine).ToString() + ".PDSJ");
			}
			yield return www_dataset_list[currentMagazine];
			yield return www_pattern_dataset_list[currentMagazine];


			JSONInStream inStream = new JSONInStream(www_dataset_list[currentMagazine].text);
			inStream.Content("layer_size", out layer_size);
			JSONInStream inStream2 = new JSONInStream(www_pattern_dataset_list[currentMagazine].text);
			inStream2.Content("layer_size", out layer_size2);
				// Saved lists with no layers are treated the same as a missing cache: popup shown,
				// camera lowered and touch reset.
				if(layer_size == 0 && layer_size2 == 0) {
					FindObjectOfType<Interface_1>().ShowPopUP("noInternetMayCache");
					Main_Camera_Above = false;
					if(GameObject.Find("Main_Camera")){GameObject.Find("Main_Camera").GetComponent<Camera>().depth = -10;}
					FindObjectOfType<Interface_1>().touched = false;
				}else{
					if(!_internetAccess){FindObjectOfType<Interface_1>().ShowPopUP("offlineMode");}
					layer.Clear();
					layer2.Clear();
					patternIndexForDownload.Clear();
					hasNewMainDataSetInCache = false;
					if(!firstTime){FindObjectOfType<LoadDataSet>().DeactiveAllDataSet();}
					if(layer_size != 0){
						for(int j=0; j<layer_size; j++){
							layer.Add(new List<string>());
							for(int k=0; k<layerKeys.Length; k++){
								layer[j].Add("Nand");
							}
						}
						for(int j=0; j<layer_size; j++){
							inStream.Start("layer_" + (j+1).ToString());
							for(int k=0; k<layerKeys.Length; k++){
								string value;
								inStream.Content(layerKeys[k], out value);
								layer[j][k] = value;
							}
							inStream.End();
						}
					}
					for(int j = 0; j<layer_size2; j++){
						layer2.Add(new List<string>());
						for(int k=0; k<layer2Keys.Length; k++){
							layer2[j].Add("Nand");
						}
					}
					for(int j=0; j<layer_size2; j++){
						inStream2.Start("layer_" + (j+1).ToString());
						for(int k=0; k<layer2Keys.Length; k++){
							string value;
							inStream2.Content(layer2Keys[k], out value);
							layer2[j][k] = value;
						}
						inStream2.End();
					}
					bool ther_is_error = false;
					bool ther_is_error_2 = false;
					if(!ther_is_error){ // for error check
						// Entries are appended in the order first pattern, second main, then first
						// main. A missing first pattern or first main pair sets the error flag and
						// shows the popup, while a missing second main pair is skipped silently.
						if(layer_size2 > 0){
							if(File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + layer2[0][2] + "_" + layer2[0][1] + ".xml") && File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + layer2[0][2] + "_" + layer2[0][1] + ".dat")){
								DataSetID.Add(layer2[0][2]);
								DataSetVersion.Add(layer2[0][1]);
								PersianName.Add(layer2[0][0]);
							}else{
								print("# ERROR: DataSet Does Not Exist");
								ther_is_error_2 = true;
								FindObjectOfType<Interface_1>().ShowPopUP("noInternetMayCache");
								Main_Camera_Above = false;
								if(GameObject.Find("Main_Camera")){GameObject.Find("Main_Camera").GetComponent<Camera>().depth = -10;}
								FindObjectOfType<Interface_1>().touched = false;
							}
						}
						if(layer_size > 1){
							if(File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + layer[1][2] + "_" + layer[1][1] + ".xml") && File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + layer[1][2] + "_" + layer[1][1] + ".dat")){
								DataSetID.Add(layer[1][2]);
								DataSetVersion.Add(layer[1][1]);
								PersianName.Add(layer[1][0]);
							}
						}
						if(layer_size > 0){
							if(File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + layer[0][2] + "_" + layer[0][1] + ".xml") && File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + layer[0][2] + "_" + layer[0][1] + ".dat")){
								DataSetID.Add(layer[0][2]);
								DataSetVersion.Add(layer[0][1]);
								PersianName.Add(layer[0][0]);
							}else{
								print("# ERROR: DataSet Does Not Exist");
								ther_is_error_2 = true;
								FindObjectOfType<Interface_1>().ShowPopUP("noInternetMayCache");
								Main_Camera_Above = false;
								if(GameObject.Find("Main_Camera")){GameObject.Find("Main_Camera").GetComponent<Camera>().depth = -10;}
								FindObjectOfType<Interface_1>().touched = false;
							}
						}
					}else{
						ther_is_error_2 = true;
						print("# ther_is_error " + ther_is_error);
					}
					// On success, a later load raises the camera and reloads the main_test_1 scene
					// asynchronously. The first load instead activates the datasets directly in
					// the current scene.
					if(!ther_is_error_2){
						print("ActiveAllNewDataSet After Loading");
						if(!firstTime){
							print("## false ##");
							Main_Camera_Above = true;
							GameObject.Find("Main_Camera").GetComponent<Camera>().depth = 10;
							Application.LoadLevelAsync("main_test_1");
						}else{
							print("## true ##");
							firstTime = false;
							FindObjectOfType<LoadDataSet>().ActiveAllNewDataSet();
						}
					}
				}
		}else{
			// Reached when either saved list file is missing; nothing is parsed.
			FindObjectOfType<Interface_1>().ShowPopUP("noInternetNoCache");
			Main_Camera_Above = false;
			if(GameObject.Find("Main_Camera")){GameObject.Find("Main_Camera").GetComponent<Camera>().depth = -10;}
			FindObjectOfType<Interface_1>().touched = false;
		}
		// Every path through this method ends with firstTime false, so later loads take the
		// deactivate-and-reload branches.
		firstTime = false;
	}
	/// <summary>
	/// Sets the flag whatever string is passed; the parameter is ignored.
	/// </summary>
	public void StartFromNotification(string fake){
		startFromNotife = true;
	}


	/// <summary>
	/// Scales a rect designed for a reference screen to the real one. Portrait scales by width/1280
	/// and landscape by height/800; x and y are then offsets from the anchor that _type names. For
	/// example, on 1920x1080 landscape the factor is 1.35, so a width of 200 becomes 270. An
	/// unknown _type returns a zero rect.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect, string _type)
	{
		float FinalRectWidth;
		float FinalRectHeight;
		float FinalRectX;
		float FinalRectY;

		if(Screen.width <= Screen.height){ // for portrait
			FinalRectWidth = ((float)Screen.width) * _rect.width / 1280.0f;
			FinalRectHeight = ((float)Screen.width) * _rect.height / 1280.0f;
			FinalRectX = ((float)Screen.width) * _rect.x / 1280.0f;
			FinalRectY = ((float)Screen.width) * _rect.y / 1280.0f;
		}else{ // for landscape
			FinalRectWidth = ((float)Screen.height) * _rect.width / 800.0f;
			FinalRectHeight = ((float)Screen.height) * _rect.height / 800.0f;
			FinalRectX = ((float)Screen.height) * _rect.x / 800.0f;
			FinalRectY = ((float)Screen.height) * _rect.y / 800.0f;
		}
		Rect _finalRect = new Rect(0, 0, 0, 0);
		// Two-letter anchor codes are accepted in either order, such as "lt" and "tl". "free"
		// applies no anchor.
		if(_type == "lt" || _type == "tl"){
			_finalRect = new Rect(0 + FinalRectX, 0 + FinalRectY, FinalRectWidth, FinalRectHeight);
		}else if(_type == "lb" || _type == "bl"){
			_finalRect = new Rect(0 + FinalRectX, Screen.height - FinalRectY - FinalRectHeight, FinalRectWidth, FinalRectHeight);
		}else if(_type == "rt" || _type == "tr"){
			_finalRect = new Rect(Screen.width - FinalRectX - FinalRectWidth, 0 + FinalRectY, FinalRectWidth, FinalRectHeight);
		}else if(_type == "rb"|| _type == "br"){
			_finalRect = new Rect(Screen.width - FinalRectX - FinalRectWidth, Screen.height - FinalRectY - FinalRectHeight, FinalRectWidth, FinalRectHeight);
		}else if(_type == "cb"|| _type == "bc"){
			// In the centred cases, half of the scaled offset is subtracted from the screen
			// middle, so the offset moves the rect by only half its scaled value.
			_finalRect = new Rect(Screen.width/2 - FinalRectX/2 - FinalRectWidth/2, Screen.height - FinalRectY - FinalRectHeight, FinalRectWidth, FinalRectHeight);
		}else if(_type == "cc"){
			_finalRect = new Rect(Screen.width/2 - FinalRectX/2 - FinalRectWidth/2, Screen.height/2 - FinalRectY/2 - FinalRectHeight/2, FinalRectWidth, FinalRectHeight);
		}else if(_type == "ct"|| _type == "tc"){
			_finalRect = new Rect(Screen.width/2 - FinalRectX/2 - FinalRectWidth/2, 0 + FinalRectY, FinalRectWidth, FinalRectHeight);
		}else if(_type == "lc"|| _type == "cl"){
			_finalRect = new Rect(0 + FinalRectX, Screen.height/2 - FinalRectY/2 - FinalRectHeight/2, FinalRectWidth, FinalRectHeight);
		}else if(_type == "rc"|| _type == "cr"){
			_finalRect = new Rect(Screen.width - FinalRectX - FinalRectWidth, Screen.height/2 - FinalRectY/2 - FinalRectHeight/2, FinalRectWidth, FinalRectHeight);
		}else if(_type == "free"){
			_finalRect = new Rect(FinalRectX, FinalRectY, FinalRectWidth, FinalRectHeight);
		}
		return _finalRect;
	}
}
