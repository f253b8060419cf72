// Stand-in for the Unity engine's input, screen, time, camera, raycast and log: fed by the Player's timed input lines.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Return, Space, Backspace, Menu, Home, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, S, W, Mouse0 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId, tapCount;
		public bool tap;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude { get { string[] e = Engine.Setting("gyro", "0 0 0").Split(' '); return Quaternion.Euler(float.Parse(e[0]), float.Parse(e[1]), float.Parse(e[2])); } }
	}

	public static class Input
	{
		static Queue<Touch?> frames = new Queue<Touch?>();
		static Touch? now;
		static Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		internal static string typed;
		public static Vector3 mousePosition;
		public static Gyroscope gyro = new Gyroscope();
		internal static void Reset() { frames.Clear(); now = null; held.Clear(); down.Clear(); next.Clear(); typed = null; mousePosition = Vector3.zero; }
		// Screen points come in GUI coordinates (top-left); touches and the mouse use Unity's (bottom-left).
		static Touch At(Vector2 gui, TouchPhase phase, Vector2 delta, bool tap = false)
		{
			return new Touch { position = new Vector2(gui.x, Screen.height - gui.y), deltaPosition = new Vector2(delta.x, -delta.y), phase = phase, tapCount = 1, tap = tap };
		}
		internal static void Tap(Vector2 p) { frames.Enqueue(At(p, TouchPhase.Began, Vector2.zero, true)); frames.Enqueue(At(p, TouchPhase.Ended, Vector2.zero, true)); }
		internal static void Drag(Vector2 a, Vector2 b)
		{
			const int n = 6;
			frames.Enqueue(At(a, TouchPhase.Began, Vector2.zero));
			for (int i = 1; i <= n; i++) frames.Enqueue(At(a + (b - a) * ((float)i / n), TouchPhase.Moved, (b - a) / n));
			frames.Enqueue(At(b, TouchPhase.Ended, Vector2.zero));
		}
		internal static void Key(KeyCode k, float seconds) { next.Add(k); held[k] = Engine.time + Math.Max(seconds, Engine.step / 2); }
		internal static void Begin(int frame)
		{
			down.Clear(); down.UnionWith(next); next.Clear();
			foreach (KeyCode k in held.Keys.ToArray()) if (held[k] < Engine.time) held.Remove(k);
			now = frames.Count > 0 ? frames.Dequeue() : null;
			if (now != null)
			{
				mousePosition = now.Value.position;
				if (now.Value.phase == TouchPhase.Began && Camera.main != null)
				{
					RaycastHit hit;
					if (Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out hit)) hit.collider.gameObject.SendMessage("OnMouseDown");
				}
			}
		}
		// The tap of this frame in GUI coordinates, for GUI.Button.
		internal static Vector2? GuiTap { get { return now != null && now.Value.tap && now.Value.phase == TouchPhase.Began ? new Vector2(now.Value.position.x, Screen.height - now.Value.position.y) : (Vector2?)null; } }
		internal static Touch? Current { get { return now; } }
		/// <summary>
		/// The stub holds at most one touch, so this count is only ever 0 or 1; Unity reports every
		/// finger currently on the screen.
		/// </summary>
		public static int touchCount { get { return now == null ? 0 : 1; } }
		/// <summary>
		/// The index is ignored and the single current touch comes back; in Unity the index selects
		/// one of several touches.
		/// </summary>
		public static Touch GetTouch(int i) { return now.Value; }
		public static Touch[] touches { get { return now == null ? new Touch[0] : new[] { now.Value }; } }
		/// <summary>
		/// The button number is ignored here, so every button reads the touch; Unity tracks buttons
		/// 0, 1 and 2 separately.
		/// </summary>
		public static bool GetMouseButtonDown(int b) { return now != null && now.Value.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int b) { return now != null && now.Value.phase == TouchPhase.Ended; }
		public static bool GetMouseButton(int b) { return now != null && now.Value.phase != TouchPhase.Ended; }
		public static bool GetKey(KeyCode k) { return held.ContainsKey(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static float GetAxis(string axis)
		{
			// The stub jumps straight to -1, 0 or 1, while Unity smooths these axes over time. An
			// axis name not listed here gives 0, where Unity throws an ArgumentException.
			if (axis == "Vertical") return GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1 : GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? -1 : 0;
			if (axis == "Horizontal") return GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? -1 : 0;
			return 0;
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public static class Screen
	{
		static int Size(int i) { return int.Parse(Engine.Setting("screen", "1080x1920").Split('x')[i]); }
		public static int width { get { return Size(0); } }
		public static int height { get { return Size(1); } }
		public static float dpi { get { return 420; } }
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.step; } }
		/// <summary>
		/// This stub gives the same value as Time.time, while Unity's real time keeps counting even
		/// when timeScale changes.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.time; } }
		public static int frameCount { get { return Engine.frame; } }
		/// <summary>
		/// Time.time and deltaTime never read this field; in Unity, timeScale scales both of them.
		/// </summary>
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		public static void LogException(Exception e) { Engine.Log("Exception: " + e); }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, depth, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		internal override string Describe()
		{
			Vector3 e = transform.eulerAngles;
			string d = (depth == 0 ? "" : "depth " + depth + " ") + (e == Vector3.zero ? "" : "rot" + e);
			return d == "" ? null : d.Trim();
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfH(float dist) { return orthographic ? orthographicSize : dist * (float)Math.Tan(fieldOfView * Math.PI / 360); }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfH(c.z);
			// The camera's rect viewport is ignored, so the full screen is always used; Unity maps
			// points through the camera's pixel rect.
			return new Vector3((c.x / (h * aspect) + 1) / 2 * Screen.width, (c.y / h + 1) / 2 * Screen.height, c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float h = HalfH(s.z);
			Vector3 c = new Vector3((s.x / Screen.width * 2 - 1) * h * aspect, (s.y / Screen.height * 2 - 1) * h, s.z);
			return transform.position + transform.rotation * c;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1)) - transform.position);
		}
	}

	public static class Physics
	{
		// Rays hit the world bounds of active, enabled colliders; the nearest wins (of equal ones, a child's over its parent's).
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled) continue;
				Bounds b = c.bounds; float lo = 0, hi = maxDistance; bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], mn = b.min[i], mx = b.max[i];
					if (Math.Abs(d) < 1e-7f) { miss = o < mn - 1e-4f || o > mx + 1e-4f; continue; }
					float t1 = (mn - o) / d, t2 = (mx - o) / d;
					lo = Math.Max(lo, Math.Min(t1, t2)); hi = Math.Min(hi, Math.Max(t1, t2));
					miss = lo > hi;
				}
				if (!miss && (lo < hit.distance || lo == hit.distance && c.transform.IsChildOf(hit.collider.transform))) hit = new RaycastHit { collider = c, distance = lo, point = ray.GetPoint(lo) };
			}
			return hit.collider != null;
		}
	}
}
