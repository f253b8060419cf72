/*
 * Shows a scrollable archive of downloadable data sets with Unity's immediate-mode GUI, either as
 * a text list or as a paged grid of thumbnails, and downloads the chosen set into a local cache
 * before loading a scene. OnGUI picks the layout from the shared PersistentScript1 state
 * (_gui_state and archiveIsImage) and reads the item tables, download flags and current selection
 * from Interface_1. A click on an item starts LoadDownloadSelectedDataSet, which hands off to
 * LoadDwonloadNewMainAndPatternDataSetFromArchive. The _touched flag stops a second click from
 * starting another run until that coroutine finishes. EasyTouch drags move the list's scroll
 * offset, and ResizeGUI maps every design-space rectangle onto the real screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;


public class ArchiveController : MonoBehaviour {

	
	/// <summary>
	/// Used when Screen.dpi reports 0, and also as the divisor in GetScale, so a screen at exactly
	/// this DPI gets a scale of 1.
	/// </summary>
	private const float DEFAULT_DPI = 101f;

	public Texture2D white;
	public Texture2D tc_logo;
	public Texture2D purple;
	public Texture2D lt_text;
	public Texture2D rt_text;
	public Texture2D item_back;
	public Texture2D circle_gray;
	public Texture2D circle_purple;
	public Texture2D prev;
	public Texture2D next;
	public Texture2D tik_green;
	public Texture2D tik_purple;
	public Texture2D tik_gray;
	public Texture2D cb_tile;
	public Texture2D back_btn;
	
	
	//  new GUI
	public int fs1, fs2,
		space0, space1,
		xx0, yy0,
		xx1, yy1,
		xx2, yy2,
		xx3, yy3,
		xx4, yy4,
		xx5, yy5,
		xx6,
		xx7, yy7,
		yy8,
		yy30, yy31, hh30;
	
	/// <summary>
	/// Its text colour and font size are overwritten for every item drawn in the grid layout, so
	/// any values set in the inspector are replaced at runtime.
	/// </summary>
	public GUIStyle text_item_style;
	/// <summary>
	/// Font size and colour are reassigned for each page number in the pages bar, giving the
	/// current page white text and the others dark gray.
	/// </summary>
	public GUIStyle number_btn_style;
	
	public Texture2D
		option1,
		option2,
		option3,
		option4,
		option5,
		option6,
		option7,
		option8,
		option9, 
		option10,
		option11,
		option12,
		option13,
		option14,
		option15,
		option16,
		option17,
		option18,
		option19,
		option20,
		option21,
		option22,
		option23,
		option24,
		option25,
		archiveshomaregan,
		back_logo,
		back_pixel,
		archive_bg_blackandwhite,
		archive_bg,
		archive_bg_active,
		archive_active_tex,
		back_archive,
		pepulepxl,
		backred;
	public int xd, yd;
	
	public float xxXX, wwWW;
	
	
	
	
	//  Downloader
	
	
	private string DataSetDownloadServerIP;
	private string serverURL;
	private WWW wwwDataSetDat, 
		wwwDataSetXML, www_archive_dataset, www_archive_pattern_dataset;
	public bool archive_active;
	
	
	
	
	
	
	
	/// <summary>
	/// Shared state found in Start: _gui_state chooses which screen draws, archiveIsImage chooses
	/// between list and grid, and the data set lists collect what a download registers.
	/// </summary>
	private PersistentScript1 ps1;
	
	
	#region Cache
	/// <summary>
	/// Application.persistentDataPath; the cache folder below is built inside it.
	/// </summary>
	private string RootFolderPath;
	/// <summary>
	/// Downloaded .dat/.xml pairs are stored here as "&lt;column 2&gt;_&lt;column 1&gt;" of their
	/// archiveLayer row, e.g. column 2 "abc" and column 1 "3" give abc_3.dat and abc_3.xml.
	/// </summary>
	private string CacheFolderPath;
	/// <summary>
	/// While true, the list layout covers its rows with a white overlay.
	/// </summary>
	public bool archive_loading;
	/// <summary>
	/// Click guard: set when a selection starts a download and cleared when the download coroutine
	/// ends, so only one run is active at a time.
	/// </summary>
	public bool _touched;
	#endregion
	
	
	private bool main_dataset_cache_exist;
	
	public GUIStyle hiddenStyle;
	public float xxx;
	/// <summary>
	/// Vertical offset of the list group in OnGUI; touch drags change it and
	/// scroll_begin/scroll_end bound the change.
	/// </summary>
	public int scroll_move = 450;
	/// <summary>
	/// Recomputed every list frame as -scroll_height plus 100 scaled pixels, so the list can scroll
	/// up until roughly that much of it is left on screen.
	/// </summary>
	public int scroll_begin = 0;
	public int scroll_end = 2000;
	public int scroll_width = 1568;
	/// <summary>
	/// Recomputed every list frame as title.Length * menu_height, the full height of the list.
	/// </summary>
	public int scroll_height = 1000;
	/// <summary>
	/// Row height in pixels; Awake replaces the inspector value with 30 times GetScale, and the two
	/// paddings below with 6 times GetScale.
	/// </summary>
	public int menu_height = 143;
	public int menu_padding = 40;
	public int BTN_padding = 40;
	/// <summary>
	/// Screen-height factors set in Awake: an 800-pixel-high screen gives k = 80 and k1 = 10.
	/// </summary>
	private float k;
	private float k1;
	
	/// <summary>
	/// One entry per archive item; its index is also used for intr_1.archiveLayer,
	/// intr_1.archiveDataSetExist and archiveImage, so those must hold at least as many entries.
	/// </summary>
	public string[] title;
	
	public GUIStyle style3, style3_WhiteFont, style4;
	
	public Texture2D 
		back,
		logo,
		bg2,
		archive_title,
		bg,
		bazgasht;
	
	
	public string lol;
	
	
	/// <summary>
	/// Thumbnails by item index; indices past the end and null entries are skipped when drawing.
	/// </summary>
	public Texture2D[] archiveImage;
	
	
	public Texture2D white_back;
	public Texture2D redHigher;
	public Texture2D redLower;
	public Texture2D bg2White;

	
	public float AAA;
	public int YYY;
	/// <summary>
	/// Subtracted from the highlight width and from the x of the right-hand marker in the list
	/// layout.
	/// </summary>
	public int _RX;
	
	
	public string title_temp_up_box;
	
	/// <summary>
	/// Provides archiveLayer and archiveLayer2 rows, their sizes, archiveDataSetExist,
	/// currentDataSetIndex and the touched flag that the download coroutine resets.
	/// </summary>
	private Interface_1 intr_1;
	
	
	
	private string title_temp;
	/// <summary>
	/// current_page is the zero-based grid page; currentimgNumber is the running item index while a
	/// grid page is drawn, starting at current_page * 6.
	/// </summary>
	private int current_page, currentimgNumber;
	private int i;
	private string renderStr; 
	
	private PersianRenderer.NumberMode numbermode;
	
	
	public GUISkin mySkin;
	
	private Vector2 LogicScroll = Vector2.zero;
	private Vector2 renderScroll = Vector2.zero;
	public GUIStyle font_style;
	/// <summary>
	/// Set by the cancel handlers and consumed by the next single-finger touch-down.
	/// </summary>
	private bool  newPivot = false ;
	private Vector3 deltaPosition;
	private Vector3 deltaPosition2;
	
	
	/// <summary>
	/// Falls back to DEFAULT_DPI because Screen.dpi returns 0 when the platform cannot report it.
	/// </summary>
	private static float GetDPI()
	{
		return Screen.dpi == 0f ? DEFAULT_DPI : Screen.dpi;
	}
	
	/// <summary>
	/// Ratio of the real DPI to DEFAULT_DPI; a 303-dpi screen gives 3, and an unknown DPI gives 1.
	/// </summary>
	private static float GetScale()
	{
		return (GetDPI() / DEFAULT_DPI);
	}
	
	/// <summary>
	/// Scales fonts and row metrics once; with a scale of 3 the fonts become 27, menu_height
	/// becomes 90 and both paddings become 18.
	/// </summary>
	private void Awake()
	{
		style3.fontSize = (int)(9 * GetScale());
		style3_WhiteFont.fontSize = (int)(9 * GetScale());
		menu_height = (int)(30 * GetScale());
		BTN_padding = (int)(6 * GetScale());
		menu_padding = (int)(6 * GetScale());
		k = Screen.height * 80f / 800f;
		k1 = Screen.height * 10f / 800f;
	}
	
	
	
	// Use this for initialization
	void Start () {
		
		//++++++++++++++++++++++  Cache  ++++++++++++++++++++++//
		ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
		// Start must run before OnGUI and the coroutines, since they use ps1, intr_1 and the cache
		// paths set here.
		RootFolderPath = Application.persistentDataPath;
		CacheFolderPath = Path.Combine(RootFolderPath, "CacheJasonContent");
		// Download base URL; file names are appended to it directly, so it keeps its trailing
		// slash.
		serverURL = "http://" + ps1.domain + "/asset/dataset/";

		archive_loading = false;
		_touched = false;
		intr_1 = GameObject.FindObjectOfType<Interface_1>();
		
	}


	/// <summary>
	/// Subscribes to EasyTouch's static events; UnsubscribeEvent removes the same three handlers.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_Cancel += On_Cancel;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
	}
	
	/// <summary>
	/// Unsubscribing on both disable and destroy is harmless, because removing a handler that is
	/// not attached leaves a C# event unchanged.
	/// </summary>
	void OnDisable()
	{
		UnsubscribeEvent();   
	}
	
	void OnDestroy()
	{
		
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_Cancel -= On_Cancel;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
		EasyTouch.On_TouchDown -= On_TouchDown;
	}
	
	
	/// <summary>
	/// Any cancel with touches still down marks that the next touch-down should set a new pivot.
	/// </summary>
	void On_Cancel2Fingers(Gesture gesture)
	{
		if (gesture.touchCount > 0)
		{
			newPivot = true;
			
		}
		
	}
	
	void On_Cancel(Gesture gesture)
	{
		if (gesture.touchCount > 0)
		{
			newPivot = true;
			
		}
	}
	
	
	/// <summary>
	/// Scrolls the list only while the archive screen is shown and exactly one finger is down.
	/// </summary>
	void On_TouchDown(Gesture gesture)
	{
		if (ps1._gui_state == "archive")
		{
			if(gesture.touchCount == 1)
			{
				
				Vector3 p = gesture.GetTouchToWordlPoint(1f, false);
				
				if (newPivot)
				{
					// Create a new pivot
					deltaPosition = p - transform.position;
					
					// Reset
					newPivot = false;
				}
				
				if (Screen.width < 1000) {
					deltaPosition = Time.deltaTime * gesture.deltaPosition * k;
				} else {
					deltaPosition = Time.deltaTime * gesture.deltaPosition * k1;
				}				
				
				// The value used for scrolling is the frame's drag scaled by scroll_height / title
				// count, an integer division that equals menu_height. With menu_height 30, a drag
				// of 20 pixels and deltaTime 0.016, that gives 9.6, cast to 9.
				deltaPosition = Time.deltaTime * gesture.deltaPosition * (scroll_height / Mathf.Max(title.Length, 1));
				deltaPosition2 = Time.deltaTime * gesture.deltaPosition * (826 * title.Length / 17f);
				
				// A drag with positive y lowers scroll_move and a negative one raises it. The
				// bound is checked before the step, so one step can pass scroll_begin or
				// scroll_end.
				if (deltaPosition.y > 0 && scroll_move > scroll_begin)
				{
					scroll_move = scroll_move - (int)deltaPosition.y;
				}
				if (deltaPosition.y < 0 && scroll_move < scroll_end)
				{
					scroll_move = scroll_move - (int)deltaPosition.y;
				}
			}
		}
	}
	
	
	//------------------------------------------ GUI CAREER  ------------------------------------------ 


	//------------------------------------------------------------------//
	public IEnumerator LoadDownloadSelectedDataSet(int title_index)
	{
		// Runs when an item is clicked: deactivates the loaded data sets, clears the pattern
		// download list, then starts the actual download coroutine.
		bool hasNewMainAndPatternDatasetInCache = false, 
		hasNewMainDataSetInCache = false;
		
		
		
		Debug.Log ("LoadDownloadSelectedDataSet intert access");
		
		GameObject.FindObjectOfType<LoadDataSet>().DeactiveAllDataSet();
		
		ps1.patternIndexForDownload.Clear();
		
		main_dataset_cache_exist = false;
		Interface_1 intr_1 = GameObject.FindObjectOfType<Interface_1>();
		
		
		hasNewMainDataSetInCache = false;
		// The main set counts as cached only when both its .dat and .xml files are present under
		// the "<column 2>_<column 1>" name.
		if (File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[title_index][2] + "_" + intr_1.archiveLayer[title_index][1] + ".dat")) 
			&& File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[title_index][2] + "_" + intr_1.archiveLayer[title_index][1] + ".xml")))
		{
			
			hasNewMainDataSetInCache = true;
		}
		
		hasNewMainAndPatternDatasetInCache = false;
		
		if(intr_1.archive_layer_size2 >= 1)
		{
			if (File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat")) 
				&& File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml")))
			{
				if (hasNewMainDataSetInCache)
				{
					hasNewMainAndPatternDatasetInCache = true;
				}
				else
				{
					hasNewMainAndPatternDatasetInCache = false;
				}
			}
			else
			{
				hasNewMainAndPatternDatasetInCache = false;
			}
		}

		Debug.Log ("Befor LoadDwonloadNewMainAndPatternDataSetFromArchive(title_index)");


		// Started as a separate coroutine, so this method does not wait for the download to
		// finish.
		StartCoroutine(LoadDwonloadNewMainAndPatternDataSetFromArchive(title_index));
		
		// Switches the screen away from the archive right away, so the archive GUI stops drawing
		// while the download runs.
		ps1._gui_state = "interface_1";
		yield return null;
	}
	
	
	/// <summary>
	/// Makes sure the pattern set (first row of archiveLayer2) and the chosen main set
	/// (archiveLayer[index]) are both cached, then loads the scene. Each set is registered in ps1's
	/// DataSetID, DataSetVersion and PersianName lists from columns 2, 1 and 0, the pattern set
	/// before the main one.
	/// </summary>
	public IEnumerator LoadDwonloadNewMainAndPatternDataSetFromArchive(int index)
	{
		bool ther_is_error = false, ther_is_error_2 = false;

		ps1.Main_Camera_Above = true;
		
		// Raises this object's camera so it renders above cameras with lower depth while
		// downloading.
		GetComponent<Camera>().depth = 10;
		
		if (!ther_is_error)
		{
			// Counts the missing pairs, 0 to 2, for the progress bar's total. With both missing
			// the pattern download is shown as step 1 of 2 and the main one as step 2.
			int downloadNumber = 0;
			
			if (intr_1.archive_layer_size2 > 0)
			{
				if (!File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat")) 
					|| !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml")))
				{
					downloadNumber++;
				}
			}
			
			if (intr_1.archive_layer_size > 0)
			{
				if (!File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat")) 
					|| !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml")))
				{
					downloadNumber++;
				}
			}
			
			
			
			bool PatternExist = true;
			
			if (intr_1.archive_layer_size2 > 0)
			{
				if (!File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat")) 
					|| !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml")))
				{
					Debug.Log("Pattern DataSet Downloading ...");
					
					PatternExist = false;
					
					// Both requests start before either is awaited, so they download at the same
					// time. The random query value makes each request URL differ, and the URL uses
					// only column 2 while the cache name adds column 1.
					wwwDataSetXML = new WWW(serverURL + intr_1.archiveLayer2[0][2] + ".xml?rand=" + UnityEngine.Random.Range(1, 10000));
					wwwDataSetDat = new WWW(serverURL + intr_1.archiveLayer2[0][2] + ".dat?rand=" + UnityEngine.Random.Range(1, 10000));
					
					// The progress bar tracks the .dat request only.
					GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat, downloadNumber, 1, "data_set_download_id");
					
					
					// Yielding a WWW in a coroutine resumes once that request is done; after both
					// yields both requests have finished.
					yield return wwwDataSetXML;
					yield return wwwDataSetDat;
					
					
					if (wwwDataSetDat.error == null
						&& wwwDataSetXML.error == null)
					{
						
						File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"), wwwDataSetXML.bytes);
						File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"), wwwDataSetDat.bytes);
						
						FileInfo fileInfo1 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"));
						FileInfo fileInfo2 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"));
						
						Debug.Log("88888888888888888****************88888888888888888****************88888888888888888 " +
						          "fileInfo1.Length: AAAA " + fileInfo1.Length);
						Debug.Log("88888888888888888****************88888888888888888****************88888888888888888 " +
						          "fileInfo2.Length: AAAA " + fileInfo2.Length);
						
						// An empty body counts as a failure: both files are deleted so the next
						// attempt does not find a half-valid pair and skip the download.
						if (fileInfo1.Length == 0 || fileInfo2.Length == 0)
						{
							Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR: wwwDataSetDat.size is 0 || wwwDataSetXML.size is 0  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
							File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"));
							File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"));
							ther_is_error_2 = true;
							GetComponent<ProgressBar>().ShowErrore2("data_set_download_id");
						}
						else
						{
						
						
							//++++++++++++++++++++++++++++++++++++++//
							ps1.DataSetID.Add(intr_1.archiveLayer2[0][2]);
							ps1.DataSetVersion.Add(intr_1.archiveLayer2[0][1]);
							ps1.PersianName.Add(intr_1.archiveLayer2[0][0]);
						}
					}
					else
					{
						// A failed pattern download does not stop the main download below; it only
						// makes the run end without loading the scene.
						ther_is_error_2 = true;
						GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
						Debug.Log("# ERROR : we have error, wwwDataSetDat.error: " +
						          wwwDataSetDat.error + " , wwwDataSetXML.error: " +
						          wwwDataSetXML.error);
					}
				}
				else
				{
					// Already cached, so the set is registered without downloading.
					ps1.DataSetID.Add(intr_1.archiveLayer2[0][2]);
					ps1.DataSetVersion.Add(intr_1.archiveLayer2[0][1]);
					ps1.PersianName.Add(intr_1.archiveLayer2[0][0]);
				}
			}
			
			if (intr_1.archive_layer_size > 0)
			{
				if (!File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat")) 
					|| !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml")))
				{
					Debug.Log("Main DataSet[" + index + "] Downloading ...");
					
					wwwDataSetXML = new WWW(serverURL + intr_1.archiveLayer[index][2] + ".xml?rand=" + UnityEngine.Random.Range(1, 10000));
					wwwDataSetDat = new WWW(serverURL + intr_1.archiveLayer[index][2] + ".dat?rand=" + UnityEngine.Random.Range(1, 10000));
					
					// Step 1 when the pattern set needed no download, step 2 when it was
					// downloaded first in this run.
					if (PatternExist)
					{
						GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat, downloadNumber, 1, "data_set_download_id");
					}
					else
					{
						GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat, downloadNumber, 2, "data_set_download_id");
					}
					
					yield return wwwDataSetXML;
					yield return wwwDataSetDat;
					
					
					
					if (wwwDataSetDat.error == null
						&& wwwDataSetXML.error == null)
					{
						File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"), wwwDataSetXML.bytes);
						File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"), wwwDataSetDat.bytes);
						
						FileInfo fileInfo1 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"));
						FileInfo fileInfo2 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"));
						
						Debug.Log("88888888888888888****************88888888888888888****************88888888888888888 " +
						          "fileInfo1.Length: AAAA " + fileInfo1.Length);

						Debug.Log("88888888888888888****************88888888888888888****************88888888888888888 " +
						          "fileInfo2.Length: AAAA " + fileInfo2.Length);
						Debug.Log("88888888888888888****************88888888888888888****************88888888888888888 " +
						          "wwwDataSetDat.url: AAAA " + wwwDataSetDat.url);

						if (fileInfo1.Length == 0 || fileInfo2.Length == 0)
						{
							Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR: wwwDataSetDat.size is 0 || wwwDataSetXML.size is 0  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
							File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"));
							File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"));
							ther_is_error_2 = true;
							GetComponent<ProgressBar>().ShowErrore2("data_set_download_id");
						}
						else
						{
							//++++++++++++++++++++++++++++++++++++++//
							ps1.DataSetID.Add(intr_1.archiveLayer[index][2]);
							ps1.DataSetVersion.Add(intr_1.archiveLayer[index][1]);
							ps1.PersianName.Add(intr_1.archiveLayer[index][0]);
						}
					}
					else
					{
						ther_is_error_2 = true;
						GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
						Debug.Log("# ERROR : we have error, wwwDataSetDat.error === intr_1.archiveLayer[" + index + "]: " + wwwDataSetDat.error + " , wwwDataSetXML.error:  === intr_1.archiveLayer[" + index + "]: " + wwwDataSetXML.error);
					}
				}
				else
				{
					ps1.DataSetID.Add(intr_1.archiveLayer[index][2]);
					ps1.DataSetVersion.Add(intr_1.archiveLayer[index][1]);
					ps1.PersianName.Add(intr_1.archiveLayer[index][0]);
				}
			}
			
		}
		else
		{
			ther_is_error_2 = true;
		}
		
		// Loads the scene only when neither download failed. Both branches clear intr_1.touched
		// and _touched so a new selection can start.
		if (!ther_is_error_2)
		{
			Debug.Log("ActiveAllNewDataSet After Downloading");
			
			Application.LoadLevelAsync("main_test_1");
			
			intr_1.touched = false;
			_touched = false;
		}
		else
		{
			ps1._gui_state = "interface_1";
			
			intr_1.touched = false;
			_touched = false;
		}
	}
	
	
	/// <summary>
	/// Sets the offset directly, without the scroll_begin/scroll_end bounds the touch handler uses.
	/// </summary>
	private void ScrollMove(int newValue)
	{
		scroll_move = newValue;
	}
	
	
	
	//--------------------  GUI  --------------------//
	
	
	
	void OnGUI()
	{
		// A lower GUI.depth draws on top of OnGUI output from scripts with a higher depth.
		GUI.depth = -2;
		
		
		// List layout: one row per title inside a scrolled group.
		if (ps1._gui_state == "archive" && !ps1.archiveIsImage)
		{
			
			if (ps1._gui_state == "archive")
			{
				
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), white_back);
				
				
				GUI.skin = mySkin;
				
				// The full 2560x1600 design canvas, centred and scaled to the screen, used as
				// background.
				GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 2560, 1600), "cc"), back);
				AAA = ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width- (menu_height - BTN_padding) / 1.21f - 12 + (((menu_height - BTN_padding) / 1.21f) / 2); 
				
				GUI.DrawTexture(ResizeGUI(new Rect(-900, 87, 530, 227), "ct"), logo);
				
				GUI.DrawTexture(ResizeGUI(new Rect(0, 50, 979, 94), "cb"), bazgasht);
				
				
				// An invisible button over the bazgasht texture; clicking it returns to
				// interface_1.
				if (GUI.Button(ResizeGUI(new Rect(0, 50, 1000, 170), "cb"), string.Empty))
				{
					Debug.Log("back");
					ps1._gui_state = "interface_1";
				}
				// GetKey holds true on every frame while Escape is down, so the state is simply
				// set again each frame.
				if (Input.GetKey(KeyCode.Escape))
				{
					Debug.Log("back");
					ps1._gui_state = "interface_1";
				}
				
				// The outer group clips the rows to the scaled list area. Rectangles inside the
				// groups are in pixels relative to the group, not design units.
				GUI.BeginGroup(ResizeGUI(new Rect(0, -100, 1568, 1080), "cc"));
				
				
				scroll_height = title.Length * menu_height;
				scroll_begin = -scroll_height + (int)(100 * GetScale());
				// Offsetting the inner group by scroll_move is what scrolls every row together.
				GUI.BeginGroup(new Rect(0, scroll_move, scroll_width, scroll_height));
				
				i = 0;
				
				foreach(string t1 in title)
				{
					renderStr = PersianRenderer.RenderStr(t1, numbermode);
					
					// Row i starts at i * menu_height. With menu_height 30 and padding 6, row 2
					// spans y 66 to 90. The button passes the row index i to the download start.
					if (GUI.Button(new Rect(0, i * menu_height + menu_padding, 1568, menu_height - menu_padding), string.Empty))
					{
						Debug.Log("menu_" + i);
						if (!_touched)
						{
							_touched = true;
							StartCoroutine(LoadDownloadSelectedDataSet(i));
						}
					}
					
					GUI.DrawTexture(new Rect(0, i * menu_height + BTN_padding, 1568, menu_height - BTN_padding), bg);
					
					
					// Reads one flag per row, so archiveDataSetExist needs at least title.Length
					// entries or this throws.
					if (intr_1.archiveDataSetExist[i])
					{
						GUI.DrawTexture(new Rect(((ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width) - ((menu_height - BTN_padding) / 1.21f) - 12 - 12.5f), 
						                         i * menu_height + BTN_padding, 90, 
						                         menu_height - BTN_padding), redLower);
					}
					
					
					//--------------- black selected title ---------------
					
					
					
					if (intr_1.archiveDataSetExist[i])
					{
						// The current data set's row gets the full-width red highlight and white
						// text; other cached rows keep the plain style.
						if (intr_1.currentDataSetIndex == i)
						{
							GUI.DrawTexture(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(500, 350, 1568, 1080), "free").width - _RX, menu_height - BTN_padding), redHigher);
							
							
							GUI.DrawTexture(new Rect(ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - _RX - 
							                         (menu_height - BTN_padding) / 1.21f - 12, 
							                         i * menu_height + BTN_padding, 
							                         (menu_height - BTN_padding) / 1.21f, 
							                         menu_height - BTN_padding), bg2White);
							GUI.TextArea(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - (menu_height - BTN_padding) / 1.21f - 35, menu_height - BTN_padding), 
							             renderStr, 20, style3_WhiteFont);
						}
						else
						{
							GUI.DrawTexture(new Rect(ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - _RX - (menu_height - BTN_padding) / 1.21f - 12, 
							                         i * menu_height + BTN_padding, 
							                         (menu_height - BTN_padding) / 1.21f, 
							                         menu_height - BTN_padding), bg2White);
							GUI.TextArea(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - (menu_height - BTN_padding) / 1.21f - 35, menu_height - BTN_padding), 
							             renderStr, 20, style3);
						}
					}
					else
					{
						// Rows whose data set is not cached get the bg2 marker instead of
						// bg2White.
						GUI.DrawTexture(new Rect(ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - _RX - (menu_height - BTN_padding) / 1.21f - 12, i * menu_height + BTN_padding, (menu_height - BTN_padding) / 1.21f, menu_height - BTN_padding), bg2);
						GUI.TextArea(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - (menu_height - BTN_padding) / 1.21f - 35, menu_height - BTN_padding), renderStr, 20, style3);
					}
					
					
					i++;
				}
				
				
				// Drawn last inside the groups so it covers every row.
				if (archive_loading)
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 6000, 4000), "cc"), white_back);
				}
				
				
				GUI.EndGroup();
				GUI.EndGroup();
			}
		}
		

		// Grid layout: pages of six items, three rows of two, with page circles, arrows and a back
		// button.
		if (ps1._gui_state == "archive" && ps1.archiveIsImage)
		{
			GUI.skin = mySkin;
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), white);
			
			//----------------------- top toolbar ---------------------//
			
			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 4000, 35), "ct"), purple);
			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 388, 281), "ct"), tc_logo);
			GUI.DrawTexture(ResizeGUI(new Rect(xx0, yy0, 412, 83), "lt"), lt_text);
			GUI.DrawTexture(ResizeGUI(new Rect(xx1, yy1, 336, 99), "rt"), rt_text);
			
			
			//----------------------- back to interface-1 ---------------------//
			
			if (Input.GetKey(KeyCode.Escape))
			{
				Debug.Log("back");
				ps1._gui_state = "interface_1";
			}
			
			
			//----------------------- new archive design ---------------------//
			int pages_number = (int)Mathf.Ceil(title.Length / 2f);
			
			int archive_item_number = title.Length;
			// Six items per page, rounded up: 13 titles give 3 pages.
			int page_number = (int)Mathf.Ceil(title.Length / 6f);
			
			int[] Y_Position = new int[]{
				0,
				540,
				1080};
			
			currentimgNumber = current_page * 6;
			
			
			// Nothing is drawn in the grid when archiveImage is empty, even if titles exist.
			if (archiveImage.Length > 0)
			{
				// Each row j moves 588 design units up in the offset passed to ResizeGUI. The
				// first item in a row uses xx3/xx4/xx5/xx7, the second the same minus space0.
				for (int j = 0; j < 3; j++)
				{
					if (archive_item_number == 1)
					{
						Y_Position[0] = 540;
					}
					else if (archive_item_number == 2)
					{
						Y_Position[0] = 270;
						Y_Position[1] = 810;
					}
					
					
					//#######################   upper item  #######################//
					
					
					if (currentimgNumber < archive_item_number)
					{
						//---------------------- check if downloaded -----------------------//
						
						if (intr_1.currentDataSetIndex == currentimgNumber
						    && currentimgNumber < intr_1.archiveDataSetExist.Length
						    && intr_1.archiveDataSetExist[currentimgNumber])
						{
							
							// The current data set that is also cached gets a green tick and green
							// title.
							GUI.DrawTexture(ResizeGUI(new Rect(xx3, yy3 - j * 588, 997, 250), "cc"), item_back);
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx4, yy4 - j * 588, 82, 82), "cc"), tik_green);
							
							if (currentimgNumber < archiveImage.Length)
							{
								if (archiveImage[currentimgNumber] != null)
								{
									GUI.DrawTexture(ResizeGUI(new Rect(xx5, yy5 - j * 588, 255, 235), "cc"), archiveImage[currentimgNumber]);
								}
							}
							
							
							
							
							text_item_style.normal.textColor = new Color(120f / 255f, 219f / 255f, 115f / 255f);
						}
						else if (currentimgNumber < intr_1.archiveDataSetExist.Length
						         && intr_1.archiveDataSetExist[currentimgNumber])
						{
							
							// A cached item that is not current gets a purple tick and a pink
							// title.
							GUI.DrawTexture(ResizeGUI(new Rect(xx3, yy3 - j * 588, 997, 250), "cc"), item_back);
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx4, yy4 - j * 588, 82, 82), "cc"), tik_purple);
							
							if (currentimgNumber < archiveImage.Length)
							{
								if (archiveImage[currentimgNumber] != null)
								{
									GUI.DrawTexture(ResizeGUI(new Rect(xx5, yy5 - j * 588, 255, 235), "cc"), archiveImage[currentimgNumber]);
								}
							}
							
							
							text_item_style.normal.textColor = new Color(255f / 255f, 19f / 255f, 147f / 255f);
						}
						else
						{
							
							// An item not cached gets a gray tick at its own 67x83 size and a gray
							// title.
							GUI.DrawTexture(ResizeGUI(new Rect(xx3, yy3 - j * 588, 997, 250), "cc"), item_back);
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx4, yy4 - j * 588, 67, 83), "cc"), tik_gray);
							
							if (currentimgNumber < archiveImage.Length)
							{
								if (archiveImage[currentimgNumber] != null)
								{
									GUI.DrawTexture(ResizeGUI(new Rect(xx5, yy5 - j * 588, 255, 235), "cc"), archiveImage[currentimgNumber]);
								}
							}
							
							text_item_style.normal.textColor = new Color(130f / 255f, 130f / 255f, 130f / 255f);
						}
						
						//---------------------- check if downloaded -----------------------//
						
						
						if (GUI.Button(ResizeGUI(new Rect(xx3, yy3 - j * 588, 997, 250), "cc"), string.Empty))
						{
							Debug.Log("menu_" + currentimgNumber);
							if (!_touched)
							{
								_touched = true;
								// currentimgNumber is passed as the item's index before it is
								// incremented for the next slot.
								StartCoroutine(LoadDownloadSelectedDataSet(currentimgNumber));
							}
						}
						
						//------------------ get text --------------------//
						
						string author_temp = "tset",
						title_temp1 = "test", title_temp2 = "test";
						// Splitting on "@@".ToCharArray() splits on each '@' separately, so
						// "Author@@Title" gives ["Author", "", "Title"]. Index 0 is the author and
						// index 2 the title. A title with no '@' yields one part, used whole as
						// the title.
						string[] t1 = title[(currentimgNumber)].Split("@@".ToCharArray());
						
						if (t1.Length >= 3)
						{
							author_temp = t1[0];
							title_temp1 = t1[2];
						}
						else
						{
							author_temp = "test";
							title_temp1 = t1[0];
						}
						
						//------------------ end of : get text --------------------//
						
						text_item_style.fontSize = (int)(Screen.height * 14f / 589f);
						
						
						// Font size follows screen height: 1200 pixels gives 1200 * 14 / 589 = 28
						// for the title. "##" in the rendered text becomes a line break.
						GUI.TextArea(ResizeGUI(new Rect(xx7, yy7 - j * 588, 482, 34), "cc"), PersianRenderer.RenderStr(title_temp1).Replace("##", "\n"), 500, text_item_style);
						
						text_item_style.normal.textColor = new Color(184f / 255f, 184f / 255f, 184f / 255f);
						
						text_item_style.fontSize = (int)(Screen.height * 11f / 589f);
						
						
						// The author line is always light gray at 11/589 of the screen height,
						// e.g. 22 at 1200 pixels.
						GUI.TextArea(ResizeGUI(new Rect(xx7, yy8 - j * 588, 482, 34), "cc"), PersianRenderer.RenderStr(author_temp), 500, text_item_style);
						// Moves to the next item so the second slot in this row shows the next
						// title.
						currentimgNumber++;
					}
					
					//#######################   upper item  #######################//
					
					
					//#######################   under item  #######################//
					
					
					
					if (currentimgNumber < archive_item_number)
					{
						//---------------------- check if downloaded -----------------------//
						
						if (intr_1.currentDataSetIndex == currentimgNumber 
						    && currentimgNumber < intr_1.archiveDataSetExist.Length && 
						    intr_1.archiveDataSetExist[currentimgNumber])
						{
							
							// Same as the first slot, shifted by space0 design units.
							GUI.DrawTexture(ResizeGUI(new Rect(xx3 - space0, yy3 - j * 588, 997, 250), "cc"), 
							                item_back);
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx4 - space0, yy4 - j * 588, 82, 82), "cc"), 
							                tik_green);
							
							if (currentimgNumber < archiveImage.Length)
							{
								if (archiveImage[currentimgNumber] != null)
								{
									GUI.DrawTexture(ResizeGUI(new Rect(xx5 - space0, yy5 - j * 588, 255, 235), "cc"), archiveImage[currentimgNumber]);
								}
							}
							
							
							text_item_style.normal.textColor = new Color(
								120f / 255f, 219f / 255f, 115f / 255f);
						}
						else if (currentimgNumber < intr_1.archiveDataSetExist.Length
						         && intr_1.archiveDataSetExist[currentimgNumber])
						{
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx3 - space0, yy3 - j * 588, 997, 250), "cc"), item_back);
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx4 - space0, yy4 - j * 588, 82, 82), "cc"), tik_purple);
							
							if (currentimgNumber < archiveImage.Length)
							{
								if (archiveImage[currentimgNumber] != null)
								{
									GUI.DrawTexture(ResizeGUI(new Rect(xx5 - space0, yy5 - j * 588, 255, 235), "cc"), archiveImage[currentimgNumber]);
								}
							}
							
							
							text_item_style.normal.textColor = new Color(
								255f / 255f, 19f / 255f, 147f / 255f);
						}
						else
						{
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx3 - space0, yy3 - j * 588, 997, 250), "cc"), item_back);
							
							GUI.DrawTexture(ResizeGUI(new Rect(xx4 - space0, yy4 - j * 588, 67, 83), "cc"), tik_gray);
							
							if (currentimgNumber < archiveImage.Length)
							{
								if (archiveImage[currentimgNumber] != null)
								{
									GUI.DrawTexture(ResizeGUI(new Rect(xx5 - space0, yy5 - j * 588, 255, 235), "cc"), archiveImage[currentimgNumber]);
								}
							}
							
							text_item_style.normal.textColor = new Color(
								130f / 255f, 130f / 255f, 130f / 255f);
						}
						
						//---------------------- check if downloaded -----------------------//
						
						
						//--------------------  GUI.Button works under GUI.TextArea -----------------------//

						if (GUI.Button(
							ResizeGUI(new Rect(xx3 - space0, yy3 - j * 588, 997, 250), "cc"), string.Empty))
						{
							Debug.Log("menu_" + currentimgNumber);

							if (!_touched)
							{
								_touched = true;
								StartCoroutine(LoadDownloadSelectedDataSet(currentimgNumber));
							}
						}
						//  --------------------  end  --------------------//
						
						//------------------ get text --------------------//
						
						string author_temp = "tset", title_temp1 = "test", title_temp2 = "test";
						// Same '@' split as the first slot: part 0 is the author, part 2 the
						// title.
						string[] t1 = title[(currentimgNumber)].Split("@@".ToCharArray());
						
						if (t1.Length >= 3)
						{
							author_temp = t1[0];
							title_temp1 = t1[2];
						}
						else
						{
							author_temp = "test";
							title_temp1 = t1[0];
						}
						
						
						//------------------ end of : get text --------------------//
						
						
						
						text_item_style.fontSize = (int)(Screen.height * 14f / 589f);
						
						GUI.TextArea(
							ResizeGUI(new Rect(xx7 - space0, yy7 - j * 588, 482, 34), "cc"), 
							PersianRenderer.RenderStr(title_temp1).Replace("##", "\n"), 
							500, text_item_style);
						
						text_item_style.normal.textColor = new Color(
							184f / 255f, 184f / 255f, 184f / 255f);
						
						text_item_style.fontSize = (int)(Screen.height * 11f / 589f); 

						GUI.TextArea(
							ResizeGUI(new Rect(xx7 - space0, yy8 - j * 588, 482, 34), "cc"), 
							PersianRenderer.RenderStr(author_temp), 500, text_item_style);
						
						
						

						// After two increments per row, three rows advance the index by six, one
						// page.
						currentimgNumber++;
					} 
					
					//#######################   under item  #######################//
					
				}
			}
			
			
			//----------------------- pages bar ---------------------//

			if (page_number > 1)
			{
				// Base x for the circles: three slots wide when there are three or more pages,
				// otherwise one slot per page.
				if (page_number >= 3)
				{
					xx2 = 3 * space1;
				}
				else
				{
					xx2 = (page_number) * space1;
				}
				// Shows page circles in blocks of four around the current page. current_page 5
				// gives the block starting at 4, showing pages 4 to 7, cut off at page_number.
				for (int j = current_page / 4 * 4; j < page_number 
				     && j < (current_page / 4 * 4 + 4); j++)
				{

					// Each later page in the block lowers the design x by 200. In "cc" that moves
					// it right by 100 design units before scaling.
					GUI.DrawTexture(ResizeGUI(new Rect(xx2 - ((j % 4) * 200), yy2, 59, 59), "cc"), circle_gray);
					
					// The clickable area is larger than the 59x59 circle; clicking it jumps to
					// that page.
					if (GUI.Button(ResizeGUI(new Rect(xx2 - (j % 4) * 200, yy2, 105, 260), "cc"), string.Empty))
					{
						current_page = j;
					}
					
					number_btn_style.fontSize = (int)(Screen.height * 12f / 500f);


					// The current page gets a purple circle drawn over the gray one and white
					// number text.
					if (current_page != j)
					{
						number_btn_style.normal.textColor = new Color(68f / 255f, 
						                                              68f / 255f, 
						                                              68f / 255f);
					}
					else
					{
						
						GUI.DrawTexture(ResizeGUI(new Rect(xx2 - (j % 4) * 200, yy2, 59, 59), "cc"), circle_purple);
						
						number_btn_style.normal.textColor = new Color(1, 1, 1);
					}
					// Shows the one-based page number.
					GUI.TextField(ResizeGUI(new Rect(xx2 + 4 - (j % 4) * 200, yy2, 59, 59), "cc"), (j + 1).ToString(), 3, number_btn_style);
				}
			}
			
			//------------------ pages arrows ------------------//
			
			
			GUI.DrawTexture(ResizeGUI(new Rect(xx6, yy2, 201, 33), "cc"), prev);
			
			
			// Prev moves back one page and stops at page 0.
			if (GUI.Button(ResizeGUI(new Rect(xx6, yy2, 600, 260), "cc"), string.Empty))
			{
				if (current_page - 1 >= 0)
				{
					current_page--;
				}
			}
			
			
			// Next sits at the mirrored x (-xx6) around the centre and stops at the last page.
			GUI.DrawTexture(ResizeGUI(new Rect(-1 * xx6, yy2, 195, 33), "cc"), next);
			
			if (GUI.Button(ResizeGUI(new Rect(-1 * xx6, yy2, 600, 260), "cc"), string.Empty))
			{
				
				if (current_page + 1 < page_number)
				{
					current_page++;
				}
			}
			
			
			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 5000, 197), "cb"), cb_tile);
			GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 5000, 197), "cb"), cb_tile);
			
			
			//----------------------- end of : pages bar ---------------------//
			
			
			
			
			//----------------------------------- back button -----------------------------------//
			
			
			GUI.DrawTexture(ResizeGUI(new Rect(xx6, yy30, 197, 41), "cb"), back_btn);
			
			
			// Its hit area uses yy31 and hh30 rather than the texture's position and size.
			if (GUI.Button(ResizeGUI(new Rect(xx6, yy31, 600, hh30), "cb"), string.Empty))
			{
				Debug.Log("back_btn");
				ps1._gui_state = "interface_1";
			}
			
			//----------------------------------- end of : back button -----------------------------------//
		}
	}
	
	
	/******************************************  public staticsResizer Functions  *****************************************/
	public static Rect ResizeGUI(Rect _rect, string _type)  // _type in ["lt", "tl", "lb", "bl", "rt" ,"tr" ,"rb" ,"br" ,"cb" ,"bc" ,"cc" ,"ct" ,"tc" ,"lc"
	{
		// Scales a rectangle from design units to pixels and anchors it by _type. In portrait the
		// factor is Screen.width / 2560, otherwise Screen.height / 1600.
		float w, h, X, Y;
		Rect res_rect = new Rect(0, 0, 0, 0);
		
		// Portrait or square screens scale by width, landscape by height, so the design keeps its
		// aspect ratio.
		if (Screen.width <= Screen.height)
		{
			w = ((float)Screen.width * _rect.width / 2560f);
			h = ((float)Screen.width * _rect.height / 2560f);
			X = ((float)Screen.width * _rect.x / 2560f);
			Y = ((float)Screen.width * _rect.y / 2560f);
		}
		else
		{
			w = ((float)Screen.height * _rect.width / 1600f);
			h = ((float)Screen.height * _rect.height / 1600f);
			X = ((float)Screen.height * _rect.x / 1600f);
			Y = ((float)Screen.height * _rect.y / 1600f);
		}
		
		if (_type == "lt" || _type == "tl")
		{
			res_rect = new Rect(0 + X, 0 + Y, w, h);
		}
		else if (_type == "lb" || _type == "bl")
		{
			res_rect = new Rect(0 + X, Screen.height - Y - h, w, h);
		}
		else if (_type == "rt" || _type == "tr")
		{
			res_rect = new Rect(Screen.width - X - w, 0 + Y, w, h);
		}
		else if (_type == "rb" || _type == "br")
		{
			res_rect = new Rect(Screen.width - X - w, Screen.height - Y - h, w, h);
		}
		else if (_type == "cb" || _type == "bc")
		{
			// Horizontally centred types subtract only X / 2, so a design x offset moves half as
			// far. Screen.width / 2 is integer division. At 1920x1200, Rect(0, 50, 979, 94) gives
			// width 734.25, height 70.5 and Y 37.5. That places it at x 592.875, y 1092.
			res_rect = new Rect(((Screen.width / 2) - (X / 2)) - (w / 2), Screen.height - Y - h, w, h);
		}
		else if (_type == "cc")
		{
			// Centred on both axes with both offsets halved. At 1920x1200, Rect(0, -100, 1568,
			// 1080) becomes 1176x810 at x 372, y 232.5.
			res_rect = new Rect(((Screen.width / 2) - (X / 2)) - (w / 2), (Screen.height / 2) - (Y / 2) - (h / 2), w, h);
		}
		else if (_type == "ct" || _type == "tc")
		{
			res_rect = new Rect(((Screen.width / 2) - (X / 2)) - (w / 2), 0 + Y, w, h);
		}
		
		else if (_type == "lc" || _type == "cl")
		{
			res_rect = new Rect(0 + X, (Screen.height / 2) - (Y / 2) - (h / 2), w, h);
		}
		
		else if (_type == "rc" || _type == "cr")
		{
			res_rect = new Rect(Screen.width - X - w, (Screen.height / 2) - (Y / 2) - (h / 2), w, h);
		}
		
		else if (_type == "free")
		{
			// "free" applies only the scale, with no anchoring.
			res_rect = new Rect(X, Y, w, h);
		}
		
		// Any _type not matched above returns an empty rectangle at the origin.
		return res_rect;
	}
	
	/// <summary>
	/// Scales one value with the same rule as ResizeGUI, but in integer arithmetic that truncates.
	/// A 1080-wide portrait screen turns 100 into 108000 / 2560 = 42.
	/// </summary>
	public static int ResizeINT(int _rect)
	{
		int w;
		
		if (Screen.width <= Screen.height)
		{
			w = Screen.width * _rect / 2560;
		}
		else
		{
			w = Screen.height * _rect / 1600;
		}
		return w;
	}
}
