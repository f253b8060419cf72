// The scenes, as the editor held them: objects, components and inspector values, in code.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

public static class Scenes
{
	public static string Root(string sub)
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, sub)) && Directory.Exists(Path.Combine(d.FullName, "src"))) return Path.Combine(d.FullName, sub);
		return Path.GetFullPath(sub);
	}

	public static void Register()
	{
		Engine.AddScene("splash", Splash);
		Engine.AddScene("main_test_1", MainTest);
		Engine.AddScene("panorama", Panorama);
		Engine.AddScene("rotate", Rotate);
		Engine.AddScene("Map", Map);
	}

	// An object with components; their empty inspector slots get the scene object named after the field, or a placeholder of that name.
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		return With(g, components);
	}
	static GameObject With(GameObject g, params Type[] components)
	{
		foreach (Type t in components) Fill(g.AddComponent(t));
		return g;
	}
	public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		Fill(c);
		if (set != null) set(c);
		return c;
	}
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null && !(f.GetValue(c) is UnityEngine.Object && !(UnityEngine.Object)f.GetValue(c))) continue;
			Type t = f.FieldType;
			object v = null;
			if (t == typeof(Texture2D) || t == typeof(Texture)) v = new Texture2D(4, 4) { name = f.Name };
			else if (t == typeof(Material)) v = new Material(Shader.Find("Diffuse")) { name = f.Name };
			else if (t == typeof(Font)) v = new Font { name = f.Name };
			else if (t == typeof(GUISkin)) v = new GUISkin { name = f.Name };
			else if (t == typeof(GUIStyle)) v = new GUIStyle();
			else if (t == typeof(AudioClip)) v = new AudioClip { name = f.Name, frequency = 8000, samples = 8000 };
			else if (t == typeof(GameObject)) v = GameObject.Find(f.Name) ?? new GameObject(f.Name);
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != c.GetType()) v = new GameObject(f.Name).AddComponent(t);
			if (v != null) f.SetValue(c, v);
		}
	}
	public static Camera Cam(string name = "Main Camera", Transform parent = null)
	{
		GameObject g = Obj(name, parent, typeof(Camera));
		g.tag = "MainCamera";
		g.transform.position = new Vector3(0, 0, -10);
		return g.GetComponent<Camera>();
	}

	public static void ScriptScene(string cls)
	{
		Cam();
		Type t = Engine.FindType(cls);
		if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogError("no script " + cls); return; }
		ArScene(cls);
		GameObject g = new GameObject(cls);
		// What each test scene held beside its script.
		switch (cls)
		{
			case "creat_circle": GameObject.CreatePrimitive(PrimitiveType.Cylinder).name = "Circle"; break;
			case "mesh_normal_update": g.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right } }; break;
			case "set_depth_of_cameras": g.AddComponent<Camera>(); break;
			case "VideoChromaSet": GameObject.CreatePrimitive(PrimitiveType.Quad).name = "video_gm"; break;
			case "web_Drawing": foreach (string n in new[] { "pct_cube", "Target" }) GameObject.CreatePrimitive(PrimitiveType.Cube).name = n; break;
			case "NativeBridge": Obj("ES2Init", null, typeof(ES2Init)); break;
			case "UniqueGameLogic": Unique(); break;
			case "touchTest": case "printTouchedName": g.AddComponent<BoxCollider>(); break;
			case "movingfinishedtest": g.name = "mmm"; break;
			case "OnTouchScript1": Slides(g); break;
			case "MainScene": Push(g); break;
			case "TestMain": Push(Obj("Notification", g.transform)); break;
		}
		Component c = g.AddComponent(t);
		Fill(c);
		if (c is creat_circle) { ((creat_circle)c).scaleSpeed = 1; ((creat_circle)c).rotSpeed = 90; }
		if (c is CFX_Touch x) x.SlideArray = Tex(5);
		if (c is SlideShowTest s) s.texTmp = Tex(3).ToList();
		if (c is SlideShowTest1 s1) s1.texTmp = Tex(3).ToList();
		if (c is CFX_Demo_RotateCamera r) r.target2.transform.position = new Vector3(0, 10, -20);
		if (c is sound_test_bench b) b.ac.samples = 10 * b.ac.frequency; // a clip that outlasts the bench's 7 s tween, whose end stops it
	}

	// The manager's lists: prefabs (under an inactive holder, as assets are outside the scene) and scene objects.
	static void Unique()
	{
		GameObject lib = new GameObject("Prefabs");
		UniqueObjectManager.Prefabs = new[] { PrimitiveType.Cube, PrimitiveType.Sphere }.Select(p => { GameObject g = GameObject.CreatePrimitive(p); g.transform.parent = lib.transform; return g; }).ToArray();
		lib.SetActive(false);
		UniqueObjectManager.SceneObjects = new[] { PrimitiveType.Capsule, PrimitiveType.Cylinder }.Select(GameObject.CreatePrimitive).ToArray();
		UniqueObjectManager.CreatedObjects.Clear();
	}
	static Texture2D[] Tex(int n, string name = "slide") { return Enumerable.Range(0, n).Select(i => new Texture2D(4, 4) { name = name + i }).ToArray(); }

	// A slideshow's three pictures side by side and, on the script's object, the touch area over them.
	static void Slides(GameObject g)
	{
		string[] n = { "prev", "current", "next" };
		for (int i = 0; i < 3; i++)
		{
			Transform q = GameObject.CreatePrimitive(PrimitiveType.Quad).transform;
			q.name = "SlideShow_0_" + n[i]; q.position = new Vector3(40 * i - 40, 0, 98); q.localScale = new Vector3(40, 20, 1);
		}
		g.AddComponent<BoxCollider>(); g.transform.position = new Vector3(0, 0, 97.9f); g.transform.localScale = new Vector3(41, 20, 0.01f);
	}

	// The push manager with its sender, whose inspector held the server address (a sender the manager adds itself has none). MainScene goes after them: its Start registers through the instance the manager's Start sets.
	public static GameObject Push(GameObject g)
	{
		Add<SimpleCellHttp>(g, h => h.phpFilesLocation = "http://" + Engine.Setting("server"));
		Add<NotificationMgr>(g);
		return g;
	}

	// What the AR scripts' test scenes held: the app's PersistentObject, the AR camera's cameras, and a page target "page" with the videos on it.
	static void ArScene(string cls)
	{
		if (cls == "FENNERENInitilizing" || cls == "DynamicTargetsAndGui" || cls.StartsWith("video_vofuria_test") || cls == "Video1") Obj("PersistentObject", null, Engine.FindType("PersistentScript1"));
		if (cls == "CameraContainer") { Obj("BackgroundCamera(Clone)", Camera.main.transform, typeof(Camera)); Obj("TextureBufferCamera", null, typeof(Camera)); }
		if (!cls.StartsWith("video_vofuria_test") && !cls.StartsWith("FENNERENVideo")) return;
		GameObject page = Obj("ImageTarget", null, typeof(ImageTargetBehaviour));
		page.GetComponent<ImageTargetBehaviour>().TrackableName = "page";
		if (cls == "video_vofuria_test1") Obj("Video2", page.transform, typeof(VideoPlaybackBehaviour));
		if (!cls.StartsWith("FENNERENVideo")) return;
		VideoPlaybackBehaviour v = Obj("new_video_prefab", page.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(VideoPlaybackBehaviour)).GetComponent<VideoPlaybackBehaviour>();
		v.m_path = Path.Combine(Application.streamingAssetsPath, "video.mp4");
		v.m_autoPlay = true;
	}

	static void Splash()
	{
		Cam();
		Add<GoNextScene>(new GameObject("GoNextScene"), s => { s.offline_file_number_b = 4; s.y_per_btn = -400; });
	}

	// The app's state, the AR camera with the overlays and the dataset loading, the menu's UI object with its pages, and the app's services.
	static void MainTest()
	{
		Add<PersistentScript1>(new GameObject("PersistentObject") { tag = "permenentGMO" }, s => { s.domain = Engine.Setting("server"); s.serverAccessKey = "demokey"; s.magazineIDNumbers = new[] { 166 }; s.currntVersion = "1.0"; s.mediaFolderName = "Magazine"; s.mediaNameForSaving = "magazine"; s.archiveIsImage = Engine.Setting("archiveIsImage") == "true"; });
		Camera cam = Cam("Main_Camera");
		ArScene("CameraContainer");
		Add<ProgressBar>(cam.gameObject, Bar);
		With(cam.gameObject, typeof(LoadDataSet), typeof(ArchiveController), typeof(isFirstRunPopUp));
		Grid(cam.GetComponent<ArchiveController>());
		Add<CameraContainer>(new GameObject("CameraContainer"), c => c._cam[3] = cam);
		new GameObject("ContentManager").AddComponent<ContentManager>();
		Obj("Interface_1", null, typeof(Interface_1), typeof(Html_test), typeof(Html_Notife), typeof(DownloadToSaveOnGallery));
		Add<Html_test2>(new GameObject("Html_test2"), h => h.preLoadImgArray = Tex(52, "preloader"));
		Obj("ES2Init", null, typeof(ES2Init));
		Obj("Services", null, typeof(NativeBridge), typeof(DynamicTargetsAndGui));
		With(Push(new GameObject("NotificationMgr")), typeof(MainScene));
	}

	// The archive's grid (units of a 2560-wide screen; a "cc" offset moves a picture by half of it): two columns of issue cards 294 apart, each with its tick, cover and two text lines inside it; under the rows the page circles between the prev and next arrows; back in the bottom bar, under prev.
	static void Grid(ArchiveController a)
	{
		a.archiveImage = Tex(3, "cover");
		a.xx3 = 1100; a.yy3 = 760; a.space0 = 2200; a.xx4 = 1960; a.yy4 = 760; a.xx5 = 380; a.yy5 = 760; a.xx7 = 1180; a.yy7 = 830; a.yy8 = 690;
		a.space1 = 100; a.yy2 = -940; a.xx6 = 1400; a.yy30 = 78; a.yy31 = 0; a.hh30 = 197;
	}

	// The progress overlay: the text, the bar (its full box slides in across the group's 920 units), under them one row "current / total | percent %" side by side around the middle line, cancel above the footer text.
	static void Bar(ProgressBar b)
	{
		b.numbers_texture = Tex(101, "number");
		b.y1 = 320; b.y2 = 160; b.w1 = 920; b.yy0 = b.yy1 = -40;
		b.xx4 = 850; b.xx3 = 530; b.xx2 = 210; b.xx7 = -270; b.xx1 = -590; b.xx10 = 200;
	}

	// The panorama: the sky, the camera on its pivot (the faces' loading with its progress bar, the gyro look with its overlay), and the Dive rig (two eye cameras, its exit button), which the gyro camera switches off.
	static void Panorama()
	{
		Material sky = new Material(Shader.Find("Skybox/6 Sided")) { name = "pano_skybox" };
		Obj("Sky", null, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = sky;
		GameObject pivot = Obj("Panoramic Cam Pivot", null), cam = Cam("Main Camera", pivot.transform).gameObject, dive = Obj("Dive_Camera", null, typeof(MyDiveGUI));
		Obj("Camera_left", dive.transform, typeof(Camera)); Obj("Camera_right", dive.transform, typeof(Camera));
		Add<ProgressBar>(cam, Bar);
		Add<PanoramaSetData>(cam, p => p.mat = sky);
		GyroCam g = cam.AddComponent<GyroCam>();
		g.Panoramic_Cam_Pivot = pivot; g.Main_Camera = cam;
		Fill(g);
	}

	// The 3D viewer: its camera and the holder the page's model is copied into.
	static void Rotate()
	{
		Cam();
		Obj("Rotate3dModelMaker", null, typeof(Rotate3dModelMaker));
	}

	// The map of the link's points under a camera looking down: a marker a point (its icon, its title), at Mercator pixels of the link's zoom around their middle.
	static void Map()
	{
		PersistentScript1 ps = UnityEngine.Object.FindObjectOfType<PersistentScript1>();
		Camera cam = Cam();
		cam.transform.position = new Vector3(0, 300, 0); cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Add<UnitySlippyMap.Map>(new GameObject("[Map]"));
		Vector3[] at = Enumerable.Range(0, ps.point_number).Select(i => Merc(ps.x_point[i], ps.y_point[i], ps.zoom)).ToArray();
		for (int i = 0; i < at.Length; i++)
		{
			GameObject m = GameObject.CreatePrimitive(PrimitiveType.Cube);
			m.name = "marker_" + i; m.transform.position = at[i] - at.Aggregate((a, b) => a + b) / at.Length; m.transform.localScale = new Vector3(20, 1, 20);
			m.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { mainTexture = new Texture2D(4, 4) { name = ps.point_icon[i] } };
			Add<MapIconTouched>(m, t => t.text = ps.point_title[i]);
		}
	}
	static Vector3 Merc(float lon, float lat, float zoom)
	{
		double s = 256 * Math.Pow(2, zoom), r = lat * Math.PI / 180;
		return new Vector3((float)(lon / 360 * s), 0, (float)(Math.Log(Math.Tan(r) + 1 / Math.Cos(r)) / (2 * Math.PI) * s));
	}
}
