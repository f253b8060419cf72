// Stand-in for the Unity engine's assets: textures, materials, shaders, fonts, audio clips, asset bundles and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4, DXT1 = 10, DXT5 = 12, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
		public int anisoLevel;
	}
	public class Texture2D : Texture
	{
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		// Width and height come from a PNG's IHDR or a JPEG's SOF marker.
		public bool LoadImage(byte[] bytes)
		{
			if (bytes == null || bytes.Length < 24) return false;
			// Unity decodes the pixels, but here only the width and height are read and the bytes
			// are kept as they are.
			if (bytes[0] == 0x89 && bytes[1] == 'P') { width = Be(bytes, 16, 4); height = Be(bytes, 20, 4); data = bytes; return true; }
			if (bytes[0] == 0xFF && bytes[1] == 0xD8)
				for (int i = 2; i + 9 < bytes.Length;)
				{
					if (bytes[i] != 0xFF) return false;
					int m = bytes[i + 1];
					if (m >= 0xC0 && m <= 0xC3) { height = Be(bytes, i + 5, 2); width = Be(bytes, i + 7, 2); data = bytes; return true; }
					i += 2 + Be(bytes, i + 2, 2);
				}
			return false;
		}
		static int Be(byte[] b, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | b[at + i]; return v; }
		internal static Texture2D From(byte[] bytes, string name)
		{
			Texture2D t = new Texture2D(8, 8) { name = name };
			return t.LoadImage(bytes) ? t : null;
		}
		/// <summary>
		/// This gives back the loaded bytes unchanged, so a JPEG stays a JPEG and a texture that
		/// was never loaded gives null. Unity encodes the pixels as PNG.
		/// </summary>
		public byte[] EncodeToPNG() { return data; }
		/// <summary>
		/// This does nothing here. In Unity it uploads changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a shader here, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		internal Renderer owner;
		public int renderQueue = 2000;
		public Vector2 mainTextureScale = Vector2.one, mainTextureOffset;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material m) { shader = m.shader; name = m.name; color = m.color; props = new Dictionary<string, object>(m.props); renderQueue = m.renderQueue; mainTextureScale = m.mainTextureScale; mainTextureOffset = m.mainTextureOffset; }
		public Color color { get { return GetColor("_Color"); } set { props["_Color"] = value; } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { props["_MainTex"] = value; } }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { object v; return props.TryGetValue(n, out v) ? (Color)v : Color.white; }
		public void SetTexture(string n, Texture t) { props[n] = t; }
		public Texture GetTexture(string n) { object v; return props.TryGetValue(n, out v) ? (Texture)v : null; }
		public void SetFloat(string n, float f) { props[n] = f; }
		public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) ? (float)v : 0; }
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		internal string Describe()
		{
			return (shader == null ? "" : shader.name) + string.Concat(props.OrderBy(p => p.Key).Select(p => " " + p.Key + "=" + (p.Value is Texture ? ((Texture)p.Value).name : string.Format(CultureInfo.InvariantCulture, "{0}", p.Value))));
		}
	}

	public class Font : Object
	{
		Material m;
		public Material material { get { return m ?? (m = new Material(Shader.Find("GUI/Text Shader")) { name = name }); } set { m = value; } }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		float ppu;
		public Rect textureRect { get { return rect; } }
		// In world units: the rect's size over the pixels per unit, centred so that the pivot (0..1) sits at the origin.
		public Bounds bounds { get { Vector3 s = new Vector3(rect.width, rect.height, 0) / ppu; return new Bounds(Vector3.Scale(new Vector3(0.5f - pivot.x, 0.5f - pivot.y, 0), s), s); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) { return new Sprite { texture = texture, rect = rect, pivot = pivot, ppu = pixelsPerUnit, name = texture == null ? "" : texture.name }; }
	}

	public class AudioClip : Object
	{
		public int frequency, samples, channels = 1;
		public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }
		// A PCM WAV: the fmt chunk gives the rate and channels, the data chunk the samples.
		internal static AudioClip FromWav(byte[] b, string name)
		{
			if (b == null || b.Length < 44 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF") return null;
			AudioClip c = new AudioClip { name = name }; int bits = 16;
			for (int i = 12; i + 8 <= b.Length;)
			{
				string id = Encoding.ASCII.GetString(b, i, 4); int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt ") { c.channels = BitConverter.ToInt16(b, i + 10); c.frequency = BitConverter.ToInt32(b, i + 12); bits = BitConverter.ToInt16(b, i + 22); }
				if (id == "data") c.samples = Math.Min(size, b.Length - i - 8) / Math.Max(1, c.channels * bits / 8);
				i += 8 + size + (size & 1);
			}
			return c.frequency > 0 ? c : null;
		}
	}

	// A bundle holds one main asset: a picture gives a Texture2D, a WAV a GameObject with an AudioSource, a prefab text a GameObject.
	public class AssetBundle : Object
	{
		public Object mainAsset;
		internal static AssetBundle From(byte[] bytes, string name)
		{
			if (bytes == null || bytes.Length == 0) return null;
			Object a = Texture2D.From(bytes, name);
			if (a == null)
			{
				AudioClip clip = AudioClip.FromWav(bytes, name);
				if (clip != null) a = Resources.Template(name + ": AudioSource", go => go.GetComponent<AudioSource>().clip = clip);
			}
			if (a == null) a = Resources.Template(Encoding.UTF8.GetString(bytes));
			return a == null ? null : new AssetBundle { mainAsset = a, name = name };
		}
		/// <summary>
		/// This does nothing here, while Unity frees the bundle and, with true, the assets loaded
		/// from it.
		/// </summary>
		public void Unload(bool all) { }
	}

	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Application.dataPath, "Resources");
			string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(dir, path))) ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(dir, path)), Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (file == null) { Debug.LogWarning("Resources.Load: no " + path); return null; }
			Object o;
			if (cache.TryGetValue(file, out o) && type.IsInstanceOfType(o)) return o;
			string name = Path.GetFileName(path), ext = Path.GetExtension(file).ToLowerInvariant();
			Dictionary<string, string> kv = ext == ".png" || ext == ".jpg" ? null : File.ReadAllLines(file).Where(l => l.Contains(':')).ToDictionary(l => l.Split(':')[0].Trim(), l => l.Substring(l.IndexOf(':') + 1).Trim());
			switch (ext)
			{
				case ".png": case ".jpg": o = Texture2D.From(File.ReadAllBytes(file), name); break;
				case ".mat":
					string sh; kv.TryGetValue("shader", out sh);
					Material m = new Material(Shader.Find(sh ?? "Diffuse")) { name = name };
					string col; if (kv.TryGetValue("color", out col)) { float[] c = col.Split(' ').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); m.color = new Color(c[0], c[1], c[2], c[3]); }
					o = m; break;
				case ".fontsettings": o = new Font { name = name }; break;
				case ".guiskin": o = new GUISkin { name = name }; break;
				case ".prefab": o = Template(File.ReadAllText(file)); break;
				default: o = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
			}
			// An object of the wrong type is still returned unless a Texture2D was asked for, so
			// Load<T> then throws on its cast. Unity gives null instead.
			if (o != null && !type.IsInstanceOfType(o) && type == typeof(Texture2D)) o = null;
			return cache[file] = o;
		}
		/// <summary>
		/// This does nothing here. Unity frees assets that nothing refers to.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		// A prefab text: one line an object, "path: Component Component ...", the first line the root. The template lives outside the scene.
		internal static GameObject Template(string text, Action<GameObject> setup = null)
		{
			Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
			GameObject root = null;
			Engine.templating++;
			try
			{
				foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Contains(':')))
				{
					string path = line.Substring(0, line.IndexOf(':')).Trim();
					GameObject g = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
					string parent = path.Contains('/') ? path.Substring(0, path.LastIndexOf('/')) : null;
					if (parent != null && made.ContainsKey(parent)) g.transform.SetParent(made[parent].transform, false);
					else if (root != null) return null;
					if (root == null) root = g;
					made[path] = g;
					foreach (string comp in line.Substring(line.IndexOf(':') + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					{
						Type t = Engine.FindType(comp);
						if (t == null || !typeof(Component).IsAssignableFrom(t)) return null;
						g.AddComponent(t);
					}
				}
				if (root != null && setup != null) setup(root);
			}
			finally { Engine.templating--; }
			return root;
		}
	}
	public class TextAsset : Object { public string text; }
}
