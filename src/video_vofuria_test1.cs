/*
 * Loads one video, from a web URL or, if it already exists under
 * persistentDataPath/CacheJasonContent, from that local file. A good download is written into
 * the cache, then a video prefab is instantiated under MAIN_PARENT on the ImageTarget. Start picks
 * the source and sets flag, and Update polls the request each frame. On completion Update runs the
 * file checks and creatVideo exactly once; after that, ff makes every later frame report the
 * player's file name and whether that file exists. The GUIText fields serve only as on-screen
 * diagnostics.
 */
using UnityEngine;
using System;
using System.IO;
public class video_vofuria_test1 : MonoBehaviour {
	public Texture2D texture;
	public GUIText guitxt;
	public GUIText guitxt2;
	public GUIText guitxt3;
	public GUIText guitxt4;
	public GUIText guitxt5;
	public GameObject MAIN_PARENT;
	
	private UnityEngine.Object video_prefab_resource;
	private GameObject new_video_prefab;

	
	private WWW www;
	private bool flag=false;
	private bool WWWIsInCache;
	private bool ff=false;

	private string videoFolderPath;
	/// <summary>
	/// Only s[2] is read; it supplies the cached file's base name.
	/// </summary>
	private String[] s=new String[]{"sds","sdsd","vvv"};
	/// <summary>
	/// Points the scene object Video2 at the cache path before it is known whether the file is
	/// there.
	/// </summary>
	void Start() {
		
		((VideoPlaybackBehaviour)GameObject.Find("Video2").GetComponent("VideoPlaybackBehaviour")).m_path =Application.persistentDataPath +"/"+ "CacheJasonContent/"+s[2]+".mp4";

		videoFolderPath=Application.persistentDataPath +"/"+ "CacheJasonContent";
		if (!File.Exists(Path.Combine(videoFolderPath,(s[2]+".mp4")))) {
			print ("is NOT in cache");
			guitxt4.text += "is NOT cache";
			WWWIsInCache = false;
			www = new WWW("http://media.example/video/header-back.mp4");
		}else{
			print ("is in cache");
			guitxt4.text += "is in cache";
			WWWIsInCache = true;
			// Local file URLs get three slashes on Windows and two on the listed platforms. On any
			// other platform www stays null.
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
				www = new WWW("file:///" + Application.persistentDataPath +"/"+ "CacheJasonContent/"+s[2]+".mp4");
			}
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer  || Application.platform == RuntimePlatform.OSXEditor
			     || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXDashboardPlayer) {
				www = new WWW("file://" + Application.persistentDataPath +"/"+"CacheJasonContent/"+s[2]+".mp4");
			}
		}
		
		flag = true;
	}
	
	void Update() {
		if(flag)
			guitxt.text = "   0 progress:  "+www.progress;
		
		// flag is cleared first so this block runs only once. The folder is created before writing
		// because File.WriteAllBytes does not create directories.
		if (www.isDone&&flag) {
			flag=false;
			guitxt.text = "1:  "+Application.persistentDataPath;
			
			
			
			if (!Directory.Exists(videoFolderPath)) {
				Directory.CreateDirectory(videoFolderPath);
			}
			guitxt.text +="   www.size : "+www.size+"  ";
			
			// A cached file is read back but never rewritten.
			if (!WWWIsInCache && www.error == null) {
				File.WriteAllBytes(Path.Combine(videoFolderPath,(s[2]+".mp4")), www.bytes);
			}
			guitxt2.text +=  "  2: "+File.Exists(Path.Combine(videoFolderPath,(s[2]+".mp4"))).ToString();
			System.IO.FileInfo fii= new System.IO.FileInfo(Path.Combine(videoFolderPath,(s[2]+".mp4")));
			guitxt2.text += "  2.5: "+fii.Exists;
			guitxt2.text +=  "  3: "+ (fii.Exists ? fii.Length : 0);
			
			
			creatVideo();
			
		}
		if(ff){
			string st= ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).mVideoPlayer.mFilename;
			guitxt5.text = "exist?: "+	File.Exists(st)  +"    "+ st;
		}
		
	}
	
	private void creatVideo(){
		
		guitxt2.text+="  inside creatVideo  ";

		video_prefab_resource=Resources.Load("Prefab/Video_Prefab");

		new_video_prefab = (GameObject) Instantiate(video_prefab_resource, new Vector3(0,0,0), Quaternion.identity);
		new_video_prefab.name="new_video_prefab_0";
		new_video_prefab.transform.Rotate(270,0,0);
		new_video_prefab.transform.parent = MAIN_PARENT.transform;
		
		
		
		
		new_video_prefab.transform.localScale= new Vector3(10f, 7f, 7f);
		new_video_prefab.transform.localPosition= new Vector3(1f, 1f, 1f);
		MAIN_PARENT.transform.parent = GameObject.Find("ImageTarget").transform;
		
		
		
		
		
		((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).KeyframeTexture= texture;
		// Autoplay is enabled, and the path set next is a fixed absolute path, not the cache path
		// given to Video2 in Start.
		guitxt2.text += " 2:  ";
		((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_autoPlay = true;
		((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_path = "/mnt/sdcard/vvv.mp4";
		
		
		
		
		
		// From here on, Update reads the new prefab's player file name every frame.
		ff=true;
	}
}
