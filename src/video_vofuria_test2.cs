using UnityEngine;
using System;
using System.IO;
public class video_vofuria_test2 : MonoBehaviour {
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

	private string cacheFolderPath;
	/// <summary>
	/// Full path of the cached video. It is both the download target and the prefab's playback
	/// path, so the two always match.
	/// </summary>
	private string 	videoFilePath;
	private String[] s=new String[]{"sds","sdsd","vvv"};
	void Start() {
		cacheFolderPath=Application.persistentDataPath +"/"+ "CacheJasonContent";
		videoFilePath=Application.persistentDataPath +"/"+ "CacheJasonContent/"+s[2]+".mp4";
		if (!File.Exists(videoFilePath)) {
			print ("is NOT in cache");
			guitxt4.text += " is NOT cache";
			WWWIsInCache = false;
			www = new WWW("http://media.example/video/header-back.mp4");
		}else{
			print ("is in cache");
			guitxt4.text += " is in cache";
			WWWIsInCache = true;
			// Three slashes on Windows and two on the listed platforms; any other platform leaves
			// www null.
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
				www = new WWW("file:///" + videoFilePath);
			}
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer  || Application.platform == RuntimePlatform.OSXEditor
			     || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXDashboardPlayer) {
				www = new WWW("file://" + videoFilePath);
			}
		}
		
		flag = true;
	}
	
	void Update() {
		if(flag)
			guitxt.text = "   0 progress:  "+www.progress;
		
		// Runs once, because flag is cleared before anything else. The folder must exist before
		// WriteAllBytes runs.
		if (www.isDone&&flag) {
			flag=false;
			guitxt.text = "1:  "+Application.persistentDataPath;
			
			
			
			if (!Directory.Exists(cacheFolderPath)) {
				Directory.CreateDirectory(cacheFolderPath);
			}
			guitxt.text +="   www.size : "+www.size+"  ";
			
			if (!WWWIsInCache && www.error == null) {
				File.WriteAllBytes(videoFilePath, www.bytes);
			}
			guitxt2.text +=  "  2: "+File.Exists(Path.Combine(cacheFolderPath,(s[2]+".mp4"))).ToString();
			System.IO.FileInfo fii= new System.IO.FileInfo(videoFilePath);
			guitxt2.text += "  2.5: "+fii.Exists;
			guitxt2.text +=  "  3: "+ (fii.Exists ? fii.Length : 0);
			
			
			creatVideo();
			
		}
		if(ff){
			string st= ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).mVideoPlayer.mFilename;
			guitxt5.text = " progress: "+ www.progress+ "   exist?: "+	File.Exists(st)  +"    "+ st;
		}
		
	}
	
	private void creatVideo(){
		
		guitxt2.text+="  inside creatVideo  ";

		video_prefab_resource=Resources.Load("Prefab/Video_Prefab");

		// The prefab is spawned at the origin, tipped 270° about X, then parented to MAIN_PARENT
		// at local scale (10,7,7) and local position (1,1,1). MAIN_PARENT is then moved under the
		// scene's ImageTarget so the video moves with the tracked image.
		new_video_prefab = (GameObject) Instantiate(video_prefab_resource, new Vector3(0,0,0), Quaternion.identity);
		new_video_prefab.name="new_video_prefab_0";
		new_video_prefab.transform.Rotate(270,0,0);
		new_video_prefab.transform.parent = MAIN_PARENT.transform;
		
		
		
		
		new_video_prefab.transform.localScale= new Vector3(10f, 7f, 7f);
		new_video_prefab.transform.localPosition= new Vector3(1f, 1f, 1f);
		MAIN_PARENT.transform.parent = GameObject.Find("ImageTarget").transform;
		
		
		
		
		
		((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).KeyframeTexture= texture;
		// Autoplay is off here, and playback uses the same videoFilePath that was checked above.
		guitxt2.text += " 2:  ";
		((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_autoPlay = false;
		((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_path =videoFilePath;
		
		

		

		
		ff=true;
	}
}
