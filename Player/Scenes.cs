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
	}

	// An object with components; their empty inspector slots get the scene object named after the field, or a placeholder of that name.
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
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
		if (t == null) { Debug.LogError("no script " + cls); return; }
		if (cls == "creat_circle") GameObject.CreatePrimitive(PrimitiveType.Sphere).name = "Circle";
		ArScene(cls);
		Obj(cls, null, t);
	}

	// What the AR scripts' test scenes held: the app's PersistentObject, the AR camera's cameras, and a page target "page" with the videos on it.
	static void ArScene(string cls)
	{
		if (cls == "FENNERENInitilizing" || cls == "DynamicTargetsAndGui") Obj("PersistentObject", null, Engine.FindType("PersistentScript1"));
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
		Add<GoNextScene>(new GameObject("GoNextScene"), s => s.offline_file_number_b = 4);
	}

	static void MainTest()
	{
		Cam();
	}
}
