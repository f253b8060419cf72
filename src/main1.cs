/*
 * Turns a JSON scene description for one image target into AR content. read_jason parses the
 * layers into per-type value tables. download_load_save fetches or reloads each named asset
 * through a disk cache and turns the loaded bundles into textures, audio clips and models.
 * creat_elements then builds the element objects under a root cube fitted to the target. The
 * coroutine sets read_js_urls when assets are ready; Update sees it and calls
 * Befor_creat_elements_And_creat_elements, which records the trackable's JSON and starts a delayed
 * build. Every per-type table is indexed [type 0–10][instance][tag slot], and any load failure
 * undoes the trackable's registration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Linq;

public class main1:MonoBehaviour { 
	/// <summary>
	/// Chooses between the cloud-recognition path (ContentManager, CloudRecoTarget, root cube
	/// discarded after building) and the local trackable path; Awake sets it false.
	/// </summary>
	private bool DataSetIsCloud;
	private GameObject content_manager_GM;
	private GameObject parent_cube;
	public GameObject gmobj;
	public GUIText guitxt1;
	/// <summary>
	/// Handshake flag. download_load_save sets it true once every asset is ready, and Update then
	/// starts the build. Befor_creat_elements_And_creat_elements clears it again, so the build runs
	/// once per load.
	/// </summary>
	private bool read_js_urls;
	private bool progress_flags;
	/// <summary>
	/// Set when a layer's type matches no case in read_jason; OnGUI shows a popup until it is
	/// tapped away.
	/// </summary>
	private bool unknownElementDetected;
	private Texture2D unknownElementDetectedTex;
	/// <summary>
	/// Number of element types handled; the table-building loops run to this, matching the
	/// 11-length per-type arrays below.
	/// </summary>
	private int element_num=11 ;
	private GUISkin smcms_style;
	private int layer_size;
	/// <summary>
	/// Count of layers of each type, indexed as in the switch in read_jason (0 img … 10
	/// html5_ar_box); every per-type list is sized from it.
	/// </summary>
	private int[] instance_num=new int[11] ;
	private float NUMBER_OF_SOME_ELEMENT;
	/// <summary>
	/// Per type, the JSON keys whose values are asset names fetched over the network; 20 slots
	/// exist, read_jason fills 0–10.
	/// </summary>
	private string[][] w_tag_element= new string[20][];
	/// <summary>
	/// For each type, the layer indexes of its instances in JSON order, so instance j of type i
	/// lives under the key layer_{layer_number[i][j]}.
	/// </summary>
	private List<int>[] layer_number=new List<int>[11] ;
	/// <summary>
	/// One request per asset slot, [type][instance][k] aligned with w_s_obj; null for empty names
	/// and for slots that need no request.
	/// </summary>
	public List<List<WWW>>[] web_obj=new List<List<WWW>> [11];
	public List<List<Texture2D>>[] texture_obj=new List<List<Texture2D>> [11];
	private List<List<AudioClip>>[] audio_obj=new List<List<AudioClip>> [11];
	/// <summary>
	/// One entry per 3D instance (null when its model name is empty or its bundle is missing), kept
	/// across scene loads; creat_elements clones entry i for instance i.
	/// </summary>
	private List<GameObject> original_model_3d= new List<GameObject>();
	private List<GameObject> tmp_original_model_3d= new List<GameObject>();
	private string RootFolderPath;
	private string CacheFolderPath;
	/// <summary>
	/// Amount to free, in thousands of bytes, when the cache reaches Max_Cache_Size; 50000 is about
	/// 50 MB.
	/// </summary>
	private float Delete_Size_KBytes=50000;
	private int X ;
	private int Y ;
	private int Z ;
	private int W;
	private int H;
	private string nameOfTrackable;
	private float z= -0.03f;
	private float sheet_width_unit=1f;
	/// <summary>
	/// Value tables [type][instance][slot]: slot k holds the value read for key f[type][k],
	/// i_tags[type][k] or s[type][k]. The rows are handed to the element constructors as arrays.
	/// </summary>
	private List<List<List<float>>> f_obj= new List<List<List<float>>> ();
	private List<List<List<int>>> i_obj= new List<List<List<int>>> ();
	private List<List<List<string>>> s_obj= new List<List<List<string>>> ();
	/// <summary>
	/// Asset names per slot of w_tag_element, plus any img_url_N names appended for slides.
	/// </summary>
	public List<List<List<string>>> w_s_obj= new List<List<List<string>>> ();
	/// <summary>
	/// Parallels w_s_obj slot for slot; the download pass sets each flag from whether the file was
	/// already on disk.
	/// </summary>
	private List<List<List<bool>>> WWWIsInCache= new List<List<List<bool>>> ();

	public List<Pct> pct= new List<Pct> ();
	public List<Txt> txt= new List<Txt> ();
	public List<Video> video= new List<Video> ();
	public List<Model3D> model3D= new List<Model3D> ();
	public List<Mask> mask= new List<Mask> ();
	public List<SlideShow> slideShow= new List<SlideShow> ();
	public List<Colored_Layer> colored_layer= new List<Colored_Layer> ();
	public List<Audio> _audio= new List<Audio> ();
	public List<sound_box> _sound_box= new List<sound_box> ();
	public List<Html5ARBox> html5ARBox= new List<Html5ARBox> ();

	/// <summary>
	/// JSON text parsed by read_jason; it is also stored in jsonInRamDic under the trackable name
	/// before building.
	/// </summary>
	public string serialized;

	public bool read_jason_flag=true;
	public bool download_and_save;
	private bool audio_is_current;

	private PersistentScript1 ps1;
	private ProgressBar Main_Camera_ProgressBar;
	/// <summary>
	/// Cache limit in the same thousands-of-bytes unit that DirSize returns; download_load_save
	/// raises any value under 51200 to 307200.
	/// </summary>
	public static int Max_Cache_Size=250000;


	/// <summary>
	/// Set when a 3D bundle loads without an assetBundle; creat_elements then shows a popup instead
	/// of building any model.
	/// </summary>
	private bool model3d_null_problem;

	/// <summary>
	/// Read from the JSON header; masks are created only when it equals 1.
	/// </summary>
	private int mask_active=1;

	/// <summary>
	/// Passed unchanged to every Mask constructor.
	/// </summary>
	public static float deltaZ = -4f;
	
	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################

	//read Jason content
	public void read_jason(){
		// Parses serialized. When active is nonzero it counts layers by type, sizes the per-type
		// tables, reads every tag into them and starts download_load_save. When active is 0 it
		// only sends camera 3 back and loads nothing. Element building waits for the coroutine to
		// set read_js_urls.
		print ("------------------------8");
		read_js_urls = false;
		download_and_save = false;
		print (serialized);
		float float_tmp;
		int int_tmp;
		string string_tmp;
		string[][]  f = new string[20][]; 
		string[][]  i_tags = new string[20][]; 
		string[][]  s = new string[20][]; 

		// Each type's tables list JSON keys by slot, and values land in the same slot k. The order
		// therefore defines the array layout each constructor receives. Repeated names, such as
		// the run of width, fill several slots with one value.
		f[0] = new string[]{"img_transparent","img_type","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","link_type","link_scale","zoom","z_rotation","motion_loop"};
		i_tags[0] = new string[]{};
		s[0] = new string[]{"easingin","easingout","link_url","x_points","y_points","point_icons","point_titles"};
		w_tag_element[0]= new string[]{"img_url","img_1","img_2","img_3","img_4","img_5","img_6"};

		f[1] = new string[]{"font_size","font_size","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","link_type","link_scale","text_color_r","text_color_g","text_color_b","text_color_a","has_back_ground","bg_color_r","bg_color_g","bg_color_b","bg_color_a","bg_rounded_corner","bg_right_padding","bg_left_padding","bg_top_padding","bg_bottom_padding","text_content_type","bold","zoom","is_url_text","url_text_id","min_url_text","max_url_text"};
		i_tags[1] = new string[]{};
		s[1] = new string[]{"easingin","easingout","text_content","link_url","font","x_points","y_points","point_icons","point_titles"};
		w_tag_element[1]= new string[]{"text_url","img_1","img_2","img_3","img_4","img_5","img_6"};

		// Masks carry only geometry: size, one position and rotation.
		f[2] = new string[]{"width","height","x_1","y_1","rotation"};
	 	i_tags[2] = new string[]{};
		s[2] = new string[]{};
		w_tag_element[2]= new string[]{};
		 
		// Background sound reads playback settings plus one style string and one asset name.
		f[3] = new string[]{"autoplay","loop","has_timebar","delay"};
		i_tags[3] = new string[]{};
		s[3] = new string[]{"style"};
		w_tag_element[3]= new string[]{"sound_url"};

		f[4] = new string[]{"width","width","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","link_type","link_scale","width","width","width","width","has_back_ground","bg_color_r","bg_color_g","bg_color_b","bg_color_a","bg_rounded_corner","bg_right_padding","bg_left_padding","bg_top_padding","bg_bottom_padding","autoplay","loop","has_timebar","delay"};
		i_tags[4] = new string[]{};
		s[4] = new string[]{"style"};
		w_tag_element[4]= new string[]{"sound_url"};

		f[5] = new string[]{"width","width","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","link_type","link_scale","zoom"};
		// Slides read size twice. Slot 1 later sets how many img_url_N keys are appended to the
		// slide's asset names.
		i_tags[5] = new string[]{"size","size"};
		s[5] = new string[]{"link_url","easingin","easingout","x_points","y_points","point_icons","point_titles"};
		w_tag_element[5]= new string[]{"img_1","img_2","img_3","img_4","img_5","img_6"};

		f[6] = new string[]{"width","width","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","autoplay","loop","z_rotation","video_is_chromakey","chromakey_color_r","chromakey_color_g","chromakey_color_b","chromakey_color_a","chromakey_smoothing","chromakey_sensitivity","motion_loop"};
		i_tags[6] = new string[]{};
		s[6] = new string[]{"easingin","easingout"};
		w_tag_element[6]= new string[]{"preview_texture","video_url"};

		f[7] = new string[]{"width","width","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","link_type","link_scale","width","width","width","width","width","width","width","width","width","width","width","width","width","width","width","width","zoom","vr_color_r","vr_color_g","vr_color_b","vr_color_a","animation_loop","animation_active"};
		i_tags[7] = new string[]{};
		s[7] = new string[]{"easingin","easingout","link_url","x_points","y_points","point_icons","point_titles"};
		w_tag_element[7]= new string[]{"obj_fbx_url","obj_fbx_texture_url","img_1","img_2","img_3","img_4","img_5","img_6"};

		// Type 8 (3D_diagram) is counted but has empty tables, and creat_elements builds nothing
		// for it.
		f[8] = new string[]{};
		i_tags[8] = new string[]{};
		s[8] = new string[]{};
		w_tag_element[8]= new string[]{};

		f[9] = new string[]{"width","width","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","link_type","link_scale","bg_color_r","bg_color_r","bg_color_r","bg_color_r","bg_color_r","bg_color_r","bg_color_g","bg_color_b","bg_color_a","bg_rounded_corner","bg_right_padding","bg_left_padding","bg_top_padding","bg_bottom_padding","bg_color_r","bg_color_r","zoom"};
		i_tags[9] = new string[]{};
		s[9] = new string[]{"easingin","easingout","easingout","link_url","easingout","x_points","y_points","point_icons","point_titles"};
		w_tag_element[9]= new string[]{"img_1","img_2","img_3","img_4","img_5","img_6"};

		f[10] = new string[]{"width","width","width","height","x_0","y_0","x_1","y_1","x_2","y_2","rotation","twn_1","twn_2","movein","moveout","fadein","fadeout","delayin","durationin","delayout","durationout","link_type","link_scale","bg_color_r","bg_color_r","bg_color_r","bg_color_r","bg_color_r","bg_color_r","bg_color_g","bg_color_b","bg_color_a","bg_rounded_corner","bg_right_padding","bg_left_padding","bg_top_padding","bg_bottom_padding","bg_color_r","bg_color_r","zoom"};
		i_tags[10] = new string[]{};
		s[10] = new string[]{"easingin","easingout","easingout","link_url","easingout","x_points","y_points","point_icons","point_titles","html5_url"};
		w_tag_element[10]= new string[]{"img_1","img_2","img_3","img_4","img_5","img_6"};


		//#########################################################################################################################################
		//#########################################################################################################################################
		//#########################################################################################################################################
		print ("bb 11");
		//#############################################
		//json cutting
		JSONInStream myFile= new JSONInStream(serialized);
		print ("bb 22");
		// The active value decides whether anything loads; 0 skips all parsing.
		myFile.Content("active",out int_tmp);
		print ("bb 33");
		if (int_tmp==0) {
			print (" #####################   active false   ###################: active parameter in Json is false");
			read_js_urls = false;

			// Camera 3 goes back to depth -10 and Main_Camera_Above is cleared, the same state
			// CreateElementsAfterDelay leaves after a build.
			UnityEngine.GameObject.Find ("CameraContainer").GetComponent<CameraContainer> ()._cam [3].depth = -10f;
			UnityEngine.GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().Main_Camera_Above = false;

		} else {
			print ("bb 44");
			// Header values: W sets the layout scale in creat_elements (target width / W),
			// sheet_width_unit goes to Model3D, and mask_active gates the masks.
			myFile.Content ("layer_size", out  layer_size);	
			myFile.Content ("width", out  W);
			myFile.Content ("height", out  H);
			myFile.Content ("sheet_width", out  sheet_width_unit);
			myFile.Content ("mask_active", out  mask_active);

			//cecking and counting element's types
			//***************************************************************
			//make empty
			for (int j = 0; j < layer_number.Length; j++) {
				layer_number[j] = new List<int>();
			}

			print ("after read layer_size");


			//set zero for instance_num
			for (int i1 = 0; i1 < instance_num.Length; i1++) {
				instance_num[i1] = 0;
			}



			string type;

			// Layers are read as keys layer_0 to layer_{layer_size-1}. Each one is entered with
			// Start and left with End before the next. An unknown type is skipped and only raises
			// the popup flag.
			for (int h = 0; h < layer_size; h++) {
				myFile.Start("layer_" + h.ToString());
				myFile.Content ("type", out  type);
				switch (type) {
				case "img"				:instance_num[0] += 1; layer_number[0].Add(h); break; 
				case "text"				:instance_num[1] += 1; layer_number[1].Add(h); break; 
				case "mask"				:instance_num[2] += 1; layer_number[2].Add(h); break; 
				case "bg_sound"			:instance_num[3] += 1; layer_number[3].Add(h); break; 
				case "sound_box"		:instance_num[4] += 1; layer_number[4].Add(h); break; 
				case "slide"			:instance_num[5] += 1; layer_number[5].Add(h); break; 
				case "video"			:instance_num[6] += 1; layer_number[6].Add(h); break; 
				case "3D"				:instance_num[7] += 1; layer_number[7].Add(h); break; 
				case "3D_diagram"		:instance_num[8] += 1; layer_number[8].Add(h); break; 
				case "colored_layer"	:instance_num[9] += 1; layer_number[9].Add(h); break; 
				case "html5_ar_box"     :instance_num[10] += 1; layer_number[10].Add(h); break; 
				default					:unknownElementDetected= true; break;
				}
				myFile.End(); 
			}



			// Weighted count passed to each Mask. Text counts 1.5 and slides 2; images, videos,
			// colored layers and HTML boxes count 1; other types count 0. Example: 2 img, 2 text
			// and 1 slide give 2 + 3 + 2 = 7.
			NUMBER_OF_SOME_ELEMENT=instance_num[0]+instance_num[1]*1.5f+instance_num[5]*2+instance_num[6]+instance_num[9]+instance_num[10];
			print("after set instance_num[i] ");
			//***************************************************************
			//create and set simple elements properties
			for (int i = 0; i < element_num; i++) {
				f_obj.Add(new List<List<float>>());
				print(" i :  " + i + " instance_num[i]:  "+instance_num[i]);
				for (int j = 0; j < instance_num[i]; j++) {
					f_obj[i].Add(new List<float>());
					for (int k = 0; k < f[i].Length; k++) {
						f_obj[i][j].Add( -10000);
					} 
				} 
			}

			for (int i = 0; i < element_num; i++) {
				i_obj.Add(new List<List<int>>());
				for (int j = 0; j < instance_num[i]; j++) {					
					i_obj[i].Add(new List<int>());
					for (int k = 0; k < i_tags[i].Length; k++) {						
						if (k==0){
							i_obj[i][j].Add(0);
						}else{
							i_obj[i][j].Add(-10000);
						}
					} 
				}
			}

			for (int i = 0; i < element_num; i++) {
				s_obj.Add(new List<List<string>>());
				for (int j = 0; j < instance_num[i]; j++) {					
					s_obj[i].Add(new List<string>());
					for (int k = 0; k < s[i].Length; k++) {
						s_obj[i][j].Add("Nand");
					} 
				}
			}
			//***************************************************************
			//add web elements properties
			for (int i = 0; i < element_num; i++) {
				w_s_obj.Add(new List<List<string>>());
				for (int j = 0; j < instance_num[i]; j++) {
					w_s_obj[i].Add(new List<string>());
					for (int k = 0; k < w_tag_element[i].Length; k++) {	
						w_s_obj[i][j].Add(" ");
					}
				}
			}
			//***************************************************************
			//.Add a check if web's element is in cache list
			for (int i = 0; i < element_num; i++) {
				WWWIsInCache.Add(new List<List<bool>>());
				for (int j = 0; j < instance_num[i]; j++) {
					WWWIsInCache[i].Add(new List<bool>());
					for (int k = 0; k < w_tag_element[i].Length; k++) {	
						WWWIsInCache[i][j].Add(false);
					}
				}
			}		
 
			print(" 2222222222222222222222222  ");
			//***************************************************************
			//***************************************************************
			//***************************************************************
			//tag reader for 1-simple elements properties

			for (int i = 0; i < element_num; i++) {
				for (int j = 0; j < instance_num[i]; j++) {
					myFile.Start("layer_" + layer_number[i][j].ToString());
					for (int k = 0; k < f[i].Length; k++) {
						myFile.Content (f[i][k], out  float_tmp);
						f_obj[i][j][k] = float_tmp;
					}
					myFile.End();
				}
			}


			for (int i = 0; i < element_num; i++) {
				for (int j = 0; j < instance_num[i]; j++) {
					myFile.Start("layer_" + layer_number[i][j].ToString());
					for (int k = 0; k < i_tags[i].Length; k++) {
						myFile.Content (i_tags[i][k], out int_tmp);
						i_obj[i][j][k] = int_tmp;
					}
					myFile.End();
				}
			}


			for (int i = 0; i < element_num; i++) {
				for (int j = 0; j < instance_num[i]; j++) {
					myFile.Start("layer_" + layer_number[i][j].ToString());
					for (int k = 0; k < s[i].Length; k++) {
						myFile.Content (s[i][k], out string_tmp);
						s_obj[i][j][k] = string_tmp;
					}
					myFile.End();
				}
			}
			//***************************************************************
			//tag reader for 2- WEB`S ELEMENTS

			for (int i = 0; i < element_num; i++) {
				for (int j = 0; j < instance_num[i]; j++) {
					myFile.Start("layer_" + layer_number[i][j].ToString());
					for (int k = 0; k < w_tag_element[i].Length; k++) {
						myFile.Content (w_tag_element[i][k], out  string_tmp);
						w_s_obj[i][j][k] = string_tmp;
					}
					myFile.End();
				}
			}

			// Only slides (type 5) have i_tags[1] == "size". For size 3, img_url_0 to img_url_2
			// are appended after the slide's six img_N names, giving 9 asset slots, each with a
			// matching cache flag.
			for (int i = 0; i < element_num; i++) {
				for (int j = 0; j < instance_num[i]; j++) {
					myFile.Start("layer_" + layer_number[i][j].ToString());
					if (i_tags[i].Length>1 && i_tags[i][1] == "size") {						
						for (var x = 0; x < i_obj[i][j][1]; x++) {							
							myFile.Content("img_url_"+x.ToString(), out string_tmp);
							w_s_obj[i][j].Add(string_tmp);
							WWWIsInCache[i][j].Add(false);
						}
					}
					myFile.End();
				}
			}
			//***************************************************************
			//read multi media elements in another function
			StartCoroutine (download_load_save ());

		}
	}
	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################





	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################

	//load Image, Audio, Asset from server
	//create Image Texture, Audio Soundand, Model3d (from Asset)
	IEnumerator download_load_save () {


		// Works in four passes. It counts downloads and cache loads for the progress bar,
		// downloads missing files into the cache, reloads non-video assets from disk, then
		// converts the loaded bundles. Any request error ends the coroutine through the error
		// steps; success sets read_js_urls.
		WWW www=new WWW (string.Empty);

		//make empty web_obj
		for (int i = 0; i < web_obj.Length; i++) {
			web_obj [i] = new List<List<WWW>> ();
			for (int j = 0; j < instance_num [i]; j++) {
				web_obj [i].Add (new List<WWW> ());
			}
		}

		//make empty texture_obj
		for (int i = 0; i < texture_obj.Length; i++) {
			texture_obj [i] = new List<List<Texture2D>> ();
			for (int j = 0; j < instance_num [i]; j++) {
				texture_obj [i].Add (new List<Texture2D> ());
			}
		}

		//make empty audio_obj
		for (int i = 0; i < audio_obj.Length; i++) {
			audio_obj [i] = new List<List<AudioClip>> ();
			for (int j = 0; j < instance_num [i]; j++) {
				audio_obj [i].Add (new List<AudioClip> ());
			}
		}



		//path of cache root folder
		RootFolderPath=Application.persistentDataPath; 
		// The cache folder lives under persistentDataPath and is created on first use; only an
		// existing folder is size-checked.
		CacheFolderPath = Path.Combine (RootFolderPath, "CacheJasonContent");
		if(!Directory.Exists (CacheFolderPath)){
			Directory.CreateDirectory (CacheFolderPath);
		}else{
			// Floor on the limit: anything below 51200 becomes 307200, so the default of 250000 is
			// kept.
			if (Max_Cache_Size < 1024*50) {  //50 MB
				Max_Cache_Size=1024*300;     // 300 MB
			}
			// At or over the limit, the oldest-created files are removed until about
			// Delete_Size_KBytes is freed.
			if (DirSize(new DirectoryInfo(CacheFolderPath)) >= Max_Cache_Size ) {//check cache size             
				DeleteCacheFiles(CacheFolderPath, Delete_Size_KBytes, "CREATION_TIME");
			}
		}


		//#############################################
		Dictionary<string,bool> URLDic= new Dictionary<string, bool>() ;
		// Counting pass. URLDic keeps each name once, so a name used by several slots counts once.
		// Missing videos (type 6, slot 1, stored as name.mp4) and missing other assets (name +
		// cacheExtention) add to download_flie_number. Cached non-video names add to
		// load_file_number; cached videos count in neither.
		int download_flie_number=0;
		int load_file_number=0;

		for (int i = 0; i < web_obj.Length; i++) {
			for (int j = 0; j < instance_num [i]; j++) {
				for (int k = 0; k < w_s_obj[i][j].Count; k++) {
					if(w_s_obj[i][j][k]==string.Empty ||w_s_obj[i][j][k]==" " || w_s_obj[i][j][k]==null){
					}else{
						if(i==6 && k==1 ){
							if(!File.Exists (Path.Combine(CacheFolderPath, w_s_obj[i][j][k] + ".mp4"))){//video full path 
								if(!URLDic.ContainsKey(w_s_obj[i][j][k])){
									URLDic.Add(w_s_obj[i][j][k], true);
									download_flie_number+=1;
								}
							}
						}else{
							if(!File.Exists (Path.Combine(CacheFolderPath, w_s_obj[i][j][k] + ps1.cacheExtention))){
								if(!URLDic.ContainsKey(w_s_obj[i][j][k])){
									URLDic.Add(w_s_obj[i][j][k], true);
									download_flie_number+=1;
								}
							}else{
								if(!URLDic.ContainsKey(w_s_obj[i][j][k])){
									URLDic.Add(w_s_obj[i][j][k], true);
									load_file_number+=1;
								}

							}
						}
					}
				}
			}
		}
		//#############################################

		Debug.Log ("Time.time:"+Time.time);

		// Download pass. It adds exactly one web_obj entry per slot: a request, or null when the
		// name is empty or the file is cached. This keeps web_obj[i][j][k] aligned with
		// w_s_obj[i][j][k] for later passes. Each download is awaited before the next starts.
		int current_download_file_number=0;
		int current_load_file_number=0;

		for (int i = 0; i < web_obj.Length; i++) {
			for (int j = 0; j < instance_num [i]; j++) {
				for (int k = 0; k < w_s_obj[i][j].Count; k++) {
					if(w_s_obj[i][j][k]==string.Empty ||w_s_obj[i][j][k]==" " || w_s_obj[i][j][k]==null){
						web_obj[i][j].Add (null);
					}else{
						print("k: " + k +" w_s_obj[i][j][k]: "+ w_s_obj[i][j][k]+   "   i j: "+  i +" "+ j);
						if(i==6 && k==1 ){//video
							if(!File.Exists (Path.Combine(CacheFolderPath, w_s_obj[i][j][k] + ".mp4"))){//Save and load asset from werver

								current_download_file_number+=1;

								print(", is NOT in cache:  i: " + i +  "   w_s_obj[i][j][k]: " + w_s_obj[i][j][k]);
								WWWIsInCache[i][j][k]=false;
								web_obj[i][j].Add ( new WWW ( "http://"+ps1.domain+"/asset/"+ps1.serverAccessKey+"/"+w_s_obj[i][j][k] + ".mp4"));
								// The progress bar gets the total from the counting pass and this
								// download's running number.
								if(Main_Camera_ProgressBar==null){
									GameObject.Find("Main_Camera").GetComponent<ProgressBar>().ShowDownloadProgressBar(this,i,j,k,download_flie_number,current_download_file_number);
								}else{
									Main_Camera_ProgressBar.ShowDownloadProgressBar(this,i,j,k,download_flie_number,current_download_file_number);
								}
								yield return web_obj [i][j][k];
								if(web_obj [i][j][k].error == null) {
									print ("save file");
									string[] split_url=web_obj[i][j][k].url.Split('/');
									File.WriteAllBytes (System.IO.Path.Combine(CacheFolderPath,split_url[split_url.Length-1]),web_obj[i][j][k].bytes);
									FileInfo video_info =new System.IO.FileInfo(System.IO.Path.Combine(CacheFolderPath,split_url[split_url.Length-1]));
									// A zero-byte result is deleted, so the next existence check
									// does not treat it as cached.
									if(video_info.Length==0){
									print("88888888888888888****************88888888888888888****************88888888888888888 video.Length: "+video_info.Length);
									print ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR: video.size is 0 !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
										File.Delete(System.IO.Path.Combine(CacheFolderPath,split_url[split_url.Length-1]));
									}
								} else {
									//##############################
					
									Debug.Log ("main1: there is an error during download, try again");
									print ("web_obj[" + i + "][" + j + "][" + k + "].error"+web_obj[i][j][k].error);
									// Error path. It clears the load flags, resolves the trackable
									// name, blanks current_name_tracker and removes this trackable
									// from jsonInRamDic and main1ContainerInRamDic. It then brings
									// camera 3 forward (depth 10), sets Main_Camera_Above and
									// shows the error before ending the coroutine. The same steps
									// repeat at the other failure points.
									progress_flags = false;
									read_js_urls = false;
									print ("------------------------14");
									if(DataSetIsCloud){
										if(content_manager_GM==null){
											content_manager_GM = GameObject.Find ("ContentManager");
										}
									}else{
										if (gmobj==null) {
											// Split with a count of 3 keeps any further
											// underscores in the last part: "Main1_Container_a_b"
											// yields "a_b", looked up as Trackable_a_b.
											string[] trackable_ref_name=gameObject.name.Split('_',3);
											gmobj = GameObject.Find ("Trackable_"+trackable_ref_name[trackable_ref_name.Length-1]);
										}
										// The dictionary removals below are keyed by this name.
										nameOfTrackable = gmobj.GetComponent<TrackableEventHandler>().mTrackableBehaviour.TrackableName;
									}
									GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().current_name_tracker = " ";
									if (GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.ContainsKey (nameOfTrackable)) {
										GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.Remove (nameOfTrackable);
									}
									if (GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().main1ContainerInRamDic.ContainsKey (nameOfTrackable)) {
										GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().main1ContainerInRamDic.Remove (nameOfTrackable);
									}

									GameObject.Find ("CameraContainer").GetComponent<CameraContainer> ()._cam [3].depth = 10f;
									GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().Main_Camera_Above = true;
									Main_Camera_ProgressBar.ShowErrore2("main1_id");	
									yield return null;
									yield break;
									//##############################
								}

							}else{//Load
								print(", IS in cache:  i: " + i +  "   w_s_obj[i][j][k]: " + w_s_obj[i][j][k]);
								// A cached video needs no request; the null keeps the slot
								// aligned, and videos are never loaded in the later passes.
								WWWIsInCache[i][j][k]=true;
								web_obj[i][j].Add (null);
							}
						}else{ 
							if(!File.Exists (Path.Combine(CacheFolderPath, w_s_obj[i][j][k] + ps1.cacheExtention))){

								current_download_file_number+=1;

								print(", is NOT in cache:  i: " + i +  "   w_s_obj[i][j][k]: " + w_s_obj[i][j][k]);
								WWWIsInCache[i][j][k]=false;
								print("0000000000000000000000000000000000000000"+ps1.cacheExtention);
								// Other assets use the same URL pattern with ps1.cacheExtention in
								// place of .mp4, and are saved the same way.
								web_obj[i][j].Add ( new WWW ( "http://"+ps1.domain+"/asset/"+ps1.serverAccessKey+"/"+w_s_obj[i][j][k] + ps1.cacheExtention));
								if(Main_Camera_ProgressBar==null){
									GameObject.Find("Main_Camera").GetComponent<ProgressBar>().ShowDownloadProgressBar(this,i,j,k,download_flie_number,current_download_file_number);
								}else{
									Main_Camera_ProgressBar.ShowDownloadProgressBar(this,i,j,k,download_flie_number,current_download_file_number);
								}
								yield return web_obj [i][j][k];
								if(web_obj [i][j][k].error == null) {
									print ("save file");
									string[] split_url=web_obj[i][j][k].url.Split('/');
									File.WriteAllBytes (System.IO.Path.Combine(CacheFolderPath,split_url[split_url.Length-1]),web_obj[i][j][k].bytes);
									FileInfo asset_bundle_info =new System.IO.FileInfo(System.IO.Path.Combine(CacheFolderPath,split_url[split_url.Length-1]));
									if(asset_bundle_info.Length==0){
									print("88888888888888888****************88888888888888888****************88888888888888888 asset_bundle.Length: "+asset_bundle_info.Length);
									print ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR: asset_bundle.size is 0 !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
										File.Delete(System.IO.Path.Combine(CacheFolderPath,split_url[split_url.Length-1]));
									}
								} else {
									//##############################
				
									Debug.Log ("main1: there is an error during download, try again");
									print ("web_obj[" + i + "][" + j + "][" + k + "].error"+web_obj[i][j][k].error);
									progress_flags = false;
									read_js_urls = false;
									print ("------------------------14");
									if(DataSetIsCloud){
										if(content_manager_GM==null){
											content_manager_GM = GameObject.Find ("ContentManager");
										}
									}else{
										if (gmobj==null) {
											string[] trackable_ref_name=gameObject.name.Split('_',3);
											gmobj = GameObject.Find ("Trackable_"+trackable_ref_name[trackable_ref_name.Length-1]);
										}
										nameOfTrackable = gmobj.GetComponent<TrackableEventHandler>().mTrackableBehaviour.TrackableName;
									}
									GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().current_name_tracker = " ";
									if (GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.ContainsKey (nameOfTrackable)) {
										GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.Remove (nameOfTrackable);
									}
									if (GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().main1ContainerInRamDic.ContainsKey (nameOfTrackable)) {
										GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().main1ContainerInRamDic.Remove (nameOfTrackable);
									}

									GameObject.Find ("CameraContainer").GetComponent<CameraContainer> ()._cam [3].depth = 10f;
									GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().Main_Camera_Above = true;
									Main_Camera_ProgressBar.ShowErrore2("main1_id");
									yield return null;
									yield break;
									//##############################
								}

							}else {
								print(", IS in cache:  i: " + i +  "   w_s_obj[i][j][k]: " + w_s_obj[i][j][k]);
								WWWIsInCache[i][j][k]=true;

								if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {					
									web_obj[i][j].Add (null);
								}else{
									web_obj[i][j].Add (null);
								}

							}

						}



					}
				}
			}
		}
		//#############################################
		//load files from cache

		for (int i = 0; i < web_obj.Length; i++) {
			for (int j = 0; j < instance_num [i]; j++) {
				for (int k = 0; k < w_s_obj[i][j].Count; k++) {
					if(w_s_obj[i][j][k]==string.Empty ||w_s_obj[i][j][k]==" " || w_s_obj[i][j][k]==null){
					}else{
						print("k: " + k +" w_s_obj[i][j][k]: "+ w_s_obj[i][j][k]+   "   i j: "+  i +" "+ j);
						if(i==6 &&k==1){
							if(!File.Exists (Path.Combine(CacheFolderPath, w_s_obj[i][j][k] + ".mp4"))){
							}
						}else{
							if(i==0 || i==1){
								if(k==1 || k==2 || k==3 || k==4 || k==5 || k==6){
									continue;
								}
							}
							print("ps1.cacheExtention: "+ps1.cacheExtention);
							print ("path : "+Path.Combine(CacheFolderPath, w_s_obj[i][j][k] + ps1.cacheExtention));
							if(File.Exists (Path.Combine(CacheFolderPath, w_s_obj[i][j][k] + ps1.cacheExtention))){

								print ("loading none video from cache");
								current_load_file_number+=1;

								//-----------
								if(web_obj[i][j][k]!=null){
									web_obj[i][j][k].Dispose ();
								}
								if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {					
									web_obj[i][j][k] = new WWW ("file:///"+Application.persistentDataPath+"/CacheJasonContent/"+ w_s_obj [i][j][k]  + ps1.cacheExtention);
								}else{
									web_obj[i][j][k] = new WWW ("file://"+Application.persistentDataPath+"/CacheJasonContent/"+ w_s_obj [i][j][k]  + ps1.cacheExtention);
								}

								print (" WWW[][][].size:  "+ web_obj[i][j][k].size);
								yield return web_obj[i][j][k];//wait

								// The load progress bar advances after each local read completes.
								if(Main_Camera_ProgressBar==null){
									GameObject.Find("Main_Camera").GetComponent<ProgressBar>().ShowLoadProgressBar(load_file_number,current_load_file_number);
								}else{
									Main_Camera_ProgressBar.ShowLoadProgressBar(load_file_number,current_load_file_number);
								}

								// A failed local read takes the same error steps, ending with
								// ShowErrore3.
								if(web_obj[i][j][k].error != null) {
									//##############################

									Debug.Log ("main1: there is an error during download, try again");
									print ("web_obj[" + i + "][" + j + "][" + k + "].error"+web_obj[i][j][k].error);
									progress_flags = false;
									read_js_urls = false;
									print ("------------------------14");
									if(DataSetIsCloud){
										if(content_manager_GM==null){
											content_manager_GM = GameObject.Find ("ContentManager");
										}
									}else{
										if (gmobj==null) {
											string[] trackable_ref_name=gameObject.name.Split('_',3);
											gmobj = GameObject.Find ("Trackable_"+trackable_ref_name[trackable_ref_name.Length-1]);
										}
										nameOfTrackable = gmobj.GetComponent<TrackableEventHandler>().mTrackableBehaviour.TrackableName;
									}
									GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().current_name_tracker = " ";
									if (GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.ContainsKey (nameOfTrackable)) {
										GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.Remove (nameOfTrackable);
									}
									if (GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().main1ContainerInRamDic.ContainsKey (nameOfTrackable)) {
										GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().main1ContainerInRamDic.Remove (nameOfTrackable);
									}

									GameObject.Find ("CameraContainer").GetComponent<CameraContainer> ()._cam [3].depth = 10f;
									GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().Main_Camera_Above = true;
									Main_Camera_ProgressBar.ShowErrore3("main1_id");
									yield return null;
									yield break;
									//##############################
								}

							}
						}

					} 
				}
			}
		}
		//#############################################
		//read texture and model3d, destroy web_obj[i][j][k] and unload asset


		for (int i = 0; i < web_obj.Length; i++) {
			for (int j = 0; j < instance_num [i]; j++) {
				for (int k = 0; k < w_s_obj[i][j].Count; k++) {
					if(w_s_obj[i][j][k]==string.Empty ||w_s_obj[i][j][k]==" " || w_s_obj[i][j][k]==null){
						texture_obj [i][j].Add(null);
						audio_obj[i][j].Add(null);
						if(i==7 && k==0){//3dmodel
							original_model_3d.Add (null);
							tmp_original_model_3d.Add (null);
						}
					}else{
						if(i==6 && k==1){
							//video is played from cache
						}else{ 
							if(i==0 || i==1){//img and text -texture(use simple array)
								if(k==1 || k==2 || k==3 || k==4 || k==5 || k==6){
									continue;
								}
							}

							if (i==3 || i==4) {//sound
								// For sound bundles, the main asset is instantiated under this
								// trackable's Main1_Container object, its AudioSource is stopped
								// and its clip kept. Unload(false) frees the bundle but leaves the
								// instantiated object and clip in place.
								GameObject ad_gm= (GameObject)Instantiate(web_obj[i][j][k].assetBundle.mainAsset);
								string[] trackable_ref_name=gameObject.name.Split('_',3);
								ad_gm.transform.parent=GameObject.Find("Main1_Container_"+trackable_ref_name[trackable_ref_name.Length-1]).transform;
								AudioSource auds =ad_gm.GetComponent<AudioSource>();	
								auds.Stop ();
								AudioClip audioTmp=auds.clip;
								print ("(AudioClip)Instantiate(auds.clip).name: "+audioTmp.name);
								if(i==3){	
									audio_obj[i][j].Add(audioTmp);
								}
								if(i==4){
									audio_obj[i][j].Add(audioTmp);
								}

								web_obj[i][j][k].assetBundle.Unload(false);
							}else if(i==7 && k==0){//3d
								// A missing bundle still adds one null per list, keeping the model
								// lists one entry per instance.
								if(web_obj[i][j][k].assetBundle==null){
									model3d_null_problem=true;
									original_model_3d.Add (null);
									tmp_original_model_3d.Add (null);
								}else{
									GameObject gmo_tmpppp= (GameObject)Instantiate(web_obj[i][j][k].assetBundle.mainAsset);
									print("************ gmo_tmpppp: "+gmo_tmpppp);
									original_model_3d.Add(gmo_tmpppp.gameObject );
									// original_model_3d[j] is the entry just added, because each
									// earlier instance added exactly one at slot 0. The model
									// survives scene loads and is parented under the container. It
									// is hidden by disabling every renderer and collider, inactive
									// children included. creat_elements works on clones of it.
									DontDestroyOnLoad(original_model_3d[j]); 
									string[] trackable_ref_name=gameObject.name.Split('_',3);
									original_model_3d[j].transform.parent=GameObject.Find("Main1_Container_"+trackable_ref_name[trackable_ref_name.Length-1]).transform;

									//##########
									Renderer[] rendererComponents =original_model_3d[j].GetComponentsInChildren<Renderer>(true);
									Collider[] colliderComponents =original_model_3d[j].GetComponentsInChildren<Collider>(true);
									// Disable rendering:
									foreach (Renderer component in rendererComponents) {
										component.enabled=false;
									}

									// Disable colliders:
									foreach (Collider component in colliderComponents) {
										component.enabled=false;
									}
									// Placeholder only; creat_elements overwrites index i with a
									// clone of the original.
									tmp_original_model_3d.Add(null);
									web_obj[i][j][k].assetBundle.Unload(false);
								}
							}else{
								Texture2D texTmp; 

								if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {					
									texTmp = new Texture2D (512, 512,TextureFormat.ETC_RGB4, false);
								} else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.IPhonePlayer) {
									texTmp = new Texture2D (512, 512, TextureFormat.PVRTC_RGBA4, false);

								}

								// The texture is instantiated from the bundle's main asset.
								// Apply(false, true) uploads it without mipmaps and drops the
								// CPU-side copy, so scripts can no longer read its pixels.
								texTmp=(Texture2D)Instantiate(web_obj[i][j][k].assetBundle.mainAsset);
								texTmp.Apply(false,true);
								texture_obj[i][j].Add(texTmp);

								web_obj[i][j][k].assetBundle.Unload(false);
							}
						}

					}
				}
			}
		}


		// Signals Update to start the build on a later frame.
		read_js_urls=true;
		yield return null;
		yield return null;
	}




	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################

	// set properties to elements
	// crate elements
	public void creat_elements (){
		// Builds every element from the loaded tables under a new invisible root cube placed at
		// the target's top-left corner and scaled to the target. Requires read_jason and
		// download_load_save to have filled the tables for the counts in instance_num.
		print ("------------------------11");
		print("creat_elements");
		//create parent cube
		parent_cube= GameObject.CreatePrimitive (PrimitiveType. Cube);
		parent_cube.name = "parent_cube";
		parent_cube.GetComponent<Renderer> ().material.shader= Shader.Find("Custom/newTransparentDiffuse");
		parent_cube.GetComponent<Renderer> ().material.color=new Color(1,1,1,0);

		// Cloud mode uses the CloudRecoTarget object; otherwise the target is found from this
		// object's name suffix.
		if (gmobj==null) {
			string[] trackable_ref_name=gameObject.name.Split('_',3);
			if(DataSetIsCloud){
				gmobj = GameObject.Find ("CloudRecoTarget");		
			}else{
				gmobj = GameObject.Find ("Trackable_"+trackable_ref_name[trackable_ref_name.Length-1]);
			}
		}

		Vector2 gm_size= ((Vuforia.ImageTargetBehaviour)gmobj.GetComponent("ImageTargetBehaviour")).GetSize();

		parent_cube.transform.localScale = new Vector3(1f,1f,1f);
		// The origin sits at the target's top-left corner. For a target centred at (0,0,0) with
		// size 0.2 x 0.1, the cube sits at (-0.1, 0.05, 0).
		parent_cube.transform.position = new Vector3(gmobj.transform.position.x-gm_size.x/2,
			gmobj.transform.position.y+gm_size.y/2,
			gmobj.transform.position.z
		);

		print("eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee");
		print("eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee");

		// Previous element lists are cleared and unused assets released before new ones are built.
		pct.Clear ();
		txt.Clear ();
		video.Clear ();
		mask.Clear ();
		slideShow.Clear ();
		colored_layer.Clear ();
		_audio.Clear ();
		_sound_box.Clear ();
		model3D.Clear ();
		html5ARBox.Clear ();
		System.GC.Collect();
		UnityEngine.Resources.UnloadUnusedAssets();

		// Instances are built in a fixed order: images, colored layers, text, slides, video, 3D,
		// masks, audio, sound boxes, HTML boxes. Each gets its instance index, its JSON layer
		// index and its type's slot arrays.
		for (int i = 0; i < instance_num [0]; i++) {
			Pct _pct = new Pct(i, X, Y, Z, W, H, layer_number[0][i], texture_obj[0][i].ToArray (), f_obj[0][i].ToArray (), s_obj[0][i].ToArray (), i_obj[0][i].ToArray (), parent_cube );
			pct.Add (_pct);
		}	

		for (int i = 0; i < instance_num [9]; i++) {
			Colored_Layer _colored_layer = new Colored_Layer(i, X, Y, Z, W, H, layer_number[9][i], texture_obj[9][i].ToArray (), f_obj[9][i].ToArray (), s_obj[9][i].ToArray (), i_obj[9][i].ToArray (), parent_cube );
			colored_layer.Add (_colored_layer);
		}	

		for (int i = 0; i < instance_num [1]; i++) {
			Txt _txt = new Txt(i, X, Y, Z, W, H, layer_number[1][i], texture_obj[1][i].ToArray (),  f_obj[1][i].ToArray (), s_obj[1][i].ToArray (), i_obj[1][i].ToArray (), parent_cube, gmobj);
			txt.Add (_txt);
		}

		for (int i = 0; i < instance_num [5]; i++) {
			SlideShow _slideShow= new SlideShow(i, X, Y, Z, W, H, layer_number[5][i], texture_obj[5][i].ToArray (), f_obj[5][i].ToArray (), s_obj[5][i].ToArray (), i_obj[5][i].ToArray (), parent_cube);
			slideShow.Add (_slideShow);
		}

		for (int i = 0; i < instance_num [6]; i++) {
			// Video receives its video name from slot 1 instead of an integer table.
			Video _video= new Video(i, X, Y, Z, W, H, layer_number[6][i], texture_obj[6][i].ToArray (), f_obj[6][i].ToArray (), s_obj[6][i].ToArray (), parent_cube, w_s_obj[6][i][1]);
			video.Add (_video);
		}

		for (int i = 0; i < instance_num [7]; i++) {

			// If any 3D bundle was missing, every 3D instance shows the popup and none is built.
			if(model3d_null_problem){
				FindObjectOfType<Interface_1>().ShowPopUP("model3d_popup_1");
			}else{
				// Each model is built from a fresh clone, so the hidden original stays available
				// for later builds.
				tmp_original_model_3d[i]= GameObject.Instantiate(original_model_3d[i]);
				Model3D _Model3D= new Model3D(i, X, Y, Z, W, H, layer_number[7][i], tmp_original_model_3d[i].gameObject, texture_obj[7][i].ToArray (), f_obj[7][i].ToArray (), s_obj[7][i].ToArray (), i_obj[7][i].ToArray (), parent_cube,sheet_width_unit,gm_size,original_model_3d[i].name);
				model3D.Add (_Model3D);
			}



		}

		for (int i = 0; i < instance_num [2]; i++) {
			if(mask_active==1){
				Mask _mask= new Mask(i, X, Y, Z, W, H, layer_number[2][i], f_obj[2][i].ToArray (), s_obj[2][i].ToArray (), parent_cube, NUMBER_OF_SOME_ELEMENT,deltaZ);
				mask.Add (_mask);
			}
		}

		for (int i = 0; i < instance_num [3]; i++) {
			// audio_obj[3][i][0] comes from the sound_url slot and is either a clip or null. The
			// audio_is_current flag from the caller is passed on.
			Audio _audio= new Audio(i, X, Y, Z, W, H, layer_number[3][i], audio_obj[3][i][0], f_obj[3][i].ToArray (), s_obj[3][i].ToArray (), i_obj[3][i].ToArray (), parent_cube, audio_is_current);
			this._audio.Add (_audio);
		}

		for (int i = 0; i < instance_num [4]; i++) {
			sound_box _sound_box= new sound_box(i, X, Y, Z, W, H, layer_number[4][i], audio_obj[4][i][0], f_obj[4][i].ToArray (), s_obj[4][i].ToArray (), i_obj[4][i].ToArray (), parent_cube);
			this._sound_box.Add (_sound_box);
		}

        // On Android and Windows the HTML boxes are built, and a fresh WebViewTouchManager
        // receives their EasyWebViewCtrl components, found by the names Html5_ar_box_0,
        // Html5_ar_box_1 and so on. On other platforms only the first box's html5_url (s slot 9)
        // goes to Html_test2.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            for (int i = 0; i < instance_num[10]; i++)
            {
                Html5ARBox _Html5ARBox = new Html5ARBox(i, X, Y, Z, W, H, layer_number[10][i], texture_obj[10][i].ToArray(), f_obj[10][i].ToArray(), s_obj[10][i].ToArray(), i_obj[10][i].ToArray(), parent_cube);
                this.html5ARBox.Add(_Html5ARBox);
            }

            if (instance_num[10] > 0)
            {
                // Any existing manager object and component are destroyed first, leaving just the
                // new one.
                Destroy(GameObject.Find("WebViewTouchManager"));
                Destroy(FindObjectOfType<WebViewTouchManager>());
                GameObject obj = new GameObject("WebViewTouchManager");
                obj.AddComponent<WebViewTouchManager>();
                EasyWebViewCtrl[] targetsWebView = new EasyWebViewCtrl[instance_num[10]];
                for (int i = 0; i < instance_num[10]; i++)
                {
                    targetsWebView[i] = GameObject.Find("Html5_ar_box_" + i.ToString()).GetComponent<EasyWebViewCtrl>();
                }
                obj.GetComponent<WebViewTouchManager>().m_srcWebView = targetsWebView;
            }
        }else{
            if (instance_num[10] > 0)
            {
                FindObjectOfType<Html_test2>().url = s_obj[10][0][9];
                FindObjectOfType<Html_test2>().show_html = true;
            }
        }

		//scale parent plane to be in size of gmobj and set as a its children
		if(W!=0){
			float gm_tmp_scale=gm_size.x/W;
			parent_cube.transform.localScale=new Vector3(gm_tmp_scale,gm_tmp_scale,gm_tmp_scale);
			parent_cube.transform.parent = gmobj.transform;	
		}else{
			Debug.Log("________________#################_________________ Error: W is 0");
		}

		// In cloud mode, or when tracking is already lost, the new root cube is destroyed straight
		// after building.
		if(DataSetIsCloud){
			Destroy (parent_cube);
		}else if (gmobj.GetComponent<TrackableEventHandler>().tracker_is_in_lost){
			Destroy (parent_cube);
		}

	}

	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################

	void Awake () {
		// Caches PersistentScript1, whose domain, serverAccessKey and cacheExtention the download
		// pass needs, along with the Main_Camera progress bar, popup texture and GUI skin.
		ps1=FindObjectOfType<PersistentScript1>();
		Main_Camera_ProgressBar=GameObject.Find ("Main_Camera").GetComponent<ProgressBar>();
		unknownElementDetectedTex = Resources.Load("Images/unknownElementDetected")as Texture2D;
		smcms_style = Resources.Load ("GUISkines/GUISkin1") as GUISkin;
		DataSetIsCloud = false;
		content_manager_GM = GameObject.Find ("ContentManager");
	}

	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################
	void Update () {
			// Polls the handshake flag each frame; the called method clears it, so the build
			// starts once per load.
			if (read_js_urls) {
			Befor_creat_elements_And_creat_elements (false);
			}
	}

	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################
	//destroy audio containers (if a_is_current == false)
	//call creat_elements function to creat elements 
	public void Befor_creat_elements_And_creat_elements (bool a_is_current){
		// Stores the audio flag for creat_elements. When the flag is false, audio_container_0,
		// audio_container_1 and so on are destroyed in order. The search stops at the first
		// missing index, so containers after a gap remain.
		audio_is_current=a_is_current;

		if (!audio_is_current ) {
			GameObject audio_container_object;
			int i=0;
			while (true) {
				audio_container_object = GameObject.Find ("audio_container_" + i.ToString ());
				if (audio_container_object != null) {
					Destroy (audio_container_object);
					Debug.Log ("cccccccccccc");
				}else{
					print ("break from Destroy All Audio");
					break;
				}
				i += 1;
			}
				
		} 
		// progress_flags is set just before the check, so the body always runs.
		progress_flags = true;
		print("---------------------------------8.7 ");
		if (progress_flags) {
			read_js_urls = false;
			print ("------------------------9");
			print("55555 "+DataSetIsCloud);
			if(DataSetIsCloud){
				if(content_manager_GM==null){
					content_manager_GM = GameObject.Find ("ContentManager");
				}
			}else{
				if (gmobj==null) {
					string[] trackable_ref_name=gameObject.name.Split('_',3);
					gmobj = GameObject.Find ("Trackable_"+trackable_ref_name[trackable_ref_name.Length-1]);
				}
				nameOfTrackable = gmobj.GetComponent<TrackableEventHandler>().mTrackableBehaviour.TrackableName;
			}
			// Marks this trackable as current and stores its JSON in jsonInRamDic once; an
			// existing entry is not replaced.
			GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().current_name_tracker = nameOfTrackable;

			if (!GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.ContainsKey (nameOfTrackable)) {
				GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().jsonInRamDic.Add (nameOfTrackable, serialized);
}	
			StartCreatingElements ();
		}
	}

	/// <summary>
	/// Public entry point that starts the delayed build coroutine.
	/// </summary>
	public void StartCreatingElements(){
		StartCoroutine(CreateElementsAfterDelay());
	}

	/// <summary>
	/// Waits one second, removes the touch cube and any previous parent_cube, then builds. On the
	/// local path nothing is built if the trackable is lost when the coroutine starts. Either way,
	/// camera 3 is sent back and Main_Camera_Above cleared at the end.
	/// </summary>
	private IEnumerator CreateElementsAfterDelay(){
		print ("------------------------9.5");
		// The touch cube is destroyed both before and after the wait.
		Destroy (GameObject.Find("tracker_touch_cube"));
		if(DataSetIsCloud){
			if(content_manager_GM==null){
				content_manager_GM = GameObject.Find ("ContentManager");
			}
			print ("------------------------10");
			yield return new WaitForSeconds(1f);
			Destroy (GameObject.Find("tracker_touch_cube"));
			Destroy(GameObject.Find ("parent_cube"));
			creat_elements ();
		}else{
			if (gmobj==null) {
				string[] trackable_ref_name=gameObject.name.Split('_',3);
				gmobj = GameObject.Find ("Trackable_"+trackable_ref_name[trackable_ref_name.Length-1]);
			}
			if (!gmobj.GetComponent<TrackableEventHandler> ().tracker_is_in_lost) {
				print ("------------------------10");
				yield return new WaitForSeconds (1f);
				Destroy (GameObject.Find ("tracker_touch_cube"));
				Destroy (GameObject.Find ("parent_cube"));
				creat_elements ();
			}
		}
		GameObject.Find ("CameraContainer").GetComponent<CameraContainer> ()._cam [3].depth = -10f;
		GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ().Main_Camera_Above = false;

	}


	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################

	//cache functions
	public string CalculateMD5Hash(string input)
	{
		// Hashes the ASCII bytes of input, where non-ASCII characters become '?'. It returns 32
		// uppercase hex characters, two per byte via the X2 format.
		MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);

		// convert byte array to hex string
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}

	//Gets the size of the "Cache" folder in Kilobytes
	public float DirSize(DirectoryInfo d) 
	{    
		// Recursively sums file sizes in thousands of bytes. Each Length/1000 is integer division
		// before the add, so a 1999-byte file adds 1 and files under 1000 bytes add 0.
		float size = 0; 
		FileInfo[] fis = d.GetFiles();
		foreach (FileInfo fi in fis) 
		{     
			size += fi.Length/1000;    
		}
		DirectoryInfo[] dis = d.GetDirectories();
		foreach (DirectoryInfo di in dis) 
		{
			size += DirSize(di);   
		}
		return size; 
	}

	//Deletes files from the Cache to save space
	//the param delete_size_kbytes is the size of the space you want to free up 
	public static void DeleteCacheFiles(string path, float delete_size_kbytes, string type) { 

		// Only the two type strings act; any other deletes nothing. Top-level files are deleted
		// oldest first until the freed total reaches delete_size_kbytes, so at least one file goes
		// whenever any exist. Example: a 50000 target with files of 30000 and 25000 deletes both
		// (55000 ≥ 50000).
		if (type == "CREATION_TIME") {
			float deleted_size = 0;

			var di = new DirectoryInfo(path);
			var fiArr = di.GetFiles();

			FileInfo[] sortedByCreationTime = fiArr.OrderBy(f => f.CreationTime).ToArray();


			for (int i = 0; i < sortedByCreationTime.Length; i++) {
				print("-*-*-*-*-*--*-*-*-*-*: 1 ");

				deleted_size += sortedByCreationTime [i].Length/1000f;   //convert file.length size from bytes to kbytes
				File.Delete(sortedByCreationTime[i].FullName); 
				if(deleted_size >= delete_size_kbytes ){ //delete only the desireable size in kBytes
					break;
				}
			}
		} else if (type == "LAST_ACCESS_TIME") {
			float deleted_size = 0;

			var di = new DirectoryInfo(path);
			var fiArr = di.GetFiles();

			FileInfo[] sortedByLastAccessTime = fiArr.OrderBy(f => f.LastAccessTime).ToArray();

			// The log line reads the first entry, so this branch expects at least one file in the
			// folder.
			print ("dffdf df d f  d f fd ffffffff    kkkkkkkkkkkkkkkkkkkkk       fffffffffffffffffff     "+sortedByLastAccessTime[0]);

			for (int i = 0; i < sortedByLastAccessTime.Length; i++) {
					
				deleted_size += sortedByLastAccessTime [i].Length/1000f;   //convert file.length size from bytes to kbytes
				File.Delete(sortedByLastAccessTime[i].FullName); 
				if(deleted_size >= delete_size_kbytes ){ //delete only the desireable size in kBytes
					break;
				}
			}
		}

	}
	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################
	void OnGUI(){
		// While the flag is set, draws the unknown-element image centred, with a larger invisible
		// button over it. A click clears the flag and Interface_1's weHavePopUp.
		GUI.skin = smcms_style ;
		if (unknownElementDetected) {
			
			FindObjectOfType<Interface_1> ().weHavePopUp = true;
			GUI.DrawTexture (ResizeGUI (new Rect (0, 0, 603, 253), "cc"), unknownElementDetectedTex);
			if (GUI.Button (ResizeGUI (new Rect (0, 0, 1500, 800), "cc"),"")) {
				unknownElementDetected = false;
				FindObjectOfType<Interface_1> ().weHavePopUp = false;
			}
		}
	}
	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################
	void OnDestroy(){
		// Clears the popup marker so a destroyed instance does not leave it set.
		FindObjectOfType<Interface_1> ().weHavePopUp = false;
	}
	//#########################################################################################################################################
	//#########################################################################################################################################
	//#########################################################################################################################################
	public static Rect ResizeGUI(Rect _rect,string _type )
	{
		// Scales a rect designed for a 1280-wide portrait or 800-high landscape reference, using
		// the shorter screen side, then anchors it by _type. Example: a 1600x1000 landscape screen
		// and 603x253 at (0,0) with cc give factor 1.25, size 753.75x316.25, x = 800 − 376.875 =
		// 423.125, y = 500 − 158.125 = 341.875.
		var FilScaleW=0f;
		var FilScaleH=0f;
		var FilScaleX=0f;
		var FilScaleY=0f;
		Rect rr = new Rect (0, 0, 0, 0);
		if (Screen.width <= Screen.height) {

			FilScaleW = Screen.width * _rect.width / 1280f;
			FilScaleH = Screen.width * _rect.height / 1280f;
			FilScaleX = Screen.width * _rect.x / 1280f;
			FilScaleY = Screen.width * _rect.y / 1280f;
		} else {
			FilScaleW = Screen.height * _rect.width / 800f;
			FilScaleH = Screen.height * _rect.height / 800f;
			FilScaleX = Screen.height * _rect.x / 800f;
			FilScaleY = Screen.height * _rect.y / 800f;
		}

		// Centred axes subtract only half the scaled offset. An unknown _type returns the
		// zero-sized rect.
		if (_type == "lt" || _type == "tl") {
			rr = new Rect ( 0 + FilScaleX,  0 + FilScaleY, FilScaleW, FilScaleH);
		} else if (_type == "lb" || _type == "bl") {
			rr = new Rect ( 0 + FilScaleX,  Screen.height - FilScaleY - FilScaleH, FilScaleW, FilScaleH);
		} else if (_type == "rt" || _type == "tr") {
			rr = new Rect ( Screen.width - FilScaleX - FilScaleW,  0 + FilScaleY, FilScaleW, FilScaleH);
		} else if (_type == "rb" || _type == "br") {
			rr = new Rect (Screen.width - FilScaleX - FilScaleW, Screen.height - FilScaleY - FilScaleH, FilScaleW, FilScaleH);
		} else if (_type == "cb" || _type == "bc") {
			rr = new Rect (Screen.width  / 2 - FilScaleX / 2 - FilScaleW / 2, Screen.height - FilScaleY - FilScaleH, FilScaleW, FilScaleH);
		} else if (_type == "cc") {
			rr = new Rect (Screen.width  / 2 - FilScaleX / 2 - FilScaleW / 2, Screen.height / 2 - FilScaleY / 2 - FilScaleH / 2, FilScaleW, FilScaleH);
		} else if (_type == "ct" || _type == "tc") {
			rr = new Rect (Screen.width  / 2 - FilScaleX / 2 - FilScaleW / 2, 0 + FilScaleY, FilScaleW, FilScaleH);
		} else if (_type == "lc" || _type == "cl") {
			rr = new Rect (0 + FilScaleX, Screen.height / 2 - FilScaleY / 2 - FilScaleH / 2, FilScaleW, FilScaleH);
		} else if (_type == "rc" || _type == "cr") {
			rr = new Rect (Screen.width - FilScaleX - FilScaleW, Screen.height / 2 - FilScaleY / 2 - FilScaleH / 2, FilScaleW, FilScaleH);
		} else if (_type == "free") {
			rr = new Rect (FilScaleX,  FilScaleY, FilScaleW, FilScaleH);
		}


		return rr;
	}

} 
