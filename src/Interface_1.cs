/*
 * Draws the main AR screen's overlay: a top bar with the title, the no-internet and focus-help
 * images, a notification icon with its unread count, and a right-hand menu that opens the archive
 * or the contact page, with a full-screen pop-up drawn over them that disables the bar while
 * shown. Start takes first run from the absence of ARCLoudData.txt, otherwise reads a cache size
 * from it, and passes the result to PersistentScript1.SecondStart. The archive and the dataset
 * download work from PersistentScript1's dataset rows and one cache folder named by CacheFile.
 * Every rectangle is in a 2560 by 1600 design space and scaled by ResizeGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Interface_1 : MonoBehaviour {

	public Texture2D top_bar, menu_icon, notife_icon, no_internet_icon, focus_help, archive_item, contactus_item;
	public GUIStyle title_style, number_style;

	public bool weHavePopUp;
	public bool touched;
	public bool archive_touched;
	public bool audio_gui_is_enable;
	public bool is_first_run = true;
	public bool notife_panel_is_open;
	public bool notife_icon_pressed;
	public bool menu_is_close = true;
	public bool contactus_is_open;
	public bool archive_is_open;
	public WWW www_notife_data;

	/// <summary>
	/// OpenArchive assigns PersistentScript1's lists themselves, not copies, so these share their
	/// rows with ps1.layer and ps1.layer2.
	/// </summary>
	public List<List<string>> archiveLayer = new List<List<string>>();
	public List<List<string>> archiveLayer2 = new List<List<string>>();
	public int archive_layer_size;
	public int archive_layer_size2;
	public bool[] archiveDataSetExist = new bool[0];
	public int currentDataSetIndex = -1;

	PersistentScript1 ps1;
	string top_text = string.Empty;
	string popup;
	Texture2D popup_tex;
	bool no_internet;
	int unread_number;

	void Start () {
		ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
		string settings = Application.persistentDataPath + "/ARCLoudData.txt";
		is_first_run = !File.Exists(settings);
		if(!is_first_run){
			// The file's first line holds the cache size, multiplied by 1024: a line "200" gives
			// 204800; an empty file or a non-number line throws here and the rest of Start does
			// not run.
			main1.Max_Cache_Size = int.Parse(File.ReadAllLines(settings)[0]) * 1024;
			StartCoroutine(diactiveFocusHelp());
		}
		// the datasets load from here on; LoadDataSet, PersistentScript1 and ProgressBar clear it
		touched = true;
		ps1.SecondStart(is_first_run);
		StartCoroutine(GetUnreadNotifeNumber());
	}

	void OnGUI () {
		// The bar and menu draw only after the first run, in the interface_1 state, with the
		// archive and contact page closed; the pop-up below is drawn in any state.
		if(!is_first_run && ps1._gui_state == "interface_1" && !archive_is_open && !contactus_is_open){
			archive_touched = false; // the archive is closed again
			GUI.enabled = !weHavePopUp;
			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 2560, 230), "ct"), top_bar);
			GUI.Label(ResizeGUI(new Rect(0, 0, 1700, 230), "ct"), PersianRenderer.RenderStr(top_text), title_style);
			if(no_internet)
				GUI.DrawTexture(ResizeGUI(new Rect(250, 0, 230, 230), "lt"), no_internet_icon);
			if(ps1.showHelp && ps1.showHelpToggle)
				GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1600, 1600), "cc"), focus_help);

			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 230, 230), "lt"), notife_icon);
			if(unread_number > 0)
				GUI.Label(ResizeGUI(new Rect(0, 0, 230, 230), "lt"), unread_number.ToString(), number_style);
			// An empty-text button over the icon is its hit area; while notife_icon_pressed stays
			// set, further presses start no new GetNotifePanelData.
			if(GUI.Button(ResizeGUI(new Rect(0, 0, 230, 230), "lt"), string.Empty) && !notife_icon_pressed){
				notife_icon_pressed = true;
				StartCoroutine(GetNotifePanelData());
			}

			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 230, 230), "rt"), menu_icon);
			if(GUI.Button(ResizeGUI(new Rect(0, 0, 230, 230), "rt"), string.Empty)){
				if(menu_is_close) Openmainmenubar(); else menu_is_close = true;
			}
			if(!menu_is_close){
				GUI.DrawTexture(ResizeGUI(new Rect(0, 230, 1000, 230), "rt"), archive_item);
				// The archive opens only while touched is false, that is while no dataset load is
				// running, and only once per press.
				if(GUI.Button(ResizeGUI(new Rect(0, 230, 1000, 230), "rt"), string.Empty) && !touched && !archive_touched){
					archive_touched = true;
					menu_is_close = true;
					OpenArchive();
				}
				GUI.DrawTexture(ResizeGUI(new Rect(0, 460, 1000, 230), "rt"), contactus_item);
				if(GUI.Button(ResizeGUI(new Rect(0, 460, 1000, 230), "rt"), string.Empty)){
					menu_is_close = true;
					GetComponent<Html_test>().show_html = false;
					contactus_is_open = true;
				}
			}
			GUI.enabled = true;
		}
		if(popup != null){
			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 2000, 1200), "cc"), popup_tex);
			if(GUI.Button(ResizeGUI(new Rect(0, 0, 2000, 1200), "cc"), string.Empty)){
				popup = null;
				weHavePopUp = false;
			}
		}
	}

	public void ShowPopUP(string key){
		popup = key;
		popup_tex = Resources.Load("Images/" + key) as Texture2D;
		weHavePopUp = true;
	}

	public void DisableInternetAccessIcon(){
		no_internet = false;
	}

	public void EnableInternetAccessIcon(){
		no_internet = true;
	}

	public void ActiveTopTextUI(string _text){
		top_text = _text;
	}

	public void Openmainmenubar(){
		menu_is_close = false;
	}

	public IEnumerator diactiveFocusHelp(){
		yield return new WaitForSeconds(5);
		ps1.showHelpToggle = false;
	}

	// The archive lists the magazine's datasets (PersistentScript1.layer): on Android in the web page, elsewhere in ArchiveController.
	void OpenArchive(){
		archiveLayer = ps1.layer;
		archiveLayer2 = ps1.layer2;
		archive_layer_size = ps1.layer_size;
		archive_layer_size2 = ps1.layer_size2;
		archiveDataSetExist = new bool[archive_layer_size];
		string[] names = new string[archive_layer_size];
		string[] exist = new string[archive_layer_size];
		currentDataSetIndex = -1;
		// Column 0 of a row is the shown name and column 2 the dataset id; a row whose id equals
		// the last entry of DataSetID becomes current, the last such row if several match.
		for(int i = 0; i < archive_layer_size; i++){
			archiveDataSetExist[i] = InCache(archiveLayer[i]);
			names[i] = archiveLayer[i][0];
			exist[i] = archiveDataSetExist[i] ? "1" : "0";
			if(ps1.DataSetID.Count > 0 && ps1.DataSetID[ps1.DataSetID.Count - 1] == archiveLayer[i][2])
				currentDataSetIndex = i;
		}
		if(Application.platform == RuntimePlatform.Android){
			GetComponent<Html_test>().SetArchiveData(string.Join(",", names), string.Empty, string.Join(",", exist));
			GetComponent<Html_test>().show_html = false;
			archive_is_open = true;
		}else{
			FindObjectOfType<ArchiveController>().title = names;
			ps1._gui_state = "archive";
		}
	}

	// Pattern dataset, then the main ones, in the order PersistentScript1.LoadOfflineData records them; cached ones are not fetched again.
	public IEnumerator DwonloadNewMainAndPatternDataSet(){
		ps1.Main_Camera_Above = true;
		GameObject.Find("Main_Camera").GetComponent<Camera>().depth = 10;
		ProgressBar progress = GameObject.Find("Main_Camera").GetComponent<ProgressBar>();
		List<List<string>> sets = new List<List<string>>();
		// A list too short for its row just drops it, so sets holds zero to three rows.
		if(ps1.layer_size2 > 0) sets.Add(ps1.layer2[0]);
		if(ps1.layer_size > 1) sets.Add(ps1.layer[1]);
		if(ps1.layer_size > 0) sets.Add(ps1.layer[0]);
		// Only uncached sets count, so with three sets and one cached the bar shows download 1 of
		// 2, then 2 of 2.
		int downloadNumber = sets.FindAll(s => !InCache(s)).Count;
		int current = 0;
		foreach(List<string> s in sets){
			if(!InCache(s)){
				WWW xml = new WWW("http://" + ps1.domain + "/asset/dataset/" + s[2] + ".xml?rand=" + Random.Range(1, 10000));
				WWW dat = new WWW("http://" + ps1.domain + "/asset/dataset/" + s[2] + ".dat?rand=" + Random.Range(1, 10000));
				progress.ShowStandardMultiDownloadProgressBar(dat, downloadNumber, ++current, "data_set_download_id");
				yield return xml;
				yield return dat;
				// A failure ends the whole coroutine: sets handled before it stay cached and
				// listed in DataSetID, and no dataset activation or scene reload follows.
				if(xml.error != null || dat.error != null){
					progress.ShowErrore1("data_set_download_id");
					yield break;
				}
				if(xml.bytes.Length == 0 || dat.bytes.Length == 0){
					progress.ShowErrore2("data_set_download_id");
					yield break;
				}
				File.WriteAllBytes(CacheFile(s) + ".xml", xml.bytes);
				File.WriteAllBytes(CacheFile(s) + ".dat", dat.bytes);
			}
			ps1.DataSetID.Add(s[2]);
			ps1.DataSetVersion.Add(s[1]);
			ps1.PersianName.Add(s[0]);
		}
		// targets already in the scene: their datasets were activated, so the scene is loaded again with the new ones
		if(FindObjectOfType<TrackableEventHandler>() == null){
			FindObjectOfType<LoadDataSet>().ActiveAllNewDataSet();
		}else{
			Application.LoadLevelAsync("main_test_1");
		}
	}

	// A dataset row [persian_name, version, id] is cached as CacheJasonContent/<id>_<version>.xml and .dat.
	static string CacheFile(List<string> row){
		// For a row ["name", "3", "17"] this gives CacheJasonContent/17_3 under
		// persistentDataPath.
		return Path.Combine(Application.persistentDataPath, "CacheJasonContent/" + row[2] + "_" + row[1]);
	}

	static bool InCache(List<string> row){
		// Both files must exist; with only one present the set counts as uncached and both are
		// fetched again.
		return File.Exists(CacheFile(row) + ".xml") && File.Exists(CacheFile(row) + ".dat");
	}

	WWW NotifeRequest(string page){
		return new WWW("http://" + ps1.domain + "/notife/" + page + "?udid=" + SystemInfo.deviceUniqueIdentifier + "&rand=" + Random.Range(1, 10000));
	}

	public IEnumerator GetNotifePanelData(){
		www_notife_data = NotifeRequest("list.php");
		yield return www_notife_data;
		Html_Notife notife = GetComponent<Html_Notife>();
		notife.isOflline = www_notife_data.error != null;
		if(!notife.isOflline) notife.SetData(www_notife_data.text);
		notife_panel_is_open = true;
	}

	// unread.php counts the magazine's notifications; the ones read here are kept in PlayerPrefs.
	public IEnumerator GetUnreadNotifeNumber(){
		WWW www = NotifeRequest("unread.php");
		yield return www;
		int number;
		string ids = PlayerPrefs.GetString("notife_ids");
		// The unread count is the server's number minus the ids stored here, never below 0: 5 from
		// the server with "3,7" stored gives 3; on an error or a non-integer reply the old count
		// stays.
		if(www.error == null && int.TryParse(www.text.Trim(), out number))
			unread_number = System.Math.Max(0, number - (ids == string.Empty ? 0 : ids.Split(',').Length));
	}

	public void AddNotifeID(int id){
		string ids = PlayerPrefs.GetString("notife_ids");
		// Commas on both sides make the check match whole ids, so 1 is not found inside "12,3"; an
		// id already stored is not added again.
		if(!("," + ids + ",").Contains("," + id + ","))
			PlayerPrefs.SetString("notife_ids", ids == string.Empty ? id.ToString() : ids + "," + id);
	}

	public static Rect ResizeGUI(Rect _rect, string _type)
	{
		// Portrait and square screens scale by width over 2560, landscape by height over 1600: a
		// 1280 by 800 screen gives 0.5.
		float scale = Screen.width <= Screen.height ? Screen.width / 2560f : Screen.height / 1600f;
		float _x = _rect.x * scale, _y = _rect.y * scale, _width = _rect.width * scale, _height = _rect.height * scale;
		if(_type == "lt") return new Rect(_x, _y, _width, _height);
		if(_type == "rt") return new Rect(Screen.width - _x - _width, _y, _width, _height);
		// ct centres horizontally and shifts left by half of x: with scale 0.5 on a 1280-wide
		// screen, (0, 0, 2560, 230) gives x 0 and width 1280.
		if(_type == "ct") return new Rect(Screen.width / 2 - _x / 2 - _width / 2, _y, _width, _height);
		// Any other type, such as cc, centres on both axes, x and y moving the rectangle left and
		// up by half their scaled size.
		return new Rect(Screen.width / 2 - _x / 2 - _width / 2, Screen.height / 2 - _y / 2 - _height / 2, _width, _height);
	}
}
